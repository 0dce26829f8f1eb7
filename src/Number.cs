/*
 * Draws an integer as a row of per-digit textures in Unity's immediate-mode GUI, with an optional
 * plus or minus glyph in front. LoadNumTexture fills the ten digit slots and the two sign slots.
 * On each repaint, OnDraw aligns the row inside the rect from Resize, then draws the sign and the
 * digits left to right, advancing x after each glyph.
 */
using UnityEngine;


[ExecuteInEditMode]
public class Number : NComponent
{
	[SerializeField]public int m_Value;
	[SerializeField]public bool  m_Sign;
	[SerializeField]public ALIGN_TEXT m_TextAlignment;
	[SerializeField]public float	m_Spacing;    // 숫자 간격
	/// <summary>
	/// The index is the digit value, so OnDraw picks the texture for a digit directly.
	/// </summary>
	[SerializeField]public Texture2D[]	m_texNum = new Texture2D[10];
	/// <summary>
	/// Slot 0 is the plus glyph and slot 1 is the minus glyph.
	/// </summary>
	[SerializeField]public Texture2D[]	m_texSign = new Texture2D[2];
	private Rect m_drawRect = new Rect();
	
	public int value
	{
		get {
			return m_Value;
		}

		set {
			m_Value = value;
		}
	}
	
	public bool sign
	{
		get {
			return m_Sign;
		}

		set {
			m_Sign = value;
		}
	}
	
	void OnGUI()
	{
		if(transform.parent==null)
		{
			OnDrawGUI();
		}
	}
	
	/// <summary>
	/// Digit names are the base name plus the digit, for example "n0" to "n9". An empty sign name
	/// leaves that slot unchanged.
	/// </summary>
	public void	LoadNumTexture(string sNumTexture, string sPlus, string sMinus)
	{
		for(int i=0;i<10;++i)
		{
			m_texNum[i] = NTool.LoadTexture2D(sNumTexture + i.ToString());
		}
		if(sPlus.Length > 0)
		{
			m_texSign[0] = NTool.LoadTexture2D(sPlus);
		}
		if(sMinus.Length > 0)
		{
			m_texSign[1] = NTool.LoadTexture2D(sMinus);
		}
	}
	
	public void Sign(bool bEnable)
	{
		m_Sign = bEnable;
	}
	
	public void SetAlign(ALIGN_TEXT align)
	{
		m_TextAlignment = align;
	}
	
	public int GetValue()
	{
		return m_Value;
	}
	
	public void SetValue(int iValue)
	{
		m_Value = iValue;
	}
	
	/// <summary>
	/// Every glyph is assumed to be as wide as digit 0, and spacing is ignored. Example: width 20,
	/// length 3, scale 1 gives 60, so centring in a 100-wide rect shifts x by 20. Any other
	/// alignment returns the rect unchanged.
	/// </summary>
	public Rect AlignPos(Rect tRect, int iLength)
	{
		if(m_TextAlignment == ALIGN_TEXT.Center )
		{
			int width = (int)(m_texNum[0].width * iLength * scale);
			int iOffsetX = (int)((tRect.width - width) / 2);
			tRect.x += iOffsetX;
		}
		else if(m_TextAlignment == ALIGN_TEXT.Right )
		{
			int width = (int)(m_texNum[0].width * iLength * scale);
			int iOffsetX = (int)(tRect.width - width);  
			tRect.x += iOffsetX;
		}

		return tRect;
	}
	
	void DrawNumber(Rect tRect, Texture2D  Tex)
	{
		m_drawRect.x = tRect.x;
		m_drawRect.y = tRect.y;
		m_drawRect.width = (int)(Tex.width * scale);
		m_drawRect.height = (int)(Tex.height * scale);
		GUI.DrawTexture(m_drawRect, Tex);
	}
	
	public override void OnDraw()
	{
		if( Event.current.type.Equals( EventType.Repaint ) 
			&& m_Property.m_Show == true )
		{
			if(m_texNum[0] == null)
			{
				return;
			}

			Color color = GUI.color;
			GUI.color = m_Color;

			Rect rect = Resize();
			// The absolute value is used so that the minus comes from the sign texture, not from
			// the text.
			string str = string.Format("{0}",Mathf.Abs(m_Value));

			// Zero never gets a sign. One glyph slot is reserved even when the matching sign
			// texture is null.
			if(m_Sign && m_Value != 0)
			{
				rect = AlignPos(rect, str.Length + 1);
				if(m_Value > 0 && m_texSign[0] != null)
				{
					DrawNumber(rect, m_texSign[0]);
					rect.x += (int)(m_texSign[0].width * scale);
				}
				else if(m_Value < 0 && m_texSign[1] != null)
				{
					DrawNumber(rect, m_texSign[1]);
					rect.x += (int)(m_texSign[1].width * scale);
				}
			}
			else
			{
				rect = AlignPos(rect, str.Length);
			}

			for(int i=0;i<str.Length;++i)
			{
				// Each character is a single digit, so the parsed value is a 0–9 index.
				int iNum = int.Parse(str[i].ToString());
				DrawNumber(rect, m_texNum[iNum]);
				rect.x += (int)( m_texNum[iNum].width * scale + m_Spacing );
			}

			// Restores the caller's tint for later GUI drawing.
			GUI.color = color;

			base.OnDraw();
		}
	}
}
