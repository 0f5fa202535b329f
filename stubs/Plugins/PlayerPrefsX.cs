// Stand-in for PlayerPrefsX (ArrayPrefs2, the PlayerPrefs array add-on): an int array kept in UnityEngine.PlayerPrefs
// as one string of comma-separated numbers.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetIntArray(string key, int[] intArray)
	{
		if (intArray == null) return false;
		PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(intArray, i => i.ToString(CultureInfo.InvariantCulture))));
		return true;
	}

	// A missing or unreadable key gives an empty array.
	public static int[] GetIntArray(string key)
	{
		string stored = PlayerPrefs.GetString(key);
		if (string.IsNullOrEmpty(stored)) return new int[0];
		string[] parts = stored.Split(',');
		int[] values = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			if (!int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i])) return new int[0];
		return values;
	}
}
