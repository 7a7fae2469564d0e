/*
 * Builds the menu scene in one pass. It creates the camera and event system, then five screen
 * panels under the ScreenManager, then fills each screen. The panels are all created before any
 * wiring, because the home and settings managers and the back-button lambdas hold references to
 * their sibling panels. The store-link panel and the desktop and quit managers are separate root
 * objects outside the ScreenManager. They are linked to the home screen only through the
 * Android-link and quit buttons built in its default group.
 */
using Assets.Scripts.CoinUtils;
using Assets.Scripts.DebugUtils;
using Assets.Scripts.General;
using Assets.Scripts.GoogleGameServices;
using Assets.Scripts.ScreenManagers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example.Scenes
{
    /// <summary>
    /// The Main scene (build index 1 where the banner is supported, 5 elsewhere): the menu. The
    /// ScreenManager root holds one canvas per screen (home, settings, about, stats, skins), of
    /// which only the home screen starts active; the desktop store panel lies over them.
    /// </summary>
    internal static class MainScene
    {
        internal static void Build()
        {
            var cameraObject = new GameObject("Main Camera");
            cameraObject.tag = "MainCamera";
            // At z -10 the camera sits in front of the UI and gameplay objects at z 0.
            cameraObject.transform.position = new Vector3(0f, 0f, -10f);
            cameraObject.AddComponent<Camera>();
            new GameObject("EventSystem").AddComponent<EventSystem>();

            // Every screen panel is parented to this object's transform. HomePanel is the only
            // panel the ScreenManager receives directly.
            var screenManager = new GameObject("ScreenManager").AddComponent<ScreenManager>();
            var home = UiKit.Panel("MainCanvas", screenManager.transform, true);
            var settings = UiKit.Panel("SettingsCanvas", screenManager.transform, false);
            var about = UiKit.Panel("AboutCanvas", screenManager.transform, false);
            var stats = UiKit.Panel("StatsCanvas", screenManager.transform, false);
            var skins = UiKit.Panel("SkinsCanvas", screenManager.transform, false);
            screenManager.HomePanel = home;
            // Screens that start inactive get an animator too, so each screen has one when it is
            // opened later.
            foreach (var screen in new[] { home, settings, about, stats, skins })
            {
                screen.AddComponent<ScreenIntroAnimator>();
            }

            // ---- home ----
            var main = home.AddComponent<MainScreenManager>();
            // These three canvases and the ScreenManager must already exist, which is why every
            // panel is created at the top of Build.
            main.ScreenManager = screenManager;
            main.SettingsCanvas = settings;
            main.StatsCanvas = stats;
            main.SkinsCanvas = skins;
            UiKit.Text("HighScoreLabel", home.transform, "Best", new Vector2(0f, 700f));
            // The text starts empty and main keeps the reference; the static label sits 100 units
            // above it.
            main.HighScoreText = UiKit.Text("HighScoreText", home.transform, "", new Vector2(0f, 600f));

            // The group has zero size and only positions its children. The image at -80 and the
            // text at +60 land at x 220 and x 360 on the screen.
            var coins = UiKit.Ui("Coins", home.transform, new Vector2(300f, 860f), Vector2.zero);
            UiKit.Image("CoinImage", coins.transform, new Vector2(-80f, 0f), new Vector2(60f, 60f));
            var coinCounter = coins.AddComponent<DataCoinCounter>();
            coinCounter.CoinsText = UiKit.Text("CoinsText", coins.transform, "", new Vector2(60f, 0f));
            coinCounter.AudioSource = coins.AddComponent<AudioSource>();
            coinCounter.AudioSource.clip = AudioClip.Create("CoinTick", 0.05f);

            // The five menu buttons are spaced 160 units apart, from y 300 down to y -340.
            UiKit.Button("PlayBtn", home.transform, "Play", new Vector2(0f, 300f), main.LaunchArcadeGame);
            UiKit.Button("CheckpointBtn", home.transform, "Checkpoints", new Vector2(0f, 140f), main.LaunchCheckpointGame);
            UiKit.Button("SkinsBtn", home.transform, "Skins", new Vector2(0f, -20f), main.OpenSkinsScreen);
            UiKit.Button("StatsBtn", home.transform, "Stats", new Vector2(0f, -180f), main.OpenStatsScreen);
            UiKit.Button("SettingsBtn", home.transform, "Settings", new Vector2(0f, -340f), main.OpenSettingsScreen);

            // The Android, iOS and default groups all sit at (0, -560), overlapping on the same
            // spot, and main keeps a reference to each of them.
            main.AndroidBtns = UiKit.Ui("AndroidBtns", home.transform, new Vector2(0f, -560f), Vector2.zero);
            var launcher = main.AndroidBtns.AddComponent<GoogleGSLauncher>();
            // No click handler is passed here; the launcher receives both buttons instead. The
            // pair sits at x -280 and x 280.
            launcher.LeaderboardsButton = UiKit.Button("LeaderboardsBtn", main.AndroidBtns.transform, "Leaderboards", new Vector2(-280f, 0f), null, false, 500f);
            launcher.AchievementsButton = UiKit.Button("AchievementsBtn", main.AndroidBtns.transform, "Achievements", new Vector2(280f, 0f), null, false, 500f);
            main.AndroidBtns.AddComponent<GoogleGSLogoutBtnManager>().LogoutButton
                = UiKit.Button("GoogleGSLogoutBtn", main.AndroidBtns.transform, "Sign out", new Vector2(0f, -160f));

            // The code has no Game Center buttons: the iOS group is empty.
            main.IOSBtns = UiKit.Ui("IOSBtns", home.transform, new Vector2(0f, -560f), Vector2.zero);

            main.DefaultBtns = UiKit.Ui("DefaultBtns", home.transform, new Vector2(0f, -560f), Vector2.zero);
            // Neither button gets a handler here. They are handed to DesktopAdManager and
            // QuitButtonManager at the end of Build.
            var androidLinkButton = UiKit.Button("AndroidLinkBtn", main.DefaultBtns.transform, "Get it on Android", new Vector2(0f, 0f));
            var quitButton = UiKit.Button("QuitBtn", main.DefaultBtns.transform, "Quit", new Vector2(0f, -160f));

            // The debug row sits at y -880, below the overlapping button groups, with its three
            // buttons 360 apart.
            var debugBtns = UiKit.Ui("DebugBtns", home.transform, new Vector2(0f, -880f), Vector2.zero);
            var addCoins = UiKit.Button("DebugAddCoinsBtn", debugBtns.transform, "+100", new Vector2(-360f, 0f), null, false, 300f);
            // The component is given the button it lives on, the same pattern used for SplatterBtn
            // below.
            addCoins.gameObject.AddComponent<DebugAddCoinsBtn>().Button = addCoins;
            var splatter = UiKit.Button("SplatterBtn", debugBtns.transform, "Splatter", new Vector2(0f, 0f), null, false, 300f);
            var splatterBtn = splatter.gameObject.AddComponent<SplatterBtn>();
            splatterBtn.Button = splatter;
            // The splatter is created under the home panel, so it is shown and hidden together
            // with the home screen.
            splatterBtn.CoinSplatter = CoinSplatter(home.transform);
            var testBtn = UiKit.Button("TestBtn", debugBtns.transform, "Test", new Vector2(360f, 0f), null, false, 300f);
            // Unlike the other two debug buttons, the test button gets its listener wired here
            // from the new component's method.
            testBtn.onClick.AddListener(testBtn.gameObject.AddComponent<TestBtn>().LaunchTestWindow);

            // ---- settings and about ----
            var settingsManager = settings.AddComponent<SettingsScreenManager>();
            settingsManager.ScreenManager = screenManager;
            settingsManager.MainScreen = home;
            settingsManager.AboutScreen = about;
            UiKit.Text("Title", settings.transform, "Settings", new Vector2(0f, 700f));
            // The sound and music buttons start with empty labels and are passed to the settings
            // manager.
            settingsManager.SoundButton = UiKit.Button("SoundBtn", settings.transform, "", new Vector2(0f, 400f));
            settingsManager.MusicButton = UiKit.Button("MusicBtn", settings.transform, "", new Vector2(0f, 240f));
            settingsManager.RateButton = UiKit.Button("RateBtn", settings.transform, "Rate", new Vector2(0f, 80f));
            settingsManager.ViewTutorialButton = UiKit.Button("TutorialBtn", settings.transform, "Tutorial", new Vector2(0f, -80f));
            settingsManager.AboutButton = UiKit.Button("AboutBtn", settings.transform, "About", new Vector2(0f, -240f));
            settingsManager.BackButton = UiKit.Button("BackBtn", settings.transform, "Back", new Vector2(0f, -700f));

            UiKit.Text("Title", about.transform, "About", new Vector2(0f, 700f));
            UiKit.Text("AboutText", about.transform, "Pour the kernels, pop them, fill the pot.", new Vector2(0f, 300f));
            // Back on the about screen returns to settings, not home, because about is opened from
            // settings.
            UiKit.Button("BackBtn", about.transform, "Back", new Vector2(0f, -700f), () => screenManager.OpenPanel(settings));

            // ---- stats and skins: plain screens that only the back button leaves ----
            UiKit.Text("Title", stats.transform, "Stats", new Vector2(0f, 700f));
            UiKit.Button("BackBtn", stats.transform, "Back", new Vector2(0f, -700f), () => screenManager.OpenPanel(home));
            UiKit.Text("Title", skins.transform, "Skins", new Vector2(0f, 700f));
            UiKit.Button("BackBtn", skins.transform, "Back", new Vector2(0f, -700f), () => screenManager.OpenPanel(home));

            // ---- desktop: store link and quit ----
            var storePanel = UiKit.Panel("DesktopStoreLinkPanel", null, false);
            // The panel was created with a null parent, so it is a root object outside the
            // ScreenManager and starts inactive.
            UiKit.Text("StoreText", storePanel.transform, "Also on phones", new Vector2(0f, 200f));
            var storeLink = storePanel.AddComponent<DesktopStoreLinkPanel>();
            storeLink.AndroidLinkButton = UiKit.Button("StoreLinkBtn", storePanel.transform, "Get it on Android", new Vector2(0f, 0f));
            storeLink.CloseButton = UiKit.Button("CloseBtn", storePanel.transform, "Close", new Vector2(0f, -200f));

            // The manager gets both the store panel and the home screen's Android-link button from
            // the default group.
            var desktopAdManager = new GameObject("DesktopAdManager").AddComponent<DesktopAdManager>();
            desktopAdManager.DesktopStoreLinkPanel = storeLink;
            desktopAdManager.AndroidLinkButton = androidLinkButton;
            new GameObject("QuitButtonManager").AddComponent<QuitButtonManager>().QuitButton = quitButton;
        }

        /// <summary>
        /// The coin splatter over the home screen, with its flashy coin prefab.
        /// </summary>
        private static CoinSplatter CoinSplatter(Transform parent)
        {
            // The prefab image has a null parent, so it is not placed under any screen.
            var coinPrefab = UiKit.Image("FlashyCoin", null, Vector2.zero, new Vector2(100f, 100f), true);
            var flashyCoin = coinPrefab.gameObject.AddComponent<FlashyCoin>();
            flashyCoin.Coin = coinPrefab;
            flashyCoin.Flash = UiKit.Image("Flash", coinPrefab.transform, Vector2.zero, new Vector2(100f, 100f), true);
            // UI objects carry a RectTransform, so this cast holds; on a plain Transform it would
            // throw InvalidCastException.
            flashyCoin.RectTransform = (RectTransform)coinPrefab.transform;

            // The root is centred on its parent and spans UiKit.ScreenSize, so the coins can be
            // scattered across the whole screen area.
            var root = UiKit.Ui("CoinSplatter", parent, Vector2.zero, UiKit.ScreenSize);
            var coinSplatter = root.AddComponent<CoinSplatter>();
            coinSplatter.FlashyCoinPrefab = flashyCoin;
            coinSplatter.RectTransform = (RectTransform)root.transform;
            return coinSplatter;
        }
    }
}
