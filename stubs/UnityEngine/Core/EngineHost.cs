// Host side of the UnityEngine stand-in (no Unity counterpart): what the Unity player itself does.
//
// EngineHost is the API the example and the tests drive:
//   RegisterScene(buildIndex, name, builder)  a scene: the builder makes its objects (new GameObject,
//                                             AddComponent, field wiring) as the editor would have saved them
//   LoadScene(buildIndex | name)              loads a scene now (outside a frame): destroys the objects that
//                                             are not DontDestroyOnLoad, runs the builder, then Awake/OnEnable
//                                             of the new objects and OnLevelWasLoaded(buildIndex).
//                                             SceneManager.LoadScene called by scripts waits for the end of the frame.
//   FrameCount                                the number of frames run since Reset
//   Step(frames), RunSeconds(seconds)         runs frames of FrameTime (1/60 s). Each frame: input, Start of new
//                                             scripts, Update, Invoke timers and coroutines, physics step,
//                                             WaitForEndOfFrame coroutines, end-of-frame destroys, scene loads.
//   SetMouse(screenPosition, held)            the pointer from the next frame on: mouse button 0 and one finger
//                                             (fingerId 0), Down/Up and Began/Ended derived from the last frame
//   PressKey(key)                             GetKeyUp(key) is true during the next frame
//   Click(button)                             a tap on a UI button: onClick if it is active, enabled, interactable
//   CreatePrefab(name[, parent])              an asset GameObject: never wakes, in no scene, not found by
//                                             FindObjectOfType; its copies made by Instantiate are live
//   RegisterResource(path, asset)             what Resources.Load<T>(path) returns
//   ActiveObjects()                           the live active GameObjects, in creation order
//   WorldToScreen(worldPoint)                 the screen pixel of a world point for Camera.main (for input)
//   Quit()                                    OnApplicationQuit to the live scripts
//   Reset()                                   destroys everything (DontDestroyOnLoad objects too) and clears time,
//                                             input, scenes, resources, pending work and LoggedExceptions
//   LoggedExceptions                          the exceptions thrown by scripts and logged (the loop went on)
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;

        private static Vector3 _mousePosition;
        private static bool _mouseHeld;
        private static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();

        public static void RegisterScene(int buildIndex, string name, Action builder)
        {
            World.Scenes[buildIndex] = new KeyValuePair<string, Action>(name, builder);
        }

        public static void LoadScene(int buildIndex)
        {
            World.LoadNow(buildIndex);
        }

        public static void LoadScene(string name)
        {
            World.LoadNow(World.IndexOfScene(name));
        }

        public static void Step(int frames = 1)
        {
            for (var i = 0; i < frames; i++)
                World.RunFrame(FrameTime);
        }

        /// <summary>Runs as many whole frames as fit in the given time (at least one for a positive time).</summary>
        public static void RunSeconds(float seconds)
        {
            Step(Math.Max(seconds > 0f ? 1 : 0, (int)Math.Round(seconds / FrameTime)));
        }

        public static int FrameCount
        {
            get { return World.Frame; }
        }

        public static void SetMouse(Vector3 screenPosition, bool held)
        {
            _mousePosition = screenPosition;
            _mouseHeld = held;
        }

        public static void PressKey(KeyCode key)
        {
            _keys.Add(key);
        }

        /// <summary>Invokes the button's onClick if the button is active, enabled and interactable; false if not.</summary>
        public static bool Click(Button button)
        {
            if (button == null || !button.gameObject.activeInHierarchy || !button.enabled || !button.interactable)
                return false;
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                World.LogException(e);
            }
            return true;
        }

        public static GameObject CreatePrefab(string name, Transform parent = null)
        {
            var prefab = new GameObject(name, true);
            if (parent != null)
            {
                prefab.transform._parent = parent;
                parent._children.Add(prefab.transform);
            }
            return prefab;
        }

        public static void RegisterResource(string path, Object asset)
        {
            World.Resources[path] = asset;
        }

        public static IEnumerable<GameObject> ActiveObjects()
        {
            return new List<GameObject>(World.FindAll<GameObject>());
        }

        /// <summary>The inverse of Camera.main.ScreenToWorldPoint (z = 0).</summary>
        public static Vector3 WorldToScreen(Vector3 worldPoint)
        {
            var camera = Camera.main;
            var centre = camera.transform.position;
            var halfHeight = camera.orthographicSize;
            var halfWidth = halfHeight * Screen.width / Screen.height;
            return new Vector3(
                ((worldPoint.x - centre.x) / halfWidth + 1f) / 2f * Screen.width,
                ((worldPoint.y - centre.y) / halfHeight + 1f) / 2f * Screen.height,
                0f);
        }

        public static void Quit()
        {
            foreach (var go in World.FindAll<GameObject>())
            {
                foreach (var component in go._components.ToArray())
                {
                    var script = component as MonoBehaviour;
                    if (!ReferenceEquals(script, null) && script._awoken && !script._destroyed)
                        Messages.Send(script, "OnApplicationQuit", null, false);
                }
            }
        }

        public static IReadOnlyList<Exception> LoggedExceptions
        {
            get { return World.Exceptions; }
        }

        public static void Reset()
        {
            World.Clear();
            Physics2DWorld.Reset();
            _mousePosition = Vector3.zero;
            _mouseHeld = false;
            _keys.Clear();
            Input._held = false;
            Input._down = false;
            Input._up = false;
            Input._touches.Clear();
            Input._keysUp.Clear();
            Input.mousePosition = Vector3.zero;
        }

        /// <summary>The input phase of a frame: what SetMouse and PressKey fed becomes this frame's Input.</summary>
        internal static void ApplyInput()
        {
            var wasHeld = Input._held;
            var lastPosition = Input.mousePosition;
            Input._held = _mouseHeld;
            Input._down = _mouseHeld && !wasHeld;
            Input._up = !_mouseHeld && wasHeld;
            Input.mousePosition = _mousePosition;

            Input._touches.Clear();
            if (_mouseHeld || Input._up)
            {
                var phase = Input._down ? TouchPhase.Began
                    : Input._up ? TouchPhase.Ended
                    : _mousePosition == lastPosition ? TouchPhase.Stationary : TouchPhase.Moved;
                Input._touches.Add(new Touch { fingerId = 0, position = _mousePosition, phase = phase });
            }

            Input._keysUp.Clear();
            Input._keysUp.UnionWith(_keys);
            _keys.Clear();
        }
    }
}
