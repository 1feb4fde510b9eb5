// Stand-in for the Unity engine's assets and stores (UnityEngine.PlayerPrefs, Resources, TextAsset, Sprite, AudioClip, AnimationCurve, Camera).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>Key-value store; in memory, or saved to Engine.PrefsFile (one "type TAB key TAB value" line per key, escaped).</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, (char type, string value)> data = new Dictionary<string, (char, string)>();
        internal static string file;

        internal static void Open(string path)
        {
            file = path;
            if (path == null) return;
            data.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Split('\t');
                if (f.Length == 3 && f[0].Length == 1) data[Unescape(f[1])] = (f[0][0], Unescape(f[2]));
            }
        }

        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, data.Select(kv => kv.Value.type + "\t" + Escape(kv.Key) + "\t" + Escape(kv.Value.value)));
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s) => System.Text.RegularExpressions.Regex.Unescape(s);
        static string Get(string key, char type) => data.TryGetValue(key, out var v) && v.type == type ? v.value : null;

        static void Set(string key, char type, string value)
        {
            data[key] = (type, value);
            // Each set writes the file at once, whereas Unity keeps changes in memory until Save
            // or quit.
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static bool HasKey(string key) => data.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            data.Remove(key);
            Save();
        }
    }

    /// <summary>Registered assets (Engine.RegisterResource), text files under &lt;app&gt;/Resources, or blank placeholders.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<(Type, string), Object> cache = new Dictionary<(Type, string), Object>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        static Object Load(string path, Type type)
        {
            Object reg = Engine.Resource(path);
            if (reg != null) return type.IsInstanceOfType(reg) ? reg : null;
            if (cache.TryGetValue((type, path), out Object o)) return o;
            if (type == typeof(TextAsset))
            {
                string f = new[] { ".txt", ".xml", ".json", ".bytes" }.Select(e => Path.Combine(AppContext.BaseDirectory, "Resources", path + e)).FirstOrDefault(File.Exists);
                if (f != null) o = new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(path) };
            }
            else if (type == typeof(Sprite) || type == typeof(AudioClip))
            {
                // Unity returns null for a missing asset; here any path gives a blank Sprite or
                // AudioClip named after the path.
                o = (Object)Activator.CreateInstance(type);
                o.name = path;
            }
            if (o != null) cache[(type, path)] = o;
            return o;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text => new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd();
    }

    /// <summary>A blank placeholder for missing art.</summary>
    public class Sprite : Object { }

    /// <summary>A silent placeholder for missing sound.</summary>
    public class AudioClip : Object { }

    /// <summary>Deviation: no keys; every curve is the identity (Evaluate(t) is t).</summary>
    [Serializable]
    public class AnimationCurve
    {
        public float Evaluate(float t) => t;
    }

    /// <summary>No rendering: screen and world points map one to one (x, y; z passes through).</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                // Unity returns the first enabled camera tagged MainCamera; this takes the first
                // enabled Camera in the scene, whatever its tag.
                foreach (GameObject go in Engine.SceneObjects(false))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
    }
}
