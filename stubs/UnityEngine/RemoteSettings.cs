// Stand-in for Unity Remote Settings (UnityEngine), the remote config server: values come from <persistentDataPath>/remote-settings.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();

        public static event UpdatedEventHandler Updated;

        static Dictionary<string, JsonElement> s_Values;

        // Reads the file again and tells the listeners.
        public static void ForceUpdate()
        {
            Load();
            UpdatedEventHandler handlers = Updated;
            if (handlers == null) return;
            foreach (UpdatedEventHandler h in handlers.GetInvocationList())
            {
                try { h(); }
                catch (Exception e) { Debug.LogException(e, null); }
            }
        }

        // A JSON true or false; the default when the key is missing.
        public static bool GetBool(string key, bool defaultValue)
        {
            return Values().TryGetValue(key, out JsonElement v) ? v.ValueKind == JsonValueKind.True : defaultValue;
        }

        // A JSON number; the default when the key is missing or holds no number.
        public static int GetInt(string key, int defaultValue)
        {
            return Values().TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : defaultValue;
        }

        static Dictionary<string, JsonElement> Values()
        {
            if (s_Values == null) Load();
            return s_Values;
        }

        static void Load()
        {
            s_Values = new Dictionary<string, JsonElement>();
            string path = Path.Combine(Application.persistentDataPath, "remote-settings.json");
            if (!File.Exists(path)) return;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject()) s_Values[p.Name] = p.Value.Clone();
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is IOException)
            {
                Debug.LogWarning("RemoteSettings: can't read " + path + ": " + e.Message);
            }
        }

        internal static void Reset()
        {
            s_Values = null;
            Updated = null;
        }
    }
}
