using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Settings and run-time constants. isMobile is read before Load, so it follows the platform.
/// </summary>
public static class Env
{
	public static bool m_Develop = false;
	public static bool isMobile = (Application.platform == RuntimePlatform.Android);
	
	// Seconds to regain one stamina point; non-zero from the first frame (Scene.Update counts with it).
	public static int UnitStaminaTime = 300;
	
	public static float m_BGMVolume = 1.0f;
	public static float m_EffVolume = 1.0f;
	
	public static Vector3 m_OriginCameraPos;
	public static Vector3 m_OriginStagePos;
	public static float m_fieldOfView = 60.0f;
	
	public static void Load()
	{
		foreach(string[] row in DataFile.Table("Env"))
		{
			switch(row[0])
			{
				case "BGMVolume":		m_BGMVolume = DataFile.Float(row[1]); break;
				case "EffVolume":		m_EffVolume = DataFile.Float(row[1]); break;
				case "UnitStaminaTime":	UnitStaminaTime = int.Parse(row[1]); break;
			}
		}
	}
}
