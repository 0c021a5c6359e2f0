// Stand-in for the engine's player loop. Not an engine type: the start and the tests drive the
// game through it. It holds the scene, runs one frame at a time in the engine's order (Start,
// FixedUpdate and physics, Update, Invokes and coroutines, LateUpdate, OnGUI, destroys, level
// load) and keeps what the frame reported: log lines, sounds, errors and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public struct Event
        {
            public int frame;
            public string kind;
            public string text;
        }

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float rate;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public double waitUntil;
            public int resumeFrame;
            public Coroutine waitingOn;
            public readonly Coroutine handle = new Coroutine();
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> destroys = new List<Object>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static int pendingLoad = -1;
        static double fixedAccumulator;
        internal static bool inFixedUpdate;

        /// <summary>What the frames reported, oldest first; the start prints and clears it.</summary>
        public static readonly List<Event> Events = new List<Event>();
        public static int frameCount { get; private set; }
        public static double time { get; private set; }
        public static int loadedLevel { get; private set; }

        /// <summary>Clears the scene, the clock, the input and the reports.</summary>
        public static void Reset()
        {
            ClearScene();
            Events.Clear();
            scenes.Clear();
            frameCount = 0;
            time = 0;
            fixedAccumulator = 0;
            pendingLoad = -1;
            loadedLevel = 0;
            Time.timeScale = 1;
            Input.Clear();
            GUI.Clear();
        }

        public static void RegisterScene(int index, Action build) { scenes[index] = build; }

        /// <summary>Builds the registered scene at once, as the engine loads the first one.</summary>
        public static void Load(int index)
        {
            ClearScene();
            loadedLevel = index;
            Action build;
            if (!scenes.TryGetValue(index, out build)) throw new ArgumentException("no scene " + index);
            build();
        }

        internal static void RequestLoad(int index) { pendingLoad = index; }

        static void ClearScene()
        {
            foreach (GameObject go in SceneObjects())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour && ((MonoBehaviour)c).started) Messages.Send((MonoBehaviour)c, "OnDestroy", null);
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            invocations.Clear();
            routines.Clear();
            destroys.Clear();
            Physics.Clear();
        }

        public static void Report(string kind, string text)
        {
            Events.Add(new Event { frame = frameCount, kind = kind, text = text });
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        /// <summary>Takes an object and its children out of the scene: a prefab is a template that
        /// is not updated, found or collided until Instantiate copies it in.</summary>
        public static void MakePrefab(GameObject go) { MarkPrefab(go, true); }

        internal static void MarkPrefab(GameObject go, bool prefab)
        {
            go.isPrefab = prefab;
            foreach (Transform child in go.transform.Children) MarkPrefab(child.gameObject, prefab);
        }

        /// <summary>The object's live components of that type, in order.</summary>
        public static List<T> ComponentsOf<T>(GameObject go) where T : Component
        {
            List<T> list = new List<T>();
            foreach (Component c in go.components)
                if (c is T && !c.destroyed) list.Add((T)c);
            return list;
        }

        public static List<GameObject> SceneObjects()
        {
            List<GameObject> live = new List<GameObject>();
            foreach (GameObject go in objects)
                if (!go.destroyed && !go.isPrefab) live.Add(go);
            return live;
        }

        static List<MonoBehaviour> Behaviours(bool started)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
                foreach (Component c in go.components)
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if ((object)b != null && !b.destroyed && b.enabled && b.started == started) list.Add(b);
                }
            return list;
        }

        static void SendAll(string message)
        {
            foreach (MonoBehaviour b in Behaviours(true))
                if (!b.destroyed) Messages.Send(b, message, null);
        }

        /// <summary>
        /// Start is the only set-up message sent. Unlike Unity, no behaviour here ever gets Awake
        /// or OnEnable, including on AddComponent or Instantiate.
        /// </summary>
        static void RunStarts()
        {
            foreach (MonoBehaviour b in Behaviours(false))
            {
                b.started = true;
                Messages.Send(b, "Start", null);
            }
        }

        /// <summary>One frame of 0.02 s of game time at timeScale 1.</summary>
        public static void Frame()
        {
            frameCount++;
            time += 0.02 * Time.timeScale;
            RunStarts();
            fixedAccumulator += 0.02 * Time.timeScale;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-7)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                inFixedUpdate = true;
                SendAll("FixedUpdate");
                inFixedUpdate = false;
                Physics.Step();
                RunStarts();
            }
            SendAll("Update");
            RunInvokes();
            RunRoutines();
            SendAll("LateUpdate");
            GUI.BeginFrame();
            SendAll("OnGUI");
            GUI.EndFrame();
            RunDestroys();
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                Report("load", "level " + index);
                Load(index);
            }
            Input.EndFrame();
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate)
        {
            invocations.Add(new Invocation { target = target, method = method, due = time + delay, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invocations.RemoveAll(i => i.target == (object)target && i.method == method);
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invocations.Exists(i => i.target == (object)target && i.method == method);
        }

        static void RunInvokes()
        {
            for (int guard = 0; guard < 10000; guard++)
            {
                Invocation next = null;
                foreach (Invocation i in invocations)
                    if (i.due <= time + 1e-7 && (next == null || i.due < next.due)) next = i;
                if (next == null) return;
                if (next.target.destroyed) { invocations.Remove(next); continue; }
                if (next.rate > 0) next.due += next.rate;
                else invocations.Remove(next);
                MethodInfo m = Messages.Find(next.target.GetType(), next.method, 0);
                if (m == null) Report("error", "Trying to Invoke method: " + next.target.GetType().Name + "." + next.method + " couldn't be called.");
                else Messages.Call(next.target, m, null);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        static void Step(Routine r)
        {
            while (r.stack.Count > 0)
            {
                bool more;
                try { more = r.stack.Peek().MoveNext(); }
                catch (Exception e)
                {
                    Report("error", e.GetType().Name + ": " + e.Message + " in coroutine of " + r.owner.GetType().Name);
                    r.stack.Clear();
                    break;
                }
                if (!more) { r.stack.Pop(); continue; }
                object current = r.stack.Peek().Current;
                r.waitingOn = null;
                r.resumeFrame = frameCount + 1;
                r.waitUntil = 0;
                if (current is WaitForSeconds) r.waitUntil = time + ((WaitForSeconds)current).seconds;
                else if (current is Coroutine) r.waitingOn = (Coroutine)current;
                else if (current is IEnumerator) { r.stack.Push((IEnumerator)current); continue; }
                return;
            }
            r.handle.done = true;
            routines.Remove(r);
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.destroyed) { routines.Remove(r); continue; }
                if (r.waitingOn != null && !r.waitingOn.done) continue;
                if (frameCount < r.resumeFrame || time < r.waitUntil - 1e-7) continue;
                Step(r);
            }
        }

        internal static void QueueDestroy(Object obj) { destroys.Add(obj); }

        static void RunDestroys()
        {
            Object[] pending = destroys.ToArray();
            destroys.Clear();
            foreach (Object obj in pending)
            {
                if (obj.destroyed) continue;
                GameObject go = obj as GameObject;
                if ((object)go != null) DestroyHierarchy(go);
                else
                {
                    Component c = (Component)obj;
                    if (c is MonoBehaviour) Messages.Send((MonoBehaviour)c, "OnDestroy", null);
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
        }

        static void DestroyHierarchy(GameObject go)
        {
            foreach (Transform child in go.transform.Children.ToArray()) DestroyHierarchy(child.gameObject);
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !go.isPrefab) Messages.Send((MonoBehaviour)c, "OnDestroy", null);
            Transform parent = go.transform.parent;
            if ((object)parent != null && !parent.destroyed) go.transform.SetParentLocal(null);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;

        /// <summary>0.02 s a frame, scaled; inside FixedUpdate it is the fixed step.</summary>
        public static float deltaTime { get { return Engine.inFixedUpdate ? fixedDeltaTime : 0.02f * timeScale; } }
        public static float time { get { return (float)Engine.time; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Report("log", message == null ? "Null" : message.ToString()); }
    }

    public static class Application
    {
        /// <summary>At the end of the frame the scene is destroyed and the registered one built.</summary>
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        public static int loadedLevel { get { return Engine.loadedLevel; } }
    }

    public class TextAsset : Object
    {
        public string text = "";

        public TextAsset(string text) { this.text = text; }
        public override string ToString() { return text; }
    }
}
