// Stands in for PlayerPrefsX (ArrayPrefs2, the community script that extends PlayerPrefs). Bools are
// kept in the engine's PlayerPrefs as the ints 1 and 0, as the script stores them.
using UnityEngine;

public class PlayerPrefsX
{
	public static bool SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
		return true;
	}

	public static bool GetBool(string name)
	{
		return PlayerPrefs.GetInt(name) == 1;
	}

	public static bool GetBool(string name, bool defaultValue)
	{
		if (PlayerPrefs.HasKey(name))
		{
			return GetBool(name);
		}
		return defaultValue;
	}
}
