/*
 * Holds static game utilities: conversion between checkpoint indices and scores, mapping between
 * scene values and build indices, gated video-ad display, opening external pages, fitting a pot
 * into a 9:16 area, and listing skins still locked behind checkpoints. Apart from
 * GetLockedCheckpointSkins, which uses ConvertScoreToCheckpointIndex, the methods are independent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.SkinUtils;
using UnityEngine;

namespace Assets.Scripts.Game
{
    public static class GameHelper
    {
        /// <summary>
        /// Triangular sum. With B as CheckpointBaseSize, index 3 gives 0 + B + 2B + 3B = 6B.
        /// </summary>
        public static int ConvertCheckpointIndexToScore(int index)
        {
            var score = 0;
            for (int i = 0; i <= index; i++)
            {
                score += i * GlobalConstants.CheckpointBaseSize;
            }
            return score;
        }

        /// <summary>
        /// The inverse of the conversion above. It subtracts B, 2B, 3B and so on while the
        /// remainder covers the next step. For 7B the remainders are 6B, 4B and 1B, so the result
        /// is 3. Scores below B, including negative ones, give 0.
        /// </summary>
        public static int ConvertScoreToCheckpointIndex(int highScore)
        {
            var score = highScore;
            var index = 0;
            while (score >= (index + 1) * GlobalConstants.CheckpointBaseSize)
            {
                score -= (index + 1) * GlobalConstants.CheckpointBaseSize;
                index++;
            }
            return index;
        }

        /// <summary>
        /// Build indices 1 and 5 both map to Scene.Main.
        /// </summary>
        public static Scene GetSceneNameFromIndex(int index)
        {
            switch (index)
            {
                case 0:
                    return Scene.Init;
                case 1:
                    return Scene.Main;
                case 2:
                    return Scene.Arcade;
                case 3:
                    return Scene.Tutorial;
                case 4:
                    return Scene.Checkpoint;
                case 5:
                    return Scene.Main;
                default:
                    throw new Exception();
            }
        }

        public static int GetSceneIndexFromName(Scene scene)
        {
            switch (scene)
            {
                case Scene.Init:
                    return 0;
                case Scene.Main:
                    // Main resolves to build index 1 when banner ads are supported and to 5
                    // otherwise.
                    return Ads.AdmobBannerManager.Instance.IsSupported() ? 1 : 5;
                case Scene.Arcade:
                    return 2;
                case Scene.Tutorial:
                    return 3;
                case Scene.Checkpoint:
                    return 4;
                default:
                    throw new ArgumentOutOfRangeException("scene");
            }
        }

        /// <summary>
        /// Shows a message box instead of the ad when there is no connection or no ad is ready. In
        /// those cases videoWatchCallBack is never called.
        /// </summary>
        public static void TryShowVideoAdVerbose(Ads.VideoWatchCallBack videoWatchCallBack)
        {
            if (!Helper.IsInternetAvailable())
            {
                MessageBoxLauncher.Instance.Show(GlobalConstants.NoInternetMsg, MessageBoxButtons.OK, null, MessageBoxButtonOrder.NegativePositive);
            }
            else if (!Ads.VideoAdsManager.Instance.IsAdReady())
            {
                MessageBoxLauncher.Instance.Show("No videos currently available. Please try again later.", MessageBoxButtons.OK, null, MessageBoxButtonOrder.NegativePositive);
            }
            else
            {
                Ads.VideoAdsManager.Instance.ShowAd(videoWatchCallBack);
            }
        }

        public static void LaunchFacebookPage()
        {
            // The web player opens the page in a new browser tab through JavaScript. Other
            // platforms use the system URL handler.
            if (Application.isWebPlayer)
            {
                Application.ExternalEval("window.open('https://www.facebook.com/examplegamestudio','_blank')");
            }
            else
            {
                Application.OpenURL("https://www.facebook.com/examplegamestudio");
            }
        }

        public static void LaunchAppRate()
        {
            // Platforms other than Android and iOS do nothing.
            if (Helper.IsOnAndroid())
            {
                Application.OpenURL("market://details?id=com.examplestudio.popcornchef");
            }
            else if (Helper.IsOniOS())
            {
                Application.OpenURL("itms-apps://itunes.apple.com/app/idYOUR_APP_ID");
            }
        }

        public static void SetupPotSizeAndPosition(Pot newPot, float maxPotHeight, float desiredPotHeight, float scale)
        {
            newPot.transform.localScale = Vector3.one;
            var available = new Bounds();
            // The available area is maxPotHeight tall with a 9:16 width-to-height ratio, centred
            // horizontally and resting on y = 0.
            available.size = new Vector3(9f / 16 * maxPotHeight, maxPotHeight);
            available.center = new Vector3(0, (Camera.main.orthographicSize - Camera.main.transform.position.y) + available.size.y * 0.5f);
            available.center = new Vector3(0, available.size.y * 0.5f, 0);

            var actualScale = Mathf.Max(GlobalConstants.MinPotScale, scale);
            // The clamped scale times the largest uniform fit. For a 9 by 16 area, a pot of size 3
            // by 8 and scale 0.5 (at least MinPotScale), the fit is min(3, 2) = 2, which gives 1.
            var minScale = actualScale * Math.Min(available.size.x / newPot.Bounds.size.x, available.size.y / newPot.Bounds.size.y);

            newPot.Initialize(new Vector3(minScale, minScale, 1f), actualScale);
            var resizablePot = newPot as ResizablePot;
            if (resizablePot != null)
            {
                resizablePot.SetHeight(Mathf.Max(GlobalConstants.MinPotHeight, desiredPotHeight));
            }
            
            // Places the pot so the bottom of its collider sits at world y = 0. The collider
            // centre lies offset × scale above the pivot and extends half its scaled height below
            // that centre.
            newPot.transform.position = new Vector3(newPot.transform.position.x,
                newPot.Bounds.size.y * newPot.transform.localScale.y / 2 - newPot.Bounds.offset.y * newPot.transform.localScale.y, 0);
        }

        public static List<LockedCheckpointSkin> GetLockedCheckpointSkins()
        {
            var playerData = PlayerManager.Instance.GetPlayerDataFromDisk();
            // Skins in the checkpoint sequence that are neither empty nor already unlocked. Except
            // also drops duplicate IDs.
            var lockedCheckpointSkins = SkinsDirectory.Instance.CheckpointSkinSequence.SkinIDSequence
                .Where(s => !string.IsNullOrEmpty(s)).Except(playerData.UnlockedSkins).ToList();

            var checkpointIndex = ConvertScoreToCheckpointIndex(playerData.CheckpointHighScore);

            var skins = new List<LockedCheckpointSkin>(lockedCheckpointSkins.Count);
            for (int i = 0; i < lockedCheckpointSkins.Count; i++)
            {
                // Locked skins are assigned consecutive checkpoints after the one reached. At
                // index 2 with three locked skins they get 3, 4 and 5.
                skins.Add(new LockedCheckpointSkin(lockedCheckpointSkins[i], checkpointIndex + 1 + i));
            }

            return skins;
        }
    }
}
