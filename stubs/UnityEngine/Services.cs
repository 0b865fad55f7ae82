// Stand-in for the Unity engine (not Unity's code): time, input, screen, device, logging, saved
// preferences, resources, sound, rendering leaves and scene loading. Sound is printed, not played;
// nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode { None, A, Escape }
    public enum RuntimePlatform { WindowsEditor, Android }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    /// <summary>Input as the host sets it for one frame; the mouse button stays held until released.</summary>
    public static class Input
    {
        public static int touchCount;
        public static KeyCode keyPressed;
        public static bool mouseButton, mouseDown, mouseUp;
        public static bool anyKey { get { return keyPressed != KeyCode.None || mouseButton; } }
        /// <summary>
        /// Only one key can be pressed in a frame, since the stub holds a single keyPressed.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return key == keyPressed; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        internal static void EndFrame()
        {
            touchCount = 0;
            keyPressed = KeyCode.None;
            mouseDown = mouseUp = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// This is a fixed portrait size rather than the real display's size, and nothing here
        /// changes it.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        /// <summary>
        /// This always reports Android unless the host changes it, whatever system the program
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool isQuitting;

        /// <summary>Saves the preferences and tells the host to stop.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            isQuitting = true;
            Console.WriteLine("Application.Quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Ints and strings, loaded from and saved to a file that the host names.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }

        /// <summary>Forgets every value and loads the file, if it exists; null starts empty.</summary>
        public static void Load(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Split('\t', 3);
                if (f.Length == 3) values[f[1]] = f[0] == "int" ? int.Parse(f[2]) : f[2];
            }
        }

        public static void Save()
        {
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (var kv in values) lines.Add((kv.Value is int ? "int" : "string") + "\t" + kv.Key + "\t" + kv.Value);
            File.WriteAllLines(file, lines);
        }
    }

    public class TextAsset : Object
    {
        public string text;
        public override string ToString() { return text; }
    }
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Mesh : Object { }
    public class Material : Object { public Color color; }

    /// <summary>Loads from Assets/Resources beside the program: text, sounds and images.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", Path.GetDirectoryName(path));
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, name + ".*"))
            {
                string ext = Path.GetExtension(f).ToLowerInvariant();
                // Any file that is not .wav or .png is read as a TextAsset of its text, unlike
                // Unity, which imports other formats, such as images, as their own asset types.
                Object asset = ext == ".wav" ? new AudioClip() : ext == ".png" ? new Sprite() : (Object)new TextAsset { text = File.ReadAllText(f) };
                asset.name = name;
                if (type.IsInstanceOfType(asset)) return asset;
            }
            return null;
        }
    }

    /// <summary>Prints the clip it plays as one line.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// playOnAwake is not acted on here, whereas Unity starts the clip on Awake when it is
        /// true.
        /// </summary>
        public bool playOnAwake = true, loop;
        public float volume = 1;
        public void Play() { Console.WriteLine("music: " + clip.name); }
        public void Stop() { if (clip != null) Console.WriteLine("music stops: " + clip.name); }
        public void PlayOneShot(AudioClip c) { Console.WriteLine("sound: " + (c == null ? "none" : c.name)); }
    }

    public class Camera : Behaviour { public Color backgroundColor; }
    public class Animator : Behaviour { public float speed = 1; }
    public class MeshFilter : Component { public Mesh mesh; public Mesh sharedMesh { get { return mesh; } } }
    public class Renderer : Component { public Material material = new Material { name = "default" }; public bool enabled = true; }
    public class MeshRenderer : Renderer { }

    public static class ScreenCapture
    {
        /// <summary>Writes a blank 1x1 PNG at the path.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR4nGNgYGBgAAAABQABpfZFQAAAAABJRU5ErkJggg=="));
            Console.WriteLine("screenshot: " + filename);
        }
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        public bool isDone;
        internal int scene;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    /// <summary>Scenes are built by code that the host registers by index.</summary>
    public static class SceneManager
    {
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static int pending = -1;
        internal static List<AsyncOperation> asyncLoads = new List<AsyncOperation>();

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { pending = sceneBuildIndex; }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation op = new AsyncOperation { scene = sceneBuildIndex };
            asyncLoads.Add(op);
            return op;
        }

        /// <summary>At the end of a frame: ends every object not kept by DontDestroyOnLoad and builds the scene.</summary>
        internal static void EndOfFrame()
        {
            foreach (AsyncOperation op in asyncLoads.ToArray())
                if (op.allowSceneActivation) { asyncLoads.Remove(op); op.isDone = true; pending = op.scene; }
            if (pending < 0) return;
            int scene = pending;
            pending = -1;
            asyncLoads.Clear();
            foreach (GameObject go in PlayerLoop.objects.ToArray())
                if (go.transform.parent == null && !go.keep) PlayerLoop.Kill(go);
            // An index with no registered builder throws KeyNotFoundException, unlike Unity, which
            // logs that the scene could not be loaded.
            PlayerLoop.Build(builders[scene]);
        }
    }
}
