/*
 * Keeps one record per stage in a map that Load fills from the Score save and Save writes back.
 * Each value holds six comma-separated numbers: clear, stars, boss popup and three mission popups.
 * GetData makes an empty record on first use, so a stage that is only read also gets written by
 * the next Save.
 */
using System.Collections.Generic;

/// <summary>
/// One stage's record: cleared, best stars, and the story popups already shown.
/// </summary>
public class ScoreData
{
	public int m_isClear;
	public int m_Stars;
	public int m_isBossPopup;
	public int[] m_isMissionPopup = new int[3];
	
	public bool isClearStage()
	{
		return m_isClear == 1;
	}
	
	public bool isBossPopup()
	{
		return m_isBossPopup == 1;
	}
}

/// <summary>
/// The records of stages 1..70, saved as Score.txt.
/// </summary>
public static class ScoreInfo
{
	private static Dictionary<int, ScoreData> m_Scores = new Dictionary<int, ScoreData>();
	
	public static void Load()
	{
		m_Scores.Clear();
		Dictionary<string, string> save = DataFile.ReadSave("Score");
		foreach(KeyValuePair<string, string> kv in save)
		{
			// A value with fewer than six fields, or a field that is not a number, throws and
			// stops the load.
			string[] v = kv.Value.Split(',');
			ScoreData data = GetData(int.Parse(kv.Key));
			data.m_isClear = int.Parse(v[0]);
			data.m_Stars = int.Parse(v[1]);
			data.m_isBossPopup = int.Parse(v[2]);
			for(int i = 0; i < 3; i++)
				data.m_isMissionPopup[i] = int.Parse(v[3 + i]);
		}
	}
	
	public static void Save()
	{
		Dictionary<string, string> save = new Dictionary<string, string>();
		foreach(KeyValuePair<int, ScoreData> kv in m_Scores)
		{
			ScoreData d = kv.Value;
			// e.g. cleared with 3 stars, boss popup shown and no mission popups gives
			// "1,3,1,0,0,0".
			save[kv.Key.ToString()] = string.Format("{0},{1},{2},{3},{4},{5}", d.m_isClear, d.m_Stars, d.m_isBossPopup, d.m_isMissionPopup[0], d.m_isMissionPopup[1], d.m_isMissionPopup[2]);
		}
		DataFile.WriteSave("Score", save);
	}
	
	// Records the play that just ended, for PlayerInfo.m_StageNo; the best stars are kept.
	public static void UpdateData()
	{
		if(!PlayerInfo.m_isStageClear)
			return;
		
		ScoreData data = GetData(PlayerInfo.m_StageNo);
		int stars = Util.ComputeStars(PlayerInfo.m_RemainTime, MapInfo.PlayTime());
		data.m_isClear = 1;
		// A worse replay keeps the best: best 3 and now 2 leaves 3, while the clear flag is set
		// either way.
		if(stars > data.m_Stars)
			data.m_Stars = stars;
	}
	
	public static ScoreData GetData(int iStageNo)
	{
		ScoreData data;
		if(!m_Scores.TryGetValue(iStageNo, out data))
		{
			data = new ScoreData();
			m_Scores[iStageNo] = data;
		}
		return data;
	}
	
	public static int GetStars(int iStageNo)
	{
		return GetData(iStageNo).m_Stars;
	}
	
	public static bool isClearStage(int iStageNo)
	{
		return GetData(iStageNo).isClearStage();
	}
}
