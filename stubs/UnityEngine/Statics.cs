// Stand-in for the Unity engine's static services (UnityEngine.Time, Input, KeyCode, Screen, Application, RuntimePlatform, Debug, Random).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;
        public static float time => (float)timeD;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt;
            timeD += deltaTime;
        }
    }

    public enum KeyCode { A, D, S, W, UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), downNext = new HashSet<KeyCode>(), upNext = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled { get; set; } = true;

        /// <summary>Presses or releases a key (Mouse0 = mouse button 0); GetKeyDown/Up see it during the next frame.</summary>
        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown == held.Contains(key)) return;
            (isDown ? downNext : upNext).Add(key);
            if (isDown) held.Add(key);
            else held.Remove(key);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>By Unity's key name: "w", "up" ...</summary>
        public static bool GetKey(string name)
        {
            string n = name.Replace(" ", "");
            // Here an unknown key name just gives false; Unity's Input.GetKey(string) throws an
            // ArgumentException for a name it doesn't know.
            return Enum.TryParse(n.Length < 6 && n.Length > 1 ? n + "Arrow" : n, true, out KeyCode k) && GetKey(k);
        }

        internal static void BeginFrame()
        {
            EndFrame();
            down.UnionWith(downNext);
            up.UnionWith(upNext);
            downNext.Clear();
            upNext.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Data");
        public static string version => "1.0";
        /// <summary>
        /// Only logs the address; Unity's OpenURL hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Write("Log", message);
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);

        public static void LogException(Exception exception)
        {
            string[] lines = Array.FindAll((exception.StackTrace ?? "").Split('\n'), l => l.Contains(" at ") && !l.Contains("System.Reflection") && !l.Contains("InvokeStub_") && !l.Contains("UnityEngine.Engine."));
            string where = string.Join(" <- ", Array.ConvertAll(lines.Length > 3 ? lines[..3] : lines, l => l.Trim()));
            Write("Exception", exception.GetType().Name + ": " + exception.Message + (where.Length > 0 ? " | " + where : ""));
        }

        static void Write(string kind, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine("[" + kind + "] " + text.Replace("\r", "").Replace("\n", " / "));
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        /// <summary>
        /// NextDouble never reaches 1, so value and the float Range never return their maximum,
        /// while Unity's Random.value and float Range include it.
        /// </summary>
        public static float value => (float)rng.NextDouble();
        public static float Range(float min, float max) => min + (max - min) * value;
        public static int Range(int min, int max) => min >= max ? min : rng.Next(min, max);
    }
}
