/*
 * Holds static helpers for logging, the alert popup, stage-clear rewards, stamina regeneration and
 * stage numbering. Stamina uses PlayerInfo.m_tNextStaminaAddTime in seconds from NTool.UtcTime,
 * with one point gained per Env.UnitStaminaTime. Stage numbers start at 1, with ten per theme, and
 * the last stage of each theme is the boss stage.
 */
using UnityEngine;

public static class Util 
{
    public static void Log(string sFormat, params object[] Parameters)
    {
        Debug.Log(string.Format(sFormat, Parameters));
    }

    public static void ShowAlert(GameObject gameObject, eAlertType e)
    {
        // The object must have a "Popup" child with Desc, Stamina, Key and Gold children. Each
        // known alert type shows exactly one icon panel and the matching text.
        NPanel alert_panel = (NPanel)NTool.GetChildComponent(gameObject, @"Popup");
        alert_panel.show = true;

        NLabel desc = (NLabel)NTool.GetChildComponent(gameObject, @"Popup/Desc");
        
        switch(e)
        {
            case eAlertType.Stamina: 
                NTool.SetLabelStyle(desc, Locale.TextData(80));
                
                alert_panel = (NPanel)NTool.GetChildComponent(gameObject, @"Popup/Stamina");
                alert_panel.show = true;
                
                alert_panel = (NPanel)NTool.GetChildComponent(gameObject, @"Popup/Key");
                alert_panel.show = false;
                
                alert_panel = (NPanel)NTool.GetChildComponent(gameObject, @"Popup/Gold");
                alert_panel.show = false;
                break;
            
            case eAlertType.Key: 
                NTool.SetLabelStyle(desc, Locale.TextData(81));
                
                alert_panel = (NPanel)NTool.GetChildComponent(gameObject, @"Popup/Stamina");
                alert_panel.show = false;
                
                alert_panel = (NPanel)NTool.GetChildComponent(gameObject, @"Popup/Key");
                alert_panel.show = true;
                
                alert_panel = (NPanel)NTool.GetChildComponent(gameObject, @"Popup/Gold");
                alert_panel.show = false;
                break;

            case eAlertType.Gold: 
                NTool.SetLabelStyle(desc, Locale.TextData(82));
                
                alert_panel = (NPanel)NTool.GetChildComponent(gameObject, @"Popup/Stamina"); 
                alert_panel.show = false;
                alert_panel = (NPanel)NTool.GetChildComponent(gameObject, @"Popup/Key");
                alert_panel.show = false;
                
                alert_panel = (NPanel)NTool.GetChildComponent(gameObject, @"Popup/Gold");
                alert_panel.show = true;
                break;                        
            
        }
    }

    // Clear Gold
    public static int ComputeRemainTimeToGold(int iRemainTime)
    {
        // Two gold per remaining second, so 40 seconds gives 80.
        return iRemainTime * 2;
    }
    
    public static int ComputeStars(int iRemainTime, int iPlayTime)
    {
        // This is float division, so 15 of 60 gives 0.25, which is 2 stars. A negative ratio, or a
        // play time of zero (which gives infinity or NaN), fails both tests and also gives 3.
        float percent = (iRemainTime*1.0f) / (iPlayTime*1.0f);
        
        if(0.00f <= percent && percent <= 0.20f)
        {
            return 1;
        }
        else if(0.20f < percent && percent <= 0.40f)
        {
            return 2;
        }
        else // 0.40f ~ 
        {
            return 3;            
        }
    }
    
    public static bool isMaxStamina()
    {
        // Stamina at or above the maximum counts as full.
        if(PlayerInfo.m_Stamina >= PlayerInfo.m_MaxStaminaCount)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static int UpdateStaminaCount()
    {
        int currTime = NTool.UtcTime();
        
        if(PlayerInfo.m_Stamina >= PlayerInfo.m_MaxStaminaCount)
        {                
            // While full, the next gain is moved to one full period from now, so no time builds up
            // toward regeneration.
            PlayerInfo.m_tNextStaminaAddTime = Env.UnitStaminaTime + currTime;
                
            return Env.UnitStaminaTime;
        }

        int remainTime = PlayerInfo.m_tNextStaminaAddTime - currTime;
        
        if(remainTime <= 0)
        {
            // Worked example with a 300-second unit: 650 seconds overdue adds 1 + 650/300 = 3
            // points. If that stays under the cap, the next gain is 300 - 650%300 = 250 seconds
            // away.
            PlayerInfo.m_Stamina++;
            
            // 한번만 체력이 일어난게 아니라 여러번 체력이 일어나는 경우를 처리해줘야 한다.
            PlayerInfo.m_Stamina += System.Math.Abs(remainTime)/Env.UnitStaminaTime;
                          
        
            // Overshooting the cap clamps stamina to the maximum and restarts a full period.
            if(PlayerInfo.m_Stamina > PlayerInfo.m_MaxStaminaCount)
            {
                PlayerInfo.m_Stamina = PlayerInfo.m_MaxStaminaCount;
    
                remainTime = Env.UnitStaminaTime;
                
                PlayerInfo.m_tNextStaminaAddTime = remainTime + currTime;
            }
            else
            {
                remainTime = Env.UnitStaminaTime - (System.Math.Abs(remainTime) % Env.UnitStaminaTime);
                
                PlayerInfo.m_tNextStaminaAddTime = remainTime + currTime;
            }
        }
        
        // If the time has not yet come, the positive remaining time is returned and PlayerInfo is
        // left unchanged.
        return remainTime;
    }
    
    public static int NextStaminaAddRemainTime()
    {
        int currTime = NTool.UtcTime();
        
        // Unlike UpdateStaminaCount, this doesn't clamp the value or check for full stamina, and
        // the result is zero or negative when a gain is overdue.
        int remainTime = PlayerInfo.m_tNextStaminaAddTime - currTime;

        return remainTime;
    }

    public static int ComputeThemeNo(int iStageNo)
    {
        // Stage 0 is treated as theme 1.
        if(iStageNo == 0)
        {   
            return 1;
        }

        // This rounds up: stage 20 is theme 2 and stage 21 is theme 3.
        int themeNo = iStageNo / 10;
        
        if(iStageNo % 10 != 0 )
        {
            themeNo++;
        }
        
        return themeNo;
    }
    
    public static int ComputeStageIndex(int iStageNo)
    {
        if(iStageNo == 0)
        {   
            return 1;
        }
        
        // Stage 20 gives index 10 and stage 21 gives index 1.
        iStageNo %= 10;
        
        if(iStageNo == 0)
        {
            return 10;
        }

        return iStageNo;
    }
    
    public static int ComputeStageNo(int iTheme, int iStageIndex)
    {
        // The inverse of the two functions above: theme 3, index 4 gives stage 24.
        return ((iTheme-1) * 10) + iStageIndex;
    }
    
    public static int ComputeBossStageNo(int iTheme)
    {
        // The boss stage is the tenth stage of its theme, so theme 2 gives stage 20.
        return (iTheme) * 10;
    }
}
