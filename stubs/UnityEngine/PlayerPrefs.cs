// Stand-in for the game engine's PlayerPrefs: strings and ints kept in a JSON file (PLAYERPREFS_FILE).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;

        static string Path
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                return string.IsNullOrEmpty(file) ? "PlayerPrefs.txt" : file;
            }
        }

        static Dictionary<string, object> Data
        {
            get
            {
                if (data == null)
                {
                    data = new Dictionary<string, object>();
                    if (File.Exists(Path))
                    {
                        foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(Path)))
                        {
                            data[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : pair.Value.GetString();
                        }
                    }
                }
                return data;
            }
        }

        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key ?? "", out object v) && v is string s ? s : defaultValue;
        public static int GetInt(string key) => Data.TryGetValue(key ?? "", out object v) && v is int i ? i : 0;
        public static bool HasKey(string key) => Data.ContainsKey(key ?? "");
        public static void SetString(string key, string value) => Set(key, value);
        public static void SetInt(string key, int value) => Set(key, value);

        public static void DeleteKey(string key)
        {
            Data.Remove(key ?? "");
            Save();
        }

        public static void DeleteAll()
        {
            Data.Clear();
            Save();
        }

        public static void Save() => File.WriteAllText(Path, JsonSerializer.Serialize(Data));

        static void Set(string key, object value)
        {
            Data[key ?? ""] = value;
            // Every set and every delete rewrites the file at once here; Unity keeps changes in
            // memory until Save or a normal quit.
            Save();
        }

        internal static void Forget() => data = null;
    }
}
