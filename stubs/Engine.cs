// Stand-in for the Unity engine (UnityEngine): objects, components, transforms, behaviours and the
// messages that the engine sends them, and the registry of the loaded scene. Engine is the host's
// side of it, what Unity's player loop does: it loads scenes through the builders registered for
// them, runs frames of 1/30 s, holds the input and delivers what the host reports. No physics
// engine and no renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Finds active objects only, in the order they joined the scene: kept objects come first.
        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        public static Object Instantiate(Object original) => Engine.Copy((GameObject)original, null);

        // The object leaves the scene at the end of the frame; until then it is inactive.
        public static void Destroy(Object obj) => ((GameObject)obj).Destroy();

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.Objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component, new()
        {
            // In Unity, AddComponent on an active object calls the new script's Awake at once.
            // This stub adds the component silently, and Awake waits for Engine.Wake.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        // Depth first, this object before its children, active objects only.
        public T GetComponentInChildren<T>() where T : class
        {
            if (!activeInHierarchy) return null;
            return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// A tag that no object carries gives null here, whereas Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();

        internal void Destroy()
        {
            // Unlike Unity, where the object stays active until its removal, this flag makes
            // activeInHierarchy false at once for the object and all its children.
            destroyed = true;
            foreach (Transform child in transform.children) child.gameObject.Destroy();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
    }

    // A parent's position and rotation carry to its children; its scale does not.
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 up => rotation * new Vector3(0, 1, 0);
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
    }

    public static class Engine
    {
        public const float FrameTime = 1f / 30;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static int Scene { get; private set; }
        public static bool QuitRequested { get; internal set; }
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        internal static int? sceneToLoad;
        static bool building;

        public static void Register(int scene, Action build) => builders[scene] = build;

        public static void SetAxis(string axis, float value) => axes[axis] = value;

        // The key is down during the next frame.
        public static void PressKey(KeyCode key) => keysNext.Add(key);

        // Lets go of the input and forgets a pending load and a quit.
        public static void Reset()
        {
            axes.Clear();
            keysNext.Clear();
            sceneToLoad = null;
            QuitRequested = false;
        }

        // Takes a new object out of the scene: an asset that Instantiate copies.
        public static void Prefab(GameObject prefab)
        {
            Objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children) Prefab(child.gameObject);
        }

        // Every object not kept with DontDestroyOnLoad goes; the scene's builder runs, then Awake.
        public static void Load(int scene)
        {
            foreach (GameObject go in Objects.Where(o => o.transform.parent == null && !o.kept)) go.Destroy();
            RemoveDestroyed();
            Scene = scene;
            building = true;
            builders[scene]();
            building = false;
            foreach (GameObject go in Objects.Where(o => o.transform.parent == null).ToList()) Wake(go);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++)
            {
                keysDown = keysNext;
                keysNext = new HashSet<KeyCode>();
                foreach (MonoBehaviour b in Live().Where(b => !b.started))
                {
                    // Start is marked done even when Call skips a disabled behaviour, so such a
                    // behaviour never gets Start. Unity calls Start once the behaviour is first
                    // enabled.
                    b.started = true;
                    Call(b, "Start");
                }
                if (Time.timeScale > 0)
                {
                    // FixedUpdate runs exactly once per frame, before Update. In Unity, the number
                    // of calls per frame follows the fixed timestep.
                    foreach (MonoBehaviour b in Live()) Call(b, "FixedUpdate");
                    foreach (Rigidbody body in Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null && !r.isKinematic))
                        body.position += body.velocity * Time.deltaTime;
                }
                foreach (MonoBehaviour b in Live()) Call(b, "Update");
                EndOfFrame();
            }
        }

        // Destroyed objects leave the scene, then a requested scene loads.
        public static void EndOfFrame()
        {
            RemoveDestroyed();
            if (sceneToLoad is int scene)
            {
                sceneToLoad = null;
                Load(scene);
            }
        }

        // Calls the message, public or private, on each behaviour of the target.
        public static void Send(GameObject target, string message, object argument)
        {
            foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>()) Call(b, message, argument);
        }

        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>().Where(b => !b.awake))
            {
                // A disabled behaviour is marked awake but Call skips it, so it never gets Awake.
                // Unity calls Awake on an active object's scripts even when they are disabled.
                b.awake = true;
                Call(b, "Awake");
            }
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components)
            {
                Component clone = component.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) b.awake = b.started = false;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
            if (parent == null) Wake(copy);
            return copy;
        }

        static List<MonoBehaviour> Live() =>
            Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        // A behaviour that was switched off, or whose object was, gets no frame messages.
        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            if (!b.gameObject.activeInHierarchy || (!b.enabled && args.Length == 0)) return;
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == args.Length)
                method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void RemoveDestroyed()
        {
            foreach (GameObject go in Objects.Where(o => o.destroyed).ToList())
            {
                Objects.Remove(go);
                go.transform.parent = null;
            }
        }
    }
}
