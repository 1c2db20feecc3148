// Stand-in for the Unity engine's player loop, which Unity itself runs: the scene table, scene
// loads, the lifecycle messages, one frame step, coroutines, Invoke, Instantiate and Destroy,
// input fed from outside and the log. The examples and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStub
{
    public static class Engine
    {
        /// <summary>
        /// Each Step advances time by exactly this sixtieth of a second, unlike Unity, where frame
        /// time follows the real time between frames; Run(1) therefore always means 60 frames.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        internal sealed class Routine { public IEnumerator body; public string name; public float until; public int frame; }
        internal sealed class Timer { public string name; public float at, rate; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static int nextScene = -1;
        static bool loading, held;

        public static readonly List<string> Log = new List<string>();
        public static readonly List<GuiItem> Gui = new List<GuiItem>();
        public static string SceneName { get; private set; }
        public static string DataPath { get; private set; }
        public static bool Quitting { get; internal set; }
        internal static System.Random random = new System.Random();

        public sealed class GuiItem
        {
            public string kind, text, style;
            public Rect rect;
        }

        /// <summary>Forgets every object, scene, input and setting, and reads the PlayerPrefs kept under dataPath.</summary>
        public static void Reset(string dataPath, int? seed = null)
        {
            objects.Clear(); scenes.Clear(); doomed.Clear(); loads.Clear(); Log.Clear(); Gui.Clear();
            nextScene = -1;
            held = false;
            SceneName = "";
            Quitting = false;
            DataPath = dataPath;
            random = seed.HasValue ? new System.Random(seed.Value) : new System.Random();
            Time.Reset();
            Input.Reset();
            UnityEngine.Physics.Reset();
            RenderSettings.skybox = null;
            PlayerPrefs.Load();
        }

        /// <summary>Adds a scene to the build table; its build index is the order of the calls.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>Marks a game object built into a scene as a prefab: it never runs, and Instantiate copies it.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.asset = true;
            return go;
        }

        /// <summary>A background load (async) lets the old scene run one more frame, its progress at 0.9, before the switch.</summary>
        internal static AsyncOperation Load(int index, bool async = false)
        {
            var op = new AsyncOperation();
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene " + index + " couldn't be loaded because it has not been added to the build settings");
                return op;
            }
            nextScene = index;
            held = async;
            loads.Add(op);
            return op;
        }

        internal static AsyncOperation Load(string name, bool async = false)
        {
            return Load(scenes.FindIndex(s => string.Equals(s.Key, name, StringComparison.OrdinalIgnoreCase)), async);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime) && !Quitting; i++) Step();
        }

        /// <summary>One frame: a pending scene load, time, Start, physics, Update, coroutines and Invoke, LateUpdate, OnGUI, then the frame's input and destroyed objects go.</summary>
        public static void Step()
        {
            if (held) held = false;
            else if (nextScene >= 0) LoadNow();
            Time.Advance(FrameTime);
            foreach (MonoBehaviour b in Behaviours())
                if (b.awoken && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Invoke(b, "Start", new object[0], true);
                }
            // Physics is stepped exactly once per frame, before Update, whereas Unity runs its
            // fixed-step physics zero or more times a frame, as elapsed time requires.
            UnityEngine.Physics.Step();
            foreach (Component c in Live<Component>()) c.Tick();
            Broadcast("Update");
            foreach (MonoBehaviour b in Behaviours()) RunTimers(b);
            Broadcast("LateUpdate");
            Gui.Clear();
            // OnGUI is sent once per frame here, whereas Unity calls it several times a frame,
            // once for each IMGUI event such as layout, repaint and input.
            Broadcast("OnGUI");
            Input.EndFrame();
            foreach (var d in doomed.ToArray())
                if (Time.time >= d.Value && doomed.Remove(d)) DestroyNow(d.Key);
        }

        static void LoadNow()
        {
            foreach (GameObject g in objects.ToArray()) DestroyNow(g);
            objects.Clear();
            doomed.Clear();
            UnityEngine.Physics.Reset();
            SceneName = scenes[nextScene].Key;
            Action build = scenes[nextScene].Value;
            nextScene = -1;
            Time.timeSinceLevelLoad = 0;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject g in objects.ToArray()) Wake(g, false);
            foreach (AsyncOperation op in loads) op.isDone = true;
            loads.Clear();
        }

        static IEnumerable<MonoBehaviour> Behaviours() { return Live<MonoBehaviour>().ToList(); }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b && b.started && b.isActiveAndEnabled) Invoke(b, message, new object[0], true);
        }

        static bool InScene(GameObject g) { return g && !g.transform.root.gameObject.asset; }

        /// <summary>Components of type T on the active game objects of the loaded scene.</summary>
        public static IEnumerable<T> Live<T>()
        {
            foreach (GameObject g in objects.ToArray())
                if (InScene(g) && g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        if (c is T t && c) yield return t;
        }

        /// <summary>Every game object of the loaded scene, active or not.</summary>
        public static IEnumerable<GameObject> Objects() { return objects.Where(InScene).ToList(); }

        internal static void Register(GameObject g) { objects.Add(g); }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour b && !loading && InScene(c.go) && c.go.activeInHierarchy) WakeOne(b);
        }

        static void WakeOne(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Invoke(b, "Awake", new object[0], true);
            }
            if (b && b.enabled && b.go.activeInHierarchy) Invoke(b, "OnEnable", new object[0], true);
        }

        static void Wake(GameObject g, bool children)
        {
            if (!InScene(g) || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                if (!b.awoken || children) WakeOne(b);
            if (children)
                foreach (Transform t in g.transform.children.ToArray()) Wake(t.gameObject, true);
        }

        internal static void ActiveChanged(GameObject g, bool active)
        {
            if (loading || !InScene(g)) return;
            if (active)
            {
                Wake(g, true);
                return;
            }
            Sleep(g);
        }

        static void Sleep(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>())
            {
                if (b.awoken && b.enabled) Invoke(b, "OnDisable", new object[0], true);
                b.routines.Clear();
            }
            foreach (Transform t in g.transform.children)
                if (t.gameObject.self) Sleep(t.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour m && !loading && InScene(b.go) && b.go.activeInHierarchy)
            {
                if (!m.enabled) Invoke(m, "OnDisable", new object[0], true);
                else WakeOne(m);
            }
        }

        static MethodInfo Method(Type type, string name, int arguments)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= arguments) return m;
            return null;
        }

        /// <summary>Calls a method by name as Unity's messages do: a method that returns IEnumerator starts as a coroutine, and an exception is logged, not thrown.</summary>
        internal static object Invoke(MonoBehaviour b, string name, object[] args, bool startRoutine)
        {
            MethodInfo m = Method(b.GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                object result = m.Invoke(b, args.Take(m.GetParameters().Length).ToArray());
                if (startRoutine && result is IEnumerator e) StartRoutine(b, e, name);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + b.GetType().Name + "." + name);
                return null;
            }
        }

        internal static void Send(GameObject g, string name, object value, bool requireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                if (Method(b.GetType(), name, 1) != null)
                {
                    received = true;
                    Invoke(b, name, new[] { value }, true);
                }
            if (!received && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static Coroutine StartRoutine(MonoBehaviour b, IEnumerator body, string name)
        {
            var r = new Routine { body = body, name = name };
            b.routines.Add(r);
            Resume(b, r);
            return new Coroutine();
        }

        static void Resume(MonoBehaviour b, Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + " in coroutine " + b.GetType().Name + "." + r.name);
                more = false;
            }
            r.frame = Time.frameCount;
            // Only WaitForSeconds delays a coroutine; any other yielded value, such as
            // WaitForEndOfFrame, WaitUntil or another coroutine, resumes it the next frame,
            // whereas Unity waits for that condition or inner coroutine to finish.
            r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            if (!more) b.routines.Remove(r);
        }

        static void RunTimers(MonoBehaviour b)
        {
            foreach (Timer t in b.timers.ToArray())
                if (b && b.timers.Contains(t) && Time.time >= t.at)
                {
                    if (t.rate > 0) t.at += t.rate;
                    else b.timers.Remove(t);
                    Invoke(b, t.name, new object[0], true);
                }
            foreach (Routine r in b.routines.ToArray())
                if (b && b.routines.Contains(r) && r.frame < Time.frameCount && Time.time >= r.until) Resume(b, r);
        }

        internal static void Destroy(Object o, float delay)
        {
            // Only game objects and components are queued; destroying any other Object, such as a
            // material made at runtime, does nothing here, unlike Unity, which destroys it.
            if (o is GameObject || o is Component) doomed.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
        }

        /// <summary>
        /// Whether by Destroy or by a scene load, objects are only marked destroyed and dropped; no
        /// OnDisable or OnDestroy is sent, unlike Unity, which sends these to the behaviours going
        /// away.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is Component c)
            {
                c.destroyed = true;
                c.go.components.Remove(c);
                return;
            }
            var g = (GameObject)o;
            foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
            foreach (Component part in g.components) part.destroyed = true;
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            g.destroyed = true;
            objects.Remove(g);
        }

        /// <summary>Copies a game object and its children as Instantiate does: serialized fields are copied deep, and references into the copied tree point at the copies.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).go;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = loading;
            loading = true;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, from.GetType(), map);
            }
            finally { loading = wasLoading; }
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            if (!loading) Wake(copy, true);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<object, object> map)
        {
            var to = new GameObject(from.name, from.transform.GetType()) { tag = from.tag, self = from.self };
            map[from] = to;
            map[from.transform] = to.transform;
            to.transform.SetParent(parent, false);
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localRotation = from.transform.localRotation;
            to.transform.localScale = from.transform.localScale;
            foreach (Component c in from.components)
                if (!(c is Transform)) map[c] = to.AddComponent(c.GetType());
            foreach (Transform child in from.transform.children) CopyTree(child.gameObject, to.transform, map);
            return to;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out object copy) ? copy : o;
            Type type = value.GetType();
            if (value is Array array)
            {
                Array a = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) a.SetValue(CopyValue(array.GetValue(i), map), i);
                return a;
            }
            if (value is IList list && type.IsGenericType)
            {
                var l = (IList)Activator.CreateInstance(type);
                foreach (object item in list) l.Add(CopyValue(item, map));
                return l;
            }
            // A field holding a class without Serializable is shared by reference with the
            // original here, whereas Unity does not serialize such a field, so a Unity clone keeps
            // whatever its own initializer gave.
            if (!type.IsDefined(typeof(SerializableAttribute), false)) return value;
            object c = Activator.CreateInstance(type);
            CopyFields(value, c, type, map);
            return c;
        }

        // Input fed from outside: each call runs the frames it takes.

        /// <summary>A tap or click at a screen point: pressed one frame, released the next; an IMGUI button under it fires on the release.</summary>
        public static void Click(float x, float y)
        {
            Input.Pointer(new Vector2(x, y), TouchPhase.Began);
            Step();
            Input.Pointer(new Vector2(x, y), TouchPhase.Ended);
            GUI.click = new Vector2(x, Screen.height - y);
            Step();
        }

        /// <summary>Pressed at the first point, moved to the second the next frame and released there the frame after.</summary>
        public static void Swipe(float x1, float y1, float x2, float y2)
        {
            Input.Pointer(new Vector2(x1, y1), TouchPhase.Began);
            Step();
            Input.Pointer(new Vector2(x2, y2), TouchPhase.Moved);
            Step();
            Input.Pointer(new Vector2(x2, y2), TouchPhase.Ended);
            Step();
        }

        /// <summary>A KeyCode, or else a named button, held for one frame and released the next.</summary>
        public static void Key(string name)
        {
            Hold(name, true);
            Step();
            Hold(name, false);
            Step();
        }

        /// <summary>Holds (or releases) a KeyCode or a named button from the next frame on.</summary>
        public static void Hold(string name, bool pressed) { Input.Hold(name, pressed); }
    }
}
