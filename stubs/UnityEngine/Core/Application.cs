// Engine stand-in: the application, saved preferences, resources, log, screen and input that the game reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }

    public enum SystemLanguage { English, Portuguese, Spanish, Unknown }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; }
        /// <summary>
        /// Always Android here, and isEditor is always false; Unity reports the platform and editor
        /// it actually runs in.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Any UI language other than Portuguese, Spanish or English gives Unknown here;
                // Unity names many more languages.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "pt": return SystemLanguage.Portuguese;
                    case "es": return SystemLanguage.Spanish;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static void Quit()
        {
            Player.Quit();
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        internal static void Open(string folder)
        {
            Directory.CreateDirectory(folder);
            file = Path.Combine(folder, "playerprefs.json");
            values = new Dictionary<string, object>();
            if (!File.Exists(file))
                return;
            foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
                values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString()
                    : p.Value.TryGetInt32(out int i) && !p.Value.GetRawText().Contains('.') ? (object)i : p.Value.GetSingle();
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            // Each set rewrites the whole file at once; Unity writes preferences to disk only on
            // Save or when quitting.
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static void SetFloat(string key, float value) { Set(key, value); }

        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }

        public static float GetFloat(string key)
        {
            return values.TryGetValue(key, out object v) && (v is float || v is int) ? Convert.ToSingle(v) : 0;
        }

        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
    }

    public static class Resources
    {
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue(path, out Object o) && type.IsInstanceOfType(o))
                return o;
            if (type == typeof(TextAsset))
            {
                string dir = Path.GetDirectoryName(Path.Combine(Folder, path));
                string found = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                o = found == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(found) };
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string file = Path.Combine(Folder, path + ".json");
                if (!File.Exists(file))
                    return null;
                JsonElement json = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
                o = ScriptableObject.CreateInstance(type);
                o.name = Path.GetFileName(path);
                loaded[path] = o;
                Fill(o, json);
            }
            if (o != null)
                loaded[path] = o;
            return o;
        }

        static void Fill(object target, JsonElement json)
        {
            foreach (FieldInfo f in Cloner.SerializedFields(target.GetType()))
                if (json.TryGetProperty(f.Name, out JsonElement value))
                    f.SetValue(target, Read(f.FieldType, value));
        }

        static object Read(Type type, JsonElement json)
        {
            if (type == typeof(Sprite))
                return Sprite.Placeholder(json.GetString());
            if (typeof(Object).IsAssignableFrom(type))
                return Load(json.GetString(), type);
            if (type.IsArray)
            {
                Type e = type.GetElementType();
                JsonElement[] items = json.EnumerateArray().ToArray();
                Array a = Array.CreateInstance(e, items.Length);
                for (int i = 0; i < items.Length; i++)
                    a.SetValue(Read(e, items[i]), i);
                return a;
            }
            if (type == typeof(string) || type.IsPrimitive || type.IsEnum)
                return JsonSerializer.Deserialize(json.GetRawText(), type);
            object o = Activator.CreateInstance(type);
            Fill(o, json);
            return o;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, writable sizes; Unity's Screen.width and height are read-only and follow the
        /// actual screen.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout = -2;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static List<Touch> touches = new List<Touch>();

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class GUI
    {
        public static List<string> labels = new List<string>();

        public static void Label(Rect position, string text)
        {
            // Only records the text and draws nothing, unlike Unity's GUI.Label.
            labels.Add(text);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        /// <summary>
        /// Every Scene value reports whichever scene is active when it is read, not the scene it
        /// was obtained for.
        /// </summary>
        public string name { get { return Player.activeScene; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(); }

        public static void LoadScene(string sceneName)
        {
            Player.LoadScene(sceneName, 0);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Player.LoadScene(sceneName, 1);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        /// <summary>
        /// Starts false here, while Unity's allowSceneActivation starts true.
        /// </summary>
        public bool allowSceneActivation;
    }
}
