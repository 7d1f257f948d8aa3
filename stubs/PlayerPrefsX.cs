// Stand-in for the PlayerPrefsX helper script: a bool kept as an int (1/0) in PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    /// <summary>The bool saved under the key; false when there is none.</summary>
    public static bool GetBool(string key)
    {
        return PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) == 1;
    }
}
