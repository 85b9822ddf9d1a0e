// Host side of the engine stand-in: what the Unity player does around the scripts. It keeps the
// objects, runs frames (Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, Destroy),
// switches scenes that the host registers, and lets the host press keys and set touches.
// Physics is not simulated: the host sends the trigger and collision messages itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due, rate;
        }

        class SceneEntry
        {
            public int index;
            public string name;
            public Action build;
        }

        class Load
        {
            public AsyncOperation operation;
            public SceneEntry scene;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<SceneEntry> scenes = new List<SceneEntry>();
        static readonly List<Load> loads = new List<Load>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        static int building;

        /// <summary>Whether Debug.Log also writes to the console.</summary>
        public static bool EchoLog = true;

        internal static Scene ActiveScene = new Scene { name = "", buildIndex = -1 };

        /// <summary>Empties the engine: objects, scenes, timers, prefs, input and settings.</summary>
        public static void Reset()
        {
            // The scene goes first, then what was kept across scenes, as when the player quits.
            foreach (GameObject go in Objects.OrderBy(g => g.keepOnLoad).ToArray()) DestroyNow(go);
            Objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            doomed.Clear();
            scenes.Clear();
            loads.Clear();
            nextFrame.Clear();
            building = 0;
            ActiveScene = new Scene { name = "", buildIndex = -1 };
            Time.timeScale = 1f;
            Time.time = Time.deltaTime = 0f;
            Time.frameCount = 0;
            PlayerPrefs.DeleteAll();
            Input.keysDown.Clear();
            Input.touchList = new Touch[0];
            Input.location = new LocationService();
            AudioListener.pause = false;
            QualitySettings.Reset();
            RenderSettings.skybox = null;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Application.ClearLogListeners();
            Advertisements.Advertisement.Reset();
            MNPopup.shown = null;
        }

        /// <summary>Builds objects the way a scene file would: Awake and OnEnable run after build returns.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building > 0) return;
            foreach (GameObject go in Objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                        if (!mb.awoken && !mb.destroyed) AwakeOne(mb);
        }

        /// <summary>Registers a scene that LoadLevel and LoadSceneAsync can switch to.</summary>
        public static void AddScene(int buildIndex, string name, Action build)
        {
            scenes.Add(new SceneEntry { index = buildIndex, name = name, build = build });
        }

        /// <summary>Switches to a registered scene at once.</summary>
        public static void LoadScene(int buildIndex) { SwitchTo(scenes.First(s => s.index == buildIndex)); }

        public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

        public static void SetTouches(params Touch[] touches) { Input.touchList = touches; }

        /// <summary>An outside service's answer, given at the start of the next frame, after the call has returned.</summary>
        internal static void NextFrame(Action answer) { nextFrame.Add(answer); }

        /// <summary>Runs one frame: deltaTime is dt scaled by Time.timeScale.</summary>
        public static void Frame(float dt = 0.02f)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            foreach (Action answer in nextFrame.ToArray())
            {
                nextFrame.Remove(answer);
                try { answer(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            foreach (MonoBehaviour mb in Running())
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            // FixedUpdate runs exactly once per frame here, with the frame's deltaTime; Unity runs
            // it zero or more times per frame on its own fixed step.
            foreach (string step in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour mb in Running())
                    if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, step);
            RunInvokes();
            RunCoroutines();
            foreach (MonoBehaviour mb in Running())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "LateUpdate");
            RunLoads();
            foreach (var d in doomed.Where(d => d.Value <= Time.time).ToArray())
            {
                doomed.Remove(d);
                DestroyNow(d.Key);
            }
            Input.keysDown.Clear();
        }

        /// <summary>Runs frames of dt for the given seconds of real time.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Frame(dt);
        }

        static List<MonoBehaviour> Running()
        {
            return Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name, int args)
        {
            string key = type.FullName + "." + name + "/" + args;
            if (!methods.TryGetValue(key, out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length == args));
                methods[key] = found = list.ToArray();
            }
            return found.FirstOrDefault();
        }

        /// <summary>Calls a script's method by name; an exception is logged, or with log false (SendMessage) thrown to the caller.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool log = true)
        {
            MethodInfo m = arg == null ? Find(mb.GetType(), name, 0) ?? Find(mb.GetType(), name, 1) : Find(mb.GetType(), name, 1);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e)
            {
                if (!log) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        // ---- lifecycle ----

        internal static void AwakeIfActive(MonoBehaviour mb)
        {
            if (building == 0 && mb.gameObject.activeInHierarchy) AwakeOne(mb);
        }

        static void AwakeOne(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            }
            if (mb.enabled) Call(mb, "OnEnable");
        }

        /// <summary>The object and those below it that are active themselves.</summary>
        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        internal static void Activate(GameObject root)
        {
            if (building > 0) return;
            foreach (GameObject go in Tree(root).ToList())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                    if (!mb.destroyed && (!mb.awoken || mb.enabled)) AwakeOne(mb);
        }

        internal static void Deactivate(GameObject root)
        {
            foreach (GameObject go in Tree(root).ToList())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    coroutines.RemoveAll(c => c.owner == mb);
                    if (mb.awoken && mb.enabled && !mb.destroyed) Call(mb, "OnDisable");
                }
        }

        // ---- destroy ----

        internal static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.keepOnLoad = true;
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                go.transform.SetParent(null, false);
                go.destroyed = true;
                Objects.Remove(go);
            }
            else if (obj is MonoBehaviour mb)
            {
                if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                if (mb.awoken) Call(mb, "OnDestroy");
                mb.destroyed = true;
                coroutines.RemoveAll(c => c.owner == mb);
                invokes.RemoveAll(i => i.target == mb);
                mb.gameObject.components.Remove(mb);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // ---- Instantiate ----

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("Instantiate takes a GameObject or a Component");
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                    CopyFields(pair.Key, pair.Value, map);
            }
            finally { building--; }
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (building == 0 && copy.activeInHierarchy) Activate(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            map[source] = copy;
            if (source.transform is RectTransform rect)
            {
                var r = copy.AddComponent<RectTransform>();
                r.sizeDelta = rect.sizeDelta;
                r.pivot = rect.pivot;
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            if (!source.activeSelf) copy.SetActive(false);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            // Every instance field is copied, including private non-serialized ones, and objects
            // that are not Unity objects, arrays or lists are shared rather than duplicated;
            // Unity's Instantiate copies only serialized fields and duplicates serializable class
            // fields.
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
        {
            invokes.Add(new Invocation { target = target, method = method, due = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToArray())
            {
                while (invokes.Contains(inv) && inv.due <= Time.time)
                {
                    if (inv.rate > 0) inv.due += inv.rate;
                    else invokes.Remove(inv);
                    if (!inv.target.destroyed && !Call(inv.target, inv.method, null))
                        Debug.LogError("Trying to Invoke method: " + inv.method + " couldn't be called.");
                    if (inv.rate <= 0) break;
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            coroutines.RemoveAll(c => c.owner == owner && c.routine == routine);
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(co);
                return;
            }
            co.waiting = co.routine.Current;
            co.frame = Time.frameCount;
            if (co.waiting is WaitForSeconds w) co.until = Time.time + w.seconds;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!coroutines.Contains(co)) continue;
                // Only WaitForSeconds and AsyncOperation are waited on. Any other yielded value,
                // including a nested Coroutine, resumes on the next frame, whereas Unity waits for
                // a nested coroutine to finish.
                bool ready = co.waiting is WaitForSeconds ? Time.time >= co.until
                    : co.waiting is AsyncOperation op ? op.isDone
                    : co.frame < Time.frameCount;
                if (ready) Step(co);
            }
        }

        // ---- scenes ----

        internal static AsyncOperation RequestLoad(int index, string name, bool async)
        {
            // A name must match the registered scene name exactly; Unity's scene loading also
            // accepts a scene path.
            SceneEntry scene = scenes.FirstOrDefault(s => name == null ? s.index == index : s.name == name);
            if (scene == null)
            {
                Debug.LogError("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation { progress = async ? 0f : 0.9f };
            loads.Add(new Load { operation = op, scene = scene });
            return op;
        }

        static void RunLoads()
        {
            foreach (Load load in loads.ToArray())
            {
                AsyncOperation op = load.operation;
                // Progress rises by a fixed 0.3 per frame instead of with real loading. An async
                // load reads 0.3, then 0.6, then 0.9 and switches on its third frame. A non-async
                // request starts at 0.9 and switches at the end of the same frame, whereas Unity
                // loads it in the next frame.
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    loads.Remove(load);
                    SwitchTo(load.scene);
                    op.progress = 1f;
                    op.isDone = true;
                    return;
                }
            }
        }

        static void SwitchTo(SceneEntry scene)
        {
            foreach (GameObject go in Objects.Where(g => !g.keepOnLoad && g.transform.parent == null).ToArray()) DestroyNow(go);
            loads.Clear();
            ActiveScene = new Scene { name = scene.name, buildIndex = scene.index };
            Build(scene.build);
        }
    }
}
