// Stand-in for UnityEngine.YieldInstruction, Coroutine, WaitForSeconds and WaitForEndOfFrame, and the
// engine's coroutine and Invoke scheduler that the frame loop drives.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines live in World.Coroutines: Start adds one and runs it to its first yield, then the
    /// frame loop calls RunUpdatePhase (due Invoke timers, then coroutines whose wait is over) and
    /// RunEndOfFramePhase (WaitForEndOfFrame waiters), each dropping finished ones. Advance records
    /// the wait from the yielded value: a time, the end of this frame or the next, another
    /// Coroutine, or a nested routine started on the same owner. Any other value waits one frame. A
    /// routine that ends at once resumes the coroutines waiting on it.
    /// </summary>
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>A running coroutine; yielding it makes the caller wait until it has finished.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Routine;
        internal readonly string MethodName;
        internal bool Done;

        private int _afterFrame;
        private float _atTime;
        private Coroutine _waitingOn;
        private bool _endOfFrame;
        private int _endOfFrameFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Owner = owner;
            Routine = routine;
            MethodName = methodName;
        }

        internal void Stop()
        {
            Done = true;
        }

        internal bool ReadyForUpdate
        {
            get
            {
                return !Done && !_endOfFrame && World.Frame > _afterFrame && Time.time >= _atTime
                    && (_waitingOn == null || _waitingOn.Done);
            }
        }

        internal bool ReadyForEndOfFrame
        {
            get { return !Done && _endOfFrame && World.Frame >= _endOfFrameFrame; }
        }

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        /// <summary>A coroutine that yielded this one goes on as soon as this one has finished, as in Unity.</summary>
        private void ResumeWaiting()
        {
            foreach (var waiting in World.Coroutines.ToArray())
            {
                if (waiting._waitingOn == this && !waiting.Done)
                    waiting.Advance();
            }
        }

        internal void Advance()
        {
            try
            {
                if (!Routine.MoveNext())
                {
                    Done = true;
                    ResumeWaiting();
                    return;
                }
            }
            catch (Exception e)
            {
                Done = true;
                World.LogException(e);
                return;
            }

            var current = Routine.Current;
            _afterFrame = World.Frame;
            _atTime = 0f;
            _waitingOn = null;
            _endOfFrame = false;
            if (current is WaitForSeconds)
            {
                _atTime = Time.time + ((WaitForSeconds)current).Seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                _endOfFrame = true;
                _endOfFrameFrame = World.InFrame && !World.InEndOfFrame ? World.Frame : World.Frame + 1;
            }
            else if (current is Coroutine)
            {
                _waitingOn = (Coroutine)current;
            }
            else if (current is IEnumerator)
            {
                _waitingOn = Coroutines.Start(Owner, (IEnumerator)current, null);
            }
        }
    }

    internal sealed class InvokeTimer
    {
        internal readonly MonoBehaviour Owner;
        internal readonly string MethodName;
        internal readonly float Due;

        internal InvokeTimer(MonoBehaviour owner, string methodName, float due)
        {
            Owner = owner;
            MethodName = methodName;
            Due = due;
        }
    }

    internal static class Coroutines
    {
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Console.WriteLine("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Console.WriteLine("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine, methodName);
            World.Coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        internal static void Stop(Predicate<Coroutine> match)
        {
            foreach (var coroutine in World.Coroutines)
            {
                if (match(coroutine))
                    coroutine.Stop();
            }
        }

        /// <summary>The frame's coroutine step after Update: due Invoke calls, then resumable coroutines.</summary>
        internal static void RunUpdatePhase()
        {
            foreach (var timer in World.Invokes.ToArray())
            {
                if (timer.Due > Time.time || !World.Invokes.Contains(timer))
                    continue;
                World.Invokes.Remove(timer);
                if (Object.IsNull(timer.Owner))
                    continue;
                if (!Messages.Has(timer.Owner, timer.MethodName, false))
                    Console.WriteLine("Trying to Invoke method: " + timer.Owner.GetType().Name + "." + timer.MethodName + " couldn't be called.");
                else
                    Messages.Send(timer.Owner, timer.MethodName, null, false);
            }

            foreach (var coroutine in World.Coroutines.ToArray())
            {
                if (coroutine.ReadyForUpdate)
                    coroutine.Advance();
            }
            World.Coroutines.RemoveAll(c => c.Done);
        }

        internal static void RunEndOfFramePhase()
        {
            foreach (var coroutine in World.Coroutines.ToArray())
            {
                if (coroutine.ReadyForEndOfFrame)
                    coroutine.Advance();
            }
            World.Coroutines.RemoveAll(c => c.Done);
        }
    }
}
