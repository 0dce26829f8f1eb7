/*
 * A panel that draws its normal background texture in the computed rect and then draws its child
 * components on top.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NPanel : NComponent
	{

	public GUIStyle		m_Style			= new GUIStyle();
	
	void OnGUI()
		{
		// Only a root draws itself from OnGUI; a panel with a parent is drawn through its parent's
		// OnDraw.
		if (this.transform.parent == null)
			OnDrawGUI();
		} 

	public override void OnDraw()
		{
		if (m_Property.m_Show)
			{
			Color CSave = GUI.color;
			GUI.color = m_Color;

			FitBackgroundImage(m_Style.normal.background);

			Rect draw_rect = Resize();
			DrawTexture(draw_rect, m_Style.normal.background);
			GUI.color = CSave;
			// Children are drawn after the panel's texture, so they appear over it.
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
