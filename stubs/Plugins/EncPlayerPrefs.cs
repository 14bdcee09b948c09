// Replacement for the EncPlayerPrefs plug-in: a PlayerPrefs-shaped store kept inside PlayerPrefs
// under keys of its own, one per value type, so nothing collides and each value reads back as
// written. DeleteAll clears only its own keys.
using UnityEngine;

public class EncPlayerPrefs
{
	const string Prefix = "EncPlayerPrefs/";
	static readonly string[] Types = { "int/", "float/", "string/" };

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(Prefix + "int/" + key, value);
	}

	public static void SetFloat(string key, float value)
	{
		PlayerPrefs.SetFloat(Prefix + "float/" + key, value);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(Prefix + "string/" + key, value);
	}

	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(Prefix + "int/" + key);
	}

	public static float GetFloat(string key)
	{
		return PlayerPrefs.GetFloat(Prefix + "float/" + key);
	}

	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(Prefix + "string/" + key);
	}

	public static bool HasKey(string key)
	{
		foreach (string type in Types)
		{
			if (PlayerPrefs.HasKey(Prefix + type + key))
			{
				return true;
			}
		}
		return false;
	}

	public static void DeleteKey(string key)
	{
		foreach (string type in Types)
		{
			PlayerPrefs.DeleteKey(Prefix + type + key);
		}
	}

	public static void DeleteAll()
	{
		foreach (string key in PlayerPrefs.Keys)
		{
			if (key.StartsWith(Prefix))
			{
				PlayerPrefs.DeleteKey(key);
			}
		}
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
