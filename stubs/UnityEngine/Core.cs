// Stand-in for the Unity engine's small services: colours, randomness, maths, logging, time,
// player preferences, the application, and the download of asset bundles (WWW), which reads
// files from a local folder in place of the download server.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color green { get { return new Color(0f, 1f, 0f); } }
        public static Color red { get { return new Color(1f, 0f, 0f); } }
        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f); } }

        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object other) { return other is Color c && this == c; }
        public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        /// <summary>An integer from min up to max, max left out.</summary>
        public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }

        public static float value { get { return (float)generator.NextDouble(); } }
    }

    public static class Mathf
    {
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    }

    /// <summary>The engine's log: printed to standard error, apart from the screen.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    /// <summary>Preferences kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }
    }

    public static class Application
    {
        /// <summary>The level asked for by LoadLevel, for the host to load.</summary>
        public static string requestedLevel;

        public static void LoadLevel(string name) { requestedLevel = name; }

        /// <summary>Opens nothing: the address is printed.</summary>
        public static void OpenURL(string url) { Console.WriteLine("(open: " + url + ")"); }
    }

    /// <summary>
    /// Stand-in for the download server: the address's path is read under a local folder, named
    /// by the environment variable DOWNLOADS_FOLDER, else the nearest stubs/downloads.
    /// </summary>
    public class WWW : IDisposable
    {
        byte[] bytes;

        public string error { get; private set; }
        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public AssetBundle assetBundle { get { return bytes == null ? null : new AssetBundle(); } }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            WWW www = new WWW();
            string file = Path.Combine(Folder(), new Uri(url).AbsolutePath.TrimStart('/'));
            if (File.Exists(file)) { www.bytes = File.ReadAllBytes(file); }
            else { www.error = "404 Not Found: " + url; }
            www.isDone = true;
            return www;
        }

        static string Folder()
        {
            string folder = Environment.GetEnvironmentVariable("DOWNLOADS_FOLDER");
            if (!string.IsNullOrEmpty(folder)) { return folder; }
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                string candidate = Path.Combine(d.FullName, "stubs", "downloads");
                if (Directory.Exists(candidate)) { return candidate; }
            }
            return Path.Combine("stubs", "downloads");
        }

        public void Dispose() { bytes = null; }
    }

    /// <summary>The placeholder bundle holds no assets.</summary>
    public class AssetBundle
    {
        public Object[] LoadAll() { return new Object[0]; }
    }
}
