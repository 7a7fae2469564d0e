/*
 * Shows a row saying how many coins remain until a skin can be bought, and refreshes it whenever
 * the player's data changes. Subscribing in Awake and unsubscribing in OnDestroy keeps the
 * PlayerManager event from calling back into a destroyed row.
 */
using System;
using System.Linq;
using Assets.Scripts.Data;
using Assets.Scripts.SkinUtils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GameOverRowUtils
{
    class CoinsToPrizeInfoRow : MonoBehaviour
    {
        public Image Background;

        public Text InfoText;

        public CanvasGroup CanvasGroup;

        public void Awake()
        {
            this.Refresh();
            PlayerManager.Instance.PlayerDataChanged += InstanceOnPlayerDataChanged;
        }

        public void OnDestroy()
        {
            PlayerManager.Instance.PlayerDataChanged -= InstanceOnPlayerDataChanged;
        }

        private void InstanceOnPlayerDataChanged(object sender, EventArgs eventArgs)
        {
            this.Refresh();
        }

        private void Refresh()
        {
            var playerData = PlayerManager.Instance.CachedPlayerDataCopy;
            // The row is visible only when coins fall short of the unlock cost and either the
            // shortfall is under 50 or a one-in-three roll succeeds. For example, a shortfall of
            // 30 always qualifies but one of 80 only by chance, and the roll is repeated on every
            // refresh.
            if (playerData.Coins < (int)GlobalConstants.SkinUnlockCost)
            {
                if ((int) GlobalConstants.SkinUnlockCost - playerData.Coins < 50 || UnityEngine.Random.Range(0, 3) == 0)
                {
                    // It also needs at least one skin that is not tied to a challenge and is still
                    // locked.
                    gameObject.SetActive(SkinManager.Instance.GetAllSkinData().Count(skin => string.IsNullOrEmpty(skin.ChallengeID) && !playerData.UnlockedSkins.Contains(skin.ID)) > 0);
                    if (gameObject.activeSelf)
                    {
                        InfoText.text = string.Format("{0} coins to go",
                            (int)GlobalConstants.SkinUnlockCost - playerData.Coins);
                    }
                    return;
                }
            }

            gameObject.SetActive(false);
        }
    }
}
