// Stand-in for Unity Remote Settings (UnityEngine), the remote config server: values come from <persistentDataPath>/remote-settings.json.
using System;
using System.Collections.Generic;
using System.Globalization;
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

        public static bool GetBool(string key, bool defaultValue = false)
        {
            if (!Values().TryGetValue(key, out JsonElement v)) return defaultValue;
            switch (v.ValueKind)
            {
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Number: return v.GetDouble() != 0;
                case JsonValueKind.String: return bool.TryParse(v.GetString(), out bool b) ? b : defaultValue;
                default: return defaultValue;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return TryNumber(key, out double d) ? (int)d : defaultValue;
        }

        static bool TryNumber(string key, out double d)
        {
            d = 0;
            if (!Values().TryGetValue(key, out JsonElement v)) return false;
            if (v.ValueKind == JsonValueKind.Number) { d = v.GetDouble(); return true; }
            return v.ValueKind == JsonValueKind.String
                && double.TryParse(v.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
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
