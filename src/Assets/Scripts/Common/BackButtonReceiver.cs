using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Common
{
    /// <summary>
    /// Stack of the objects that want the back button (Escape); only the topmost one, the active
    /// receiver, acts on it. Screens and dialogs push themselves when enabled and release
    /// themselves when disabled.
    /// </summary>
    public static class BackButtonReceiver
    {
        private static readonly List<GameObject> _receivers = new List<GameObject>();

        /// <summary>
        /// Time of the frame in which the top receiver asked to ignore the press that may be under
        /// way; the time stays the same through a frame.
        /// </summary>
        private static float _ignoredFrameTime = -1f;

        /// <summary>
        /// The topmost receiver, or null when there is none. In the frame a receiver was set with
        /// ignoreCurrentPress it is null, so the release that opened a dialog does not also close
        /// it, and does not reach the receivers below.
        /// </summary>
        public static GameObject ActiveReceiver
        {
            get
            {
                if (_receivers.Count == 0 || _ignoredFrameTime == Time.unscaledTime)
                {
                    return null;
                }

                return _receivers[_receivers.Count - 1];
            }
        }

        /// <summary>
        /// Puts the receiver on top of the stack; one that is already in it moves to the top.
        /// </summary>
        public static void SetActiveReceiver(GameObject receiver, bool ignoreCurrentPress = true)
        {
            _receivers.Remove(receiver);
            _receivers.Add(receiver);
            _ignoredFrameTime = ignoreCurrentPress ? Time.unscaledTime : -1f;
        }

        /// <summary>
        /// Removes the receiver wherever it is in the stack; the one below becomes active again.
        /// </summary>
        public static void ReleaseReceiver(GameObject receiver)
        {
            _receivers.Remove(receiver);
        }
    }
}
