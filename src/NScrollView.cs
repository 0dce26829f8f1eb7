/*
 * Draws a scrolling GUI region whose content is the component's children, with page navigation and
 * touch drag scrolling. Each draw paints the background, recounts pages from the content rect and
 * the component's size, and jumps to a requested page if one is set. It then applies touch
 * velocity and draws the children between GUI.BeginScrollView and EndScrollView. NScrollViewProp
 * carries the serialized scroll state the properties read and write; NScrollViewStyle carries the
 * background and scrollbar styles.
 */
using UnityEngine;
using System;

[System.Serializable]
public class NScrollViewStyle
{
	public GUIStyle m_Background 		  = new GUIStyle();
	public GUIStyle m_VerticalScrollBar   = new GUIStyle();
	public GUIStyle m_HorizontalScrollBar = new GUIStyle();
}

[System.Serializable]
public class NScrollViewProp
{
	public bool m_ShowScrollBar;
	/// <summary>
	/// Above 0, OnDraw calls ActivePage with this on every draw, so any user scroll is undone on
	/// the next draw.
	/// </summary>
	public int m_ActivePage;
	
	public bool m_KeyEvent = true;
	
	public eScrollDirection m_ScrollDirection 				= eScrollDirection.Vertical;
	public Rect m_ViewRect 									= new Rect(0,0,0,0);
	public Vector2 m_ScrollPosition 	  					= Vector2.zero;	
}

[ExecuteInEditMode]
public class NScrollView : NComponent
{
	public NScrollViewStyle m_Style = new NScrollViewStyle();
	public NScrollViewProp m_ScrollViewProperty  = new NScrollViewProp();
	
	/// <summary>
	/// Page counts from the last UpdatePages. They stay 1 until the first draw, so pages and
	/// activePage use values from the previous draw.
	/// </summary>
	private int m_CurrentPage    = 1;
	private Rect m_DrawRect      = new Rect(0,0,0,0);
	private int m_Cols  = 1;
	private int m_Rows  = 1;
	
	private float m_ScrollSpeedY;
	private float m_ScrollSpeedX;
	private bool m_bClick;
	private float m_fTouchTime;
	
	
	public eScrollDirection scrollDirection
	{
		get{return m_ScrollViewProperty.m_ScrollDirection;}
		set{m_ScrollViewProperty.m_ScrollDirection = value;}
	}
	
	public bool scrollbar
	{
		get{return m_ScrollViewProperty.m_ShowScrollBar;}
		set{m_ScrollViewProperty.m_ShowScrollBar = value;}
	}
	
	public Vector2 scrollPosition
	{
		get{ return m_ScrollViewProperty.m_ScrollPosition;}
		set{ m_ScrollViewProperty.m_ScrollPosition = value;}
	}

	public int pages
	{
		get { return GetPages(); }
	}
	
	public int activePage
	{
		set
		{
			ActivePage(value);
		}
	}
	
	public int currentPage
	{
		get{ return m_CurrentPage;}
	}
	
	/// <summary>
	/// Counts pages per axis by rounding up. A view of 1000 wide over a 400 wide viewport gives 3
	/// columns. A page is the scroll over the page width or height, in every direction, so the +1
	/// offset ActivePage writes reads back as the page it jumped to.
	/// </summary>
	void UpdatePages()
	{
		m_Cols  = (int)Mathf.Ceil(m_ScrollViewProperty.m_ViewRect.width/m_Property.m_Position.width);
		m_Rows = (int)Mathf.Ceil(m_ScrollViewProperty.m_ViewRect.height/m_Property.m_Position.height);

		switch( m_ScrollViewProperty.m_ScrollDirection )
		{
		case eScrollDirection.Horizontal:
			m_CurrentPage = (int)(m_ScrollViewProperty.m_ScrollPosition.x/m_Property.m_Position.width)+1;
			break;
			
		case eScrollDirection.Vertical:
			m_CurrentPage = (int)(m_ScrollViewProperty.m_ScrollPosition.y/m_Property.m_Position.height)+1;
			break;
			
		case eScrollDirection.Both:
			int x = (int)(m_ScrollViewProperty.m_ScrollPosition.x/m_Property.m_Position.width);
			int y = (int)(m_ScrollViewProperty.m_ScrollPosition.y/m_Property.m_Position.height);
	
			m_CurrentPage = x+m_Cols*y+1;
			break;
			
		}
	}
	/// <summary>
	/// None gives 1; Both counts every cell, so 3 columns by 2 rows gives 6.
	/// </summary>
	public int GetPages()
	{
		int pages = 1;
		switch(m_ScrollViewProperty.m_ScrollDirection)
		{
		case eScrollDirection.Horizontal:
			pages = m_Cols;
			break;
			
		case eScrollDirection.Vertical:
			pages = m_Rows;
			break;
			
		case eScrollDirection.Both:
			pages = m_Cols*m_Rows;
			break;
		}
		
		return pages;
	}
	
	public void ActivePage(int iPageNo)
	{
		if(m_ScrollViewProperty.m_ScrollDirection==eScrollDirection.None)
			return;
		
		int pages = GetPages();
		// No page yet while the view rect is empty.
		if(pages<1)
			return;
		if(iPageNo<1) iPageNo = 1;
		if(iPageNo>pages) iPageNo = pages;
		
		
		switch(m_ScrollViewProperty.m_ScrollDirection)
		{
		case eScrollDirection.Horizontal:
			// After clamping, the remainder is 0 only for page 1, which scrolls to 0. Page 3 of
			// 400 wide pages goes to 801.
			if((iPageNo-1)%m_Cols==0 )
			{
				m_ScrollViewProperty.m_ScrollPosition.x = 0;
			}
			else
			{
				m_ScrollViewProperty.m_ScrollPosition.x = ((iPageNo-1)*m_Property.m_Position.width)+1;
			}
			break;
			
		case eScrollDirection.Vertical:
			if((iPageNo-1)%m_Rows==0 )
			{
				m_ScrollViewProperty.m_ScrollPosition.y = 0;
			}
			else
			{
				m_ScrollViewProperty.m_ScrollPosition.y = ((iPageNo-1)*m_Property.m_Position.height)+1;
			}
			break;
		case eScrollDirection.Both:
			// Pages run row by row: with 3 columns, page 5 is column 1, row 1, so x = width + 1
			// and y = height + 1.
			int x = (iPageNo-1)%m_Cols;
			if(x == 0 )
			{
				m_ScrollViewProperty.m_ScrollPosition.x = 0;
			}
			else
			{
				m_ScrollViewProperty.m_ScrollPosition.x = m_Property.m_Position.width*x+1;
			}
			
			int y = (iPageNo-1)/m_Cols;
			
			if(y == 0)
			{
				m_ScrollViewProperty.m_ScrollPosition.y = 0;
			}
			else
			{
				m_ScrollViewProperty.m_ScrollPosition.y = m_Property.m_Position.height*y+1;
			}
			break;
		}
	}
	
	public int CurrentPage()
	{
		return m_CurrentPage;
	}
	
	
	void OnGUI()
	{
		//only root component need call OnDrawGUI
		if(transform.parent == null)
			OnDrawGUI();
	}
	
	void DoKeyEventHandler()
	{
		// Turning key events off stops any fling at once and drops a held touch.
		if(!m_ScrollViewProperty.m_KeyEvent)
		{
			this.m_ScrollSpeedX = 0;
			this.m_ScrollSpeedY = 0;
			this.m_bClick = false;
			return;
		}
		
		if(Input.touchCount==1)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began )
			{
				// Only a touch that begins inside the component starts a drag.
				if(Contains(Input.GetTouch(0).position))
				{
					m_bClick = true;
					Debug.Log("touch down");
				}
			}
		}
		else
		{
			if(m_bClick)
			{
				if(Input.touchCount!=1)
				{
					m_fTouchTime = 0;
					m_bClick = false;
					Debug.Log("touch up");
				}
			}
		}
		
		if(m_bClick)
		{
			m_fTouchTime+=Time.deltaTime;
			
			Touch tc = Input.touches[0];
			if(tc.phase == TouchPhase.Moved)
			{
				// A 10 pixel move on an 800 high rect gives speed 4, and the position moves twice
				// that per draw.
				this.m_ScrollSpeedY = tc.deltaPosition.y*this.m_GUIRect.height*0.0005f;
			}
		}
						
		this.m_ScrollViewProperty.m_ScrollPosition.y += this.m_ScrollSpeedY*2;
		this.m_ScrollViewProperty.m_ScrollPosition.x -= this.m_ScrollSpeedX*2;
		
		if(m_ScrollSpeedY>0.0f)
		{
			// Speed decays by 5 times its size per second, about 8 percent over a frame of 1/60 s.
			// It is clamped to 0 rather than reversing when a long frame overshoots.
			m_ScrollSpeedY -= Mathf.Abs(m_ScrollSpeedY)*Time.deltaTime*5.0f;
			if(m_ScrollSpeedY<0.0f)
			{
				m_ScrollSpeedY = 0.0f;
			}
		}
		else if(m_ScrollSpeedY<0.0f)
		{
			m_ScrollSpeedY += Mathf.Abs(m_ScrollSpeedY)*Time.deltaTime*5.0f;
			if(m_ScrollSpeedY>0.0f)
			{
				m_ScrollSpeedY = 0.0f;
			}			
		}	
			
		if(m_ScrollSpeedX>0.0f)
		{
			m_ScrollSpeedX -= Mathf.Abs(m_ScrollSpeedX)*Time.deltaTime*5.0f;
			if(m_ScrollSpeedX<0.0f)
			{
				m_ScrollSpeedX = 0.0f;
			}
		}
		else if(m_ScrollSpeedX<0.0f)
		{
			m_ScrollSpeedX += Mathf.Abs(m_ScrollSpeedX)*Time.deltaTime*5.0f;
			if(m_ScrollSpeedX>0.0f)
			{
				m_ScrollSpeedX = 0.0f;
			}			
		}		
	}
	public override void OnDraw()
	{			
		// Saved so the children see the event type this draw began with, even if the background or
		// BeginScrollView has marked the event used.
		EventType cache_EventType = Event.current.type;
		
		if(m_Property.m_Show) 
		{
			Color cur = GUI.color;
			GUI.color = m_Color;
			
			FitBackgroundImage(m_Style.m_Background.normal.background);		
			Rect drawRect = Resize();	
			DrawTexture(drawRect, m_Style.m_Background.normal.background);
			
			//process activepage or user scroll
			UpdatePages();
			if(m_ScrollViewProperty.m_ActivePage>0)
			{
				ActivePage(m_ScrollViewProperty.m_ActivePage);
			}
			
			DoKeyEventHandler();
			
			//setup
			if(!m_ScrollViewProperty.m_ShowScrollBar)
			{
				// GUI.skin is shared, so these styles also apply to GUI drawn after this view.
				GUI.skin.horizontalScrollbar = GUIStyle.none;
				GUI.skin.verticalScrollbar = GUIStyle.none;
			}
			else
			{
				GUI.skin.horizontalScrollbar = m_Style.m_HorizontalScrollBar;
				GUI.skin.verticalScrollbar = m_Style.m_VerticalScrollBar;
			}
			
			//add extent
			m_DrawRect = m_ScrollViewProperty.m_ViewRect;
			// With 400 wide pages and a 1200 wide view, the content becomes 1201. A 400 wide
			// viewport can then scroll to 801, the offset ActivePage writes for page 3.
			m_DrawRect.width++;
			m_DrawRect.height++;

			//draw
			m_ScrollViewProperty.m_ScrollPosition = GUI.BeginScrollView(m_GUIRect, m_ScrollViewProperty.m_ScrollPosition, m_DrawRect);	
				
				
				// Children draw with the caller's color, not m_Color.
				GUI.color = cur;
				Event.current.type = cache_EventType;
				
				//draw child
				base.OnDraw();
				
			// Children drawn since BeginScrollView were offset by the scroll position and clipped
			// to m_GUIRect.
			GUI.EndScrollView();
		}
	}
}
