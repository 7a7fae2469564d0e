// Stand-in for UnityEngine.PlayerPrefs: small key/value store kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Ints and strings live in one JSON file under persistentDataPath, read on first use and again
    /// if that path changes; setting a key first drops it from the other table.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";

        private static Store _store;
        private static string _loadedFrom;

        /// <summary>
        /// The file content: one table per value type, a key lives in one of them.
        /// </summary>
        private class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        /// <summary>
        /// Reads the file at first use, and again when the host points persistentDataPath elsewhere.
        /// </summary>
        private static Store Data
        {
            get
            {
                if (_store == null || _loadedFrom != FilePath)
                {
                    _loadedFrom = FilePath;
                    _store = File.Exists(_loadedFrom)
                        ? JsonSerializer.Deserialize<Store>(File.ReadAllText(_loadedFrom))
                        : new Store();
                }
                return _store;
            }
        }

        public static bool HasKey(string key)
        {
            return Data.Ints.ContainsKey(key) || Data.Strings.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            int value;
            return Data.Ints.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            Data.Ints[key] = value;
            // Saves on every change, unlike Unity, which writes only on Save or quit.
            Save();
        }

        public static string GetString(string key)
        {
            string value;
            return Data.Strings.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            Data.Strings[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            Remove(key);
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }

        private static void Remove(string key)
        {
            Data.Ints.Remove(key);
            Data.Strings.Remove(key);
        }
    }
}
