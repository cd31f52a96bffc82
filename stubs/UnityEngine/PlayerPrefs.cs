// Stand-in for UnityEngine.PlayerPrefs: int, float and string values kept in playerprefs.json in
// Application.persistentDataPath, read at first use and written on Save and at quit.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// No HasKey or DeleteAll is here, unlike Unity's PlayerPrefs.
    /// </summary>
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        private static Store store;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
        }

        private static Store Data
        {
            get
            {
                // A file that is not valid JSON makes this throw on first use, where Unity keeps
                // its prefs in the platform's own store.
                if (store == null)
                    store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Data.ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            DeleteKey(key);
            Data.ints[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            float value;
            return Data.floats.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            DeleteKey(key);
            Data.floats[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Data.strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            DeleteKey(key);
            Data.strings[key] = value;
        }

        public static void DeleteKey(string key)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
        }

        /// <summary>Stand-in only: every key and value, for the host's prefs command.</summary>
        public static SortedDictionary<string, object> All()
        {
            SortedDictionary<string, object> all = new SortedDictionary<string, object>();
            foreach (KeyValuePair<string, int> p in Data.ints) all[p.Key] = p.Value;
            foreach (KeyValuePair<string, float> p in Data.floats) all[p.Key] = p.Value;
            foreach (KeyValuePair<string, string> p in Data.strings) all[p.Key] = p.Value;
            return all;
        }

        /// <summary>Stand-in only: forget the loaded values (the next use reads the file of the data folder).</summary>
        internal static void Unload()
        {
            store = null;
        }
    }
}
