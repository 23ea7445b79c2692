// Stand-in for the Unity engine: the host's own part. It owns the frame loop, the objects'
// lifecycle, the scene registry, Instantiate and Destroy, and takes clicks, toggle flips and keys
// from its caller (the example and the tests). Not Unity; only what the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        static readonly List<(float due, Action action)> timers = new List<(float, Action)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<GameObject> destroyQueue = new List<GameObject>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string pendingScene;
        static bool quitRequested, loading;
        static int frameCount;

        /// <summary>Every Debug.Log line and logged exception, in order.</summary>
        public static readonly List<string> Logs = new List<string>();

        /// <summary>The exceptions the scripts threw; each was logged and the frame went on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Prints each log line as it comes.</summary>
        public static bool Echo;

        public static bool HasQuit { get; private set; }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public bool endOfFrame;
            public int frame;
        }

        /// <summary>Forgets every object, scene, log and timer, and reads PlayerPrefs again.</summary>
        public static void Reset()
        {
            roots.Clear();
            scenes.Clear();
            pendingStart.Clear();
            timers.Clear();
            routines.Clear();
            destroyQueue.Clear();
            keys.Clear();
            Logs.Clear();
            Exceptions.Clear();
            pendingScene = null;
            quitRequested = loading = HasQuit = false;
            frameCount = 0;
            Time.time = 0;
            PlayerPrefs.Reload();
            DG.Tweening.TweenManager.Clear();
        }

        /// <summary>Registers the code that builds a scene, for SceneManager.LoadScene.</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Loads the first scene and runs its first frame.</summary>
        public static void Start(string sceneName)
        {
            LoadNow(sceneName);
            Frame();
        }

        /// <summary>
        /// Unlike Unity, a frame here calls no FixedUpdate or LateUpdate, and every frame advances
        /// by the fixed Time.deltaTime rather than a measured frame time.
        /// </summary>
        public static void Frame()
        {
            if (HasQuit) return;
            frameCount++;
            Time.time += Time.deltaTime;
            RunStarts();
            foreach (Behaviour behaviour in AllBehaviours().ToList())
            {
                if (behaviour.started && behaviour.isActiveAndEnabled && !behaviour.gameObject.destroyed) Call(behaviour, "Update");
            }
            keys.Clear();
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.endOfFrame && routine.frame < frameCount) Resume(routine);
            }
            foreach (var timer in timers.Where(t => t.due <= Time.time + 1e-4f).ToList())
            {
                timers.Remove(timer);
                Guard(timer.action);
            }
            DG.Tweening.TweenManager.Update(Time.deltaTime);
            foreach (Routine routine in routines.Where(r => r.endOfFrame).ToList()) Resume(routine);
            foreach (GameObject gameObject in destroyQueue.ToList()) DestroyNow(gameObject);
            destroyQueue.Clear();
            if (quitRequested) QuitNow();
            else if (pendingScene != null) LoadNow(pendingScene);
        }

        /// <summary>Runs frames for this much game time, at least one.</summary>
        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
            for (int i = 0; i < frames && !HasQuit; i++) Frame();
        }

        /// <summary>Holds the key down for the next frame.</summary>
        public static void Key(KeyCode key)
        {
            keys.Add(key);
        }

        internal static bool KeyDownThisFrame(KeyCode key)
        {
            return keys.Contains(key);
        }

        /// <summary>Sends OnApplicationFocus and OnApplicationPause as the app leaves (false) or comes back (true).</summary>
        public static void Focus(bool hasFocus)
        {
            foreach (Behaviour behaviour in AllBehaviours().Where(b => b.isActiveAndEnabled).ToList())
            {
                if (hasFocus) Call(behaviour, "OnApplicationPause", false);
                Call(behaviour, "OnApplicationFocus", hasFocus);
                if (!hasFocus) Call(behaviour, "OnApplicationPause", true);
            }
        }

        /// <summary>
        /// Clicks the object at PATH: a Button's onClick, a Toggle's isOn flipped. Like input in a
        /// frame, it comes after the Start of what the last frame woke. Returns why it was
        /// refused, or null.
        /// </summary>
        public static string Click(string path)
        {
            RunStarts();
            GameObject target = Find(path);
            if (target == null) return "no object at " + path;
            if (!target.activeInHierarchy) return path + " is not active";
            Button button = target.GetComponent<Button>();
            Toggle toggle = target.GetComponent<Toggle>();
            Behaviour clickable = (Behaviour)button ?? toggle;
            if (clickable == null) return path + " has no Button or Toggle";
            if (!clickable.enabled) return path + " is disabled";
            Guard(() =>
            {
                if (button != null) button.onClick.Invoke();
                else toggle.isOn = !toggle.isOn;
            });
            return null;
        }

        /// <summary>The object at a path from a root, siblings of one name told apart as NAME#2, NAME#3.</summary>
        public static GameObject Find(string path)
        {
            List<Transform> level = roots.Select(r => r.transform).ToList();
            Transform found = null;
            foreach (string part in path.Split('/'))
            {
                found = level.FirstOrDefault(t => Label(t, level) == part);
                if (found == null) return null;
                level = found.children;
            }
            return found?.gameObject;
        }

        /// <summary>Each active object under PATH (all when null), one a line, with what it shows.</summary>
        public static List<string> Show(string path = null)
        {
            var lines = new List<string>();
            if (path == null)
            {
                var level = roots.Select(r => r.transform).ToList();
                foreach (Transform root in level) ShowTree(root, Label(root, level), lines);
            }
            else if (Find(path) is GameObject start)
            {
                ShowTree(start.transform, path, lines);
            }
            return lines;
        }

        static void ShowTree(Transform node, string path, List<string> lines)
        {
            if (!node.gameObject.activeInHierarchy) return;
            string line = path;
            if (node.GetComponent<Text>() is Text text) line += " text=\"" + text.text.Replace("\n", "\\n") + "\"";
            if (node.GetComponent<Image>() is Image image && image.sprite != null)
            {
                Sprite sprite = image.sprite;
                line += " sprite=" + (sprite.name.Length > 0 ? sprite.name : sprite.rect.width + "x" + sprite.rect.height);
            }
            if (node.GetComponent<Toggle>() is Toggle toggle && toggle.isOn) line += " on";
            lines.Add(line);
            foreach (Transform child in node.children) ShowTree(child, path + "/" + Label(child, node.children), lines);
        }

        static string Label(Transform node, List<Transform> siblings)
        {
            int same = siblings.TakeWhile(s => s != node).Count(s => s.gameObject.name == node.gameObject.name);
            return same == 0 ? node.gameObject.name : node.gameObject.name + "#" + (same + 1);
        }

        internal static void Log(string message)
        {
            Logs.Add(message);
            if (Echo) Console.WriteLine(message);
        }

        internal static void LogException(Exception exception)
        {
            while (exception is TargetInvocationException && exception.InnerException != null) exception = exception.InnerException;
            Exceptions.Add(exception);
            string where = exception.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Log(exception.GetType().Name + ": " + exception.Message + (where == null ? "" : " (" + where + ")"));
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                LogException(exception);
            }
        }

        internal static void Schedule(float delay, Action action)
        {
            timers.Add((Time.time + delay, action));
        }

        internal static void RequestQuit()
        {
            quitRequested = true;
        }

        internal static void RequestScene(string name)
        {
            pendingScene = name;
        }

        /// <summary>Calls a lifecycle or named method if the behaviour's class has one; an exception is logged.</summary>
        internal static void Call(object target, string name, params object[] args)
        {
            var key = (target.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = target.GetType(); type != null && method == null; type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            if (method != null) Guard(() => method.Invoke(target, args));
        }

        internal static void AddRoot(GameObject gameObject)
        {
            roots.Add(gameObject);
        }

        internal static void RemoveRoot(GameObject gameObject)
        {
            roots.Remove(gameObject);
        }

        /// <summary>Runs a change to activity or parent, then wakes or puts to sleep what it turned on or off.</summary>
        internal static void ChangeHierarchy(GameObject gameObject, Action change)
        {
            List<GameObject> nodes = Walk(gameObject).ToList();
            List<bool> before = nodes.Select(n => n.activeInHierarchy).ToList();
            change();
            if (loading) return;
            for (int i = 0; i < nodes.Count; i++)
            {
                bool after = nodes[i].activeInHierarchy;
                if (after == before[i]) continue;
                foreach (Behaviour behaviour in nodes[i].components.OfType<Behaviour>().ToList())
                {
                    if (after) Wake(behaviour);
                    else Sleep(behaviour);
                }
            }
        }

        internal static void Added(Component component)
        {
            if (!loading && component is Behaviour behaviour && component.gameObject.activeInHierarchy) Wake(behaviour);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (loading || !behaviour.awoken) return;
            if (behaviour.isActiveAndEnabled) Wake(behaviour);
            else Sleep(behaviour);
        }

        static void Wake(Behaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.isActiveAndEnabled && !behaviour.enableCalled)
            {
                behaviour.enableCalled = true;
                Call(behaviour, "OnEnable");
            }
            if (!behaviour.started && !pendingStart.Contains(behaviour)) pendingStart.Add(behaviour);
        }

        /// <summary>Wakes the behaviours of the nodes that are active in the hierarchy, in order.</summary>
        static void WakeActive(IEnumerable<GameObject> nodes)
        {
            foreach (GameObject node in nodes.Where(n => n.activeInHierarchy).ToList())
            {
                foreach (Behaviour behaviour in node.components.OfType<Behaviour>().ToList()) Wake(behaviour);
            }
        }

        static void Sleep(Behaviour behaviour)
        {
            // EnabledChanged also leads here when only the behaviour is disabled, so this stub
            // drops its coroutines then too, unlike Unity, which stops coroutines when the
            // GameObject goes inactive or is destroyed but lets them run on in a disabled
            // behaviour.
            routines.RemoveAll(r => r.owner == behaviour);
            if (!behaviour.enableCalled) return;
            behaviour.enableCalled = false;
            Call(behaviour, "OnDisable");
        }

        static void RunStarts()
        {
            for (int round = 0; round < 100; round++)
            {
                List<Behaviour> ready = pendingStart.Where(b => b.isActiveAndEnabled && !b.gameObject.destroyed).ToList();
                if (ready.Count == 0) return;
                foreach (Behaviour behaviour in ready)
                {
                    pendingStart.Remove(behaviour);
                    if (behaviour.started) continue;
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
        }

        static IEnumerable<GameObject> Walk(GameObject gameObject)
        {
            yield return gameObject;
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                foreach (GameObject node in Walk(child.gameObject)) yield return node;
            }
        }

        static IEnumerable<Behaviour> AllBehaviours()
        {
            return roots.ToList().SelectMany(Walk).SelectMany(g => g.components.OfType<Behaviour>());
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Resume(routine);
            return new Coroutine();
        }

        /// <summary>Runs a coroutine to its next yield: null or a WWW waits a frame, WaitForEndOfFrame the frame's end.</summary>
        static void Resume(Routine routine)
        {
            bool more = false;
            Guard(() => more = routine.steps.MoveNext());
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            routine.endOfFrame = routine.steps.Current is WaitForEndOfFrame;
            routine.frame = frameCount;
        }

        /// <summary>
        /// Destroying a component does nothing in this stub, unlike Unity, which removes that
        /// component from its GameObject at the end of the frame.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            // A texture or sprite holds no engine memory here, so only GameObjects have work to do.
            if (obj is GameObject gameObject) destroyQueue.Add(gameObject);
        }

        static void DestroyNow(GameObject gameObject)
        {
            if (gameObject.destroyed) return;
            List<GameObject> nodes = Walk(gameObject).ToList();
            foreach (Behaviour behaviour in nodes.SelectMany(n => n.components.OfType<Behaviour>()).ToList()) Sleep(behaviour);
            foreach (GameObject node in nodes)
            {
                node.destroyed = true;
                foreach (Behaviour behaviour in node.components.OfType<Behaviour>().ToList())
                {
                    pendingStart.Remove(behaviour);
                    if (behaviour.awoken) Call(behaviour, "OnDestroy");
                }
            }
            gameObject.transform.Reparent(null);
            roots.Remove(gameObject);
        }

        static void QuitNow()
        {
            foreach (Behaviour behaviour in AllBehaviours().Where(b => b.isActiveAndEnabled).ToList()) Call(behaviour, "OnApplicationQuit");
            PlayerPrefs.Save();
            foreach (GameObject root in roots.ToList()) DestroyNow(root);
            HasQuit = true;
        }

        static void LoadNow(string sceneName)
        {
            pendingScene = null;
            if (!scenes.TryGetValue(sceneName, out Action build))
            {
                Log("Scene '" + sceneName + "' is not registered");
                return;
            }
            foreach (GameObject root in roots.ToList()) DestroyNow(root);
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            WakeActive(roots.ToList().SelectMany(Walk));
        }

        /// <summary>
        /// Copies the whole subtree with its components and their saved fields (all of this host's
        /// own, the public ones of scripts); references into the subtree point into the copy,
        /// events start empty. The copy is a root named NAME(Clone) with the original's activity.
        /// </summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map);
            }
            finally
            {
                loading = wasLoading;
            }
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component component) CopyFields(component, (Component)pair.Value, map);
            }
            if (!loading) WakeActive(Walk(copy));
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                var twin = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(twin);
                map[component] = twin;
            }
            if (parent != null) copy.transform.Reparent(parent);
            foreach (Transform child in source.transform.children.ToList()) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            Assembly host = typeof(Host).Assembly;
            for (Type type = source.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Non-public fields of scripts are skipped here, unlike Unity, which also
                    // copies private fields marked SerializeField.
                    if (field.IsDefined(typeof(NonSerializedAttribute), false) || (type.Assembly != host && !field.IsPublic)) continue;
                    field.SetValue(copy, CopyValue(field.GetValue(source), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj) return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            if (value == null || value is string || value.GetType().IsValueType) return value;
            Type type = value.GetType();
            // Event fields come out empty in this stub, unlike Unity, which copies the listeners
            // saved with the object and leaves out only those added at run time.
            if (type.Namespace == "UnityEngine.Events") return Activator.CreateInstance(type);
            // Only generic lists are copied here, while arrays and other class instances stay
            // shared with the original, unlike Unity, which copies serialized arrays and
            // Serializable class fields by value.
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            return value;
        }
    }
}
