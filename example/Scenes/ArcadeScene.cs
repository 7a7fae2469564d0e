/*
 * Assembles the Arcade scene in code. Build starts from the shared GameCore parts, adds the arcade
 * pot spawner, then the game UI with its counters, hints, pointing hand and high-score label, then
 * an ArcadeGameManager and the arcade game-over panel with its offer rows. References are set by
 * hand field by field, and the manager is created before anything that points at it.
 * WireGameManager and AddAudioAndShake run only after the manager exists. Reporters sit on a
 * separate object and reference the share button and the manager.
 */
using Assets.Scripts.Analytics;
using Assets.Scripts.ArcadeUtils;
using Assets.Scripts.Game;
using Assets.Scripts.GameOverRowUtils;
using Assets.Scripts.GameOverUtils;
using Assets.Scripts.GoogleGameServices;
using UnityEngine;
using UnityEngine.UI;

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
            // ---- game logic ----
            var core = GameCore.Build(true);
            var gameCamera = core.GameCamera;
            // The spawner is a child of core.Game and gets the shared ScoreManager and both pot
            // sets, the initial and the unlockable ones.
            var potSpawner = GameplayPrefabs.Child<ArcadePotSpawner>(core.Game, "ArcadePotSpawner");
            potSpawner.ScoreManager = core.ScoreManager;
            potSpawner.InitialPots = GameplayPrefabs.InitialPots();
            potSpawner.UnlockablePots = GameplayPrefabs.UnlockablePots();
            core.AddShakerAndIntro();

            // ---- UI ----
            core.AddGameUI();
            core.AddCounters();
            var gameUI = core.GameUI;

            // The shake hints are part of the game UI, so the game-over panel hides them with it.
            GameplayPrefabs.GameMessageManager(gameUI.transform);
            core.AddPointingHand();

            // ---- the game manager and what hangs on it ----
            var managerObject = new GameObject("ArcadeGameManager");
            // The manager is added before the high-score text, the panel rows and the game-over
            // manager, because each of them is given a reference to it.
            var gameManager = managerObject.AddComponent<ArcadeGameManager>();

            // The label starts empty; HighScoreText gets both the manager and the Text it fills.
            var highScore = GameplayPrefabs.Label("HighScore", gameUI.transform, "", new Vector2(0f, 740f), new Vector2(400f, 80f));
            var highScoreText = highScore.gameObject.AddComponent<HighScoreText>();
            highScoreText.ArcadeGameManager = gameManager;
            highScoreText.Text = highScore;

            // GameOverPanel returns the panel component together with its built parts; the lines
            // below copy those parts into the component's fields one by one, so a part left out
            // here stays unset on the panel.
            var panel = GameplayPrefabs.GameOverPanel<ArcadeGameOverPanel>(core.Canvas.transform, core.ScoreManager);
            panel.Panel.Background = panel.Background;
            panel.Panel.Header = panel.Header;
            panel.Panel.Footer = panel.Footer;
            panel.Panel.GameUI = gameUI;
            panel.Panel.HighScoreAudioClip = panel.HighScoreAudioClip;
            panel.Panel.AudioSource = panel.AudioSource;
            panel.Panel.PlayButton = panel.PlayButton;
            panel.Panel.BackButton = panel.BackButton;
            panel.Panel.SkinAssetsManager = core.SkinAssetsManager;

            // Rows are stacked 140 units apart from y 260 down to -440, with the share row at -20
            // between the leaderboard and the store links.
            GameplayPrefabs.OfferRow<ArcadeRateOfferRow>(panel.Rows, "RateRow", "Enjoying the game?", "Rate", 260f).GameManager = gameManager;
            GameplayPrefabs.OfferRow<GhostLeaderboardRow>(panel.Rows, "LeaderboardRow", "Ghost leaderboard", "Scores", 120f).GameManager = gameManager;
            var shareButton = GameplayPrefabs.ArcadeShareRow(panel.Rows, gameManager, gameCamera, panel.Panel, gameUI, -20f);
            GameplayPrefabs.OfferRow<AndroidLinkOfferRow>(panel.Rows, "AndroidLinkRow", "Get it on Android", "Store", -160f);
            GameplayPrefabs.OfferRow<AppleLinkOfferRow>(panel.Rows, "AppleLinkRow", "Get it on iPhone", "Store", -300f);
            // Only the coins row gets extra parts: a reward text and its own AudioSource with the
            // CoinsWon clip.
            var coinsRow = GameplayPrefabs.OfferRow<EarnCoinsOfferRow>(panel.Rows, "EarnCoinsRow", "Watch a video for coins", "Watch", -440f);
            coinsRow.RewardText = GameplayPrefabs.Label("CoinsReward", coinsRow.transform, "", new Vector2(0f, 0f), new Vector2(800f, 100f));
            coinsRow.CoinsAudioSource = coinsRow.gameObject.AddComponent<AudioSource>();
            coinsRow.CoinsAudioSource.clip = GameplayPrefabs.Clip("CoinsWon", 1f);

            // The manager is wired to the core with the arcade spawner first, then given its retry
            // button, linker, score manager, panel and game UI.
            core.WireGameManager(gameManager, potSpawner);
            gameManager.RetryBtn = core.RetryButton;
            gameManager.StovePopcornLinker = core.StovePopcornLinker;
            gameManager.ScoreManager = core.ScoreManager;
            gameManager.GameOverPanel = panel.Panel;
            gameManager.GameUI = gameUI;

            // The game-over manager shares the manager's GameObject and gets the same panel,
            // camera and canvas the game uses.
            var gameOverManager = managerObject.AddComponent<ArcadeGameOverManager>();
            gameOverManager.ArcadeGameManager = gameManager;
            gameOverManager.ArcadeGameOverPanel = panel.Panel;
            gameOverManager.GameCamera = gameCamera;
            gameOverManager.GameCanvas = core.Canvas;

            core.AddAudioAndShake(gameManager);

            // ---- reporters ----
            var reporters = new GameObject("Reporters");
            // ShareAnalytics takes the Button component of the share row, not the row object
            // itself.
            GameplayPrefabs.Child<ShareAnalytics>(reporters, "ShareAnalytics").ShareButton = shareButton.GetComponent<Button>();
            GameplayPrefabs.Child<GoogleGSArcadeReporter>(reporters, "GoogleGSArcadeReporter").ArcadeGameManager = gameManager;
        }
    }
}
