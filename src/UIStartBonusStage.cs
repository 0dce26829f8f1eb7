/*
 * A bonus-stage start banner that slides in on Awake through its NAnimatePosition; HideWindow
 * plays the slide backwards and destroys the object once that reverse run notifies.
 */
using UnityEngine;

public class UIStartBonusStage : MonoBehaviour {

    NAnimatePosition   m_AnimatePostion;
  
	// Use this for initialization
    void Awake ()
    {
        m_AnimatePostion = gameObject.GetComponent<NAnimatePosition>();
        
        m_AnimatePostion.Play();
    }

    public void OnAnimateClose()
    {
        Destroy(gameObject);
    }
    
    public void HideWindow()
    {
        m_AnimatePostion.PlayReverse();
        m_AnimatePostion.SetNotify(gameObject, @"OnAnimateClose");
    }
}
