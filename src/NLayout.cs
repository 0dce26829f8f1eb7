/*
 * Places a root rect on the screen for one of nine anchor positions and then adds a relative
 * percentage offset. NComponent.Resize supplies the current NResolution through Update and calls
 * Resize for roots whose layout method is not None.
 */
using System;
using UnityEngine;


[Serializable]
public class NLayout
	{
	public eNLayoutMethod m_LayoutMethod;
	/// <summary>
	/// Read by NComponent.Resize to centre scaled child rects; this class does not use it.
	/// </summary>
	public ePivot m_Pivot;
	/// <summary>
	/// Percentages of the resolution width and height, added after anchoring.
	/// </summary>
	public Vector2 m_Relative = new Vector2(0.0f, 0.0f);

	private NResolution m_Resolution;

	#region Property
	public eNLayoutMethod align
		{
		set
			{
			m_LayoutMethod = value;
			}
		get
			{
			return m_LayoutMethod;
			}
		}

	public NResolution resolution
		{
		set
			{
			m_Resolution = value;
			}
		get
			{
			return m_Resolution;
			}
		}
	#endregion

	public void Update(NResolution resolution)
		{
		// Must be called before Resize with any method other than None, because every anchor case
		// and the relative offset read m_Resolution.
		m_Resolution		= resolution;
		}

	public Rect Resize(Rect tRect, int screen_width, int screen_height)
		{
		// For None, no case matches and the offset block is skipped, so a copy of the input is
		// returned and m_Resolution is never read.
		Rect ret = new Rect(tRect);

		switch (m_LayoutMethod)
			{
			case eNLayoutMethod.Center :
				ret.x = m_Resolution.ScreenHorizontalCenter(tRect, screen_width, screen_height);
				ret.y = m_Resolution.ScreenVerticalCenter(tRect, screen_width, screen_height);
				break;

			case eNLayoutMethod.LeftCenter :
				ret.x = m_Resolution.ScreenLeft(tRect, screen_width, screen_height);
				ret.y = m_Resolution.ScreenVerticalCenter(tRect, screen_width, screen_height);
				break;

			case eNLayoutMethod.RightCenter :
				ret.x = m_Resolution.ScreenRight(tRect, screen_width, screen_height);
				ret.y = m_Resolution.ScreenVerticalCenter(tRect, screen_width, screen_height);
				break;

			case eNLayoutMethod.TopCenter :
				ret.x = m_Resolution.ScreenHorizontalCenter(tRect, screen_width, screen_height);
				ret.y = m_Resolution.ScreenTop(tRect, screen_width, screen_height);
				break;

			case eNLayoutMethod.BottomCenter :
				ret.x = m_Resolution.ScreenHorizontalCenter(tRect, screen_width, screen_height);
				ret.y = m_Resolution.ScreenBottom(tRect, screen_width, screen_height);
				break;

			case eNLayoutMethod.TopLeft :
				ret.x = m_Resolution.ScreenLeft(tRect, screen_width, screen_height);
				ret.y = m_Resolution.ScreenTop(tRect, screen_width, screen_height);
				break;

			case eNLayoutMethod.TopRight :
				ret.x = m_Resolution.ScreenRight(tRect, screen_width, screen_height);
				ret.y = m_Resolution.ScreenTop(tRect, screen_width, screen_height);
				break;

			case eNLayoutMethod.LeftBottom :
				ret.x = m_Resolution.ScreenLeft(tRect, screen_width, screen_height);
				ret.y = m_Resolution.ScreenBottom(tRect, screen_width, screen_height);
				break;

			case eNLayoutMethod.RightBottom :
				ret.x = m_Resolution.ScreenRight(tRect, screen_width, screen_height);
				ret.y = m_Resolution.ScreenBottom(tRect, screen_width, screen_height);
				break;
			}

		if (m_LayoutMethod != eNLayoutMethod.None)
			{
			// For example, an m_Width of 1280 and a Relative.x of 5 add 64 to x after anchoring.
			ret.x += m_Resolution.m_Width * m_Relative.x / 100.0f; 
			ret.y += m_Resolution.m_Height * m_Relative.y / 100.0f;			
			}

		return ret;
		} // end of Resize()
	} // end of class NLayout
