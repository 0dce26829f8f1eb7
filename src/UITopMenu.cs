/*
 * Runs the top bar, which shows stamina with a countdown to the next point, plus keys and gold.
 * InitData reads PlayerInfo. While stamina is below maximum, the timer counts down to
 * PlayerInfo.m_tNextStaminaAddTime and calls back into UpdateStamina, which restarts it for a full
 * unit period. At maximum the timer is hidden, paused and reset. AddGolds and AddKeys only animate
 * the labels.
 */
using UnityEngine;

public class UITopMenu : MonoBehaviour {

    NTimer     m_Timer;
    NAnimateLabel m_KeyObj;
    NAnimateLabel m_GoldObj;

    public void InitData()
    {
        m_Timer = (NTimer)NTool.GetChildComponent(gameObject, "Bar_Stamina/Timer");
        
        if(!Util.isMaxStamina())
        {
            m_Timer.show = true;
            
            // This can be zero or negative if the scheduled time has already passed.
            int remainTime = Util.NextStaminaAddRemainTime();

            m_Timer.StartTimer(remainTime, new NTimer.TimerCallback(OnStaminaTimer));
        }
        else 
        {
            m_Timer.show = false;
                  
            m_Timer.PauseTimer();

            m_Timer.ResetTime(Env.UnitStaminaTime);            
        }
        
        NLabel stamina_value = (NLabel)NTool.GetChildComponent(gameObject, "Bar_Stamina/Value");
        // Shown as current/max, for example "3/5".
        stamina_value.text = string.Format("{0}/{1}", PlayerInfo.m_Stamina, PlayerInfo.m_MaxStaminaCount);
        
        m_KeyObj = (NAnimateLabel)NTool.GetChildComponent(gameObject, "Bar_Key/Value");
        m_KeyObj.InitValue(PlayerInfo.m_Keys);

        m_GoldObj = (NAnimateLabel)NTool.GetChildComponent(gameObject, "Bar_Gold/Value");
        m_GoldObj.InitValue(PlayerInfo.m_Golds);
    }
    
    void OnStaminaTimer()
    {  
        // Each expiry restarts the countdown with one full stamina period.
        UpdateStamina(Env.UnitStaminaTime);
    }
    
    public void UpdateStamina(int iSec)
    {
        // This only redraws from PlayerInfo; it does not add stamina itself, so the count must
        // already be updated.
        NLabel stamina_value = (NLabel)NTool.GetChildComponent(gameObject, "Bar_Stamina/Value");
        stamina_value.text = string.Format("{0}/{1}", PlayerInfo.m_Stamina, PlayerInfo.m_MaxStaminaCount);
        
        if(!Util.isMaxStamina())
        {
            m_Timer.show = true;
            m_Timer.Restart(iSec);
        }
        else
        {
            m_Timer.show = false;

            m_Timer.PauseTimer();

            m_Timer.ResetTime(Env.UnitStaminaTime);  
        }   
    }
    
    public void AddGolds(int iGolds)
    {
        // Only the label changes here; PlayerInfo.m_Golds is updated separately.
        m_GoldObj.AddValue(iGolds);    
    }
    
    public void AddKeys(int iKeys)
    {
        m_KeyObj.AddValue(iKeys);    
    }
}
