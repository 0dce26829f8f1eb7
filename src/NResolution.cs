/*
 * Maps a fixed design resolution, 640 by 1136 by default, onto the real screen for GUI drawing.
 * Update turns the screen size, stretch mode and guiScale into m_ScreenRatio. ScaleXY applies that
 * ratio as a GUI.matrix scale and ResetScale restores unit scale, so scaled drawing belongs
 * between those two calls. The clip and edge helpers convert design-unit rectangles to pixels and
 * back with whatever ratio was stored last.
 */
using UnityEngine;

[System.Serializable]
public class NResolution
{
	public float m_Width  = 640f;
	public float m_Height = 1136f;
	
	private static Vector3 m_Identity = new Vector3(1,1,1);
	private static Vector3 m_Zero     = Vector3.zero;
	
	/// <summary>
	/// Design units to screen pixels per axis, written only by Update; z stays 1.
	/// </summary>
	public Vector3 m_ScreenRatio = Vector3.zero;
	
	public eStrechMethod m_StretchMode = eStrechMethod.Both;	// 縮放方式
		
	private float m_Scale = 1.0f;
	public float guiScale
	{
		get { return m_Scale; }
		set { m_Scale = value; }
	}
	
	public void Update()
	{
		// On a 1280 by 1920 screen at scale 1, Both gives x 2 and y about 1.69. Width gives 2 on
		// both axes and Height about 1.69 on both, keeping the aspect ratio. Any other mode leaves
		// the old ratio in place.
		switch(m_StretchMode)
		{
		case eStrechMethod.Both:
			m_ScreenRatio.x = Screen.width  / m_Width*m_Scale;
			m_ScreenRatio.y = Screen.height/ m_Height*m_Scale;
			m_ScreenRatio.z = 1.0f;
			break;
		case eStrechMethod.Width:
			m_ScreenRatio.x = Screen.width / m_Width*m_Scale;
			m_ScreenRatio.y = Screen.width / m_Width*m_Scale;
			m_ScreenRatio.z = 1.0f;
			break;
			
		case eStrechMethod.Height:
			m_ScreenRatio.x = Screen.height  / m_Height*m_Scale;
			m_ScreenRatio.y = Screen.height  / m_Height*m_Scale;
			m_ScreenRatio.z = 1.0f;
			break;	
		}
	}
	
	public void ScaleXY()
	{
		// Recomputing here lets a resized screen or a changed guiScale apply on this draw.
		Update();
		
		// Scale
		GUI.matrix = Matrix4x4.TRS (m_Zero, Quaternion.identity, m_ScreenRatio);
	}
	
	public void ResetScale()
	{
		// Scale
		GUI.matrix = Matrix4x4.TRS(m_Zero, Quaternion.identity, m_Identity);
	}
	
	/// <summary>
	/// Converts the rect width to whole pixels, subtracts it from the screen width and converts the
	/// leftover back to design units, halved for centered layouts. For each listed layout x becomes
	/// 0 when the rect fits; otherwise the layout picks the side that is cut. Unlisted layouts
	/// return the rect unchanged.
	/// </summary>
	public Rect CalcClipViewWidth(Rect tRect, int screen_width, int screen_height, eNLayoutMethod layout)
	{
		float ratio = m_ScreenRatio.x;
		float width = (int)(tRect.width*ratio);
		int left = 0;

		
		switch(layout)
		{
		case eNLayoutMethod.Center:
			// Take ratio 2, an 800 wide rect and a 1280 pixel screen. The 1600 pixels overflow by
			// 160 design units, halved to -80, so x becomes 80 and width 720.
			left = (int)(((screen_width-width) / ratio)*0.5f);
			if(left>=0)
			{
				tRect.x = 0;
			}
			else
			{
				tRect.x = -left;
				tRect.width = (int)(tRect.width + left);
			}
			break;
			
		case eNLayoutMethod.TopLeft:
			// Not halved: the same case gives -160, x stays 0 and width becomes 640, keeping the
			// left edge.
			left = (int)((screen_width-width) / ratio);
			if(left>=0)
			{
				tRect.x = 0;
			}
			else
			{
				tRect.x = 0;
				tRect.width = (int)(tRect.width + left);
			}
			break;
			
		case eNLayoutMethod.TopCenter:
			left = (int)(((screen_width-width) / ratio)*0.5f);
			if(left>=0)
			{
				tRect.x = 0;
			}
			else
			{
				tRect.x = -left;
				tRect.width = (int)(tRect.width + left);
			}
			break;
			
		case eNLayoutMethod.TopRight:
			// Right-anchored layouts move x by the whole overflow, 160 in that case, and keep the
			// width.
			left = (int)((screen_width-width) / ratio);
			if(left>=0)
			{
				tRect.x = 0;
			}
			else
			{
				tRect.x = -left;
			}
			break;
			
		case eNLayoutMethod.RightCenter:
			left = (int)((screen_width-width) / ratio);
			if(left>=0)
			{
				tRect.x = 0;
			}
			else
			{
				tRect.x = -left;
			}
			break;

		case eNLayoutMethod.RightBottom:
			left = (int)((screen_width-width) / ratio);
			if(left>=0)
			{
				tRect.x = 0;
			}
			else
			{
				tRect.x = -left;
			}
			break;
			
		case eNLayoutMethod.BottomCenter:
			left = (int)(((screen_width-width) / ratio)*0.5f);
			if(left>=0)
			{
				tRect.x = 0;
				tRect.width = (int)tRect.width;
			}
			else
			{
				tRect.x = -left;
				tRect.width = (int)(tRect.width + left);
			}
			break;
			
			
		case eNLayoutMethod.LeftBottom:
			left = (int)((screen_width-width) / ratio);
			if(left>=0)
			{
				tRect.x = 0;
				tRect.width = (int)tRect.width;
			}
			else
			{
				tRect.x = 0;
				tRect.width = (int)(tRect.width + left);	
			}
			break;
			
		case eNLayoutMethod.LeftCenter:
			left = (int)((screen_width-width) / ratio);
			if(left>=0)
			{
				tRect.x = 0;
			}
			else
			{
				tRect.x = 0;
				tRect.width = (int)(tRect.width + left);				
			}
			break;	
			
		default:
			break;
		}	

		return tRect;
	}
	
	/// <summary>
	/// Same scheme vertically with m_ScreenRatio.y, but grouped differently. Top layouts trim the
	/// height at y 0, the center layouts halve the overflow and trim, and bottom layouts move y by
	/// the overflow and keep the height.
	/// </summary>
	public Rect CalcClipViewHeight(Rect tRect, int screen_width, int screen_height, eNLayoutMethod layout)
	{
		float ratio = m_ScreenRatio.y;
		float height = (int)(tRect.height*ratio);
		
		int top = 0;
		
		switch(layout)
		{
		case eNLayoutMethod.Center:
			top = (int)(((screen_height-height) / ratio)*0.5f);
			if(top>=0)
			{
				tRect.y = 0;
			}
			else
			{
				tRect.y = -top;
				tRect.height = (int)(tRect.height + top);
			}
			break;
			
			
		case eNLayoutMethod.TopLeft:
			top = (int)((screen_height-height) / ratio);
			if(top>=0)
			{
				tRect.y = 0;
			}
			else
			{
				tRect.y = 0;
				tRect.height = (int)(tRect.height + top);
			}
			break;
			
		case eNLayoutMethod.TopCenter:
			top = (int)((screen_height-height) / ratio);
			if(top>=0)
			{
				tRect.y = 0;
			}
			else
			{
				tRect.y = 0;
				tRect.height = (int)(tRect.height + top);
			}
			break;
			
		case eNLayoutMethod.TopRight:
			top = (int)((screen_height-height) / ratio);
			if(top>=0)
			{
				tRect.y = 0;
			}
			else
			{
				tRect.y = 0;
				tRect.height = (int)(tRect.height + top);
			}
			break;
			
		case eNLayoutMethod.RightCenter:
			top = (int)(((screen_height-height)/ ratio)*0.5f);
			if(top>=0)
			{
				tRect.y = 0;
			}
			else
			{
				tRect.y = -top;
				tRect.height = (int)(tRect.height + top);
			}
			break;
			
		case eNLayoutMethod.RightBottom:
			top = (int)((screen_height-height) / ratio);
			if(top>=0)
			{
				tRect.y = 0;
			}
			else
			{
				tRect.y = -top;
			}
			break;
			
		case eNLayoutMethod.BottomCenter:
			top = (int)((screen_height-height) / ratio);
			if(top>=0)
			{
				tRect.y = 0;
			}
			else
			{
				tRect.y = -top;
			}
			break;
			
			
		case eNLayoutMethod.LeftBottom:
			top = (int)((screen_height-height) / ratio);
			if(top>=0)
			{
				tRect.y = 0;
			}
			else
			{
				tRect.y = -top;
			}
			break;
			
		case eNLayoutMethod.LeftCenter:
			top = (int)(((screen_height-height)/ratio)*0.5f);
			// A top of exactly 0 reaches the else branch but yields the same y 0 and unchanged
			// height.
			if(top>0)
			{
				tRect.y = 0;
			}
			else
			{
				tRect.y = -top;
				tRect.height = (int)(tRect.height + top);
			}
			break;
		default:
			break;
		}
			
		return tRect;
	}
	
	/// <summary>
	/// Design-unit x that centers the rect, plus its own x as an offset. Ratio 2, a 400 wide rect
	/// and a 1280 screen give (1280 - 800) / 2 = 240, halved to 120.
	/// </summary>
	public int ScreenHorizontalCenter(Rect tRect, int screen_width, int screen_height)
	{
		float ratio = m_ScreenRatio.x;
		float width = (int)(tRect.width*ratio);
		return (int)(((screen_width-width) / ratio)*0.5f) + (int)tRect.x;
	}
	
	public int ScreenVerticalCenter(Rect tRect, int screen_width, int screen_height)
	{
		float ratio = m_ScreenRatio.y;
		float height = (int)(tRect.height*ratio);
		return (int)(((screen_height-height) / ratio)*0.5f) + (int)tRect.y;
	}
	
	public int ScreenLeft(Rect tRect, int screen_width, int screen_height)
	{
		return (int)tRect.x;
	}
	/// <summary>
	/// Same without halving, 240 in that case, which puts the rect's right edge on the screen edge.
	/// </summary>
	public int ScreenRight(Rect tRect, int screen_width, int screen_height)
	{
		float ratio = m_ScreenRatio.x;
		float width = (int)(tRect.width*ratio);
		return (int)((screen_width-width) / ratio) + (int)tRect.x;
	}	
	
	public int ScreenTop(Rect tRect, int screen_width, int screen_height)
	{
		return (int)tRect.y;
	}
	
	public int ScreenBottom(Rect tRect, int screen_width, int screen_height)
	{
		float ratio = m_ScreenRatio.y;
		float height = (int)(tRect.height*ratio);
		return (int)((screen_height-height) / ratio) + (int)tRect.y;
	}
}
