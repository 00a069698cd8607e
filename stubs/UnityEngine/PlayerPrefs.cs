// Stand-in for UnityEngine.PlayerPrefs (Unity engine): typed preferences kept in PlayerPrefs.json in Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;
        private static string _file;

        // Each value is stored with its type: "s:text", "i:12", "f:0.5".
        private static Dictionary<string, string> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (_values == null || file != _file)
                {
                    _file = file;
                    _values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        internal static void Forget()
        {
            _values = null;
        }

        private static string Get(string key, string type)
        {
            string value;
            return Values.TryGetValue(key, out value) && value.StartsWith(type) ? value.Substring(2) : null;
        }

        private static void Set(string key, string type, string value)
        {
            Values[key] = type + value;
            // Every Set rewrites the whole file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting writes them.
            File.WriteAllText(_file, JsonSerializer.Serialize(_values));
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key, "s:") ?? defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, "s:", value);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value = Get(key, "i:");
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, "i:", value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string value = Get(key, "f:");
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, "f:", value.ToString("R", CultureInfo.InvariantCulture));
        }
    }
}
