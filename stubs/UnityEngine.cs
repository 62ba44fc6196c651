// A plain stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only the members that the
// game's scripts, the example and the tests call. It calls the scripts' life cycle as the engine
// does, keeps PlayerPrefs in a file and loads Resources from the folder beside the program.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        bool destroyed;

        /// <summary>
        /// As in Unity, a destroyed object tests false, but == and != are not overloaded here, so a
        /// destroyed object still compares unequal to null.
        /// </summary>
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>
        /// Searches only components, inactive ones included; Unity's FindObjectOfType skips
        /// inactive objects by default.
        /// </summary>
        public static Object FindObjectOfType(Type type) => GameObject.live.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>
        /// Destroys and calls OnDestroy at once, where Unity waits until the end of the frame.
        /// </summary>
        public static void Destroy(Object target)
        {
            if (!target) return;
            target.destroyed = true;
            if (target is GameObject gameObject)
                gameObject.components.ForEach(Destroy);
            if (target is Component component)
            {
                GameObject.live.Remove(component);
                component.Call("OnDestroy");
            }
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<Component> live = new List<Component>();
        internal readonly List<Component> components = new List<Component>();

        public string name;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) { this.name = name; }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            live.Add(component);
            if (activeSelf) Wake(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Deactivating calls no OnDisable here, unlike Unity; only activation runs the life cycle.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) Wake(components.ToArray());
        }

        // Awake once, OnEnable at each activation, then Start once.
        static void Wake(params Component[] woken)
        {
            foreach (var component in woken)
            {
                if (!component.awoken) { component.awoken = true; component.Call("Awake"); }
                component.Call("OnEnable");
            }
            foreach (var component in woken)
                if (!component.started) { component.started = true; component.Call("Start"); }
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Call(string method) => GetType()
            .GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
            ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class MonoBehaviour : Component { }

    public class RectTransform : Component
    {
        public Vector2 offsetMin, offsetMax;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
    }

    public static class Random
    {
        public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class SerializeField : Attribute { }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        static readonly byte[] pngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // Width and height stand in the PNG header (IHDR), big-endian, at bytes 16 and 20.
        public bool LoadImage(byte[] data)
        {
            if (data.Length < 24 || !data.AsSpan(0, 8).SequenceEqual(pngSignature)) return false;
            width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
            height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
            return true;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            if (Path.GetExtension(file) != ".png") return new TextAsset(File.ReadAllText(file)) as T;
            var texture = new Texture2D(2, 2);
            texture.LoadImage(File.ReadAllBytes(file));
            return texture as T;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public enum SystemLanguage { English, Russian, Unknown }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? "persistent";
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Only English and Russian are known here; any other UI language gives Unknown, where
        /// Unity has a value for many more languages.
        /// </summary>
        public static SystemLanguage systemLanguage => Enum.TryParse(
            new CultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName,
            out SystemLanguage language) ? language : SystemLanguage.Unknown;

        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }

    // Kept in persistentDataPath/prefs.txt, one key=value a line, read at every get and written at every set.
    public static class PlayerPrefs
    {
        static string PrefsFile => Path.Combine(Application.persistentDataPath, "prefs.txt");

        static Dictionary<string, string> Read()
        {
            var prefs = new Dictionary<string, string>();
            if (File.Exists(PrefsFile))
                foreach (var line in File.ReadAllLines(PrefsFile))
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0) prefs[line[..equals]] = line[(equals + 1)..];
                }
            return prefs;
        }

        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static string GetString(string key, string defaultValue = "") => Read().TryGetValue(key, out var value) ? value : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => int.TryParse(GetString(key, null), out var value) ? value : defaultValue;

        public static void SetString(string key, string value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(PrefsFile, prefs.Select(pref => pref.Key + "=" + pref.Value));
        }

        public static void SetInt(string key, int value) => SetString(key, value.ToString());
    }
}

namespace UnityEngine.UI
{
    public class RawImage : Component
    {
        public Texture texture;
    }

    public class Text : Component
    {
        public string text;
    }
}
