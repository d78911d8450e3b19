// Stand-in for the Unity engine: Time, Input, Screen, Application, Debug, PlayerPrefs, Resources,
// SceneManager and Camera, as the host drives them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The fixed step of one frame.</summary>
        public const float step = 1f / 30f;
        public static float time { get; private set; }
        /// <summary>
        /// deltaTime is always the fixed step, and realtimeSinceStartup counts steps, not clock
        /// time. In Unity both follow the real frame time.
        /// </summary>
        public static float deltaTime { get { return step; } }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        internal static void Advance() { time += deltaTime; realtimeSinceStartup += step; frameCount++; }
        internal static void Reset() { time = 0; realtimeSinceStartup = 0; frameCount = 0; }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool down, up;
        /// <summary>
        /// Only button 0 is modelled here, and any other button gives false. Unity also reports the
        /// other buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        /// <summary>The host presses (true) or releases (false) the mouse at a screen point; it lasts one frame.</summary>
        public static void SetMouse(Vector3 screenPoint, bool? press)
        {
            mousePosition = screenPoint;
            down = press == true; up = press == false;
        }
        internal static void EndFrame() { down = false; up = false; }
        internal static void Reset() { mousePosition = Vector3.zero; down = up = false; }
    }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
    }

    public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer, OSXEditor, LinuxPlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        /// <summary>The app's version, from the setting UNITY_APP_VERSION.</summary>
        public static string version { get { return Environment.GetEnvironmentVariable("UNITY_APP_VERSION") ?? "1.0.0"; } }
        public static string loadedLevelName { get { return Engine.sceneName; } }
        public static string temporaryCachePath { get { return Path.Combine(PlayerPrefs.Folder, "Cache"); } }
        public static string streamingAssetsPath { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets"); } }
        public static readonly List<string> openedURLs = new List<string>();
        /// <summary>
        /// Nothing is opened: the address is only recorded and logged, where Unity hands it to the
        /// system.
        /// </summary>
        public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("[OpenURL] " + url); }
        public static void Quit() { Engine.quitRequested = true; }
    }

    public static class Debug
    {
        public static TextWriter output = Console.Out;
        public static void Log(object message) { output.WriteLine(message); }
        public static void LogWarning(object message) { output.WriteLine("Warning: " + message); }
        public static void LogError(object message) { output.WriteLine("Error: " + message); }
    }

    /// <summary>Saved in a file: UNITY_PREFS_DIR names its folder, so that tests and runs don't share it.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        internal static string Folder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("UNITY_PREFS_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".nekochain");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        static string FilePath { get { return Path.Combine(Folder, "prefs.txt"); } }
        static Dictionary<string, string> Values
        {
            get
            {
                if (Engine.constructing) throw new InvalidOperationException("PlayerPrefs may not be called from a MonoBehaviour constructor");
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

        public static void SetString(string key, string value) { Values[key] = "s" + value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) && v[0] == 's' ? v.Substring(1) : defaultValue;
        }
        public static void SetInt(string key, int value) { Values[key] = "i" + value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : defaultValue;
        }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)).ToArray());
        }
        /// <summary>Drops what is held in memory, so that the next read comes from the file, as at a new start.</summary>
        public static void Reload() { values = null; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
        /// <summary>The host registers what lies in the project's Resources folders.</summary>
        public static void Register(string path, Object asset) { registry[path] = asset; }
        internal static void Clear() { registry.Clear(); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            Object o;
            return registry.TryGetValue(path, out o) && type.IsInstanceOfType(o) ? o : null;
        }
        /// <summary>
        /// Nothing is unloaded, and the operation is done at once, where Unity unloads over later
        /// frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class AsyncOperation
    {
        public virtual bool isDone { get { return true; } }
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 6.4f;
        public Rect rect = new Rect(0, 0, 1, 1);
        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }
        float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit, c.y + (p.y - Screen.height / 2f) / PixelsPerUnit, c.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            // z is always 0 here, where Unity gives the depth from the camera in world units.
            return new Vector3((w.x - c.x) * PixelsPerUnit + Screen.width / 2f, (w.y - c.y) * PixelsPerUnit + Screen.height / 2f, 0);
        }
    }
}

namespace UnityEngine.SceneManagement
{

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}

namespace UnityEngine.EventSystems { public class EventSystem : Behaviour { } }
namespace UnityEngine.Tilemaps { public class Tilemap : Component { } }
