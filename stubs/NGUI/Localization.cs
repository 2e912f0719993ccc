// Stand-in for NGUI's Localization: reads the CSV "Localization" from Resources (first row
// KEY,<language>,..., then one row a key) and keeps the chosen language in PlayerPrefs.
// Not NGUI's code.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static string[] languages;
	static Dictionary<string, string[]> rows;

	static void Load()
	{
		if (rows != null)
			return;
		rows = new Dictionary<string, string[]>();
		languages = new string[0];
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null)
			return;
		string[] lines = asset.text.Replace("\r", "").Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			if (lines[i].Trim().Length == 0)
				continue;
			List<string> cells = Split(lines[i]);
			string key = cells[0];
			cells.RemoveAt(0);
			if (i == 0)
				languages = cells.ToArray();
			else
				rows[key] = cells.ToArray();
		}
	}

	static List<string> Split(string line)
	{
		var cells = new List<string>();
		var cell = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (c == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"')
				cell.Append(line[++i]);
			else if (c == '"')
				quoted = !quoted;
			else if (c == ',' && !quoted)
			{
				cells.Add(cell.ToString());
				cell.Clear();
			}
			else
				cell.Append(c);
		}
		cells.Add(cell.ToString());
		return cells;
	}

	public static string[] knownLanguages
	{
		get
		{
			Load();
			return languages;
		}
	}

	public static string language
	{
		get
		{
			Load();
			return PlayerPrefs.GetString("Language", languages.Length > 0 ? languages[0] : "");
		}
		set
		{
			Load();
			if (System.Array.IndexOf(languages, value) >= 0)
				PlayerPrefs.SetString("Language", value);
		}
	}

	public static bool Exists(string key)
	{
		Load();
		return rows.ContainsKey(key);
	}

	/// <summary>The key's text in the current language; the key itself when it is missing.</summary>
	public static string Get(string key)
	{
		Load();
		string[] row;
		int index = System.Array.IndexOf(languages, language);
		if (rows.TryGetValue(key, out row) && index >= 0 && index < row.Length)
			return row[index];
		return key;
	}
}
