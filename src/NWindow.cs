/*
 * IMGUI window component that resizes itself for the screen on each OnGUI pass, then draws a
 * GUI.Window or GUI.ModalWindow whose callback draws every NComponent child. A window flagged
 * modal registers its ID with the shared NWindowMgr in Awake and unregisters it in OnDestroy. It
 * is drawn only while the manager reports it as the active modal, so queued modals stay hidden.
 * Non-modal windows with topWindow set are brought to the front on every pass.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NWindow : NBaseGUI 
{
	public GUIStyle m_Style = new GUIStyle();
	public bool m_TopWindow = false;
	public bool m_Modal = false;
	public bool m_Shadow = true;
	//---------------------------------------------------------------------------------
	public Texture2D normalBackground
	{
		get{ return m_Style.normal.background; }
		set{ m_Style.normal.background = value; }
	}
	//---------------------------------------------------------------------------------
	public Texture2D activeBackground
	{
		get{ return m_Style.active.background; }
		set{ m_Style.active.background = value; }
	}
	//---------------------------------------------------------------------------------
	public bool topWindow
	{
		get{ return m_TopWindow;}
		set{ m_TopWindow = value; }
	}
	//---------------------------------------------------------------------------------
	public bool modal
	{
		get{ return m_Modal;}
		set{ m_Modal = value; }
	}
	//------------------------------------------------------------------------------------
	// UNITY Interface
	//------------------------------------------------------------------------------------
	private NWindowMgr m_WindowMgr = null;

	private void Awake()
	{
		m_WindowMgr= NTool.GetWindowMgr();

		// m_Modal is read only here and in OnDestroy. Changing it after Awake leaves the manager's
		// registration unchanged.
		if(m_Modal == true )
	        m_WindowMgr.RegistModalWindow(m_Property.m_ID, m_Shadow);
	}
	private void Start()
	{
	}
	private void OnDestroy()
	{
		if(m_Modal == true)
			m_WindowMgr.UnregistModalWindow(m_Property.m_ID);
	}
	private void OnGUI()
	{
		if(!m_Property.m_Show)
			return;

		// Scale is applied before drawing and undone at the end, and GUI.color is saved and
		// restored, so neither leaks into other GUI code.
		m_Resolution.ScaleXY();

		Color save = GUI.color;
		GUI.color = m_Color;
		{
			m_GUIRect = Resize();
			//-------------------------------------------------------------
            if (m_Modal)
            {
				if(m_WindowMgr.isPopupPossible(m_Property.m_ID))
			    	GUI.ModalWindow(m_Property.m_ID, m_GUIRect, OnDrawChildComponent, m_Property.m_Text, m_Style);
			}
			else
			{
				if(m_TopWindow)
					GUI.BringWindowToFront(m_Property.m_ID);

				GUI.Window(m_Property.m_ID, m_GUIRect, OnDrawChildComponent, m_Property.m_Text, m_Style);  
			}
		}
		GUI.color = save;
		
		m_Resolution.ResetScale();
	}
	public virtual Rect Resize()
	{
		FitBackgroundImage(m_Style.normal.background);
		m_GUIRect = m_Property.m_Position;

		// A zero scale is replaced by 0.001 so the window keeps a tiny nonzero size. The stored
		// field itself is changed.
		if(m_Property.m_Scale == 0)	
			m_Property.m_Scale = 0.001f;
		m_GUIRect.width *= m_Property.m_Scale;
		m_GUIRect.height *= m_Property.m_Scale;
           
		// The clip view starts from the scaled rect and is then adjusted for screen height and
		// width under the layout method.
		m_Property.m_ClipView = m_GUIRect;
		m_Property.m_ClipView = m_Resolution.CalcClipViewHeight(m_Property.m_ClipView, Screen.width, Screen.height, m_Alignment.m_LayoutMethod); 
		m_Property.m_ClipView = m_Resolution.CalcClipViewWidth(m_Property.m_ClipView, Screen.width, Screen.height, m_Alignment.m_LayoutMethod);
		//-------------------------------------------------------------
		if(m_Alignment.m_LayoutMethod != eNLayoutMethod.None)
		{
			m_Alignment.Update(m_Resolution);
        	m_GUIRect = m_Alignment.Resize(m_GUIRect, Screen.width, Screen.height);
		}
		//-------------------------------------------------------------
		DrawBoundBox(m_GUIRect);

		return m_GUIRect;
	}
	//--------------------------------------------------------------------------------------
	// Component Event
	//--------------------------------------------------------------------------------------
	void OnDrawChildComponent(int windowID)
	{
		EventType currEvent = Event.current.type;
		foreach(Transform child in transform) 
	    {
			NComponent obj = child.GetComponent<NComponent>();
			if(obj == null)
				continue;
			
	        obj.m_ParentWnd = this;
			obj.m_guiParent = this;
			obj.OnDraw();
			// Restores the event type after each child, so a child that consumes the event does
			// not hide it from later siblings.
			Event.current.type = currEvent;
        }
		DrawAnchor(m_Property.m_ClipView, 50, true);
	}
}
