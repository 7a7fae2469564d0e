using System.Collections.Generic;
using Assets.Scripts.ArcadeUtils;
using Assets.Scripts.CoinUtils;
using Assets.Scripts.Game;
using Assets.Scripts.GameOverUtils;
using Assets.Scripts.SkinUtils;
using Assets.Scripts.Tutorial;
using UnityEngine;

namespace Example.Scenes
{
    /// <summary>
    /// The Arcade scene (build index 2): the endless ghost mode. One pot after another on a long
    /// table; the first failed fill ends the game and opens the arcade game-over panel.
    /// </summary>
    internal static class ArcadeScene
    {
        internal static void Build()
        {
            var defaultSkin = GameplayPrefabs.SkinInstantiator("Default");
            var gameCamera = GameplayPrefabs.GameCamera(defaultSkin);
            GameplayPrefabs.EventSystem();
            GameplayPrefabs.Table();

            // ---- game logic ----
            var game = new GameObject("Game");
            var skinAssetsManager = Child<SkinAssetsManager>(game, "SkinAssetsManager");
            skinAssetsManager.DefaultInstantiator = defaultSkin;

            var activePotManager = Child<ActivePotManager>(game, "ActivePotManager");
            var scoreManager = Child<ScoreManager>(game, "ScoreManager");
            var gameCleaner = Child<GameCleaner>(game, "GameCleaner");

            var touchDetector = Child<TouchDetector>(game, "TouchDetector");
            touchDetector.ActivePotManager = activePotManager;

            var popcornManager = Child<PopcornManager>(game, "PopcornManager");
            popcornManager.SkinAssetsManager = skinAssetsManager;
            popcornManager.TouchDetector = touchDetector;
            popcornManager.ActivePotManager = activePotManager;
            popcornManager.KernelFlowAudioSource = popcornManager.gameObject.AddComponent<AudioSource>();
            popcornManager.KernelFlowAudioSource.clip = GameplayPrefabs.Clip("KernelFlow", 2f);
            popcornManager.KernelFlowAudioSource.loop = true;
            popcornManager.KernelFlowAudioSource.volume = 0.8f;
            popcornManager.PlopAudioSource = popcornManager.gameObject.AddComponent<AudioSource>();
            popcornManager.PlopAudioSource.clip = GameplayPrefabs.Clip("Plop", 0.3f);

            var popcornPopper = Child<PopcornPopper>(game, "PopcornPopper");
            var stovePopcornLinker = Child<StovePopcornLinker>(game, "StovePopcornLinker");
            stovePopcornLinker.PopcornManager = popcornManager;
            stovePopcornLinker.PopcornPopper = popcornPopper;

            var potCoverPosTracker = Child<PotCoverPosTracker>(game, "PotCoverPosTracker");
            potCoverPosTracker.ActivePotManager = activePotManager;

            var fillEvaluationManager = Child<FillEvaluationManager>(game, "FillEvaluationManager");
            fillEvaluationManager.PotCoverPosTracker = potCoverPosTracker;
            fillEvaluationManager.PopcornManager = popcornManager;

            var gameStatsTracker = Child<GameStatsTracker>(game, "GameStatsTracker");
            gameStatsTracker.PopcornManager = popcornManager;

            var stoveManager = Child<StoveManager>(game, "StoveManager");
            stoveManager.StovePrefab = GameplayPrefabs.Stove();

            var backgroundManager = Child<BackgroundManager>(game, "BackgroundManager");
            backgroundManager.SkinAssetsManager = skinAssetsManager;

            var potSpawner = Child<ArcadePotSpawner>(game, "ArcadePotSpawner");
            potSpawner.ScoreManager = scoreManager;
            potSpawner.InitialPots = GameplayPrefabs.InitialPots();
            potSpawner.UnlockablePots = GameplayPrefabs.UnlockablePots();

            var popcornShaker = Child<PopcornShaker>(game, "PopcornShaker");
            popcornShaker.PopcornManager = popcornManager;
            popcornShaker.ActivePotManager = activePotManager;
            popcornShaker.gameObject.AddComponent<AudioSource>().clip = GameplayPrefabs.Clip("Shake", 0.5f);

            var introAudioPlayer = Child<GameIntroAudioPlayer>(game, "GameIntroAudioPlayer");
            introAudioPlayer.AudioSource = introAudioPlayer.gameObject.AddComponent<AudioSource>();
            introAudioPlayer.SkinAssetsManager = skinAssetsManager;

            // ---- UI ----
            var canvas = GameplayPrefabs.Canvas("GameCanvas");
            var gameUI = GameplayPrefabs.Ui("GameUI", canvas.transform, Vector2.zero, Vector2.zero);
            var backButton = GameplayPrefabs.Button("Back", gameUI.transform, "Back", new Vector2(-420f, 860f), new Vector2(200f, 120f));
            var retryButton = GameplayPrefabs.Button("Retry", gameUI.transform, "Retry", new Vector2(420f, 860f), new Vector2(200f, 120f));

            var scoreText = GameplayPrefabs.Label("Score", gameUI.transform, "0", new Vector2(0f, 860f), new Vector2(300f, 140f));
            var scoreCounter = scoreText.gameObject.AddComponent<ScoreCounter>();
            scoreCounter.ScoreManager = scoreManager;
            scoreCounter.Text = scoreText;

            var gameMessage = GameplayPrefabs.GameMessage(gameUI.transform);
            var crossPanel = CrossPanel(gameUI.transform, fillEvaluationManager);
            var multiplierCounter = GameplayPrefabs.Ui("MultiplierCounter", gameUI.transform, new Vector2(-380f, 720f), Vector2.zero);
            GameplayPrefabs.Picture("MultiplierIcon", multiplierCounter.transform, Vector2.zero, new Vector2(80f, 80f));
            var multiplierManager = GameplayPrefabs.Ui("MultiplierManager", gameUI.transform, Vector2.zero, Vector2.zero).AddComponent<MultiplierManager>();
            multiplierManager.CrossPanel = crossPanel;
            multiplierManager.MultiplierCounter = multiplierCounter.AddComponent<CanvasGroup>();
            multiplierManager.GameMessage = gameMessage;
            multiplierManager.ScoreManager = scoreManager;
            multiplierManager.SkinAssetsInstantiator = defaultSkin;

            var coins = GameplayPrefabs.Ui("Coins", gameUI.transform, new Vector2(380f, 720f), Vector2.zero);
            var coinCounter = coins.AddComponent<GameCoinCounter>();
            coinCounter.CanvasGroup = coins.AddComponent<CanvasGroup>();
            coinCounter.CoinImage = GameplayPrefabs.Picture("CoinImage", coins.transform, new Vector2(-60f, 0f), new Vector2(60f, 60f));
            coinCounter.CoinsText = GameplayPrefabs.Label("CoinsText", coins.transform, "0", new Vector2(40f, 0f), new Vector2(120f, 60f));
            coinCounter.ScoreManager = scoreManager;

            LevelProgressMeter(gameUI.transform, fillEvaluationManager, skinAssetsManager);

            // The shake hints are part of the game UI, so the game-over panel hides them with it.
            GameplayPrefabs.GameMessageManager(gameUI.transform);

            var pointingHand = new GameObject("GamePointingHand");
            var hand = new GameObject("PointingHand");
            hand.transform.SetParent(pointingHand.transform);
            hand.AddComponent<SpriteRenderer>().sprite = Sprite.Create("PointingHand");
            var handScript = hand.AddComponent<PointingHand>();
            hand.SetActive(false);
            var gamePointingHand = pointingHand.AddComponent<GamePointingHand>();
            gamePointingHand.PointingHand = handScript;
            gamePointingHand.PopcornManager = popcornManager;
            gamePointingHand.ActivePotManager = activePotManager;

            // ---- the game manager and what hangs on it ----
            var managerObject = new GameObject("ArcadeGameManager");
            var gameManager = managerObject.AddComponent<ArcadeGameManager>();

            var highScore = GameplayPrefabs.Label("HighScore", gameUI.transform, "", new Vector2(0f, 740f), new Vector2(400f, 80f));
            var highScoreText = highScore.gameObject.AddComponent<HighScoreText>();
            highScoreText.ArcadeGameManager = gameManager;
            highScoreText.Text = highScore;

            var panel = GameplayPrefabs.GameOverPanel<ArcadeGameOverPanel>(canvas.transform, scoreManager);
            panel.Panel.Background = panel.Background;
            panel.Panel.Header = panel.Header;
            panel.Panel.Footer = panel.Footer;
            panel.Panel.GameUI = gameUI;
            panel.Panel.HighScoreAudioClip = panel.HighScoreAudioClip;
            panel.Panel.AudioSource = panel.AudioSource;
            panel.Panel.PlayButton = panel.PlayButton;
            panel.Panel.BackButton = panel.BackButton;
            panel.Panel.SkinAssetsManager = skinAssetsManager;

            GameplayPrefabs.OfferRow<ArcadeRateOfferRow>(panel.Rows, "RateRow", "Enjoying the game?", "Rate", 260f).GameManager = gameManager;
            GameplayPrefabs.OfferRow<GhostLeaderboardRow>(panel.Rows, "LeaderboardRow", "Ghost leaderboard", "Scores", 120f).GameManager = gameManager;
            GameplayPrefabs.ArcadeShareRow(panel.Rows, gameManager, gameCamera, panel.Panel, gameUI, -20f);
            GameplayPrefabs.OfferRow<AndroidLinkOfferRow>(panel.Rows, "AndroidLinkRow", "Get it on Android", "Store", -160f);
            GameplayPrefabs.OfferRow<AppleLinkOfferRow>(panel.Rows, "AppleLinkRow", "Get it on iPhone", "Store", -300f);

            gameManager.BackBtn = backButton;
            gameManager.RetryBtn = retryButton;
            gameManager.PotSpawner = potSpawner;
            gameManager.FillEvaluationManager = fillEvaluationManager;
            gameManager.BackgroundManager = backgroundManager;
            gameManager.StoveManager = stoveManager;
            gameManager.PopcornPopper = popcornPopper;
            gameManager.PopcornManager = popcornManager;
            gameManager.ActivePotManager = activePotManager;
            gameManager.GameCleaner = gameCleaner;
            gameManager.GameStatsTracker = gameStatsTracker;
            gameManager.StovePopcornLinker = stovePopcornLinker;
            gameManager.ScoreManager = scoreManager;
            gameManager.GameOverPanel = panel.Panel;
            gameManager.GameUI = gameUI;

            var gameOverManager = managerObject.AddComponent<ArcadeGameOverManager>();
            gameOverManager.ArcadeGameManager = gameManager;
            gameOverManager.ArcadeGameOverPanel = panel.Panel;
            gameOverManager.GameCamera = gameCamera;
            gameOverManager.GameCanvas = canvas;

            var audioController = managerObject.AddComponent<GameAudioController>();
            audioController.GameManager = gameManager;
            audioController.SkinAssetsManager = skinAssetsManager;

            var shakeManager = Child<GameShakeManager>(game, "GameShakeManager");
            shakeManager.PopcornShaker = popcornShaker;
            shakeManager.FillEvaluationManager = fillEvaluationManager;
            shakeManager.TouchDetector = touchDetector;
            shakeManager.ShakeMsgPrefab = GameplayPrefabs.ShakeMessage();
        }

        private static T Child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Three crosses for the spilled objects, over the multiplier counter.
        /// </summary>
        internal static CrossPanel CrossPanel(Transform parent, FillEvaluationManager fillEvaluationManager)
        {
            var root = GameplayPrefabs.Ui("CrossPanel", parent, new Vector2(-380f, 720f), Vector2.zero);
            var crossPanel = root.AddComponent<CrossPanel>();
            crossPanel.FillEvaluationManager = fillEvaluationManager;
            crossPanel.CanvasGroup = root.AddComponent<CanvasGroup>();
            crossPanel.Crosses = new List<Cross>();
            for (var i = 0; i < 3; i++)
            {
                crossPanel.Crosses.Add(new Cross
                {
                    Image = GameplayPrefabs.Picture("Cross" + (i + 1), root.transform, new Vector2(-60f + 60f * i, 0f), new Vector2(50f, 50f))
                });
            }
            return crossPanel;
        }

        /// <summary>
        /// The stability clock under the score: a bar that fills while the fill holds.
        /// </summary>
        internal static LevelProgressMeter LevelProgressMeter(Transform parent, FillEvaluationManager fillEvaluationManager,
            SkinAssetsManager skinAssetsManager)
        {
            var root = GameplayPrefabs.Ui("LevelProgressMeter", parent, new Vector2(0f, 640f), Vector2.zero);
            var meter = root.AddComponent<LevelProgressMeter>();
            meter.SkinAssetsManager = skinAssetsManager;
            meter.FillEvaluationManager = fillEvaluationManager;
            meter.BackgroundImage = GameplayPrefabs.Picture("MeterBackground", root.transform, Vector2.zero, new Vector2(600f, 40f));
            meter.BackgroundImage.color = new Color(1f, 1f, 1f, 0.2f);
            meter.ProgressBarImage = GameplayPrefabs.Picture("ProgressBar", root.transform, Vector2.zero, new Vector2(600f, 40f));
            meter.FlashImage = GameplayPrefabs.Picture("MeterFlash", root.transform, Vector2.zero, new Vector2(600f, 40f));
            meter.AudioSource = root.AddComponent<AudioSource>();
            return meter;
        }
    }
}
