// Stand-in for Unity's player: UnityEngine.PlayerPrefs, kept in the file
// <Application.persistentDataPath>/PlayerPrefs.txt (one "key<TAB>type<TAB>value" a line, with
// tabs, newlines and backslashes escaped). Loaded on first use; written by Save, by
// Application.Quit and when the process exits, as Unity writes them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, object>();
                    // A line without exactly three tab-separated fields is skipped. An unknown
                    // type code loads as a string. A number that fails to parse throws from this
                    // getter.
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length != 3) continue;
                            string key = Unescape(parts[0]), value = Unescape(parts[2]);
                            switch (parts[1])
                            {
                                case "i": s_values[key] = int.Parse(value, CultureInfo.InvariantCulture); break;
                                case "f": s_values[key] = float.Parse(value, CultureInfo.InvariantCulture); break;
                                default: s_values[key] = value; break;
                            }
                        }
                }
                return s_values;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> e in Values)
            {
                string type = e.Value is int ? "i" : e.Value is float ? "f" : "s";
                // Floats use the round-trip format, so they reload with the same value.
                string value = e.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(e.Value, CultureInfo.InvariantCulture);
                sb.Append(Escape(e.Key)).Append('\t').Append(type).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
            s_dirty = false;
        }

        static bool s_dirty;
        static bool s_hooked;

        static void Set(string key, object value)
        {
            Values[key] = value;
            MarkDirty();
        }

        static void MarkDirty()
        {
            s_dirty = true;
            if (s_hooked) return;
            s_hooked = true;
            // The exit hook is added once, on the first change; at exit only unsaved changes are
            // written.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => SaveIfChanged();
        }

        internal static void SaveIfChanged()
        {
            if (s_dirty) Save();
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? string.Empty);

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, string.Empty);
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) MarkDirty();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            MarkDirty();
        }
    }
}
