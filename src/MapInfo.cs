using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One stage's row of the map table.
/// </summary>
public class MapData
{
	public Vector3 m_Position;
	public int m_BlockCount;		// number of block types dealt (ids 1..n)
	public int m_PlayTime;			// seconds
	public int m_PlayStamina;
	public int m_PlayKey;
	public int m_Reward1;			// gold
	public int m_Reward2;			// boss: keys on the first clear
	public int m_Reward3;			// boss: keys on a repeat clear
	public int m_MonsterHp;			// 0: 1.2 x the blocks
	public int m_RandType;			// item table of RandomInfo
}

/// <summary>
/// The map table (Resources/Data/Map): stage|x,y,z|block types|play time|stamina|keys|reward1|reward2|reward3|monster hp|rand type.
/// The forms without a stage number answer for PlayerInfo.m_StageNo.
/// </summary>
public static class MapInfo
{
	private static Dictionary<int, MapData> m_Maps = new Dictionary<int, MapData>();
	
	public static void Load()
	{
		m_Maps.Clear();
		foreach(string[] row in DataFile.Table("Map"))
		{
			MapData data = new MapData();
			string[] pos = row[1].Split(',');
			data.m_Position = new Vector3(DataFile.Float(pos[0]), DataFile.Float(pos[1]), DataFile.Float(pos[2]));
			data.m_BlockCount	= int.Parse(row[2]);
			data.m_PlayTime		= int.Parse(row[3]);
			data.m_PlayStamina	= int.Parse(row[4]);
			data.m_PlayKey		= int.Parse(row[5]);
			data.m_Reward1		= int.Parse(row[6]);
			data.m_Reward2		= int.Parse(row[7]);
			data.m_Reward3		= int.Parse(row[8]);
			data.m_MonsterHp	= int.Parse(row[9]);
			data.m_RandType		= int.Parse(row[10]);
			m_Maps[int.Parse(row[0])] = data;
		}
	}
	
	public static MapData GetMap(int iStageNo)
	{
		MapData data;
		m_Maps.TryGetValue(iStageNo, out data);
		return data;
	}
	
	public static MapData GetMap()
	{
		return GetMap(PlayerInfo.m_StageNo);
	}
	
	public static int PlayTime()
	{
		return GetMap().m_PlayTime;
	}
	
	public static int MonsterHp()
	{
		return GetMap().m_MonsterHp;
	}
	
	public static int RandType()
	{
		return GetMap().m_RandType;
	}
}
