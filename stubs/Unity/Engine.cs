// Stand-in for the Unity engine's player loop and services (UnityEngine: Time, Input, Screen, Application,
// Debug, PlayerPrefs, Resources, coroutines; UnityEngine.SceneManagement). EngineHost is the host's side:
// it runs frames, loads the scenes and builds the prefabs that the start registers, and feeds input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public const float FrameTime = 1f / 60f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<string, Func<GameObject>> prefabFactories = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static int assetDepth;
        static List<GameObject> staged;
        static string pendingScene;
        internal static string activeScene = "";
        internal static bool mouseDown, keyDown;
        internal static KeyCode key;

        public static string PrefsPath = Environment.GetEnvironmentVariable("UNITY_PREFS")
            ?? Path.Combine(AppContext.BaseDirectory, "player.prefs.json");
        public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static Action<string> Log = s => Console.Error.WriteLine(s);
        public static bool QuitRequested { get; internal set; }
        public static IEnumerable<GameObject> Objects => LiveObjects();
        public static IEnumerable<string> SceneNames => scenes.Select(s => s.name);

        public static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); scenes.Clear(); prefabFactories.Clear(); prefabs.Clear();
            destroyQueue.Clear(); coroutines.Clear(); invokes.Clear();
            DG.Tweening.DOTween.KillAll();
            assetDepth = 0; staged = null; pendingScene = null; activeScene = ""; QuitRequested = false;
            mouseDown = keyDown = false;
            Time.time = 0; Time.frameCount = 0;
            PlayerPrefs.Unload();
        }

        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));
        public static void RegisterPrefab(string path, Func<GameObject> build) => prefabFactories[path] = build;
        public static void LoadScene(string name) => pendingScene = name;
        public static void Tap() => mouseDown = true;
        public static void PressKey(KeyCode k) { key = k; keyDown = true; }

        public static bool Click(GameObject go)
        {
            bool handled = false;
            Guard(() => handled = ClickNow(go));
            return handled;
        }

        static bool ClickNow(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            if (go.GetComponent<Button>() is Button b && b.enabled)
            {
                if (b.interactable) b.onClick.Invoke();
                return b.interactable;
            }
            if (go.GetComponent<Toggle>() is Toggle t && t.enabled)
            {
                t.isOn = !t.isOn;
                return true;
            }
            var handlers = go.GetComponents<IPointerClickHandler>();
            foreach (var h in handlers) h.OnPointerClick(new PointerEventData { position = go.transform.position });
            return handlers.Length > 0;
        }

        public static bool Drag(GameObject go, Vector2 delta)
        {
            bool handled = false;
            Guard(() => handled = DragNow(go, delta));
            return handled;
        }

        static bool DragNow(GameObject go, Vector2 delta)
        {
            if (go == null || !go.activeInHierarchy) return false;
            var data = new PointerEventData { position = go.transform.position };
            foreach (var h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
            data.delta = delta;
            data.position = data.position + delta;
            var drags = go.GetComponents<IDragHandler>();
            foreach (var h in drags) h.OnDrag(data);
            foreach (var h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
            return drags.Length > 0;
        }

        /// <summary>Runs frames: scene load, Start, FixedUpdate, Update, invokes, coroutines, tweens, LateUpdate, end of frame, destroys.</summary>
        public static void Step(int frames = 1)
        {
            for (int f = 0; f < frames && !QuitRequested; f++)
            {
                Time.frameCount++;
                Time.time += FrameTime;
                Input.mouseDown = mouseDown; Input.keyDown = keyDown; Input.key = key;
                mouseDown = keyDown = false;
                if (pendingScene != null) DoLoadScene();
                RunStarts();
                CallAll("FixedUpdate");
                CallAll("Update");
                RunInvokes();
                RunCoroutines(false);
                DG.Tweening.DOTween.Tick(FrameTime);
                CallAll("LateUpdate");
                RunCoroutines(true);
                RunDestroys();
                Input.mouseDown = Input.keyDown = false;
            }
        }

        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed && !g.isAsset).ToList();

        // Prefab assets never run; objects made while a scene or a copy is being built wait for the end of it.
        internal static void Register(GameObject go)
        {
            go.sceneName = activeScene;
            if (assetDepth > 0) go.isAsset = true;
            else if (staged != null) { go.isAsset = true; staged.Add(go); }
            objects.Add(go);
        }

        static List<GameObject> Staged(Action build)
        {
            var outer = staged;
            staged = new List<GameObject>();
            try { build(); return staged; }
            finally { staged = outer; }
        }

        static void Release(List<GameObject> made)
        {
            foreach (var go in made) go.isAsset = false;
            foreach (var go in made) Refresh(go, false);
        }

        static void DoLoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            foreach (var go in LiveObjects().Where(g => g.transform.parent == null && !g.dontDestroy))
                DestroyNow(go);
            activeScene = name;
            Release(Staged(scenes[index].build));
        }

        internal static GameObject Prefab(string path)
        {
            if (prefabs.TryGetValue(path, out var p) && !p.destroyed) return p;
            if (!prefabFactories.TryGetValue(path, out var factory)) return null;
            GameObject root = BuildAsset(factory);
            root.factory = factory;
            prefabs[path] = root;
            return root;
        }

        static GameObject BuildAsset(Func<GameObject> factory)
        {
            var outer = staged;
            staged = null;
            assetDepth++;
            try { return factory(); }
            finally { assetDepth--; staged = outer; }
        }

        /// <summary>Awake, OnEnable and OnDisable follow each behaviour's enabled flag and its object's active state.</summary>
        internal static void Refresh(GameObject root, bool subtree = true)
        {
            if (root.isAsset) return;
            foreach (var t in subtree ? root.transform.SelfAndDescendants() : new[] { root.transform })
            {
                var go = t.gameObject;
                foreach (var b in go.components.OfType<Behaviour>().ToList())
                {
                    if (b.destroyed || go.destroyed) continue;
                    if (go.activeInHierarchy && !b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                    bool want = b.enabled && go.activeInHierarchy;
                    if (want && !b.live) { b.live = true; Call(b, "OnEnable"); }
                    else if (!want && b.live)
                    {
                        b.live = false;
                        Call(b, "OnDisable");
                        if (!go.activeInHierarchy) StopCoroutines(b as MonoBehaviour);
                    }
                }
            }
        }

        static void RunStarts()
        {
            while (true)
            {
                var pending = LiveBehaviours().Where(b => !b.started).ToList();
                if (pending.Count == 0) return;
                foreach (var b in pending)
                {
                    if (!b.live || b.started) continue;
                    b.started = true;
                    var m = FindMethod(b.GetType(), "Start", 0);
                    if (m == null) continue;
                    object r = Invoke(b, m, null);
                    if (r is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e);
                }
            }
        }

        static IEnumerable<Behaviour> LiveBehaviours() =>
            LiveObjects().SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.live && !b.destroyed).ToList();

        static void CallAll(string method)
        {
            foreach (var b in LiveBehaviours())
                if (b.live && b.started && !b.destroyed) Call(b, method);
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args);
            return methodCache[key] = m;
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on; tests may ask for it to be thrown.</summary>
        public static bool ThrowExceptions;

        internal static bool Guard(Action action)
        {
            try { action(); return true; }
            catch (Exception e) when (!ThrowExceptions)
            {
                Debug.LogError(e);
                return false;
            }
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                if (ThrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        static void Call(Behaviour b, string method)
        {
            var m = FindMethod(b.GetType(), method, 0);
            if (m != null) Invoke(b, m, null);
        }

        internal static bool CallMessage(MonoBehaviour mb, string method, object value)
        {
            var m = FindMethod(mb.GetType(), method, 1) ?? FindMethod(mb.GetType(), method, 0);
            if (m == null) return false;
            Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            return true;
        }

        // ---- destroy and instantiate ----

        internal static void Destroy(Object obj, float t)
        {
            if (!Object.IsNull(obj)) destroyQueue.Add((obj, Time.time + t));
        }

        static void RunDestroys()
        {
            var due = destroyQueue.Where(d => d.time <= Time.time + 1e-4f).ToList();
            destroyQueue.RemoveAll(d => due.Contains(d));
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                var all = go.transform.SelfAndDescendants().Select(t => t.gameObject).ToList();
                foreach (var g in all)
                    foreach (var b in g.components.OfType<Behaviour>().ToList()) DestroyBehaviour(b);
                go.transform.parent?.children.Remove(go.transform);
                foreach (var g in all)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                }
                objects.RemoveAll(o => o.destroyed);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b) DestroyBehaviour(b);
                c.destroyed = true;
                c.gameObject?.components.Remove(c);
            }
        }

        static void DestroyBehaviour(Behaviour b)
        {
            if (b.live) { b.live = false; Call(b, "OnDisable"); }
            if (b.awoken) Call(b, "OnDestroy");
            if (b is MonoBehaviour mb) { StopCoroutines(mb); CancelInvokes(mb); }
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays,
            Vector3? position = null, Quaternion? rotation = null)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject clone = null;
            var made = Staged(() => clone = source.factory != null ? source.factory() : Clone(source));
            if (position.HasValue) clone.transform.localPosition = position.Value;
            if (rotation.HasValue) clone.transform.localRotation = rotation.Value;
            if (parent != null) clone.transform.SetParent(parent, worldPositionStays);
            Release(made);
            if (original is Component oc) return clone.GetComponent(oc.GetType());
            return clone;
        }

        // Copies an object that no factory builds: its hierarchy, components and their fields, with
        // references inside the copied hierarchy pointing at the copies.
        static GameObject Clone(GameObject source)
        {
            var map = new Dictionary<object, object>();
            GameObject root = CloneShape(source, null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, pair.Value, map);
            return root;
        }

        static GameObject CloneShape(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            go.activeSelfFlag = src.activeSelfFlag;
            go.tag = src.tag;
            go.layer = src.layer;
            go.transform.CopyFrom(src.transform);
            if (src.transform is RectTransform sr) ((RectTransform)go.transform).sizeDelta = sr.sizeDelta;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var child in src.transform.children.ToList()) CloneShape(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// The loop copies every instance field, including private ones without SerializeField. A
        /// UnityEvent gets a new empty instance. Any other reference that is not in the map, such
        /// as a list or an array, is shared with the source. Unity copies only serialized fields,
        /// carries persistent event listeners over to the copy, and gives the copy its own lists
        /// and arrays.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.DeclaringType == typeof(Behaviour)) continue;
                    object v = f.GetValue(from);
                    if (v != null && map.TryGetValue(v, out var mapped)) v = mapped;
                    else if (v is UnityEngine.Events.UnityEventBase) v = Activator.CreateInstance(v.GetType());
                    f.SetValue(to, v);
                }
        }

        // ---- coroutines and invokes ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static void Advance(Coroutine co)
        {
            co.wait = null;
            while (co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more = false;
                if (!Guard(() => more = top.MoveNext())) co.stack.Clear();
                if (!more) { if (co.stack.Count > 0) co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y ?? new object();
                co.resumeAt = y is WaitForSeconds ws ? Time.time + ws.seconds - 1e-4f : 0;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                if (Object.IsNull(co.owner) || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    coroutines.Remove(co);
                    continue;
                }
                bool ready = co.wait switch
                {
                    WaitForEndOfFrame _ => endOfFrame,
                    WaitForSeconds _ => !endOfFrame && Time.time >= co.resumeAt,
                    Coroutine inner => !endOfFrame && inner.done,
                    _ => !endOfFrame,
                };
                if (ready && (co.startFrame != Time.frameCount || co.wait is WaitForEndOfFrame)) Advance(co);
            }
        }

        internal class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay) =>
            invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + delay });

        internal static void CancelInvokes(MonoBehaviour owner) => invokes.RemoveAll(i => ReferenceEquals(i.owner, owner));

        static void RunInvokes()
        {
            foreach (var i in invokes.Where(i => i.time <= Time.time + 1e-4f).ToList())
            {
                invokes.Remove(i);
                if (Object.IsNull(i.owner) || !i.owner.gameObject.activeInHierarchy) continue;
                var m = FindMethod(i.owner.GetType(), i.method, 0);
                if (m != null) Invoke(i.owner, m, null);
            }
        }
    }

    public partial class YieldInstruction { }
    public sealed partial class WaitForEndOfFrame : YieldInstruction { }
    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed partial class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int startFrame = Time.frameCount;
        internal bool done;
    }

    public static partial class Time
    {
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        /// <summary>
        /// Every frame lasts a fixed 1/60 s in this stub, so deltaTime never changes and Time.time
        /// grows by that amount each step. In Unity both come from the real clock, so deltaTime
        /// varies from frame to frame.
        /// </summary>
        public static float deltaTime => EngineHost.FrameTime;
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Mouse0 = 323 }

    public static partial class Input
    {
        internal static bool mouseDown, keyDown;
        internal static KeyCode key;
        /// <summary>
        /// Only button 0 can ever report a press here, and any other index gives false. Unity also
        /// reports the right button (1) and the middle button (2).
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetKeyDown(KeyCode k) => keyDown && key == k;
    }

    public static partial class Screen
    {
        /// <summary>
        /// The screen size is fixed at 720 by 1280 in this stub. Unity returns the size of the
        /// actual window or device screen.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8,
        Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17,
        Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25,
        Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33,
        Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40,
        ChineseTraditional = 41, Unknown = 42
    }

    /// <summary>An Android player: not the editor; the device language comes from LANG.</summary>
    public static partial class Application
    {
        /// <summary>
        /// Editor, platform and version values are fixed here: never the editor, always Android,
        /// and constant version strings. Unity reports where the player really runs and the version
        /// set in the player settings.
        /// </summary>
        public static bool isEditor => false;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string unityVersion => "5.6.7f1";
        public static string version => "1.0";
        /// <summary>
        /// Setting this field has no effect in the stub, because Step always advances by FrameTime.
        /// In Unity the value limits how fast frames are rendered.
        /// </summary>
        public static int targetFrameRate = 60;
        /// <summary>
        /// This is a plain field that keeps whatever value was last assigned. In Unity it is a
        /// read-only property that reports the device's current network state.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Only a LANG value starting with zh_CN gives ChineseSimplified, and every other value, or
        /// no LANG at all, gives English. Unity reports the device's own language from the full
        /// list.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("zh_CN") ? SystemLanguage.ChineseSimplified : SystemLanguage.English;

        public static int loadedLevel => EngineHost.SceneNames.ToList().IndexOf(EngineHost.activeScene);
        public static void LoadLevel(string name) => EngineHost.LoadScene(name);
        public static void LoadLevel(int index) => EngineHost.LoadScene(EngineHost.SceneNames.ElementAt(index));
        public static void Quit() => EngineHost.QuitRequested = true;
    }

    public partial interface ILogger { bool logEnabled { get; set; } }
    public partial class Logger : ILogger { public bool logEnabled { get; set; } = true; }

    public static partial class Debug
    {
        public static ILogger logger { get; } = new Logger();
        static void Write(string level, object message)
        {
            if (logger.logEnabled) EngineHost.Log(level + message);
        }
        public static void Log(object message) => Write("", message);
        public static void LogError(object message) => Write("Error: ", message);
    }

    /// <summary>Saved values, written to the JSON file at EngineHost.PrefsPath by Save.</summary>
    public static partial class PlayerPrefs
    {
        static Dictionary<string, string> values;

        internal static void Unload() => values = null;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(EngineHost.PrefsPath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(EngineHost.PrefsPath))
                        : new Dictionary<string, string>();
                return values;
            }
        }

        static string Get(string key, char type) =>
            Values.TryGetValue(key, out var v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null;
        static void Set(string key, char type, string value) => Values[key] = type + ":" + value;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string s ? int.Parse(s) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            Get(key, 'f') is string s ? float.Parse(s, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString());
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value);
        /// <summary>
        /// Values reach the file only through this call. Unity also writes PlayerPrefs on its own
        /// when the application quits.
        /// </summary>
        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(EngineHost.PrefsPath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(EngineHost.PrefsPath, JsonSerializer.Serialize(Values));
        }
    }

    /// <summary>Prefabs that the start registers; text assets from the Resources folder on disk.</summary>
    public static partial class Resources
    {
        public static Object Load(string path)
        {
            var prefab = EngineHost.Prefab(path);
            if (prefab != null) return prefab;
            string dir = Path.Combine(EngineHost.ResourcesRoot, Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault()
                : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}

namespace UnityEngine.SceneManagement
{
    public partial struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static partial class SceneManager
    {
        public static void LoadScene(string sceneName) => EngineHost.LoadScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Application.LoadLevel(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { name = EngineHost.activeScene, buildIndex = Application.loadedLevel };
    }
}
