// Stand-in for PlayerPrefsX: arrays kept in UnityEngine.PlayerPrefs, each under its key as one
// string (ints as a comma list, strings as a JSON array). A missing key gives an empty array.
using System;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool SetIntArray(string key, int[] intArray)
    {
        if (intArray == null)
            return false;
        string[] parts = new string[intArray.Length];
        for (int i = 0; i < intArray.Length; i++)
            parts[i] = intArray[i].ToString(CultureInfo.InvariantCulture);
        PlayerPrefs.SetString(key, string.Join(",", parts));
        return true;
    }

    /// <summary>
    /// An entry that is not an invariant integer reads as 0; the real PlayerPrefsX keeps ints as
    /// base64 bytes, which this reading turns into zeros.
    /// </summary>
    public static int[] GetIntArray(string key)
    {
        string stored = PlayerPrefs.GetString(key, "");
        if (stored.Length == 0)
            return new int[0];
        string[] parts = stored.Split(',');
        int[] result = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
            int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out result[i]);
        return result;
    }

    public static bool SetStringArray(string key, string[] stringArray)
    {
        if (stringArray == null)
            return false;
        PlayerPrefs.SetString(key, JsonSerializer.Serialize(stringArray));
        return true;
    }

    public static string[] GetStringArray(string key)
    {
        string stored = PlayerPrefs.GetString(key, "");
        if (stored.Length == 0)
            return new string[0];
        try
        {
            return JsonSerializer.Deserialize<string[]>(stored) ?? new string[0];
        }
        catch (JsonException)
        {
            return new string[0];
        }
    }
}
