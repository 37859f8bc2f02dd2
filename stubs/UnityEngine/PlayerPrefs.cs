// Stand-in for UnityEngine.PlayerPrefs: a key/value store of strings and ints kept in
// <persistentDataPath>/playerprefs.json, rewritten on every change since the process may end at any time.
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FILE_NAME = "playerprefs.json";

        // Values are string or int: JSON strings and integers in the file.
        static Dictionary<string, object> _data;
        static string _path;

        static Dictionary<string, object> Data
        {
            get
            {
                if (_data == null) Load();
                return _data;
            }
        }

        static void Load()
        {
            _path = Path.Combine(Application.persistentDataPath, FILE_NAME);
            _data = new Dictionary<string, object>();
            if (!File.Exists(_path)) return;
            using (var doc = JsonDocument.Parse(File.ReadAllText(_path)))
            {
                foreach (var p in doc.RootElement.EnumerateObject())
                {
                    if (p.Value.ValueKind == JsonValueKind.String)
                    {
                        _data[p.Name] = p.Value.GetString();
                    }
                    else if (p.Value.ValueKind == JsonValueKind.Number)
                    {
                        _data[p.Name] = p.Value.GetInt32();
                    }
                }
            }
        }

        // Writes to a temporary file and moves it over the old one, so the file is always whole.
        static void Write()
        {
            var tmp = _path + ".tmp";
            using (var fs = File.Create(tmp))
            using (var w = new Utf8JsonWriter(fs, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                w.WriteStartObject();
                foreach (var kv in _data)
                {
                    w.WritePropertyName(kv.Key);
                    if (kv.Value is string) w.WriteStringValue((string)kv.Value);
                    else w.WriteNumberValue((int)kv.Value);
                }
                w.WriteEndObject();
            }
            File.Move(tmp, _path, true);
        }

        static void Set(string key, object value)
        {
            object old;
            if (Data.TryGetValue(key, out old) && Equals(old, value)) return;
            _data[key] = value;
            // Unlike Unity, which keeps changes in memory and writes them to disk on
            // PlayerPrefs.Save or when the application quits, this stub rewrites the whole file as
            // soon as a value changes.
            Write();
        }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Data.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Data.Remove(key)) Write();
        }
    }
}
