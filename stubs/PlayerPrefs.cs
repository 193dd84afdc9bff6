// Stand-in for the Unity engine's PlayerPrefs: ints, floats and strings kept in a JSON file (Host.PlayerPrefsFile,
// from the GAME_PLAYERPREFS environment variable, default game.playerprefs.json in the current directory), read on
// first use and written on Save and DeleteAll, so that what a run saves is there at the next run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;

        static Dictionary<string, object> Values => s_Values ?? (s_Values = Read());

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        /// <summary>Writes the file: {"int": {...}, "float": {...}, "string": {...}}.</summary>
        public static void Save()
        {
            var root = new JsonObject
            {
                ["int"] = Group<int>(v => JsonValue.Create(v)),
                ["float"] = Group<float>(v => JsonValue.Create(v)),
                ["string"] = Group<string>(v => JsonValue.Create(v)),
            };
            string directory = Path.GetDirectoryName(Path.GetFullPath(Host.PlayerPrefsFile));
            Directory.CreateDirectory(directory);
            File.WriteAllText(Host.PlayerPrefsFile, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }

        static JsonObject Group<T>(Func<T, JsonNode> toJson)
        {
            var group = new JsonObject();
            foreach (KeyValuePair<string, object> pair in Values.Where(p => p.Value is T).OrderBy(p => p.Key, StringComparer.Ordinal))
                group[pair.Key] = toJson((T)pair.Value);
            return group;
        }

        /// <summary>Forgets what is in memory: the next use reads the file again.</summary>
        internal static void Reload() => s_Values = null;

        static Dictionary<string, object> Read()
        {
            var values = new Dictionary<string, object>();
            if (!File.Exists(Host.PlayerPrefsFile))
                return values;
            JsonNode root = JsonNode.Parse(File.ReadAllText(Host.PlayerPrefsFile));
            foreach (KeyValuePair<string, JsonNode> pair in root?["int"]?.AsObject() ?? new JsonObject())
                values[pair.Key] = pair.Value.GetValue<int>();
            foreach (KeyValuePair<string, JsonNode> pair in root?["float"]?.AsObject() ?? new JsonObject())
                values[pair.Key] = pair.Value.GetValue<float>();
            foreach (KeyValuePair<string, JsonNode> pair in root?["string"]?.AsObject() ?? new JsonObject())
                values[pair.Key] = pair.Value.GetValue<string>();
            return values;
        }
    }
}
