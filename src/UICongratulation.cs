/*
 * Shows a congratulation window with localized text and a banner, keeping its Done and Share
 * buttons off until the slide-in animation ends. Done closes the window and hides the top menu and
 * banner; Share uploads a screenshot.
 */
using UnityEngine;

public class UICongratulation : MonoBehaviour
{
    void Awake() 
	{
		Scene.RequestBanner(true);
        NLabel label = (NLabel)NTool.GetChildComponent(gameObject, "Bg/Desc");
        NTool.SetLabelStyle(label, Locale.TextData(83));
        
        NButton btn = (NButton)NTool.GetChildComponent(gameObject, "Bg/DoneBtn");
        btn.enable = false;
        btn = (NButton)NTool.GetChildComponent(gameObject, "Bg/ShareBtn");
        btn.enable = false;
        
        // When the slide ends, OnAnimateSlideEnd finds both buttons again by path and enables
        // them.
        NAnimateScale anim = gameObject.GetComponent<NAnimateScale>();
        anim.SetNotify(gameObject, "OnAnimateSlideEnd");
        anim.Play();
    }
    
    public void OnAnimateSlideEnd()
    {
        NButton btn = (NButton)NTool.GetChildComponent(gameObject, "Bg/DoneBtn");
        btn.enable = true;
        
        btn = (NButton)NTool.GetChildComponent(gameObject, "Bg/ShareBtn");
        btn.enable = true;
    }

    public void OnClickDoneBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick();
        
        Destroy(gameObject);
        Scene.HideTopMenu();
		Scene.HideBanner();
    }

    public void OnClickShareBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick();
		Scene.FBUploadScreenshot();
    }
}
