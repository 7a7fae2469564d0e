// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode: the mouse, one finger and the keys
// for the current frame, as the host fed them (EngineHost.SetMouse, EngineHost.PressKey).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only None and Escape exist here, while Unity's KeyCode names every key and mouse button.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    /// <summary>
    /// Unity's TouchPhase also has Canceled, which this stub lacks.
    /// </summary>
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public int fingerId { get; internal set; }

        public Vector2 position { get; internal set; }

        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        internal static bool _held;
        internal static bool _down;
        internal static bool _up;
        internal static readonly List<Touch> _touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> _keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>Only the left button (0) is fed.</summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && _held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _up;
        }

        public static int touchCount
        {
            get { return _touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return _touches[index];
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return _keysUp.Contains(key);
        }
    }
}
