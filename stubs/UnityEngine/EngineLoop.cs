// Stand-in only (not a Unity type): the player loop the host drives. Runs fixed-step frames: Start, Update,
// invokes, coroutines, LateUpdate, end of frame, then the destroys queued by Object.Destroy. Deterministic.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        const float StepSeconds = 1f / 30f;
        public static bool QuitRequested { get; internal set; }

        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Action> endOfFrame = new List<Action>();
        static readonly List<Func<bool>> polls = new List<Func<bool>>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static readonly object pollLock = new object();

        sealed class Timer
        {
            public MonoBehaviour target;
            public string method;
            public Action action;
            public float due, repeat;
        }

        // Work the loop started that still goes on elsewhere: HTTP exchanges from request to reply (as the
        // System.Net.Http activities count them), and threads that run work flowed from the loop (the handler
        // of a reply on a worker, such as the game's own HttpWebRequest callback that hands the reply to the
        // loop). Each frame first waits for them, so a reply is handled in the frame after it is given,
        // however fast the frames run.
        static int exchanges;
        static readonly HashSet<Thread> workers = new HashSet<Thread>();
        static readonly object fromLoop = new object();
        static readonly AsyncLocal<object> flow = new AsyncLocal<object>(e =>
        {
            if (!e.ThreadContextChanged) return;
            lock (workers) { if (e.CurrentValue != null) workers.Add(Thread.CurrentThread); else workers.Remove(Thread.CurrentThread); }
        });
        static readonly ActivityListener http = new ActivityListener
        {
            ShouldListenTo = source => source.Name == "System.Net.Http",
            Sample = (ref ActivityCreationOptions<ActivityContext> options) => ActivitySamplingResult.PropagationData,
            ActivityStarted = activity => Interlocked.Increment(ref exchanges),
            ActivityStopped = activity => Interlocked.Decrement(ref exchanges),
        };

        static EngineLoop() { ActivitySource.AddActivityListener(http); }

        // Work the calling thread starts from here on counts as the loop's (frames, and the clicks and contacts
        // the host delivers between them).
        internal static void Own() { flow.Value = fromLoop; }

        // At most ten seconds, for work that never ends.
        static void AwaitWork()
        {
            Own();
            long end = Environment.TickCount64 + 10000;
            while ((Volatile.Read(ref exchanges) > 0 || Busy()) && Environment.TickCount64 < end) Thread.Sleep(1);
        }

        static bool Busy()
        {
            lock (workers)
            {
                foreach (var thread in workers) if (thread != Thread.CurrentThread) return true;
                return false;
            }
        }

        // ---- host surface
        public static void Step()
        {
            AwaitWork();
            Time.Advance(StepSeconds);
            Input.BeginFrame();

            RunStarts();
            foreach (var m in behaviours.ToArray()) if (m.started && m.live) Call(m, "Update");
            RunTimers();
            RunPolls();
            foreach (var c in Coroutines.ToArray()) if (!c.AtEndOfFrame && c.Ready()) c.Advance();
            foreach (var m in behaviours.ToArray()) if (m.started && m.live) Call(m, "LateUpdate");
            foreach (var c in Coroutines.ToArray()) if (c.AtEndOfFrame && !c.done) c.Advance();
            Coroutines.RemoveAll(c => c.done);
            FlushDestroys();
            var ends = endOfFrame.ToArray();
            endOfFrame.Clear();
            foreach (var a in ends) Guard(a);
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / StepSeconds - 1e-3));
            for (int i = 0; i < frames; i++) Step();
        }

        // Destroys every object at once and drops pending work (between tests).
        public static void Reset()
        {
            foreach (var g in GameObject.All.Where(g => g.transform.parent == null).ToArray()) g.DestroyNow();
            foreach (var list in new IList[] { behaviours, toStart, toDestroy, timers, endOfFrame, Coroutines }) list.Clear();
            lock (pollLock) polls.Clear();
        }

        // Marks a host-made object (and its subtree) as placeholder content.
        public static void MarkPlaceholder(GameObject go)
        {
            go.placeholder = true;
            foreach (Transform child in go.transform) MarkPlaceholder(child.gameObject);
        }

        // The pointer as the host reports it (screen pixels, origin bottom-left); read from the next frame on.
        public static void Mouse(Vector3 position, bool pressed)
        {
            Input.fedPosition = position;
            Input.fedPressed = pressed;
        }

        // A physics contact the host reports: OnTriggerEnter(other collider) when either collider is a trigger,
        // else OnCollisionEnter(Collision), on both objects' live behaviours.
        public static void Collide(GameObject a, GameObject b)
        {
            Own();
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            bool trigger = (ca != null && ca.isTrigger) || (cb != null && cb.isTrigger);
            foreach (var pair in new[] { (a, cb), (b, ca) })
            {
                object arg = trigger ? (object)pair.Item2 : new Collision(pair.Item2);
                foreach (var m in pair.Item1.GetComponents<MonoBehaviour>())
                    if (m.live) Messages(m, trigger ? "OnTriggerEnter" : "OnCollisionEnter", arg);
            }
        }

        // ---- engine internals
        internal static void Awoken(Behaviour b)
        {
            if (!(b is MonoBehaviour m)) return;
            behaviours.Add(m);
            toStart.Add(m);
        }

        static void RunStarts()
        {
            while (true)
            {
                var ready = toStart.Where(m => m.destroyed || m.live).ToList();
                if (ready.Count == 0) return;
                toStart.RemoveAll(ready.Contains);
                foreach (var m in ready)
                {
                    if (m.destroyed || m.started) continue;
                    m.started = true;
                    Messages(m, "Start", null);
                }
            }
        }

        internal static void AtEndOfFrame(Action action) { endOfFrame.Add(action); }

        internal static void QueueDestroy(Object obj) { if (!toDestroy.Contains(obj)) toDestroy.Add(obj); }

        static void FlushDestroys()
        {
            while (toDestroy.Count > 0)
            {
                var list = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (var o in list) if (!o.destroyed) o.DestroyNow();
            }
            behaviours.RemoveAll(m => m.destroyed);
        }

        internal static void Delay(float seconds, Action action) { timers.Add(new Timer { action = action, due = Time.time + seconds, repeat = -1f }); }
        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            timers.Add(new Timer { target = target, method = method, due = Time.time + delay, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            timers.RemoveAll(t => t.target == (object)target && (method == null || t.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return timers.Exists(t => t.target == (object)target && t.method == method);
        }

        static void RunTimers()
        {
            foreach (var t in timers.OrderBy(t => t.due).ToArray())
            {
                if (t.due > Time.time || !timers.Contains(t)) continue;
                if (t.repeat > 0f) t.due += t.repeat; else timers.Remove(t);
                if (t.action != null) { Guard(t.action); continue; }
                if (t.target.destroyed) { timers.Remove(t); continue; }
                if (t.target.go.activeInHierarchy) Messages(t.target, t.method, null);
            }
        }

        // Work finished on other threads (HTTP) is observed here, on the loop: the check returns true when done.
        internal static void Poll(Func<bool> check) { lock (pollLock) polls.Add(check); }
        static void RunPolls()
        {
            Func<bool>[] list;
            lock (pollLock) list = polls.ToArray();
            foreach (var p in list)
            {
                bool done = true;
                try { done = p(); } catch (Exception e) { Report(e); }
                if (done) lock (pollLock) polls.Remove(p);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (var c in Coroutines) if (c.owner == (object)owner && which(c)) c.Stop();
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Debug.LogException(e);
        }
        static void Guard(Action a) { try { a(); } catch (Exception e) { Report(e); } }

        // ---- calls by method name (private too), as Unity's messages
        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name);
                found = all.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? all.FirstOrDefault(m => m.GetParameters().Length <= 1);
            }
            return methods[key] = found;
        }

        internal static void Call(Behaviour b, string name) { Messages(b, name, null); }

        // Calls the named method if the type has one; an IEnumerator method starts as a coroutine. False if none.
        internal static bool Messages(Behaviour b, string name, object arg)
        {
            var m = FindMethod(b.GetType(), name, arg != null);
            if (m == null) return false;
            try
            {
                var r = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (Exception e) { Report(e); }
            return true;
        }
    }
}
