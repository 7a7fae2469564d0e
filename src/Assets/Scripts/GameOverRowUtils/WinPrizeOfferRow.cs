/*
 * Shows a game-over offer row only while the player can afford a skin unlock and at least one skin
 * with no challenge ID is still locked. Clicking the offer hides the game canvas and spawns a
 * prize screen. When that screen raises Closed, the canvas comes back. Visibility is recomputed
 * from disk data at wake-up and on every player data change.
 */
using System;
using System.Linq;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.PrizeRibbonUtils;
using Assets.Scripts.SkinPrizeUtils;
using Assets.Scripts.SkinUtils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GameOverRowUtils
{
    class WinPrizeOfferRow : OfferRow
    {
        public Canvas GameCanvas;

        public SkinPrizeScreenManager SkinPrizeScreenManagerPrefab;

        public void Awake()
        {
            OfferButton.Button.onClick.AddListener(() =>
            {
                Click.Instance.Play();
                GameCanvas.gameObject.SetActive(false);
                SkinPrizeScreenManager skinPrizeScreenManager = Instantiate(SkinPrizeScreenManagerPrefab);
                skinPrizeScreenManager.Closed += SkinPrizeScreenManagerOnClosed;
            });

            RefreshVisibility();

            // The subscription comes after RefreshVisibility, which may have just hidden this row.
            // The handler stays attached while the row is hidden, so a later coin or unlock change
            // can show it again.
            PlayerManager.Instance.PlayerDataChanged += InstanceOnPlayerDataChanged;
        }

        public void OnDestroy()
        {
            PlayerManager.Instance.PlayerDataChanged -= InstanceOnPlayerDataChanged;
        }

        private void SkinPrizeScreenManagerOnClosed(object sender, EventArgs eventArgs)
        {
            SkinPrizeScreenManager skinPrizeScreenManager = sender as SkinPrizeScreenManager;
            if (skinPrizeScreenManager != null)
            {
                // Unsubscribing here means each spawned prize screen restores the canvas once and
                // keeps no reference back to this row.
                skinPrizeScreenManager.Closed -= SkinPrizeScreenManagerOnClosed;
            }

            GameCanvas.gameObject.SetActive(true);
        }

        private void InstanceOnPlayerDataChanged(object sender, EventArgs eventArgs)
        {
            RefreshVisibility();
        }

        private void RefreshVisibility()
        {
            PlayerData playerData = PlayerManager.Instance.GetPlayerDataFromDisk();

            // A skin counts only if its ChallengeID is null or empty. With enough coins but every
            // such skin already unlocked, the row stays hidden.
            this.gameObject.SetActive(playerData.Coins >= (int)GlobalConstants.SkinUnlockCost
                && SkinManager.Instance.GetAllSkinData().Any(
                    skin => string.IsNullOrEmpty(skin.ChallengeID)
                    && !playerData.UnlockedSkins.Contains(skin.ID)));
        }
    }
}
