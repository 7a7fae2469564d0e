using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts.ArcadeUtils;
using Assets.Scripts.CheckpointReviveUtils;
using Assets.Scripts.CheckpointUtils;
using Assets.Scripts.Game;
using Example.Scenes;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The device and the player around each test: a fresh engine, an empty data folder, the
    /// scenes registered as the example registers them, and what the game printed. Start() then
    /// launches the game as the phone does (Init, then Main). The test fails if a script threw.
    /// </summary>
    public abstract class GameHost : IDisposable
    {
        private readonly TextWriter _console = Console.Out;
        private readonly StringWriter _output = new StringWriter();
        private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));

        protected GameHost()
        {
            Console.SetOut(_output);
            Application.persistentDataPath = _dataFolder;
            Application.platform = RuntimePlatform.Android;
            Application.offline = false;
            Advertisement.NoFill = false;
            UnityEngine.Analytics.Analytics.Sent.Clear();
            NewRun();
        }

        /// <summary>
        /// Everything the game and the stand-ins printed since the test began.
        /// </summary>
        protected string Output
        {
            get { return _output.ToString(); }
        }

        protected static string SceneName
        {
            get { return SceneManager.GetActiveScene().name; }
        }

        /// <summary>
        /// Loads Init on the given platform and runs until Main has loaded and started.
        /// </summary>
        protected static void Start(RuntimePlatform platform = RuntimePlatform.Android)
        {
            Application.platform = platform;
            EngineHost.LoadScene(0);
            for (var i = 0; i < 10 && SceneName != "Main"; i++)
            {
                EngineHost.Step();
            }
            Assert.Equal("Main", SceneName);
            EngineHost.Step();
        }

        /// <summary>
        /// Quits and launches the game again on the same device (same data folder).
        /// </summary>
        protected static void Restart()
        {
            NewRun();
            Start(Application.platform);
        }

        /// <summary>
        /// The newest active object of that name, or null.
        /// </summary>
        protected static GameObject Find(string name)
        {
            return EngineHost.ActiveObjects().LastOrDefault(go => go.name == name);
        }

        /// <summary>
        /// The text of an active Text, or the label of an active button, of that name.
        /// </summary>
        protected static string TextOf(string name)
        {
            var go = Find(name);
            Assert.True(go != null, "no active object " + name);
            return go.GetComponentInChildren<Text>().text;
        }

        /// <summary>
        /// Taps the newest active, usable button of that name and runs a frame.
        /// </summary>
        protected static void Click(string name)
        {
            var go = Find(name);
            Assert.True(go != null && EngineHost.Click(go.GetComponent<Button>()), "no usable button " + name);
            EngineHost.Step();
        }

        /// <summary>
        /// The back button, then a frame.
        /// </summary>
        protected static void Escape()
        {
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.Step();
        }

        protected static void Wait(float seconds)
        {
            EngineHost.RunSeconds(seconds);
        }

        /// <summary>
        /// Presses at a world point, keeps it held for that long, releases and runs a frame.
        /// </summary>
        protected static void Hold(float worldX, float worldY, float seconds)
        {
            var screenPoint = EngineHost.WorldToScreen(new Vector3(worldX, worldY, 0f));
            EngineHost.SetMouse(screenPoint, true);
            EngineHost.RunSeconds(seconds);
            EngineHost.SetMouse(screenPoint, false);
            EngineHost.Step();
        }

        /// <summary>
        /// Spawns 20 pots at each score in turn (destroying each); returns the distinct pot IDs per
        /// score and adds every ID, in order, to spawned.
        /// </summary>
        private protected static List<string[]> SpawnPotsAtScores(PotSpawnerBase spawner, int[] scores, List<string> spawned)
        {
            var seen = new List<string[]>();
            foreach (var score in scores)
            {
                UnityEngine.Object.FindObjectOfType<ScoreManager>().Score = score;
                var ids = new List<string>();
                for (var i = 0; i < 20; i++)
                {
                    var pot = spawner.SpawnNewPot(1000f);
                    ids.Add(pot.ID);
                    UnityEngine.Object.Destroy(pot.gameObject);
                }
                EngineHost.Step();
                spawned.AddRange(ids);
                seen.Add(ids.Distinct().OrderBy(id => id).ToArray());
            }
            return seen;
        }

        public void Dispose()
        {
            var exceptions = EngineHost.LoggedExceptions.ToList();
            EngineHost.Reset();
            Console.SetOut(_console);
            Directory.Delete(_dataFolder, true);
            Assert.Empty(exceptions);
        }

        /// <summary>
        /// A new run of the program: nothing alive, nobody signed in, the same seed.
        /// </summary>
        private static void NewRun()
        {
            EngineHost.Reset();
            PlayGamesPlatform.Instance.SignOut();
            UnityEngine.Random.InitState(1);
            Scenes.RegisterAll();
            ResetGameStatics();
        }

        /// <summary>
        /// What the game keeps in statics from one scene to the next (the last pot of each spawner,
        /// the sound rate limits, the revive history) starts as in a new process, so a test plays
        /// the same pots and draws, whatever ran before it.
        /// </summary>
        private static void ResetGameStatics()
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            typeof(ArcadePotSpawner).GetField("_lastSpawnedPotIndex", flags).SetValue(null, -1);
            typeof(CheckpointPotSpawner).GetField("_lastSpawnedPotIndex", flags).SetValue(null, -1);
            typeof(KernelHitAudio).GetField("_lastPlayTime", flags).SetValue(null, 0f);
            typeof(PopcornPopAudio).GetField("_lastPlayTime", flags).SetValue(null, 0f);
            ((List<int>)typeof(ReviveManager).GetField("_currentCheckpointGains", flags).GetValue(null)).Clear();
            typeof(ReviveManager).GetField("_currentCheckpointIndex", flags).SetValue(null, 0);
        }
    }
}
