// A plain stand-in for the Unity engine, not the engine: values, time, input, settings and the other statics the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// Unity's version also prints z; here only x and y are shown, with up to two decimals.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##})");
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    // A simulated clock: one frame is Engine.frameTime; timeScale 0 stops scaled time, not frames.
    public static class Time
    {
        static double scaled, unscaled;
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time => (float)scaled;
        public static float unscaledTime => (float)unscaled;
        public static float realtimeSinceStartup => (float)unscaled;

        internal static void Advance()
        {
            deltaTime = Engine.frameTime * timeScale;
            scaled += deltaTime;
            unscaled += Engine.frameTime;
        }
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // Set by the host: keys held, keys and the mouse button pressed this frame.
    public static class Input
    {
        public static readonly HashSet<string> held = new HashSet<string>();
        public static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static bool mousePressed;
        public static Vector3 mousePosition;

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mousePressed;
        /// <summary>
        /// Unity throws for an index with no touch; here any index gives a touch built from the
        /// mouse.
        /// </summary>
        public static Touch GetTouch(int index) =>
            new Touch { position = mousePosition, phase = mousePressed ? TouchPhase.Ended : TouchPhase.Stationary };

        internal static void EndFrame()
        {
            pressed.Clear();
            mousePressed = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes here; Unity reports the real screen or window.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        public static int Range(int min, int max) => source.Next(min, max);
        public static float value => (float)source.NextDouble();
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    // Kept in a plain file, named by PLAYERPREFS_FILE (default playerprefs.txt), so that values last between runs.
    public static class PlayerPrefs
    {
        static readonly string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
        static readonly Dictionary<string, string> values = File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Set(string key, string value)
        {
            values[key] = value;
            Save();
        }

        static void Save() => File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
    }
}
