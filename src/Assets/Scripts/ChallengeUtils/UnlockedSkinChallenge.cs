/*
 * Event arguments that pair a completed challenge with the skin it unlocked; both are set once in
 * the constructor and are read-only outside the class.
 */
using System;
using Assets.Scripts.Data;
using Assets.Scripts.SkinUtils;
using UnityEngine;

namespace Assets.Scripts.ChallengeUtils
{
    internal class UnlockedSkinChallenge :EventArgs
    {
        public UnlockedSkinChallenge(Challenge completedChallenge, Skin unlockedSkin)
        {
            CompletedChallenge = completedChallenge;
            UnlockedSkin = unlockedSkin;
        }

        public Challenge CompletedChallenge { get; private set; }
        public Skin UnlockedSkin { get; private set; }
    }
}
