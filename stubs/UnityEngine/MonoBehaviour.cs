// A plain stand-in for the Unity engine: scripts, their coroutines and their Invoke timers, run by the player loop in Engine.cs.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableCalled;
        internal int created;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines)
            {
                if (c.owner == this) c.done = true;
            }
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.PendingInvoke { owner = this, method = methodName, due = Time.time + time, rate = repeatRate, frame = Time.frameCount });
        }

        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>A running coroutine: nested enumerators, and what it waits for before its next step.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        float resumeAt;
        object waitingFor;
        int lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                if (done || lastFrame == Time.frameCount) return false;
                if (waitingFor is Coroutine other) return other.done;
                if (waitingFor is AsyncOperation op) return op.isDone;
                return Time.time >= resumeAt;
            }
        }

        internal void Step()
        {
            lastFrame = Time.frameCount;
            waitingFor = null;
            resumeAt = 0f;
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds wait) resumeAt = Time.time + wait.seconds;
                else waitingFor = current;
                return;
            }
            done = true;
        }
    }
}
