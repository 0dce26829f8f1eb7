/*
 * Runs the stage start splash: Awake slides the Bg child in, and the end of that slide tells the
 * play window through OnStartSplashAnimateEnd. InitData picks which theme and stage numbers and
 * which background to show for the current stage type, then ShowTip shows one of five rotating
 * tips. PlayerInfo.m_TipBgIndex carries that rotation from one splash to the next. HideWindow
 * reverses the slide and destroys the object when it ends.
 */
using UnityEngine;

public class UIStartStage : MonoBehaviour {

    NAnimatePosition   m_AnimatePostion;
  
	// Use this for initialization
    void Awake ()
    {
        m_AnimatePostion = NTool.GetChildGameObject(gameObject, @"Bg").GetComponent<NAnimatePosition>();
        // The notify is registered before Play so the end of the opening slide reaches
        // OnAnimateSlideEnd.
        m_AnimatePostion.SetNotify(gameObject, @"OnAnimateSlideEnd");
        
        m_AnimatePostion.Play();
    }
    
    public void InitData()
    {
        NPanel bg_panel = (NPanel)NTool.GetChildComponent(gameObject, "Bg");        
        
        // Stage types other than these three leave the theme, stage number and background as they
        // are in the prefab.
        switch(Scene.m_StageType)
        {
            case eStageType.Boss_Stage:
                Number theme_no1 = (Number)NTool.GetChildComponent(gameObject, "Bg/Theme/Value");
                theme_no1.SetValue(Util.ComputeThemeNo(PlayerInfo.m_StageNo));
                
                Number stage1 =  (Number)NTool.GetChildComponent(gameObject, "Bg/StageNo");
                
                theme_no1.show = true;
                // A boss stage shows only the theme number, with the stage number hidden.
                stage1.show    = false;
                
                bg_panel.normalBackground = NTool.LoadTexture2D("Img/InGame_StartBoss_BG");
                break;
            case eStageType.Normal_Stage:
                Number theme_no2 = (Number)NTool.GetChildComponent(gameObject, "Bg/Theme/Value");
                theme_no2.SetValue(Util.ComputeThemeNo(PlayerInfo.m_StageNo));
                
                Number stage2 =  (Number)NTool.GetChildComponent(gameObject, "Bg/StageNo");
                // For example, stage 23 shows theme 3, stage 3.
                stage2.SetValue(Util.ComputeStageIndex(PlayerInfo.m_StageNo));
                
                theme_no2.show = true;
                stage2.show    = true;
                
                bg_panel.normalBackground = NTool.LoadTexture2D("Img/InGame_Start_BG");
                break;
            
            case eStageType.Infinity_Stage:
                // An infinity stage hides both the theme and the stage number, so only its own
                // background is shown.
                NPanel theme_panel = (NPanel)NTool.GetChildComponent(gameObject, "Bg/Theme");
                Number stage3  = (Number)NTool.GetChildComponent(gameObject, "Bg/StageNo");
            
                theme_panel.show = false;
                stage3.show = false;
                
                bg_panel.normalBackground  = NTool.LoadTexture2D("Img/InfUI_Start_BG01");
                break;
        }
        
        ShowTip();
    }

    public void ShowTip()
    {
        NPanel bg_panel = (NPanel)NTool.GetChildComponent(gameObject, @"Bg/TipBg");
        
        // D2 pads the index to two digits, so index 4 loads "Img/Tip_04".
        bg_panel.normalBackground = NTool.LoadTexture2D(string.Format(@"Img/Tip_{0:D2}", PlayerInfo.m_TipBgIndex));
        
        // All three tip holders are hidden first, so only the one chosen by the switch below is
        // visible.
        NLabel tip_label1 = (NLabel)NTool.GetChildComponent(gameObject, @"Bg/TipBg/Tip1");
        tip_label1.show = false;

        NPanel tip_panel2 = (NPanel)NTool.GetChildComponent(gameObject, @"Bg/TipBg/Tip2");
        tip_panel2.show = false;

        NLabel tip_label3 = (NLabel)NTool.GetChildComponent(gameObject, @"Bg/TipBg/Tip3");
        tip_label3.show = false;
        
        switch(PlayerInfo.m_TipBgIndex)
        {
            case 1:
                tip_label1.show = true;
                NTool.SetLabelStyle(tip_label1, Locale.TextData(90));
                break;
            case 2:
                tip_label1.show = true;
                NTool.SetLabelStyle(tip_label1, Locale.TextData(91));
                break;
            case 3:
                tip_label1.show = true;
                NTool.SetLabelStyle(tip_label1, Locale.TextData(92));
                break;
            
            case 4:
                tip_panel2.show = true;
                
                // Tip 4 uses a group of three labels inside Tip2 instead of a single label.
                NLabel tip_label4_1 = (NLabel)NTool.GetChildComponent(gameObject, @"Bg/TipBg/Tip2/1");
                NLabel tip_label4_2 = (NLabel)NTool.GetChildComponent(gameObject, @"Bg/TipBg/Tip2/2");
                NLabel tip_label4_3 = (NLabel)NTool.GetChildComponent(gameObject, @"Bg/TipBg/Tip2/3");
                NTool.SetLabelStyle(tip_label4_1, Locale.TextData(93));
                NTool.SetLabelStyle(tip_label4_2, Locale.TextData(94));
                NTool.SetLabelStyle(tip_label4_3, Locale.TextData(94));
                break;
            
            case 5:
                tip_label3.show = true;
                NTool.SetLabelStyle(tip_label3, Locale.TextData(95));
                break;
        }
        
        // The index moves on after every splash and wraps from 5 back to 1, so the next start
        // shows the next tip. An index with no case shows no tip text but is still advanced.
        PlayerInfo.m_TipBgIndex ++;
        
        if(PlayerInfo.m_TipBgIndex > 5)
        {
            PlayerInfo.m_TipBgIndex = 1;
        }
    }
    
    public void OnAnimateSlideEnd()
    {   
        Scene.m_PlayWnd.OnStartSplashAnimateEnd();
    }

    public void OnAnimateClose()
    {
        Destroy(gameObject);
    }
    
    public void HideWindow()
    {
        m_AnimatePostion.PlayReverse();
        // After the reverse slide ends, OnAnimateClose destroys the window.
        m_AnimatePostion.SetNotify(gameObject, @"OnAnimateClose");
    }
}
