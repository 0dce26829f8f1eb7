/*
 * Per-component settings read when drawing. Position and clip view default to half of the screen
 * size at the time each instance is constructed, and a scale of zero becomes 0.001 in Resize.
 */
using UnityEngine;

#region class implementation
[System.Serializable]
public class NProperties
	{
	public int		m_ID;
	public string	m_Text			= string.Empty;
	public bool		m_Show			= true;
	public bool		m_Enable		= true;
	public float	m_Scale		= 1.0f;
	public Rect		m_Position		= new Rect(0.0f, 0.0f, Screen.width / 2, Screen.height / 2);
	public Rect		m_ClipView		= new Rect(0.0f, 0.0f, Screen.width / 2, Screen.height / 2);
	public bool		m_FitImage = false;
	public bool		m_DrawBoundBox = false;
	public bool		m_DrawAnchor = false;
	}
#endregion
