/*
 * Debug button that adds 100 coins to the player through PlayerManager.Instance on each click.
 */
using Assets.Scripts.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.DebugUtils
{
    class DebugAddCoinsBtn :MonoBehaviour
    {
        public Button Button;
        public void Awake()
        {
            Button.onClick.AddListener(() => PlayerManager.Instance.AddCoins(100));
        }
    }
}
