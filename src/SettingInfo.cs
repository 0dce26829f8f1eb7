/*
 * Holds three on/off options as ints. They are read from the Setting save, defaulting to music on,
 * sound on and low graphics off when the file or a key is missing or not a number. Save writes
 * them back, and only 1 reads as on.
 */
using System.Collections.Generic;

/// <summary>
/// The player's options, saved as Setting.txt.
/// </summary>
public static class SettingInfo
{
	public static int m_MusiceOn = 1;
	public static int m_SoundOn = 1;
	public static int m_LowGraphicQuality = 0;
	
	public static void Load()
	{
		Dictionary<string, string> save = DataFile.ReadSave("Setting");
		m_MusiceOn = DataFile.GetInt(save, "Music", 1);
		m_SoundOn = DataFile.GetInt(save, "Sound", 1);
		m_LowGraphicQuality = DataFile.GetInt(save, "LowGraphicQuality", 0);
	}
	
	public static void Save()
	{
		Dictionary<string, string> save = new Dictionary<string, string>();
		save["Music"] = m_MusiceOn.ToString();
		save["Sound"] = m_SoundOn.ToString();
		save["LowGraphicQuality"] = m_LowGraphicQuality.ToString();
		DataFile.WriteSave("Setting", save);
	}
	
	public static bool isMusicOn()
	{
		return m_MusiceOn == 1;
	}
	
	public static bool isSoundOn()
	{
		return m_SoundOn == 1;
	}
	
	public static bool isLowGraphicQuality()
	{
		return m_LowGraphicQuality == 1;
	}
}
