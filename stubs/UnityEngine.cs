// Stand-in for Unity's engine and UI, so that the game's scripts run outside Unity.
// It holds only the members that the scripts, the game's classes and the example call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        static readonly List<GameObject> pending = new List<GameObject>();

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = Clone(original, parent);
            copy.name += "(Clone)";
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            // Components are copied member by member, so reference fields such as a Toggle's
            // onValueChanged are shared with the original, where Unity gives the copy its own.
            foreach (Component c in original.components)
                if (!(c is Transform)) copy.components.Add(c.CloneFor(copy));
            foreach (Transform child in original.transform.children)
                Clone(child.gameObject, copy.transform);
            copy.transform.SetParent(parent);
            return copy;
        }

        // As in Unity, the object goes at the end of the frame.
        public static void Destroy(GameObject obj) => pending.Add(obj);

        // Called by the host when a frame ends.
        public static void EndOfFrame()
        {
            // Unlike Unity, which destroys the object and makes it compare equal to null, this
            // stub only detaches it from its parent; the object and its components keep working.
            foreach (GameObject g in pending) g.transform.SetParent(null);
            pending.Clear();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;
        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal virtual Component CloneFor(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Matches a direct child's name only; Unity's Find also takes '/'-separated paths.
        /// </summary>
        public Transform Find(string n) => children.Find(c => c.gameObject.name == n);

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class MonoBehaviour : Component { }
    public class Sprite : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            return systemTypeInstance == typeof(Sprite) && File.Exists(file) ? new Sprite { name = path } : null;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json here writes classes without [Serializable] and dictionaries, where
        /// Unity's JsonUtility skips fields of non-serializable types and does not handle
        /// dictionaries.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            IgnoreReadOnlyProperties = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    // Kept in PlayerPrefs.json in the working folder.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.json";
        static Dictionary<string, string> store;
        static Dictionary<string, string> Store => store ??= File.Exists(file)
            ? JsonUtility.FromJson<Dictionary<string, string>>(File.ReadAllText(file))
            : new Dictionary<string, string>();

        public static string GetString(string key) => Store.TryGetValue(key, out string v) ? v : "";
        public static void SetString(string key, string value) => Store[key] = value;
        public static bool HasKey(string key) => Store.ContainsKey(key);
        public static void DeleteKey(string key) => Store.Remove(key);
        public static void Save() => File.WriteAllText(file, JsonUtility.ToJson(Store));
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> calls = new List<Action>();
        public void AddListener(Action call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (Action a in calls.ToArray()) a(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<Action<T0>> calls = new List<Action<T0>>();
        public void AddListener(Action<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (Action<T0> a in calls.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : MonoBehaviour { public string text = ""; }
    public class Image : MonoBehaviour { public Sprite sprite; }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;

        internal override Component CloneFor(GameObject owner)
        {
            Button b = (Button)base.CloneFor(owner);
            b.onClick = new UnityEvent();
            return b;
        }
    }

    public class Toggle : MonoBehaviour
    {
        /// <summary>
        /// Setting isOn raises nothing here; Unity's setter invokes onValueChanged.
        /// </summary>
        public bool isOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// Unity clamps value to minValue..maxValue; this stub stores it as given.
        /// </summary>
        public float minValue, maxValue, value;
    }
}
