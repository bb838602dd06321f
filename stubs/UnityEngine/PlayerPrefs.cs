// Stand-in for the Unity engine, written for this project's scripts: not Unity's code.
// Kept in a plain UTF-8 text file, one "key<TAB>value" a line, at the path in the environment
// variable PLAYERPREFS_FILE (default PlayerPrefs.txt in the working directory).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string path
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path, Encoding.UTF8).Where(l => l.Contains('\t')))
                        {
                            string[] pair = line.Split(new[] { '\t' }, 2);
                            values[Unescape(pair[0])] = Unescape(pair[1]);
                        }
                    }
                }
                return values;
            }
        }

        internal static void Reload()
        {
            values = null;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            int parsed;
            // Any stored text that parses as an int is returned here, so a value written with
            // SetString reads back through GetInt; Unity keeps ints and strings apart and gives
            // the default then.
            return Values.TryGetValue(key, out value) && int.TryParse(value, out parsed) ? parsed : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void Save()
        {
            // Only this call writes the file; Unity also saves by itself when the application
            // quits, which this stub never does.
            File.WriteAllLines(path, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)), new UTF8Encoding(false));
        }

        private static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        }

        private static string Unescape(string text)
        {
            return Regex.Replace(text, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value);
        }
    }
}
