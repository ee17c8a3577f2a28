// Stand-in for the Unity engine: the host's side, which the engine itself would be. It runs a frame,
// takes the next frame's input, builds levels through the builders registered for them, keeps
// prefabs out of the scene and keeps what OnGUI drew. example/ and the tests use it; the scripts don't.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.04f;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<string> drawn = new List<string>();
        internal static int? pendingLevel;

        static readonly List<(MonoBehaviour owner, IEnumerator routine, float time, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        static readonly SortedDictionary<int, Touch> held = new SortedDictionary<int, Touch>();
        static readonly SortedDictionary<int, Touch> touchEvents = new SortedDictionary<int, Touch>();
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        static Vector2? click, nextClick;
        static int frame;
        static bool quiet;
        static string prefsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "PlayerPrefs.txt");

        public static bool HasQuit { get; internal set; }
        public static IReadOnlyList<string> Drawn => drawn;
        public static string PrefsPath
        {
            get => prefsPath;
            set { prefsPath = value; PlayerPrefs.Reload(); }
        }

        // What the device reports.
        public static void SetScreen(int width, int height, float dpi)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.dpi = dpi;
        }
        public static void SetPlatform(RuntimePlatform platform) => Application.platform = platform;
        public static void SetGyroscope(bool supported) => SystemInfo.supportsGyroscope = supported;

        // Input for the next frame. Clicks are GUI points (origin at the top left); touches are screen
        // pixels (origin at the bottom left) and stay held, stationary, until they end.
        public static void Key(KeyCode key) => nextKeys.Add(key);
        public static void Click(float x, float y) => nextClick = new Vector2(x, y);
        public static void Touch(int id, TouchPhase phase, float x, float y) =>
            touchEvents[id] = new Touch { fingerId = id, phase = phase, position = new Vector2(x, y) };
        public static void Tilt(Vector3 acceleration) => Input.acceleration = acceleration;
        public static void Gyro(Quaternion attitude) => Input.gyro.reading = attitude;

        public static void Register(int level, Action build) => levels[level] = build;

        // Starts the game on a level, with the clock and the input at zero.
        public static void Begin(int level)
        {
            frame = 0;
            Time.time = 0;
            HasQuit = false;
            held.Clear();
            touchEvents.Clear();
            nextKeys.Clear();
            nextClick = null;
            Load(level);
        }

        // Takes a built object and its children out of the scene, to be instantiated later.
        public static void MakePrefab(GameObject prefab)
        {
            scene.Remove(prefab);
            foreach (Transform child in prefab.transform.children) MakePrefab(child.gameObject);
        }

        public static void Frame()
        {
            frame++;
            // The clock advances by exactly FrameTime every frame here, so deltaTime is always
            // 0.04; in Unity it is the measured duration of the last frame.
            Time.deltaTime = FrameTime;
            Time.time = frame * FrameTime;
            TakeInput();

            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Triggers();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
                if (behaviour.enabled) Call(behaviour, "Update");
            foreach (var invoke in invokes.Where(i => Time.time >= i.time - 0.0001f).ToList())
            {
                invokes.Remove(invoke);
                if (!Call(invoke.owner, invoke.method))
                    Say("error: Trying to Invoke method: " + invoke.method + " couldn't be called.");
            }
            foreach (var routine in routines.Where(r => frame > r.frame && Time.time >= r.time - 0.0001f).ToList())
            {
                routines.Remove(routine);
                if (!routine.owner.gameObject.destroyed) Step(routine.owner, routine.routine);
            }
            drawn.Clear();
            // OnGUI runs once per frame here; Unity calls it once per GUI event, for layout and
            // repaint at least, so there it usually runs more than once a frame.
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.enabled) Call(behaviour, "OnGUI");
            click = null;
            EndOfFrame();
        }

        static void TakeInput()
        {
            keys.Clear();
            keys.UnionWith(nextKeys);
            nextKeys.Clear();
            click = nextClick;
            nextClick = null;
            List<Touch> touches = new List<Touch>();
            foreach (int id in held.Keys.Union(touchEvents.Keys).OrderBy(i => i).ToList())
            {
                Touch touch = touchEvents.TryGetValue(id, out Touch e) ? e : held[id];
                if (!touchEvents.ContainsKey(id)) touch.phase = TouchPhase.Stationary;
                touch.deltaPosition = touch.phase == TouchPhase.Moved && held.ContainsKey(id) ? touch.position - held[id].position : Vector2.zero;
                touches.Add(touch);
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) held.Remove(id);
                else held[id] = touch;
            }
            touchEvents.Clear();
            Input.touches = touches.ToArray();
        }

        static List<MonoBehaviour> Behaviours() =>
            scene.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        // OnTriggerEnter reaches both objects in the frame that a collider first overlaps a trigger.
        static void Triggers()
        {
            List<Collider> colliders = scene.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<Collider>()).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Here any overlapping pair in which one collider is a trigger fires
                    // OnTriggerEnter; Unity also needs a Rigidbody or a CharacterController on one
                    // of the two.
                    if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (overlaps.Contains((a, b))) continue;
                    foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(behaviour, "OnTriggerEnter", b);
                    foreach (MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(behaviour, "OnTriggerEnter", a);
                }
            overlaps = now;
        }

        static void EndOfFrame()
        {
            foreach (var due in destroyQueue.Where(d => Time.time >= d.time - 0.0001f).ToList())
            {
                destroyQueue.Remove(due);
                Object obj = due.obj;
                if (obj is GameObject go && !go.destroyed)
                {
                    Say("destroyed " + go.name);
                    go.transform.parent?.children.Remove(go.transform);
                    DestroyTree(go);
                }
                else if (obj is Component component)
                {
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                }
            }
            if (pendingLevel is int level)
            {
                pendingLevel = null;
                Load(level);
            }
        }

        static void DestroyTree(GameObject go)
        {
            go.destroyed = true;
            foreach (Component component in go.components) component.destroyed = true;
            foreach (Transform child in go.transform.children) DestroyTree(child.gameObject);
            scene.Remove(go);
        }

        static void Load(int level)
        {
            foreach (GameObject go in scene.ToList()) DestroyTree(go);
            routines.Clear();
            invokes.Clear();
            overlaps.Clear();
            destroyQueue.Clear();
            drawn.Clear();
            quiet = true;
            try { levels[level](); }
            finally { quiet = false; }
            Say("level " + level + " loaded");
        }

        internal static void Add(GameObject go)
        {
            scene.Add(go);
            Say("made " + go.name);
        }

        internal static void Say(string message)
        {
            if (!quiet) Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,6:F2} {1}", Time.time, message));
        }

        // Calls a method of the behaviour by its name, private ones too, as the engine does; an
        // exception is written out and the frame goes on.
        internal static bool Call(MonoBehaviour behaviour, string name, params object[] args)
        {
            var key = (behaviour.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            if (method == null) return false;
            try
            {
                if (method.Invoke(behaviour, args) is IEnumerator routine) Step(behaviour, routine);
            }
            catch (TargetInvocationException e)
            {
                Say("error in " + behaviour.GetType().Name + "." + name + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return true;
        }

        // Runs a coroutine up to its next yield.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Say("error in " + owner.GetType().Name + " coroutine: " + e.GetType().Name + ": " + e.Message);
                return;
            }
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            routines.Add((owner, routine, Time.time + wait, frame));
        }

        internal static bool Button(Rect position, string label)
        {
            drawn.Add(label + " " + position);
            // Here a click inside the rectangle counts in the frame it arrives and is used up by
            // the first button drawn under it; Unity's GUI.Button returns true when the mouse is
            // released over the button.
            if (!(click is Vector2 point) || !position.Contains(point)) return false;
            click = null;
            return true;
        }

        // A copy of the object with its components and children. Fields are copied as Unity
        // serializes them, and references to parts of the original point at the copy's own parts.
        internal static GameObject Clone(GameObject source)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            bool wasQuiet = quiet;
            quiet = true;
            GameObject clone;
            try { clone = CloneTree(source, null, copies); }
            finally { quiet = wasQuiet; }
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (Type type = pair.Key.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!(field.IsPublic && !field.IsDefined(typeof(NonSerializedAttribute))) && !field.IsDefined(typeof(SerializeField))) continue;
                        object value = field.GetValue(pair.Key);
                        if (value is Object part && copies.TryGetValue(part, out Object copy)) value = copy;
                        // The value itself is assigned, so arrays and serializable class instances
                        // end up shared by the original and the copy, and references inside them
                        // are not redirected; Unity's Instantiate gives the copy its own arrays
                        // and class instances and redirects references inside them too.
                        field.SetValue(pair.Value, value);
                    }
            return clone;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject clone = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            clone.transform.parent = parent;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            copies[source] = clone;
            copies[source.transform] = clone.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
                copies[component] = clone.Attach((Component)Activator.CreateInstance(component.GetType()));
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, clone.transform, copies);
            return clone;
        }
    }
}
