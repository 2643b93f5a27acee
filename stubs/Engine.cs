// Stand-in for the Unity engine's services (Input, Time, Screen, PlayerPrefs, QualitySettings, Application, Debug,
// RuntimeInitializeOnLoadMethod, SceneManager): not the engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 mousePosition => Host.mousePosition;
        public static int touchCount => Host.touches.Count;
        public static Touch GetTouch(int index) => Host.touches[index];
        /// <summary>
        /// Only button 0 can report a press in this stub, while Unity reports presses of the other
        /// mouse buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.mouseDown;
        public static bool GetMouseButton(int button) => Host.mouseHeld.Contains(button) || (button == 0 && Host.mouseDown);
        /// <summary>
        /// An axis or button that is not defined gives 0 or false in this stub, while Unity throws
        /// an ArgumentException.
        /// </summary>
        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetButton(string buttonName) => Host.buttons.Contains(buttonName);
        public static bool GetKey(KeyCode key) => Host.keys.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080 here, while Unity reports the real screen or window
        /// size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    /// <summary>Kept in a file in the data folder, read at boot and written by Save.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in values)
                lines.Add((kv.Value is int ? "i " : "f ") + kv.Key + " " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(FilePath, lines);
        }

        internal static void Read()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] p = line.Split(' ');
                if (p.Length != 3) continue;
                if (p[0] == "i") values[p[1]] = int.Parse(p[2], CultureInfo.InvariantCulture);
                else values[p[1]] = float.Parse(p[2], CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>Six levels, 0..5.</summary>
    public static class QualitySettings
    {
        static int level = 2;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = Math.Max(0, Math.Min(5, index));
        public static void IncreaseLevel() => SetQualityLevel(level + 1);
        public static void DecreaseLevel() => SetQualityLevel(level - 1);
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string persistentDataPath { get; internal set; }
        /// <summary>
        /// These give a fixed text, while Unity returns the engine version and the project's
        /// product and company names.
        /// </summary>
        public static string unityVersion => "stand-in";
        public static string productName => "stand-in";
        public static string companyName => "stand-in";

        /// <summary>Records and prints the address; opens nothing.</summary>
        public static void OpenURL(string url)
        {
            Host.openedUrls.Add(url);
            Console.WriteLine("OpenURL " + url);
        }

        /// <summary>Saves the prefs and asks the host to stop.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeLoadType loadType;
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame; the last call in a frame wins.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;
    }
}
