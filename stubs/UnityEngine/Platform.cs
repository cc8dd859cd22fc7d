// Stand-in for the Unity engine: time, input, saved preferences, a stand-in display, the
// application and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale = 1;

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        // The host holds an axis, or presses a key for the next frame.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void PressKey(KeyCode key) => pressed.Add(key);

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        /// <summary>
        /// The value that was set is returned at once, with none of the smoothing Unity applies to
        /// keyboard axes.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class PlayerPrefs
    {
        // The file that keeps the values; a setting, so that a test can use its own.
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt";
        static string loadedPath;
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values()
        {
            if (loadedPath != path)
            {
                loadedPath = path;
                values = File.Exists(path)
                    ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue = 0) => Values().TryGetValue(key, out int v) ? v : defaultValue;
        /// <summary>
        /// Values reach the file only through Save, whereas Unity also writes them when the
        /// application quits.
        /// </summary>
        public static void SetInt(string key, int value) => Values()[key] = value;
        public static void Save() => File.WriteAllLines(path, Values().Select(p => p.Key + "=" + p.Value));
    }

    public struct Resolution
    {
        public int width, height;
    }

    // A stand-in display with a few fixed resolutions.
    public static class Screen
    {
        public static bool fullScreen = true;
        public static Resolution[] resolutions => new[] { Of(1280, 720), Of(1600, 900), Of(1920, 1080) };
        public static Resolution currentResolution { get; private set; } = Of(1920, 1080);
        static Resolution Of(int width, int height) => new Resolution { width = width, height = height };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = Of(width, height);
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        // Read by the host, which then ends.
        public static bool quitRequested { get; private set; }
        /// <summary>
        /// Quit only sets the flag; unlike Unity, nothing stops until the host reads it.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }
}
