/*
 * The arcade game-over panel. It hides the in-game UI, shows itself and fades in over 0.3 seconds,
 * picks a header from the score and plays either the high-score clip or a random game-over clip
 * from the active skin. Play reloads the active scene and Back loads "Main", each after a click
 * sound. The inherited Appear entry point wraps its score and high-score flag in an
 * ArcadeGameResult and forwards it with a loss description.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Game;
using Assets.Scripts.SkinUtils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ArcadeUtils
{
    internal class ArcadeGameOverPanel : ScoreGameOverPanel
    {
        public Image Background;
        public Text Header;
        public Text Footer;
        public GameObject GameUI;
        public AudioClip HighScoreAudioClip;
        public AudioSource AudioSource;
        public Button PlayButton;
        public Button BackButton;
        public SkinAssetsManager SkinAssetsManager;

        public void Awake()
        {
            PlayButton.onClick.AddListener(
                () =>
                {
                    Click.Instance.Play();
                    UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                });
            BackButton.onClick.AddListener(
                () =>
                {
                    Click.Instance.Play();
                    UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
                });
        }

        /// <summary>
        /// Builds the result from the raw score. The text "Too much waste" is passed to
        /// GetLossDescription along with the last fill.
        /// </summary>
        public override void Appear(int score, bool isHighScore, FillEvaluationResultEventArgs lastFill)
        {
            Appear(new ArcadeGameResult { Score = score, IsHighScore = isHighScore }, GetLossDescription(lastFill, "Too much waste"));
        }

        public void Appear(ArcadeGameResult gameResult, string lossDescription = "")
        {
            GameUI.SetActive(false);
            gameObject.SetActive(true);
            CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
            // Setting alpha to 0 first makes the tween below fade in from fully transparent.
            canvasGroup.alpha = 0;
            // Header tiers: a high score wins, then 50 or more is "Amazing", 25 or more is "Great"
            // and 10 or more is "Good". For example, a score of 30 shows "Great Score!". Below 10
            // the header keeps whatever text and color it already had.
            if (gameResult.IsHighScore)
            {
                Header.text = "New High Score!";
                Header.color = Color.green;
            }
            else if (gameResult.Score >= 10)
            {
                Header.color = Color.green;
                if (gameResult.Score >= 50)
                {
                    Header.text = "Amazing Score!";
                }
                else if (gameResult.Score >= 25)
                {
                    Header.text = "Great Score!";
                }
                else
                {
                    Header.text = "Good Score!";
                }
            }

            Footer.text = lossDescription;
            DOTween.To(() => canvasGroup.alpha, (value) => canvasGroup.alpha = value, 1, 0.3f).SetEase(Ease.InOutQuad);
            // A high score always plays HighScoreAudioClip. Otherwise a clip is drawn at random
            // from the active skin's game-over clips.
            AudioSource.clip = gameResult.IsHighScore ? HighScoreAudioClip : Helper.GetRandomValueFromList(SkinAssetsManager.ActiveInstantiator.GameOverAudioClips);
            AudioSource.Play();
        }
    }
}
