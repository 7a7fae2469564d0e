/*
 * The checkpoint game-over panel. Its text reflects the points gained this round, that is, the
 * score minus the start score. It hides the in-game UI, fades itself in over 0.3 seconds, sets the
 * gain text and header, and plays either the high-score clip or a random clip from the active
 * skin. Play reloads the active scene. Back, or Escape while this panel holds the back-button
 * receiver, loads the main scene after a click sound.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Game;
using Assets.Scripts.SkinUtils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.CheckpointUtils
{
    internal class CheckpointGameOverPanel : ScoreGameOverPanel
    {
        public Image Background;
        public Text Header;
        public Text Footer;
        public Text ScoreText;
        public GameObject GameUI;
        public AudioClip HighScoreAudioClip;
        public AudioSource AudioSource;
        public Button PlayButton;
        public Button BackButton;
        public SkinAssetsManager SkinAssetsManager;

        // Initialization
        // ---------------------------------------------------------------------
        #region Initialization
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

        public void OnEnable()
        {
            // Claims the shared back-button receiver while the panel is shown, and releases it
            // when the panel is hidden, so Escape reaches only this panel.
            BackButtonReceiver.SetActiveReceiver(gameObject);
        }

        public void OnDisable()
        {
            BackButtonReceiver.ReleaseReceiver(gameObject);
        }

        public void Update()
        {
            // Escape acts only while this GameObject is the active receiver. The main scene is
            // loaded by index here, while BackButton loads it by name.
            if (Input.GetKeyUp(KeyCode.Escape) && BackButtonReceiver.ActiveReceiver == gameObject)
            {
                Click.Instance.Play();
                UnityEngine.SceneManagement.SceneManager.LoadScene(GameHelper.GetSceneIndexFromName(Scene.Main));
            }
        }
        #endregion
        /// <summary>
        /// The score is the points gained this round; ScoreText shows it, and the result starts from 0.
        /// </summary>
        public override void Appear(int score, bool isHighScore, FillEvaluationResultEventArgs lastFill)
        {
            Appear(new CheckpointGameResult { Score = score, IsHighScore = isHighScore }, GetLossDescription(lastFill, "Overfill"));
        }

        public void Appear(CheckpointGameResult gameResult, string lossDescription = "")
        {
            GameUI.SetActive(false);
            gameObject.SetActive(true);
            // Everything below uses the gain, not the total score. For example, with a start score
            // of 50 and a score of 73 the text shows 23 and the header reads "Great Score!".
            ScoreText.text = (gameResult.Score - gameResult.StartScore).ToString();
            CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
            canvasGroup.alpha = 0;
            // Header tiers on the gain: a high score wins, then 40 or more is "Amazing", 20 or
            // more is "Great" and 10 or more is "Good". Below 10 the header keeps its existing
            // text and color.
            if (gameResult.IsHighScore)
            {
                Header.text = "New High Score!";
                Header.color = Color.green;
            }
            else if (gameResult.Score - gameResult.StartScore >= 10)
            {
                Header.color = Color.green;
                if (gameResult.Score - gameResult.StartScore >= 40)
                {
                    Header.text = "Amazing Score!";
                }
                else if (gameResult.Score - gameResult.StartScore >= 20)
                {
                    Header.text = "Great Score!";
                }
                else
                {
                    Header.text = "Good Score!";
                }
            }

            Footer.text = lossDescription;
            // Alpha was set to 0 above, so the panel fades in from transparent.
            DOTween.To(() => canvasGroup.alpha, (value) => canvasGroup.alpha = value, 1, 0.3f).SetEase(Ease.InOutQuad);
            AudioSource.clip = gameResult.IsHighScore ? HighScoreAudioClip : Helper.GetRandomValueFromList(SkinAssetsManager.ActiveInstantiator.GameOverAudioClips);
            AudioSource.Play();
        }
    }
}
