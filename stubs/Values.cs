// Stand-in for Unity's value types and small services: Vector3, Quaternion, Mathf, Random, Time,
// Debug, Application, Input and PlayerPrefs (kept in a file, as a phone keeps it).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    /// <summary>A rotation held as its Euler angles in degrees.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        /// <summary>Like Lerp, the short way round the circle.</summary>
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = ((b - a) % 360 + 540) % 360 - 180;
            return a + delta * Math.Clamp(t, 0f, 1f);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
        public static float Range(float min, float max) => (float)(min + (max - min) * random.NextDouble());
    }

    public static class Time
    {
        internal static int steps;
        public static float fixedDeltaTime => 0.02f;
        /// <summary>
        /// In Unity, deltaTime is the length of the last frame. Here every frame lasts one fixed
        /// step of 0.02 seconds, and time is the host's step count times that.
        /// </summary>
        public static float deltaTime => fixedDeltaTime;
        public static float time => steps * fixedDeltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static void Quit() => Host.Quit = true;
        public static void OpenURL(string url) => Console.WriteLine("Opening " + url);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>True in the one step after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) => Host.down.Contains(key);
    }

    /// <summary>Int keys kept in a text file, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Skiiii", "PlayerPrefs.txt");
        static Dictionary<string, int> keys;

        /// <summary>The file the keys are kept in; set by the host or a test before the game starts.</summary>
        public static string FilePath
        {
            get => path;
            set { path = value; keys = null; }
        }

        static Dictionary<string, int> Keys => keys ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Keys.ContainsKey(key);
        public static int GetInt(string key) => Keys.TryGetValue(key, out var value) ? value : 0;

        /// <summary>
        /// Each SetInt and DeleteAll rewrites the whole file at once. Unity keeps such changes in
        /// memory until PlayerPrefs.Save or quit, but here a later Session.Start always reads back
        /// what a test set.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Keys[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Keys.Clear();
            Save();
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, Keys.Select(p => p.Key + "=" + p.Value));
        }
    }
}
