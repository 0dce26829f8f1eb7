/*
 * Handles the main menu buttons, each of which plays a click. Story replaces the menu with the
 * stage window, while Infinity and Setting open their windows and leave the menu in place.
 */
using UnityEngine;

public class UIMain : MonoBehaviour
{
    public void OnClickStoryBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick();
        
        Destroy(gameObject);
        Scene.OnCreate_UIStage();
    }
    
    public void OnClickInfinityBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick();
        Scene.OnCreate_UIInfinity();
    }

    public void OnClickSetting()
    {
        Scene.m_SoundEffectObj1.PlayClick();
        Scene.OnCreate_UIOption();
    }
}
