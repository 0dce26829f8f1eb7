using System.Collections.Generic;

/// <summary>
/// 난수표: the random tables (Resources/Data/Random): type|value:weight,value:weight,...
/// Types as eRandType names them: 1 bonus blocks, 2 the drop roll (-1: nothing), 10 infinity items, 11.. stage items.
/// </summary>
public static class RandomInfo
{
	private static Dictionary<int, List<int[]>> m_Tables = new Dictionary<int, List<int[]>>();
	
	public static void Load()
	{
		m_Tables.Clear();
		foreach(string[] row in DataFile.Table("Random"))
		{
			List<int[]> table = new List<int[]>();
			foreach(string pair in row[1].Split(','))
			{
				string[] v = pair.Split(':');
				table.Add(new int[] { int.Parse(v[0]), int.Parse(v[1]) });
			}
			m_Tables[int.Parse(row[0])] = table;
		}
	}
	
	// A value drawn by weight; 0 for a type without a table.
	public static int Rand(int iRandType)
	{
		List<int[]> table;
		if(!m_Tables.TryGetValue(iRandType, out table))
			return 0;
		
		int total = 0;
		foreach(int[] v in table)
			total += v[1];
		
		int roll = UnityEngine.Random.Range(0, total);
		foreach(int[] v in table)
		{
			if(roll < v[1])
				return v[0];
			roll -= v[1];
		}
		return 0;
	}
}
