// Stand-in for the Unity engine (Unity 4 API), not the engine: the scene of GameObjects, their
// components, and the engine's own part that calls the scripts. Only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
    public class Object {
        public string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// Destruction takes effect at once here, whereas Unity's Destroy takes effect after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(Object o) {
            if (o is GameObject go) {
                foreach (Transform t in go.transform.GetComponentsInChildren<Transform>()) {
                    t.gameObject.destroyed = true;
                    t.gameObject.components.ForEach(c => c.destroyed = true);
                    Engine.scene.Remove(t.gameObject);
                }
            } else if (o is Component c) {
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        // Every object is kept for the session: one scene is ever loaded.
        public static void DontDestroyOnLoad(Object o) { }

        /// <summary>
        /// Clones the whole hierarchy with its components' field values and wakes the clone at once.
        /// </summary>
        public static Object Instantiate(Object original) {
            GameObject clone = Clone((GameObject)original, null);
            clone.name += "(Clone)";
            // Every behaviour in the copy is awoken, including those on inactive objects; Unity
            // delays Awake until the object is active.
            foreach (MonoBehaviour b in clone.transform.GetComponentsInChildren<MonoBehaviour>()) {
                Engine.Awake(b);
            }
            return clone;
        }

        static GameObject Clone(GameObject original, Transform parent) {
            GameObject go = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Skip(1)) {
                // This is a shallow copy, so a field that points into the original hierarchy still
                // points there, where Unity redirects it to the clone's matching object.
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                if (copy is MonoBehaviour b) b.awoken = b.started = false;
                go.components.Add(copy);
            }
            foreach (Transform child in original.transform.children) {
                Clone(child.gameObject, go.transform);
            }
            return go;
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        /// <summary>
        /// Only the flag changes; Unity would also call OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// An unknown tag gives an empty array here, while Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.scene.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
        public AudioSource audio => GetComponent<AudioSource>();

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;
    }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        public Transform parent {
            get => parentTransform;
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// World position: the parents' positions added, scale and rotation aside.
        /// </summary>
        public Vector3 position {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>
        /// Only a direct child with this exact name matches, whereas Unity's Find also accepts a
        /// path such as "a/b".
        /// </summary>
        public Transform FindChild(string name) => children.FirstOrDefault(t => t.gameObject.name == name);

        public void Translate(Vector3 translation) { position = position + translation; }

        public T[] GetComponentsInChildren<T>() where T : Component =>
            gameObject.components.OfType<T>().Concat(children.SelectMany(t => t.GetComponentsInChildren<T>())).ToArray();
    }

    /// <summary>
    /// The engine's own part, for the host: the scene, its frames, and the messages it delivers.
    /// </summary>
    public static class Engine {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        public static bool quitRequested;

        public static IEnumerable<GameObject> Objects => scene.Where(go => go.activeInHierarchy);

        /// <summary>
        /// A fresh start of the program: every object of the last scene is gone, time restarts and
        /// PlayerPrefs are read again from their file.
        /// </summary>
        public static void Reset() {
            foreach (GameObject go in scene.ToArray()) Object.Destroy(go);
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.SetKeys();
            Input.SetTouches();
            Physics2D.ignored.Clear();
            GUI.drawn.Clear();
            quitRequested = false;
            PlayerPrefs.Reload();
        }

        /// <summary>
        /// Takes a hierarchy out of the scene, as a prefab asset that only Instantiate copies.
        /// </summary>
        public static void MakePrefab(GameObject prefab) {
            foreach (Transform t in prefab.transform.GetComponentsInChildren<Transform>()) scene.Remove(t.gameObject);
        }

        /// <summary>
        /// One frame: Awake for new behaviours, Start once for enabled ones, then Update and OnGUI.
        /// </summary>
        public static void Frame() {
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            GUI.drawn.Clear();
            MonoBehaviour[] all = Objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour b in all) if (b.gameObject.activeInHierarchy) Awake(b);
            foreach (MonoBehaviour b in all) {
                if (b.enabled && !b.started && b.gameObject.activeInHierarchy) {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            // Only Update and OnGUI run, each once per frame; FixedUpdate, LateUpdate and
            // coroutines are never called here, though Unity drives them all.
            foreach (string message in new[] { "Update", "OnGUI" }) {
                foreach (MonoBehaviour b in all) {
                    if (b.enabled && b.started && b.gameObject.activeInHierarchy) Call(b, message);
                }
            }
            Input.EndFrame();
        }

        internal static void Awake(MonoBehaviour b) {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        /// <summary>
        /// Delivers an event such as OnMouseDown or OnTriggerEnter2D to the object's behaviours.
        /// </summary>
        public static void Send(GameObject go, string message, params object[] args) {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) {
                // Only enabled behaviours receive the event here, whereas Unity sends trigger and
                // collision events to disabled behaviours too.
                if (b.enabled && go.activeInHierarchy) Call(b, message, args);
            }
        }

        static void Call(MonoBehaviour b, string message, params object[] args) {
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo method)) {
                method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(b.GetType(), message)] = method;
            }
            try {
                method?.Invoke(b, method.GetParameters().Length == 0 ? null : args);
            } catch (TargetInvocationException e) {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
