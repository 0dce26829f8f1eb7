/// <summary>
/// The stamina rule (Resources/Data/Stamina): the most stamina a player can hold.
/// </summary>
public static class StaminaInfo
{
	public static void Load()
	{
		foreach(string[] row in DataFile.Table("Stamina"))
		{
			if(row[0] == "Max")
				PlayerInfo.m_MaxStaminaCount = int.Parse(row[1]);
		}
	}
}
