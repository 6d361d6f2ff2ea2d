// Stand-in for the engine's saved settings (see shared/engine.md): kept in memory; when the
// environment variable PLAYERPREFS names a file, it is read at first use and written by Save(),
// one line a key: key<TAB>int|float|string<TAB>value.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null)
                    return values;
                values = new Dictionary<string, object>();
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS");
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] part = line.Split('\t', 3);
                        if (part.Length == 3)
                            values[part[0]] = part[1] switch
                            {
                                "int" => int.Parse(part[2], CultureInfo.InvariantCulture),
                                "float" => float.Parse(part[2], CultureInfo.InvariantCulture),
                                _ => part[2]
                            };
                    }
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static string GetString(string key) => Values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;

        /// <summary>Host call: forgets every key in memory (the tests start each game afresh).</summary>
        public static void DeleteAll() => values = new Dictionary<string, object>();

        /// <summary>
        /// With no PLAYERPREFS path this stub writes nothing, so every key lives only in memory;
        /// Unity's Save always writes to the platform's own store.
        /// </summary>
        public static void Save()
        {
            string path = Environment.GetEnvironmentVariable("PLAYERPREFS");
            if (string.IsNullOrEmpty(path))
                return;
            var lines = new List<string>();
            foreach (var (key, v) in Values)
                lines.Add(key + "\t" + (v is int ? "int" : v is float ? "float" : "string") + "\t" + Convert.ToString(v, CultureInfo.InvariantCulture));
            File.WriteAllLines(path, lines);
        }
    }
}
