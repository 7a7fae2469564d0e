// Stands in for DOTween's hidden updater component: one object that advances the running tweens each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner _instance;

        private readonly List<Tween> _tweens = new List<Tween>();

        /// <summary>
        /// Adds a new tween; the runner object is made on first use and lives across scenes.
        /// </summary>
        public static void Register(Tween tween)
        {
            if (_instance == null)
            {
                var runnerObject = new GameObject("[DOTween]");
                DontDestroyOnLoad(runnerObject);
                _instance = runnerObject.AddComponent<TweenRunner>();
            }
            _instance._tweens.Add(tween);
        }

        private void Update()
        {
            // Tweens made while this frame's tweens run start on the next frame.
            foreach (Tween tween in _tweens.ToArray())
            {
                if (tween.IsNested || !tween.IsActive())
                {
                    continue;
                }
                try
                {
                    tween.Advance(tween.IsIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    // As the library's safe mode: a tween whose target or callback fails is logged and killed,
                    // and the other tweens go on.
                    World.LogException(e);
                    tween.Kill();
                }
            }
            _tweens.RemoveAll(tween => tween.IsNested || !tween.IsActive());
        }
    }
}
