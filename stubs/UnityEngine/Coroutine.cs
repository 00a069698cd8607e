// Stand-in for UnityEngine.Coroutine (Unity engine): a routine resumed once a frame by StandIn.Engine.Frame when what it waits for is ready.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        private static readonly List<Coroutine> Running = new List<Coroutine>();
        private readonly MonoBehaviour _owner;
        private readonly IEnumerator _routine;
        private object _waitFor;
        private float _resumeTime;
        private int _frame;
        private Coroutine _inner;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
            Running.Add(this);
        }

        internal void Resume()
        {
            _frame = StandIn.Engine.frameCount;
            bool more;
            try
            {
                more = _routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (done)
            {
                return;
            }
            if (!more)
            {
                Stop();
                return;
            }
            _waitFor = _routine.Current;
            IEnumerator nested = _waitFor as IEnumerator;
            if (nested != null)
            {
                _inner = new Coroutine(_owner, nested);
                _waitFor = _inner;
                _inner.Resume();
            }
            WaitForSeconds wait = _waitFor as WaitForSeconds;
            if (wait != null)
            {
                _resumeTime = Time.time + wait.seconds;
            }
        }

        private bool Ready()
        {
            if (_waitFor is WaitForSeconds)
            {
                return Time.time + 1e-4f >= _resumeTime;
            }
            if (_waitFor is Coroutine)
            {
                return ((Coroutine)_waitFor).done;
            }
            if (_waitFor is AsyncOperation)
            {
                return ((AsyncOperation)_waitFor).isDone;
            }
            if (_waitFor is WWW)
            {
                return ((WWW)_waitFor).isDone;
            }
            // Any other yielded value, WaitForEndOfFrame and WaitForFixedUpdate included, resumes
            // the routine next frame here, while Unity resumes those at the end of the current
            // frame or after a physics step.
            return true;
        }

        internal void Stop()
        {
            done = true;
            Running.Remove(this);
            if (_inner != null)
            {
                _inner.Stop();
            }
        }

        internal static void Step()
        {
            foreach (Coroutine c in Running.ToArray())
            {
                if (!c.done && c._frame != StandIn.Engine.frameCount && c.Ready())
                {
                    c.Resume();
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in Running.ToArray())
            {
                if ((object)owner != null && (object)c._owner == owner)
                {
                    c.Stop();
                }
            }
        }

        internal static void StopEverything()
        {
            foreach (Coroutine c in Running.ToArray())
            {
                c.done = true;
            }
            Running.Clear();
        }
    }
}
