// Stand-in for the engine's saved preferences (UnityEngine.PlayerPrefs), kept in a plain text
// file: one "key<TAB>value" line each. Its path is a setting: PlayerPrefs.path, by
// default the PLAYERPREFS_FILE environment variable or PlayerPrefs.txt in the working folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string path_ = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        public static string path
        {
            get { return path_; }
            set { path_ = value; values = null; }
        }

        static Dictionary<string, string> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, string>();
            if (File.Exists(path_))
                foreach (string line in File.ReadAllLines(path_))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                }
            return values;
        }

        /// <summary>
        /// Each Set call rewrites the whole file at once, unlike Unity, which keeps changes in
        /// memory until PlayerPrefs.Save or the application quits.
        /// </summary>
        static void Save()
        {
            List<string> lines = new List<string>();
            foreach (var pair in values) lines.Add(Escape(pair.Key) + "\t" + Escape(pair.Value));
            File.WriteAllLines(path_, lines);
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

        public static bool HasKey(string key) { return Values().ContainsKey(key); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v;
            int i;
            return Values().TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value) { Values()[key] = value.ToString(CultureInfo.InvariantCulture); Save(); }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values().TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value) { Values()[key] = value ?? ""; Save(); }
    }
}
