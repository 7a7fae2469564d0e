using System.Collections.Generic;
using Assets.Scripts.AmbiencePlayerUtils;
using Assets.Scripts.Ads;
using Assets.Scripts.ArcadeUtils;
using Assets.Scripts.Common;
using Assets.Scripts.Game;
using Assets.Scripts.GameMessageUtils;
using Assets.Scripts.GameOverRowUtils;
using Assets.Scripts.GameOverUtils;
using Assets.Scripts.SkinUtils;
using Assets.Scripts.Tutorial;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using GameOverRowsPresenter = Assets.Scripts.GameOverUtils.GameOverRowsPresenter;

namespace Example.Scenes
{
    /// <summary>
    /// The prefabs, assets and scene parts the game scenes share, made as the editor would have saved
    /// them: pots, popcorn, stove, table, skin assets and their instantiators, the game camera, the
    /// game-over panel with its rows, and the game messages. Every method makes new objects (prefab
    /// assets never wake; scene parts are live objects of the scene being built), so a scene builder
    /// calls each once per build.
    ///
    /// World layout: a pot stands with its bottom on y 0 (GameHelper.SetupPotSizeAndPosition), on a
    /// stove from y -1 to 0, on a table whose top is at y -1. The camera is centred at y 4, 10 units
    /// wide (GlobalConstants.ScreenAreaInUnits); each next pot is 10 units further right. UI
    /// positions are pixels from the screen centre (1080 x 1920).
    /// </summary>
    internal static class GameplayPrefabs
    {
        /// <summary>
        /// A kernel's collider: popping doubles it to 0.5 wide (GlobalConstants.PopcornSize) and 0.6
        /// tall. Kernels a little taller than wide push each other sideways when poured onto the same
        /// spot, so they spread into a pile.
        /// </summary>
        internal const float KernelWidth = 0.25f;

        internal const float KernelHeight = 0.3f;

        /// <summary>
        /// Seconds a pot's detectors need popcorn without a break: longer than corn takes to fall
        /// from the spawn point through the detector band.
        /// </summary>
        internal const float DetectorVerificationDuration = 1f;

        internal const float CameraY = 4f;

        internal const float TableTop = -1f;

        // ---- sounds and sprites ------------------------------------------------------------------

        internal static AudioClip Clip(string name, float length = 1f)
        {
            return AudioClip.Create(name, length);
        }

        internal static List<AudioClip> Clips(string name, int count, float length = 1f)
        {
            var clips = new List<AudioClip>(count);
            for (var i = 1; i <= count; i++)
            {
                clips.Add(Clip(name + i, length));
            }
            return clips;
        }

        internal static AudioClipPack AudioClipPack(string name, int count)
        {
            var pack = ScriptableObject.CreateInstance<AudioClipPack>();
            pack.name = name;
            pack.AudioClips = Clips(name, count, 0.3f);
            return pack;
        }

        internal static SpritePack SpritePack(string name)
        {
            var pack = ScriptableObject.CreateInstance<SpritePack>();
            pack.name = name;
            pack.MassiveSpritePack = new PoppedPopcornSpritePack
            {
                sprites = new List<Sprite> { Sprite.Create(name + "Massive", new Vector2(0.9f, 0.9f)) },
                colors = new List<Color>()
            };
            pack.SpritePackEntries = new List<PoppedPopcornSpritePack>
            {
                new PoppedPopcornSpritePack
                {
                    sprites = new List<Sprite>
                    {
                        Sprite.Create(name + "Popped1", new Vector2(0.5f, 0.5f)),
                        Sprite.Create(name + "Popped2", new Vector2(0.5f, 0.5f))
                    },
                    colors = new List<Color> { Color.white, new Color(1f, 0.95f, 0.8f) }
                },
                new PoppedPopcornSpritePack
                {
                    sprites = new List<Sprite> { Sprite.Create(name + "Popped3", new Vector2(0.5f, 0.5f)) },
                    colors = new List<Color>()
                }
            };
            return pack;
        }

        /// <summary>
        /// The pot covers load their hit sounds from Resources.
        /// </summary>
        internal static void RegisterCoverHitClips()
        {
            for (var i = 1; i <= 3; i++)
            {
                EngineHost.RegisterResource("CoverHit" + i, Clip("CoverHit" + i, 0.4f));
                EngineHost.RegisterResource("LightCoverHit" + i, Clip("LightCoverHit" + i, 0.3f));
            }
        }

        // ---- popcorn -----------------------------------------------------------------------------

        /// <summary>
        /// A kernel: tagged Kernel, a Rigidbody2D and a KernelWidth x KernelHeight box; the kernel and popped looks
        /// are children; hit and pop sounds on the root.
        /// </summary>
        internal static Popcorn Popcorn(string skinName)
        {
            var root = EngineHost.CreatePrefab(skinName + "Popcorn");
            root.tag = "Kernel";
            root.AddComponent<Rigidbody2D>();
            var box = root.AddComponent<BoxCollider2D>();
            box.size = new Vector2(KernelWidth, KernelHeight);
            var popcorn = root.AddComponent<Popcorn>();

            var kernel = EngineHost.CreatePrefab("Kernel", root.transform);
            var kernelRenderer = kernel.AddComponent<SpriteRenderer>();
            kernelRenderer.sprite = Sprite.Create(skinName + "Kernel", new Vector2(KernelWidth, KernelHeight));
            var kernelVisual = kernel.AddComponent<KernelVisual>();
            kernelVisual.Popcorn = popcorn;
            kernelVisual.SpriteRenderer = kernelRenderer;
            kernelVisual.GiantKernel = Sprite.Create(skinName + "GiantKernel", new Vector2(KernelWidth, KernelHeight));

            var popped = EngineHost.CreatePrefab("Popped", root.transform);
            var poppedRenderer = popped.AddComponent<SpriteRenderer>();
            var poppedVisual = popped.AddComponent<PoppedPopcornVisual>();
            poppedVisual.Popcorn = popcorn;
            poppedVisual.SpriteRenderer = poppedRenderer;
            poppedVisual.SpritePack = SpritePack(skinName);

            popcorn.KernelVisualObject = kernel;
            popcorn.PoppedVisualObject = popped;

            var hitAudio = root.AddComponent<KernelHitAudio>();
            hitAudio.MetalHitAudioPack = AudioClipPack("MetalHit", 3);
            hitAudio.SelfHitAudioPack = AudioClipPack("KernelHit", 2);
            hitAudio.MetalHitAudioSource = root.AddComponent<AudioSource>();
            hitAudio.SelfHitAudioSource = root.AddComponent<AudioSource>();

            var popAudio = root.AddComponent<PopcornPopAudio>();
            popAudio.Popcorn = popcorn;
            popAudio.PopAudioPack = AudioClipPack("Pop", 4);
            popAudio.AudioSource = root.AddComponent<AudioSource>();
            return popcorn;
        }

        // ---- pots --------------------------------------------------------------------------------

        /// <summary>
        /// A detector whose area is the given height (local units of the pot); the generator sets
        /// its width.
        /// </summary>
        internal static PopcornDetector PopcornDetector(float height)
        {
            var root = EngineHost.CreatePrefab("PopcornDetector");
            var area = root.AddComponent<BoxCollider2D>();
            area.isTrigger = true;
            area.size = new Vector2(1f, height);
            var spriteRenderer = root.AddComponent<SpriteRenderer>();
            spriteRenderer.sprite = Sprite.Create("DetectorArea");
            var visualizer = root.AddComponent<PopcornDetectorVisualizer>();
            visualizer.SpriteRenderer = spriteRenderer;
            var detector = root.AddComponent<PopcornDetector>();
            detector.Visualizer = visualizer;
            detector.VerificationDuration = DetectorVerificationDuration;
            return detector;
        }

        /// <summary>
        /// A pot in local units with its bottom centre at the origin: a trigger Bounds box on the root,
        /// a solid floor and two solid walls (tagged PotBody), and a Top on the rim holding the covers
        /// (tagged PotCover, resting on the walls), the spawn region (tagged SpawnRegion), the spawn
        /// point just under the rim, and a row of detectors from fillLevel of the height up to just
        /// under the rim (for a ResizablePot the row stays at the same depth under the rim).
        /// </summary>
        internal static Pot Pot(string id, float width, float height, float fillLevel, int covers, int detectors,
            bool resizable = false, float spawnLow = 0.06f, float minScaleMultiplier = 0.7f, bool isGiantPopcornAllowed = true, float wall = 0.1f)
        {
            const float coverThickness = 0.05f;
            var inner = width - 2 * wall;

            var root = EngineHost.CreatePrefab(id);
            var bounds = root.AddComponent<BoxCollider2D>();
            bounds.isTrigger = true;
            bounds.size = new Vector2(width, height);
            bounds.offset = new Vector2(0f, height / 2);

            var floor = EngineHost.CreatePrefab("Floor", root.transform);
            floor.tag = "PotBody";
            floor.transform.localPosition = new Vector3(0f, wall / 2, 0f);
            floor.AddComponent<BoxCollider2D>().size = new Vector2(width, wall);

            var body = EngineHost.CreatePrefab("Body", root.transform);
            body.AddComponent<SpriteRenderer>().sprite = Sprite.Create(id + "Body");
            foreach (var side in new[] { -1f, 1f })
            {
                var wallObject = EngineHost.CreatePrefab(side < 0 ? "LeftWall" : "RightWall", body.transform);
                wallObject.tag = "PotBody";
                wallObject.transform.localPosition = new Vector3(side * (width - wall) / 2, height / 2, 0f);
                wallObject.AddComponent<BoxCollider2D>().size = new Vector2(wall, height);
            }

            var top = EngineHost.CreatePrefab("Top", root.transform);
            top.transform.localPosition = new Vector3(0f, height, 0f);
            var coverWidth = width / covers;
            for (var i = 0; i < covers; i++)
            {
                var cover = EngineHost.CreatePrefab("Cover" + (i + 1), top.transform);
                cover.tag = "PotCover";
                cover.transform.localPosition = new Vector3(-width / 2 + coverWidth * (i + 0.5f), coverThickness / 2, 0f);
                cover.AddComponent<PolygonCollider2D>().points = new[]
                {
                    new Vector2(-coverWidth / 2, -coverThickness / 2), new Vector2(coverWidth / 2, -coverThickness / 2),
                    new Vector2(coverWidth / 2, coverThickness / 2), new Vector2(-coverWidth / 2, coverThickness / 2)
                };
                cover.AddComponent<Rigidbody2D>().mass = 3f;
                cover.AddComponent<AudioSource>();
                cover.AddComponent<SpriteRenderer>().sprite = Sprite.Create(id + "Cover");
                cover.AddComponent<PotCover>();
            }

            // The spawn region reaches from just under the rim down to spawnLow of the height, so a
            // press at y 2 (above the middle of the stove) falls inside it in every pot kind and size.
            var spawnDepth = height * (1f - spawnLow) - 0.04f;
            var spawnRegion = EngineHost.CreatePrefab("SpawnRegion", top.transform);
            spawnRegion.tag = "SpawnRegion";
            spawnRegion.transform.localPosition = new Vector3(0f, -0.04f - spawnDepth / 2, 0f);
            var spawnArea = spawnRegion.AddComponent<BoxCollider2D>();
            spawnArea.isTrigger = true;
            spawnArea.size = new Vector2(inner - 0.04f, spawnDepth);

            var spawnPoint = EngineHost.CreatePrefab("SpawnPoint", top.transform);
            spawnPoint.transform.localPosition = new Vector3(0f, -height * 0.1f, 0f);

            var generatorObject = EngineHost.CreatePrefab("Detectors", top.transform);
            // The detectors are a band from fillLevel of the height up to just under the rim: the pot
            // is full once popcorn stays in every part of the band, and popcorn pushed out over the
            // rim leaves the band through its top, so it counts as spilled when it lands on the table.
            // Corn falling from the spawn point through the band leaves it sooner than
            // DetectorVerificationDuration, so only corn that stays counts.
            const float bandTop = 0.92f;
            var bandHeight = bandTop - fillLevel;
            generatorObject.transform.localPosition = new Vector3(0f, -height * (1f - (fillLevel + bandTop) / 2), 0f);
            var generator = generatorObject.AddComponent<PopcornDetectorGenerator>();
            generator.DetectorPrefab = PopcornDetector(height * bandHeight);
            generator.Count = detectors;
            generator.Width = inner * 0.9f;

            Pot pot;
            if (resizable)
            {
                var resizablePot = root.AddComponent<ResizablePot>();
                resizablePot.Body = body.transform;
                resizablePot.Top = top.transform;
                pot = resizablePot;
            }
            else
            {
                pot = root.AddComponent<Pot>();
            }
            pot.ID = id;
            pot.SpawnPoint = spawnPoint.transform;
            pot.MinScaleMultiplier = minScaleMultiplier;
            pot.IsGiantPopcornAllowed = isGiantPopcornAllowed;
            pot.PopcornDetectorGenerators = new List<PopcornDetectorGenerator> { generator };

            RegisterCoverHitClips();
            return pot;
        }

        /// <summary>
        /// The pots the arcade starts with: a pot with two covers and a wide pan with one.
        /// </summary>
        internal static List<Pot> InitialPots()
        {
            return new List<Pot>
            {
                Pot("Pot", 1f, 1f, 0.45f, 2, 3),
                Pot("Pan", 1f, 0.75f, 0.55f, 1, 3)
            };
        }

        /// <summary>
        /// The pots the arcade adds as the score grows (at 10, 16 and 22 with the spawner's defaults).
        /// </summary>
        internal static List<Pot> UnlockablePots()
        {
            return new List<Pot>
            {
                Pot("TallPot", 0.5f, 1f, 0.7f, 1, 2, true, 0.02f, 0.9f, true, 0.1f),
                Pot("Cauldron", 1f, 0.9f, 0.5f, 3, 4),
                Pot("Saucepan", 1f, 0.8f, 0.5f, 2, 2, false, 0.06f, 0.7f, false)
            };
        }

        // ---- stove and table ---------------------------------------------------------------------

        /// <summary>
        /// A stove from y -1 to 0 under the pot, its box a trigger (the tutorial's touch area), with the
        /// gas fire on top.
        /// </summary>
        internal static Stove Stove()
        {
            var root = EngineHost.CreatePrefab("Stove");
            root.transform.position = new Vector3(0f, -0.5f, 0f);
            root.AddComponent<SpriteRenderer>().sprite = Sprite.Create("Stove", new Vector2(5f, 1f));
            var area = root.AddComponent<BoxCollider2D>();
            area.isTrigger = true;
            area.size = new Vector2(5f, 1f);

            var fireObject = EngineHost.CreatePrefab("GasFire", root.transform);
            fireObject.transform.localPosition = new Vector3(0f, 0.4f, 0f);
            var fire = fireObject.AddComponent<GasFire>();
            fire.SpriteRenderer = fireObject.AddComponent<SpriteRenderer>();
            fire.SpriteRenderer.sprite = Sprite.Create("GasFire", new Vector2(3f, 0.3f));
            fire.AudioSource = fireObject.AddComponent<AudioSource>();
            fire.AudioSource.clip = Clip("GasFire", 3f);
            fire.AudioSource.loop = true;
            fire.AudioSource.volume = 0.7f;

            var stove = root.AddComponent<Stove>();
            stove.GasFire = fire;
            return stove;
        }

        /// <summary>
        /// The table the stoves stand on, a scene object long enough for every pot of a game: a solid
        /// top tagged Table and, apart from it, a trigger SpillDetector just over its surface.
        /// </summary>
        internal static GameObject Table()
        {
            const float length = 20000f;
            var table = new GameObject("Table");
            table.AddComponent<SpriteRenderer>().sprite = Sprite.Create("Table");

            var top = new GameObject("TableTop");
            top.tag = "Table";
            top.transform.SetParent(table.transform);
            top.transform.position = new Vector3(length / 2 - 50f, TableTop - 0.5f, 0f);
            top.AddComponent<BoxCollider2D>().size = new Vector2(length, 1f);

            var spill = new GameObject("SpillDetector");
            spill.transform.SetParent(table.transform);
            spill.transform.position = new Vector3(length / 2 - 50f, TableTop + 0.15f, 0f);
            var area = spill.AddComponent<BoxCollider2D>();
            area.isTrigger = true;
            area.size = new Vector2(length, 0.3f);
            spill.AddComponent<SpillDetector>();
            return table;
        }

        // ---- skins -------------------------------------------------------------------------------

        internal static AmbiencePlayerBase AmbiencePlayer(string skinName)
        {
            var root = EngineHost.CreatePrefab(skinName + "AmbiencePlayer");
            var source = root.AddComponent<AudioSource>();
            source.loop = true;
            var player = root.AddComponent<AmbiencePlayerBase>();
            player.AmbienceAudioClip = Clip(skinName + "Ambience", 60f);
            player.GameOverAudioClip = Clip(skinName + "GameOverAmbience", 5f);
            return player;
        }

        /// <summary>
        /// A skin's SkinAssets prefab: its popcorn, background tile, clips and ambience player. The
        /// skins named "Cat" and "Camouflage" use their own SkinAssets kinds.
        /// </summary>
        internal static SkinAssets SkinAssets(string skinName)
        {
            var root = EngineHost.CreatePrefab(skinName + "SkinAssets");
            SkinAssets assets;
            if (skinName == "Cat")
            {
                var cat = root.AddComponent<CatSkinAssets>();
                cat.RealCatPopcorn = Popcorn("RealCat");
                assets = cat;
            }
            else if (skinName == "Camouflage")
            {
                var camouflage = root.AddComponent<CamouflageSkinAssets>();
                camouflage.PopcornPrefabs = new List<Popcorn> { Popcorn("Camouflage1"), Popcorn("Camouflage2") };
                assets = camouflage;
            }
            else
            {
                assets = root.AddComponent<SkinAssets>();
            }

            assets.PopcornPrefab = Popcorn(skinName);
            assets.BackgroundPrefab = Background(skinName);
            assets.PerfectAudioClips = Clips(skinName + "Perfect", 2);
            assets.PointAudioClips = Clips(skinName + "Point", 2);
            assets.MistakeAudioClips = Clips(skinName + "Mistake", 1);
            assets.GameOverAudioClips = Clips(skinName + "GameOver", 2, 2f);
            assets.IntroAudioClips = Clips(skinName + "Intro", 1, 2f);
            assets.LastPointAudioClips = new List<AudioClip>();
            assets.ClockAudioClip = Clip(skinName + "Clock", 5f);
            assets.AmbiencePlayerPrefab = AmbiencePlayer(skinName);
            return assets;
        }

        /// <summary>
        /// A background tile 10 units wide; its box only gives the tile size, so it is disabled.
        /// </summary>
        private static BoxCollider2D Background(string skinName)
        {
            var root = EngineHost.CreatePrefab(skinName + "Background");
            root.transform.position = new Vector3(0f, CameraY, 1f);
            root.AddComponent<SpriteRenderer>().sprite = Sprite.Create(skinName + "Background", new Vector2(10f, 160f / 9f));
            var box = root.AddComponent<BoxCollider2D>();
            box.size = new Vector2(10f, 160f / 9f);
            box.enabled = false;
            return box;
        }

        /// <summary>
        /// The SkinAssetsInstantiator prefab of a skin (what Skin.AssetsInstantiator and
        /// SkinAssetsManager.DefaultInstantiator point at), with its AmbiencePlayerInstantiator child.
        /// </summary>
        internal static SkinAssetsInstantiator SkinInstantiator(string skinName)
        {
            var root = EngineHost.CreatePrefab(skinName + "SkinAssetsInstantiator");
            var instantiator = root.AddComponent<SkinAssetsInstantiator>();
            instantiator.SkinAssets = SkinAssets(skinName);

            var ambience = EngineHost.CreatePrefab("AmbiencePlayerInstantiator", root.transform);
            var ambienceInstantiator = ambience.AddComponent<AmbiencePlayerInstantiator>();
            ambienceInstantiator.SkinAssetsInstantiator = instantiator;
            instantiator.AmbiencePlayerInstantiator = ambienceInstantiator;
            return instantiator;
        }

        // ---- scene parts -------------------------------------------------------------------------

        /// <summary>
        /// The main camera of a game scene (orthographic, 10 units wide) with GameCamera and its
        /// game-over image effects, off until game over.
        /// </summary>
        internal static GameCamera GameCamera(SkinAssetsInstantiator skinAssetsInstantiator)
        {
            var cameraObject = MainCamera();
            var gameCamera = cameraObject.AddComponent<GameCamera>();
            gameCamera.SkinAssetsInstantiator = skinAssetsInstantiator;
            gameCamera.Grayscale = cameraObject.AddComponent<Grayscale>();
            gameCamera.Grayscale.enabled = false;
            gameCamera.Fisheye = cameraObject.AddComponent<Fisheye>();
            gameCamera.Fisheye.enabled = false;
            return gameCamera;
        }

        /// <summary>
        /// The main camera of a game scene: orthographic, 10 units wide, centred at y CameraY.
        /// </summary>
        internal static GameObject MainCamera()
        {
            var cameraObject = new GameObject("Main Camera");
            cameraObject.tag = "MainCamera";
            cameraObject.transform.position = new Vector3(0f, CameraY, -10f);
            var camera = cameraObject.AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = 80f / 9f;
            return cameraObject;
        }

        /// <summary>
        /// A scene object with a component of kind T under the parent.
        /// </summary>
        internal static T Child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// The score at the top of the game UI.
        /// </summary>
        internal static ScoreCounter ScoreCounter(Transform parent, ScoreManager scoreManager)
        {
            var scoreText = Label("Score", parent, "0", new Vector2(0f, 860f), new Vector2(300f, 140f));
            var scoreCounter = scoreText.gameObject.AddComponent<ScoreCounter>();
            scoreCounter.ScoreManager = scoreManager;
            scoreCounter.Text = scoreText;
            return scoreCounter;
        }

        /// <summary>
        /// The shake hint GameShakeManager shows through GameMessageManager.
        /// </summary>
        internal static ShakeMessage ShakeMessage()
        {
            var root = EngineHost.CreatePrefab("ShakeMessage");
            var rect = root.AddComponent<RectTransform>();
            rect.sizeDelta = new Vector2(600f, 120f);
            var text = root.AddComponent<Text>();
            text.text = "Tap to shake!";
            var animation = root.AddComponent<DOTweenAnimation>();
            animation.duration = 0.6f;
            var message = root.AddComponent<ShakeMessage>();
            message.StartAnimation = animation;
            return message;
        }

        /// <summary>
        /// The queue the game messages are shown in, placed high on the screen.
        /// </summary>
        internal static GameMessageManager GameMessageManager(Transform canvas)
        {
            var root = Ui("GameMessageManager", canvas, new Vector2(0f, 540f), new Vector2(0f, 0f));
            return root.AddComponent<GameMessageManager>();
        }

        /// <summary>
        /// The one-line animated message (e.g. "Perfect x2") of the game UI.
        /// </summary>
        internal static GameMessage GameMessage(Transform parent)
        {
            var root = Ui("GameMessage", parent, new Vector2(0f, 540f), new Vector2(0f, 0f));
            root.AddComponent<AudioSource>();
            var message = root.AddComponent<GameMessage>();
            message.Text = Label("MessageText", root.transform, "", Vector2.zero, new Vector2(700f, 140f));
            message.ProminentColor = new Color(1f, 0.85f, 0.2f);
            message.SubtleColor = Color.white;
            return message;
        }

        internal static EventSystem EventSystem()
        {
            return new GameObject("EventSystem").AddComponent<EventSystem>();
        }

        // ---- game-over panel ---------------------------------------------------------------------

        /// <summary>
        /// What a ScoreGameOverPanel needs, made by GameOverPanel; the caller wires it into its kind
        /// of panel (Panel) and fills Rows.
        /// </summary>
        internal class GameOverPanelParts<T> where T : ScoreGameOverPanel
        {
            public T Panel;
            public Image Background;
            public Text Header;
            public Text Footer;
            public AudioSource AudioSource;
            public AudioClip HighScoreAudioClip;
            public Button PlayButton;
            public Button BackButton;
            /// <summary>The rows' parent, with GameOverRowsPresenter; rows are shown in child order.</summary>
            public GameOverRowsPresenter Rows;
        }

        /// <summary>
        /// A game-over panel of kind T under the canvas, inactive, with a CanvasGroup, a full-screen
        /// background, header, the final score (ScoreCounter), footer, the rows presenter, and the
        /// Play and Back buttons; an AdmobGameOverBanner shows the banner while it is open. Rows are
        /// added with OfferRow and ShareRow.
        /// </summary>
        internal static GameOverPanelParts<T> GameOverPanel<T>(Transform canvas, ScoreManager scoreManager)
            where T : ScoreGameOverPanel
        {
            var root = Ui("GameOverPanel", canvas, Vector2.zero, new Vector2(0f, 0f));
            root.SetActive(false);
            root.AddComponent<CanvasGroup>();
            root.AddComponent<AdmobGameOverBanner>();
            var parts = new GameOverPanelParts<T>();
            parts.AudioSource = root.AddComponent<AudioSource>();
            parts.HighScoreAudioClip = Clip("HighScore", 2f);

            var background = Ui("Background", root.transform, Vector2.zero, new Vector2(1080f, 1920f));
            parts.Background = background.AddComponent<Image>();
            parts.Background.color = new Color(0f, 0f, 0f, 0.6f);

            parts.Header = Label("Header", root.transform, "Game Over", new Vector2(0f, 700f), new Vector2(900f, 120f));
            var score = Label("FinalScore", root.transform, "", new Vector2(0f, 560f), new Vector2(600f, 160f));
            var scoreCounter = score.gameObject.AddComponent<ScoreCounter>();
            scoreCounter.ScoreManager = scoreManager;
            scoreCounter.Text = score;
            parts.Footer = Label("Footer", root.transform, "", new Vector2(0f, 430f), new Vector2(900f, 100f));

            var rows = Ui("Rows", root.transform, new Vector2(0f, 0f), new Vector2(0f, 0f));
            parts.Rows = rows.AddComponent<GameOverRowsPresenter>();
            parts.Rows.OfferButtonBaseColor = Color.white;
            parts.Rows.OfferButtonHighlightColor = new Color(1f, 0.85f, 0.2f);
            parts.Rows.RowPopAudioSource = rows.AddComponent<AudioSource>();
            parts.Rows.RowPopAudioSource.clip = Clip("RowPop", 0.2f);

            parts.PlayButton = Button("Play", root.transform, "Play", new Vector2(0f, -620f), new Vector2(400f, 160f));
            parts.Rows.PlayButton = parts.PlayButton.gameObject.AddComponent<CanvasGroup>();
            parts.BackButton = Button("Back", root.transform, "Back", new Vector2(0f, -800f), new Vector2(300f, 120f));

            parts.Panel = root.AddComponent<T>();
            return parts;
        }

        /// <summary>
        /// A game-over row of kind T (an OfferRow): a CanvasGroup, background, info text and an offer
        /// button, at the given height on the panel. Rows that need their game manager get it from
        /// the caller.
        /// </summary>
        internal static T OfferRow<T>(GameOverRowsPresenter rows, string name, string info, string action, float y)
            where T : OfferRow
        {
            var root = Ui(name, rows.transform, new Vector2(0f, y), new Vector2(0f, 0f));
            var canvasGroup = root.AddComponent<CanvasGroup>();
            var background = Ui("Background", root.transform, Vector2.zero, new Vector2(900f, 120f)).AddComponent<Image>();
            var infoText = Label("Info", root.transform, info, new Vector2(-160f, 0f), new Vector2(560f, 100f));

            var button = Button(name + "Button", root.transform, action, new Vector2(300f, 0f), new Vector2(240f, 100f));
            var offerButton = button.gameObject.AddComponent<OfferButton>();
            offerButton.Button = button;
            offerButton.Background = button.GetComponent<Image>();
            offerButton.Foreground = Ui("Icon", button.transform, new Vector2(-90f, 0f), new Vector2(0f, 0f)).AddComponent<Image>();

            var row = root.AddComponent<T>();
            row.Background = background;
            row.InfoText = infoText;
            row.CanvasGroup = canvasGroup;
            row.OfferButton = offerButton;
            return row;
        }

        /// <summary>
        /// The arcade share button as a row of the panel (ArcadeShareButton hides itself when there is
        /// nothing to share) and the ShareManager it shares through.
        /// </summary>
        internal static ArcadeShareButton ArcadeShareRow(GameOverRowsPresenter rows, ArcadeGameManager gameManager,
            GameCamera gameCamera, ScoreGameOverPanel panel, GameObject gameUI, float y)
        {
            var button = Button("Share", rows.transform, "Share", new Vector2(0f, y), new Vector2(500f, 120f));
            button.gameObject.AddComponent<CanvasGroup>();
            var shareButton = button.gameObject.AddComponent<ArcadeShareButton>();
            shareButton.GameManager = gameManager;
            shareButton.GameCamera = gameCamera;
            shareButton.ShareManager = ShareManager(panel, gameUI, gameCamera);
            return shareButton;
        }

        /// <summary>
        /// The scene's ShareManager, with the NativeShare plugin component beside it.
        /// </summary>
        internal static ShareManager ShareManager(ScoreGameOverPanel panel, GameObject gameUI, GameCamera gameCamera)
        {
            var root = new GameObject("ShareManager");
            var shareManager = root.AddComponent<ShareManager>();
            shareManager.GameOverPanel = panel;
            shareManager.GameUI = gameUI;
            shareManager.GameCamera = gameCamera;
            shareManager.NativeShare = root.AddComponent<NativeShare>();
            return shareManager;
        }

        // ---- small UI helpers (over UiKit, with the sizes the game UI needs) -----------------------

        /// <summary>
        /// The root canvas of a scene's UI (at the origin, scale 1, so UI positions are pixels from the
        /// screen centre).
        /// </summary>
        internal static Canvas Canvas(string name)
        {
            return UiKit.Canvas(name);
        }

        /// <summary>
        /// A UI object (RectTransform) under the parent; a zero size takes no touches. With
        /// asset = true it is part of a prefab.
        /// </summary>
        internal static GameObject Ui(string name, Transform parent, Vector2 position, Vector2 size, bool asset = false)
        {
            return UiKit.Ui(name, parent, position, size, asset);
        }

        internal static Text Label(string name, Transform parent, string content, Vector2 position, Vector2 size,
            bool asset = false)
        {
            var text = Ui(name, parent, position, size, asset).AddComponent<Text>();
            text.text = content;
            return text;
        }

        internal static Image Picture(string name, Transform parent, Vector2 position, Vector2 size, bool asset = false)
        {
            return UiKit.Image(name, parent, position, size, asset);
        }

        internal static Button Button(string name, Transform parent, string label, Vector2 position, Vector2 size)
        {
            var button = UiKit.Button(name, parent, label, position, null, false, size.x);
            ((RectTransform)button.transform).sizeDelta = size;
            return button;
        }
    }
}
