// Stand-in for Unity's PlayerPrefs: the values live in memory and Save writes them to one text file
// (PlayerPrefs.file), which is read again on the next start, so saves survive a restart.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values = new Dictionary<string, object>();
        private static string path;

        /// <summary>The save file; setting it reads the values saved there.</summary>
        public static string file
        {
            get { return path; }
            set
            {
                path = value;
                values.Clear();
                if (!File.Exists(path)) return;
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] part = line.Split('\t');
                    values[part[1]] = part[0] == "int" ? (object)int.Parse(part[2]) : part[2];
                }
            }
        }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetString(string key, string value) { values[key] = value; }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
                lines.Add((pair.Value is int ? "int" : "string") + "\t" + pair.Key + "\t" + pair.Value);
            File.WriteAllLines(path, lines);
        }
    }
}
