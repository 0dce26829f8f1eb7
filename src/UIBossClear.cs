/*
 * Runs the boss stage clear window. InitData sets the rewards, the art and the remaining-time
 * gold, then plays a slide animation. Each animation's end starts the next counter through
 * SetNotify, in this order: reward keys, gained gold, reward gold, gained keys. The top menu is
 * raised by the same amounts along the way. After the last count the buttons are enabled, the
 * totals are added to the player's gold and keys, and the play data is saved.
 */
using UnityEngine;
using NBase;

public class UIBossClear : MonoBehaviour
{
    private NAnimateScale m_AnimateScale;
    
    private NButton m_NextBtn;
    private NButton m_ShareBtn;
    
    private GameObject  m_TopMenu;
    private int         m_Rewardkey;
    private int         m_RewardGold;

	/// <summary>
	/// The banner is requested on creation; OnClickNextBtn hides it when leaving.
	/// </summary>
	void Awake() {
		Scene.RequestBanner(true);
	}
	
	public void InitData()
    {
        MapData Map       = MapInfo.GetMap();
        ScoreData Score = ScoreInfo.GetData(PlayerInfo.m_StageNo);
        
        NPanel Bg = (NPanel)NTool.GetChildComponent(gameObject, "Bg");
        // The gold reward is the same either way. The key reward and the background depend on
        // whether the stage was cleared before: m_Reward2 on a first clear, m_Reward3 on a replay.
        if( Score.isClearStage()==false )
        {
            this.m_RewardGold = Map.m_Reward1;
            this.m_Rewardkey = Map.m_Reward2;
            Bg.normalBackground = NTool.LoadTexture2D("Img/StageClear_BossBG");
        }
        else
        {
            this.m_RewardGold = Map.m_Reward1;
            this.m_Rewardkey = Map.m_Reward3;
            Bg.normalBackground = NTool.LoadTexture2D("Img/StageClear_BossBG2");
        }

        Number Num1 = (Number)NTool.GetChildComponent(gameObject, "Bg/BossNo/D1");
        Number Num2 = (Number)NTool.GetChildComponent(gameObject, "Bg/BossNo/D2");
        // D1 shows the theme number and D2 the stage number.
        Num1.SetValue(Util.ComputeThemeNo(PlayerInfo.m_StageNo));
        Num2.SetValue(PlayerInfo.m_StageNo);
		
        NSprite Char = (NSprite)NTool.GetChildComponent(gameObject, "Char");
        int themeNo = Util.ComputeThemeNo(PlayerInfo.m_StageNo);        
        // Both character frames come from the theme number in two digits; theme 3 loads
        // Img/StageClear_Boss03 and Img/StageClear_Boss03_2.
        Char.m_Sprites[0] = NTool.LoadTexture2D(string.Format("Img/StageClear_Boss{0:D2}", themeNo));
        Char.m_Sprites[1] = NTool.LoadTexture2D(string.Format("Img/StageClear_Boss{0:D2}_2", themeNo));
		
        m_NextBtn = (NButton)NTool.GetChildComponent(gameObject, "NextBtn");
        m_ShareBtn = (NButton)NTool.GetChildComponent(gameObject, "ShareBtn");
        
        // The remaining-time gold goes into m_GainGolds here, before the counts, so both the
        // gained-gold count and the final credit include it.
        PlayerInfo.m_RemainTime = Scene.m_PlayWnd.GetRemainTime();
        PlayerInfo.m_GainGolds +=  Util.ComputeRemainTimeToGold(PlayerInfo.m_RemainTime);
        
        // The buttons stay off until OnAnimateShowGainKeyEnd, so the window cannot be left before
        // the gains are credited and saved.
        m_NextBtn.enable=false;
        m_ShareBtn.enable=false;
        
        m_AnimateScale = gameObject.GetComponent<NAnimateScale>();
        m_AnimateScale.SetNotify(gameObject, "OnAnimateSlideEnd");
        m_AnimateScale.Play();
    }
    
    public void OnAnimateSlideEnd()
    {
        // The top menu is created here and kept, so the later steps can add each amount to its
        // display.
        m_TopMenu = Scene.ShowTopMenu();
        m_TopMenu.GetComponent<UITopMenu>().AddKeys(m_Rewardkey);
        
        NAnimateLabel rewardKey = (NAnimateLabel)NTool.GetChildComponent(gameObject, "Bg/RewardKey");
        rewardKey.AddValue(m_Rewardkey);
        rewardKey.SetNotify(gameObject, "OnAnimateShowRewardKeyEnd");
    }

    public void OnAnimateShowRewardKeyEnd()
    {       
        NAnimateLabel gainGold = (NAnimateLabel)NTool.GetChildComponent(gameObject, "Bg/GainGold");
        m_TopMenu.GetComponent<UITopMenu>().AddGolds(PlayerInfo.m_GainGolds);
        gainGold.AddValue(PlayerInfo.m_GainGolds);
        gainGold.SetNotify(gameObject, "OnAnimateShowGainGoldEnd");
    }

    public void OnAnimateShowGainGoldEnd()
    {
        NAnimateLabel rewardGold = (NAnimateLabel)NTool.GetChildComponent(gameObject, "Bg/RewardGold");
        m_TopMenu.GetComponent<UITopMenu>().AddGolds(m_RewardGold);
        rewardGold.AddValue(m_RewardGold);
        rewardGold.SetNotify(gameObject, "OnAnimateShowRewardGoldEnd");
    }

    public void OnAnimateShowRewardGoldEnd()
    {
        NAnimateLabel gainKey = (NAnimateLabel)NTool.GetChildComponent(gameObject, "Bg/GainKey");
        m_TopMenu.GetComponent<UITopMenu>().AddKeys(PlayerInfo.m_GainKeys);
        gainKey.AddValue(PlayerInfo.m_GainKeys);
        gainKey.SetNotify(gameObject, "OnAnimateShowGainKeyEnd");
    }
    
    public void OnAnimateShowGainKeyEnd()
    {
        m_NextBtn.enable=true;
        m_ShareBtn.enable=true;
        
        
        // The player's totals change only here: gained plus reward gold, and gained plus reward
        // keys. Example: 120 gold gained and a reward of 300 add 420.
        PlayerInfo.m_Golds += PlayerInfo.m_GainGolds+m_RewardGold;
        PlayerInfo.m_Keys  += PlayerInfo.m_GainKeys+m_Rewardkey;       

        Scene.m_PlayWnd.OnSavePlayingData(true);
    }
        
    public void OnClickNextBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick();
        
        // Destroys this window first, then hides the top menu and banner shown for it, and hands
        // control back to the play window.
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
