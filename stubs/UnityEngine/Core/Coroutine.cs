// Stand-in for UnityEngine.Coroutine and the yield instructions (Unity engine): a coroutine runs its
// IEnumerator (and the nested ones it yields) a step at a time; EngineLoop resumes it when what it
// yielded is over (a frame for null, a time for WaitForSeconds, the end of the frame, a condition, ...).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Runs a coroutine's IEnumerator step by step. Advance moves the top of a stack of nested
    /// enumerators until one yields something that is not an IEnumerator, then records that value
    /// and the frame it was yielded in. Ready then decides, for each phase of a frame, whether that
    /// wait is over. An exception or an empty stack stops the coroutine and removes it from
    /// Running.
    /// </summary>
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> Running = new List<Coroutine>();

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        float resumeAt;
        int yieldFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            root = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            Running.Remove(this);
        }

        internal enum Phase { Fixed, Update, EndOfFrame }

        internal bool WaitsOnCoroutine => waitingFor is Coroutine;

        /// <summary>Whether what it waits for is over in this phase of the frame.</summary>
        internal bool Ready(Phase phase)
        {
            if (done) return false;
            object w = waitingFor;
            if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
            if (w is WaitForFixedUpdate) return phase == Phase.Fixed;
            if (phase != Phase.Update || Time.frameCount <= yieldFrame) return false;
            switch (w)
            {
                case WaitForSeconds _: return Time.time >= resumeAt;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        /// <summary>Runs until the next yield that waits, or to the end.</summary>
        internal void Advance()
        {
            while (!done)
            {
                if (stack.Count == 0) { Stop(); return; }
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Stop();
                    Debug.LogException(e);
                    return;
                }
                if (done) return;
                if (!moved) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                waitingFor = y;
                yieldFrame = Time.frameCount;
                if (y is WaitForSeconds s) resumeAt = Time.time + s.seconds;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
}
