// Stand-in for Unity's runtime services: Debug (printed to standard output), Time, Input (the state
// of the frame that the host sets), Screen (1080 by 1920), Application, PlayerPrefs (in memory for
// the run), Resources (text from Assets/Resources, prefabs that the host registered) and JsonUtility
// (handed on to System.Text.Json with fields included).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { EngineHost.Print(message?.ToString()); }
        public static void LogError(object message) { EngineHost.Print("Error: " + message); }
    }

    public static class Time
    {
        public static float deltaTime { get { return EngineHost.FrameTime; } }
        public static float time { get { return (float)EngineHost.now; } }
    }

    public enum KeyCode { B, F, W, LeftControl }

    public static class Input
    {
        internal static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        internal static void EndFrame()
        {
            System.Array.Clear(down);
            System.Array.Clear(up);
            keysDown.Clear();
            keysUp.Clear();
        }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public enum RuntimePlatform { LinuxEditor, Android, IPhonePlayer }

    public static class Application
    {
        public static string dataPath { get { return EngineHost.dataPath; } }
        /// <summary>
        /// A fixed folder under the system temp path, shared by every run, where Unity gives a
        /// folder of the application's own.
        /// </summary>
        public static string persistentDataPath { get { return Path.Combine(Path.GetTempPath(), "persistentDataPath"); } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxEditor; } }
        public static void OpenURL(string url) { EngineHost.Print("OpenURL: " + url); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out var value) ? value : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static bool HasKey(string key) { return ints.ContainsKey(key); }
        public static void DeleteAll() { ints.Clear(); }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static Object Load(string path)
        {
            if (EngineHost.prefabs.TryGetValue(path, out var prefab)) return prefab;
            var dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault(f => !f.EndsWith(".meta")) : null;
            // Any matching file comes back as a TextAsset, whatever its kind. So Load<Sprite> or
            // Load<AudioClip> on such a file gives null through the as cast, where Unity returns
            // the imported asset.
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also reads and writes public properties and skips private fields.
        /// Unity's JsonUtility handles only serialisable fields (public or marked SerializeField)
        /// and no properties.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        static readonly JsonSerializerOptions pretty = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint) { return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : options); }
    }
}
