using System.Collections.Generic;

/// <summary>
/// The player's save (stamina, progress, wallet, weapon, items, records, flags) and the counters of
/// the play in progress, which the result windows credit and ResetPlayingData clears.
/// </summary>
public static class PlayerInfo
{
	public const int ItemCount = 21;
	
	// No product removes the ads; nothing sets this.
	public static bool m_isRemoveAd = false;
	
	// Stamina
	public static int m_Stamina;
	public static int m_MaxStaminaCount = 20;
	public static int m_tNextStaminaAddTime;
	
	// Progress (m_StageNo: the stage selected, m_MaxStageNo: the highest stage cleared)
	public static int m_StageNo;
	public static int m_MaxStageNo;
	
	// Wallet, weapon
	public static int m_Golds;
	public static int m_Keys;
	public static int m_AttackPoint;
	
	// Infinity records
	public static int m_HighScore;
	public static int m_MaxLevel;
	
	// UI flags
	public static int m_TipBgIndex;
	public static int m_isTutorial;
	
	// Items 1..21 (1..9: the letters B,O,N,U,S,T,I,M,E, 10: auto refresh)
	private static int[] m_Items = new int[ItemCount + 1];
	
	// The play in progress
	public static int m_GainGolds;
	public static int m_GainKeys;
	public static int m_Score;
	public static int m_Combos;
	public static int m_RemainTime;
	public static int m_Level;
	public static bool m_isStageClear;
	
	public static void Load()
	{
		Dictionary<string, string> save = DataFile.ReadSave("Player");
		
		m_Stamina				= DataFile.GetInt(save, "Stamina", m_MaxStaminaCount);
		m_tNextStaminaAddTime	= DataFile.GetInt(save, "NextStaminaAddTime", NTool.UtcTime() + Env.UnitStaminaTime);
		m_StageNo				= DataFile.GetInt(save, "StageNo", 1);
		m_MaxStageNo			= DataFile.GetInt(save, "MaxStageNo", 0);
		m_Golds					= DataFile.GetInt(save, "Golds", 100);
		m_Keys					= DataFile.GetInt(save, "Keys", 10);
		m_AttackPoint			= DataFile.GetInt(save, "AttackPoint", 1);
		m_HighScore				= DataFile.GetInt(save, "HighScore", 0);
		m_MaxLevel				= DataFile.GetInt(save, "MaxLevel", 0);
		m_TipBgIndex			= DataFile.GetInt(save, "TipBgIndex", 1);
		m_isTutorial			= DataFile.GetInt(save, "Tutorial", 0);
		for(int i = 1; i <= ItemCount; i++)
			m_Items[i] = DataFile.GetInt(save, "Item" + i, 0);
		
		ResetPlayingData();
	}
	
	public static void Save()
	{
		Dictionary<string, string> save = new Dictionary<string, string>();
		save["Stamina"]				= m_Stamina.ToString();
		save["NextStaminaAddTime"]	= m_tNextStaminaAddTime.ToString();
		save["StageNo"]				= m_StageNo.ToString();
		save["MaxStageNo"]			= m_MaxStageNo.ToString();
		save["Golds"]				= m_Golds.ToString();
		save["Keys"]				= m_Keys.ToString();
		save["AttackPoint"]			= m_AttackPoint.ToString();
		save["HighScore"]			= m_HighScore.ToString();
		save["MaxLevel"]			= m_MaxLevel.ToString();
		save["TipBgIndex"]			= m_TipBgIndex.ToString();
		save["Tutorial"]			= m_isTutorial.ToString();
		for(int i = 1; i <= ItemCount; i++)
			save["Item" + i] = m_Items[i].ToString();
		DataFile.WriteSave("Player", save);
	}
	
	public static int GetItemCount(int iItem)
	{
		return m_Items[iItem];
	}
	
	public static void AddItem(int iItem, int iCount)
	{
		m_Items[iItem] += iCount;
	}
	
	public static void UseItem(int iItem)
	{
		m_Items[iItem]--;
	}
	
	// The word B,O,N,U,S,T,I,M,E was completed: its letters start again.
	public static void ClearBonusItem()
	{
		for(int i = (int)eItemBlock.B; i <= (int)eItemBlock.E; i++)
			m_Items[i] = 0;
	}
	
	// Spends both, or nothing when either is short.
	public static bool PlayGame(int iStamina, int iKey)
	{
		if(m_Stamina < iStamina || m_Keys < iKey)
			return false;
		
		m_Stamina -= iStamina;
		m_Keys -= iKey;
		return true;
	}
	
	public static bool UpgradeWeapon(int iGold)
	{
		if(m_Golds < iGold)
			return false;
		
		m_Golds -= iGold;
		return true;
	}
	
	public static void SetStageClear(bool bClear)
	{
		m_isStageClear = bClear;
		if(bClear && m_StageNo > m_MaxStageNo)
			m_MaxStageNo = m_StageNo;
	}
	
	public static void ResetPlayingData()
	{
		m_GainGolds = 0;
		m_GainKeys = 0;
		m_Score = 0;
		m_Combos = 0;
		m_RemainTime = 0;
		m_Level = 1;
	}
}
