using UnityEngine;

/// <summary>
/// Infinity mode: board after board against one timer. Each cleared board raises the level and adds
/// the next board's play time; the run ends when the time is out.
/// </summary>
public class UIPlayInfinity : UIPlayBase {

    void OnGUI() {
        OnDrawGUI();
    }

    public void OnClickPauseBtn() {
        Scene.m_SoundEffectObj1.PlayClick();
        Scene.OnCreate_UIPause();
    }

    // Level 1 deals stage 1, level 2 stage 2, ... round the nine boards of the first theme.
    private int StageOfLevel() {
        return (PlayerInfo.m_Level - 1) % 9 + 1;
    }

    public override void OnStartSplashAnimateEnd() {
        StageLoader.Load(StageOfLevel());
    }

    public override void OnStageLoaded() {
        int playTime = MapInfo.GetMap(StageOfLevel()).m_PlayTime;
        if (PlayerInfo.m_Level == 1) {
            NTool.SendMessage("UIStartStage", "HideWindow");
            StartTimer(playTime);
        } else {
            AddPlayTime(playTime);
            ResumeTimer();
            ResumeCombo();
        }
        Scene.SetJessture(null);
        m_Game.SetPause(false);
    }

    public override void OnStageRefreshed() {
        Scene.SetJessture(null);
        m_Game.SetPause(false);
        ResumeTimer();
        ResumeCombo();
    }

    public override void OnCheckGameFinish() {
        if (m_Game.m_Stage.Count() <= 0) {
            PauseTimer();
            PauseCombo();
            PlayerInfo.m_Level++;
            StageLoader.Load(StageOfLevel());
        } else if (m_Game.m_Stage.isRefresh()) {
            PauseTimer();
            PauseCombo();
            Scene.OnRefreshGame();
        }
    }

    public override void OnUpdateScore(int iType, int iCombos) {
        if (GetRemainTime() <= 0) {
            return;
        }
        if ((iCombos != 0) && (iCombos % 3 == 0)) {
            int item_type = m_Game.GetStageItem();
            if (item_type > 0) {
                m_Game.InstantiateItem(item_type);
            }
        }
    }

    public override void OnTimeout() {
        base.OnTimeout();
        m_Game.SetPause(true);
        Scene.OnCreate_UIInfinityGameOver();
    }

    public override void OnSavePlayingData(bool bClearStage) {
        PlayerInfo.Save();
        PlayerInfo.ResetPlayingData();
    }

    public override void OnChangeScene() {
        Scene.OnCreate_UIMain();
    }
};
