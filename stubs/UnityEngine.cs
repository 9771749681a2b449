// A plain stand-in for the Unity engine: only the members that src/ calls, with no picture and no
// sound, plus EngineHost, the host's side that loads a scene and runs frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// A GameObject is destroyed with its children at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
                EngineHost.DestroyQueue.Add(gameObject);
        }

        /// <summary>
        /// Builds a fresh copy of a prefab that Resources loaded.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)((GameObject)(Object)original).Builder();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal Func<GameObject> Builder;
        internal bool Destroyed;
        private bool _activeSelf = true;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Components.Add(transform);
            if (inScene)
                EngineHost.Roots.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            if (wasActive != activeInHierarchy)
                EngineHost.Propagate(this, value);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            Components.Add(component);
            if (activeInHierarchy)
                EngineHost.Enable(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in Components)
                if (component is T found)
                    return found;
            return default(T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();
        /// <summary>
        /// A plain field here, so children don't move with their parent. In Unity it is the world
        /// position, worked out through the parents.
        /// </summary>
        public Vector3 position;
        public Transform parent { get; private set; }

        /// <summary>
        /// A null parent throws here at newParent.Children, while Unity's SetParent(null) makes the
        /// object a root.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parent == null)
                EngineHost.Roots.Remove(gameObject);
            else
                parent.Children.Remove(this);
            parent = newParent;
            newParent.Children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool Awoken;
        internal bool Started;
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (gameObject.activeInHierarchy)
                    EngineHost.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Calls the named method of this script after that many seconds of game time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            EngineHost.Invokes.Add(new KeyValuePair<float, Action>(EngineHost.GameTime + time, () =>
            {
                if (!gameObject.Destroyed)
                    EngineHost.Call(this, methodName);
            }));
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
        }
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Sprite : Object
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// The state last played: the host reads it, as nothing is drawn.
        /// </summary>
        public string CurrentState { get; private set; }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            CurrentState = stateName;
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// How often it played: the host reads it, as nothing is heard.
        /// </summary>
        public int PlayCount { get; private set; }

        public void Play()
        {
            PlayCount++;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// Always false here, while Unity gives true inside the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }

        /// <summary>
        /// Only raises HasQuit, while Unity closes the player.
        /// </summary>
        public static void Quit()
        {
            EngineHost.HasQuit = true;
        }
    }

    public static class QualitySettings
    {
        public static void SetQualityLevel(int index)
        {
            // Nothing is rendered, so there is no quality to set.
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            Func<GameObject> builder;
            if (!EngineHost.Prefabs.TryGetValue(path, out builder))
                return null;
            // The loaded object has no components and is not in the scene. Unlike a Unity prefab
            // asset, it gets its content only when Instantiate runs the builder.
            return new GameObject(path, false) { Builder = builder } as T;
        }

        public static void UnloadUnusedAssets()
        {
            // Assets are plain objects that the garbage collector frees.
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return EngineHost.KeysDown.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept in memory only and are gone when the process ends, while Unity saves
        /// them to disk.
        /// </summary>
        private static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return _ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _ints[key] = value;
        }

        public static void DeleteAll()
        {
            _ints.Clear();
        }
    }

    /// <summary>
    /// The host's side, not Unity's: registers scenes and prefabs, loads a scene and runs frames.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<GameObject> DestroyQueue = new List<GameObject>();
        internal static readonly List<KeyValuePair<float, Action>> Invokes = new List<KeyValuePair<float, Action>>();
        internal static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
        internal static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        internal static float GameTime;
        internal static string SceneToLoad;

        public static string SceneName { get; private set; }
        public static bool HasQuit { get; internal set; }

        public static void RegisterScene(string name, Action builder)
        {
            _scenes[name] = builder;
        }

        public static void RegisterPrefab(string path, Func<GameObject> builder)
        {
            Prefabs[path] = builder;
        }

        /// <summary>
        /// Starts afresh on the named scene: no pending calls, keys or quit.
        /// </summary>
        public static void Load(string scene)
        {
            HasQuit = false;
            KeysDown.Clear();
            Time.timeScale = 1;
            ReplaceScene(scene);
        }

        /// <summary>
        /// Presses the key for the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            KeysDown.Add(key);
        }

        public static List<GameObject> LiveObjects()
        {
            List<GameObject> live = new List<GameObject>();
            foreach (GameObject root in Roots.ToArray())
                AddTree(root.transform, live);
            return live;
        }

        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            GameTime += Time.deltaTime;
            List<Behaviour> behaviours = new List<Behaviour>();
            foreach (GameObject gameObject in LiveObjects())
                foreach (Component component in gameObject.Components)
                    if (component is Behaviour behaviour)
                        behaviours.Add(behaviour);
            foreach (Behaviour behaviour in behaviours)
                if (Runs(behaviour) && !behaviour.Started)
                {
                    behaviour.Started = true;
                    Call(behaviour, "Start");
                }
            foreach (Behaviour behaviour in behaviours)
                if (Runs(behaviour) && behaviour.Started)
                    Call(behaviour, "Update");
            foreach (KeyValuePair<float, Action> invoke in Invokes.ToArray())
                if (invoke.Key <= GameTime + 0.0001f)
                {
                    Invokes.Remove(invoke);
                    invoke.Value();
                }
            KeysDown.Clear();
            foreach (GameObject gameObject in DestroyQueue.ToArray())
                DestroyNow(gameObject);
            DestroyQueue.Clear();
            if (SceneToLoad != null)
                ReplaceScene(SceneToLoad);
        }

        internal static void ReplaceScene(string scene)
        {
            foreach (GameObject root in Roots.ToArray())
                DestroyNow(root);
            Invokes.Clear();
            DestroyQueue.Clear();
            SceneToLoad = null;
            SceneName = scene;
            Action builder;
            if (_scenes.TryGetValue(scene, out builder))
                builder();
        }

        internal static void Propagate(GameObject gameObject, bool active)
        {
            foreach (Component component in gameObject.Components.ToArray())
                if (active)
                    Enable(component);
                else if (component is Behaviour behaviour && behaviour.enabled)
                    Call(behaviour, "OnDisable");
            foreach (Transform child in gameObject.transform.Children.ToArray())
                if (child.gameObject.activeSelf)
                    Propagate(child.gameObject, active);
        }

        internal static void Enable(Component component)
        {
            Behaviour behaviour = component as Behaviour;
            if (behaviour == null)
                return;
            if (!behaviour.Awoken)
            {
                behaviour.Awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled)
                Call(behaviour, "OnEnable");
        }

        /// <summary>
        /// Calls a script's lifecycle method by name; what it throws is logged and the frame goes on.
        /// </summary>
        internal static void Call(Component component, string methodName)
        {
            for (Type type = component.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method == null)
                    continue;
                try
                {
                    method.Invoke(component, null);
                }
                catch (TargetInvocationException exception)
                {
                    Console.WriteLine(exception.InnerException);
                }
                return;
            }
        }

        private static bool Runs(Behaviour behaviour)
        {
            return !behaviour.gameObject.Destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        private static void DestroyNow(GameObject gameObject)
        {
            if (gameObject.Destroyed)
                return;
            if (gameObject.activeInHierarchy)
                Propagate(gameObject, false);
            Transform parent = gameObject.transform.parent;
            if (parent == null)
                Roots.Remove(gameObject);
            else
                parent.Children.Remove(gameObject.transform);
            List<GameObject> tree = new List<GameObject>();
            AddTree(gameObject.transform, tree);
            foreach (GameObject destroyed in tree)
                destroyed.Destroyed = true;
        }

        private static void AddTree(Transform transform, List<GameObject> list)
        {
            list.Add(transform.gameObject);
            foreach (Transform child in transform.Children)
                AddTree(child, list);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// The scene is replaced at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            // Any name is accepted here, and at the end of the frame an unregistered one gives an
            // empty scene under that name. Unity logs an error and loads nothing for a scene not
            // in the build.
            EngineHost.SceneToLoad = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = EngineHost.SceneName };
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : MonoBehaviour
    {
    }

    public class Toggle : MonoBehaviour
    {
        /// <summary>
        /// A plain field here, so setting it raises no value-changed event as Unity's isOn does.
        /// </summary>
        public bool isOn;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
        public float fontSize = 36;
    }
}
