// Stand-in for UnityEngine.MonoBehaviour: the base of the game's scripts. The engine calls their
// messages (Awake, OnEnable, Start, Update, ...) by name; Invoke and coroutines run on the frame loop.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Invoke queues a timer due at Time.time plus the delay. The StartCoroutine overloads hand
    /// routines to Coroutines.Start, and StopCoroutine marks this script's matching coroutines
    /// done.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _enableCalled;
        internal bool _started;

        public void Invoke(string methodName, float time)
        {
            World.Invokes.Add(new InvokeTimer(this, methodName, Time.time + time));
        }

        public void CancelInvoke(string methodName)
        {
            World.Invokes.RemoveAll(t => ReferenceEquals(t.Owner, this) && t.MethodName == methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Coroutines.Start(this, (IEnumerator)Messages.Call(this, methodName, null, false), methodName);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return Coroutines.Start(this, (IEnumerator)Messages.Call(this, methodName, value, true), methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Coroutines.Stop(c => ReferenceEquals(c.Owner, this) && ReferenceEquals(c.Routine, routine));
        }

        public void StopCoroutine(string methodName)
        {
            Coroutines.Stop(c => ReferenceEquals(c.Owner, this) && c.MethodName == methodName);
        }
    }
}
