// Stand-in for the Unity engine: time, input, scene loading, saved settings and the console.
// Not Unity itself; only what the game's scripts call. The host example sets input and screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        internal static int frameCount;
    }

    public enum KeyCode
    {
        B,
        C,
        R,
        Space,
        Escape,
        UpArrow,
        DownArrow
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly List<(KeyCode key, bool down)> pending = new List<(KeyCode, bool)>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 acceleration;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>
        /// An axis the host never set gives 0 here, unlike Unity, which throws for an axis it has
        /// not set up. Values are also returned without Unity's keyboard smoothing.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }

    public class AsyncOperation
    {
        public bool isDone;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Application
    {
        public static int loadedLevel => EngineHost.loadedLevel;

        public static void LoadLevel(int index) => EngineHost.RequestLoad(index);

        public static void LoadLevel(string name) => EngineHost.RequestLoad(EngineHost.SceneIndex(name));

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return EngineHost.loading;
        }

        /// <summary>
        /// Only writes a line to the log; the program keeps running.
        /// </summary>
        public static void Quit() => Debug.Log("Application.Quit");

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
    }

    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static int GetInt(string key) => values.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Print(message?.ToString());

        public static void LogError(object message) => EngineHost.Print("Error: " + message);

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }
    }
}
