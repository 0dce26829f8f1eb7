/*
 * Draws a progress bar: a background texture, then a foreground cut to the fill fraction along one
 * axis. The fill is clamped to the range 0 to m_Max when it is drawn, and the foreground is
 * skipped when m_Max is not positive. The foreground's rect can be shifted and resized through its
 * offset settings.
 */
using System;
using UnityEngine;

[Serializable]
	public class NProgressBarOffset
	{
	/// <summary>
	/// Shift in GUI units and size multipliers applied to the foreground after it is cut to the
	/// fill.
	/// </summary>
	public float x			= 0.0f;
	public float y			= 0.0f;
	public float widthRatio	= 1.0f;
	public float heightRatio	= 1.0f;
	}

[ExecuteInEditMode]
public class NProgressBar : NComponent
	{
	[SerializeField]
	public float		m_Fill			= 0;

	[SerializeField]
	public GUIStyle		m_Style			= new GUIStyle();

	[SerializeField]
	public eProgressBar		m_FillType		= eProgressBar.Horizontal;

	[SerializeField]
	public float		m_Max			= 100.0f;

	[SerializeField]
	public NProgressBarOffset	m_ForegroundOffset= new NProgressBarOffset();

	private Rect		m_UV				= new Rect(0.0f, 0.0f, 1.0f, 1.0f);

	void OnGUI()
		{
		// Only a root draws itself from OnGUI; a bar with a parent is drawn through its parent's
		// OnDraw.
		if (this.transform.parent == null)
			OnDrawGUI();
		} 

	#region Property
	public float		max
		{
		set
			{
			m_Max = value;
			}
		get
			{
			return m_Max;
			}
		}

	public float		fillRate
		{
		set
			{
			// Stores the value without clamping, unlike FillRate; OnDraw clamps it when the bar is
			// next drawn.
			m_Fill = value;
			}
		get
			{
			return m_Fill;
			}
		}
	#endregion Property


	public float FillRate(float fVal)
		{
		m_Fill = fVal;

		// For example, with m_Max 100, 130 is stored as 100 and -5 as 0.
		if (m_Fill > m_Max)
			m_Fill = m_Max;
		else
		if (m_Fill < 0)
			m_Fill = 0;

		return m_Fill;
		}

	public override void OnDraw()
		{
		if (m_Property.m_Show)
			{
			Color CSave = GUI.color;
			GUI.color = m_Color;

			FitBackgroundImage(m_Style.normal.background);

			Rect MyRect = Resize();

			// Textures are drawn only during Repaint; layout and input events do only the resize
			// and draw the children.
			if (Event.current.type.Equals(EventType.Repaint))
				{
				if (m_Style.normal.background == null)
					{
					// Missing textures are made once with NTool.CreateTexture, in gray for the
					// background and blue for the foreground, and are then kept in the style.
					m_Style.normal.background = NTool.CreateTexture(new Rect(0, 0, 64, 64), Color.gray);
					}

				if (m_Style.active.background == null)
					{
					m_Style.active.background = NTool.CreateTexture(new Rect(0, 0, 64, 64), Color.blue);
					}

				GUI.DrawTextureWithTexCoords(MyRect, m_Style.normal.background, new Rect(0, 0, 1, 1));

				// A max of 0 or below is reset to 0 and the foreground is skipped for this frame;
				// the colour is restored and the children are drawn as on the other path.
				if (m_Max <= 0.0f)
					{
					m_Max = 0;
					m_Fill = 0;
					GUI.color = CSave;
					base.OnDraw();
					return;
					}
				else
					{
					if (m_Fill > m_Max)
						m_Fill = m_Max;
					else
					if (m_Fill < 0)
						m_Fill = 0;
					}

				float cx = 0;
				if (m_FillType == eProgressBar.Horizontal)
					{
					// For example, a fill of 30 with a max of 100 gives a UV width of 0.3. A
					// 200-wide rect shrinks to 60 and shows the matching 30 percent of the
					// texture, so the texture is cut rather than squeezed.
					m_UV.width = m_Fill / m_Max;

					cx = MyRect.width * m_UV.width;
					MyRect.width = cx;
					}
				else
					{
					m_UV.height = m_Fill / m_Max;

					cx = MyRect.height * m_UV.height;
					MyRect.height = cx;
					}

				MyRect.x += m_ForegroundOffset.x;
				MyRect.y += m_ForegroundOffset.y;
				// The ratios scale the already-cut size, so they keep the fill proportion.
				MyRect.width *= m_ForegroundOffset.widthRatio;
				MyRect.height *= m_ForegroundOffset.heightRatio;

				GUI.DrawTextureWithTexCoords(MyRect, m_Style.active.background, m_UV);
				}

			GUI.color = CSave;
			base.OnDraw();
			}
		}
	} // end of class NProgressBar
