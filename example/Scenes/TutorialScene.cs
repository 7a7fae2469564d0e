using Assets.Scripts.Analytics;
using Assets.Scripts.Game;
using Assets.Scripts.Tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace Example.Scenes
{
    /// <summary>
    /// The Tutorial scene (build index 3): one pot on one stove, rebuilt after every failed fill.
    /// The TutorialGameManager leads through its dialogs (examples, success, outro) and tips (add
    /// kernels, stop adding, checking the fill). The pot and the kernels come from GameplayPrefabs;
    /// a touch on the stove pours the kernels, so the tips stay clear of the lower screen.
    /// </summary>
    internal static class TutorialScene
    {
        internal static void Build()
        {
            // ---- game logic ----
            var core = GameCore.Build(false);

            // No burnt kernels in the tutorial: every kernel poured pops.
            core.PopcornManager.BurntKernelsProbability = 0f;
            core.PopcornManager.GiantMutatorProbability = 0f;

            var potSpawner = GameplayPrefabs.Child<TutorialPotSpawner>(core.Game, "TutorialPotSpawner");
            potSpawner.TutorialPot = TutorialPot();
            core.AddPointingHand();

            // ---- UI ----
            var canvas = GameplayPrefabs.Canvas("TutorialCanvas");
            var backButton = GameplayPrefabs.Button("Back", canvas.transform, "Back", new Vector2(-420f, 860f), new Vector2(200f, 120f));

            var scoreCounter = GameplayPrefabs.ScoreCounter(canvas.transform, core.ScoreManager);

            var addKernels = Tip<AddKernelsTutorial>(canvas.transform, "AddKernelsTip", "");
            addKernels.Text = addKernels.GetComponent<Text>();
            var checkingFill = GameplayPrefabs.Label("CheckingFillTip", canvas.transform, "Let's see if the pot is filled well...",
                new Vector2(0f, 700f), new Vector2(900f, 120f)).gameObject;
            checkingFill.SetActive(false);
            var stopAdding = GameplayPrefabs.Label("StopAddingTip", canvas.transform, "Enough? Release to stop adding kernels",
                new Vector2(0f, 560f), new Vector2(900f, 120f)).gameObject;
            stopAdding.SetActive(false);

            var examples = Dialog(canvas.transform, "Examples", "ExamplesOkBtn", "Got it",
                "Fill the pot with popcorn up to the marks, without spilling it over the top",
                "ExampleUnderfill", "Too little", "ExampleGoodFill", "Just right", "ExampleOverfill", "Too much");
            var successfulFill = Dialog(canvas.transform, "SuccessfulFill", "SuccessOkBtn", "Next",
                "Well done! The pot is filled just right");
            var outro = Dialog(canvas.transform, "Outro", "OutroOkBtn", "Done",
                "Now fill as many pots as you can in a row. Good luck!");

            // ---- the tutorial manager and its analytics ----
            var manager = new GameObject("TutorialGameManager").AddComponent<TutorialGameManager>();
            manager.AddKernels = addKernels;
            manager.CheckingFill = checkingFill;
            manager.StopAdding = stopAdding;
            manager.SuccessfulFill = successfulFill;
            manager.Examples = examples;
            manager.Outro = outro;
            manager.TouchDetector = core.TouchDetector;
            manager.BackBtn = backButton;
            manager.StovePopcornLinker = core.StovePopcornLinker;
            manager.ScoreCounter = scoreCounter;
            manager.ScoreManager = core.ScoreManager;
            manager.PotSpawner = potSpawner;
            manager.FillEvaluationManager = core.FillEvaluationManager;
            manager.BackgroundManager = core.BackgroundManager;
            manager.StoveManager = core.StoveManager;
            manager.PopcornPopper = core.PopcornPopper;
            manager.ActivePotManager = core.ActivePotManager;
            manager.PopcornManager = core.PopcornManager;

            new GameObject("TutorialAnalytics").AddComponent<TutorialAnalytics>().TutorialGameManager = manager;
        }

        /// <summary>
        /// The tutorial pot: 1 x 1 local units with one cover, shaped like the arcade pots (the
        /// spawner scales it by about 2.36), with its detectors from 0.7 of its height up to the rim:
        /// a short press (0.2 s) leaves it underfilled, a press of about 0.5 to 1.2 s fills it, and a
        /// press of about 2 s spills over the rim.
        /// </summary>
        private static Pot TutorialPot()
        {
            return GameplayPrefabs.Pot("TutorialPot", 1f, 1f, 0.7f, 1, 3);
        }

        /// <summary>
        /// An inactive tip of kind T high on the screen: its text, a CanvasGroup to fade in and the
        /// sound it starts with.
        /// </summary>
        private static T Tip<T>(Transform canvas, string name, string content) where T : TutorialTip
        {
            var text = GameplayPrefabs.Label(name, canvas, content, new Vector2(0f, 700f), new Vector2(900f, 120f));
            var go = text.gameObject;
            go.SetActive(false);
            var tip = go.AddComponent<T>();
            tip.CanvasGroup = go.AddComponent<CanvasGroup>();
            tip.AudioSource = go.AddComponent<AudioSource>();
            tip.StartupAudioClip = GameplayPrefabs.Clip(name + "Sound", 0.5f);
            return tip;
        }

        /// <summary>
        /// An inactive full-screen dialog: a shade, a message, pictures with captions (name, caption
        /// pairs, side by side) and the button that closes it.
        /// </summary>
        private static TutorialDialog Dialog(Transform canvas, string name, string buttonName, string buttonLabel,
            string message, params string[] pictures)
        {
            var root = GameplayPrefabs.Ui(name, canvas, Vector2.zero, new Vector2(1080f, 1920f));
            root.SetActive(false);
            GameplayPrefabs.Picture(name + "Shade", root.transform, Vector2.zero, new Vector2(1080f, 1920f)).color =
                new Color(0f, 0f, 0f, 0.7f);
            GameplayPrefabs.Label(name + "Message", root.transform, message, new Vector2(0f, 500f), new Vector2(900f, 200f));
            for (var i = 0; i < pictures.Length / 2; i++)
            {
                var x = (i - (pictures.Length / 2 - 1) / 2f) * 320f;
                GameplayPrefabs.Picture(pictures[2 * i], root.transform, new Vector2(x, 100f), new Vector2(280f, 400f));
                GameplayPrefabs.Label(pictures[2 * i] + "Caption", root.transform, pictures[2 * i + 1], new Vector2(x, -160f),
                    new Vector2(280f, 80f));
            }

            var dialog = root.AddComponent<TutorialDialog>();
            dialog.CanvasGroup = root.AddComponent<CanvasGroup>();
            dialog.AudioSource = root.AddComponent<AudioSource>();
            dialog.StartupAudioClip = GameplayPrefabs.Clip(name + "Sound", 0.5f);
            dialog.CloseButton = GameplayPrefabs.Button(buttonName, root.transform, buttonLabel, new Vector2(0f, -500f),
                new Vector2(400f, 160f));
            return dialog;
        }
    }
}
