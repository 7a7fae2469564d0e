/*
 * Sets up the game-over share button from the arcade result. The button stays only off desktop
 * platforms and only when a result with a positive score exists. A click plays the click sound and
 * shares the score, adding the ghost high score read from disk when the result is not itself a
 * high score.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.Game;

namespace Assets.Scripts.ArcadeUtils
{
    using UnityEngine;
    using UnityEngine.UI;

    internal class ArcadeShareButton : MonoBehaviour
    {
        public ArcadeGameManager GameManager;
        public GameCamera GameCamera;
        public ShareManager ShareManager;
        private ArcadeGameResult _gameResult;

        private Button _button;

        public void Awake()
        {
            _button = GetComponent<Button>();
        }

        public void Start()
        {
            // Read in Start, so it gets whatever result the game manager holds at that moment; a
            // null result hides the button.
            _gameResult = GameManager.GetResult();
            if (!Helper.IsOnDesktopPlatform() && _gameResult != null && _gameResult.Score > 0)
            {
                _button.onClick.AddListener(() =>
                {
                    Click.Instance.Play();
                    
                    if (_gameResult.IsHighScore)
                    {
                        ShareManager.BeginShare(string.Format("{0} Ghost score on #popcornchef. " +
                                                              "https://www.gamestudio.example", _gameResult.Score));
                    }
                    else
                    {
                        PlayerData playerData = PlayerManager.Instance.GetPlayerDataFromDisk();
                        ShareManager.BeginShare(string.Format("{0} Ghost score on #popcornchef. " +
                                                              "My top is {1}. " +
                                                              "https://www.gamestudio.example", _gameResult.Score,
                                                              playerData.GhostHighScore));
                    }
                });
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
