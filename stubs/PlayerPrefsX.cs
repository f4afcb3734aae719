// Stand-in for the PlayerPrefsX prefs helper script: a bool is a PlayerPrefs int, 1 for true.
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool GetBool(string name) => PlayerPrefs.GetInt(name, 0) == 1;
}
