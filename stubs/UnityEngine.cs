// Stand-in for the Unity engine's core (UnityEngine): objects, components and their hierarchy, the
// MonoBehaviour lifecycle in Unity's order, the frame loop that the host drives, coroutines, and the
// small value types the game's scripts use. Not Unity's code: written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";
        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object o) { return !IsNull(o); }
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object b ? this == b : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>
        /// Destroy runs at once here, and destroying a component destroys its whole GameObject.
        /// OnDestroy is never sent, only OnDisable. In Unity, destruction waits until the end of
        /// the frame and removes just the given component.
        /// </summary>
        public static void Destroy(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (!go) return;
            go.SetActive(false);
            go.transform.SetParent(null);
            SceneManager.roots.Remove(go);
            foreach (var c in go.GetComponentsInChildren<Component>(true)) { c.destroyed = true; c.gameObject.destroyed = true; }
        }

        public static void DontDestroyOnLoad(Object o) { ((o as Component)?.gameObject ?? (GameObject)o).dontDestroy = true; }

        /// <summary>
        /// Only a GameObject may be passed here; a Component fails the cast. Unity accepts any
        /// object and returns a clone of the same kind.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone((GameObject)original, parent, map);
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object v && map.TryGetValue(v, out var mapped)) f.SetValue(c, mapped);
            Engine.Refresh(copy);
            return copy;
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            // The clone keeps the source's exact name. Unity appends "(Clone)" to the name of an
            // instantiated root.
            var go = new GameObject(src.name, false) { activeSelf = src.activeSelf };
            go.components.Clear();
            map[src] = go;
            foreach (var c in src.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = go;
                if (k is Behaviour b) b.awake = b.started = b.live = false;
                go.components.Add(k);
                map[c] = k;
            }
            go.transform.children = new List<Transform>();
            go.transform.parent = null;
            go.transform.SetParent(parent);
            foreach (var ch in src.transform.children) Clone(ch.gameObject, go.transform, map);
            return go;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool dontDestroy;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        internal GameObject(string name, bool root)
        {
            this.name = name;
            // Every GameObject here gets a RectTransform, whereas in Unity only UI objects have
            // one and others get a plain Transform.
            components.Add(new RectTransform { gameObject = this });
            if (root) SceneManager.roots.Add(this);
        }
        public GameObject(string name = "New Game Object") : this(name, true) { }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy) && !asset; } }
        internal bool asset { get { var t = transform; while (t.parent != null) t = t.parent; return t.gameObject.isAsset; } }
        internal bool isAsset;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        /// <summary>
        /// The options argument is ignored. Unity logs an error when RequireReceiver finds no
        /// method to call.
        /// </summary>
        public void SendMessage(string methodName, SendMessageOptions options) { foreach (var c in components.ToList()) Engine.Send(c, methodName); }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T c) return c;
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> list, bool all)
        {
            if (!all && !go.activeInHierarchy) return;
            list.AddRange(go.components.OfType<T>());
            foreach (var ch in go.transform.children.ToList()) Collect(ch.gameObject, list, all);
        }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        /// <summary>What the host's look command prints of this component; null for nothing.</summary>
        public virtual string Describe() { return null; }
    }

    public class Behaviour : Component
    {
        internal bool awake, started, live;
        bool _enabled = true;
        public bool enabled { get { return _enabled; } set { _enabled = value; Engine.Refresh(gameObject); } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float start;
        internal int frame;
        internal bool done;

        internal void Step()
        {
            try { done = !routine.MoveNext(); }
            catch (Exception e) { done = true; Debug.LogException(e); }
            wait = done ? null : routine.Current;
            start = Time.time;
            frame = Time.frameCount;
            if (done) Engine.coroutines.Remove(this);
        }

        internal bool Ready()
        {
            if (Time.frameCount == frame) return false;
            if (wait is WaitForSeconds w) return Time.time - start >= w.seconds - 1e-4f;
            if (wait is AsyncOperation op) return op.isDone;
            if (wait is Coroutine c) return c.done;
            // Any other yielded value resumes on the next frame, including WaitForFixedUpdate.
            // Unity resumes that one after the physics step.
            return true;
        }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForFixedUpdate : YieldInstruction { }
    public class AsyncOperation : YieldInstruction { public bool isDone { get; internal set; } }

    /// <summary>The player loop: the host calls Frame once a frame.</summary>
    public static class Engine
    {
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Behaviour> liveBehaviours = new List<Behaviour>();
        /// <summary>True while a scene is being built: no lifecycle message is sent until it ends.</summary>
        internal static bool Loading;

        internal static void Refresh(GameObject go)
        {
            if (Loading || go.destroyed) return;
            foreach (var c in go.components.OfType<Behaviour>().ToList())
            {
                var on = go.activeInHierarchy;
                if (on && !c.awake) { c.awake = true; Send(c, "Awake"); }
                if (on && c.enabled && !c.live && !go.destroyed) { c.live = true; liveBehaviours.Add(c); Send(c, "OnEnable"); }
                else if ((!on || !c.enabled) && c.live) { c.live = false; liveBehaviours.Remove(c); Send(c, "OnDisable"); }
            }
            foreach (var ch in go.transform.children.ToList()) Refresh(ch.gameObject);
        }

        public static void Send(Component c, string message, params object[] args)
        {
            var m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            try { m?.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>
        /// Each frame runs Start, Update, coroutines and tweens only. No FixedUpdate or LateUpdate
        /// is ever sent, unlike Unity.
        /// </summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            SceneManager.LoadPending();
            foreach (var b in liveBehaviours.ToList()) if (b.live && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (var b in liveBehaviours.ToList()) if (b.live && b.started) Send(b, "Update");
            foreach (var co in coroutines.ToList())
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
                else if (co.Ready()) co.Step();
            }
            DG.Tweening.DOTween.Tick(dt);
            Input.Clear();
        }

        /// <summary>Destroys every object and forgets all state, as a new start of the program does.</summary>
        public static void Reset()
        {
            foreach (var go in SceneManager.roots.ToList()) Object.Destroy(go);
            coroutines.Clear();
            liveBehaviours.Clear();
            DG.Tweening.DOTween.KillAll();
            SceneManager.Reset();
            PlayerPrefs.Reload();
            Time.time = 0;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; internal set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;
        public Vector3 position
        {
            // World position is only the sum of local positions here. Parent rotation and scale
            // are ignored, unlike in Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }

        /// <summary>
        /// The local position is kept when reparenting, so the world position changes. Unity's
        /// SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform p)
        {
            if (parent != null) parent.children.Remove(this);
            else SceneManager.roots.Remove(gameObject);
            parent = p;
            if (p != null) p.children.Add(this);
            else if (!gameObject.destroyed) SceneManager.roots.Add(gameObject);
        }

        public void SetSiblingIndex(int i)
        {
            if (parent == null) return;
            parent.children.Remove(this);
            parent.children.Insert(Mathf.Clamp(i, 0, parent.children.Count), this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public Vector2 normalized { get { var m = magnitude; return m > 1e-5f ? new Vector2(x / m, y / m) : zero; } }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01(float v) { return Clamp(v, 0, 1); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float InverseLerp(float a, float b, float v) { return a != b ? Clamp01((v - a) / (b - a)) : 0; }
        public static int Max(int a, int b) { return Math.Max(a, b); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static float value { get { return (float)rng.NextDouble(); } }
        public static int Range(int min, int max) { return rng.Next(min, max); }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static int frameCount;
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Escape, Return }

    /// <summary>Input that the host sets for one frame.</summary>
    public static class Input
    {
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool mouseDown, mouseUp;
        public static int touchCount;
        public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }
        /// <summary>
        /// Only button 0 can report a press here; the other buttons always give false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        internal static void Clear() { keysDown.Clear(); mouseDown = mouseUp = false; touchCount = 0; }
    }

    public static class Application
    {
        public static string productName = "Sample Aquarium";
        public static string identifier = "com.samplestudio.aquarium";
        public static string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "aquarium-data");
        public static string streamingAssetsPath = System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static bool isEditor;
        public static bool isMobilePlatform;
        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
    }

    public static class SystemInfo
    {
        public static string operatingSystem = Environment.OSVersion.ToString();
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[Log] " + message); }
        public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
        public static void LogException(Exception e) { Console.WriteLine("[Exception] " + e.GetType().Name + ": " + e.Message + " at " + e.StackTrace?.Split('\n')[0].Trim()); }
    }

    /// <summary>Prefabs the host registered under their Resources path.</summary>
    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static void Register(string path, GameObject prefab)
        {
            prefab.isAsset = true;
            SceneManager.roots.Remove(prefab);
            assets[path] = prefab;
        }
        public static Object Load(string path) { return assets.TryGetValue(path, out var o) ? o : null; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)] public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
