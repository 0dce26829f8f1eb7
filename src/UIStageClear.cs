/*
 * Runs the stage-clear window as a chain of animations, where each step registers the next public
 * method by name through SetNotify. InitData fills in the stage numbers, settles the remaining
 * time and the gold earned from it, disables both buttons and plays the scale-in animation. The
 * end of that animation triggers the star animations. The last star triggers the gained-gold
 * count, which triggers the reward-gold count, which triggers the gained-key count; each one also
 * animates the matching top-menu counter. Only in OnAnimateShowGainKeyEnd are the buttons enabled
 * and the rewards actually added to PlayerInfo and saved.
 */
using UnityEngine;

public class UIStageClear : MonoBehaviour {
    
    NAnimateScale m_AnimateScale;
    NButton       m_NextBtn;
    NButton       m_ShareBtn;
    
    MapData       m_MapDataObj;
    
    GameObject m_TopMenu;
    
	void Awake () {
        Scene.RequestBanner(true);
    }
    
    public void InitData()
    {
        Number stage_no_1 = (Number)NTool.GetChildComponent(gameObject, "Bg/StageNo/D1");
        Number stage_no_2 = (Number)NTool.GetChildComponent(gameObject, "Bg/StageNo/D2");
        
        stage_no_1.SetValue(Util.ComputeThemeNo(PlayerInfo.m_StageNo));
        stage_no_2.SetValue(Util.ComputeStageIndex(PlayerInfo.m_StageNo));
        
        m_MapDataObj = MapInfo.GetMap();
                
        m_NextBtn = (NButton)NTool.GetChildComponent(gameObject, "NextBtn");
        m_ShareBtn = (NButton)NTool.GetChildComponent(gameObject, "ShareBtn");
        
        // A bonus stage counts as finishing with the full play time left, so ComputeStars later
        // sees a ratio of 1.0 and gives 3 stars, and no time gold is added.
        if (Scene.m_StageType == eStageType.Bonus_Stage)
        {
            PlayerInfo.m_RemainTime = m_MapDataObj.m_PlayTime;
        }
        else
        {
            PlayerInfo.m_RemainTime = Scene.m_PlayWnd.GetRemainTime();
            
            // Remaining seconds become gold at two per second, so 25 seconds left adds 50 to
            // m_GainGolds.
            PlayerInfo.m_GainGolds += Util.ComputeRemainTimeToGold(PlayerInfo.m_RemainTime);
        }
        
        // Both buttons stay disabled until the whole animation chain has finished.
        m_NextBtn.enable = false;
        m_ShareBtn.enable = false;
        
        m_AnimateScale = gameObject.GetComponent<NAnimateScale>();
        // The notify target is a method name string, so renaming OnAnimateSlideEnd silently breaks
        // the chain.
        m_AnimateScale.SetNotify(gameObject, @"OnAnimateSlideEnd");
        
        m_AnimateScale.Play();
    }

    public void OnAnimateSlideEnd()
    {
        m_TopMenu = Scene.ShowTopMenu();
        
        // For example, 30 seconds left of 100 gives a ratio of 0.3 and 2 stars. ComputeStars
        // always returns 1 to 3, so the loop runs at least once and star_animateScale is set
        // afterwards.
        int nStar = Util.ComputeStars(PlayerInfo.m_RemainTime, m_MapDataObj.m_PlayTime);
        
        NAnimateScale star_animateScale = null;
        
        for(int i = 1; i <= nStar; ++i)
        {
            GameObject star_gameObj = NTool.GetChildGameObject(gameObject, string.Format(@"Bg/Star{0}", i));
            star_animateScale = star_gameObj.GetComponent<NAnimateScale>();
                        
            // Stars start 0.4 seconds apart (0, 0.4, 0.8) and each lasts 0.3 seconds, so they pop
            // one after another.
            star_animateScale.m_Delay    = 0.4f * (i-1);
            star_animateScale.m_Duration = 0.3f;
            star_animateScale.Play();
        }
            
        // The notify goes on the last star played, which starts last and so finishes last.
        star_animateScale.SetNotify(gameObject, @"OnAnimateShowStarEnd");
    }

    public void OnAnimateShowStarEnd()
    {
        NAnimateLabel animateLabel = (NAnimateLabel)NTool.GetChildComponent(gameObject, @"Bg/GainGold");

        // This only animates the top-menu display; PlayerInfo.m_Golds is not changed until
        // OnAnimateShowGainKeyEnd.
        m_TopMenu.GetComponent<UITopMenu>().AddGolds(PlayerInfo.m_GainGolds);

        animateLabel.AddValue(PlayerInfo.m_GainGolds);
        
        animateLabel.SetNotify(gameObject, @"OnAnimateShowGoldEnd");
    }

    public void OnAnimateShowGoldEnd()
    {
        NAnimateLabel animateLabel = (NAnimateLabel)NTool.GetChildComponent(gameObject, @"Bg/RewardGold");
        
        m_TopMenu.GetComponent<UITopMenu>().AddGolds(m_MapDataObj.m_Reward1);
        
        animateLabel.AddValue(m_MapDataObj.m_Reward1);
        
        animateLabel.SetNotify(gameObject, @"OnAnimateShowRewardEnd");
    }

    public void OnAnimateShowRewardEnd()
    {
        NAnimateLabel animateLabel = (NAnimateLabel)NTool.GetChildComponent(gameObject, @"Bg/GainKey");
        
        m_TopMenu.GetComponent<UITopMenu>().AddKeys(PlayerInfo.m_GainKeys);
        
        animateLabel.AddValue(PlayerInfo.m_GainKeys);
        
        animateLabel.SetNotify(gameObject, @"OnAnimateShowGainKeyEnd");
    }

    public void OnAnimateShowGainKeyEnd()
    {
        m_NextBtn.enable = true;
        m_ShareBtn.enable = true;

        // 실제 보상 획득
        PlayerInfo.m_Golds += (PlayerInfo.m_GainGolds + m_MapDataObj.m_Reward1);
        // Gold and keys are committed here, after every count-up has finished, and then the play
        // data is saved.
        PlayerInfo.m_Keys  += PlayerInfo.m_GainKeys;
        
        Scene.m_PlayWnd.OnSavePlayingData(true);
    }
    
    public void OnClickNextBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick(); 
        
        // Destroy takes effect at the end of the frame, so the Scene calls after it still run.
        Destroy(gameObject);
        
        Scene.HideTopMenu();
        
        Scene.HideBanner();
        
        Scene.m_PlayWnd.OnChangeScene();
    }
    
    public void OnClickShareBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick(); 
		
        Scene.FBUploadScreenshot();
    }
}
