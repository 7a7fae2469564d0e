using System.Text.Json;
using UnityEngine;

namespace Assets.Scripts.Common
{
    /// <summary>
    /// Keeps one T as JSON in PlayerPrefs under the given key.
    /// </summary>
    public class BasicDataStorage<T> where T : BasicData
    {
        private static readonly JsonSerializerOptions _jsonOptions = new JsonSerializerOptions { IncludeFields = true };

        private readonly string _storageKey;

        public BasicDataStorage(string storageKey)
        {
            _storageKey = storageKey;
        }

        /// <summary>
        /// Null when nothing is stored under the key.
        /// </summary>
        public T GetDataFromDisk()
        {
            if (!PlayerPrefs.HasKey(_storageKey))
            {
                return null;
            }

            T data = JsonSerializer.Deserialize<T>(PlayerPrefs.GetString(_storageKey), _jsonOptions);
            data.ValidateLoaded();
            return data;
        }

        /// <summary>
        /// Saving null (or nothing) deletes the stored data, so the next load gives null.
        /// </summary>
        public void SaveData(T data = null)
        {
            if (data == null)
            {
                PlayerPrefs.DeleteKey(_storageKey);
            }
            else
            {
                PlayerPrefs.SetString(_storageKey, JsonSerializer.Serialize(data, _jsonOptions));
            }

            PlayerPrefs.Save();
        }
    }
}
