/*
 * Shows a purchase confirmation whose text depends on its popup type. OK destroys it, then through
 * the scene resumes a time charge or a refresh, or for any other type unmutes the music.
 */
using UnityEngine;

/// <summary>
/// Confirmation after a purchase; closing it goes on with what was bought.
/// </summary>
public class UIPopup : MonoBehaviour {

    private ePopupType m_Type;

    public void InitData(ePopupType Popup)
    {
        m_Type = Popup;
        NLabel desc = (NLabel)NTool.GetChildComponent(gameObject, @"Bg/Desc");
        // The text index is 86 plus the enum value, so a value of 2 reads text 88.
        NTool.SetLabelStyle(desc, Locale.TextData(86 + (int)Popup));
    }

    public void OnClickOkBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick();
        Destroy(gameObject);

        switch(m_Type)
        {
            case ePopupType.TimeCharge: Scene.OnTimeCharge();               break;
            case ePopupType.Refresh:    Scene.OnRefreshGame();              break;
            default:                    Scene.m_BGMObj.MuteBGM(false);      break;
        }
    }
}
