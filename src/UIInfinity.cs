/*
 * Fills the infinity-mode entry window with localized text, the best score and the best level.
 * Start and Close destroy the window's parent object, then either start the infinity stage or
 * return to the main menu.
 */
using UnityEngine;
using NBase;

public class UIInfinity : MonoBehaviour
{
    public void InitData()
    {
       //Bg/Text layOut      
       NLabel desc = (NLabel)NTool.GetChildComponent(gameObject, "Bg/Text");
       NTool.SetLabelStyle(desc, Locale.TextData(27));
       
       //Bg/HighScore layOut
       NLabel HighScore = (NLabel)NTool.GetChildComponent(gameObject, "Bg/HighScore");
       HighScore.text = NTool.DecimalFormat(PlayerInfo.m_HighScore ); 
       
       //Bg/HighLevel layOut
       NLabel HighLevel = (NLabel)NTool.GetChildComponent(gameObject, "Bg/HighLevel");
       HighLevel.text = NTool.DecimalFormat(PlayerInfo.m_MaxLevel ); 
    }
    
    public void OnClickStartBtn()
    {
        // The parent is destroyed, so the whole window goes, not only the object holding this
        // script.
        Destroy(gameObject.transform.parent.gameObject);
        Scene.OnStartInfinityStage();
    }

    public void OnClickCloseBtn()
    {
        Destroy(gameObject.transform.parent.gameObject);
        Scene.OnCreate_UIMain();
    }
}
