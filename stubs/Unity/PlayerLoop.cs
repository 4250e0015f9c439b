// Stand-in for Unity's player loop: frames with Start and Update, coroutines, and the main-thread SynchronizationContext.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Only the first line of code carries an overview, and here that line holds no number, so this
    /// file has none.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly MainThreadContext context = new MainThreadContext();
        static readonly Dictionary<(Type, string), MethodInfo> lifecycle = new Dictionary<(Type, string), MethodInfo>();
        internal static int pendingRequests;
        internal static float time;

        sealed class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public Func<bool> wait;
        }

        sealed class MainThreadContext : SynchronizationContext
        {
            readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();
            public int Count { get { lock (queue) return queue.Count; } }
            public override void Post(SendOrPostCallback d, object state) { lock (queue) queue.Enqueue((d, state)); }
            public void Run()
            {
                for (int n = Count; n > 0; n--)
                {
                    (SendOrPostCallback d, object s) item;
                    lock (queue) item = queue.Dequeue();
                    Guard(() => item.d(item.s));
                }
            }
            public void Clear() { lock (queue) queue.Clear(); }
        }

        /// <summary>A new, empty player on this thread, its main thread: every object destroyed, nothing pending.</summary>
        public static void Reset()
        {
            foreach (var g in roots.ToArray()) g.DestroyNow();
            routines.Clear();
            context.Clear();
            SynchronizationContext.SetSynchronizationContext(context);
        }

        /// <summary>Runs frames until nothing is pending (or the time limit passes); true when idle.</summary>
        public static bool RunUntilIdle(double seconds = 30)
        {
            var clock = Stopwatch.StartNew();
            do
            {
                Frame();
                if (pendingRequests > 0) Thread.Sleep(1);
            } while (Pending && clock.Elapsed.TotalSeconds < seconds);
            return !Pending;
        }

        static bool Pending => routines.Count > 0 || context.Count > 0 || pendingRequests > 0 || Input.pressed.Count > 0
            || Behaviours().Any(c => !c.started);

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            void Walk(GameObject g)
            {
                if (!g.activeInHierarchy) return;
                list.AddRange(g.components.OfType<MonoBehaviour>());
                foreach (var t in g.transform.children) Walk(t.gameObject);
            }
            foreach (var r in roots) Walk(r);
            return list;
        }

        public static void Frame()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            context.Run();
            var all = Behaviours().ToList();
            foreach (var c in all.Where(c => !c.started))
            {
                c.started = true;
                if (!c.destroyed) Call(c, "Start");
            }
            foreach (var c in all)
                if (!c.destroyed && c.gameObject.activeInHierarchy) Call(c, "Update");
            Input.pressed.Clear();
            // Time advances by a fixed 0.02 seconds each frame in this stub, however long the
            // frame really took, whereas Unity's frame time follows the clock. WaitForSeconds
            // counts this time, so a 1-second wait lasts 50 frames.
            time += 0.02f;
            foreach (var r in routines.ToArray())
                if (r.owner == null || !Step(r)) routines.Remove(r);
            context.Run();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner };
            r.stack.Push(routine);
            if (Step(r)) routines.Add(r);
            // The returned Coroutine is empty and Step has no case for it, so in this stub
            // yielding it resumes the caller on the next frame. In Unity, yielding a Coroutine
            // waits until that coroutine has finished.
            return new Coroutine();
        }

        static bool Step(Routine r)
        {
            while (true)
            {
                if (r.wait != null)
                {
                    if (!r.wait()) return true;
                    r.wait = null;
                }
                var top = r.stack.Peek();
                bool moved = false;
                if (!Guard(() => moved = top.MoveNext())) moved = false;
                if (!moved)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) return false;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        r.stack.Push(nested);
                        continue;
                    case WaitForSeconds w:
                        var until = time + w.seconds;
                        r.wait = () => time >= until;
                        return true;
                    case AsyncOperation op:
                        r.wait = () => op.isDone;
                        return true;
                    default: return true;
                }
            }
        }

        internal static bool Guard(Action a)
        {
            try
            {
                a();
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString());
                return false;
            }
        }

        internal static void Call(Component c, string name)
        {
            var key = (c.GetType(), name);
            if (!lifecycle.TryGetValue(key, out var m)) lifecycle[key] = m = FindMethod(c.GetType(), name, null);
            if (m != null) Guard(() => m.Invoke(c, null));
        }

        internal static MethodInfo FindMethod(Type type, string name, object arg)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToList();
                var m = ms.FirstOrDefault(x => x.GetParameters().Length == (arg == null ? 0 : 1)) ?? ms.FirstOrDefault();
                if (m != null && (m.GetParameters().Length == 0 || arg != null || !m.GetParameters()[0].ParameterType.IsValueType)) return m;
            }
            return null;
        }
    }
}
