// Stand-in for Unity's engine (UnityEngine): coroutines, yield instructions and the Invoke scheduler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float m_until;

        public WaitForSecondsRealtime(float time)
        {
            m_until = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting
        {
            get { return Time.realtimeSinceStartup < m_until; }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !m_predicate(); }
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;

        public WaitWhile(Func<bool> predicate)
        {
            m_predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return m_predicate(); }
        }
    }

    internal enum WaitKind
    {
        Frame,
        Seconds,
        EndOfFrame,
        FixedUpdate,
        Routine,
        Operation
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_root;
        internal readonly string m_methodName;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool m_done;
        internal WaitKind m_wait;
        float m_until;
        int m_frame;
        Coroutine m_waitRoutine;
        AsyncOperation m_waitOp;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
        {
            m_owner = owner;
            m_root = root;
            m_methodName = methodName;
            m_stack.Push(root);
        }

        internal void Stop()
        {
            m_done = true;
            Coroutines.Remove(this);
        }

        internal bool IsReady(WaitKind phase)
        {
            if (m_done)
            {
                return false;
            }
            switch (m_wait)
            {
                case WaitKind.Frame:
                    return phase == WaitKind.Frame && Time.frameCount > m_frame;
                case WaitKind.Seconds:
                    return phase == WaitKind.Frame && Time.time >= m_until && Time.frameCount > m_frame;
                case WaitKind.Routine:
                    return phase == WaitKind.Frame && (m_waitRoutine.m_done) && Time.frameCount > m_frame;
                case WaitKind.Operation:
                    return phase == WaitKind.Frame && m_waitOp.isDone && Time.frameCount > m_frame;
                default:
                    return phase == m_wait;
            }
        }

        internal void Advance()
        {
            while (!m_done)
            {
                if (Object.IsNull(m_owner))
                {
                    Stop();
                    return;
                }
                IEnumerator top = m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!moved)
                {
                    m_stack.Pop();
                    if (m_stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                if (SetWait(top.Current))
                {
                    return;
                }
            }
        }

        bool SetWait(object current)
        {
            m_frame = Time.frameCount;
            m_wait = WaitKind.Frame;
            switch (current)
            {
                case WaitForSeconds w:
                    m_wait = WaitKind.Seconds;
                    m_until = Time.time + w.m_Seconds;
                    return true;
                case WaitForEndOfFrame _:
                    m_wait = WaitKind.EndOfFrame;
                    return true;
                case WaitForFixedUpdate _:
                    m_wait = WaitKind.FixedUpdate;
                    return true;
                case Coroutine c:
                    m_wait = WaitKind.Routine;
                    m_waitRoutine = c;
                    return true;
                case AsyncOperation op:
                    m_wait = WaitKind.Operation;
                    m_waitOp = op;
                    return true;
                case IEnumerator nested:
                    m_stack.Push(nested);
                    return false;
                default:
                    return true;
            }
        }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_all = new List<Coroutine>();

        internal static void Add(Coroutine c)
        {
            s_all.Add(c);
        }

        internal static void Remove(Coroutine c)
        {
            s_all.Remove(c);
        }

        internal static Coroutine[] Snapshot()
        {
            return s_all.ToArray();
        }

        internal static void Clear()
        {
            s_all.Clear();
        }

        internal static void Resume(WaitKind phase)
        {
            foreach (Coroutine c in s_all.ToArray())
            {
                if (c.IsReady(phase))
                {
                    c.Advance();
                }
            }
        }
    }

    internal static class Invoker
    {
        sealed class Entry
        {
            internal MonoBehaviour Owner;
            internal string Method;
            internal float Due;
            internal float Rate;
        }

        static readonly List<Entry> s_entries = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string method, float delay, float rate)
        {
            if (Lifecycle.Find(owner.GetType(), method) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            s_entries.Add(new Entry { Owner = owner, Method = method, Due = Time.time + delay, Rate = rate });
        }

        internal static void Cancel(MonoBehaviour owner, string method)
        {
            s_entries.RemoveAll(e => e.Owner == (object)owner && (method == null || e.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_entries.Exists(e => e.Owner == (object)owner && (method == null || e.Method == method));
        }

        internal static void Clear()
        {
            s_entries.Clear();
        }

        internal static void Run()
        {
            foreach (Entry e in s_entries.ToArray())
            {
                if (!s_entries.Contains(e) || Time.time < e.Due)
                {
                    continue;
                }
                if (Object.IsNull(e.Owner))
                {
                    s_entries.Remove(e);
                    continue;
                }
                if (e.Rate > 0f)
                {
                    e.Due += e.Rate;
                }
                else
                {
                    s_entries.Remove(e);
                }
                Lifecycle.Invoke(e.Owner, e.Method);
            }
        }
    }
}
