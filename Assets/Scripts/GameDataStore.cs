/*
 * Keeps saved ints and strings in two in-memory dictionaries behind one lazily loaded instance.
 * Setters and DeleteKey change only memory; Save writes every value to PlayerPrefs along with a
 * newline-separated key list and an MD5 of the current values, then flushes. Load rebuilds the
 * dictionaries from that key list, so only keys written by Save come back. Deleted keys wait in a
 * queue until the next Save. HasKey also falls back to PlayerPrefs for keys not held in memory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The saved game data: ints and strings kept in memory and written to PlayerPrefs on Save,
/// with an MD5 of the saved values kept beside them to notice edits made outside the game.
/// </summary>
[Serializable]
public class GameDataStore
{
    [NonSerialized]
    public static string PLAYERPREFS_LANRARA_MD5 = "LanraRaMD5";

    [NonSerialized]
    private static string SavedKeysKey = "LanraRaKeys";

    [NonSerialized]
    private static GameDataStore _instance;

    private Dictionary<string, int> _ints = new Dictionary<string, int>();

    private Dictionary<string, string> _strings = new Dictionary<string, string>();

    /// <summary>
    /// Keys deleted since the last Save. They hide PlayerPrefs entries from HasKey until Save
    /// removes them; SetInt and SetString take a key back out.
    /// </summary>
    private List<string> _deletedKeys = new List<string>();

    public bool IsNotifyFullStamina;

    public static GameDataStore GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GameDataStore();
            // Load runs once, when the instance is first requested, so PlayerPrefs changes made
            // later by other code are not picked up.
            _instance.Load();
        }
        return _instance;
    }

    private void Load()
    {
        string keys = PlayerPrefs.GetString(SavedKeysKey, string.Empty);
        foreach (string key in keys.Split('\n'))
        {
            if (key.Length == 0) continue;
            // Each key-list entry is a type letter followed by the key, so "igold" loads
            // PlayerPrefs int "gold". Any other first letter loads a string.
            if (key[0] == 'i') _ints[key.Substring(1)] = PlayerPrefs.GetInt(key.Substring(1));
            else _strings[key.Substring(1)] = PlayerPrefs.GetString(key.Substring(1));
        }
    }

    public virtual bool HasKey(string key)
    {
        // Arrays are written by PlayerPrefsX straight to PlayerPrefs, so their keys are found there.
        return _ints.ContainsKey(key) || _strings.ContainsKey(key) || (!_deletedKeys.Contains(key) && PlayerPrefs.HasKey(key));
    }

    public virtual void SetInt(string key, int value)
    {
        _ints[key] = value;
        _deletedKeys.Remove(key);
    }

    public virtual int GetInt(string key)
    {
        int value;
        // Missing keys read as 0, so an absent key cannot be told apart from a stored zero without
        // HasKey.
        return _ints.TryGetValue(key, out value) ? value : 0;
    }

    public virtual void SetString(string key, string value)
    {
        _strings[key] = value;
        _deletedKeys.Remove(key);
    }

    public virtual string GetString(string key)
    {
        string value;
        return _strings.TryGetValue(key, out value) ? value : string.Empty;
    }

    public virtual void DeleteKey(string key)
    {
        _ints.Remove(key);
        _strings.Remove(key);
        // A key is queued only once, however many times it is deleted.
        if (!_deletedKeys.Contains(key)) _deletedKeys.Add(key);
    }

    public virtual void Save()
    {
        System.Text.StringBuilder keys = new System.Text.StringBuilder();
        foreach (KeyValuePair<string, int> entry in _ints)
        {
            PlayerPrefs.SetInt(entry.Key, entry.Value);
            keys.Append('i').Append(entry.Key).Append('\n');
        }
        foreach (KeyValuePair<string, string> entry in _strings)
        {
            PlayerPrefs.SetString(entry.Key, entry.Value);
            keys.Append('s').Append(entry.Key).Append('\n');
        }
        // Deletions run after the writes, then the queue is emptied so they are not repeated on
        // the next Save.
        foreach (string key in _deletedKeys) PlayerPrefs.DeleteKey(key);
        _deletedKeys.Clear();
        PlayerPrefs.SetString(SavedKeysKey, keys.ToString());
        // The hash is written after the key list and values, so it covers exactly what this Save
        // stored.
        PlayerPrefs.SetString(PLAYERPREFS_LANRARA_MD5, ComputeMD5());
        PlayerPrefs.Save();
    }

    // Writes the hash of the current data unless one is saved already.
    public virtual void PushMD5()
    {
        if (!PlayerPrefs.HasKey(PLAYERPREFS_LANRARA_MD5))
        {
            PlayerPrefs.SetString(PLAYERPREFS_LANRARA_MD5, ComputeMD5());
            PlayerPrefs.Save();
        }
    }

    public virtual string GetLanraRaMD5()
    {
        // If no hash is saved yet, the hash of the current memory is returned, so a fresh store
        // matches itself.
        return PlayerPrefs.GetString(PLAYERPREFS_LANRARA_MD5, ComputeMD5());
    }

    public virtual void SetLanraRaMD5(string md5)
    {
        PlayerPrefs.SetString(PLAYERPREFS_LANRARA_MD5, md5);
        PlayerPrefs.Save();
    }

    private string ComputeMD5()
    {
        List<string> keys = new List<string>(_ints.Keys);
        keys.AddRange(_strings.Keys);
        // Ordinal sorting makes the hash independent of dictionary order. For ints {"b":2} and
        // strings {"a":"x"}, the hashed text is "a=x;b=2;".
        keys.Sort(StringComparer.Ordinal);
        System.Text.StringBuilder text = new System.Text.StringBuilder();
        foreach (string key in keys)
        {
            text.Append(key).Append('=').Append(_ints.ContainsKey(key) ? _ints[key].ToString() : _strings[key]).Append(';');
        }
        byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(text.ToString()));
        // The 16 hash bytes become 32 lowercase hex characters with the dashes removed.
        return BitConverter.ToString(hash).Replace("-", string.Empty).ToLower();
    }
}
