// Stand-in for the Unity engine so that the scripts run outside the editor: the object model,
// the frame loop with its messages and coroutines, time, input and logging. Plain behaviour only;
// no rendering. EngineHost is the part a host program drives (scenes by name, one frame a call).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { public string menuName { get; set; } }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject) EngineHost.destroyQueue.Add(gameObject);
        }

        public static T FindObjectOfType<T>() where T : Object =>
            EngineHost.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool isActive = true;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineHost.objects.Add(this);
        }

        public bool activeSelf => isActive;
        public bool activeInHierarchy => isActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active { get => activeSelf; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (isActive == value) return;
            isActive = value;
            EngineHost.Print(EngineHost.PathOf(this) + (value ? " shown" : " hidden"));
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            if (component is Behaviour behaviour) EngineHost.pending.Add(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public bool CompareTag(string value) => tag == value;

        public static GameObject FindGameObjectWithTag(string value) =>
            EngineHost.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == value);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string value) => gameObject.CompareTag(value);
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { if (isEnabled != value) { isEnabled = value; EnabledChanged(); } }
        }
        internal virtual void EnabledChanged() { }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => EngineHost.coroutines.RemoveAll(c => c.routine == routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }

    public sealed class Coroutine
    {
        internal Behaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int steppedInFrame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Print(message?.ToString());
        public static void LogError(object message) => EngineHost.Print("error: " + message);
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class Time
    {
        internal static double now;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        public static float time => (float)now;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, LeftAlt,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        internal static float mouseX, mouseY;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(name.Length == 1 && char.IsDigit(name[0]) ? KeyCode.Alpha0 + (name[0] - '0') : Enum.Parse<KeyCode>(name, true));
        public static bool GetButtonDown(string button) => button == "Jump" && GetKeyDown(KeyCode.Space);

        public static float GetAxis(string axis) => axis switch
        {
            "Horizontal" => (GetKey(KeyCode.D) ? 1f : 0f) - (GetKey(KeyCode.A) ? 1f : 0f),
            "Vertical" => (GetKey(KeyCode.W) ? 1f : 0f) - (GetKey(KeyCode.S) ? 1f : 0f),
            "Mouse X" => mouseX,
            "Mouse Y" => mouseY,
            _ => throw new ArgumentException("Input Axis " + axis + " is not set up."),
        };
    }

    /// <summary>
    /// What the engine's player does around the scripts: scenes registered by name, one frame a call
    /// of Frame, and what a player would see or hear printed to standard output.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> pending = new List<Behaviour>();
        internal static readonly List<Behaviour> live = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static string sceneToLoad;
        internal static string activeScene = "";

        public static bool quitRequested { get; internal set; }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Loads a scene now, as the player does with the first scene.</summary>
        public static void LoadScene(string name)
        {
            sceneToLoad = name;
            LoadPendingScene();
        }

        /// <summary>Runs one frame with these keys held and this mouse movement.</summary>
        public static void Frame(IEnumerable<KeyCode> keys = null, float mouseX = 0f, float mouseY = 0f)
        {
            Input.heldBefore = Input.held;
            Input.held = new HashSet<KeyCode>(keys ?? Enumerable.Empty<KeyCode>());
            Input.mouseX = mouseX;
            Input.mouseY = mouseY;
            Time.deltaTime = Time.timeScale / 60f;
            Time.now += Time.deltaTime;
            Time.frameCount++;

            List<Behaviour> starting = pending.Where(b => b.gameObject.activeInHierarchy).ToList();
            pending.RemoveAll(starting.Contains);
            foreach (Behaviour behaviour in starting)
            {
                Send(behaviour, "Awake");
                if (behaviour.enabled) Send(behaviour, "OnEnable");
            }
            foreach (Behaviour behaviour in starting) if (behaviour.enabled) Send(behaviour, "Start");
            live.AddRange(starting);

            foreach (Behaviour behaviour in live.ToList())
                if (!behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy) Send(behaviour, "Update");

            foreach (Coroutine coroutine in coroutines.ToList())
                if (coroutine.steppedInFrame != Time.frameCount && Time.now >= coroutine.resumeAt - 1e-6
                    && (coroutine.owner == null || coroutine.owner.gameObject.activeInHierarchy))
                    Step(coroutine);

            CheckTriggers();

            foreach (GameObject gameObject in destroyQueue.ToList()) Remove(gameObject);
            destroyQueue.Clear();
            LoadPendingScene();
        }

        internal static Coroutine StartCoroutine(Behaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        private static void Step(Coroutine coroutine)
        {
            coroutine.steppedInFrame = Time.frameCount;
            bool running;
            try { running = coroutine.routine.MoveNext(); }
            catch (Exception e) { Print("error: " + e.GetType().Name + ": " + e.Message); running = false; }
            if (!running) { coroutines.Remove(coroutine); return; }
            coroutine.resumeAt = coroutine.routine.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
        }

        private static void CheckTriggers()
        {
            List<Collider> colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Collider>().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Vector3.Distance(a.WorldCenter, b.WorldCenter) <= a.Radius + b.Radius)
                        now.Add((a, b));
                }
            foreach ((Collider a, Collider b) in now.Where(pair => !touching.Contains(pair)).ToList())
            {
                foreach (Behaviour behaviour in a.gameObject.components.OfType<Behaviour>().ToList()) Send(behaviour, "OnTriggerEnter", b);
                foreach (Behaviour behaviour in b.gameObject.components.OfType<Behaviour>().ToList()) Send(behaviour, "OnTriggerEnter", a);
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        private static void Remove(GameObject gameObject)
        {
            foreach (Transform child in objects.Where(o => o.transform.parent == gameObject.transform).Select(o => o.transform).ToList())
                Remove(child.gameObject);
            foreach (Behaviour behaviour in gameObject.components.OfType<Behaviour>())
            {
                if (live.Remove(behaviour) && behaviour.enabled) Send(behaviour, "OnDisable");
                pending.Remove(behaviour);
                behaviour.destroyed = true;
            }
            coroutines.RemoveAll(c => c.owner != null && c.owner.gameObject == gameObject);
            gameObject.destroyed = true;
            objects.Remove(gameObject);
        }

        private static void LoadPendingScene()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            if (name == null) return;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null).ToList()) Remove(gameObject);
            objects.Clear();
            pending.Clear();
            coroutines.RemoveAll(c => c.owner != null);
            touching.Clear();
            destroyQueue.Clear();
            activeScene = name;
            Print("scene: " + name);
            build();
        }

        private static void Send(Behaviour behaviour, string message, params object[] args)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(Object); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(type, message)] = method;
            }
            if (method == null || method.GetParameters().Length != args.Length) return;
            try { method.Invoke(behaviour, args); }
            catch (TargetInvocationException e) { Print("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
        }

        /// <summary>Every object of the loaded scene, in the order it was made.</summary>
        public static IReadOnlyList<GameObject> SceneObjects => objects;

        public static string PathOf(GameObject gameObject) =>
            gameObject.transform.parent == null ? gameObject.name : PathOf(gameObject.transform.parent.gameObject) + "/" + gameObject.name;

        public static void Print(string line) => Console.WriteLine(line);
    }
}
