using System.Collections.Generic;
using Assets.Scripts.CoinUtils;
using Assets.Scripts.Game;
using Assets.Scripts.SkinUtils;
using UnityEngine;
using UnityEngine.UI;

namespace Example.Scenes
{
    /// <summary>
    /// The game logic the game scenes share: the camera, the event system, the table and the "Game"
    /// object with the managers every mode wires. Build makes them in the order the scenes saved
    /// them (Awake and OnEnable run in creation order), then each scene adds its mode's parts; the
    /// Add methods make the parts the Arcade and Checkpoint scenes share, at the place in that
    /// order where the scene calls them.
    /// </summary>
    internal sealed class GameCore
    {
        public GameCamera GameCamera;
        public GameObject Game;
        public SkinAssetsManager SkinAssetsManager;
        public ActivePotManager ActivePotManager;
        public ScoreManager ScoreManager;
        public GameCleaner GameCleaner;
        public TouchDetector TouchDetector;
        public PopcornManager PopcornManager;
        public PopcornPopper PopcornPopper;
        public StovePopcornLinker StovePopcornLinker;
        public PotCoverPosTracker PotCoverPosTracker;
        public FillEvaluationManager FillEvaluationManager;
        public GameStatsTracker GameStatsTracker;
        public StoveManager StoveManager;
        public BackgroundManager BackgroundManager;
        public PopcornShaker PopcornShaker;
        public Canvas Canvas;
        public GameObject GameUI;
        public Button BackButton;
        public Button RetryButton;

        /// <summary>
        /// The camera, the event system, the table and the game logic up to the BackgroundManager,
        /// with the default skin. With forGameManager (a GameManagerBase game) the camera is the
        /// GameCamera, and the GameCleaner and GameStatsTracker it needs are made too; the tutorial
        /// has a plain camera and neither.
        /// </summary>
        internal static GameCore Build(bool forGameManager)
        {
            var core = new GameCore();
            var defaultSkin = GameplayPrefabs.SkinInstantiator("Default");
            if (forGameManager)
            {
                core.GameCamera = GameplayPrefabs.GameCamera(defaultSkin);
            }
            else
            {
                GameplayPrefabs.MainCamera();
            }
            GameplayPrefabs.EventSystem();
            GameplayPrefabs.Table();

            core.Game = new GameObject("Game");
            core.SkinAssetsManager = GameplayPrefabs.Child<SkinAssetsManager>(core.Game, "SkinAssetsManager");
            core.SkinAssetsManager.DefaultInstantiator = defaultSkin;

            core.ActivePotManager = GameplayPrefabs.Child<ActivePotManager>(core.Game, "ActivePotManager");
            core.ScoreManager = GameplayPrefabs.Child<ScoreManager>(core.Game, "ScoreManager");
            core.SkinAssetsManager.ScoreManager = core.ScoreManager;
            if (forGameManager)
            {
                core.GameCleaner = GameplayPrefabs.Child<GameCleaner>(core.Game, "GameCleaner");
            }

            core.TouchDetector = GameplayPrefabs.Child<TouchDetector>(core.Game, "TouchDetector");
            core.TouchDetector.ActivePotManager = core.ActivePotManager;

            var popcornManager = GameplayPrefabs.Child<PopcornManager>(core.Game, "PopcornManager");
            popcornManager.SkinAssetsManager = core.SkinAssetsManager;
            popcornManager.TouchDetector = core.TouchDetector;
            popcornManager.ActivePotManager = core.ActivePotManager;
            popcornManager.KernelFlowAudioSource = popcornManager.gameObject.AddComponent<AudioSource>();
            popcornManager.KernelFlowAudioSource.clip = GameplayPrefabs.Clip("KernelFlow", 2f);
            popcornManager.KernelFlowAudioSource.loop = true;
            popcornManager.KernelFlowAudioSource.volume = 0.8f;
            popcornManager.PlopAudioSource = popcornManager.gameObject.AddComponent<AudioSource>();
            popcornManager.PlopAudioSource.clip = GameplayPrefabs.Clip("Plop", 0.3f);
            core.PopcornManager = popcornManager;

            core.PopcornPopper = GameplayPrefabs.Child<PopcornPopper>(core.Game, "PopcornPopper");
            core.StovePopcornLinker = GameplayPrefabs.Child<StovePopcornLinker>(core.Game, "StovePopcornLinker");
            core.StovePopcornLinker.PopcornManager = popcornManager;
            core.StovePopcornLinker.PopcornPopper = core.PopcornPopper;

            core.PotCoverPosTracker = GameplayPrefabs.Child<PotCoverPosTracker>(core.Game, "PotCoverPosTracker");
            core.PotCoverPosTracker.ActivePotManager = core.ActivePotManager;

            core.FillEvaluationManager = GameplayPrefabs.Child<FillEvaluationManager>(core.Game, "FillEvaluationManager");
            core.FillEvaluationManager.PotCoverPosTracker = core.PotCoverPosTracker;
            core.FillEvaluationManager.PopcornManager = popcornManager;

            if (forGameManager)
            {
                core.GameStatsTracker = GameplayPrefabs.Child<GameStatsTracker>(core.Game, "GameStatsTracker");
                core.GameStatsTracker.PopcornManager = popcornManager;
            }

            core.StoveManager = GameplayPrefabs.Child<StoveManager>(core.Game, "StoveManager");
            core.StoveManager.StovePrefab = GameplayPrefabs.Stove();

            core.BackgroundManager = GameplayPrefabs.Child<BackgroundManager>(core.Game, "BackgroundManager");
            core.BackgroundManager.SkinAssetsManager = core.SkinAssetsManager;
            return core;
        }

        /// <summary>
        /// The popcorn shaker and the intro audio, under Game after the mode's pot spawner.
        /// </summary>
        internal void AddShakerAndIntro()
        {
            PopcornShaker = GameplayPrefabs.Child<PopcornShaker>(Game, "PopcornShaker");
            PopcornShaker.PopcornManager = PopcornManager;
            PopcornShaker.ActivePotManager = ActivePotManager;
            PopcornShaker.gameObject.AddComponent<AudioSource>().clip = GameplayPrefabs.Clip("Shake", 0.5f);

            var introAudioPlayer = GameplayPrefabs.Child<GameIntroAudioPlayer>(Game, "GameIntroAudioPlayer");
            introAudioPlayer.AudioSource = introAudioPlayer.gameObject.AddComponent<AudioSource>();
            introAudioPlayer.SkinAssetsManager = SkinAssetsManager;
        }

        /// <summary>
        /// The game canvas with the GameUI object (the game-over panel hides it), the Back and Retry
        /// buttons and the score.
        /// </summary>
        internal void AddGameUI()
        {
            Canvas = GameplayPrefabs.Canvas("GameCanvas");
            GameUI = GameplayPrefabs.Ui("GameUI", Canvas.transform, Vector2.zero, Vector2.zero);
            BackButton = GameplayPrefabs.Button("Back", GameUI.transform, "Back", new Vector2(-420f, 860f), new Vector2(200f, 120f));
            RetryButton = GameplayPrefabs.Button("Retry", GameUI.transform, "Retry", new Vector2(420f, 860f), new Vector2(200f, 120f));
            GameplayPrefabs.ScoreCounter(GameUI.transform, ScoreManager);
        }

        /// <summary>
        /// The game UI under the score: the game message, the crosses of spilled objects, the
        /// multiplier, the coins and the stability clock.
        /// </summary>
        internal void AddCounters()
        {
            var gameUI = GameUI.transform;
            var gameMessage = GameplayPrefabs.GameMessage(gameUI);
            var crossPanel = CrossPanel(gameUI, FillEvaluationManager);
            var multiplierCounter = GameplayPrefabs.Ui("MultiplierCounter", gameUI, new Vector2(-380f, 720f), Vector2.zero);
            GameplayPrefabs.Picture("MultiplierIcon", multiplierCounter.transform, Vector2.zero, new Vector2(80f, 80f));
            var multiplierManager = GameplayPrefabs.Ui("MultiplierManager", gameUI, Vector2.zero, Vector2.zero).AddComponent<MultiplierManager>();
            multiplierManager.CrossPanel = crossPanel;
            multiplierManager.MultiplierCounter = multiplierCounter.AddComponent<CanvasGroup>();
            multiplierManager.GameMessage = gameMessage;
            multiplierManager.ScoreManager = ScoreManager;
            multiplierManager.SkinAssetsInstantiator = SkinAssetsManager.DefaultInstantiator;

            var coins = GameplayPrefabs.Ui("Coins", gameUI, new Vector2(380f, 720f), Vector2.zero);
            var coinCounter = coins.AddComponent<GameCoinCounter>();
            coinCounter.CanvasGroup = coins.AddComponent<CanvasGroup>();
            coinCounter.CoinImage = GameplayPrefabs.Picture("CoinImage", coins.transform, new Vector2(-60f, 0f), new Vector2(60f, 60f));
            coinCounter.CoinsText = GameplayPrefabs.Label("CoinsText", coins.transform, "0", new Vector2(40f, 0f), new Vector2(120f, 60f));
            coinCounter.ScoreManager = ScoreManager;

            LevelProgressMeter(gameUI, FillEvaluationManager, SkinAssetsManager);
        }

        /// <summary>
        /// The hand that shows where to press, hidden until GamePointingHand shows it.
        /// </summary>
        internal void AddPointingHand()
        {
            var pointingHand = new GameObject("GamePointingHand");
            var hand = new GameObject("PointingHand");
            hand.transform.SetParent(pointingHand.transform);
            hand.AddComponent<SpriteRenderer>().sprite = Sprite.Create("PointingHand");
            var handScript = hand.AddComponent<PointingHand>();
            hand.SetActive(false);
            var gamePointingHand = pointingHand.AddComponent<GamePointingHand>();
            gamePointingHand.PointingHand = handScript;
            gamePointingHand.PopcornManager = PopcornManager;
            gamePointingHand.ActivePotManager = ActivePotManager;
        }

        /// <summary>
        /// The GameManagerBase fields; the mode's own fields are wired by its scene.
        /// </summary>
        internal void WireGameManager(GameManagerBase gameManager, PotSpawnerBase potSpawner)
        {
            gameManager.BackBtn = BackButton;
            gameManager.PotSpawner = potSpawner;
            gameManager.FillEvaluationManager = FillEvaluationManager;
            gameManager.BackgroundManager = BackgroundManager;
            gameManager.StoveManager = StoveManager;
            gameManager.PopcornPopper = PopcornPopper;
            gameManager.PopcornManager = PopcornManager;
            gameManager.ActivePotManager = ActivePotManager;
            gameManager.GameCleaner = GameCleaner;
            gameManager.GameStatsTracker = GameStatsTracker;
        }

        /// <summary>
        /// The GameAudioController on the game manager's object, after its game-over manager, and
        /// the GameShakeManager, last under Game.
        /// </summary>
        internal void AddAudioAndShake(GameManagerBase gameManager)
        {
            var audioController = gameManager.gameObject.AddComponent<GameAudioController>();
            audioController.GameManager = gameManager;
            audioController.SkinAssetsManager = SkinAssetsManager;

            var shakeManager = GameplayPrefabs.Child<GameShakeManager>(Game, "GameShakeManager");
            shakeManager.PopcornShaker = PopcornShaker;
            shakeManager.FillEvaluationManager = FillEvaluationManager;
            shakeManager.TouchDetector = TouchDetector;
            shakeManager.ShakeMsgPrefab = GameplayPrefabs.ShakeMessage();
        }

        /// <summary>
        /// Three crosses for the spilled objects, over the multiplier counter.
        /// </summary>
        private static CrossPanel CrossPanel(Transform parent, FillEvaluationManager fillEvaluationManager)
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
        private static LevelProgressMeter LevelProgressMeter(Transform parent, FillEvaluationManager fillEvaluationManager,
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
