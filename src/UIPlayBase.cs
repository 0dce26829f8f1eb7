/*
 * Holds the timer, time bar, combo effect and alarm shared by the play screens, and declares the
 * empty hooks they override. InitData must run before any timer or combo call because it looks up
 * every part, and StartTimer registers OnTimeout as the timer callback. OnDrawGUI, called from a
 * subclass's OnGUI, moves the time bar and roughly once a second turns the alarm on for the last
 * ten seconds and off otherwise. m_isPauseTimer, set by PauseTimer and OnTimeout, stops that
 * drawing until StartTimer or ResumeTimer clears it.
 */
using UnityEngine;

public class UIPlayBase : MonoBehaviour {
    public PlayGame m_Game;
    protected NTimer m_PlayTimer;
    protected Combo m_ComboEffect;
    protected UIAlarm m_Alarm;
    protected NProgressBar m_TimeBar;
    /// <summary>
    /// Seconds gathered since the last alarm check in OnDrawGUI.
    /// </summary>
    protected float m_Time;
    private bool m_isPauseTimer;

    private bool m_isHideCombo = false;

    public virtual void InitData() {
        m_PlayTimer = (NTimer)NTool.GetChildComponent(gameObject, "TimerGuage/PlayTimer");
        GameObject node = NTool.GetChildGameObject(gameObject, "ComboEffect");
        m_ComboEffect = node.GetComponent<Combo>();
        // UIAlarm is looked up across the scene and may be absent, so every alarm call below
        // checks for null.
        node = GameObject.Find("UIAlarm");
        if (node != null) {
            m_Alarm = node.GetComponent<UIAlarm>();
        }
        m_TimeBar = (NProgressBar)NTool.GetChildComponent(gameObject, "TimerGuage");
    }
    public void HideCombo(bool isHide) {
        m_isHideCombo = isHide;
    }
    public void StartTimer(int iSec) {
        m_PlayTimer.StartTimer(iSec, new NTimer.TimerCallback(OnTimeout));
        // Max and fill both equal iSec, so the bar starts full and drains as the timer runs.
        m_TimeBar.max = iSec;
        m_TimeBar.fillRate = iSec;
        m_Time = 0f;
        m_isPauseTimer = false;
    }
    public void PauseTimer() {
        // The alarm goes quiet while play is paused.
        if (m_Alarm != null) m_Alarm.ToggleOff();
        m_PlayTimer.PauseTimer();
        m_isPauseTimer = true;
    }
    public void ResumeTimer() {
        // The alarm comes back on only when 1 to 10 seconds remain.
        if (m_Alarm != null && m_PlayTimer.GetValue() > 0 && m_PlayTimer.GetValue() <= 10) {
            m_Alarm.ToggleOn();
        } else if (m_Alarm != null) {
            m_Alarm.ToggleOff();
        }
        m_PlayTimer.ResumeTimer();
        m_isPauseTimer = false;
    }
    public void AddPlayTime(float iTime) {
        m_PlayTimer.AddTime(iTime);
        if (m_Alarm != null && m_PlayTimer.GetValue() <= 10) {
            m_Alarm.ToggleOn();
        } else if (m_Alarm != null) {
            m_Alarm.ToggleOff();
        }
    }
    public virtual void OnTimeout() {
        m_isPauseTimer = true;
        if (m_Alarm != null) m_Alarm.ToggleOff();
    }
    public int GetRemainTime() {
        return m_PlayTimer.GetValue();
    }
    public int GetCombos() {
        // Hidden combos count as 0, and the combo effect is not updated.
        if (m_isHideCombo) {
            return 0;
        }
        return m_ComboEffect.UpdateCombos();
    }
    public void ResetCombo() {
        m_ComboEffect.Reset();
        if (m_Alarm != null) m_Alarm.ToggleOff();
    }
    public void PauseCombo() {
        m_ComboEffect.Pause();
    }
    public void ResumeCombo() {
        m_ComboEffect.Resume();
    }
    public virtual void OnDrawGUI() {
        if (m_isPauseTimer) {
            return;
        }
        if (m_PlayTimer == null) {
            return;
        }
        if (m_TimeBar != null) {
            m_TimeBar.fillRate = m_PlayTimer.GetValueFloat();
        }
        m_Time += Time.deltaTime;
        // The check runs once m_Time passes one second, then restarts from 0 and drops any excess.
        if (m_Time > 1.0f) {
            m_Time = 0f;
            int sec = m_PlayTimer.GetValue();
            if (0 < sec && sec <= 10) {
                if (m_Alarm != null &&  !m_Alarm.isOn()) {
                    m_Alarm.ToggleOn();
                }
            } else {
                if (m_Alarm != null && m_Alarm.isOn()) {
                    m_Alarm.ToggleOff();
                }
            }
        }
    }
    virtual public void SetMaxHp(int iBossMaxHP) {

    }
    virtual public void SetHp(int iBossHP) {

    }
    virtual public void AddHp(int iBossHP) {

    }
    virtual public int GetHp() {
        return 0;
    }
    virtual public void OnLastDamage(WeaponOperation Op) {

    }
    virtual public void OnDead() {

    }
    virtual public bool isDead() {
        return false;
    }
    virtual public void OnStageLoaded() {

    }
    virtual public void OnStageRefreshed() {

    }
    virtual public void OnAddBonusItem(eItemBlock e) {

    }
    virtual public void OnAddRefreshItem(eItemBlock e) {

    }
    virtual public void OnUpdateRefreshItem() {

    }
    virtual public void OnAddGold(int iGolds) {

    }
    virtual public void OnCheckGameFinish() {

    }
    virtual public void OnUpdateScore(int iType, int iCombos) {
        
	}
    virtual public void OnChangeScene() {

    }

    virtual public void OnStartSplashAnimateEnd() {

    }

    virtual public void OnSavePlayingData(bool bClearStage) {

    }
};
