using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's texts in every language, read once from the Resources text file "Localization": a
/// CSV whose first row is KEY followed by the language names ("English", "Chinese", ... as
/// Localization.language holds them) and each further row a key and its text per language. Fields
/// with commas, quotes or line breaks are quoted, a quote inside doubled. A text missing in the
/// current language falls back to English; an unknown key is returned as it is.
/// </summary>
public static class Localization
{
	public static string language = "English";

	private static Dictionary<string, string[]> texts;
	private static List<string> languages;

	public static string Get(string key)
	{
		if (texts == null)
		{
			Load();
		}
		string[] row;
		if (string.IsNullOrEmpty(key) || !texts.TryGetValue(key, out row))
		{
			return key;
		}
		int index = languages.IndexOf(language);
		if (index >= 0 && index < row.Length && !string.IsNullOrEmpty(row[index]))
		{
			return row[index];
		}
		index = languages.IndexOf("English");
		return (index >= 0 && index < row.Length) ? row[index] : key;
	}

	/// <summary>
	/// The text of key with every oldValue in it replaced, e.g. "[]" by a count.
	/// </summary>
	public static string ReplaceLocalize(string key, string oldValue, string newValue)
	{
		return Get(key).Replace(oldValue, newValue);
	}

	/// <summary>
	/// Takes "key|value1|value2...": the text of key with its "[]" marks filled in order by the
	/// values. A string without '|' is only localized.
	/// </summary>
	public static string LocalizeAndReplaceVal(string keyAndValues)
	{
		string[] parts = keyAndValues.Split('|');
		string text = Get(parts[0]);
		for (int i = 1; i < parts.Length; i++)
		{
			int at = text.IndexOf("[]");
			if (at < 0)
			{
				break;
			}
			text = text.Substring(0, at) + parts[i] + text.Substring(at + 2);
		}
		return text;
	}

	static void Load()
	{
		texts = new Dictionary<string, string[]>();
		languages = new List<string>();
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null)
		{
			Debug.LogError("Localization: Resources/Localization not found");
			return;
		}
		List<List<string>> rows = ParseCSV(asset.text);
		if (rows.Count == 0)
		{
			return;
		}
		for (int i = 1; i < rows[0].Count; i++)
		{
			languages.Add(rows[0][i].Trim());
		}
		for (int r = 1; r < rows.Count; r++)
		{
			if (rows[r].Count < 2 || string.IsNullOrEmpty(rows[r][0]))
			{
				continue;
			}
			texts[rows[r][0].Trim()] = rows[r].GetRange(1, rows[r].Count - 1).ToArray();
		}
	}

	/// <summary>
	/// Rows of fields; a quoted field may hold commas, line breaks and doubled quotes.
	/// </summary>
	internal static List<List<string>> ParseCSV(string csv)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < csv.Length; i++)
		{
			char c = csv[i];
			if (quoted)
			{
				if (c == '"' && i + 1 < csv.Length && csv[i + 1] == '"') { field.Append('"'); i++; }
				else if (c == '"') quoted = false;
				else field.Append(c);
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(field.ToString()); field.Length = 0; }
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < csv.Length && csv[i + 1] == '\n') i++;
				row.Add(field.ToString()); field.Length = 0;
				rows.Add(row); row = new List<string>();
			}
			else field.Append(c);
		}
		if (field.Length > 0 || row.Count > 0)
		{
			row.Add(field.ToString());
			rows.Add(row);
		}
		return rows;
	}
}
