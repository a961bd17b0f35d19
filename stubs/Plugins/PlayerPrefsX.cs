// Stands in for the PlayerPrefsX helper script: a bool kept in PlayerPrefs as an int, 1 for true and 0 for false.
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }

    public static bool GetBool(string name)
    {
        return PlayerPrefs.GetInt(name, 0) == 1;
    }

    public static bool GetBool(string name, bool defaultValue)
    {
        return PlayerPrefs.GetInt(name, defaultValue ? 1 : 0) == 1;
    }
}
