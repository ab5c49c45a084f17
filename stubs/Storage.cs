// Stand-in for Unity's PlayerPrefs and JsonUtility (not Unity's code): preferences kept in memory,
// JSON over public fields through System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return s_values.ContainsKey(key); }
        public static void SetString(string key, string value) { s_values[key] = value; }
        public static void SetInt(string key, int value) { s_values[key] = value; }

        public static string GetString(string key)
        {
            object value;
            return s_values.TryGetValue(key, out value) && value is string text ? text : "";
        }

        public static int GetInt(string key)
        {
            object value;
            return s_values.TryGetValue(key, out value) && value is int number ? number : 0;
        }

        internal static void Clear() { s_values.Clear(); }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also writes public properties and skips private fields marked
        /// SerializeField. Unity's JsonUtility does the opposite on both counts.
        /// </summary>
        static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), s_options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, s_options); }
    }
}
