// Stand-in for the Unity engine's services (UnityEngine): time, log, input, application, saved prefs,
// audio, colliders and the camera's image-effect types. Log lines go to standard output; audio, URLs
// and blits are printed, not played, opened or drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
    }

    /// <summary>Saved values, written by Save to a file in the working folder and read back on the next start.</summary>
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                return values ??= System.IO.File.Exists(File)
                    ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void Save() { System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "=" + p.Value)); }
        public static void DeleteAll() { Values.Clear(); System.IO.File.Delete(File); }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Debug.Log("AudioSource " + name + ": play"); }
        public void Stop()
        {
            if (isPlaying) Debug.Log("AudioSource " + name + ": stop");
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        static bool paused;
        public static bool pause
        {
            get { return paused; }
            set { paused = value; Debug.Log(value ? "AudioListener: all audio paused" : "AudioListener: audio resumed"); }
        }
    }

    /// <summary>A box of the given size round the object's position.</summary>
    public class Collider : Behaviour
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position;
            return Math.Abs(d.x) * 2 < size.x + other.size.x && Math.Abs(d.y) * 2 < size.y + other.size.y
                && Math.Abs(d.z) * 2 < size.z + other.size.z;
        }
    }

    public class Camera : Behaviour { }

    public class Texture : Object { }

    public class RenderTexture : Texture { }

    public class Shader : Object
    {
        public bool isSupported { get; set; } = true;
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal bool blitted;
        public Shader shader { get; }
        public Material(Shader shader) { this.shader = shader; }
        public void SetFloat(string property, float value) { values[property] = value; }
        public float GetFloat(string property) { return values.TryGetValue(property, out object v) ? (float)v : 0f; }
        public void SetTexture(string property, Texture value) { values[property] = value; }
        public Texture GetTexture(string property) { return values.TryGetValue(property, out object v) ? (Texture)v : null; }
        public override string ToString() { return string.Join(", ", values.Select(p => p.Key + "=" + (p.Value is Object o ? o.name : p.Value))); }
    }

    public static class Graphics
    {
        /// <summary>There is no renderer: it draws nothing, and prints the first blit through each material.</summary>
        public static void Blit(RenderTexture source, RenderTexture destination, Material material)
        {
            if (material.blitted) return;
            material.blitted = true;
            Debug.Log("Graphics.Blit through " + material.shader.name + ": " + material);
        }
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects { get; set; } = true;
    }

    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public class ExecuteInEditMode : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}
