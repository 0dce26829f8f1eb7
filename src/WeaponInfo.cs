using System.Collections.Generic;

/// <summary>
/// One weapon level's row.
/// </summary>
public class WeaponData
{
	public string sWeaponIcon;		// texture under Img/
	public int iCombos;				// most follow-up strikes
	public int iUpgradeNeedGold;	// gold to reach the next level
}

/// <summary>
/// The weapon table (Resources/Data/Weapon): level|icon|combos|upgrade gold, levels from 1 up.
/// </summary>
public static class WeaponInfo
{
	private static List<WeaponData> m_Weapons = new List<WeaponData>();
	
	public static void Load()
	{
		m_Weapons.Clear();
		foreach(string[] row in DataFile.Table("Weapon"))
		{
			WeaponData data = new WeaponData();
			data.sWeaponIcon = row[1];
			data.iCombos = int.Parse(row[2]);
			data.iUpgradeNeedGold = int.Parse(row[3]);
			m_Weapons.Add(data);
		}
	}
	
	// null past the last level
	public static WeaponData GetWeaponData(int iAttackPoint)
	{
		if(iAttackPoint < 1 || iAttackPoint > m_Weapons.Count)
			return null;
		return m_Weapons[iAttackPoint - 1];
	}
	
	public static bool isMaxAttackPoint()
	{
		return PlayerInfo.m_AttackPoint >= m_Weapons.Count;
	}
}
