/*
 * Sets up a share button for a finished run. It hides itself on desktop, when there is no result
 * yet, or when the run gained no points. Otherwise a click shares the score, adding the stored
 * high score when this run did not beat it.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.CheckpointUtils
{
    internal class CheckpointShareButton : MonoBehaviour
    {
        public CheckpointGameManager GameManager;
        public GameCamera GameCamera;
        public ShareManager ShareManager;

        private CheckpointGameResult _gameResult;
        private Button _button;

        public void Awake()
        {
            _button = GetComponent<Button>();
        }

        public void Start()
        {
            // The result is read once in Start, so the button must start after the game has ended
            // to see it.
            _gameResult = GameManager.GetResult();

            if (!Helper.IsOnDesktopPlatform() && _gameResult != null && _gameResult.Score - _gameResult.StartScore > 0)
            {
                _button.onClick.AddListener(() =>
                {
                    Click.Instance.Play();

                    if (_gameResult.IsHighScore)
                    {
                        ShareManager.BeginShare(string.Format("{0} on #popcornchef. https://games.example/studio", _gameResult.Score));
                    }
                    else
                    {
                        // The high score is read from disk at click time.
                        PlayerData playerData = PlayerManager.Instance.GetPlayerDataFromDisk();
                        ShareManager.BeginShare(string.Format("{0} on #popcornchef. My top is {1}. https://games.example/studio", _gameResult.Score, playerData.CheckpointHighScore));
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
