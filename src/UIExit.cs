/*
 * Confirms leaving the game. Exit closes the dialog and sends ExitGame to the Scene object; Cancel
 * closes it and resumes the play timer if a play window exists.
 */
using UnityEngine;

public class UIExit : MonoBehaviour
{
    private void OnClickExit()
    {
        Scene.m_SoundEffectObj1.PlayClick();
        Destroy(gameObject);
		
		NTool.SendMessage("Scene", "ExitGame");
    }
    
    private void OnClickCancel()
    {
        Scene.m_SoundEffectObj1.PlayClick();
        Destroy(gameObject);
        
        if( Scene.m_PlayWnd!=null )
        {
            Scene.m_PlayWnd.ResumeTimer();
        }
    }
}
