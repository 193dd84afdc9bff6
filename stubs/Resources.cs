// Stand-in for the Unity engine's Resources: the project's data assets are JSON files under Host.ResourcesRoot
// (src/Resources copied to the output), read into the asset classes' serialized fields. Enums by name, nested data
// inline, another asset inline or by Resources path, and art or prefabs by name: a prefab the host registered, else a
// blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), Object> s_Placeholders = new Dictionary<(Type, string), Object>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>The asset at path (without extension); for a GameObject or component type with no such file, the prefab registered under its name.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(Host.ResourcesRoot, path + ".json");
            if (File.Exists(file))
                return LoadFile(file, systemTypeInstance);
            GameObject prefab = Host.GetPrefab(Path.GetFileName(path));
            // Unity's Resources.Load gives null when no asset is at the path. This stub instead
            // falls back to a prefab the host registered under the path's last segment. It returns
            // that prefab for a GameObject type, or the prefab's component for a component type.
            if (prefab != null && systemTypeInstance == typeof(GameObject))
                return prefab;
            return prefab != null && typeof(Component).IsAssignableFrom(systemTypeInstance) ? prefab.GetComponent(systemTypeInstance) : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();

        /// <summary>Every *.json asset of the folder, sorted by file name (ordinal).</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(Host.ResourcesRoot, path);
            if (!Directory.Exists(folder))
                return new Object[0];
            return Directory.GetFiles(folder, "*.json")
                .OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                .Select(f => LoadFile(f, systemTypeInstance))
                .Where(a => a != null)
                .ToArray();
        }

        internal static void Reset()
        {
            s_Assets.Clear();
            s_Placeholders.Clear();
        }

        /// <summary>One instance per file: loading it again gives the same asset.</summary>
        static Object LoadFile(string file, Type type)
        {
            string key = Path.GetFullPath(file);
            if (s_Assets.TryGetValue(key, out Object cached))
                return type.IsInstanceOfType(cached) ? cached : null;
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
            {
                // The JSON carries no type, so the asset's class is whatever type the first load
                // of this file asks for, and later loads asking for an unrelated type get null. In
                // Unity, an asset has its own stored type, whichever type the first load asks for.
                Object asset = NewObject(type, Path.GetFileNameWithoutExtension(file));
                s_Assets[key] = asset;
                Fill(asset, document.RootElement, Path.GetFileName(file));
                return asset;
            }
        }

        static Object NewObject(Type type, string name)
        {
            Object obj = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
            obj.name = name;
            return obj;
        }

        /// <summary>Sets the fields named in the JSON object: serialized fields (or their FormerlySerializedAs names), and for art placeholders their public properties too.</summary>
        static void Fill(object target, JsonElement json, string context)
        {
            if (json.ValueKind != JsonValueKind.Object)
            {
                Debug.LogWarning($"[Resources] {context}: expected a JSON object for {target.GetType().Name}");
                return;
            }
            Type type = target.GetType();
            FieldInfo[] fields = Engine.SerializedFields(type);
            foreach (JsonProperty property in json.EnumerateObject())
            {
                FieldInfo field = fields.FirstOrDefault(f => f.Name == property.Name)
                    ?? fields.FirstOrDefault(f => f.GetCustomAttributes<FormerlySerializedAsAttribute>().Any(a => a.oldName == property.Name));
                try
                {
                    if (field != null)
                    {
                        field.SetValue(target, Read(property.Value, field.FieldType, context + "." + property.Name));
                        continue;
                    }
                    PropertyInfo setter = target is Object && !(target is ScriptableObject) || property.Name == "name" ? type.GetProperty(property.Name) : null;
                    if (setter != null && setter.CanWrite)
                        setter.SetValue(target, Read(property.Value, setter.PropertyType, context + "." + property.Name));
                }
                catch (Exception e) when (e is FormatException || e is InvalidOperationException || e is ArgumentException || e is OverflowException || e is KeyNotFoundException)
                {
                    Debug.LogWarning($"[Resources] {context}.{property.Name}: {e.Message}");
                }
            }
        }

        static object Read(JsonElement json, Type type, string context)
        {
            if (json.ValueKind == JsonValueKind.Null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string))
                return json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
            if (type == typeof(bool))
                return json.ValueKind == JsonValueKind.Number ? json.GetDouble() != 0.0 : json.GetBoolean();
            if (type.IsEnum)
                return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt64());
            if (type.IsPrimitive)
                return Convert.ChangeType(json.ValueKind == JsonValueKind.String ? double.Parse(json.GetString(), System.Globalization.CultureInfo.InvariantCulture) : json.GetDouble(), type);
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return ReadList(json, type, context);
            if (type == typeof(Color) && json.ValueKind == JsonValueKind.String)
                return ReadHexColor(json.GetString());
            if (typeof(Object).IsAssignableFrom(type))
                return ReadReference(json, type, context);
            if (type == typeof(AnimationCurve) && json.ValueKind == JsonValueKind.Array)
                return new AnimationCurve((Keyframe[])ReadList(json, typeof(Keyframe[]), context));
            object value = type.IsValueType ? Activator.CreateInstance(type) : Engine.NewPlain(type);
            if (json.ValueKind == JsonValueKind.Array && type.IsValueType)
            {
                // [x, y, z]: the struct's fields in order.
                FieldInfo[] fields = Engine.SerializedFields(type);
                int i = 0;
                foreach (JsonElement item in json.EnumerateArray())
                {
                    if (i < fields.Length)
                        fields[i].SetValue(value, Read(item, fields[i].FieldType, context));
                    i++;
                }
                return value;
            }
            Fill(value, json, context);
            return value;
        }

        static object ReadList(JsonElement json, Type type, string context)
        {
            Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            List<object> items = json.EnumerateArray().Select((item, i) => Read(item, element, context + "[" + i + "]")).ToList();
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++)
                    array.SetValue(items[i], i);
                return array;
            }
            var list = (IList)Activator.CreateInstance(type);
            foreach (object item in items)
                list.Add(item);
            return list;
        }

        static Color ReadHexColor(string text)
        {
            string hex = text.TrimStart('#');
            float Channel(int i) => i * 2 + 2 <= hex.Length ? Convert.ToInt32(hex.Substring(i * 2, 2), 16) / 255f : 1f;
            return new Color(Channel(0), Channel(1), Channel(2), Channel(3));
        }

        /// <summary>
        /// A reference to another Object. A string: a data asset's Resources path, or the name of a prefab (else a blank
        /// placeholder asset object) or of a piece of art (a blank placeholder of that type, one per name). An object:
        /// an inline data asset, or a placeholder whose fields/properties it sets.
        /// </summary>
        static object ReadReference(JsonElement json, Type type, string context)
        {
            if (json.ValueKind == JsonValueKind.Object)
            {
                Object inline = NewObject(type, json.TryGetProperty("name", out JsonElement n) ? n.GetString() : string.Empty);
                Fill(inline, json, context);
                return inline;
            }
            string name = json.GetString();
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                Object asset = Load(name, type);
                if (asset == null)
                    Debug.LogWarning($"[Resources] {context}: no asset {name}");
                return asset;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = Host.GetPrefab(name) ?? (GameObject)Placeholder(typeof(GameObject), name, () => new GameObject(name) { m_IsPrefabRoot = true });
                if (type == typeof(GameObject))
                    return prefab;
                return prefab.GetComponent(type) ?? (Host.GetPrefab(name) == null ? prefab.AddComponent(type) : null);
            }
            return Placeholder(type, name, () => NewObject(type, name));
        }

        static Object Placeholder(Type type, string name, Func<Object> create)
        {
            if (!s_Placeholders.TryGetValue((type, name), out Object placeholder) || placeholder == null)
                s_Placeholders[(type, name)] = placeholder = create();
            return placeholder;
        }
    }
}
