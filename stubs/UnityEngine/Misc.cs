// Stand-in for the rest of UnityEngine that the game touches: Time, Input (touches set by the caller),
// PlayerPrefs (one JSON file in persistentDataPath), Debug (stdout), Application, yield instructions,
// attributes, and components that only keep state or do nothing here (Animation, ParticleSystem, AudioSource, Renderer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.DeltaTime; } }
        public static float fixedDeltaTime { get { return Engine.DeltaTime; } }
        public static float time { get { return (float)Engine.time; } }
        public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
    }

    public enum KeyCode
    {
        S,
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];

        public static int touchCount { get { return current.Length; } }

        /// <summary>A fresh array each call, as in Unity.</summary>
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }

        /// <summary>No mouse here: always zero.</summary>
        public static Vector3 mousePosition { get; }
        /// <summary>Set by the caller (host or test).</summary>
        public static bool mouseButton;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseButton;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        /// <summary>The touches the following frames see, until set again.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            current = touches;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>Also recorded in Engine.Errors.</summary>
        public static void LogError(object message)
        {
            Engine.Errors.Add(message.ToString());
            Console.WriteLine("Error: " + message);
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>The last URL OpenURL was given, for the caller to read.</summary>
        public static string OpenedURL;

        public static string dataPath { get { return AppContext.BaseDirectory; } }

        public static void OpenURL(string url)
        {
            OpenedURL = url;
            Console.WriteLine("OpenURL: " + url);
        }
    }

    /// <summary>In memory, loaded from and saved to PlayerPrefs.json in Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) Load();
                return values;
            }
        }

        internal static void Reload()
        {
            values = null;
        }

        static void Load()
        {
            values = new Dictionary<string, object>();
            if (!System.IO.File.Exists(File)) return;
            using (JsonDocument doc = JsonDocument.Parse(System.IO.File.ReadAllText(File)))
            {
                foreach (JsonProperty p in doc.RootElement.GetProperty("int").EnumerateObject()) values[p.Name] = p.Value.GetInt32();
                foreach (JsonProperty p in doc.RootElement.GetProperty("float").EnumerateObject()) values[p.Name] = p.Value.GetSingle();
                foreach (JsonProperty p in doc.RootElement.GetProperty("string").EnumerateObject()) values[p.Name] = p.Value.GetString();
            }
        }

        public static void Save()
        {
            Dictionary<string, Dictionary<string, object>> file = new Dictionary<string, Dictionary<string, object>>
            {
                ["int"] = new Dictionary<string, object>(),
                ["float"] = new Dictionary<string, object>(),
                ["string"] = new Dictionary<string, object>(),
            };
            foreach (KeyValuePair<string, object> kv in Values)
            {
                file[kv.Value is int ? "int" : kv.Value is float ? "float" : "string"][kv.Key] = kv.Value;
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(file, new JsonSerializerOptions { WriteIndented = true }));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>Legacy animation: no clips are evaluated here.</summary>
    public class Animation : Component
    {
        public bool Play(string animation)
        {
            return true;
        }

        public void PlayQueued(string animation)
        {
        }
    }

    /// <summary>Nothing is emitted.</summary>
    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Play(bool withChildren) { }
        public void Stop(bool withChildren) { }
    }

    /// <summary>Keeps its settings; no sound is made.</summary>
    public class AudioSource : Component
    {
        public bool mute;
        public bool loop;
        public AudioClip clip;

        public void Play() { }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public class Renderer : Component
    {
        [NonSerialized] Material instance;

        /// <summary>This renderer's own material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (instance == null) instance = new Material { name = "Default (Instance)" };
                return instance;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
