/*
 * Loads the challenge definitions from an XML resource once, then on each Refresh checks the
 * player's progress against them and unlocks the skins tied to newly completed challenges. Refresh
 * first unlocks any skin whose challenge is already recorded as completed on disk. It then drops
 * challenges that GetLockedChallengeIDs reports as locked by a sequence and tests each remaining
 * one by its type against the game result, the statistics or a global setting. Skins newly
 * unlocked in that pass are both returned and raised through SkinChallengeCompleted. A skin is
 * linked to a challenge by the skin's ChallengeID, compared without regard to case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Assets.Scripts.Data;
using Assets.Scripts.SkinUtils;
using UnityEngine;

namespace Assets.Scripts.ChallengeUtils
{
    internal class SkinChallengeManager
    {
        public event EventHandler<UnlockedSkinChallenge> SkinChallengeCompleted;

        private static SkinChallengeManager _instance;
        public static SkinChallengeManager Instance
        {
            // Created on first access; the private constructor keeps this the only way to get an
            // instance.
            get { return _instance ?? (_instance = new SkinChallengeManager()); }
        }

        private AllChallengeData _allChallengeData;

        private SkinChallengeManager()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(AllChallengeData));
            // Runs on first Instance access, so a missing or malformed AllChallengeData asset
            // fails there rather than at startup.
            _allChallengeData = serializer.Deserialize(new StringReader(Resources.Load<TextAsset>("AllChallengeData").text)) as AllChallengeData;
        }


        public Challenge GetChallenge(string challengeID)
        {
            // Matches IDs without regard to case and returns null when none matches; with
            // duplicate IDs the first in file order wins.
            return _allChallengeData.Challenges.FirstOrDefault(challenge => challenge.ID.Equals(challengeID, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// gameResult is optional: without it, Score and PerfectStreak challenges cannot complete.
        /// PotsFilled and PopcornPopped challenges need playerGameStatistics.
        /// </summary>
        public List<UnlockedSkinChallenge> Refresh(GameStatistics playerGameStatistics, GameResult gameResult = null)
        {
            PlayerData playerData = PlayerManager.Instance.GetPlayerDataFromDisk();

            // Unlock skins that are not unlocked, but they are completed
            foreach (string completedChallengeId in playerData.CompletedChallenges)
            {
                // Catch-up step for challenges completed earlier whose skin is not yet in
                // UnlockedSkins; these skins are not added to the returned list.
                var skin = this.GetChallengeSkin(completedChallengeId);

                if (skin != null && !playerData.UnlockedSkins.Contains(skin.ID))
                {
                    PlayerManager.Instance.UnlockSkin(skin.ID);
                }
            }

            List<UnlockedSkinChallenge> unlockedSkinChallenges = new List<UnlockedSkinChallenge>(5);
            List<Challenge> challengesToCheck = new List<Challenge>(_allChallengeData.Challenges);

            List<string> lockedChallengeIDs = this.GetLockedChallengeIDs();
            // List.Contains compares case-sensitively, unlike the ID lookups elsewhere in this
            // class.
            challengesToCheck = challengesToCheck.Where(challenge => !lockedChallengeIDs.Contains(challenge.ID)).ToList();

            foreach (Challenge challenge in challengesToCheck)
            {
                // Check if challenge is compeleted
                bool isChallengeCompleted = false;
                // Every threshold uses >=, so reaching the value exactly counts: a score of 100
                // completes a Score challenge whose Value is 100.
                switch (challenge.Type)
                {
                    case ChallengeType.Score:
                        if (gameResult != null && gameResult.Score >= challenge.Value)
                        {
                            isChallengeCompleted = true;
                        }

                        break;
                    case ChallengeType.PerfectStreak:
                        if (gameResult != null && gameResult.LongestPerfectionStreak >= challenge.Value)
                        {
                            isChallengeCompleted = true;
                        }

                        break;
                    case ChallengeType.PotsFilled:
                        if (playerGameStatistics != null && playerGameStatistics.PotsFilled >= challenge.Value)
                        {
                            isChallengeCompleted = true;
                        }

                        break;
                    case ChallengeType.PopcornPopped:
                        if (playerGameStatistics != null && playerGameStatistics.PopcornsPopped >= challenge.Value)
                        {
                            isChallengeCompleted = true;
                        }

                        break;
                    case ChallengeType.FacebookLike:
                        if (GlobalSettings.FacebookLiked)
                        {
                            isChallengeCompleted = true;
                        }

                        break;
                    default:
                        // An unknown type aborts the whole refresh, but unlocks already made
                        // earlier in the loop stay saved.
                        throw new ArgumentOutOfRangeException();
                }

                // Check to see if challenge was completed, if so - unlock skin
                if (isChallengeCompleted)
                {
                    // A challenge that keeps passing its check is re-tested on every refresh. It
                    // leads to a reported unlock only when both AddCompletedChallenge and
                    // UnlockSkin return true.
                    if (PlayerManager.Instance.AddCompletedChallenge(challenge.ID))
                    {
                        Skin skin = this.GetChallengeSkin(challenge.ID);
                        if (skin != null && PlayerManager.Instance.UnlockSkin(skin.ID))
                        {
                            UnlockedSkinChallenge unlockedSkinChallenge = new UnlockedSkinChallenge(challenge, skin);
                            unlockedSkinChallenges.Add(unlockedSkinChallenge);
                            if (this.SkinChallengeCompleted != null)
                            {
                                // Handlers run synchronously, once per skin, before the list is
                                // returned.
                                this.SkinChallengeCompleted(this, unlockedSkinChallenge);
                            }
                        }
                    }
                }
            }

           
            return unlockedSkinChallenges;
        }

        /// <summary>
        /// In each sequence the first uncompleted challenge is open and every later uncompleted one
        /// is locked. For A, B, C, D with only B completed, A is open and C and D are locked.
        /// Completed challenges are never listed.
        /// </summary>
        public List<string> GetLockedChallengeIDs()
        {
            PlayerData playerData = PlayerManager.Instance.GetPlayerDataFromDisk();
            List<string> lockedChallengeIDs = new List<string>(20);

            foreach (ChallengeSequence sequence in this._allChallengeData.ChallengeSequences.AllChallengeSequences)
            {
                bool foundOpenChallenge = false;
                foreach (string challengeId in sequence.ChallengeIDs)
                {
                    if (!playerData.CompletedChallenges.Contains(challengeId))
                    {
                        if (foundOpenChallenge)
                        {
                            lockedChallengeIDs.Add(challengeId);
                        }
                        else
                        {
                            foundOpenChallenge = true;
                        }
                    }
                }
            }

            return lockedChallengeIDs;
        }

        private Skin GetChallengeSkin(string challengeID)
        {
            // Skins with an empty ChallengeID are skipped; returns null when no skin belongs to
            // the challenge.
            return SkinManager.Instance.GetAllSkinData().FirstOrDefault(skin => !String.IsNullOrEmpty(skin.ChallengeID) && skin.ChallengeID.Equals(challengeID, StringComparison.OrdinalIgnoreCase));
        }
    }
}
