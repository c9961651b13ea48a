// Part of the engine stand-in (UnityEngine): PlayerPrefs, kept in a file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        /// <summary>Reads the file of the persistent folder (the host calls it on Init).</summary>
        internal static void Reload()
        {
            s_Values.Clear();
            string path = FilePath;
            if (!File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                string key = Uri.UnescapeDataString(parts[0]);
                string value = Uri.UnescapeDataString(parts[2]);
                switch (parts[1])
                {
                    case "i":
                        s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "f":
                        s_Values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    default:
                        s_Values[key] = value;
                        break;
                }
            }
        }

        public static void Save()
        {
            // With no persistent folder this stub writes nothing and keeps the values in memory
            // only.
            if (string.IsNullOrEmpty(Application.persistentDataPath))
                return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in s_Values)
            {
                string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string value = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                sb.Append(Uri.EscapeDataString(pair.Key)).Append('\t').Append(type).Append('\t').Append(Uri.EscapeDataString(value)).Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// Every set writes the whole file at once, unlike Unity, which keeps changes in memory
        /// until Save is called or the application quits.
        /// </summary>
        private static void Set(string key, object value)
        {
            s_Values[key] = value;
            Save();
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return s_Values.ContainsKey(key);
        }

        /// <summary>
        /// Deleting a key here also writes the file at once, as DeleteAll does, where Unity waits
        /// for Save or quit.
        /// </summary>
        public static void DeleteKey(string key)
        {
            if (s_Values.Remove(key))
                Save();
        }

        public static void DeleteAll()
        {
            s_Values.Clear();
            Save();
        }
    }
}
