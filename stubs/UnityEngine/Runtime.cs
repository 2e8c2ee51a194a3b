// A plain stand-in for the Unity engine: simulated time, input set by the host, the log, PlayerPrefs in a file, the
// application, screen and cursor, SceneManager and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Simulated time: each frame advances Time.time by deltaTime; the clock is never read.</summary>
    public static class Time
    {
        internal static float frameDelta = 0.02f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float deltaTime => Engine.inFixedStep ? fixedDeltaTime : frameDelta;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup => time;

        internal static void Reset()
        {
            time = 0f;
            frameCount = 0;
            frameDelta = 0.02f;
            fixedDeltaTime = 0.02f;
        }
    }

    public enum KeyCode { None, Escape, F2, F9, F10, F11, F12, P, Y }

    /// <summary>Keys and buttons by name, held for a number of frames, and axes by name: the host sets them.</summary>
    public static class Input
    {
        static readonly Dictionary<string, int> firstFrame = new Dictionary<string, int>();
        static readonly Dictionary<string, int> lastFrame = new Dictionary<string, int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Holds a key (by its KeyCode name) or a button from the next frame on, for the given number of frames.</summary>
        public static void Hold(string name, int frames)
        {
            firstFrame[name] = Time.frameCount + 1;
            lastFrame[name] = Time.frameCount + Math.Max(1, frames);
        }

        public static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void Reset()
        {
            firstFrame.Clear();
            lastFrame.Clear();
            axes.Clear();
        }

        public static bool GetButton(string name) =>
            firstFrame.TryGetValue(name, out int first) && Time.frameCount >= first && Time.frameCount <= lastFrame[name];

        public static bool GetButtonDown(string name) => firstFrame.TryGetValue(name, out int first) && Time.frameCount == first;

        public static bool GetButtonUp(string name) => lastFrame.TryGetValue(name, out int last) && Time.frameCount == last + 1;

        public static bool GetKey(KeyCode key) => GetButton(key.ToString());
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());

        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
        public static float GetAxisRaw(string name) => GetAxis(name);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(Convert.ToString(message));
        public static void LogWarning(object message) => Engine.Log("Warning: " + message);
        public static void LogError(object message) => Engine.Log("Error: " + message);
        public static void LogException(Exception e) => Engine.Log("Exception: " + e);
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string dataPath => Engine.DataFolder;

        /// <summary>There is no browser here: the address is printed.</summary>
        public static void OpenURL(string url) => Engine.Log("OpenURL: " + url);
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    /// <summary>Values by key, kept in PlayerPrefs.json in Engine.DataFolder and written, as Unity writes them, by Save and
    /// when the player quits or the engine resets; a process killed before that loses the changes.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;

        static string FilePath => Path.Combine(Engine.DataFolder, "PlayerPrefs.json");

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        internal static void Reload() { if (values != null) Save(); values = null; }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static void Save()
        {
            Directory.CreateDirectory(Engine.DataFolder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void SetInt(string key, int value) => Set(key, new Dictionary<string, int> { { "int", value } });
        public static void SetFloat(string key, float value) => Set(key, new Dictionary<string, float> { { "float", value } });
        public static void SetString(string key, string value) => Set(key, new Dictionary<string, string> { { "string", value } });

        static bool TryGet(string key, string type, out JsonElement value)
        {
            value = default(JsonElement);
            return Values.TryGetValue(key, out JsonElement stored) && stored.TryGetProperty(type, out value);
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => TryGet(key, "int", out JsonElement v) ? v.GetInt32() : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => TryGet(key, "float", out JsonElement v) ? v.GetSingle() : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => TryGet(key, "string", out JsonElement v) ? v.GetString() : defaultValue;
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    /// <summary>Resources.Load returns the prefab the host registered under that path, else null.</summary>
    public static class Resources
    {
        public static Object Load(string path) => Engine.LoadResource(path);

        public static ResourceRequest LoadAsync(string path, Type systemTypeInstance) =>
            new ResourceRequest { asset = Engine.LoadResource(path), isDone = true };
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>LoadScene destroys every object not kept by DontDestroyOnLoad and builds the scene the host registered
    /// under that name, at the end of the frame as in Unity.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
