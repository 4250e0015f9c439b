// Stand-in for the rest of Unity that the game calls: Application, PlayerPrefs, Input, Debug, Random, Resources, value types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string path;
        public static string persistentDataPath
        {
            get
            {
                // Settable here and made under the program's folder; Unity's is read-only and
                // chosen per platform.
                Directory.CreateDirectory(path ??= Path.Combine(AppContext.BaseDirectory, "PlayerData"));
                return path;
            }
            set => path = value;
        }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Prints the URL instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    /// <summary>Device-local settings: a JSON file in persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static JObject data;

        static JObject Data
        {
            get
            {
                var file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (loadedFrom != file)
                {
                    data = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
                    loadedFrom = file;
                }
                return data;
            }
        }

        static void Set(string key, JToken value)
        {
            Data[key] = value;
            // Writes the file on every change; Unity keeps changes in memory until Save or a
            // normal quit.
            Save();
        }

        public static void Save() => File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"), Data.ToString());
        public static bool HasKey(string key) => Data[key] != null;

        public static void DeleteKey(string key)
        {
            Data.Remove(key);
            Save();
        }

        public static string GetString(string key, string defaultValue = "") => (string)Data[key] ?? defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => (int?)Data[key] ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        /// <summary>
        /// Reads keys added by PressKey, not a device; Unity's is true only during the frame a key
        /// goes down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        /// <summary>The device's key, down during the next frame.</summary>
        public static void PressKey(KeyCode key) => pressed.Add(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Random
    {
        public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Views are JSON files under the output's Resources/ folder.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            // Only .json files are found here; Unity's Load also takes text assets with other
            // extensions.
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            var text = File.ReadAllText(file);
            if (typeof(T) == typeof(TextAsset)) return (T)(Object)new TextAsset { name = path, text = text };
            var json = JObject.Parse(text);
            // Any type other than TextAsset is built as a GameObject, so asking for another type
            // throws on the cast; Unity returns null when the asset is not a T.
            return (T)(Object)new GameObject((string)json["name"], false) { view = json };
        }
    }

    static class Views
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Build(JObject view)
        {
            var binds = new List<(Component, JObject)>();
            var root = Create(view, null, binds);
            foreach (var (c, fields) in binds)
                foreach (var p in fields.Properties()) Bind(root, c, p);
            root.SetActive((bool?)view["active"] ?? true);
            return root;
        }

        static GameObject Create(JObject j, Transform parent, List<(Component, JObject)> binds)
        {
            var go = new GameObject((string)j["name"] ?? "GameObject") { active = parent != null && ((bool?)j["active"] ?? true) };
            if (parent != null) go.transform.parent = parent;
            foreach (var p in (j["components"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                binds.Add((go.AddComponent(TypeOf(p.Name)), (JObject)p.Value));
            foreach (JObject child in j["children"] ?? new JArray()) Create(child, go.transform, binds);
            return go;
        }

        static Type TypeOf(string name)
        {
            if (!types.TryGetValue(name, out var t))
            {
                t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
                    .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x))
                    ?? throw new InvalidOperationException("No component type " + name);
                types[name] = t;
            }
            return t;
        }

        static Type[] Types(System.Reflection.Assembly a)
        {
            try
            {
                return a.GetTypes();
            }
            catch (Exception)
            {
                return Type.EmptyTypes;
            }
        }

        static void Bind(GameObject root, Component c, JProperty p)
        {
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
            System.Reflection.FieldInfo f = null;
            for (var t = c.GetType(); f == null && t != null; t = t.BaseType) f = t.GetField(p.Name, flags);
            if (f == null) throw new InvalidOperationException(c.GetType().Name + " has no field " + p.Name);
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, Path(root, (string)p.Value)?.gameObject);
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, Path(root, (string)p.Value)?.gameObject.GetComponent(f.FieldType));
            else f.SetValue(c, p.Value.ToObject(f.FieldType));
        }

        static Transform Path(GameObject root, string path) => path == "" ? root.transform : root.transform.Find(path);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 zero => new Vector3(0, 0, 0);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }
}
