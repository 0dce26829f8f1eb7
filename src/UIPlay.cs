/*
 * Runs a story stage on top of the shared timer and combo code. InitData builds the character once
 * and wires the HUD, the splash end loads the stage, and OnStageLoaded sets the monster HP and
 * starts the timer. Each score event adds time and spawns weapons or items, and OnLastDamage
 * reacts to the condition reported with the last hit. m_isPause is a shared latch that lets only
 * the first game-over, death or refresh act until a load or refresh clears it. While bonus mode is
 * active it stops timeouts, damage outcomes and the stage clear from opening their screens.
 */
using UnityEngine;

/// <summary>
/// Play screen for story stages. It tracks the monster's HP, the auto-refresh item count and
/// bonus mode on top of the shared timer and combo logic.
/// </summary>
public class UIPlay : UIPlayBase {
    /// <summary>
    /// Current monster HP; SetHp keeps it between 0 and m_MaxHp.
    /// </summary>
    public int m_Hp;
    private int m_MaxHp = 100;
    private Bonus m_BonusObj;
    private NProgressBar m_HpBarObj;
    private NLabel m_AutoRefreshObj;
    protected GameObject m_CharObj;
    /// <summary>
    /// Set once play ends or is interrupted; OnStageLoaded and OnStageRefreshed clear it again.
    /// </summary>
    private bool m_isPause = false;
    private MapData m_MapDataObj;

    public override void InitData() {
        GameObject charArea = NTool.GetChildGameObject(gameObject, "CharArea");
        // Character and map data are made only on the first call, so a later InitData keeps the
        // same character; m_MapDataObj is also loaded only here.
        if (m_CharObj == null) {
            m_MapDataObj = MapInfo.GetMap();            // 맵정보 가져오기
            m_CharObj = (GameObject)Instantiate(	Resources.Load(CharResName()));
			m_CharObj.name = "Char";
			m_CharObj.transform.parent = charArea.transform;
			m_CharObj.transform.localPosition = Vector3.zero;
			m_CharObj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			m_CharObj.transform.localRotation = Quaternion.Euler(0.0f,0.0f,0.0f);

        }
        GameObject node = NTool.GetChildGameObject(gameObject, "Bonus");
        m_BonusObj = node.GetComponent<Bonus>();
        // The HP gauge lives inside the character prefab, so the character must exist before this
        // lookup.
        m_HpBarObj = (NProgressBar)NTool.GetChildComponent(m_CharObj, "HpGauge");
        m_AutoRefreshObj = (NLabel)NTool.GetChildComponent(gameObject, "AutoRefresh/Val");
        m_AutoRefreshObj.text = string.Format("{0}", PlayerInfo.GetItemCount((int)eItemBlock.Refresh));
        base.InitData();
    }

    // The character prefab of the stage; a boss stage names its boss instead.
    protected virtual string CharResName() {
        int char_ind = Util.ComputeStageIndex(PlayerInfo.m_StageNo);
        return string.Format("Prefab/Char/Char{0:D2}", char_ind);
    }

    public override void OnTimeout() {
        Scene.m_ObjectManager.DestroyAllWeapon();
        base.OnTimeout();
        // In bonus mode the timeout opens no time-charge screen.
        if (m_BonusObj.isBonus()) {
            return;
        }
        Scene.OnCreate_UITimeCharge();
    }
    public override void SetMaxHp(int iMaxHp) {
        m_MaxHp = iMaxHp;
        m_HpBarObj.max = iMaxHp;
        // The bar starts full because max and fill are both iMaxHp.
        m_HpBarObj.fillRate = iMaxHp;
    }
    public override void SetHp(int iHp) {
        // With a max of 100, a value of -5 stores 0 and 150 stores 100.
        m_Hp = iHp;
        if (m_Hp <= 0) {
            m_Hp = 0;
        } else if (m_Hp > m_MaxHp) {
            m_Hp = m_MaxHp;
        }
        m_HpBarObj.fillRate = m_Hp;
    }
    public override void AddHp(int iHp) {
        // Only the lower bound is kept here, so a positive amount can raise m_Hp above m_MaxHp.
        m_Hp += iHp;
        if (m_Hp < 0) {
            m_Hp = 0;
        }
        m_HpBarObj.fillRate = m_Hp;
    }
    public override int GetHp() {
        return m_Hp;
    }
    public void ShowRefreshLabel(bool bShow) {
        // The Refresh panel is shown while an item rebuilds the board and hidden again in
        // OnStageRefreshed.
        NPanel panel = (NPanel)NTool.GetChildComponent(gameObject, "Refresh");
        if (panel != null) {
            panel.show = bShow;
            NLabel Desc = (NLabel)NTool.GetChildComponent(gameObject, "Refresh/Desc");
            NTool.SetLabelStyle(Desc, Locale.TextData(25));
        }
    }
    public override void OnLastDamage(WeaponOperation Op) {
        if (m_BonusObj.isBonus()) {
            return;
        }
        // Only the first outcome after a load or refresh acts; later ones just keep m_isPause set,
        // and bonus mode skips them all.
        switch (Op.m_Conditon) {
            case eWeaponCondition.NoMore:
                if (!m_isPause) {
                    m_Game.SetPause(true);
                    ResetCombo();
                    Scene.OnCreate_UIGameOver();
                }
                m_isPause = true;
                break;
            case eWeaponCondition.Dead:
                Scene.m_ObjectManager.DestroyAllWeapon();
                if (!m_isPause) {
                    OnDead();
                }
                m_isPause = true;
                break;
            case eWeaponCondition.Refresh:
                if (!m_isPause) {
                    m_Game.SetPause(true);
                    // With a refresh item in stock the board is rebuilt at once, with timer and
                    // combo paused; with none, the refresh screen opens instead.
                    if (PlayerInfo.GetItemCount((int)eItemBlock.Refresh) > 0) {
                        ShowRefreshLabel(true);
                        PlayerInfo.UseItem((int)eItemBlock.Refresh);
                        m_AutoRefreshObj.text = string.Format("{0}", PlayerInfo.GetItemCount((int)eItemBlock.Refresh));
                        PauseTimer();
                        PauseCombo();
                        Scene.OnRefreshGame();
                    } else {
                        Scene.OnCreate_UIRefresh();
                    }
                }
                m_isPause = true;
                break;
        }

    }
    public override bool isDead() {
        return m_Hp <= 0;
    }
    public override void OnDead() {
        m_CharObj.GetComponent<BossCharAni>().Dead();
        // With blocks left the board is cleared first and the clear screen waits for
        // OnClearAllBlocksOfStage; an empty board goes straight to it.
        if (m_Game.m_Stage.Count() > 0) {
            m_Game.ClearAllBlocksOfStage(gameObject, "OnClearAllBlocksOfStage");
        } else {
            ResetCombo();
            Scene.OnCreate_UIStageClear();
        }
    }
    public void OnClearAllBlocksOfStage() {
        ResetCombo();
        if (m_BonusObj.isBonus()) {
            return;
        }
        Scene.OnCreate_UIStageClear();
    }
    private void OnGUI() {
        OnDrawGUI();
    }
    public void OnClickPauseBtn() {
        if (m_isPause) {
            return;
        }
        Scene.m_SoundEffectObj1.PlayClick();
        Scene.OnCreate_UIPause();
    }
    public override void OnStageLoaded() {

        int monster_hp = MapInfo.MonsterHp();
        // A map HP of 0 makes HP come from the block count: 50 blocks give 60 HP, and 7 give 8.4,
        // cut to 8.
        if (monster_hp == 0) {
            monster_hp = (int)(m_Game.m_Stage.Count() * 1.2f);
        }
        SetMaxHp(monster_hp);
        SetHp(monster_hp);

        StartTimer(MapInfo.PlayTime());
        NTool.SendMessage("UIStartStage", "HideWindow");
        Scene.SetJessture(null);
        m_Game.SetPause(false);
        m_isPause = false;

        // The tutorial opens only while the flag is 0, and the flag is set first so it opens once.
        if (PlayerInfo.m_isTutorial == 0) {
            PlayerInfo.m_isTutorial = 1;
            Scene.OnCreate_UITutorial();
        }
    }
    /// <summary>
    /// A boss whose HP reached 0 while the board was refreshing still dies here, and play stays
    /// locked as after any other death.
    /// </summary>
    public override void OnStageRefreshed() {
        ShowRefreshLabel(false);
        Scene.SetJessture(null);
        m_Game.SetPause(false);
        ResumeTimer();
        ResumeCombo();
        m_isPause = false;
        if (isDead()) {
            OnDead();
            m_isPause = true;
        }
    }
    public override void OnAddBonusItem(eItemBlock e) {
        if (m_isPause || m_BonusObj.isBonus()) {
            return;
        }
        m_BonusObj.SetItem(e);
        if (m_BonusObj.isBonus()) {
            Scene.m_ObjectManager.DestroyAllWeapon();
            m_isPause = true;
        }
    }
    public override void OnAddRefreshItem(eItemBlock e) {
        m_AutoRefreshObj.text = string.Format("{0}", PlayerInfo.GetItemCount((int)e));
    }
    public override void OnUpdateRefreshItem() {
        m_AutoRefreshObj.text = string.Format("{0}", PlayerInfo.GetItemCount((int)eItemBlock.Refresh));
    }
    public override void OnUpdateScore(int iType, int iCombos) {
        // Each score adds up to half a second, capped at the map's play time. With a 60 s map, 59
        // s left adds 0.5 and 60 s left adds 0.
        float remainTime = 0.5f;
        if (remainTime + GetRemainTime() > m_MapDataObj.m_PlayTime) {
            remainTime = m_MapDataObj.m_PlayTime - GetRemainTime();
        }
        AddPlayTime(remainTime);
        if (GetRemainTime() <= 0) {
            return;
        }
        m_Game.InstantiateWeapon(iType, iCombos);
        // Any roll other than -1 spawns that item and takes the place of the combo item below.
        int status = RandomInfo.Rand((int)eRandType.Key);
        if (status != -1) {
            m_Game.InstantiateItem(status);
        }
        else if ((iCombos != 0) && (iCombos % 3 == 0)) {
            int item_type = m_Game.GetStageItem();
            if (item_type < 0) {
                return;
            }
            // When the monster is dead or the board is empty or refreshing, the item becomes gold.
            // Random.Range excludes its upper bound, so the +1 makes Gold10 possible.
            if (GetHp() <= 0 || m_Game.m_Stage.Count() <= 0 || m_Game.m_Stage.isRefresh()) {
                item_type = Random.Range((int)eItemBlock.Gold2, (int)eItemBlock.Gold10 + 1);
            }
            else if (iType != (int)eScoreType.Normal) {
                // Bombs are kept only for normal scores; any other score type turns them into
                // gold.
                if (item_type == (int)eItemBlock.SmallBomb || item_type == (int)eItemBlock.BigBomb) {
                    item_type = Random.Range((int)eItemBlock.Gold2, (int)eItemBlock.Gold10 + 1);
                }
            }
            // Letters are never spawned while in bonus mode.
            if (m_BonusObj.isBonus() && ((int)eItemBlock.B <= item_type && item_type < (int)eItemBlock.BonusMax)) {
                item_type = Random.Range((int)eItemBlock.Gold2, (int)eItemBlock.Gold10 + 1);
            }
            m_Game.InstantiateItem(item_type);
        }
    }
    public override void OnSavePlayingData(bool bClearStage) {
        // Clear state and scores are saved before the playing data is reset.
        PlayerInfo.SetStageClear(bClearStage);
        PlayerInfo.Save();

        ScoreInfo.UpdateData();
        ScoreInfo.Save();
        PlayerInfo.ResetPlayingData();
    }
    public override void OnChangeScene() {
        Scene.OnCreate_UIStage();
    }
    public override void OnStartSplashAnimateEnd() {
        StageLoader.Load(PlayerInfo.m_StageNo);
    }
};
