using UnityEngine;

/// <summary>
/// Play screen for boss stages: a normal stage's play against the theme's boss. Its death leads to
/// the boss clear; what follows on the story map is told through Scene.m_Flow.
/// </summary>
public class UIPlayBoss : UIPlay {

    private bool m_isClear = false;

    protected override string CharResName() {
        return string.Format("Prefab/Char/Boss{0:D2}", Util.ComputeThemeNo(PlayerInfo.m_StageNo));
    }

    public override void OnDead() {
        if (m_Game.m_Stage.Count() > 0) {
            // the blocks left are cleared first; OnClearAllBlocksOfStage follows
            base.OnDead();
        } else {
            m_CharObj.GetComponent<BossCharAni>().Dead();
            ResetCombo();
            Scene.OnCreate_UIBossClear();
        }
    }

    public new void OnClearAllBlocksOfStage() {
        ResetCombo();
        Scene.OnCreate_UIBossClear();
    }

    // a letter is only counted here: the word completes in a later story stage
    public override void OnAddBonusItem(eItemBlock e) {
        PlayerInfo.AddItem((int)e, 1);
    }

    public override void OnSavePlayingData(bool bClearStage) {
        m_isClear = bClearStage;
        base.OnSavePlayingData(bClearStage);
    }

    public override void OnChangeScene() {
        // the key shop asked for by the game over keeps its flow
        if (m_isClear) {
            Scene.m_Flow = eFlowState.BossClearMent;
        } else if (Scene.m_Flow != eFlowState.ShopGold) {
            Scene.m_Flow = eFlowState.BossFailMent;
        }
        base.OnChangeScene();
    }
};
