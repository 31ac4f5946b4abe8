// A plain stand-in for the Unity engine: the host loop. The example and the tests play Unity's part
// through this class: they register scene builders, load scenes, set input and run frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        public const float FixedStep = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour mb, string method, double due)> timers = new List<(MonoBehaviour, string, double)>();
        internal static bool building;
        internal static double time;
        static double fixedTime;
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int? nextScene;
        static Collider2D hover, pressed;

        public static int scene { get; private set; }
        public static int frame { get; private set; }

        /// <summary>Forgets scenes, saved prefs, input and time, as a fresh start of the game.</summary>
        public static void Reset()
        {
            Unload();
            builders.Clear();
            PlayerPrefs.prefs.Clear();
            Time.timeScale = 1;
            time = fixedTime = 0;
            frame = 0;
            nextScene = null;
            Input.Clear();
            Handheld.vibrations = 0;
            SetScreen(1920, 1080);
            AndroidDevice.Reset();
        }

        public static void Register(int index, Action build) => builders[index] = build;

        /// <summary>Unloads the scene and builds scene index now; its objects then wake.</summary>
        public static void Load(int index)
        {
            Unload();
            scene = index;
            building = true;
            try { if (builders.TryGetValue(index, out Action b)) b(); }
            finally { building = false; }
            foreach (GameObject g in objects.ToList())
                if (g.activeInHierarchy) Wake(g);
        }

        /// <summary>Marks a built object as an asset (a prefab): it is not in the scene but can be cloned.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.asset = true;
            return go;
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void Key(KeyCode key, bool down) => Input.SetKey(key, down);
        public static void Pointer(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

        public static void Pointer(float x, float y, bool down)
        {
            Pointer(x, y);
            Input.SetButton(down);
        }

        public static void Tilt(float x, float y, float z) => Input.acceleration = new Vector3(x, y, z);
        public static void Touches(params Touch[] touches) => Input.touches = touches;

        public static void Focus(bool focus)
        {
            foreach (MonoBehaviour mb in Live()) Call(mb, "OnApplicationFocus", focus);
        }

        public static void Frames(int count, float dt = FixedStep)
        {
            for (int i = 0; i < count; i++) Frame(dt);
        }

        public static void Seconds(float seconds) => Frames((int)Math.Round(seconds / FixedStep));

        /// <summary>One frame: Start, FixedUpdate and physics steps, pointer messages, Update, Invoke
        /// timers, LateUpdate, destroys, then a requested scene load.</summary>
        public static void Frame(float dt = FixedStep)
        {
            frame++;
            Input.Begin();
            Time.deltaTime = dt * Time.timeScale;
            Starts();
            fixedTime += Time.deltaTime;
            // Fixed steps catch up with no limit, unlike Unity, which caps one frame's time at
            // Time.maximumDeltaTime.
            while (fixedTime >= FixedStep - 1e-6)
            {
                fixedTime -= FixedStep;
                float d = Time.deltaTime;
                Time.deltaTime = FixedStep;
                Send("FixedUpdate");
                Physics2D.Step(FixedStep);
                Time.deltaTime = d;
                Starts();
            }
            PointerMessages();
            Starts();
            Send("Update");
            time += Time.deltaTime;
            Timers();
            Send("LateUpdate");
            Flush();
            Input.End();
            if (nextScene is int s)
            {
                nextScene = null;
                Load(s);
            }
        }

        internal static void RequestLoad(int index) => nextScene = index;

        /// <summary>
        /// Unloading disables scripts and marks all objects destroyed but sends no OnDestroy, which
        /// Unity sends to each script of an unloaded scene.
        /// </summary>
        static void Unload()
        {
            foreach (GameObject g in objects.Where(g => g.activeInHierarchy).ToList())
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Deactivate(mb);
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            timers.Clear();
            doomed.Clear();
            Physics2D.Clear();
            hover = pressed = null;
        }

        static IEnumerable<MonoBehaviour> Live() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>()
                .Where(m => m.live).ToList();

        static void Starts()
        {
            foreach (MonoBehaviour mb in Live())
                if (mb.live && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in Live())
                if (mb.live && mb.started) Call(mb, message);
        }

        internal static void Message(GameObject go, string message, object arg = null)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.live) Call(mb, message, arg);
        }

        static void Timers()
        {
            while (true)
            {
                int i = timers.FindIndex(t => t.due <= time + 1e-6);
                if (i < 0) return;
                var t = timers[i];
                timers.RemoveAt(i);
                if (!t.mb.destroyed && t.mb.gameObject.activeInHierarchy) Call(t.mb, t.method);
            }
        }

        static void PointerMessages()
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            Collider2D hit = Physics2D.TopAt(cam.ScreenToWorldPoint(Input.mousePosition));
            // Only OnMouseEnter is sent when the pointer moves onto a collider; Unity also sends
            // OnMouseOver each frame and OnMouseExit on leaving, which this stub never sends.
            if (hit != hover)
            {
                hover = hit;
                if (hit != null) Message(hit.gameObject, "OnMouseEnter");
            }
            if (Input.GetMouseButtonDown(0) && hit != null)
            {
                pressed = hit;
                Message(hit.gameObject, "OnMouseDown");
            }
            else if (Input.GetMouseButton(0) && pressed != null) Message(pressed.gameObject, "OnMouseDrag");
            if (Input.GetMouseButtonUp(0) && pressed != null)
            {
                Collider2D p = pressed;
                pressed = null;
                Message(p.gameObject, "OnMouseUp");
                if (hit == p) Message(p.gameObject, "OnMouseUpAsButton");
            }
        }

        /// <summary>Calls a message method by name, private or public, up the class chain.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg = null)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            if (m == null) return false;
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.live && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.live = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Deactivate(MonoBehaviour mb)
        {
            if (!mb.live) return;
            mb.live = false;
            Call(mb, "OnDisable");
        }

        internal static void ActiveChanged(GameObject g, bool active)
        {
            if (building) return;
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                if (active) Activate(mb); else Deactivate(mb);
        }

        static void Wake(GameObject root)
        {
            foreach (GameObject g in Subtree(root))
                if (g.activeInHierarchy)
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Activate(mb);
        }

        internal static List<GameObject> Subtree(GameObject g)
        {
            var list = new List<GameObject> { g };
            foreach (Transform c in g.transform.children.ToList()) list.AddRange(Subtree(c.gameObject));
            return list;
        }

        internal static void Destroy(Object o) => doomed.Add(o);

        /// <summary>
        /// Destroyed scripts get OnDisable but no OnDestroy, unlike Unity.
        /// </summary>
        static void Flush()
        {
            foreach (Object o in doomed.ToList())
            {
                if (o.destroyed) continue;
                if (o is GameObject g)
                {
                    foreach (GameObject d in Subtree(g))
                    {
                        foreach (Component c in d.components)
                        {
                            if (c is MonoBehaviour mb) Deactivate(mb);
                            c.destroyed = true;
                        }
                        d.destroyed = true;
                        objects.Remove(d);
                    }
                    g.transform.up?.children.Remove(g.transform);
                }
                else if (o is Component c)
                {
                    if (c is MonoBehaviour mb) Deactivate(mb);
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            doomed.Clear();
        }

        /// <summary>Instantiate: clones the object with its components and children. Public fields
        /// are copied, the others start as a new script's; references inside the clone point into it.</summary>
        internal static GameObject Clone(GameObject src)
        {
            var map = new Dictionary<Object, Object>();
            var made = new List<Component>();
            GameObject go = CloneTree(src, null, map, made);
            go.name = src.name + "(Clone)";
            foreach (Component c in made)
            {
                Remap(c, map);
                c.Cloned();
            }
            if (!building && go.activeInHierarchy) Wake(go);
            return go;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, self = src.self };
            Transform t = go.transform, st = src.transform;
            t.localPosition = st.localPosition;
            t.localScale = st.localScale;
            t.eulerAngles = st.eulerAngles;
            if (parent != null)
            {
                t.up = parent;
                parent.children.Add(t);
            }
            map[src] = go;
            map[st] = t;
            foreach (Component sc in src.components.Skip(1))
            {
                var c = (Component)sc.CloneRaw();
                c.gameObject = go;
                if (c is MonoBehaviour mb)
                {
                    mb.awoken = mb.started = mb.live = false;
                    object fresh = Activator.CreateInstance(c.GetType());
                    // Private fields marked SerializeField are reset too, unlike in Unity's
                    // Instantiate, which copies them.
                    foreach (FieldInfo f in Fields(c.GetType()).Where(f => !f.IsPublic)) f.SetValue(c, f.GetValue(fresh));
                }
                go.components.Add(c);
                map[sc] = c;
                made.Add(c);
            }
            foreach (Transform ch in st.children) CloneTree(ch.gameObject, t, map, made);
            return go;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t.Assembly != typeof(Host).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>
        /// Only single references and arrays are remapped, so references inside a List keep
        /// pointing at the source; Unity remaps serialized lists too.
        /// </summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                object v = f.GetValue(c);
                if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(c, m);
                else if (v is Object[] arr && arr.Any(x => x is not null && map.ContainsKey(x)))
                {
                    var copy = (Object[])arr.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        if (copy[i] is not null && map.TryGetValue(copy[i], out Object mi)) copy[i] = mi;
                    f.SetValue(c, copy);
                }
            }
        }
    }
}
