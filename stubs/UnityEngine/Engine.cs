// Stand-in for the Unity player's frame loop. Engine is this stand-in's own class, not an engine
// type: the host (the example or a test) registers scenes, calls Step to run frames and Reset to
// start over. It sends the lifecycle messages by reflection, runs coroutines, Invoke and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives frames for the host. Each Step advances Time and sends Start to
    /// started-for-the-first-time behaviours that have had Awake. It then sends FixedUpdate,
    /// Update, the due Invoke calls, coroutine steps, LateUpdate and OnRenderImage, and resumes
    /// end-of-frame coroutines. Last, it steps scene loads and carries out delayed destroys.
    /// Messages are found by name through reflection and cached by type, name and argument count;
    /// an exception inside one is logged and the frame goes on. Reset clears objects, queues, logs
    /// and time and puts the device settings back.
    /// </summary>
    public static class Engine
    {
        internal static readonly object NoMethod = new object();
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Every line that Debug wrote, prefixed by its kind ("Log: ", "Warning: ", "Error: ").</summary>
        public static readonly List<string> Logged = new List<string>();
        /// <summary>The URLs that Application.OpenURL opened.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>The movies that Handheld.PlayFullScreenMovie played.</summary>
        public static readonly List<string> PlayedMovies = new List<string>();
        /// <summary>True once Application.Quit went through.</summary>
        public static bool HasQuit { get; internal set; }
        internal static event Action EndOfFrame;
        internal static event Action Resetting;

        /// <summary>A scene is a builder that creates the objects the scene file would hold.</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>What a bundle downloaded from a URL whose last segment is name holds.</summary>
        public static void RegisterBundle(string name, params Object[] assets) { AssetBundle.registered[name] = assets; }

        /// <summary>Runs frames, waiting a little between them for web requests, until done is true; false if it never was.</summary>
        public static bool StepUntil(Func<bool> done, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                Step();
                System.Threading.Thread.Sleep(5);
            }
            return done();
        }

        /// <summary>Runs one frame of the given length.</summary>
        public static void Step(float seconds = 1f / 60f)
        {
            Time.frameCount++;
            Time.deltaTime = seconds;
            Time.time += seconds;
            foreach (MonoBehaviour mb in behaviours())
            {
                if (mb.started || !mb.awoken || !mb.isActiveAndEnabled || mb.destroyed) continue;
                mb.started = true;
                object result = sendSafely(mb, "Start");
                if (result is IEnumerator) startCoroutine(mb, (IEnumerator)result);
            }
            // FixedUpdate runs exactly once per Step, just before Update, whatever the frame
            // length. Unity instead calls it zero or several times per frame on its fixed
            // timestep.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour mb in behaviours())
                    if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) sendSafely(mb, message);
            runInvocations();
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.finished || co.waitingOn != null || co.atEndOfFrame) continue;
                if (co.waitingFor(Time.frameCount)) advance(co);
            }
            foreach (MonoBehaviour mb in behaviours())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) sendSafely(mb, "LateUpdate");
            // Each enabled camera renders its frame (blank here) and hands it to its object's effects.
            foreach (Camera camera in Object.FindObjectsOfType<Camera>().Where(c => c.enabled))
            {
                // Nothing is drawn in this stub: each frame gets new blank textures of screen
                // size, unlike Unity, which passes the camera's rendered image.
                var source = new RenderTexture(Screen.width, Screen.height, 24);
                var destination = new RenderTexture(Screen.width, Screen.height, 24);
                foreach (MonoBehaviour mb in camera.GetComponents<MonoBehaviour>())
                    if (mb.started && mb.isActiveAndEnabled) sendSafely(mb, "OnRenderImage", source, destination);
            }
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.finished && co.atEndOfFrame) { co.atEndOfFrame = false; advance(co); }
            if (EndOfFrame != null) EndOfFrame();
            foreach (AsyncOperation load in loads.ToArray()) load.step();
            foreach (var pending in destroyQueue.ToArray())
                if (pending.Value <= Time.time + 1e-5f) { destroyQueue.Remove(pending); destroyNow(pending.Key); }
            coroutines.RemoveAll(c => c.finished);
        }

        /// <summary>Runs frames of the given length until the given seconds of game time have passed.</summary>
        public static void Run(float seconds, float frame = 1f / 60f)
        {
            float end = Time.time + seconds - frame / 2;
            while (Time.time < end) Step(frame);
        }

        /// <summary>Puts the whole engine back to a new start: no objects, scenes, time or settings.</summary>
        public static void Reset()
        {
            foreach (GameObject go in gameObjects.ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            gameObjects.Clear(); coroutines.Clear(); invocations.Clear(); destroyQueue.Clear(); loads.Clear(); scenes.Clear();
            Logged.Clear(); OpenedUrls.Clear(); PlayedMovies.Clear();
            HasQuit = false;
            Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0;
            Application.reset();
            if (Resetting != null) Resetting();
        }

        internal static IEnumerable<MonoBehaviour> behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in gameObjects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        internal static void register(GameObject go) { gameObjects.Add(go); }

        // ---- messages ----

        static MethodInfo find(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount);
            methods[key] = m;
            return m;
        }

        /// <summary>Calls the named method, private too; NoMethod when there is none.</summary>
        internal static object send(object target, string name, params object[] args)
        {
            MethodInfo m = find(target.GetType(), name, args.Length);
            if (m == null) return NoMethod;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        /// <summary>As the engine does, an exception in a message is logged and the frame goes on.</summary>
        internal static object sendSafely(object target, string name, params object[] args)
        {
            try { return send(target, name, args); }
            catch (Exception e) { Debug.LogException(e); return null; }
        }

        // ---- coroutines ----

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            var co = new Coroutine { owner = owner, routine = routine };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                co.finished = true;
                return co;
            }
            coroutines.Add(co);
            advance(co);
            return co;
        }

        static void advance(Coroutine co)
        {
            while (true)
            {
                if (co.finished) return;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { finish(co); return; }
                bool more;
                try { more = co.routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (!more) { finish(co); return; }
                object current = co.routine.Current;
                if (current is IEnumerator) current = startCoroutine(co.owner, (IEnumerator)current);
                co.waitingOn = null;
                co.resumeAt = -1;
                co.readyFrame = Time.frameCount + 1;
                co.pending = null;
                if (current is Coroutine)
                {
                    var inner = (Coroutine)current;
                    if (inner.finished) continue;
                    co.waitingOn = inner;
                    inner.waiters.Add(co);
                }
                else if (current is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
                else if (current is WaitForEndOfFrame) co.atEndOfFrame = true;
                else if (current is WWW || current is AsyncOperation) co.pending = current;
                return;
            }
        }

        static void finish(Coroutine co)
        {
            co.finished = true;
            foreach (Coroutine waiter in co.waiters.ToArray()) { waiter.waitingOn = null; advance(waiter); }
            co.waiters.Clear();
        }

        // ---- Invoke ----

        class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

        internal static void invoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            invocations.Add(new Invocation { owner = owner, method = method, at = Time.time + delay, rate = rate });
        }

        static void runInvocations()
        {
            foreach (Invocation i in invocations.ToArray())
            {
                if (i.owner.destroyed) { invocations.Remove(i); continue; }
                if (i.at > Time.time + 1e-5f || !invocations.Contains(i)) continue;
                if (i.rate < 0) invocations.Remove(i); else i.at += i.rate;
                sendSafely(i.owner, i.method);
            }
        }

        // ---- destroy ----

        internal static void destroyLater(Object obj, float delay) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

        internal static void destroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) destroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) destroyComponent(c);
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                gameObjects.Remove(go);
                go.destroyed = true;
                return;
            }
            var component = obj as Component;
            if (component is Transform) { destroyNow(component.gameObject); return; }
            if (component != null) { destroyComponent(component); component.gameObject.components.Remove(component); return; }
            obj.destroyed = true;
        }

        static void destroyComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null && mb.awoken) sendSafely(mb, "OnDestroy");
            c.destroyed = true;
        }

        // ---- scenes ----

        internal static bool hasScene(string name) { return scenes.Any(s => s.Key == name); }
        internal static bool isLoading { get { return loads.Count > 0; } }

        internal static void loadScene(string name, bool additive)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (!additive)
                foreach (GameObject go in gameObjects.ToArray())
                    if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed) destroyNow(go);
            Application.loadedLevel = index;
            Application.loadedLevelName = name;
            scenes[index].Value();
            foreach (MonoBehaviour mb in behaviours())
            {
                if (!mb.awoken || mb.destroyed) continue;
                object result = sendSafely(mb, "OnLevelWasLoaded", index);
                if (result is IEnumerator) startCoroutine(mb, (IEnumerator)result);
            }
        }

        internal static AsyncOperation loadSceneAsync(string name, bool additive)
        {
            if (!hasScene(name)) { loadScene(name, additive); return null; }
            var op = new AsyncOperation { scene = name, additive = additive };
            loads.Add(op);
            return op;
        }

        internal static void loaded(AsyncOperation op) { loads.Remove(op); }

        internal static void quit()
        {
            Application.quitCancelled = false;
            foreach (MonoBehaviour mb in behaviours()) if (mb.awoken && !mb.destroyed) sendSafely(mb, "OnApplicationQuit");
            // Unlike Unity, where Quit ends the player, frames keep running here; only HasQuit and
            // a printed line record it.
            if (!Application.quitCancelled) { HasQuit = true; Console.WriteLine("Application.Quit"); }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool finished, atEndOfFrame;
        internal Coroutine waitingOn;
        internal object pending;
        internal float resumeAt = -1;
        internal int readyFrame;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();

        internal bool waitingFor(int frame)
        {
            if (pending is WWW) return ((WWW)pending).isDone;
            if (pending is AsyncOperation) return ((AsyncOperation)pending).isDone;
            if (resumeAt >= 0) return Time.time >= resumeAt - 1e-5f;
            return frame >= readyFrame;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public enum ThreadPriority { Low, BelowNormal, Normal, High }

    /// <summary>A scene load over frames: progress stops at 0.9 while allowSceneActivation is false.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal bool additive;
        public bool allowSceneActivation { get; set; } = true;
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        /// <summary>
        /// Stored but never read in this stub, unlike Unity, which orders background loads by it.
        /// </summary>
        public int priority { get; set; }

        internal void step()
        {
            // Progress is a fixed 0.3 per frame here, not the real loading progress Unity reports.
            // Traced: 0.3, then 0.6, then 0.9, so the scene loads on the third Step if activation
            // is allowed.
            progress = Math.Min(0.9f, progress + 0.3f);
            if (progress < 0.9f || !allowSceneActivation) return;
            Engine.loaded(this);
            Engine.loadScene(scene, additive);
            progress = 1f;
            isDone = true;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        static void write(string kind, object message, bool error)
        {
            string text = message == null ? "Null" : message.ToString();
            Engine.Logged.Add(kind + ": " + text);
            (error ? Console.Error : Console.Out).WriteLine(error ? kind + ": " + text : text);
        }
        public static void Log(object message) { write("Log", message, false); }
        /// <summary>
        /// The context object is ignored here; Unity uses it to point at that object in the editor.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { write("Warning", message, true); }
        public static void LogError(object message) { write("Error", message, true); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { write("Error", exception, true); }
    }
}
