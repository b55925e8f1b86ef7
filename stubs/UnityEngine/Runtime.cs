/*
 * Stand-in for the game engine's runtime: time, input, screen, application, saved prefs, JSON,
 * scene loading, and Host, the loop through which the program that plays the engine's part loads
 * scenes and runs frames.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Host
    {
        internal static bool building;
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static string sceneToLoad;
        internal static int frameCount;
        static float fixedTimeLeft;

        // Builds the named scene's objects; set by the program that plays the engine's part.
        public static Action<string> sceneBuilder;

        // Destroys every object not kept on load, then builds the scene and wakes its objects.
        public static void LoadScene(string name)
        {
            foreach (GameObject old in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToArray())
            {
                old.DestroyNow();
            }
            Time.timeSinceLevelLoad = 0;
            int first = GameObject.all.Count;
            building = true;
            try
            {
                sceneBuilder(name);
            }
            finally
            {
                building = false;
            }
            foreach (GameObject made in GameObject.all.Skip(first).Where(g => g.transform.parent == null).ToArray())
            {
                made.Refresh();
            }
        }

        // Runs one frame: Start, fixed steps, Update, coroutines, LateUpdate, then destroys and loads.
        public static void Frame(float seconds = 0.02f)
        {
            frameCount++;
            foreach (Behaviour behaviour in Behaviours().Where(b => b.live && !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            float scaled = seconds * Time.timeScale;
            // Unlike Unity, there is no maximumDeltaTime cap, so one long frame runs as many
            // FixedUpdate steps as fit.
            for (fixedTimeLeft += scaled; fixedTimeLeft >= Time.fixedDeltaTime - 1e-5f; fixedTimeLeft -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Run("FixedUpdate");
            }
            Time.deltaTime = scaled;
            Time.time += scaled;
            Time.timeSinceLevelLoad += scaled;
            Run("Update");
            foreach (MonoBehaviour script in Behaviours().OfType<MonoBehaviour>().Where(b => b.live))
            {
                script.StepCoroutines();
            }
            Run("LateUpdate");
            Input.released.Clear();
            // Destroying a component here destroys its whole GameObject, while Unity removes only
            // that component.
            foreach (Object doomed in toDestroy.ToArray())
            {
                (doomed as GameObject ?? ((Component)doomed).gameObject).DestroyNow();
            }
            toDestroy.Clear();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        // Destroys every object, kept ones too, and sets time and input back to their start.
        public static void Reset()
        {
            foreach (GameObject old in GameObject.all.Where(g => g.transform.parent == null).ToArray())
            {
                old.DestroyNow();
            }
            toDestroy.Clear();
            sceneToLoad = null;
            Time.time = 0;
            Time.timeScale = 1;
            Input.held.Clear();
            Input.acceleration = Vector3.zero;
            Application.quitRequested = false;
            Application.openedURL = null;
        }

        static IEnumerable<Behaviour> Behaviours()
        {
            return GameObject.all.ToArray().SelectMany(g => g.components.OfType<Behaviour>().ToArray());
        }

        static void Run(string message)
        {
            foreach (Behaviour behaviour in Behaviours())
            {
                if (behaviour.live && behaviour.started)
                {
                    behaviour.Send(message);
                }
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;

        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();

        public static Vector3 acceleration { get; set; }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return released.Contains(key);
        }

        // Set by the host: a key let go counts as released for the next frame.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                held.Add(key);
            }
            else if (held.Remove(key))
            {
                released.Add(key);
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed value the host may change, while Unity reports the real screen width.
        /// </summary>
        public static int width = 1080;
        /// <summary>
        /// The value is only stored, and nothing here acts on it, while Unity uses it to keep a
        /// device's screen awake.
        /// </summary>
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        static string dataPath;

        // What the game asked of the platform, for the host to read.
        public static bool quitRequested;
        public static string openedURL;

        /// <summary>
        /// The path is null until the host sets it, so PlayerPrefs throws before then, while Unity
        /// always supplies this path.
        /// </summary>
        public static string persistentDataPath
        {
            get { return dataPath; }
            set
            {
                Directory.CreateDirectory(value);
                dataPath = value;
            }
        }

        public static void Quit()
        {
            quitRequested = true;
        }

        public static void OpenURL(string url)
        {
            openedURL = url;
        }
    }

    // Kept in a file under persistentDataPath, read again when that path changes.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            // Values are stored as untyped strings, so reading a key saved with SetFloat through
            // GetInt can throw, while Unity returns the default.
            return Values.TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string value;
            return Values.TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        }
    }

    // Hands on to System.Text.Json with public fields, as the engine serializes them.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            // Public properties are serialized too, which Unity's JsonUtility ignores.
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is loaded at the end of the current frame.
        public static void LoadScene(string sceneName)
        {
            Host.sceneToLoad = sceneName;
        }
    }
}
