/*
 * Stores booleans in PlayerPrefs as 1 or 0; any other stored int reads as false.
 */
using UnityEngine;

public class PlayerPrefsHandler {

	public static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
