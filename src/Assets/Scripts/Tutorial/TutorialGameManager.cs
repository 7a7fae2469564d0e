/*
 * Runs the tutorial as a state machine over TutorialState: the examples dialog, a prompt to add
 * kernels, the spawn itself, then FillEvaluationManager judging the pot. A failed fill rebuilds
 * stove, pot and kernels through GoToNextLevel and returns to the prompt, sometimes showing the
 * examples again; a pass leads to the success and outro dialogs, then the main scene.
 * ActivateState alone tears down the old state's UI and event hooks before setting up the new one.
 */
using System;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Scene = Assets.Scripts.Game.Scene;

namespace Assets.Scripts.Tutorial
{
    class TutorialGameManager : MonoBehaviour
    {
        public float MessageInterPause = 0.6f;
        /// <summary>
        /// Compared with &gt;=, so at 30 the stop-adding hint appears once the 30th kernel exists,
        /// and only during AddingKernels.
        /// </summary>
        public int KernelCountAlarm = 30;
        public AddKernelsTutorial AddKernels;
        public GameObject CheckingFill;
        public GameObject StopAdding;
        public TutorialDialog SuccessfulFill;
        public TutorialDialog Examples;
        public TutorialDialog Outro;
        public TouchDetector TouchDetector;
        public Button BackBtn;
        public StovePopcornLinker StovePopcornLinker;
        public ScoreCounter ScoreCounter;
        public ScoreManager ScoreManager;
        public TutorialPotSpawner PotSpawner;
        public FillEvaluationManager FillEvaluationManager;
        public BackgroundManager BackgroundManager;
        public StoveManager StoveManager;
        public PopcornPopper PopcornPopper;
        public ActivePotManager ActivePotManager;
        public PopcornManager PopcornManager;

        private Stove _currentStove;
        /// <summary>
        /// Counts every entry into AwaitingKernelAdd, including the one after the examples close.
        /// </summary>
        private int _addKernelsShowCounter;
        /// <summary>
        /// Counter value when the examples were last reshown after a failure; 0 until that first
        /// happens.
        /// </summary>
        private int _lastShowExampleIndex;
        private TutorialState _state;
        private bool _isQuitDialogOpen;

        public event EventHandler StateChanged;

        public TutorialState State
        {
            get { return _state; }
            // StateChanged fires only when the value differs, so reassigning the current state is
            // silent.
            private set
            {
                var oldValue = _state;
                _state = value;
                if (_state != oldValue && StateChanged != null)
                {
                    StateChanged(this, EventArgs.Empty);
                }
            }
        }

        public void Awake()
        {
            FillEvaluationManager.LevelFinished += (sender, args) => ProcessLevelFinished(args);
            BackBtn.onClick.AddListener(() =>
            {
                Click.Instance.Play();
                SceneManager.LoadScene(GameHelper.GetSceneIndexFromName(Scene.Main));
            });

            // Stays attached in every state: whenever spawning finishes, evaluation of the active
            // pot starts and the linker begins popping on _currentStove.
            PopcornManager.FinishedSpawning += (sender, args) =>
            {
                FillEvaluationManager.BeginDetection(ActivePotManager.Pot);
                StovePopcornLinker.BeginPoppingProcess(_currentStove);
            };
        }

        public void Start()
        {
            // Builds the first stove, pot and empty kernel set before any state is entered.
            GoToNextLevel();
            GlobalSettings.ViewedTutorial = true;
            // Every close of the examples dialog, from Hello or after failures, leads to the
            // kernel prompt.
            Examples.Closed += (sender, args) => ActivateState(TutorialState.AwaitingKernelAdd);
            // State already holds Hello as the enum default, so nothing is torn down and
            // StateChanged does not fire.
            ActivateState(TutorialState.Hello);
        }

        public void OnEnable()
        {
            BackButtonReceiver.SetActiveReceiver(gameObject, false);
        }

        public void OnDisable()
        {
            BackButtonReceiver.ReleaseReceiver(gameObject);
        }

        public void Update()
        {
            if (Helper.IsBackButtonPressed(gameObject))
            {
                Click.Instance.Play();
                if (!_isQuitDialogOpen)
                {
                    // Stops repeated back presses from stacking prompts until the answer callback
                    // clears the flag.
                    _isQuitDialogOpen = true;
                    MessageBoxLauncher.Instance.Show("Quit to main?", MessageBoxButtons.YesNo,
                        result =>
                        {
                            _isQuitDialogOpen = false;
                            if (result == DialogResult.Positive)
                            {
                                SceneManager.LoadScene(GameHelper.GetSceneIndexFromName(Scene.Main));
                            }
                        }, MessageBoxButtonOrder.NegativePositive);
                }
            }

            if (State == TutorialState.AddingKernels && PopcornManager.Popcorns.Count >= KernelCountAlarm)
            {
                StopAdding.gameObject.SetActive(true);
            }
        }

        void ProcessLevelFinished(FillEvaluationResultEventArgs fillEvaluationResultEventArgs)
        {
            ScoreManager.EvaluateLevelScore(fillEvaluationResultEventArgs);

            if (fillEvaluationResultEventArgs.DidPassEvaluation)
            {
                ActivateState(TutorialState.SuccessfulFill);
            }
            else
            {
                GoToNextLevel();
                // && binds before ||. Trace: a failure at counter 1 re-prompts; at counter 2 with
                // last 0 the examples show and last becomes 2; closing them makes counter 3,
                // failures at 3 and 4 re-prompt, and at 5 (5-2=3) they show again, so every third
                // attempt after that.
                if (_lastShowExampleIndex == 0 && _addKernelsShowCounter >= 2 || _addKernelsShowCounter - _lastShowExampleIndex >= 3)
                {
                    _lastShowExampleIndex = _addKernelsShowCounter;
                    ActivateState(TutorialState.ShowingExamples, fillEvaluationResultEventArgs);
                }
                else
                {
                    ActivateState(TutorialState.AwaitingKernelAdd, fillEvaluationResultEventArgs);
                }
            }
        }

        void GoToNextLevel()
        {
            // Stopped first so nothing keeps acting on the stove and pot about to be replaced.
            PopcornPopper.StopPopping();

            FillEvaluationManager.Stop();

            // First argument is the screen's left edge: camera x minus half the screen width in
            // world units.
            BackgroundManager.SetVisibilityRange(
                Camera.main.transform.position.x - GlobalConstants.ScreenAreaInUnits.size.x / 2f,
                GlobalConstants.ScreenAreaInUnits.size.x / 2f);

            _currentStove = StoveManager.AddNewStove(0);

            PopcornManager.SetTouchDetectionArea(_currentStove.GetComponentInChildren<BoxCollider2D>());

            // Any previous pot is destroyed before the new one replaces it.
            if (ActivePotManager.Pot != null)
            {
                Destroy(ActivePotManager.Pot.gameObject);
            }

            ActivePotManager.Pot = PotSpawner.SpawnNewPot(0);

            // Copied before Reset so the previous attempt's kernels can still be found and
            // destroyed afterwards.
            var oldKernels = new System.Collections.Generic.List<Popcorn>(PopcornManager.Popcorns);
            PopcornManager.Reset(ActivePotManager.Pot);
            foreach (var popcorn in oldKernels)
            {
                Destroy(popcorn.gameObject);
            }
        }

        /// <summary>
        /// Switches on the outgoing State to hide its UI and unhook its handlers, then on the
        /// incoming one to set it up, and assigns State last so StateChanged listeners see a
        /// finished switch. Undefined enum values throw in either switch.
        /// </summary>
        void ActivateState(TutorialState tutorialState,  object lastFill = null)
        {
            switch (State)
            {
                case TutorialState.Hello:
                    break;
                case TutorialState.ShowingExamples:
                    Examples.gameObject.SetActive(false);
                    break;
                case TutorialState.AwaitingKernelAdd:
                    // Unhooked so only the first spawn while prompting moves on to AddingKernels.
                    PopcornManager.StartedSpawning -= PopcornManagerOnStartedSpawning;
                    AddKernels.gameObject.SetActive(false);
                    break;
                case TutorialState.AddingKernels:
                    PopcornManager.FinishedSpawning -= PopcornManagerOnFinishedSpawning;
                    // Hides the hint Update may have shown.
                    StopAdding.gameObject.SetActive(false);
                    break;
                case TutorialState.CheckingFill:
                    CheckingFill.gameObject.SetActive(false);
                    break;
                case TutorialState.SuccessfulFill:
                    SuccessfulFill.gameObject.SetActive(false);
                    break;
                case TutorialState.Exit:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            switch (tutorialState)
            {
                // Set up exactly like ShowingExamples.
                case TutorialState.Hello:
                    TouchDetector.gameObject.SetActive(false);
                    Examples.gameObject.SetActive(true);
                    break;
                case TutorialState.ShowingExamples:
                    TouchDetector.gameObject.SetActive(false);
                    Examples.gameObject.SetActive(true);
                    break;
                case TutorialState.AwaitingKernelAdd:
                    _addKernelsShowCounter++;
                    TouchDetector.gameObject.SetActive(true);
                    // After the examples close, lastFill is null, because Closed passes no fill result.
                    AddKernels.SetState(lastFill as FillEvaluationResultEventArgs);
                    AddKernels.gameObject.SetActive(true);
                    PopcornManager.StartedSpawning += PopcornManagerOnStartedSpawning;
                    break;
                case TutorialState.AddingKernels:
                    // The next FinishedSpawning moves to CheckingFill; the Awake handler on the
                    // same event starts evaluation and popping.
                    PopcornManager.FinishedSpawning += PopcornManagerOnFinishedSpawning;
                    break;
                case TutorialState.CheckingFill:
                    CheckingFill.gameObject.SetActive(true);
                    break;
                case TutorialState.SuccessfulFill:
                    SuccessfulFill.gameObject.SetActive(true);
                    // Closing it leads to Exit, whose outro closes into the main scene.
                    SuccessfulFill.Closed += (sender, args) => ActivateState(TutorialState.Exit);
                    break;
                case TutorialState.Exit:
                    Outro.gameObject.SetActive(true);
                    Outro.Closed += (sender, args) => SceneManager.LoadScene(GameHelper.GetSceneIndexFromName(Scene.Main));
                    break;
                default:
                    throw new ArgumentOutOfRangeException("tutorialState");
            }

            State = tutorialState;
        }

        void PopcornManagerOnStartedSpawning(object sender, EventArgs eventArgs)
        {
            ActivateState(TutorialState.AddingKernels);
        }

        void PopcornManagerOnFinishedSpawning(object sender, EventArgs eventArgs)
        {
            ActivateState(TutorialState.CheckingFill);
        }
    }
}
