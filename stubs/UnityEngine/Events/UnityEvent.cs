// Stand-in for UnityEngine.Events.UnityEvent and UnityAction: a list of parameterless callbacks.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Invoke runs a snapshot of the listeners, in order.
    /// </summary>
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            _calls.RemoveAll(c => c == call);
        }

        public void RemoveAllListeners()
        {
            _calls.Clear();
        }

        public void Invoke()
        {
            foreach (var call in _calls.ToArray())
                call();
        }

        /// <summary>A copy for Instantiate: listeners on objects inside the copied hierarchy call the copies.</summary>
        internal UnityEvent CopyFor(Dictionary<object, object> map)
        {
            // Unity's Instantiate drops listeners added by AddListener; this copy keeps them,
            // retargeted to copied objects.
            var copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
            foreach (var call in _calls)
            {
                object target;
                if (call.Target != null && map.TryGetValue(call.Target, out target))
                    copy._calls.Add((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method));
                else
                    copy._calls.Add(call);
            }
            return copy;
        }
    }
}
