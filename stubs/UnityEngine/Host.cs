// Engine stand-in (not Unity): the host side of the frame loop. A host program (the example, the
// tests) registers scenes as builder methods, sets the input and steps frames at a fixed delta.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Unscaled seconds per frame.</summary>
        public const float frameTime = 1 / 30f;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>Buttons pressed this frame; cleared when the frame ends.</summary>
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();
        public static bool anyKey;
        public static bool quit;
        /// <summary>Told the name of each scene as it loads.</summary>
        public static Action<string> sceneLoaded;
        public static int loadedLevel;
        public static string loadedScene => scenes[loadedLevel].name;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> toWake = new List<MonoBehaviour>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static int? pendingLoad;
        private static int frame;

        /// <summary>Scenes are numbered in the order they are registered, as in a build.</summary>
        public static void Register(string name, Action build) => scenes.Add((name, build));

        /// <summary>Forgets every scene, object and setting, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var o in objects.ToList()) Remove(o);
            scenes.Clear(); toWake.Clear(); toDestroy.Clear(); routines.Clear(); touching.Clear();
            axes.Clear(); buttonsDown.Clear(); anyKey = quit = false; sceneLoaded = null; pendingLoad = null; frame = 0;
            Time.timeScale = 1; Time.time = Time.realtimeSinceStartup = 0;
            PlayerPrefs.values.Clear(); AudioSource.clipsPlayed.Clear(); GUI.boxes.Clear();
            Random.rng = new System.Random(1);
        }

        internal static void RequestLoad(string name) => RequestLoad(scenes.FindIndex(s => s.name == name));
        internal static void RequestLoad(int index) => pendingLoad = index;

        /// <summary>Loads at once: objects not kept go, the scene's builder runs, then Awake.</summary>
        public static void Load(string name) => Load(scenes.FindIndex(s => s.name == name));
        public static void Load(int index)
        {
            foreach (var o in objects.Where(o => !Kept(o)).ToList()) Remove(o);
            touching.Clear();
            loadedLevel = index;
            scenes[index].build();
            Wake();
            sceneLoaded?.Invoke(scenes[index].name);
        }

        private static bool Kept(GameObject o) => o.keep || (o.transform.parent != null && Kept(o.transform.parent.gameObject));

        /// <summary>Takes an object and its children out of the scene, to serve as a prefab.</summary>
        public static void KeepOut(GameObject prefab)
        {
            objects.Remove(prefab);
            toWake.RemoveAll(b => b.gameObject == prefab);
            foreach (var c in prefab.transform.children) KeepOut(c.gameObject);
        }

        /// <summary>Awake, then OnEnable, for each behaviour new to the scene, in creation order.</summary>
        private static void Wake()
        {
            while (toWake.Count > 0)
            {
                var b = toWake[0];
                toWake.RemoveAt(0);
                b.awoken = true;
                Call(b, "Awake");
                if (b.enabled) Call(b, "OnEnable");
            }
        }

        /// <summary>
        /// One frame: Start, trigger messages, Update, coroutines, animations, LateUpdate, OnGUI, then
        /// pending destroys and a pending level load.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += frameTime;
            Wake();
            foreach (var a in Object.FindObjectsOfType<Animation>()) a.Begin();
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            Triggers();
            Each("Update");
            foreach (var r in routines.ToList()) if (r.startFrame < frame) Resume(r);
            foreach (var a in Object.FindObjectsOfType<Animation>()) a.Tick();
            Each("LateUpdate");
            GUI.boxes.Clear();
            Each("OnGUI");
            foreach (var o in toDestroy.ToList()) Remove((o as Component)?.gameObject ?? (GameObject)o);
            toDestroy.Clear();
            buttonsDown.Clear();
            if (pendingLoad is int next)
            {
                pendingLoad = null;
                Load(next);
            }
        }

        /// <summary>Calls the method on each started, enabled behaviour that is still there.</summary>
        private static void Each(string method)
        {
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
                if (b.enabled && b.started && b != null) Call(b, method);
        }

        private static void Remove(GameObject o)
        {
            foreach (var c in o.transform.children.ToList()) Remove(c.gameObject);
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
            o.transform.parent = null;
        }

        /// <summary>Box colliders overlapping this frame: Enter when they meet, Stay each frame, Exit when they part.</summary>
        private static void Triggers()
        {
            var colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList()) Both(a, b, "OnTriggerExit2D");
            foreach (var (a, b) in now.ToList())
            {
                if (!touching.Contains((a, b))) Both(a, b, "OnTriggerEnter2D");
                Both(a, b, "OnTriggerStay2D");
            }
            touching = now;
        }

        private static void Both(Collider2D a, Collider2D b, string message)
        {
            if (a == null || b == null) return;
            foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, message, b);
            foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, message, a);
        }

        /// <summary>
        /// Calls a method of any visibility by name; an exception is written to stderr and play goes
        /// on, as in Unity. With a value, a method of one parameter is preferred, else one of none.
        /// </summary>
        internal static void Call(MonoBehaviour b, string method, object value = null, bool message = false)
        {
            var methods = new List<MethodInfo>();
            for (var t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                methods.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == method));
            var target = methods.FirstOrDefault(m => m.GetParameters().Length == (value != null || message ? 1 : 0))
                ?? methods.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (target == null) return;
            try
            {
                var result = target.Invoke(b, target.GetParameters().Length == 1 ? new[] { value } : null);
                if (result is IEnumerator routine) StartRoutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{b.GetType().Name}.{method}: {e.InnerException}");
            }
        }

        /// <summary>Runs to the first yield at once; then resumes once a frame, after Update.</summary>
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner, routine = routine, startFrame = frame };
            routines.Add(r);
            Resume(r);
            return r;
        }

        private static void Resume(Coroutine r)
        {
            if (r.owner == null) { routines.Remove(r); return; }
            if (Time.time < r.resumeAt) return;
            bool more;
            try { more = r.routine.MoveNext(); }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{r.owner.GetType().Name} coroutine: {e}");
                more = false;
            }
            if (!more) routines.Remove(r);
            else if (r.routine.Current is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
        }

        /// <summary>
        /// Copies an object's hierarchy with its components' fields; references into the copied
        /// hierarchy point into the copy. The copy enters the scene and wakes at once.
        /// </summary>
        internal static Object Instantiate(Object original)
        {
            var root = (original as Component)?.gameObject ?? (GameObject)original;
            var map = new Dictionary<Object, Object>();
            var copies = new List<Component>();
            var copy = CopyTree(root, null, map, copies);
            foreach (var c in copies)
            {
                var source = (Component)map.First(kv => kv.Value == c).Key;
                for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!(c is Transform) || f.Name == "localPosition" || f.Name == "eulerAngles")
                            f.SetValue(c, Remap(f.GetValue(source), map));
                if (c is Behaviour behaviour) behaviour.enabled = ((Behaviour)source).enabled;
                c.Copied();
            }
            Wake();
            return original is Component ? map[original] : copy;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copies.Add(copy.transform);
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var added = copy.AddComponent(c.GetType());
                map[c] = added;
                copies.Add(added);
            }
            foreach (var child in source.transform.children) CopyTree(child.gameObject, copy.transform, map, copies);
            return copy;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Object[] array)
            {
                var result = (Object[])array.Clone();
                for (int i = 0; i < result.Length; i++) result[i] = (Object)Remap(array[i], map);
                return result;
            }
            return value;
        }
    }
}
