// Stand-in for Unity's player loop: the scene's objects, the frames that the host (or a test) runs on
// game time (Start, Update, coroutines, animation, LateUpdate, deferred Destroy), the scene load and
// Time. Not part of Unity's API: this is what the host calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Frames here have a fixed length. deltaTime is FrameStep times timeScale, e.g. 1/30 × 0.5
        /// = 1/60 s, and unscaledDeltaTime is always FrameStep, unlike Unity, which measures each
        /// frame's real duration.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get { return EngineLoop.FrameStep; } }
        public static float timeScale = 1f;
        public static int frameCount { get; internal set; }
    }

    // Components that the engine itself advances each frame (animation, audio, rigidbodies, tweens of time).
    internal interface IEngineTick { void Tick(); }

    public static class EngineLoop
    {
        public static float FrameStep = 1f / 30f;
        // The scene that the game asked for with Application.LoadLevel, for the host to load.
        public static string RequestedScene;
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();

        internal static void Register(GameObject go) { scene.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToArray(); }

        // Builds the scene from the views of its root objects: all are made first, then woken, as Unity loads a scene.
        public static GameObject[] LoadScene(params string[] rootViews)
        {
            foreach (GameObject go in scene.ToArray()) DestroyNow(go);
            scene.Clear();
            doomed.Clear();
            Coroutines.Clear();
            RequestedScene = null;
            Time.timeScale = 1f;
            GameObject[] roots = rootViews.Select(v => Prefabs.Clone(Resources.Load(v), null, null, false) as GameObject).ToArray();
            foreach (GameObject root in roots) ActivationChanged(root, root.activeInHierarchy);
            return roots;
        }

        // Runs frames until that much game time has passed (at least one frame).
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
            for (int i = 0; i < frames && RequestedScene == null; i++) Step();
        }

        public static void Step()
        {
            Time.frameCount++;
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;

            StartNew();
            Physics.Simulate();
            StartNew();
            foreach (MonoBehaviour mb in Live<MonoBehaviour>()) if (mb.started) Call(mb, "Update");
            Coroutines.Step();
            foreach (Component c in Live<Component>()) if (c is IEngineTick) Try(((IEngineTick)c).Tick);
            foreach (MonoBehaviour mb in Live<MonoBehaviour>()) if (mb.started) Call(mb, "LateUpdate");

            foreach (KeyValuePair<Object, float> d in doomed.ToArray())
                if (d.Value <= Time.time) { doomed.Remove(d); DestroyNow(d.Key); }
            Input.EndFrame();
        }

        // Wakes and starts what has come alive since the last pass, before its first contact or Update.
        static void StartNew()
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
            {
                if (!mb.awoken) Awaken(mb);
                if (mb.destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                if (!mb.started) { mb.started = true; Messages.Call(mb, "Start"); }
            }
        }

        static void Call(MonoBehaviour mb, string method)
        {
            if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Messages.Call(mb, method);
        }
        static void Try(Action a) { try { a(); } catch (Exception e) { Debug.LogException(e); } }

        static List<T> Live<T>() where T : Component
        {
            return scene.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed).ToList();
        }

        internal static void Awaken(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.awoken) return;
            mb.awoken = true;
            Messages.Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed) Messages.Call(mb, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                if (active && !mb.awoken) Awaken(mb);
                else if (mb.enabled && mb.awoken) Messages.Call(mb, active ? "OnEnable" : "OnDisable");
                if (!active) Coroutines.Stop(mb, r => true);
            }
            foreach (Transform child in go.transform) if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, active);
        }

        internal static void ScheduleDestroy(Object o, float when) { doomed.Add(new KeyValuePair<Object, float>(o, when)); }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.destroyed = true;
                scene.Remove(go);
                return;
            }
            Component comp = o as Component;
            if (comp is MonoBehaviour)
            {
                Coroutines.Stop((MonoBehaviour)comp, r => true);
                // Only OnDestroy is sent here; Unity also sends OnDisable first to an enabled
                // behaviour on an active object when it is destroyed.
                if (((MonoBehaviour)comp).awoken) Messages.Call(comp, "OnDestroy");
            }
            if (comp is Transform && !comp.gameObject.destroyed) return;
            o.destroyed = true;
            if (comp != null) comp.gameObject.components.Remove(comp);
        }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal bool done;
        internal float resumeAt;
        internal Coroutine waitFor;
        internal int lastFrame;
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static void Clear() { running.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because " + owner.name + " is inactive");
                c.done = true;
                return c;
            }
            running.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in running.Where(r => r.owner == (object)owner && which(r)).ToArray()) { c.done = true; running.Remove(c); }
        }

        static void Advance(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || c.done) { c.done = true; running.Remove(c); return; }
            object y = c.routine.Current;
            c.resumeAt = 0;
            c.waitFor = null;
            if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
            else if (y is Coroutine) c.waitFor = (Coroutine)y;
            else if (y is IEnumerator) c.waitFor = Start(c.owner, (IEnumerator)y, null);
        }

        internal static void Step()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done || c.lastFrame == Time.frameCount) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; running.Remove(c); continue; }
                if (c.waitFor != null && !c.waitFor.done) continue;
                if (Time.time < c.resumeAt) continue;
                Advance(c);
            }
        }
    }
}
