// Stand-in for the Unity engine (namespace UnityEngine), not Unity's code: only the members that the
// game calls, a reader for the prefab text of shared/DESIGN.md, and the host part (Host) that plays
// the Unity player's part: frames and pointer input. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Object overloads == so that a destroyed object compares equal to null; this stub
    /// keeps plain reference equality, so a destroyed object stays non-null in checks such as
    /// FlyAnimation == null.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        /// <summary>Builds a fresh tree from a prefab that Resources.Load gave.</summary>
        public static Object Instantiate(Object original)
        {
            // Only a GameObject that Resources.Load gave can be copied in this stub, by rebuilding
            // its prefab text; Unity's Instantiate clones any Object, scene objects included, with
            // their current state.
            return Prefab.Build(((GameObject)original).prefabText);
        }

        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            // Unity destroys at the end of the frame and also destroys components passed in; this
            // stub ignores anything but a GameObject and removes it from the tree at once.
            if (go == null || go.destroyed) return;
            if (go.activeInHierarchy) go.Propagate(false);
            go.transform.Detach();
            // This stub never sends OnDestroy to the removed behaviours, where Unity calls
            // OnDestroy on each of them.
            go.MarkDestroyed();
        }

        /// <summary>There is one scene and it is never unloaded, so nothing is to be kept.</summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        internal string prefabText;
        internal bool destroyed;
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            if (inScene) Transform.roots.Add(transform);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Propagate(!was);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour) behaviour.Activate();
        }

        /// <summary>Awake and OnEnable, or OnDisable, down the part of the tree whose state changed.</summary>
        internal void Propagate(bool on)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                if (on) behaviour.Activate();
                else if (behaviour.awoken && behaviour.enabled) behaviour.Send("OnDisable");
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) child.gameObject.Propagate(on);
            }
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Transform child in transform.children) child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>The parent's position plus the local one: the stand-in has no rotation or scale in space.</summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            Detach();
            parentTransform = parent;
            (parent == null ? roots : parent.children).Add(this);
            if (worldPositionStays) position = world;
            if (was != gameObject.activeInHierarchy) gameObject.Propagate(!was);
        }

        public void SetAsFirstSibling()
        {
            Siblings.Remove(this);
            Siblings.Insert(0, this);
        }

        public void SetAsLastSibling()
        {
            Siblings.Remove(this);
            Siblings.Add(this);
        }

        private List<Transform> Siblings => parentTransform == null ? roots : parentTransform.children;

        internal void Detach()
        {
            Siblings.Remove(this);
            parentTransform = null;
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour behaviour && behaviour.awoken && gameObject.activeInHierarchy)
                {
                    behaviour.Send(value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    /// <summary>Its messages (Awake, OnEnable, OnDisable, Start, Update) are found by name, as in Unity.</summary>
    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        internal bool Live => enabled && gameObject.activeInHierarchy;

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (enabled) Send("OnEnable");
        }

        internal void Send(string message)
        {
            (Type, string) key = (GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[key] = method;
            }
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object { }

    public class Material : Object { }

    public class AudioClip : Object { }

    /// <summary>Reads src/Resources beside the program; null where there is no file, as in Unity.</summary>
    public static class Resources
    {
        private static readonly Dictionary<Type, string> endings = new Dictionary<Type, string>
        {
            { typeof(GameObject), ".prefab" }, { typeof(TextAsset), ".txt" }, { typeof(Sprite), ".png" },
            { typeof(Material), ".mat" }, { typeof(AudioClip), ".wav" },
        };

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('\\', '/') + endings[systemTypeInstance]);
            if (!File.Exists(file)) return null;
            string name = Path.GetFileNameWithoutExtension(file);
            // The loaded prefab here is a bare object holding its text, with no components or
            // children until Instantiate builds them; in Unity the loaded prefab already carries
            // its whole hierarchy.
            if (systemTypeInstance == typeof(GameObject)) return new GameObject(name, false) { prefabText = File.ReadAllText(file) };
            Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = name;
            if (asset is TextAsset textAsset) textAsset.text = File.ReadAllText(file);
            return asset;
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
    }

    /// <summary>Kept in PlayerPrefs.txt in the working directory, one key=value a line.</summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(FileName))
                    {
                        foreach (string line in File.ReadAllLines(FileName))
                        {
                            int at = line.IndexOf('=');
                            if (at > 0) values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1), CultureInfo.InvariantCulture);
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Every SetInt rewrites the file at once in this stub; Unity keeps changes in memory
            // and writes them to disk on PlayerPrefs.Save or when the application quits.
            File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>
        /// Unity sends log messages to its console and player log; this stub writes them to
        /// standard output, where they mix with what the example's commands print.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    /// <summary>No sound device: a source only keeps what it was told to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying becomes true for any clip and never turns false here, since nothing is played;
        /// in Unity it goes false when a non-looping clip ends or Stop is called.
        /// </summary>
        public void Play() => isPlaying = clip != null;
    }

    /// <summary>
    /// The player's part: runs frames and sends pointer input, as the example and the tests do.
    /// </summary>
    public static class Host
    {
        public static Transform[] Roots => Transform.roots.ToArray();

        /// <summary>Start once, then Update, of every active and enabled MonoBehaviour.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (Transform root in Roots) Collect(root, behaviours);
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.Live && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.Live && behaviour.started) behaviour.Send("Update");
            }
        }

        private static void Collect(Transform transform, List<MonoBehaviour> behaviours)
        {
            if (!transform.gameObject.activeSelf) return;
            behaviours.AddRange(transform.gameObject.components.OfType<MonoBehaviour>().Where(behaviour => behaviour.enabled));
            foreach (Transform child in transform.children) Collect(child, behaviours);
        }

        public static void Click(GameObject target) => Send<IPointerClickHandler>(target, new PointerEventData(), (handler, data) => handler.OnPointerClick(data));

        public static void Enter(GameObject target) => Send<IPointerEnterHandler>(target, new PointerEventData(), (handler, data) => handler.OnPointerEnter(data));

        public static void Drag(GameObject target, Vector2 delta) => Send<IDragHandler>(target, new PointerEventData { delta = delta }, (handler, data) => handler.OnDrag(data));

        /// <summary>To the handlers on the target, else on its nearest parent that has one.</summary>
        private static void Send<T>(GameObject target, PointerEventData data, Action<T, PointerEventData> call)
        {
            if (!target.activeInHierarchy) throw new InvalidOperationException(target.name + " is not active");
            for (Transform transform = target.transform; transform != null; transform = transform.parent)
            {
                T[] handlers = transform.gameObject.components.OfType<T>().Where(handler => !(handler is Behaviour behaviour) || behaviour.enabled).ToArray();
                if (handlers.Length == 0) continue;
                foreach (T handler in handlers) call(handler, data);
                return;
            }
        }
    }

    /// <summary>Reads the prefab text of shared/DESIGN.md into a tree of objects.</summary>
    internal static class Prefab
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Build(string text)
        {
            List<Transform> levels = new List<Transform>();
            Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
            List<(Component, string)> fields = new List<(Component, string)>();
            foreach (string line in text.Split('\n').Select(line => line.TrimEnd('\r')).Where(line => line.Trim().Length > 0))
            {
                int depth = (line.Length - line.TrimStart(' ').Length) / 2;
                string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                GameObject go = new GameObject(words[0], false);
                if (depth == 0) go.SetActive(false);
                else go.transform.SetParent(levels[depth - 1], false);
                levels.RemoveRange(depth, levels.Count - depth);
                levels.Add(go.transform);
                if (!named.ContainsKey(go.name)) named[go.name] = go;
                foreach (string word in words.Skip(1))
                {
                    if (word.StartsWith("@"))
                    {
                        float[] xy = word.Substring(1).Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                        go.transform.localPosition = new Vector3(xy[0], xy[1], 0);
                        continue;
                    }
                    int open = word.IndexOf('(');
                    Component component = (Component)Activator.CreateInstance(FindType(open < 0 ? word : word.Substring(0, open)));
                    go.Attach(component);
                    if (open >= 0) fields.Add((component, word.Substring(open + 1, word.Length - open - 2)));
                }
            }
            foreach ((Component component, string list) in fields)
            {
                foreach (string field in list.Split(';'))
                {
                    int at = field.IndexOf('=');
                    FieldInfo info = null;
                    for (Type type = component.GetType(); info == null; type = type.BaseType)
                    {
                        info = type.GetField(field.Substring(0, at), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    }
                    info.SetValue(component, Value(info.FieldType, field.Substring(at + 1), named));
                }
            }
            GameObject root = levels[0].gameObject;
            Transform.roots.Add(root.transform);
            root.SetActive(true);
            return root;
        }

        private static object Value(Type type, string text, Dictionary<string, GameObject> named)
        {
            if (type.IsArray)
            {
                string[] parts = text.Split(',');
                Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
                for (int i = 0; i < parts.Length; i++) array.SetValue(Value(type.GetElementType(), parts[i], named), i);
                return array;
            }
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(GameObject)) return named[text];
            if (typeof(Component).IsAssignableFrom(type)) return named[text].GetComponent(type);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static Type FindType(string name)
        {
            if (!types.TryGetValue(name, out Type found))
            {
                string stubs = typeof(Component).Assembly.GetName().Name;
                found = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(assembly => assembly == typeof(Component).Assembly || assembly.GetReferencedAssemblies().Any(reference => reference.Name == stubs))
                    .SelectMany(assembly => assembly.GetTypes())
                    .First(type => type.Name == name && typeof(Component).IsAssignableFrom(type));
                types[name] = found;
            }
            return found;
        }
    }
}
