/*
 * Lays out and draws a tree of immediate-mode GUI components built from the GameObject hierarchy.
 * A root's OnDrawGUI wraps drawing in the resolution's scaling. OnDraw walks the direct child
 * transforms and links each NComponent child to this one through m_guiParent before calling the
 * child's OnDraw, so the link is in place when the child's Resize reads it. Resize turns the
 * authored m_Property position and scale into m_GUIRect, placed against the parent's clip view, or
 * against the screen through NLayout for a root. Contains and the world/screen conversions map
 * between Unity pixel space, where y counts up from the bottom, and this GUI space, using the same
 * ratios.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class NComponent : NBaseGUI
	{
	[HideInInspector]
	public NWindow m_ParentWnd;

	// properties.
	public NWindow parentWnd
		{
		set
			{
			m_ParentWnd = value;
			}
		get
			{
			return m_ParentWnd;
			}
		}

	public Rect guiRect
		{
		get
			{
			// Copy of the rect computed by the last Resize; when a window owner is set, it is
			// shifted by the GUI parent's origin.
			Rect rect = new Rect(m_GUIRect);
			if (m_ParentWnd != null)
				{
				rect.x += m_guiParent.m_GUIRect.x; 
				rect.y += m_guiParent.m_GUIRect.y;
				}
			
			return rect;
			}
		}
	// end of properties

	#region public functions
	public bool Contains(Vector2 ScreenPos)
		{
		// ScreenPos arrives in pixels with y counted from the bottom of the screen. Dividing by
		// the parent's ratio (or this component's own ratio at the root) and flipping y against
		// Screen.height puts it in GUI units. For example, with Screen.height 600, y 100 and
		// ratioY 2, the result is (600 - 100) / 2 = 250.
		if (m_guiParent != null)
			{
			ScreenPos.x		= ScreenPos.x / m_guiParent.ratioX;
			ScreenPos.y		= (Screen.height - ScreenPos.y) / m_guiParent.ratioY;
			}
		else
			{
			ScreenPos.x		= ScreenPos.x / m_Resolution.m_ScreenRatio.x;
			ScreenPos.y		= (Screen.height - ScreenPos.y) / m_Resolution.m_ScreenRatio.y;
			}
		
		if (guiRect.Contains(ScreenPos))
			return true;

		return false;
		}


	public Rect WorldToScreenPoint(Vector3 WorldPos)
		{
		// Camera.main gives a pixel position with y counted from the bottom, and it is converted
		// the same way as in Contains. The returned rect keeps the current width and height, so
		// only its origin follows the world point.
		Vector3 v3 = Camera.main.WorldToScreenPoint(WorldPos);

		m_Resolution.Update();

		if (m_guiParent != null)
			{
			v3.x		= v3.x / m_guiParent.ratioX;
			v3.y		= (Screen.height - v3.y) / m_guiParent.ratioY;
			}
		else
			{
			v3.x		= v3.x / m_Resolution.m_ScreenRatio.x;
			v3.y		= (Screen.height - v3.y) / m_Resolution.m_ScreenRatio.y;
			}
		
		Rect r = new Rect(v3.x, v3.y, position.width, position.height);
		return r;
		}

	public void SetWorldToScreenPoint(Vector3 WorldPos)
		{
		// Overwrites the authored position, so the next Resize places the component over the world
		// point.
		m_Property.m_Position	= WorldToScreenPoint(WorldPos);
		}

	public Vector3 ScreenToWorldPoint(float distance)
		{
		Vector3 v3 = Vector3.zero;
		// The centre of the last computed rect is scaled back up to pixels, then y is flipped. For
		// example, x 100 and width 50 give a centre of 125, which becomes 250 px at ratioX 2; z is
		// the distance in front of the camera used by ScreenToWorldPoint.
		v3.x		= m_GUIRect.x + m_GUIRect.width / 2;
		v3.y		= m_GUIRect.y + m_GUIRect.height / 2;
		v3.z		= distance;
		if (m_guiParent != null)
			{
			v3.x		= v3.x * m_guiParent.ratioX;
			v3.y		= v3.y * m_guiParent.ratioY;
			}
		else
			{
			v3.x		= v3.x * m_Resolution.m_ScreenRatio.x;
			v3.y		= v3.y * m_Resolution.m_ScreenRatio.y;
			}
		
		// Undoes the top-down GUI y, because camera screen space counts y upward.
		v3.y	= Screen.height - v3.y;
		return Camera.main.ScreenToWorldPoint(v3);
		}
	#endregion

	#region overridable dunction

	public virtual void OnDraw()
		{
		Color CSave = GUI.color;
		GUI.color = m_Color;

		Event CEvt = Event.current;
		// Only direct children are visited here; grandchildren are reached when each child's own
		// OnDraw calls back into this method. A child without an NComponent is skipped along with
		// its whole subtree.
		foreach (Transform t in transform)
			{
			NComponent nComp = t.GetComponent<NComponent>();

			if (nComp == null)
				continue;

			nComp.m_ParentWnd = null;
			nComp.m_guiParent = this;
			nComp.OnDraw();
			// Puts back the event object that was current before the child drew, so later siblings
			// see the same event.
			Event.current = CEvt;
			}

		GUI.color = CSave;
		}

	public virtual void OnDrawGUI()
		{
		// ScaleXY and ResetScale must stay paired around the whole tree; children are drawn inside
		// this one scaling, not scaled again.
		m_Resolution.ScaleXY();

		m_ParentWnd = null;
		// Clearing both links makes Resize take the root branch and place this component against
		// the full screen.
		m_guiParent = null;

		OnDraw();

		m_Resolution.ResetScale();
		} // end of OnDrawGUI()

	public virtual Rect Resize()
		{
		m_Resolution.Update();

		// Each call starts again from the authored position, so scaling never builds up across
		// frames.
		m_GUIRect	= m_Property.m_Position;

		// A zero scale becomes 0.001, so the width and height are never multiplied by exactly
		// zero.
		if (m_Property.m_Scale == 0.0f)
			m_Property.m_Scale = 0.001f;

		m_GUIRect.width		*= m_Property.m_Scale;
		m_GUIRect.height	*= m_Property.m_Scale;

		// The parent's scale multiplies the child's own scale. For example, a child scale of 2
		// under a parent scale of 0.5 keeps the authored size.
		if (m_guiParent != null)
			{
			float scale = m_guiParent.scale;
			m_GUIRect.width	*= scale;
			m_GUIRect.height	*= scale;

			// The child's clip view has its size at the origin, so its own children are laid out
			// in local space.
			m_Property.m_ClipView = m_GUIRect;
			m_Property.m_ClipView.x = 0.0f;
			m_Property.m_ClipView.y = 0.0f;

			float screen_pos_x = 0.0f, screen_pos_y = 0.0f;
			// 컴포넌트가 윈도우의 자식이 아닌 경우는 자체 자식 컴포넌트가 자기 자신에 의해 배치된다.
			switch (m_Alignment.m_LayoutMethod)
				{
				case eNLayoutMethod.Center :
					screen_pos_x = m_guiParent.ClipViewHorizontalCenter(m_GUIRect);
					screen_pos_y = m_guiParent.ClipViewVerticalCenter(m_GUIRect);
					break;

				case eNLayoutMethod.LeftCenter :
					screen_pos_x = m_guiParent.ClipViewLeft(m_GUIRect);
					screen_pos_y = m_guiParent.ClipViewVerticalCenter(m_GUIRect);
					if (m_Alignment.m_Pivot == ePivot.Center)
						{
						// With a Center pivot, the position moves by half of the growth caused by
						// scaling, so the rect grows about the unscaled centre. For example, an
						// authored width of 100 at a total scale of 1.5 gives 150, so offset_x is
						// 25 and x moves left by 25.
						float offset_x = (m_GUIRect.width - m_Property.m_Position.width) * 0.5f;
						screen_pos_x -= offset_x;
						}
					break;

				case eNLayoutMethod.RightCenter :
					screen_pos_x = m_guiParent.ClipViewRight(m_GUIRect);
					screen_pos_y = m_guiParent.ClipViewVerticalCenter(m_GUIRect);
					if (m_Alignment.m_Pivot == ePivot.Center)
						{
						float offset_x = (m_GUIRect.width - m_Property.m_Position.width) * 0.5f;
						screen_pos_x += offset_x;
						}
					break;

				case eNLayoutMethod.TopCenter :
					screen_pos_x = m_guiParent.ClipViewHorizontalCenter(m_GUIRect);
					screen_pos_y = m_guiParent.ClipViewTop(m_GUIRect);
					if (m_Alignment.m_Pivot == ePivot.Center)
						{
						float offset_y = (m_GUIRect.height - m_Property.m_Position.height) * 0.5f;
						screen_pos_y -= offset_y;
						}
					break;

				case eNLayoutMethod.BottomCenter :
					screen_pos_x = m_guiParent.ClipViewHorizontalCenter(m_GUIRect);
					screen_pos_y = m_guiParent.ClipViewBottom(m_GUIRect);
					if (m_Alignment.m_Pivot == ePivot.Center)
						{
						float offset_y = (m_GUIRect.height - m_Property.m_Position.height) * 0.5f;
						screen_pos_y += offset_y;
						}
					break;

				case eNLayoutMethod.TopLeft :
					screen_pos_x = m_guiParent.ClipViewLeft(m_GUIRect);
					screen_pos_y = m_guiParent.ClipViewTop(m_GUIRect);
					if (m_Alignment.m_Pivot == ePivot.Center)
						{
						float offset_y = (m_GUIRect.height - m_Property.m_Position.height) * 0.5f;
						float offset_x = (m_GUIRect.width - m_Property.m_Position.width) * 0.5f;
						screen_pos_x -= offset_x;
						screen_pos_y -= offset_y;
						}
					break;

				case eNLayoutMethod.TopRight :
					screen_pos_x = m_guiParent.ClipViewRight(m_GUIRect);
					screen_pos_y = m_guiParent.ClipViewTop(m_GUIRect);
					if (m_Alignment.m_Pivot == ePivot.Center)
						{
						float offset_y = (m_GUIRect.height - m_Property.m_Position.height) * 0.5f;
						float offset_x = (m_GUIRect.width - m_Property.m_Position.width) * 0.5f;
						screen_pos_x += offset_x;
						screen_pos_y -= offset_y;
						}
					break;

				case eNLayoutMethod.LeftBottom :
					screen_pos_x = m_guiParent.ClipViewLeft(m_GUIRect);
					screen_pos_y = m_guiParent.ClipViewBottom(m_GUIRect);
					if (m_Alignment.m_Pivot == ePivot.Center)
						{
						float offset_y = (m_GUIRect.height - m_Property.m_Position.height) * 0.5f;
						float offset_x = (m_GUIRect.width - m_Property.m_Position.width) * 0.5f;
						screen_pos_x -= offset_x;
						screen_pos_y += offset_y;
						}
					break;

				case eNLayoutMethod.RightBottom :
					screen_pos_x = m_guiParent.ClipViewRight(m_GUIRect);
					screen_pos_y = m_guiParent.ClipViewBottom(m_GUIRect);
					if (m_Alignment.m_Pivot == ePivot.Center)
						{
						float offset_y = (m_GUIRect.height - m_Property.m_Position.height) * 0.5f;
						float offset_x = (m_GUIRect.width - m_Property.m_Position.width) * 0.5f;
						screen_pos_x += offset_x;
						screen_pos_y += offset_y;
						}
					break;

				case eNLayoutMethod.None :
					// With no layout method, the authored offset is used directly; it is made
					// absolute here unless a window owner is set, which is why the code after the
					// switch does not add the origin again for None.
					if (m_ParentWnd == null)
						{
						screen_pos_x = m_GUIRect.x + m_guiParent.m_GUIRect.x;
						screen_pos_y = m_GUIRect.y + m_guiParent.m_GUIRect.y;
						}
					else
						{
						screen_pos_x = m_GUIRect.x;
						screen_pos_y = m_GUIRect.y;
						}
					if (m_Alignment.m_Pivot == ePivot.Center)
						{
						float offset_y = (m_GUIRect.height - m_Property.m_Position.height) * 0.5f;
						float offset_x = (m_GUIRect.width - m_Property.m_Position.width) * 0.5f;
						screen_pos_x -= offset_x;
						screen_pos_y -= offset_y;
						}
					break;
				}

			if (m_ParentWnd == null)
				{
				// Clip-view placements are relative to the parent, so the parent's origin is added
				// to get a screen position.
				if (m_Alignment.m_LayoutMethod != eNLayoutMethod.None)
					{
					m_GUIRect.x = screen_pos_x + m_guiParent.m_GUIRect.x; 
					m_GUIRect.y = screen_pos_y + m_guiParent.m_GUIRect.y;
					}
				else
					{
					m_GUIRect.x = screen_pos_x; 
					m_GUIRect.y = screen_pos_y;
					}
				}
			else
				{
				m_GUIRect.x = screen_pos_x; 
				m_GUIRect.y = screen_pos_y;
				}

			// m_Relative is a percentage of the parent's resolution size. For example, a width of
			// 800 and a Relative.x of 10 move the rect 80 to the right.
			m_GUIRect.x += m_guiParent.m_Resolution.m_Width * m_Alignment.m_Relative.x * 0.01f;
			m_GUIRect.y += m_guiParent.m_Resolution.m_Height * m_Alignment.m_Relative.y * 0.01f;

			}
		else
			{
			//Window일 경우
			m_Property.m_ClipView = m_GUIRect;
			// The root's clip view is fitted to the current screen height first and then to its
			// width, each for the chosen layout method.
			m_Property.m_ClipView = m_Resolution.CalcClipViewHeight(m_Property.m_ClipView, Screen.width, Screen.height, m_Alignment.m_LayoutMethod);
			m_Property.m_ClipView = m_Resolution.CalcClipViewWidth(m_Property.m_ClipView, Screen.width, Screen.height, m_Alignment.m_LayoutMethod);

			// With None, a root keeps its authored, scaled rect unchanged.
			if (m_Alignment.m_LayoutMethod != eNLayoutMethod.None)
				{
				m_Alignment.Update(m_Resolution);
				m_GUIRect = m_Alignment.Resize(m_GUIRect, Screen.width, Screen.height);
				}
			}

		DrawBoundBox(m_GUIRect);
		DrawAnchor(m_GUIRect, 25, false);

		// The final rect is both stored for the children and returned for the caller to draw into.
		return m_GUIRect;
		}
	#endregion
	} // end of class NComponent
