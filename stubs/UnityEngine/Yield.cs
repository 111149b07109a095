// Stand-in for the Unity engine (UnityEngine): what a coroutine can wait on (Coroutine,
// WaitForSeconds, AsyncOperation) and the coroutine runner itself.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        public bool isDone { get { return done; } }
        /// <summary>
        /// In this stub, priority is a plain field that nothing reads, so setting it changes
        /// nothing; in Unity it sets the order in which pending asynchronous operations are carried
        /// out.
        /// </summary>
        public int priority;
    }

    // A running coroutine: a stack of nested enumerators and what the top one waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool finished;
        int readyFrame;
        float resumeTime;
        object waitingOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop()
        {
            finished = true;
            EngineHost.coroutines.Remove(this);
        }

        internal bool Ready()
        {
            if (Time.frameCount < readyFrame) return false;
            switch (waitingOn)
            {
                case WaitForSeconds _: return Time.time >= resumeTime;
                case WWW w: return w.isDone;
                case AsyncOperation op: return op.isDone;
                case Coroutine co: return co.finished;
                default: return true;
            }
        }

        // Runs the coroutine up to its next yield.
        internal void Advance()
        {
            while (!finished)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { EngineHost.Report(e); Stop(); return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                waitingOn = current;
                readyFrame = Time.frameCount + 1;
                if (current is WaitForSeconds w) resumeTime = Time.time + w.seconds;
                return;
            }
        }
    }
}
