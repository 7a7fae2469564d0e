using Assets.Scripts.Analytics;
using Assets.Scripts.ArcadeUtils;
using Assets.Scripts.CheckpointReviveUtils;
using Assets.Scripts.CheckpointUtils;
using Assets.Scripts.Common;
using Assets.Scripts.Game;
using Assets.Scripts.GameMessageUtils;
using Assets.Scripts.GameOverUtils;
using Assets.Scripts.GoogleGameServices;
using Assets.Scripts.SkinUtils;
using Assets.Scripts.Tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace Example.Scenes
{
    /// <summary>
    /// The Checkpoint scene (build index 4): the run resumes at the start of the checkpoint that holds
    /// the saved high score. It plays the arcade's pots, stove and table; crossing a checkpoint's
    /// score unlocks the next checkpoint skin with its dialog, a failed fill may offer a revive video,
    /// and the game-over panel shows the points gained this run.
    /// </summary>
    internal static class CheckpointScene
    {
        internal static void Build()
        {
            // ---- game logic ----
            var core = GameCore.Build(true);
            var gameCamera = core.GameCamera;
            var game = core.Game;
            var scoreManager = core.ScoreManager;
            var checkpointManager = GameplayPrefabs.Child<CheckpointManager>(game, "CheckpointManager");
            checkpointManager.ScoreManager = scoreManager;
            checkpointManager.SkinAssetsManager = core.SkinAssetsManager;

            // The pots come from CheckpointDirectory.CheckpointSequence (Init scene).
            var potSpawner = GameplayPrefabs.Child<CheckpointPotSpawner>(game, "CheckpointPotSpawner");
            potSpawner.CheckpointManager = checkpointManager;
            potSpawner.ScoreManager = scoreManager;
            core.AddShakerAndIntro();

            // ---- UI ----
            core.AddGameUI();
            var canvas = core.Canvas;
            var gameUI = core.GameUI;
            // GameDialogManager fades the game UI out while a dialog is open.
            var gameUIGroup = gameUI.AddComponent<CanvasGroup>();

            GameplayPrefabs.Label("NextCheckpointLabel", gameUI.transform, "Next checkpoint", new Vector2(0f, 760f), new Vector2(400f, 60f));
            var nextCheckpointText = GameplayPrefabs.Label("NextCheckpoint", gameUI.transform, "", new Vector2(0f, 700f), new Vector2(300f, 80f))
                .gameObject.AddComponent<NextCheckpointText>();
            nextCheckpointText.CheckpointManager = checkpointManager;
            core.AddCounters();

            var reviveManager = GameplayPrefabs.Child<ReviveManager>(game, "ReviveManager");
            reviveManager.CheckpointManager = checkpointManager;
            reviveManager.ScoreManager = scoreManager;

            // Shown while a revive won on the game-over panel is kept for use.
            var reviveIcon = GameplayPrefabs.Picture("AvailableReviveIcon", gameUI.transform, new Vector2(380f, 600f), new Vector2(80f, 80f))
                .gameObject.AddComponent<AvailableReviveIcon>();
            reviveIcon.ReviveManager = reviveManager;
            GameplayPrefabs.Label("ReviveIconText", reviveIcon.transform, "+1 revive", new Vector2(0f, -70f), new Vector2(200f, 50f));

            var gameMessageManager = GameplayPrefabs.GameMessageManager(gameUI.transform);

            // Dialogs (checkpoint reached, ghost mode unlocked) open one at a time over the game.
            var dialogManagerObject = GameplayPrefabs.Ui("GameDialogManager", canvas.transform, Vector2.zero, Vector2.zero);
            var gameDialogManager = dialogManagerObject.AddComponent<GameDialogManager>();
            gameDialogManager.GameUI = gameUIGroup;
            dialogManagerObject.SetActive(false);
            core.AddPointingHand();

            // ---- the game manager and what hangs on it ----
            var managerObject = new GameObject("CheckpointGameManager");
            var gameManager = managerObject.AddComponent<CheckpointGameManager>();
            checkpointManager.GameManager = gameManager;
            reviveManager.GameManager = gameManager;

            var presenter = GameplayPrefabs.Child<CheckpointPresenter>(game, "CheckpointPresenter");
            presenter.GameMessageManager = gameMessageManager;
            presenter.CheckpointManager = checkpointManager;
            presenter.PackCompletedDialogPrefab = PackCompletedDialog();
            presenter.CheckpointMessagePrefab = ReachCheckpointMessage();
            presenter.GameDialogManager = gameDialogManager;

            var ghostModeUnlockManager = GameplayPrefabs.Child<GhostModeUnlockManager>(game, "GhostModeUnlockManager");
            ghostModeUnlockManager.CheckpointManager = checkpointManager;
            ghostModeUnlockManager.GhostModeUnlockedDialogPrefab = GhostModeUnlockedDialog();
            ghostModeUnlockManager.GameDialogManager = gameDialogManager;

            var panel = GameplayPrefabs.GameOverPanel<CheckpointGameOverPanel>(canvas.transform, scoreManager);
            panel.Panel.Background = panel.Background;
            panel.Panel.Header = panel.Header;
            panel.Panel.Footer = panel.Footer;
            panel.Panel.GameUI = gameUI;
            panel.Panel.HighScoreAudioClip = panel.HighScoreAudioClip;
            panel.Panel.AudioSource = panel.AudioSource;
            panel.Panel.PlayButton = panel.PlayButton;
            panel.Panel.BackButton = panel.BackButton;
            panel.Panel.SkinAssetsManager = core.SkinAssetsManager;
            panel.Panel.ScoreText = GainText(panel.Panel);

            GameplayPrefabs.OfferRow<CheckpointRateOfferRow>(panel.Rows, "RateRow", "Enjoying the game?", "Rate", 260f).GameManager = gameManager;
            GameplayPrefabs.OfferRow<CheckpointLeaderboardRow>(panel.Rows, "LeaderboardRow", "Checkpoint leaderboard", "Scores", 120f).GameManager = gameManager;
            var reviveRow = ReviveOfferRow(panel.Rows, reviveManager, -20f);
            var shareButton = ShareRow(panel.Rows, gameManager, gameCamera, panel.Panel, gameUI, -160f);

            core.WireGameManager(gameManager, potSpawner);
            gameManager.RetryBtn = core.RetryButton;
            gameManager.StovePopcornLinker = core.StovePopcornLinker;
            gameManager.TouchDetector = core.TouchDetector;
            gameManager.ScoreManager = scoreManager;
            gameManager.CheckpointManager = checkpointManager;
            gameManager.ReviveManager = reviveManager;
            gameManager.ReviveActivatedMsgPrefab = ReviveActivatedMessage();
            gameManager.ReviveScreenPrefab = ReviveScreen();
            gameManager.GameMessageManager = gameMessageManager;
            gameManager.GameOverPanel = panel.Panel;
            gameManager.GameUI = gameUI;

            var gameOverManager = managerObject.AddComponent<CheckpointGameOverManager>();
            gameOverManager.GameManager = gameManager;
            gameOverManager.GameOverPanel = panel.Panel;
            gameOverManager.GameCamera = gameCamera;
            gameOverManager.GameCanvas = canvas;
            core.AddAudioAndShake(gameManager);

            // ---- reporters ----
            var reporters = new GameObject("Reporters");
            var checkpointReached = GameplayPrefabs.Child<CheckpointReachedAnalytics>(reporters, "CheckpointReachedAnalytics");
            checkpointReached.CheckpointManager = checkpointManager;
            checkpointReached.GameManager = gameManager;
            GameplayPrefabs.Child<PackStartedAnalytics>(reporters, "PackStartedAnalytics").CheckpointManager = checkpointManager;
            var reviveOfferAnalytics = GameplayPrefabs.Child<ReviveOfferRowAnalytics>(reporters, "ReviveOfferRowAnalytics");
            reviveOfferAnalytics.ReviveOfferRow = reviveRow;
            reviveOfferAnalytics.PlayButton = panel.PlayButton;
            reviveOfferAnalytics.CheckpointManager = checkpointManager;
            GameplayPrefabs.Child<ShareAnalytics>(reporters, "ShareAnalytics").ShareButton = shareButton.GetComponent<Button>();
            GameplayPrefabs.Child<GoogleGSCheckpointReporter>(reporters, "GoogleGSCheckpointReporter").GameManager = gameManager;
        }

        /// <summary>
        /// The panel's score line shows the points gained this run (CheckpointGameOverPanel sets it),
        /// so the score counter the shared panel puts on it stays switched off.
        /// </summary>
        private static Text GainText(ScoreGameOverPanel panel)
        {
            for (var i = 0; i < panel.transform.childCount; i++)
            {
                var scoreCounter = panel.transform.GetChild(i).GetComponent<ScoreCounter>();
                if (scoreCounter != null)
                {
                    scoreCounter.enabled = false;
                    return scoreCounter.Text;
                }
            }
            return GameplayPrefabs.Label("Gain", panel.transform, "", new Vector2(0f, 560f), new Vector2(600f, 160f));
        }

        // ---- prefabs ---------------------------------------------------------------------------------

        /// <summary>
        /// A UI object of a prefab (never wakes; its copies do).
        /// </summary>
        private static GameObject PrefabUi(string name, Transform parent, Vector2 position, Vector2 size)
        {
            return GameplayPrefabs.Ui(name, parent, position, size, true);
        }

        private static Text PrefabLabel(string name, Transform parent, string content, Vector2 position, Vector2 size)
        {
            return GameplayPrefabs.Label(name, parent, content, position, size, true);
        }

        private static Image PrefabPicture(string name, Transform parent, Vector2 position, Vector2 size)
        {
            return GameplayPrefabs.Picture(name, parent, position, size, true);
        }

        private static Button PrefabButton(string name, Transform parent, string label, Vector2 position, Vector2 size)
        {
            var go = PrefabUi(name, parent, position, size);
            go.AddComponent<Image>();
            var button = go.AddComponent<Button>();
            PrefabLabel("Text", go.transform, label, Vector2.zero, Vector2.zero);
            return button;
        }

        /// <summary>
        /// A festive backdrop in world units behind a prize dialog.
        /// </summary>
        private static SpriteRenderer Backdrop(string name, Transform parent)
        {
            var go = EngineHost.CreatePrefab(name, parent);
            var spriteRenderer = go.AddComponent<SpriteRenderer>();
            spriteRenderer.sprite = Sprite.Create(name, new Vector2(10f, 10f));
            return spriteRenderer;
        }

        /// <summary>
        /// The dialog of a reached checkpoint: its score, the unlocked skin's name and picture, a white
        /// flash, particles over a backdrop, and Play to go on.
        /// </summary>
        private static PackCompletedDialog PackCompletedDialog()
        {
            var root = PrefabUi("PackCompletedDialog", null, Vector2.zero, new Vector2(1080f, 1920f));
            var background = Backdrop("Background", root.transform);
            PrefabLabel("Title", root.transform, "Checkpoint", new Vector2(0f, 600f), new Vector2(800f, 120f));
            var dialog = root.AddComponent<PackCompletedDialog>();
            dialog.Background = background;
            dialog.CheckpointText = PrefabLabel("CheckpointText", root.transform, "", new Vector2(0f, 460f), new Vector2(600f, 160f));
            dialog.SkinImage = PrefabPicture("SkinImage", root.transform, new Vector2(0f, 100f), new Vector2(400f, 400f));
            dialog.SkinNameText = PrefabLabel("SkinNameText", root.transform, "", new Vector2(0f, -200f), new Vector2(800f, 100f));
            dialog.PlayBtn = PrefabButton("PackPlayBtn", root.transform, "Play", new Vector2(0f, -600f), new Vector2(400f, 160f));
            dialog.WhiteFlash = PrefabPicture("WhiteFlash", root.transform, Vector2.zero, new Vector2(1080f, 1920f));
            dialog.WhiteFlash.gameObject.SetActive(false);
            dialog.ParticleSystem = EngineHost.CreatePrefab("Particles", root.transform).AddComponent<ParticleSystem>();
            return dialog;
        }

        /// <summary>
        /// The "Score N to reach" message: a fading text with its sound.
        /// </summary>
        private static ReachCheckpointMessage ReachCheckpointMessage()
        {
            var root = PrefabUi("ReachCheckpointMessage", null, Vector2.zero, new Vector2(800f, 120f));
            root.AddComponent<CanvasGroup>();
            root.AddComponent<AudioSource>().clip = GameplayPrefabs.Clip("ReachCheckpoint", 1f);
            var message = root.AddComponent<ReachCheckpointMessage>();
            message.Text = PrefabLabel("ReachText", root.transform, "", Vector2.zero, new Vector2(800f, 120f));
            return message;
        }

        /// <summary>
        /// The message shown when a revive video was watched and the run goes on.
        /// </summary>
        private static ReviveActivatedMessage ReviveActivatedMessage()
        {
            var root = PrefabUi("ReviveActivatedMessage", null, Vector2.zero, new Vector2(800f, 160f));
            root.AddComponent<CanvasGroup>();
            root.AddComponent<AudioSource>().clip = GameplayPrefabs.Clip("ReviveActivated", 1f);
            PrefabLabel("ReviveText", root.transform, "Revived!", Vector2.zero, new Vector2(800f, 160f));
            return root.AddComponent<ReviveActivatedMessage>();
        }

        /// <summary>
        /// The timed revive offer over the game: a countdown ring, the next skin's picture with the
        /// points still needed, a button to watch the video and one to skip ahead.
        /// </summary>
        private static CheckpointReviveScreen ReviveScreen()
        {
            var root = PrefabUi("CheckpointReviveScreen", null, Vector2.zero, new Vector2(1080f, 1920f));
            root.AddComponent<Canvas>();
            PrefabPicture("Shade", root.transform, Vector2.zero, new Vector2(1080f, 1920f)).color = new Color(0f, 0f, 0f, 0.6f);
            var screen = root.AddComponent<CheckpointReviveScreen>();
            screen.TextField = PrefabLabel("ReviveInfo", root.transform, "Continue?", new Vector2(0f, 500f), new Vector2(800f, 120f));
            screen.SmallPopcornImage = PrefabPicture("SmallPopcornImage", root.transform, new Vector2(0f, 300f), new Vector2(200f, 200f));

            var timerObject = PrefabUi("ReviveTimer", root.transform, new Vector2(0f, 0f), new Vector2(300f, 300f));
            var timer = timerObject.AddComponent<ReviveTimer>();
            timer.TimerImage = PrefabPicture("TimerRing", timerObject.transform, Vector2.zero, new Vector2(300f, 300f));
            screen.Timer = timer;

            screen.ReviveButton = PrefabButton("ReviveButton", root.transform, "Watch video to continue", new Vector2(0f, -300f), new Vector2(700f, 160f));
            screen.SkipButton = PrefabButton("SkipButton", root.transform, "Skip", new Vector2(0f, -800f), new Vector2(1080f, 300f));
            return screen;
        }

        /// <summary>
        /// The ghost-mode dialog: its text, the close button (its first Button) and the prize backdrop
        /// it puts behind itself.
        /// </summary>
        private static GameObject GhostModeUnlockedDialog()
        {
            var root = PrefabUi("GhostModeUnlockedDialog", null, Vector2.zero, new Vector2(1080f, 1920f));
            PrefabLabel("GhostText", root.transform, "Ghost mode unlocked!", new Vector2(0f, 300f), new Vector2(900f, 160f));
            PrefabButton("GhostOkBtn", root.transform, "OK", new Vector2(0f, -500f), new Vector2(400f, 160f));

            var prize = EngineHost.CreatePrefab("PrizeBackground");
            var prizeBackground = prize.AddComponent<PrizeBackground>();
            prizeBackground.Background = Backdrop("Background", prize.transform);
            prizeBackground.ParticleSystem = EngineHost.CreatePrefab("Particles", prize.transform).AddComponent<ParticleSystem>();

            root.AddComponent<GhostModeUnlockedDialog>().PrizeBackgroundPrefab = prizeBackground;
            return root;
        }

        // ---- game-over rows --------------------------------------------------------------------------

        /// <summary>
        /// The row offering a revive for a later run for a video: the offer and the reward it turns
        /// into, and the sound it plays when won.
        /// </summary>
        private static ReviveOfferRow ReviveOfferRow(GameOverRowsPresenter rows, ReviveManager reviveManager, float y)
        {
            var row = GameplayPrefabs.OfferRow<ReviveOfferRow>(rows, "ReviveRow", "Watch a video to keep a revive", "Watch", y);
            row.gameObject.AddComponent<AudioSource>().clip = GameplayPrefabs.Clip("ReviveWon", 1f);
            // What the offer shows, its button included; the reward takes its place.
            row.OfferObj = GameplayPrefabs.Ui("Offer", row.transform, Vector2.zero, Vector2.zero);
            row.InfoText.transform.SetParent(row.OfferObj.transform, false);
            row.OfferButton.transform.SetParent(row.OfferObj.transform, false);
            row.RewardObj = GameplayPrefabs.Label("ReviveReward", row.transform, "Revive ready for your next run", new Vector2(-160f, 0f), new Vector2(560f, 100f)).gameObject;
            row.RewardObj.SetActive(false);
            row.ReviveManager = reviveManager;
            return row;
        }

        /// <summary>
        /// The checkpoint share button as a row of the panel (it hides itself when nothing was gained)
        /// and the ShareManager it shares through.
        /// </summary>
        private static CheckpointShareButton ShareRow(GameOverRowsPresenter rows, CheckpointGameManager gameManager,
            GameCamera gameCamera, ScoreGameOverPanel panel, GameObject gameUI, float y)
        {
            var button = GameplayPrefabs.Button("Share", rows.transform, "Share", new Vector2(0f, y), new Vector2(500f, 120f));
            button.gameObject.AddComponent<CanvasGroup>();
            var shareButton = button.gameObject.AddComponent<CheckpointShareButton>();
            shareButton.GameManager = gameManager;
            shareButton.GameCamera = gameCamera;
            shareButton.ShareManager = GameplayPrefabs.ShareManager(panel, gameUI, gameCamera);
            return shareButton;
        }
    }
}
