using System.Collections.Generic;

/// <summary>
/// The three missions of each boss stage (Resources/Data/Mission): boss stage|index|kind|stage|value|text.
/// Kinds: Clear (the stage is cleared), ThemeStars (the boss's theme has at least value stars in all).
/// </summary>
public static class MissionInfo
{
	private static Dictionary<int, string[]> m_Missions = new Dictionary<int, string[]>();
	
	public static void Load()
	{
		m_Missions.Clear();
		foreach(string[] row in DataFile.Table("Mission"))
			m_Missions[int.Parse(row[0]) * 10 + int.Parse(row[1])] = row;
	}
	
	public static bool CheckMission(int iBossStageNo, int iIndex)
	{
		string[] row;
		if(!m_Missions.TryGetValue(iBossStageNo * 10 + iIndex, out row))
			return false;
		
		int stage = int.Parse(row[3]), value = int.Parse(row[4]);
		switch(row[2])
		{
			case "Clear":	return ScoreInfo.isClearStage(stage);
			case "ThemeStars":
				int stars = 0;
				for(int i = iBossStageNo - 9; i < iBossStageNo; i++)
					stars += ScoreInfo.GetStars(i);
				return stars >= value;
		}
		return false;
	}
	
	public static void GetMissionText(int iBossStageNo, int iIndex, NLabel label)
	{
		string[] row;
		if(m_Missions.TryGetValue(iBossStageNo * 10 + iIndex, out row))
			label.text = row[5];
	}
}
