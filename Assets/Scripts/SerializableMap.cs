/*
 * Stores string keys mapped to the text form of values, and turns the whole map into one flat
 * string and back. Add and AddOrUpdate reject any text holding "&" or "%". That lets Serialize
 * join all keys with "&", join all values with "&", and put "%" between the two halves, while
 * Deserialize splits on the same characters and rebuilds the map through Add. The typed getters
 * parse the stored text on each call and fall back to zero or an empty string for a missing key.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class SerializableMap : object {
    /// <summary>
    /// Holds every entry as text, because values are converted with ToString when stored, so their
    /// original type is not kept.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, string> _hashTable;
    public SerializableMap() {
        this._hashTable = new System.Collections.Generic.Dictionary<string, string>();
    }
    [NonSerialized]
    private static string EntrySeparator = "&";
    [NonSerialized]
    private static string SectionSeparator = "%";
    public virtual void Add(string key, object value) {
        if (key.Contains(EntrySeparator) || key.Contains(SectionSeparator)) {
            throw new System.Exception(RuntimeServices.op_Addition(key, " key contains serialization seperator."));
        }
        string text = value.ToString();
        if (text.Contains(EntrySeparator) || text.Contains(SectionSeparator)) throw new System.Exception(RuntimeServices.op_Addition(text, " value contains serialization seperator."));
        // A key that is already present makes Dictionary.Add throw, so AddOrUpdate is the way to
        // replace a value.
        this._hashTable.Add(key, text);
    }
    public virtual void AddOrUpdate(string key, object value) {
        // Only the value is checked on this branch, because an existing key already passed the
        // separator check in Add.
        if (this._hashTable.ContainsKey(key)) {
            string text = value.ToString();
            if (text.Contains(EntrySeparator) || text.Contains(SectionSeparator)) throw new System.Exception(RuntimeServices.op_Addition(text, " value contains serialization seperator."));
            this._hashTable[key] = text;
        } else this.Add(key, value);
    }
    public virtual bool Remove(string key) {
        if (this._hashTable.ContainsKey(key)) {
            return this._hashTable.Remove(key);
        }
        return false;
    }
    /// <summary>
    /// A missing key gives 0, which cannot be told apart from a stored "0".
    /// </summary>
    public virtual int GetInt(string key) {
        if (this._hashTable.ContainsKey(key)) {
            int result = UnityBuiltins.parseInt(this._hashTable[key]);
            return result;
        } else {
            return 0;
        }
    }
    public virtual float GetFloat(string key) {
        if (this._hashTable.ContainsKey(key)) {
            float result = UnityBuiltins.parseFloat(this._hashTable[key]);
            return result;
        } else {
            return 0f;
        }
    }
    public virtual string GetString(string key) {
        if (this._hashTable.ContainsKey(key)) {
            string result = this._hashTable[key];
            return result;
        } else {
            return string.Empty;
        }
    }
    public virtual string Serialize() {
        // The Keys and Values collections of a Dictionary enumerate in the same order, so the i-th
        // key lines up with the i-th value once both are joined. For example, foo→1 and foobar→bar
        // gives "foo&foobar%1&bar".
        string[] keys = new string[(this._hashTable.Keys.Count)];
        this._hashTable.Keys.CopyTo(keys, 0);
        string keyText = string.Join(EntrySeparator, keys);
        string[] values = new string[(this._hashTable.Values.Count)];
        this._hashTable.Values.CopyTo(values, 0);
        string valueText = string.Join(EntrySeparator, values);
        return RuntimeServices.op_Addition(RuntimeServices.op_Addition(keyText, SectionSeparator), valueText);
    }
    public static SerializableMap Deserialize(string data) {
        SerializableMap map = (new SerializableMap());
        // The input is expected to hold exactly one "%" with the same number of entries on each
        // side. An empty map serializes as "%", which splits into two empty sections that the next
        // line catches.
        string[] sections = data.Split(SectionSeparator.ToCharArray());
        // Without this check, an empty map would come back holding one entry whose key and value
        // are both empty strings.
        if (sections[0].Length == 0 && sections[1].Length == 0) return map;
        string[] keys = sections[0].Split(EntrySeparator.ToCharArray());
        string[] values = sections[1].Split(EntrySeparator.ToCharArray());
        // Going through Add checks the separators again and throws on a repeated key.
        for (int i = 0; i < keys.Length; i++) map.Add(keys[i], values[i]);
        return map;
    }
    /// <summary>
    /// Round-trips three entries, replaces values of mixed types, reads missing keys and removes
    /// entries, passing each result to SuperDebug.Log.
    /// </summary>
    public static void RunDemo() {
        SerializableMap map = (new SerializableMap());
        map.Add("foo", 1);
        map.Add("foot", 1f);
        map.Add("foobar", "bar");
        SuperDebug.Log(0, map.Serialize());
        SerializableMap restored = Deserialize(map.Serialize());
        SuperDebug.Log(0, restored.Serialize());
        SuperDebug.Log(0, RuntimeServices.op_Addition(restored.GetInt("foo"), string.Empty));
        SuperDebug.Log(0, RuntimeServices.op_Addition(restored.GetFloat("foot"), string.Empty));
        SuperDebug.Log(0, RuntimeServices.op_Addition(restored.GetString("foobar"), string.Empty));
        // After this call foobar holds "1", so the GetInt below returns 1 even though the value
        // was first added as a string.
        restored.AddOrUpdate("foobar", RuntimeServices.op_Addition(1, string.Empty));
        restored.AddOrUpdate("foo", "baz");
        restored.AddOrUpdate("foot", RuntimeServices.op_Addition(7.9f, string.Empty));
        SuperDebug.Log(0, RuntimeServices.op_Addition(restored.GetInt("foobar"), string.Empty));
        SuperDebug.Log(0, restored.GetString("foo"));
        SuperDebug.Log(0, RuntimeServices.op_Addition(restored.GetFloat("foot"), string.Empty));
        SuperDebug.Log(0, restored.Serialize());
        SuperDebug.Log(0, RuntimeServices.op_Addition(restored.GetInt("foobar"), string.Empty));
        SuperDebug.Log(0, RuntimeServices.op_Addition(restored.GetFloat("foot"), string.Empty));
        SuperDebug.Log(0, RuntimeServices.op_Addition(restored.GetInt("NoInt"), string.Empty));
        SuperDebug.Log(0, RuntimeServices.op_Addition(restored.GetFloat("NoFloat"), string.Empty));
        SuperDebug.Log(0, restored.GetString("NoString"));
        SuperDebug.Log(0, RuntimeServices.op_Addition(restored.Remove("NoInt"), string.Empty));
        SuperDebug.Log(0, RuntimeServices.op_Addition(restored.Remove("foobar"), string.Empty));
        SuperDebug.Log(0, restored.Serialize());
    }
}
