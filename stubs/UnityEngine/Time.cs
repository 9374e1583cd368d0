// Stand-in for UnityEngine.Time, Application, PlayerPrefs, Debug, Input and KeyCode.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        const float Step = 0.02f;
        internal static double timeExact;
        static float scale = 1f;

        /// <summary>
        /// Every frame lasts a fixed 0.02 s times timeScale. Unity measures the real time since the
        /// last frame instead.
        /// </summary>
        public static float deltaTime { get { return Step * scale; } }
        public static float unscaledDeltaTime { get { return Step; } }
        /// <summary>
        /// The setter ignores its value, so fixedDeltaTime stays 0.02 here. Unity stores the new
        /// step.
        /// </summary>
        public static float fixedDeltaTime { get { return Step; } set { } }
        public static float time { get { return (float)timeExact; } }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = Math.Max(0f, value); }
        }

        internal static void Advance()
        {
            frameCount++;
            timeExact += deltaTime;
        }

        internal static void Reset()
        {
            frameCount = 0;
            timeExact = 0;
            scale = 1f;
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = "";
        public static string bundleIdentifier { get; set; } = "com.Company.ProductName";
        public static int loadedLevel { get { return Host.SceneIndex(Host.activeScene); } }

        public static void LoadLevel(int index) { Host.LoadScene(Host.SceneName(index)); }
        /// <summary>
        /// Only prints the URL. Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
    }

    // Kept in memory; Save (and Host.Quit) writes them to "PlayerPrefs.txt" in persistentDataPath, Host.Reset reads them back.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }

        // One line a key: kind (i, f, s), the escaped key and the escaped value, tab-separated.
        public static void Save()
        {
            if (Application.persistentDataPath == "")
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string text = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(text)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3)
                {
                    continue;
                }
                string key = Uri.UnescapeDataString(p[1]), text = Uri.UnescapeDataString(p[2]);
                if (p[0] == "i")
                {
                    values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                }
                else if (p[0] == "f")
                {
                    values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                }
                else
                {
                    values[key] = text;
                }
            }
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true here. Unity gives false in a player that is not a development build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Console.Out.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
    }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) { return Host.keysUp.Contains(key); }

        public static float GetAxis(string axisName)
        {
            float v;
            // An axis that was never set gives 0 here. Unity throws an ArgumentException for an
            // axis not set up in its input settings.
            return Host.axes.TryGetValue(axisName, out v) ? v : 0f;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306
    }
}
