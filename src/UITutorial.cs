/*
 * Runs a five-page tutorial window. Awake caches the five page buttons, shows page 1 and slides
 * the window in. ShowPage swaps the window background, marks the chosen button On and the others
 * Off, shows only the matching Grp panel and fills that page's rule labels with localized text.
 * The close button is ignored while any slide is running. Otherwise it plays the slide backwards,
 * and OnAnimationClose then destroys the window, resumes the play timer if there is one and
 * unmutes the music.
 */
using UnityEngine;

public class UITutorial : MonoBehaviour {
 
    Transform[]        m_Btn;
    NAnimatePosition   m_AnimatePostion;
    
	// Use this for initialization
	void Awake ()
    {
        // Slot i-1 holds the button for page i; ShowPage relies on this order.
        m_Btn = new Transform[5];
        
        m_Btn[0] = transform.FindChild("OneBtn");
        m_Btn[1] = transform.FindChild("TwoBtn");
        m_Btn[2] = transform.FindChild("ThreeBtn");
        m_Btn[3] = transform.FindChild("FourBtn");
        m_Btn[4] = transform.FindChild("FiveBtn");
        
        // ShowPage does not use m_AnimatePostion, so calling it before that field is assigned
        // works.
        ShowPage(1);
        
        m_AnimatePostion = gameObject.GetComponent<NAnimatePosition>();
        
        m_AnimatePostion.Play();
    }

    private void ShowPage(int iPage)
    {
        // This takes the first NWindow found on this object or its children.
        NWindow window = GetComponentInChildren<NWindow>();
        window.normalBackground = NTool.LoadTexture2D(string.Format("Img/Tutorial_BG{0}", iPage));
        
        // All five pages are visited, so exactly one button is On and one group is shown. A page
        // number outside 1 to 5 turns every button Off and hides every group.
        for(int i = 1; i <= 5; ++i)
        {
            NPanel panel = (NPanel)NTool.GetChildComponent(gameObject, string.Format("Grp{0}", i));
            
            string str = string.Empty;
            
            if(i == iPage)
            {
                // For example, page 3 loads "Img/Tutorial_Btn3_On".
                str = string.Format("Img/Tutorial_Btn{0}_On", i);
            
                m_Btn[i-1].GetComponent<NButton>().normalBackground = NTool.LoadTexture2D(str);
            
                panel.show = true;
            }
            else
            {
                str = string.Format("Img/Tutorial_Btn{0}_Off", i);
            
                m_Btn[i-1].GetComponent<NButton>().normalBackground = NTool.LoadTexture2D(str);
            
                panel.show = false;
            }
        }
        
        // Rule text is set only for the page being shown, and it is set again each time that page
        // opens.
        if(iPage == 1)
        {
            NLabel rule1 = (NLabel)NTool.GetChildComponent(gameObject, "Grp1/Rule1");
            NTool.SetLabelStyle(rule1, Locale.TextData(40));

            rule1 = (NLabel)NTool.GetChildComponent(gameObject, "Grp1/Rule2");
            NTool.SetLabelStyle(rule1, Locale.TextData(41));
            
            rule1 = (NLabel)NTool.GetChildComponent(gameObject, "Grp1/Rule3");
            NTool.SetLabelStyle(rule1, Locale.TextData(42));
        }
        else if(iPage == 2)
        {
            NLabel rule2 = (NLabel)NTool.GetChildComponent(gameObject, "Grp2/Rule1");
            NTool.SetLabelStyle(rule2, Locale.TextData(43));

            rule2 = (NLabel)NTool.GetChildComponent(gameObject, "Grp2/Rule2");
            NTool.SetLabelStyle(rule2, Locale.TextData(44));
        }
        else if(iPage == 3)
        {
            NLabel rule3 = (NLabel)NTool.GetChildComponent(gameObject, "Grp3/Rule1");
            NTool.SetLabelStyle(rule3, Locale.TextData(45));
            
            rule3 = (NLabel)NTool.GetChildComponent(gameObject, "Grp3/Rule2");
            NTool.SetLabelStyle(rule3, Locale.TextData(46));

            rule3 = (NLabel)NTool.GetChildComponent(gameObject, "Grp3/Rule3");
            NTool.SetLabelStyle(rule3, Locale.TextData(47));
            
            rule3 = (NLabel)NTool.GetChildComponent(gameObject, "Grp3/Rule4");
            NTool.SetLabelStyle(rule3, Locale.TextData(48));
            
            rule3 = (NLabel)NTool.GetChildComponent(gameObject, "Grp3/Rule5");
            NTool.SetLabelStyle(rule3, Locale.TextData(49));
            
            rule3 = (NLabel)NTool.GetChildComponent(gameObject, "Grp3/Rule6");
            NTool.SetLabelStyle(rule3, Locale.TextData(50));
            
            rule3 = (NLabel)NTool.GetChildComponent(gameObject, "Grp3/Rule7");
            NTool.SetLabelStyle(rule3, Locale.TextData(51));
        }
        else if(iPage == 4)
        {
            NLabel rule4 = (NLabel)NTool.GetChildComponent(gameObject, "Grp4/Rule1");
            NTool.SetLabelStyle(rule4, Locale.TextData(52)); 
            
            rule4 = (NLabel)NTool.GetChildComponent(gameObject, "Grp4/Rule3");
            NTool.SetLabelStyle(rule4, Locale.TextData(53)); 
            
            rule4 = (NLabel)NTool.GetChildComponent(gameObject, "Grp4/Rule2");
            NTool.SetLabelStyle(rule4, Locale.TextData(54)); 
        }
        else if(iPage == 5)
        {
            NLabel rule5 = (NLabel)NTool.GetChildComponent(gameObject, "Grp5/Rule1");
            NTool.SetLabelStyle(rule5, Locale.TextData(55));
            
            rule5 = (NLabel)NTool.GetChildComponent(gameObject, "Grp5/Rule2");
            NTool.SetLabelStyle(rule5, Locale.TextData(56));
        }
    }
    
    void OnClickOneBtn()
    {
        // Each page button plays the click sound and then switches to its page.
        Scene.m_SoundEffectObj1.PlayClick();
        
        ShowPage(1);
    }
    
    void OnClickTwoBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick(); // sound
        ShowPage(2);
    }

    void OnClickThreeBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick(); // sound
        ShowPage(3);
    }

    void OnClickFourBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick(); // sound
        ShowPage(4);
    }
    void OnClickFiveBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick(); // sound
        
        ShowPage(5);            
    }
    
    public void OnAnimationClose()
    {
        Destroy(gameObject);
        
        // m_PlayWnd can be null when no play window exists, so resuming the timer is guarded.
        if(Scene.m_PlayWnd != null)
        {
            Scene.m_PlayWnd.ResumeTimer();
        }
        
        // The music is unmuted on every close.
        Scene.m_BGMObj.MuteBGM(false);
    }

    void OnClickCloseBtn()
    {
        // This also covers the opening slide, so close can't start a reverse run while the window
        // is still sliding in.
        if(m_AnimatePostion.isPlaying())
        {
            return;
        }

        Scene.m_SoundEffectObj1.PlayClick();

        m_AnimatePostion.PlayReverse();
        m_AnimatePostion.SetNotify(gameObject, @"OnAnimationClose");
    }
}
