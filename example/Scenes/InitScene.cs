using System.Collections.Generic;
using Assets.Scripts.Ads;
using Assets.Scripts.Analytics;
using Assets.Scripts.CheckpointUtils;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using Assets.Scripts.GameCenterUtils;
using Assets.Scripts.General;
using Assets.Scripts.GoogleGameServices;
using Assets.Scripts.SkinUtils;
using UnityEngine;
using UnityEngine.Audio;

namespace Example.Scenes
{
    /// <summary>
    /// The Init scene (build index 0): the objects that live across scenes (each keeps itself with
    /// DontDestroyOnLoad, or removes itself where its platform lacks the service) and the starter
    /// that then loads the main menu.
    /// </summary>
    internal static class InitScene
    {
        /// <summary>
        /// The skins (ID, shown name); the checkpoints unlock them in this order after the first.
        /// </summary>
        private static readonly string[][] SkinNames =
        {
            new[] { "Default", "Classic" },
            new[] { "Cat", "Cat" },
            new[] { "Camouflage", "Camouflage" },
            new[] { "Gold", "Gold" }
        };

        internal static void Build()
        {
            new GameObject("PlayerManager").AddComponent<PlayerManager>();
            new GameObject("MessageBoxLauncher").AddComponent<MessageBoxLauncher>().MessageBoxPrefab = UiKit.MessageBoxPrefab();

            var click = new GameObject("Click").AddComponent<Click>();
            click.AudioSource = click.gameObject.AddComponent<AudioSource>();
            click.AudioSource.clip = AudioClip.Create("Click", 0.1f);

            var volumeManager = new GameObject("VolumeManager").AddComponent<VolumeManager>();
            volumeManager.MusicAudioMixer = Mixer("Music", "MusicVolume", 0f);
            volumeManager.PopcornAudioMixer = Mixer("Popcorn", "PopcornSFXVolume", 0f);
            volumeManager.GeneralSFXAudioMixer = Mixer("GeneralSFX", "GeneralSFXVolume", 0f);

            var skins = ScriptableObject.CreateInstance<SkinCollection>();
            skins.name = "Skins";
            skins.Entries = new List<Skin>();
            var skinSequence = ScriptableObject.CreateInstance<CheckpointSkinSequence>();
            skinSequence.name = "CheckpointSkinSequence";
            skinSequence.SkinIDSequence = new List<string>();
            foreach (var names in SkinNames)
            {
                skins.Entries.Add(new Skin
                {
                    ID = names[0],
                    Name = names[1],
                    Preview = Sprite.Create(names[0] + "Preview"),
                    AssetsInstantiator = GameplayPrefabs.SkinInstantiator(names[0])
                });
                // The first checkpoint plays the default skin, which is never locked.
                skinSequence.SkinIDSequence.Add(skinSequence.SkinIDSequence.Count == 0 ? "" : names[0]);
            }
            var skinsDirectory = new GameObject("SkinsDirectory").AddComponent<SkinsDirectory>();
            skinsDirectory.Skins = skins;
            skinsDirectory.CheckpointSkinSequence = skinSequence;

            var checkpointDirectory = new GameObject("CheckpointDirectory").AddComponent<CheckpointDirectory>();
            checkpointDirectory.CheckpointSequence = ScriptableObject.CreateInstance<CheckpointSequence>();
            checkpointDirectory.CheckpointSequence.name = "CheckpointSequence";
            checkpointDirectory.CheckpointPacks = ScriptableObject.CreateInstance<CheckpointPacks>();
            checkpointDirectory.CheckpointPacks.name = "CheckpointPacks";
            var pots = new List<List<Pot>>
            {
                GameplayPrefabs.InitialPots(),
                GameplayPrefabs.UnlockablePots().GetRange(0, 1),
                GameplayPrefabs.UnlockablePots().GetRange(1, 1),
                GameplayPrefabs.UnlockablePots().GetRange(2, 1)
            };
            checkpointDirectory.CheckpointSequence.Checkpoints = new List<CheckpointData>();
            checkpointDirectory.CheckpointPacks.Packs = new List<CheckpointPack>();
            for (var i = 0; i < pots.Count; i++)
            {
                checkpointDirectory.CheckpointSequence.Checkpoints.Add(new CheckpointData { Pots = pots[i] });
                checkpointDirectory.CheckpointPacks.Packs.Add(new CheckpointPack { SkinID = SkinNames[i][0], Pots = pots[i] });
            }

            new GameObject("GoogleGSController").AddComponent<GoogleGSController>();
            new GameObject("GameCenterController").AddComponent<GameCenterController>();
            new GameObject("GameCenterStatsReporter").AddComponent<GameCenterStatsReporter>();
            new GameObject("AdmobBannerManager").AddComponent<AdmobBannerManager>();
            new GameObject("VideoAdsManager").AddComponent<VideoAdsManager>();
            new GameObject("PotDifficultyAnalytics").AddComponent<PotDifficultyAnalytics>();

            // The plugins' own objects keep themselves alive across scenes (the reachability
            // verifier, and the anti-cheat injection detector with its "keep alive" option, which
            // InjectionDetectorManager sits beside); their stand-ins do not, so the host does it.
            var reachability = new GameObject("InternetReachabilityVerifier");
            reachability.AddComponent<InternetReachabilityVerifier>();
            Object.DontDestroyOnLoad(reachability);
            var injectionDetector = new GameObject("InjectionDetector");
            injectionDetector.AddComponent<InjectionDetectorManager>();
            Object.DontDestroyOnLoad(injectionDetector);

            new GameObject("MainSceneLoader").AddComponent<MainSceneLoader>();
        }

        /// <summary>
        /// A mixer asset with one exposed volume parameter at its saved level (dB).
        /// </summary>
        private static AudioMixer Mixer(string name, string parameter, float volume)
        {
            var mixer = new AudioMixer { name = name };
            mixer.SetFloat(parameter, volume);
            return mixer;
        }
    }
}
