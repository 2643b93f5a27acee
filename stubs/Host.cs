// Stand-in for the Unity engine's player loop: the engine's part, driven by the example or a test. Not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Builds scene i: creates the objects its scene file would hold and fills the scripts' fields.</summary>
        public static Action<int> SceneBuilder;
        public static int LoadedScene { get; private set; } = -1;
        public static readonly List<string> openedUrls = new List<string>();
        public static bool quit;
        /// <summary>Exceptions that scripts threw, logged as the engine's console would.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static float time;
        internal static int pendingScene = -1;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();

        internal static Vector3 mousePosition;
        internal static bool mouseDown;
        internal static List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<int> mouseHeld = new HashSet<int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttons = new HashSet<string>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>A fresh start of the program: the scripts' statics as at load, prefs read from the data folder,
        /// the BeforeSceneLoad methods run, then scene 0 built.</summary>
        public static void Boot(string dataPath)
        {
            Assembly game = Assembly.Load("Assembly-CSharp");
            foreach (Type t in game.GetTypes())
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                if (t.TypeInitializer == null) continue;
                // Runs the static initializer again, as a new start of the program would.
                var init = new DynamicMethod("init", null, Type.EmptyTypes, t.Module, true);
                ILGenerator il = init.GetILGenerator();
                il.Emit(OpCodes.Call, t.TypeInitializer);
                il.Emit(OpCodes.Ret);
                init.Invoke(null, null);
            }
            Application.persistentDataPath = dataPath;
            Directory.CreateDirectory(Application.persistentDataPath);
            PlayerPrefs.Read();
            Time.timeScale = 1;
            AudioListener.volume = 1;
            QualitySettings.SetQualityLevel(2);
            GoogleMobileAds.Api.InterstitialAd.requests = GoogleMobileAds.Api.InterstitialAd.checks = GoogleMobileAds.Api.InterstitialAd.shown = 0;
            openedUrls.Clear();
            errors.Clear();
            quit = false;
            time = 0;
            mousePosition = Vector3.zero;
            mouseHeld.Clear(); axes.Clear(); buttons.Clear(); keys.Clear();
            foreach (MethodInfo m in game.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()?.loadType == RuntimeInitializeLoadType.BeforeSceneLoad)
                    m.Invoke(null, null);
            Load(0);
        }

        static void Load(int scene)
        {
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            overlapping.Clear();
            pendingScene = -1;
            LoadedScene = scene;
            SceneBuilder(scene);
        }

        /// <summary>One frame of the given seconds: Awake/Start, Update, LateUpdate, due Invokes, trigger
        /// contacts, then a scene load asked for during the frame.</summary>
        public static void Frame(float seconds = 0.02f)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour b in Live())
            {
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                if (!b.started && b.enabled) { b.started = true; Call(b, "Start"); }
            }
            foreach (MonoBehaviour b in Live()) if (b.started && b.enabled) Call(b, "Update");
            foreach (MonoBehaviour b in Live()) if (b.started && b.enabled) Call(b, "LateUpdate");
            foreach (var due in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(due);
                if (!due.target.gameObject.destroyed) Call(due.target, due.method);
            }
            Contacts();
            mouseDown = false;
            touches = new List<Touch>();
            if (pendingScene >= 0) Load(pendingScene);
        }

        /// <summary>A tap: a touch that begins at the point, with mouse button 0 going down there, for one frame.</summary>
        public static void Tap(Vector2 screenPoint)
        {
            mousePosition = screenPoint;
            mouseDown = true;
            touches = new List<Touch> { new Touch { position = screenPoint, phase = TouchPhase.Began } };
            Frame();
        }

        /// <summary>A tap on the screen point where the main camera sees the object.</summary>
        public static void Tap(GameObject target) => Tap(ScreenPoint(target));

        public static Vector2 ScreenPoint(GameObject target) => Camera.main.WorldToScreenPoint(target.transform.position);

        /// <summary>Fingers that touch down at the points, then move by delta over the frames, then lift.</summary>
        public static void Drag(Vector2 delta, int frames, params Vector2[] fingers)
        {
            mousePosition = fingers[0];
            mouseDown = true;
            touches = fingers.Select(f => new Touch { position = f, phase = TouchPhase.Began }).ToList();
            Frame();
            Vector2 step = delta * (1f / frames);
            for (int i = 1; i <= frames + 1; i++)
            {
                var phase = i > frames ? TouchPhase.Ended : TouchPhase.Moved;
                touches = fingers.Select(f => new Touch { position = f + step * Math.Min(i, frames), deltaPosition = phase == TouchPhase.Moved ? step : new Vector2(0, 0), phase = phase }).ToList();
                Frame();
            }
        }

        /// <summary>Moves the mouse pointer (no button goes down).</summary>
        public static void Point(Vector2 screenPoint) => mousePosition = screenPoint;
        /// <summary>Holds an axis such as "Horizontal" at a value (0 releases it).</summary>
        public static void Axis(string name, float value) => axes[name] = value;
        public static void Button(string name, bool held) { if (held) buttons.Add(name); else buttons.Remove(name); }
        public static void Key(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
        public static void MouseButton(int button, bool held) { if (held) mouseHeld.Add(button); else mouseHeld.Remove(button); }

        internal static IEnumerable<Collider> Colliders() => objects.ToList()
            .Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled);

        static List<MonoBehaviour> Live() => behaviours.Where(b => !b.gameObject.destroyed && b.gameObject.activeInHierarchy).ToList();

        internal static void WakeUp(GameObject o)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            foreach (Transform c in Enumerable.Range(0, o.transform.childCount).Select(o.transform.GetChild))
                if (c.gameObject.activeSelf) WakeUp(c.gameObject);
        }

        static void Call(MonoBehaviour b, string method, params object[] args)
        {
            if (!methods.TryGetValue((b.GetType(), method), out MethodInfo m))
                methods[(b.GetType(), method)] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            // As in the engine, an exception in a script is logged and the loop goes on.
            try { m?.Invoke(b, args); }
            catch (TargetInvocationException e)
            {
                errors.Add(e.InnerException);
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + b.GetType().Name + "." + method + " " + e.InnerException.StackTrace?.Split((char)10)[0]);
            }
        }

        /// <summary>A collider that starts to overlap a trigger sends OnTriggerEnter to both objects' scripts.</summary>
        static void Contacts()
        {
            List<Collider> all = Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in all.Where(c => c.isTrigger))
                foreach (Collider other in all)
                    if (other.gameObject != trigger.gameObject && trigger.Overlaps(other)
                        && (!other.isTrigger || all.IndexOf(trigger) < all.IndexOf(other))) now.Add((trigger, other));
            foreach (var (trigger, other) in now.Where(p => !overlapping.Contains(p)).ToList())
            {
                foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(b, "OnTriggerEnter", other);
                foreach (MonoBehaviour b in other.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(b, "OnTriggerEnter", trigger);
            }
            overlapping.Clear();
            overlapping.UnionWith(now);
        }
    }
}
