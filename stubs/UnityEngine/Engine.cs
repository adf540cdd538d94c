// Stand-in of Unity's engine services: Time, Input, Screen, Application, Debug, PlayerPrefs, Resources and assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { None, Escape, Space, Return, Mouse0 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
        /// <summary>The host presses a key for one frame, so it is down and up in that frame.</summary>
        public static bool GetKeyUp(KeyCode key) { return pressed.Contains(key); }
        public static bool anyKeyDown { get { return pressed.Count > 0; } }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    /// <summary>The host sets the size.</summary>
    public static class Screen
    {
        public static int width = 1080, height = 1920;
        public static int sleepTimeout;
    }

    public enum RuntimePlatform { WindowsEditor, LinuxPlayer, Android, IPhonePlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Japanese, Korean, Unknown }
    public enum LogType { Error, Log }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isConsolePlatform { get { return false; } }
        /// <summary>
        /// These values are fixed here whatever machine runs the host, so platform checks always
        /// take the desktop, non-editor path, unlike Unity, which reports the running platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string version = "1.0";
        public static string identifier = "com.example.game";
        public static string productName = "Ball and Circle";
        /// <summary>The host sets it, as the phone's network would.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate;
        /// <summary>Set by Quit; the host's loop ends on it.</summary>
        public static bool isQuitting { get; internal set; }
        public static void Quit() { isQuitting = true; }

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Log(string message, LogType type)
        {
            Console.WriteLine(message);
            // The stack trace passed to listeners is always empty here, where Unity supplies one.
            if (logMessageReceived != null) logMessageReceived(message, "", type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(Convert.ToString(message), LogType.Log); }
        public static void LogError(object message) { Application.Log(Convert.ToString(message), LogType.Error); }
    }

    /// <summary>Kept in a file under Application.persistentDataPath, read again when that path changes.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Every set writes the whole file at once, so values survive without Save, while Unity
            // writes them only on Save or on quitting.
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }
        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            // Ints are stored as text, so a key written with SetString("5") reads back as 5 here,
            // whereas Unity keeps int and string keys apart and gives the default.
            return int.TryParse(GetString(key), out v) ? v : defaultValue;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }
    public class AudioClip : Object { }
    public class Font : Object { }
    public class Sprite : Object { }

    public enum TextureFormat { ARGB32 }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }

        /// <summary>Takes the size from a PNG's header; false on other bytes.</summary>
        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            // Only the PNG header is read and no pixels are kept, so JPEG data, which Unity also
            // loads, returns false here.
            if (data.Length < 24 || !data.Take(8).SequenceEqual(signature)) return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    /// <summary>Prefabs that the host registers by path; text, clips and fonts from files under the output's Resources folder.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        /// <summary>
        /// Sprite and Texture2D have no entry, so loading them from files always gives null here,
        /// unlike Unity.
        /// </summary>
        static readonly Dictionary<Type, string[]> extensions = new Dictionary<Type, string[]>
        {
            { typeof(TextAsset), new[] { ".txt", ".json", ".csv", ".bytes" } },
            { typeof(AudioClip), new[] { ".wav", ".ogg", ".mp3" } },
            { typeof(Font), new[] { ".ttf", ".otf" } },
        };

        public static Object Load(string path) { return Load<Object>(path); }

        public static T Load<T>(string path) where T : Object
        {
            GameObject prefab;
            if (prefabs.TryGetValue(path, out prefab) && prefab is T) return prefab as T;
            foreach (var pair in extensions)
            {
                if (!typeof(T).IsAssignableFrom(pair.Key)) continue;
                foreach (var ext in pair.Value)
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (!File.Exists(file)) continue;
                    var asset = (Object)Activator.CreateInstance(pair.Key);
                    asset.name = Path.GetFileName(path);
                    if (asset is TextAsset text) text.text = File.ReadAllText(file);
                    return (T)asset;
                }
            }
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}
