// Part of the UnityEngine stand-in: the live world (the objects of the loaded scenes), the lifecycle
// messages in Unity's order, the end-of-frame destroys and the scene loads. EngineHost drives it.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class World
    {
        /// <summary>Every live GameObject (not prefabs, not destroyed), in creation order.</summary>
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<InvokeTimer> Invokes = new List<InvokeTimer>();
        internal static readonly List<KeyValuePair<Object, float>> PendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<int> PendingLoads = new List<int>();
        internal static readonly SortedDictionary<int, KeyValuePair<string, Action>> Scenes = new SortedDictionary<int, KeyValuePair<string, Action>>();
        internal static readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();
        internal static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>The number of the current frame (during a frame) or of the last one run.</summary>
        internal static int Frame;
        internal static bool InFrame;
        internal static bool InEndOfFrame;

        /// <summary>True while a scene builder runs: new objects wake only when the whole scene is built.</summary>
        internal static bool Building;
        internal static Scene ActiveScene;

        internal static void Register(GameObject go)
        {
            Objects.Add(go);
        }

        internal static void LogException(Exception e)
        {
            Exceptions.Add(e);
            Console.WriteLine(e.GetType().FullName + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        /// <summary>Components of type T (or the GameObjects, for T = GameObject) on active live objects.</summary>
        internal static IEnumerable<T> FindAll<T>() where T : Object
        {
            for (var i = 0; i < Objects.Count; i++)
            {
                var go = Objects[i];
                if (go._destroyed || !go.activeInHierarchy)
                    continue;
                if (go is T)
                {
                    // A GameObject that matches T is returned in place of its components, so for T
                    // = Object only GameObjects come back; Unity's FindObjectsOfType<Object>()
                    // returns the components as well.
                    yield return (T)(Object)go;
                    continue;
                }
                for (var j = 0; j < go._components.Count; j++)
                {
                    var component = go._components[j] as T;
                    if (!ReferenceEquals(component, null) && !component._destroyed)
                        yield return component;
                }
            }
        }

        private static IEnumerable<MonoBehaviour> Scripts(GameObject go)
        {
            foreach (var component in go._components.ToArray())
            {
                var script = component as MonoBehaviour;
                if (!ReferenceEquals(script, null) && !script._destroyed)
                    yield return script;
            }
        }

        // ---- lifecycle ----

        /// <summary>Called after activeSelf or the parent changed: wakes or disables the branch as needed.</summary>
        internal static void OnActiveChanged(GameObject go, bool wasActive)
        {
            if (go._isAsset || Building)
                return;
            var now = go.activeInHierarchy;
            if (!wasActive && now)
                ActivateTree(go);
            else if (wasActive && !now)
                DeactivateTree(go);
        }

        internal static void ActivateTree(GameObject go)
        {
            foreach (var component in go._components.ToArray())
            {
                if (!go.activeInHierarchy)
                    return;
                Wake(component);
            }
            foreach (var child in go.transform._children.ToArray())
            {
                if (child.gameObject._activeSelf && go.activeInHierarchy)
                    ActivateTree(child.gameObject);
            }
        }

        /// <summary>Awake (once) and OnEnable (if enabled) for a script on an active object.</summary>
        internal static void Wake(Component component)
        {
            var script = component as MonoBehaviour;
            if (ReferenceEquals(script, null) || script._destroyed)
                return;
            if (!script._awoken)
            {
                script._awoken = true;
                Messages.Send(script, "Awake", null, false);
            }
            if (script.enabled && !script._destroyed && script.gameObject.activeInHierarchy)
                Enable(script);
        }

        internal static void Enable(MonoBehaviour script)
        {
            if (script._enableCalled)
                return;
            script._enableCalled = true;
            Messages.Send(script, "OnEnable", null, false);
        }

        internal static void Disable(MonoBehaviour script)
        {
            if (!script._enableCalled)
                return;
            script._enableCalled = false;
            Messages.Send(script, "OnDisable", null, false);
        }

        private static void DeactivateTree(GameObject go)
        {
            foreach (var script in Scripts(go))
            {
                Disable(script);
                StopCoroutines(script);
            }
            foreach (var child in go.transform._children.ToArray())
            {
                if (child.gameObject._activeSelf)
                    DeactivateTree(child.gameObject);
            }
        }

        private static void StopCoroutines(MonoBehaviour script)
        {
            foreach (var coroutine in Coroutines)
            {
                if (ReferenceEquals(coroutine.Owner, script))
                    coroutine.Stop();
            }
        }

        // ---- destroy ----

        internal static void ProcessDestroys()
        {
            while (true)
            {
                var due = PendingDestroys.FindIndex(p => p.Value <= Time.time);
                if (due < 0)
                    return;
                var target = PendingDestroys[due].Key;
                PendingDestroys.RemoveAt(due);
                DestroyNow(target);
            }
        }

        internal static void DestroyNow(Object target)
        {
            if (target._destroyed)
                return;
            var go = target as GameObject;
            var component = target as Component;
            if (!ReferenceEquals(go, null))
            {
                var parent = go.transform._parent;
                if (!ReferenceEquals(parent, null))
                    parent._children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (!ReferenceEquals(component, null))
            {
                if (component is Transform)
                {
                    Console.WriteLine("Can't destroy Transform component of '" + component.name + "'.");
                    return;
                }
                var script = component as MonoBehaviour;
                if (!ReferenceEquals(script, null))
                {
                    Disable(script);
                    if (script._awoken)
                        Messages.Send(script, "OnDestroy", null, false);
                    Forget(script);
                }
                component.gameObject._components.Remove(component);
                component._destroyed = true;
            }
            else
            {
                target._destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (var script in Scripts(go))
                Disable(script);
            foreach (var script in Scripts(go))
            {
                if (script._awoken)
                    Messages.Send(script, "OnDestroy", null, false);
            }
            foreach (var child in go.transform._children.ToArray())
                DestroyTree(child.gameObject);
            foreach (var component in go._components)
            {
                var script = component as MonoBehaviour;
                if (!ReferenceEquals(script, null))
                    Forget(script);
                component._destroyed = true;
            }
            Objects.Remove(go);
            go._destroyed = true;
        }

        private static void Forget(MonoBehaviour script)
        {
            StopCoroutines(script);
            Invokes.RemoveAll(t => ReferenceEquals(t.Owner, script));
        }

        // ---- scenes ----

        internal static void RequestLoad(int buildIndex)
        {
            PendingLoads.Add(buildIndex);
        }

        internal static int IndexOfScene(string name)
        {
            foreach (var scene in Scenes)
            {
                if (scene.Value.Key == name)
                    return scene.Key;
            }
            return -1;
        }

        /// <summary>
        /// Unloads the scene's objects (not DontDestroyOnLoad ones), builds the new scene, then wakes its
        /// objects (Awake/OnEnable) and sends OnLevelWasLoaded(buildIndex).
        /// </summary>
        internal static void LoadNow(int buildIndex)
        {
            KeyValuePair<string, Action> scene;
            if (!Scenes.TryGetValue(buildIndex, out scene))
            {
                Console.WriteLine("Scene with build index " + buildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Console.WriteLine("[SceneManager] load scene " + buildIndex + " (" + scene.Key + ")");

            foreach (var go in Objects.ToArray())
            {
                if (!go._destroyed && ReferenceEquals(go.transform._parent, null) && !go._dontDestroyOnLoad)
                    DestroyNow(go);
            }

            ActiveScene = new Scene(scene.Key, buildIndex);
            Building = true;
            try
            {
                scene.Value();
            }
            catch (Exception e)
            {
                LogException(e);
            }
            finally
            {
                Building = false;
            }

            foreach (var go in Objects.ToArray())
            {
                if (go._destroyed)
                    continue;
                foreach (var component in go._components.ToArray())
                {
                    if (go.activeInHierarchy)
                        Wake(component);
                }
            }
            foreach (var go in Objects.ToArray())
            {
                if (go._destroyed || !go.activeInHierarchy)
                    continue;
                foreach (var script in Scripts(go))
                {
                    if (script._awoken)
                        Messages.Send(script, "OnLevelWasLoaded", buildIndex, true);
                }
            }
            ProcessDestroys();
        }

        // ---- frame ----

        internal static void RunFrame(float deltaTime)
        {
            Frame++;
            InFrame = true;
            Time.deltaTime = deltaTime;
            // Time.time here is the frame count times this frame's delta, so it matches Unity's
            // accumulated time only while every frame uses the same delta; e.g. two frames of 0.02
            // and then a third of 0.05 give 0.15 here, where Unity would give 0.09.
            Time.time = Frame * deltaTime;
            EngineHost.ApplyInput();

            foreach (var go in Objects.ToArray())
            {
                if (go._destroyed)
                    continue;
                foreach (var script in Scripts(go))
                {
                    if (!script._started && script._enableCalled && go.activeInHierarchy)
                    {
                        script._started = true;
                        Messages.Send(script, "Start", null, false);
                    }
                }
            }

            // Only the scripts that are running when the Update pass begins get Update this frame; one
            // switched on during the pass waits for the next frame, as in Unity.
            var running = new List<MonoBehaviour>();
            foreach (var go in Objects.ToArray())
            {
                if (go._destroyed)
                    continue;
                foreach (var script in Scripts(go))
                {
                    if (script._started && script._enableCalled && go.activeInHierarchy)
                        running.Add(script);
                }
            }
            foreach (var script in running)
            {
                if (script._started && script._enableCalled && !script.gameObject._destroyed && script.gameObject.activeInHierarchy)
                    Messages.Send(script, "Update", null, false);
            }

            UnityEngine.Coroutines.RunUpdatePhase();
            // Physics runs once per frame with the frame's delta, after Update and the coroutine
            // step, and this loop sends no FixedUpdate message; Unity by default steps 2D physics
            // in fixed steps before Update.
            Physics2DWorld.Step(deltaTime);

            InEndOfFrame = true;
            UnityEngine.Coroutines.RunEndOfFramePhase();
            InEndOfFrame = false;

            ProcessDestroys();
            InFrame = false;

            var loads = PendingLoads.ToArray();
            PendingLoads.Clear();
            foreach (var buildIndex in loads)
                LoadNow(buildIndex);
        }

        internal static void Clear()
        {
            foreach (var go in Objects.ToArray())
            {
                if (!go._destroyed && ReferenceEquals(go.transform._parent, null))
                    DestroyNow(go);
            }
            Objects.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            PendingDestroys.Clear();
            PendingLoads.Clear();
            Scenes.Clear();
            Resources.Clear();
            Exceptions.Clear();
            Frame = 0;
            InFrame = false;
            InEndOfFrame = false;
            Building = false;
            ActiveScene = default(Scene);
            Time.time = 0f;
            Time.deltaTime = 0f;
        }
    }
}
