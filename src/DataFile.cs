using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads the game's tables (Resources/Data, one row a line, fields split by '|') and its saves
/// (key=value lines under NTool.GetDirectory()). A missing save reads as empty, so a new player starts.
/// </summary>
public static class DataFile
{
	public static List<string[]> Table(string sName)
	{
		List<string[]> rows = new List<string[]>();
		TextAsset asset = Resources.Load("Data/" + sName) as TextAsset;
		ArrayList lines = NTool.CSVSplit(asset.text);
		foreach(string line in lines)
		{
			string row = line.Trim('\r');
			if(row.Length == 0 || row.StartsWith("#"))
				continue;
			rows.Add(row.Split('|'));
		}
		return rows;
	}
	
	// A number of a table, written with a '.' whatever the machine's culture.
	public static float Float(string s)
	{
		return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
	}
	
	public static Dictionary<string, string> ReadSave(string sName)
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		string path = Path.Combine(NTool.GetDirectory(), sName + ".txt");
		if(!File.Exists(path))
			return values;
		
		foreach(string line in NTool.CSVSplit(File.ReadAllText(path)))
		{
			int i = line.IndexOf('=');
			if(i > 0)
				values[line.Substring(0, i)] = line.Substring(i + 1).Trim('\r');
		}
		return values;
	}
	
	public static int GetInt(Dictionary<string, string> values, string sKey, int iDefault)
	{
		string s;
		int i;
		return (values.TryGetValue(sKey, out s) && int.TryParse(s, out i)) ? i : iDefault;
	}
	
	public static void WriteSave(string sName, Dictionary<string, string> values)
	{
		List<string> lines = new List<string>();
		foreach(KeyValuePair<string, string> kv in values)
			lines.Add(kv.Key + "=" + kv.Value);
		File.WriteAllText(Path.Combine(NTool.GetDirectory(), sName + ".txt"), string.Join("\n", lines.ToArray()));
	}
}
