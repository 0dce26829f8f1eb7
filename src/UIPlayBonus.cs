/*
 * Runs the bonus stage, which has no monster HP and ends on timeout or an empty board.
 * OnCheckGameFinish opens the bonus clear screen when no blocks are left. When the stage needs a
 * refresh, it pauses timer and combo and refreshes the board, and OnStageRefreshed resumes both.
 */
using UnityEngine;

public class UIPlayBonus : UIPlayBase {
    public override void InitData() {
        NButton PauseBtn = (NButton)NTool.GetChildComponent(gameObject, "PauseBtn");
        PauseBtn.SetNotify(gameObject, "OnClickPauseBtn");
        base.InitData();
    }
    public override void OnTimeout() {
        base.OnTimeout();
        // Running out of time counts as a stage clear here.
        Scene.OnCreate_UIStageClear();
    }
    void OnGUI() {
        OnDrawGUI();
    }
    public void OnClickPauseBtn() {
        Scene.m_SoundEffectObj1.PlayClick();
        Scene.OnCreate_UIPause();
    }
	public override void OnStageLoaded () {
        NTool.SendMessage("UIStartBonusStage", "HideWindow");
		// Play time comes from a fixed map id, not from the current stage number.
		MapData mapDataObj = MapInfo.GetMap(801);
        StartTimer(mapDataObj.m_PlayTime);
        Scene.SetJessture(null);
        m_Game.SetPause(false);
    }
    public override void OnStageRefreshed () {
        Scene.SetJessture(null);
        m_Game.SetPause(false);
        ResumeTimer();
        ResumeCombo();
    }
    public override void OnCheckGameFinish() {
        if (m_Game.m_Stage.Count() <= 0) {
            ResetCombo();
            Destroy(gameObject);            
            Scene.OnCreate_UIBonusClear();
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
        // Every third combo spawns a key.
        if ((iCombos != 0) && (iCombos % 3 == 0)) {
            m_Game.InstantiateItem((int)eItemBlock.Key);
        }
    }
    public override void OnSavePlayingData(bool bClearStage) {
        // The stage is always saved as cleared, whatever bClearStage says.
        PlayerInfo.SetStageClear(true);
        PlayerInfo.Save();

        ScoreInfo.UpdateData();
        ScoreInfo.Save();
        PlayerInfo.ResetPlayingData();
    }
    public override void OnChangeScene() {
        Scene.OnCreate_UIStage();
    }
};
