// Stand-in for the Unity engine: the frame loop and its messages, scenes, time, input, random
// numbers, the log, saved prefs and the Resources folder. No rendering.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // host: what the engine does between the scripts' calls.
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> kept = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Clears the world, takes the build list of scenes and loads the first one.
        public static void Boot(params (string name, Action build)[] scenes)
        {
            roots.Clear();
            kept.Clear();
            destroyed.Clear();
            Input.down.Clear();
            SceneManager.buildList = scenes;
            SceneManager.Load(0);
        }

        // One frame: the host's input (a click, a toggle), FixedUpdate, the physics step and its
        // messages, Update, the destroys and then a pending scene load.
        public static void Frame(Action input = null)
        {
            StartAll();
            input?.Invoke();
            Each("FixedUpdate");
            Physics2D.Step();
            Each("Update");
            Input.down.Clear();
            destroyed.ForEach(Remove);
            destroyed.Clear();
            SceneManager.LoadPending();
        }

        internal static void Remove(GameObject gameObject)
        {
            gameObject.transform.parent = null;
            roots.Remove(gameObject);
            kept.Remove(gameObject);
        }

        // The active objects, parents before their children.
        internal static List<GameObject> Active()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
                Collect(root, found);
            return found;
        }

        private static void Collect(GameObject gameObject, List<GameObject> found)
        {
            if (!gameObject.activeSelf)
                return;
            found.Add(gameObject);
            foreach (Transform child in gameObject.transform.children)
                Collect(child.gameObject, found);
        }

        // Calls Awake once on each behaviour of the active objects in this one's tree.
        internal static void Wake(GameObject gameObject)
        {
            List<GameObject> found = new List<GameObject>();
            if (gameObject.activeInHierarchy)
                Collect(gameObject, found);
            foreach (GameObject o in found)
                foreach (MonoBehaviour behaviour in o.GetComponents<MonoBehaviour>().Where(b => !b.awoken))
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
        }

        private static void StartAll()
        {
            foreach (GameObject o in Active())
                foreach (MonoBehaviour behaviour in o.GetComponents<MonoBehaviour>().Where(b => b.awoken && !b.started))
                    if (o.activeInHierarchy)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start");
                    }
        }

        private static void Each(string message)
        {
            StartAll();
            foreach (GameObject o in Active())
                Send(o, message);
        }

        // Calls the message, private or public, on each behaviour of an active object.
        internal static void Send(GameObject gameObject, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
                if (gameObject.activeInHierarchy)
                    Call(behaviour, message, args);
        }

        private static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            (Type, string) key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode
    {
        Space = 32
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        // host: the key counts as pressed down during the next frame.
        public static void Press(KeyCode key) => down.Add(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static float value => (float)generator.NextDouble();

        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + value * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    // Kept in memory, written to a file beside the program on Save and read back at first use.
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;
        private static string FilePath => Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        private static Dictionary<string, int> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));

        public static void DeleteAll() => values = new Dictionary<string, int>();
    }

    // Assets from the Resources folder beside the program: a .png is a Sprite, a .wav an AudioClip.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object =>
            LoadAll(Path.GetDirectoryName(path)).OfType<T>().FirstOrDefault(asset => asset.name == Path.GetFileName(path));

        public static Object[] LoadAll(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            List<Object> assets = new List<Object>();
            foreach (string file in Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(f => f) : Enumerable.Empty<string>())
            {
                Object asset = Path.GetExtension(file) == ".png" ? new Sprite() : Path.GetExtension(file) == ".wav" ? new AudioClip() : null;
                if (asset == null)
                    continue;
                asset.name = Path.GetFileNameWithoutExtension(file);
                assets.Add(asset);
            }
            return assets.ToArray();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;

        // host
        public GameObject[] GetRootGameObjects() => Engine.roots.ToArray();
    }

    // A load waits for the end of the frame: every object not kept by DontDestroyOnLoad goes, then
    // the host builds the scene and its objects are woken.
    public static class SceneManager
    {
        internal static (string name, Action build)[] buildList;
        private static int active;
        private static int? pending;

        public static Scene GetActiveScene() => new Scene { name = buildList[active].name, buildIndex = active };

        public static void LoadScene(string sceneName) => pending = Array.FindIndex(buildList, scene => scene.name == sceneName);

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void LoadPending()
        {
            if (pending is int index)
                Load(index);
        }

        internal static void Load(int index)
        {
            pending = null;
            Engine.roots.RemoveAll(o => !Engine.kept.Contains(o));
            active = index;
            buildList[index].build();
            foreach (GameObject root in Engine.roots.ToArray())
                Engine.Wake(root);
        }
    }
}
