/*
 * Stand-in for the rest of the game engine that the scripts call: camera, animator, audio,
 * renderers, application settings, PlayerPrefs (kept in a file under persistentDataPath),
 * logging, JsonUtility and Resources. No rendering and no sound: each keeps the values it is
 * given, which is what the scripts rely on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float aspect = 9f / 16f;

        /// <summary>The active camera tagged "MainCamera".</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>Orthographic: (0, 0) is the view's bottom-left, (1, 1) its top-right, z the distance ahead.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 local = new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    /// <summary>No animation runs; it remembers the last trigger set.</summary>
    public class Animator : Component
    {
        public string lastTrigger;

        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Component
    {
        public Material[] materials = new Material[0];
    }

    public static class Application
    {
        static string _persistentDataPath = Path.Combine(Path.GetTempPath(), "persistent");

        public static int targetFrameRate = -1;

        /// <summary>The host sets it; the folder is made on first use.</summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(_persistentDataPath).FullName;
            set => _persistentDataPath = value;
        }

        /// <summary>There is no browser: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class QualitySettings
    {
        public static int maxQueuedFrames = 2;
        public static int vSyncCount = 1;
    }

    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, int> Load() => File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Load().TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Load();
            prefs[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }
    }

    public static class Debug
    {
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, _options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), _options);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public static class Resources
    {
        /// <summary>The asset that the host registered under that path, or null.</summary>
        public static T Load<T>(string path) where T : Object => Host._resources.TryGetValue(path, out Object asset) ? asset as T : null;
    }
}
