using System.Collections.Generic;
using System.Text;

/// <summary>
/// Texts of the server-controlled store (titles, slot texts), from the CSV ServerIAPHandler loads:
/// first row KEY and the language names, then a key and its text per language. Quoted fields may
/// hold commas, quotes (doubled) and line breaks. A text missing in the language falls back to
/// English; an unknown key is returned as it is.
/// </summary>
public static class ServerControlLocalization
{
	public static string language = "English";

	static Dictionary<string, string[]> texts = new Dictionary<string, string[]>();
	static List<string> languages = new List<string>();

	/// <summary>
	/// merge keeps the texts loaded before and adds or replaces those in this file.
	/// </summary>
	public static void LoadCSV(byte[] bytes, bool merge)
	{
		List<List<string>> rows = Localization.ParseCSV(Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'));
		if (!merge)
		{
			texts.Clear();
		}
		if (rows.Count == 0)
		{
			return;
		}
		languages.Clear();
		for (int i = 1; i < rows[0].Count; i++)
		{
			languages.Add(rows[0][i].Trim());
		}
		for (int r = 1; r < rows.Count; r++)
		{
			if (rows[r].Count >= 2 && !string.IsNullOrEmpty(rows[r][0]))
			{
				texts[rows[r][0].Trim()] = rows[r].GetRange(1, rows[r].Count - 1).ToArray();
			}
		}
	}

	public static string Get(string key)
	{
		string[] row;
		if (string.IsNullOrEmpty(key) || !texts.TryGetValue(key, out row))
		{
			return key;
		}
		int index = languages.IndexOf(language);
		if (index < 0 || index >= row.Length || string.IsNullOrEmpty(row[index]))
		{
			index = languages.IndexOf("English");
		}
		return (index >= 0 && index < row.Length) ? row[index] : key;
	}
}
