// Stand-in for the community PlayerPrefsX script: arrays kept in PlayerPrefs, one string a key.
using System;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    /// <summary>
    /// Each element is stored as plain text after this character, whereas the community script
    /// stores int and bool arrays as Base64-encoded bytes.
    /// </summary>
    const char Separator = '\u001f';

    static string[] Parts(string key)
    {
        string s = PlayerPrefs.GetString(key);
        return s == "" ? new string[0] : s.Substring(1).Split(Separator);
    }
    static void Store(string key, System.Collections.Generic.IEnumerable<string> parts) =>
        PlayerPrefs.SetString(key, string.Concat(parts.Select(p => Separator + p)));

    public static string[] GetStringArray(string key) => Parts(key);
    public static bool SetStringArray(string key, string[] values) { Store(key, values); return true; }
    public static int[] GetIntArray(string key) => Parts(key).Select(int.Parse).ToArray();
    public static bool SetIntArray(string key, int[] values) { Store(key, values.Select(v => v.ToString())); return true; }
    public static bool[] GetBoolArray(string key) => Parts(key).Select(p => p == "1").ToArray();
    public static bool SetBoolArray(string key, bool[] values) { Store(key, values.Select(v => v ? "1" : "0")); return true; }
}
