/*
 * A text label that draws its text with its GUIStyle in the computed rect and then draws its child
 * components.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NLabel : NComponent
	{

	public GUIStyle	m_Style			= new GUIStyle();

	void OnGUI()
		{
		// Only a root draws itself from OnGUI; a label with a parent is drawn through its parent's
		// OnDraw.
		if (this.transform.parent == null)
			OnDrawGUI();
		} 

	public override void OnDraw()
		{
		EventType cur_event = Event.current.type;

		// When m_Show is false, neither the label nor any of its children is drawn.
		if (m_Property.m_Show)
			{
			Color CSave = GUI.color;
			GUI.color = m_Color;

			FitBackgroundImage(m_Style.normal.background);
			Rect draw_rect = Resize();
			GUI.Label(draw_rect, m_Property.m_Text, m_Style);
			GUI.color = CSave;
			// Restores the event type saved at entry before the children are drawn.
			Event.current.type = cur_event;
			base.OnDraw();
			}
		}

	#region Style Property
	//-------------------------------------------------------------------------------------------------------
	public Texture2D	normalBackground
		{
		set
			{
			m_Style.normal.background = value;
			}
		get
			{
			return m_Style.normal.background;
			}
		}

	public Texture2D	activeBackground
		{
		set
			{
			m_Style.active.background = value;
			}
		get
			{
			return m_Style.active.background;
			}
		}
	//-------------------------------------------------------------------------------------------------------
	#endregion

	}
