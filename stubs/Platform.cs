// Stand-in for the Unity engine's platform services: time, logging, PlayerPrefs (kept in a file),
// Resources, device info, quality settings, keys, scene loading, coroutine waits and the movie player.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        /// <summary>0 freezes scaled time; frames still run.</summary>
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("[error] " + message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    /// <summary>Values are kept in memory and written to a file of key=value lines on Save.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> values;

        internal static void Open(string path)
        {
            file = path;
            values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null) Open(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string s) ? int.Parse(s) : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out string s) ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        public static void Save() => File.WriteAllLines(file ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"), Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The asset the host registered for the path, else a blank placeholder object named
        /// and tagged after the path's last part.</summary>
        public static Object Load(string path)
        {
            if (!assets.TryGetValue(path, out Object asset))
            {
                string name = path.Split('/').Last();
                asset = assets[path] = Host.Prefab(name, g => g.tag = name);
            }
            return asset;
        }

        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out Object a) ? a as T : null;
    }

    public static class SystemInfo
    {
        /// <summary>In megabytes; the host sets it.</summary>
        public static int systemMemorySize { get; internal set; } = 2048;
    }

    public static class QualitySettings
    {
        static int level;
        /// <summary>The project's quality levels; the host sets them.</summary>
        public static string[] names = new string[0];
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int GetQualityLevel() => level;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static readonly Dictionary<KeyCode, int> released = new Dictionary<KeyCode, int>();
        /// <summary>True during the frame after the host pressed the key.</summary>
        public static bool GetKeyUp(KeyCode key) => released.TryGetValue(key, out int f) && f == Time.frameCount;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true, isDone;
        internal string scene;
    }

    public static class Application
    {
        /// <summary>Loads a scene the host registered, at the end of the frame once activation is allowed.</summary>
        public static AsyncOperation LoadLevelAsync(string name) => Host.LoadAsync(name);
        public static AsyncOperation LoadLevelAsync(int index) => Host.LoadAsync(Host.SceneName(index));
    }

    public enum FullScreenMovieControlMode { Hidden = 3 }
    public enum FullScreenMovieScalingMode { AspectFill = 2 }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Console.WriteLine("[movie] " + path);
            return true;
        }
    }
}
