/*
 * Shows the infinity-mode result. The best score and best level labels start at the stored
 * records, then animation callbacks count up the score, the level and any new records in turn.
 * Buttons are enabled and the play data saved only after the last step.
 */
using UnityEngine;
using NBase;

public class UIInfinityGameOver : MonoBehaviour
{
    private NAnimateScale m_AnimateScale;
    
    private NButton m_DoneBtn;
    private NButton m_ShareBtn;

    public void InitData()
    {
        m_DoneBtn = (NButton)NTool.GetChildComponent(gameObject, "DoneBtn");
        m_DoneBtn.enable=false;
        m_ShareBtn = (NButton)NTool.GetChildComponent(gameObject, "ShareBtn");
        m_ShareBtn.enable=false;

        NAnimateLabel highScore = (NAnimateLabel)NTool.GetChildComponent(gameObject, "Bg/HighScore");
        highScore.InitValue(PlayerInfo.m_HighScore);
        
        NAnimateLabel highLevel = (NAnimateLabel)NTool.GetChildComponent(gameObject, "Bg/HighLevel");
        highLevel.InitValue(PlayerInfo.m_MaxLevel);
        
        m_AnimateScale = gameObject.GetComponent<NAnimateScale>();
        m_AnimateScale.SetNotify(gameObject, "OnAnimateSlideEnd");
        m_AnimateScale.Play();
    }
    
    public void OnAnimateSlideEnd()
    {
        // The shown score is the gold gained plus the points; 200 gold and 1,300 points give
        // 1,500.
        int score = PlayerInfo.m_GainGolds+PlayerInfo.m_Score;

        NAnimateLabel scoreLbl = (NAnimateLabel)NTool.GetChildComponent(gameObject, "Bg/Score");
        scoreLbl.AddValue(score);
        scoreLbl.SetNotify(gameObject, "OnAnimateShowScoreEnd");
    }

    public void OnAnimateShowScoreEnd()
    {
        NAnimateLabel level = (NAnimateLabel)NTool.GetChildComponent(gameObject, "Bg/Level");
        level.AddValue(PlayerInfo.m_Level);
        level.SetNotify(gameObject, "OnAnimateShowLevelEnd");
    }

    public void OnAnimateShowLevelEnd()
    {
        int score = PlayerInfo.m_GainGolds+PlayerInfo.m_Score;

        // On a new record the label adds only the difference, so it climbs from the old best to
        // the new one; with a best of 1,000 and 1,500 scored it adds 500. The record is stored at
        // once, and the chain waits for this count.
        if( PlayerInfo.m_HighScore < score ) 
        {
            NPanel newRecord = (NPanel)NTool.GetChildComponent(gameObject, "Bg/NewRecord1");
            newRecord.show = true;

            NAnimateLabel highScore = (NAnimateLabel)NTool.GetChildComponent(gameObject, "Bg/HighScore");
            highScore.AddValue(score-PlayerInfo.m_HighScore);
            highScore.SetNotify(gameObject, "OnAnimateShowHighScoreEnd");
				
            PlayerInfo.m_HighScore = score;
        }
        else
        {
            // Without a record the next step runs at once, so the chain still reaches the end.
            OnAnimateShowHighScoreEnd();
        }
    }
    
    public void OnAnimateShowHighScoreEnd()
    {
        // The same rule applies to the level: the difference is animated and the new maximum
        // stored, or the step is skipped.
        if( PlayerInfo.m_MaxLevel < PlayerInfo.m_Level )
        {
            NPanel newRecord = (NPanel)NTool.GetChildComponent(gameObject, "Bg/NewRecord2");
            newRecord.show = true;

            NAnimateLabel highLevel = (NAnimateLabel)NTool.GetChildComponent(gameObject, "Bg/HighLevel");
            highLevel.AddValue(PlayerInfo.m_Level-PlayerInfo.m_MaxLevel);
            highLevel.SetNotify(gameObject, "OnAnimateShowHighLevelEnd");

            PlayerInfo.m_MaxLevel = PlayerInfo.m_Level;
        }
        else
        {
            OnAnimateShowHighLevelEnd();
        }
    }

    public void OnAnimateShowHighLevelEnd()
    {
        m_DoneBtn.enable=true;
        m_ShareBtn.enable=true;
        // Runs last, after any new record has been written, so the save call comes after the bests
        // are updated.
        Scene.m_PlayWnd.OnSavePlayingData(true);
    }
        
    public void OnClickDoneBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick();
        
        Destroy(gameObject);
		
		Scene.HideBanner();
        Scene.m_PlayWnd.OnChangeScene();
    }
    
    public void OnClickShareBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick();
		Scene.FBUploadScreenshot();
    }
}
