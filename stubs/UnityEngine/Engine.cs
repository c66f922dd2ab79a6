// Stand-in for the Unity player loop: simulated time in fixed frames, MonoBehaviour messages found by
// reflection, coroutines, Invoke, deferred Destroy and scene loading. Engine is the host's handle on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Messages a MonoBehaviour type declares, looked up once per type.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo Find(Type type, string name, int args)
        {
            if (cache.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
                }
                if (m != null) break;
            }
            cache[(type, name)] = m;
            return m;
        }
    }

    public static class Engine
    {
        /// <summary>The fixed frame step: Time.deltaTime, also inside FixedUpdate.</summary>
        public static float DeltaTime = 1f / 30f;
        /// <summary>Exceptions thrown by game callbacks; Unity logs them and goes on, so does this loop.</summary>
        public static readonly List<string> Errors = new List<string>();

        internal static event Action Updating;
        internal static event Action Resetting;
        internal static readonly List<Transform> Roots = new List<Transform>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> Colliders = new List<Collider>();
        internal static double time, realtime;
        internal static int frame;
        static bool endOfFrame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator it;
            public string name;
            public object wait;
            public double resumeAt;
            public int readyFrame;
            public bool done;
        }

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double next;
            public float rate;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;
        static bool inFrame;

        static Engine()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>Registers the builder of a scene for SceneManager.LoadScene (a scene file stands for this).</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Runs frames for the given simulated seconds.</summary>
        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / DeltaTime);
            for (int i = 0; i < n; i++) Step();
        }

        /// <summary>Pauses the application for the given real seconds: OnApplicationPause(true), time passes, then false.</summary>
        public static void Pause(float seconds)
        {
            Send("OnApplicationPause", true);
            realtime += seconds;
            Send("OnApplicationPause", false);
        }

        /// <summary>The application goes to the background, as a phone sends it before the app is closed: OnApplicationPause(true).</summary>
        public static void Background()
        {
            Send("OnApplicationPause", true);
        }

        /// <summary>Drops every object and all engine state, and reloads PlayerPrefs from persistentDataPath.</summary>
        public static void Reset()
        {
            foreach (Transform t in Roots.ToArray()) MarkDestroyed(t);
            Roots.Clear();
            Behaviours.Clear();
            Colliders.Clear();
            routines.Clear();
            invokes.Clear();
            pendingStart.Clear();
            destroyQueue.Clear();
            Errors.Clear();
            pendingScene = null;
            time = realtime = 0;
            frame = 0;
            Resetting?.Invoke();
            Physics.contacts.Clear();
            Input.SetTouches();
            EventSystems.EventSystem.current.PointerOverGameObject = false;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.OpenedURL = null;
            PlayerPrefs.Reload();
        }

        /// <summary>One frame: Start, FixedUpdate, physics, Update, coroutines, Invoke, tweens, end of frame, Destroy.</summary>
        public static void Step()
        {
            inFrame = true;
            frame++;
            time += DeltaTime;
            realtime += DeltaTime;
            RunStarts();
            // Each frame runs FixedUpdate exactly once, with the same step as Update, while Unity
            // may run it zero or several times per frame on its own fixed step.
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (mb.fixedFn != null && Live(mb)) Call(mb.fixedFn);
            }
            Physics.Simulate();
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (mb.updateFn != null && Live(mb)) Call(mb.updateFn);
            }
            RunRoutines();
            RunInvokes();
            Call(() => Updating?.Invoke());
            // LateUpdate is never called in this loop, unlike Unity, which calls it after Update
            // and the coroutines of the frame.
            endOfFrame = true;
            RunRoutines();
            endOfFrame = false;
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            Behaviours.RemoveAll(b => b.destroyed);
            Colliders.RemoveAll(c => c.destroyed);
            inFrame = false;
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
        }

        internal static void LoadScene(string name)
        {
            // Called between frames, the scene loads at once here, while Unity always finishes a
            // LoadScene in a later frame.
            if (inFrame)
            {
                pendingScene = name;
                return;
            }
            // Every root is destroyed here, while Unity keeps objects marked DontDestroyOnLoad.
            foreach (Transform t in Roots.ToArray()) DestroyNow(t.go);
            routines.Clear();
            invokes.Clear();
            Resetting?.Invoke();
            Physics.contacts.Clear();
            // A name that was never registered throws here, where Unity logs an error and loads
            // nothing.
            scenes[name]();
        }

        static bool Live(MonoBehaviour mb)
        {
            return mb.started && !mb.destroyed && mb.go.activeInHierarchy;
        }

        internal static void Call(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Errors.Add(e.ToString());
                Console.WriteLine("Exception: " + e);
            }
        }

        internal static void Send(string message, object arg)
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                MethodInfo m = Messages.Find(mb.GetType(), message, 1);
                if (m != null && mb.awoken && !mb.destroyed && mb.go.activeInHierarchy) Call(() => m.Invoke(mb, new[] { arg }));
            }
        }

        internal static void AddRoot(Transform t)
        {
            Roots.Add(t);
        }

        internal static GameObject FindObject(Predicate<GameObject> match)
        {
            foreach (Transform root in Roots.ToArray())
            {
                GameObject g = Search(root, match);
                if (g != null) return g;
            }
            return null;
        }

        static GameObject Search(Transform t, Predicate<GameObject> match)
        {
            if (!t.go.activeFlag || t.go.destroyed) return null;
            if (match(t.go)) return t.go;
            foreach (Transform c in t.children)
            {
                GameObject g = Search(c, match);
                if (g != null) return g;
            }
            return null;
        }

        /// <summary>Adds a component of a scene object to the loop; Awake and OnEnable run now when it is active.</summary>
        internal static void Register(Component c, bool active)
        {
            if (c is Collider col) Colliders.Add(col);
            if (!(c is MonoBehaviour mb)) return;
            Behaviours.Add(mb);
            MethodInfo u = Messages.Find(mb.GetType(), "Update", 0);
            MethodInfo f = Messages.Find(mb.GetType(), "FixedUpdate", 0);
            if (u != null) mb.updateFn = (Action)Delegate.CreateDelegate(typeof(Action), mb, u);
            if (f != null) mb.fixedFn = (Action)Delegate.CreateDelegate(typeof(Action), mb, f);
            if (active) Enable(mb);
        }

        /// <summary>Calls Awake/OnEnable (or OnDisable and stops coroutines) on every object whose activeInHierarchy changed.</summary>
        internal static void Propagate(GameObject g, bool active, bool root)
        {
            if (!root && !g.activeFlag) return;
            foreach (Component c in g.comps.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    if (active) Enable(mb);
                    else Disable(mb);
                }
            }
            foreach (Transform child in g.transform.children.ToArray()) Propagate(child.go, active, false);
        }

        static void Enable(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.enabledNow) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Invoke0(mb, "Awake");
                pendingStart.Add(mb);
            }
            if (mb.destroyed || !mb.go.activeInHierarchy) return;
            mb.enabledNow = true;
            Invoke0(mb, "OnEnable");
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.enabledNow) return;
            mb.enabledNow = false;
            Invoke0(mb, "OnDisable");
            StopCoroutines(mb, null);
        }

        static void Invoke0(MonoBehaviour mb, string name)
        {
            MethodInfo m = Messages.Find(mb.GetType(), name, 0);
            if (m != null) Call(() => m.Invoke(mb, null));
        }

        static void RunStarts()
        {
            bool progress = true;
            while (progress && pendingStart.Count > 0)
            {
                progress = false;
                foreach (MonoBehaviour mb in pendingStart.ToArray())
                {
                    if (mb.destroyed) { pendingStart.Remove(mb); continue; }
                    if (!mb.go.activeInHierarchy) continue;
                    pendingStart.Remove(mb);
                    mb.started = true;
                    progress = true;
                    MethodInfo m = Messages.Find(mb.GetType(), "Start", 0);
                    if (m == null) continue;
                    Call(() =>
                    {
                        object r = m.Invoke(mb, null);
                        if (r is IEnumerator it) StartCoroutine(mb, it, null);
                    });
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator it, string name)
        {
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = owner, it = it, name = name };
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        static void Advance(Routine r)
        {
            bool more = false;
            Call(() => more = r.it.MoveNext());
            if (r.done) return;
            if (!more)
            {
                r.done = true;
                return;
            }
            r.wait = r.it.Current;
            r.readyFrame = frame + 1;
            if (r.wait is WaitForSeconds w) r.resumeAt = time + w.seconds;
            if (r.wait is WaitForEndOfFrame && !endOfFrame) r.readyFrame = frame;
        }

        static bool Ready(Routine r)
        {
            if (r.wait is WaitForEndOfFrame) return endOfFrame && frame >= r.readyFrame;
            if (endOfFrame || frame < r.readyFrame) return false;
            if (r.wait is WaitForSeconds) return time >= r.resumeAt - 1e-6;
            if (r.wait is WaitUntil u)
            {
                bool ok = false;
                Call(() => ok = u.predicate());
                return ok;
            }
            // Any other yield value, including a Coroutine or a nested IEnumerator, resumes on the
            // next frame here, while Unity waits for the yielded coroutine to finish.
            return true;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.done) continue;
                if (r.owner.destroyed || !r.owner.go.activeInHierarchy)
                {
                    r.done = true;
                    continue;
                }
                if (Ready(r)) Advance(r);
            }
            routines.RemoveAll(r => r.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines)
            {
                if (r.owner == (object)owner && (name == null || r.name == name)) r.done = true;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float rate)
        {
            MethodInfo m = Messages.Find(owner.GetType(), name, 0);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + name + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry { owner = owner, method = m, next = time + delay, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            invokes.RemoveAll(e => e.owner == (object)owner && e.method.Name == name);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.owner.destroyed)
                {
                    invokes.Remove(e);
                    continue;
                }
                if (time < e.next - 1e-6) continue;
                e.next += e.rate;
                Call(() => e.method.Invoke(e.owner, null));
            }
        }

        internal static void Destroy(Object o, bool now)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            // Outside Step the object is destroyed at once, while Unity's Destroy always waits
            // until the end of the current frame.
            if (now || !inFrame) DestroyNow(o);
            else destroyQueue.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                if (g.inScene && g.activeInHierarchy) Propagate(g, false, true);
                CallOnDestroy(g.transform);
                Transform t = g.transform;
                if (t.parentT != null) t.parentT.children.Remove(t);
                else Roots.Remove(t);
                MarkDestroyed(t);
            }
            else if (o is Component c)
            {
                // A destroyed MonoBehaviour gets OnDisable but no OnDestroy here, while Unity
                // calls OnDestroy on it too.
                if (c is MonoBehaviour mb) Disable(mb);
                c.go.comps.Remove(c);
                c.destroyed = true;
            }
            else
            {
                o.destroyed = true;
            }
        }

        static void CallOnDestroy(Transform t)
        {
            foreach (Component c in t.go.comps.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken) Invoke0(mb, "OnDestroy");
            }
            foreach (Transform child in t.children.ToArray()) CallOnDestroy(child);
        }

        static void MarkDestroyed(Transform t)
        {
            t.go.destroyed = true;
            foreach (Component c in t.go.comps) c.destroyed = true;
            foreach (Transform child in t.children) MarkDestroyed(child);
        }
    }
}
