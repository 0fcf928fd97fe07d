// Stand-in for the Unity engine (UnityEngine), not the engine itself: the members that the game's
// scripts call, plus the player loop that the example runs. Objects, scenes, frames, time, input and
// saved prefs work for real; nothing is drawn and no sound is played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = !(a is null) && !a.destroyed;
            bool aliveB = !(b is null) && !b.destroyed;
            return aliveA || aliveB ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        // The scripts destroy whole objects only.
        public static void Destroy(Object obj) => ((GameObject)obj).DestroyTree();

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Only active objects are found, as in Unity.
        public static GameObject Find(string name) => all.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

        /// <summary>
        /// A message no component answers is silently dropped here, whereas Unity's SendMessage,
        /// with its default RequireReceiver option, logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                component.Call(methodName, value);
            }
        }

        /// <summary>
        /// The object goes at once and compares equal to null right away, whereas Unity's
        /// Object.Destroy leaves it in place until after the current Update loop.
        /// </summary>
        internal void DestroyTree()
        {
            if (destroyed)
            {
                return;
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.DestroyTree();
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().Where(b => b.awoken))
            {
                behaviour.Call("OnDestroy");
            }
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.parent = null;
            all.Remove(this);
        }

        // A copy with its components' field values and its children, as Instantiate makes.
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Skip(1))
            {
                // Components are copied field by field, so a field that refers to an object inside
                // the original still points there, whereas Unity's Instantiate points such
                // references at the matching copies.
                copy.components.Add(component.Clone(copy));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Clone(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            return copy;
        }

        // Calls a message (Start, Update, OnMouseDown...) by name, private methods too.
        internal void Call(string methodName, object value = null)
        {
            (Type, string) key = (GetType(), methodName);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                messages[key] = method;
            }
            try
            {
                method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            // Setting the parent keeps localPosition and so moves the object, whereas Unity's
            // parent setter keeps the world position and recomputes the local one.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Only offsets are added, while Unity's position also applies the rotation and scale
            // of each parent.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();

        // Runs the method after that much game time, so not while time is stopped.
        public void Invoke(string methodName, float time) => invokes.Add((this, methodName, Time.time + time));

        public static void print(object message) => Console.WriteLine(message);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
    }

    // Art and sound are placeholders that carry only their names.
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void PlayOneShot(AudioClip clip) { }
    }

    // Holds the parameters; the animations themselves are assets, played by the example.
    public class Animator : Behaviour
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();
        public float changedAt;

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
            changedAt = Time.time;
        }

        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;

        internal override Component Clone(GameObject owner)
        {
            Animator copy = (Animator)base.Clone(owner);
            copy.integers = new Dictionary<string, int>(integers);
            return copy;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class BoxCollider2D : Behaviour { }

    public enum KeyCode { Escape }

    public static class Input
    {
        // The keys held down in this frame; the example presses them.
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime, time;
    }

    public static class PlayerPrefs
    {
        // Kept outside the repository so that progress survives a restart; null keeps the prefs in
        // memory only, as the tests do.
        public static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TileMatch", "prefs.txt");
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (file != null && File.Exists(file))
                    {
                        foreach (string[] pair in File.ReadAllLines(file).Select(line => line.Split('=')))
                        {
                            values[pair[0]] = int.Parse(pair[1]);
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void DeleteAll() => values = new Dictionary<string, int>();

        public static void Save()
        {
            if (file != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
            }
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void LoadLevel(string name) => SceneManager.LoadScene(name);

        /// <summary>
        /// Only prints the address, whereas Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("(opens " + url + ")");

        public static void Quit()
        {
            PlayerPrefs.Save();
            Console.WriteLine("(the game quits)");
            quitting?.Invoke();
        }
    }

    // The engine's frame, which the example and the tests run.
    public static class PlayerLoop
    {
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            // Awake comes here, on the next frame in which the object is active, whereas Unity
            // calls Awake as soon as an active object is created or first activated.
            Send("Awake", b => !b.awoken && (b.awoken = true));
            Send("Start", b => b.enabled && !b.started && (b.started = true));
            Send("Update", b => b.enabled);
            foreach (var invoke in MonoBehaviour.invokes.Where(i => i.due <= Time.time).ToArray())
            {
                MonoBehaviour.invokes.Remove(invoke);
                if (invoke.target != null)
                {
                    invoke.target.Call(invoke.method);
                }
            }
            DG.Tweening.DOTween.Tick(Time.deltaTime, seconds);
            Send("OnGUI", b => b.enabled);
            SceneManager.LoadPending();
        }

        // A fresh start of the game: every object goes, as when the app is closed.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                Object.Destroy(go);
            }
            MonoBehaviour.invokes.Clear();
            Input.held.Clear();
            Time.timeScale = 1;
        }

        // Sends the message to the behaviours of active objects that the test lets through.
        static void Send(string message, Func<MonoBehaviour, bool> test)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!behaviour.destroyed && go.activeInHierarchy && test(behaviour))
                    {
                        behaviour.Call(message);
                    }
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scenes by name; the example registers a builder for each scene that the scripts load.
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string next;

        public static string current { get; private set; }

        // As in Unity, the scene is loaded at the end of the frame.
        public static void LoadScene(string sceneName) => next = sceneName;

        internal static void LoadPending()
        {
            if (next == null)
            {
                return;
            }
            current = next;
            next = null;
            foreach (GameObject go in GameObject.all.Where(o => o.transform.parent == null && !o.kept).ToArray())
            {
                Object.Destroy(go);
            }
            // A name with no builder throws KeyNotFoundException, whereas Unity logs an error that
            // the scene cannot be loaded.
            builders[current]();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}
