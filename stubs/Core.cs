// Stand-in for the Unity engine (Unity 4 API), not the engine: values, time, input, the platform,
// PlayerPrefs in a plain file and Resources read from disk. Only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public record struct Vector2(float x, float y) {
        public static Vector2 zero => new Vector2(0f, 0f);
        public static Vector2 up => new Vector2(0f, 1f);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public record struct Vector3(float x, float y, float z) {
        public Vector3(float x, float y) : this(x, y, 0f) { }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public record struct Color(float r, float g, float b, float a = 1f) {
        public static Color black => new Color(0f, 0f, 0f);
        public static Color red => new Color(1f, 0f, 0f);
    }

    public record struct Rect(float x, float y, float width, float height);

    public static class Mathf {
        public static float Abs(float f) => Math.Abs(f);
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random {
        static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);

        /// <summary>
        /// NextDouble stays below 1, so max is never returned here, unlike Unity's float Range,
        /// where max is included.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>
    /// Scaled game time: each frame adds 1/60 s times timeScale.
    /// </summary>
    public static class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        internal const float fixedDeltaTime = 0.02f;
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    /// <summary>
    /// What a device would do, opening an address or quitting, is printed as one line.
    /// </summary>
    public static class Application {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; }

        public static void OpenURL(string url) { Console.WriteLine("open " + url); }

        public static void Quit() {
            Console.WriteLine("quit");
            Engine.quitRequested = true;
        }
    }

    public static class Screen {
        /// <summary>
        /// The screen is a fixed 1280 by 720 unless the host sets it; Unity reports the real size
        /// and gives scripts no setter.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1;
    }

    public enum KeyCode { Escape, Q, W, O, P }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>
    /// Keys and touches are held from the host's SetKeys and SetTouches on; down and Began last
    /// their first frame.
    /// </summary>
    public static class Input {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        static bool fireDown;
        public static Touch[] touches { get; private set; } = new Touch[0];

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Any button name other than "Fire1" reads as not pressed here, where Unity throws an
        /// ArgumentException for a button that is not set up.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && fireDown;

        public static void SetKeys(params KeyCode[] keys) {
            down = new HashSet<KeyCode>(keys.Where(k => !held.Contains(k)));
            held = new HashSet<KeyCode>(keys);
        }

        public static void Fire() { fireDown = true; }

        public static void SetTouches(params Vector2[] positions) {
            touches = positions.Select(p => new Touch { phase = TouchPhase.Began, position = p }).ToArray();
        }

        internal static void EndFrame() {
            down.Clear();
            fireDown = false;
            for (int i = 0; i < touches.Length; i++) touches[i].phase = TouchPhase.Stationary;
        }
    }

    /// <summary>
    /// Kept in a plain file of key=value lines, written at each change.
    /// </summary>
    public static class PlayerPrefs {
        static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values;

        public static string file {
            get => path;
            set { path = value; Reload(); }
        }

        /// <summary>The next read takes the values from the file again.</summary>
        internal static void Reload() { values = null; }

        static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) {
            Values[key] = value;
            // The whole file is rewritten on every change, whereas Unity writes its preferences on
            // Save or when the application quits.
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>
    /// Reads the Resources folder beside the program: a Sprite or Texture is named after its file.
    /// </summary>
    public static class Resources {
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>
        /// A missing folder throws DirectoryNotFoundException here, where Unity's LoadAll returns
        /// an empty array.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object =>
            Directory.GetFiles(Path.Combine(root, path)).OrderBy(f => f).Select(f => Make<T>(f)).ToArray();

        public static T Load<T>(string path) where T : Object {
            string file = Directory.GetFiles(root, path + ".*").FirstOrDefault();
            return file == null ? null : Make<T>(file);
        }

        static T Make<T>(string file) where T : Object {
            Object asset = typeof(T) == typeof(Sprite) ? new Sprite() : new Texture2D();
            asset.name = Path.GetFileNameWithoutExtension(file);
            return (T)asset;
        }
    }
}
