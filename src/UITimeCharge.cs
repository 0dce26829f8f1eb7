/*
 * Runs the out-of-time window, which offers a paid full time refill or a way to end the game.
 * Awake requests the banner, slides the window in and fills its text; the end of the slide shows
 * the top menu. A purchase reports through OnResultChargeFullTime, called by name.
 */
using UnityEngine;

public class UITimeCharge : MonoBehaviour {

    NAnimatePosition   m_AnimatePostion;
    
    NButton            m_NextBtn;
    
	// Use this for initialization
	void Awake () {
        Scene.RequestBanner(true);
        
        m_AnimatePostion = gameObject.GetComponent<NAnimatePosition>();
        
        m_AnimatePostion.Play();
        m_AnimatePostion.SetNotify(gameObject, @"OnAnimateSlideEnd");
        
        NLabel desc = (NLabel)NTool.GetChildComponent(gameObject, @"Bg/Desc");
        NTool.SetLabelStyle(desc, Locale.TextData(22));
        
        NLabel cash = (NLabel)NTool.GetChildComponent(gameObject, @"Bg/Cash");
        cash.text = Locale.Text(30);
    }
    
    public void OnAnimateSlideEnd()
    { 
        Scene.ShowTopMenu();
    }
    
    public void OnResultChargeFullTime(bool bResult)
    {
        // A failed purchase (false) leaves the window open, so the player can retry or press Next.
        if(bResult)
        {
            Destroy(gameObject);
            
            Scene.HideBanner();
            
            Scene.HideTopMenu();
            
            Scene.m_Flow = eFlowState.None;
            
            // m_Flow is reset before the TimeCharge popup is created.
            Scene.OnCreate_UIPopup(ePopupType.TimeCharge);
        }
    }
    
    public void ChargeTimeByCashBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick();
        
        // In develop builds a test purchase is used, and it reports to the same callback.
        if(Env.m_Develop)
        {
            Scene.TestPurchase(gameObject, @"OnResultChargeFullTime");
        }
        else
        {
            Scene.PurchaseProduct(SKU.ChargeFullTime, gameObject, @"OnResultChargeFullTime");
        }
    }
    
    public void OnClickNextBtn()
    {    
        Scene.m_SoundEffectObj1.PlayClick(); 

        Stage stage = Scene.m_SceneObj.GetComponent<Stage>();
        if(stage != null)
        {
            // The Stage component's coroutines are stopped before the game-over screen is created.
            stage.StopAllCoroutines();
        }
        
        Destroy(gameObject);
        
        Scene.HideBanner();
        
        Scene.HideTopMenu();
        
        Scene.OnCreate_UIGameOver();
    }
}
