using System;
using Assets.Scripts.Game;
using UnityEngine;

namespace Example.Scenes
{
    /// <summary>
    /// The build settings: each build index with its builder, named as GameHelper maps the index
    /// (1 and 5 are both Main: 1 where the banner is supported, 5 elsewhere).
    /// </summary>
    internal static class Scenes
    {
        internal static void RegisterAll()
        {
            var builders = new Action[]
            {
                InitScene.Build, MainScene.Build, ArcadeScene.Build, TutorialScene.Build, CheckpointScene.Build, MainScene.Build
            };
            for (var i = 0; i < builders.Length; i++)
            {
                EngineHost.RegisterScene(i, GameHelper.GetSceneNameFromIndex(i).ToString(), builders[i]);
            }
        }
    }
}
