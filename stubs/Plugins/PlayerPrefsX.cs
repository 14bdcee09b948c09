// Replacement for the PlayerPrefsX script: int arrays kept in PlayerPrefs as comma-separated text.
using UnityEngine;

public class PlayerPrefsX
{
	public static void SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, string.Join(",", intArray));
	}

	// An array never written reads as defaultSize copies of defaultValue.
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			int[] defaults = new int[defaultSize];
			for (int i = 0; i < defaultSize; i++)
			{
				defaults[i] = defaultValue;
			}
			return defaults;
		}
		string text = PlayerPrefs.GetString(key);
		if (text.Length == 0)
		{
			return new int[0];
		}
		string[] parts = text.Split(',');
		int[] values = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			values[i] = int.Parse(parts[i]);
		}
		return values;
	}
}
