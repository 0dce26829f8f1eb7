/*
 * Moves the camera along its own forward axis for as long as a zoom button is held. Button presses
 * only set the m_ClickZoomIn or m_ClickZoomOut flags, which are cleared on release. Update reads
 * those flags each frame and moves the camera by m_Zoom.m_Speed, within distance limits. The whole
 * thing is skipped while a modal window is open.
 */
using UnityEngine;

public class UIZoom : MonoBehaviour {

    public Camera       m_Camera;
    public NZoomProp    m_Zoom = new NZoomProp();
    
    NButton     m_ZoomIn;
    NButton     m_ZoomOut;
    
    bool  m_ClickZoomIn;
    bool  m_ClickZoomOut;
    
    public     NWindowMgr m_WindowMgr;
    
    void Awake()
    {
        m_WindowMgr = NTool.GetWindowMgr();
        
        // If no camera is assigned in the inspector, the main camera is used.
        if(m_Camera == null)
        {
            m_Camera = Camera.main;
        }
        
        m_ClickZoomIn = false;
        m_ClickZoomOut = false;
        
        m_ZoomIn = (NButton)NTool.GetChildComponent(gameObject, "ZoomInBtn");
        m_ZoomOut = (NButton)NTool.GetChildComponent(gameObject, "ZoomOutBtn");
    }
    
    void UnityEditorMode()
    {
        // Release is checked before press, so a release clears both flags and a press in the same
        // frame can set one again.
        if(Input.GetMouseButtonUp(0))
        {
            m_ClickZoomIn  = false;
            m_ClickZoomOut = false;
        }
        
        if(Input.GetMouseButtonDown(0))
        {
            // If both button areas contain the point, zoom-in takes priority because of the
            // else-if.
            if(m_ZoomIn.Contains(Input.mousePosition))
            {
                m_ClickZoomIn = true;
            }
            else if(m_ZoomOut.Contains(Input.mousePosition))
            {
                m_ClickZoomOut = true;
            }
        }    
    }
    
    void InputMousePositon()
    {
        if(Input.GetMouseButtonUp(0))
        {
            m_ClickZoomIn  = false;
            m_ClickZoomOut = false;
        }
        
        if(Input.GetMouseButtonDown(0))
        {
            Vector2 mousePos = Input.mousePosition;
            
            if(m_ZoomIn.Contains(mousePos))
            {
                m_ClickZoomIn = true;
            }
            else if(m_ZoomOut.Contains(mousePos))
            {
                m_ClickZoomOut = true;
            }
        }            
    }
    
    void InputTouchPosition()
    {
        // Only single-touch input is read; with zero or several touches the flags keep their last
        // values.
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
                        
            if (touch.phase == TouchPhase.Began)
            {
                Vector2 mousePos = touch.position;
                
                if(m_ZoomIn.Contains(mousePos))
                {
                    m_ClickZoomIn = true;
                }
                else if(m_ZoomOut.Contains(mousePos))
                {
                    m_ClickZoomOut = true;
                }
            }
            
            // A moving finger keeps the current flag, so sliding while held keeps zooming.
            if (touch.phase == TouchPhase.Moved)
            {
                return;
            }
            
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                m_ClickZoomIn  = false;
                m_ClickZoomOut = false;
            }
        }
    }

    void Update()
    {   
        // While a modal window is open, the camera doesn't move and the flags stay as they are.
        if(m_WindowMgr.hasModalWindow())
        {
            return;
        }
        
        InputTouchPosition();
                
        // Its sign sets the direction.
        float distance = 0.0f;
        
        if(m_ClickZoomIn)
        { 
            // The step is not scaled by frame time, so the speed is in units per frame.
            distance = 1.0f * m_Zoom.m_Speed;
                               
            Vector3 current_pos = m_Camera.transform.position;

            GameObject map_obj = GameObject.Find("Map");
            
            // Zoom-in only happens while the camera is more than 13.9 units from the object named
            // "Map"; if there is no such object, zoom-in does nothing.
            if(map_obj != null && Vector3.Distance(current_pos, map_obj.transform.position) > 13.9f) 
            {
                // Translate defaults to local space, so this moves along the camera's own forward
                // direction.
                m_Camera.transform.Translate(Vector3.forward * distance);        
            }     
        }
        else if(m_ClickZoomOut)
        {           
            distance = -1.0f * m_Zoom.m_Speed;
            
            Vector3 current_pos = m_Camera.transform.position;

            // The zoom-out limit is measured from the world origin, not from the Map object.
            if(Vector3.Distance(current_pos, Vector3.zero) < 26.44f) 
            {
                m_Camera.transform.Translate(Vector3.forward * distance);        
            }
        }
    }
    
    public void OnClickZoomInBtn()
    {
        // The click handlers only play a sound; the zooming itself comes from the press flags read
        // in Update.
        Scene.m_SoundEffectObj1.PlayClick();           
    }
    
    public void OnClickZoomOutBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick();           
    }
}
