/*
 * Parses the text table into one map from id to style, which Text and TextData read. Load must run
 * before any lookup; an unknown id throws KeyNotFoundException, and a repeated id keeps its last
 * row.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The text table (Resources/Data/Text): id|font size|alignment|font style|colour r,g,b|text.
/// "\n" in a text is a line break.
/// </summary>
public static class Locale
{
	private static Dictionary<int, TextStyle> m_Texts = new Dictionary<int, TextStyle>();
	
	public static void Load()
	{
		m_Texts.Clear();
		foreach(string[] row in DataFile.Table("Text"))
		{
			TextStyle style = new TextStyle();
			style.m_FontSize = int.Parse(row[1]);
			style.m_Align = (TextAnchor)System.Enum.Parse(typeof(TextAnchor), row[2]);
			style.m_FontStyle = (FontStyle)System.Enum.Parse(typeof(FontStyle), row[3]);
			string[] rgb = row[4].Split(',');
			// Colour fields run 0..255 and are scaled to 0..1, e.g. "255,0,51" gives 1, 0, 0.2,
			// always opaque.
			style.m_Color = new Color(int.Parse(rgb[0]) / 255f, int.Parse(rgb[1]) / 255f, int.Parse(rgb[2]) / 255f, 1f);
			style.m_Text = row[5].Replace("\\n", "\n");
			m_Texts[int.Parse(row[0])] = style;
		}
	}
	
	public static string Text(int iID)
	{
		return TextData(iID).m_Text;
	}
	
	public static TextStyle TextData(int iID)
	{
		return m_Texts[iID];
	}
}
