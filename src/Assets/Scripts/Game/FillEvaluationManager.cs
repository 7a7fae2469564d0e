/*
 * Decides whether a pot was filled correctly and raises LevelFinished with the result.
 * BeginDetection subscribes to the pot's popcorn detectors and to every spill detector in the
 * scene, and Update then runs a state machine: AwaitingDetection waits for every pot detector to
 * report verification, CheckingStability runs a hold timer while it watches for spills and pot
 * covers that have moved, and Finished ignores later events. Stop unsubscribes everything and
 * returns the state to Uninitialized. A stray popcorn counts as spilled only if it first left a
 * pot detector while above it. A coroutine flags a stalemate when everything has settled but some
 * detectors are still unfilled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Game
{
    class FillEvaluationManager : MonoBehaviour
    {
        public PotCoverPosTracker PotCoverPosTracker;
        public PopcornManager PopcornManager;
        /// <summary>
        /// Seconds allowed for all pot detectors to verify before the level is lost as an
        /// underfill.
        /// </summary>
        public float DetectionDuration = 5f;
        /// <summary>
        /// Hold time needed to pass. A spill restarts it, and it runs slower while a moved cover
        /// settles.
        /// </summary>
        public float StabilityDuration = 5f;
        private float _passedDetectionTime;
        private float _passedHoldTime;
        /// <summary>
        /// Counts VerificationCompleted events. When it equals the pot's detector count, the state
        /// advances.
        /// </summary>
        private int _successfulPopcornDetectors;
        private FillEvaluationManagerState _state;
        /// <summary>
        /// Distinct popcorn and cover objects that reached a spill detector. More than one of them
        /// means an overfill loss.
        /// </summary>
        private List<GameObject> _spilledObjects = new List<GameObject>(30);
        /// <summary>
        /// Popcorn seen leaving a pot detector from above. Only these can later count as spilled.
        /// </summary>
        private List<GameObject> _popcornsThatLeftPot = new List<GameObject>(30);
        private List<SpillDetector> _spillDetectors;
        private Pot _pot;
        public event EventHandler<ValueChangedEventArgs> SpilledObjectsCountChanged;
        public event EventHandler<FillEvaluationResultEventArgs> LevelFinished;
        public event EventHandler StabilityCheckTimeScaleChanged;
        public event EventHandler StateChanged;
        /// <summary>
        /// True while a pot cover that moved past the threshold is still physically simulating.
        /// While it is true, the hold timer runs at SlowDownFactor.
        /// </summary>
        private bool _longStabilityCheckActivated;
        private bool _stalemateDetected;
        public float SlowDownFactor = 0.4f;
        /// <summary>
        /// Recomputed every frame while the long check is off, and only awake covers are
        /// considered. It decides whether a pass counts as a perfect fill.
        /// </summary>
        private bool _didAnyPotCoverMoveTooFar;

        public int SpilledPopcorns
        {
            get
            {
                return _spilledObjects.Count;
            }
        }

        private float _stabilityTimeScale = 1f;

        public float StabilityTimeScale
        {
            get
            {
                return _stabilityTimeScale;
            }
            private set
            {
                // Changes of 0.01 or less are ignored. The value only ever switches between 1 and
                // SlowDownFactor, so the event fires once per switch.
                if (Math.Abs(_stabilityTimeScale - value) > 0.01f)
                {
                    _stabilityTimeScale = value;

                    if (StabilityCheckTimeScaleChanged != null)
                    {
                        StabilityCheckTimeScaleChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public FillEvaluationManagerState State
        {
            get
            {
                return _state;
            }
            private set
            {
                if (_state != value)
                {
                    _state = value;

                    if (StateChanged != null)
                    {
                        StateChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public void Awake()
        {
            // Subscribed to its own event, so the pot's detectors stop verifying whenever any
            // result is raised and the counts freeze.
            LevelFinished += (sender, args) =>
            {
                if (_pot != null)
                {
                    foreach (var popcornDetector in _pot.PopcornDetectors)
                    {
                        popcornDetector.IsVerificationEnabled = false;
                    }
                }
            };
        }

        public void Update()
        {
            switch (State)
            {
                case FillEvaluationManagerState.AwaitingDetection:
                    // Detector visuals are hidden one second after all detectors have verified,
                    // while the stability check is already running.
                    if (_successfulPopcornDetectors == _pot.PopcornDetectors.Count)
                    {
                        Invoke("HidePopcornDetectors", 1f);
                        State = FillEvaluationManagerState.CheckingStability;
                    }
                    else
                    {
                        // The lose check comes before the timeout test. More than one spill ends
                        // the level early as Overfill, a stalemate ends it as Underfill, and a
                        // plain timeout also reports Underfill.
                        var loseReason = CheckUniversalLoseConditions();
                        _passedDetectionTime += Time.deltaTime;
                        if (_passedDetectionTime > DetectionDuration || loseReason != null)
                        {
                            State = FillEvaluationManagerState.Finished;
                            if (LevelFinished != null)
                            {
                                LevelFinished(this, new FillEvaluationResultEventArgs(_pot.ID, false, false, _spilledObjects.Count, loseReason ?? FillFailReason.Underfill));
                            }
                        }
                    }
                    break;
                case FillEvaluationManagerState.CheckingStability:
                    // In the stability phase an overfill or stalemate fails the level at once,
                    // even mid-hold.
                    var fillFailReason = CheckUniversalLoseConditions();
                    if (fillFailReason != null)
                    {
                        State = FillEvaluationManagerState.Finished;
                        if (LevelFinished != null)
                        {
                            LevelFinished(this, new FillEvaluationResultEventArgs(_pot.ID, false, false, _spilledObjects.Count, fillFailReason.Value));
                        }
                    }
                    else
                    {
                        // Covers are watched only while nothing has spilled. With any spill the
                        // long check can't start, and the timer runs at full speed.
                        if (_spilledObjects.Count == 0)
                        {
                            if (!_longStabilityCheckActivated)
                            {
                                _didAnyPotCoverMoveTooFar = false;
                                foreach (var potCoverOriginalPosition in PotCoverPosTracker.PotCoversOriginalPosition)
                                {
                                    // Sleeping cover bodies are skipped, so a cover that moved far
                                    // but has already come to rest does not trigger the long
                                    // check.
                                    if (potCoverOriginalPosition.PotCover.Rigidbody2D.IsAwake())
                                    {
                                        if ((potCoverOriginalPosition.PotCover.transform.position -
                                             potCoverOriginalPosition.OriginalPosition).magnitude >
                                            GlobalConstants.PotCoverMovementThreshold)
                                        {
                                            _didAnyPotCoverMoveTooFar = true;
                                            break;
                                        }
                                    }
                                }

                                if (_didAnyPotCoverMoveTooFar)
                                {
                                    _longStabilityCheckActivated = true;
                                }
                            }
                            else
                            {
                                // The long check ends once every cover body is asleep. On the next
                                // frame the first branch recomputes the moved-too-far flag.
                                var allPotCoversDoneSimulating = true;
                                foreach (var potCoverOriginalPosition in PotCoverPosTracker.PotCoversOriginalPosition)
                                {
                                    if (potCoverOriginalPosition.PotCover.Rigidbody2D.IsAwake())
                                    {
                                        allPotCoversDoneSimulating = false;
                                        break;
                                    }
                                }

                                if (allPotCoversDoneSimulating)
                                {
                                    _longStabilityCheckActivated = false;
                                }
                            }
                        }

                        // With SlowDownFactor 0.4 and StabilityDuration 5, a hold that is slowed
                        // the whole time takes 12.5 real seconds.
                        StabilityTimeScale = (_longStabilityCheckActivated && _spilledObjects.Count == 0) ? SlowDownFactor : 1f;

                        _passedHoldTime += Time.deltaTime * StabilityTimeScale;
                        if (_passedHoldTime > StabilityDuration)
                        {
                            State = FillEvaluationManagerState.Finished;
                            if (LevelFinished != null)
                            {
                                // A pass is reported even with exactly one spill, since only more
                                // than one fails. It counts as perfect only with zero spills and
                                // no flagged cover.
                                LevelFinished(this,
                                    new FillEvaluationResultEventArgs(_pot.ID, true,
                                            _spilledObjects.Count == 0 && !_didAnyPotCoverMoveTooFar,
                                            _spilledObjects.Count, FillFailReason.Underfill));
                            }
                        }
                    }
                    break;
                case FillEvaluationManagerState.Finished:
                    break;
                case FillEvaluationManagerState.Uninitialized:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void BeginDetection(Pot pot)
        {
            // Stop comes first so that the previous pot's subscriptions, pending Invokes and
            // counters are cleared before the new pot is set.
            Stop();

            _pot = pot;
            // Spill detectors are collected scene-wide on each call. They stay inactive for the
            // first half second and are turned on by the delayed EnableSpillDetectors.
            _spillDetectors = FindObjectsOfType<SpillDetector>().ToList();

            foreach (var spillDetector in _spillDetectors)
            {
                spillDetector.SpilledPopcornDetected += TableOnSpilledPopcornDetected;
                spillDetector.PotCoverDetected += TableOnPotCoverDetected;
                spillDetector.gameObject.SetActive(false);
            }

            foreach (var popcornDetector in pot.PopcornDetectors)
            {
                popcornDetector.VerificationCompleted += PopcornDetectorOnVerification;
                popcornDetector.PopcornLeftDetector += PopcornDetectorOnPopcornLeftDetector;
                popcornDetector.IsVerificationEnabled = true;
            }

            // Invoke and CancelInvoke look methods up by name string, so renaming these methods
            // breaks the calls without a compile error.
            Invoke("ShowMissingPopcornDetectors", 0.5f);
            Invoke("EnableSpillDetectors", 0.5f);
            _stalemateDetected = false;
            // The state must be AwaitingDetection before the coroutine starts, because
            // CheckStalemate loops only while that state holds.
            State = FillEvaluationManagerState.AwaitingDetection;
            StartCoroutine(CheckStalemate());
        }

        public void Stop()
        {
            CancelInvoke("HidePopcornDetectors");
            CancelInvoke("ShowMissingPopcornDetectors");
            CancelInvoke("EnableSpillDetectors");

            if (_pot != null)
            {
                foreach (var popcornDetector in _pot.PopcornDetectors)
                {
                    popcornDetector.IsVerificationEnabled = false;
                    popcornDetector.VerificationCompleted -= PopcornDetectorOnVerification;
                    popcornDetector.PopcornLeftDetector -= PopcornDetectorOnPopcornLeftDetector;
                }
            }

            if (_spillDetectors != null)
            {
                foreach (var spillDetector in _spillDetectors)
                {
                    spillDetector.SpilledPopcornDetected -= TableOnSpilledPopcornDetected;
                    spillDetector.PotCoverDetected -= TableOnPotCoverDetected;
                }

                _spillDetectors.Clear();
            }

            _longStabilityCheckActivated = false;
            _didAnyPotCoverMoveTooFar = false;
            _pot = null;

            _passedDetectionTime = 0f;
            _passedHoldTime = 0f;
            _successfulPopcornDetectors = 0;
            // The old count is kept so that listeners get one old-to-zero change, and only if
            // anything had been spilled.
            var spilledObjectsCount = _spilledObjects.Count;
            _spilledObjects.Clear();
            _popcornsThatLeftPot.Clear();

            // Setting Uninitialized also ends any running CheckStalemate loop at its next
            // half-second check.
            State = FillEvaluationManagerState.Uninitialized;
            if (spilledObjectsCount != 0 && SpilledObjectsCountChanged != null)
            {
                SpilledObjectsCountChanged(this, new ValueChangedEventArgs(spilledObjectsCount, 0));
            }
        }

        private FillFailReason? CheckUniversalLoseConditions()
        {
            // A single spilled object is tolerated. Overfill takes precedence over a stalemate.
            if (_spilledObjects.Count > 1)
            {
                return FillFailReason.Overfill;
            }

            if (_stalemateDetected)
            {
                return FillFailReason.Underfill;
            }

            return null;
        }

        private void PopcornDetectorOnPopcornLeftDetector(object sender, PopcornDetectorEventArgs args)
        {
            if (State == FillEvaluationManagerState.Finished)
            {
                return;
            }

            if (!_popcornsThatLeftPot.Contains(args.Popcorn))
            {
                // A popcorn is recorded only if it is above the detector when it leaves, which
                // separates popcorn going out over the top from popcorn sinking lower.
                if (args.Popcorn.transform.position.y > args.PopcornDetector.transform.position.y)
                {
                    _popcornsThatLeftPot.Add(args.Popcorn);
                }
            }
        }

        private void TableOnSpilledPopcornDetected(object sender, SpillDetectionEventArgs spillDetectionEventArgs)
        {
            if (State == FillEvaluationManagerState.Finished)
            {
                return;
            }

            // Popcorn that never left a pot detector from above is ignored, even if it reaches a
            // spill detector.
            if (!_popcornsThatLeftPot.Contains(spillDetectionEventArgs.Obj))
            {
                return;
            }

            if (!_spilledObjects.Contains(spillDetectionEventArgs.Obj))
            {
                var spilledObjectsCount = _spilledObjects.Count;
                _spilledObjects.Add(spillDetectionEventArgs.Obj);
                // Each new spill restarts the hold period, so the pot has to stay stable for the
                // full StabilityDuration after the last spill.
                _passedHoldTime = 0f;
                if (SpilledObjectsCountChanged != null)
                {
                    SpilledObjectsCountChanged(this,
                        new ValueChangedEventArgs(spilledObjectsCount, _spilledObjects.Count));
                }
            }
        }

        private void TableOnPotCoverDetected(object sender, SpillDetectionEventArgs spillDetectionEventArgs)
        {
            if (State == FillEvaluationManagerState.Finished)
            {
                return;
            }

            // Pot covers count as spilled without the leave-pot check. Each object is still
            // counted once, and the hold timer restarts.
            if (!_spilledObjects.Contains(spillDetectionEventArgs.Obj))
            {
                var spilledObjectsCount = _spilledObjects.Count;
                _spilledObjects.Add(spillDetectionEventArgs.Obj);
                _passedHoldTime = 0f;
                if (SpilledObjectsCountChanged != null)
                {
                    SpilledObjectsCountChanged(this,
                        new ValueChangedEventArgs(spilledObjectsCount, _spilledObjects.Count));
                }
            }
        }

        private void PopcornDetectorOnVerification(object sender, EventArgs eventArgs)
        {
            if (State == FillEvaluationManagerState.Finished)
            {
                return;
            }

            // Every event increments the counter, so it can only reach the detector count through
            // one verification per detector.
            _successfulPopcornDetectors++;
        }

        private void HidePopcornDetectors()
        {
            if (_pot != null && _pot.PopcornDetectors != null)
            {
                foreach (var popcornDetector in _pot.PopcornDetectors)
                {
                    popcornDetector.Visualizer.Hide();
                }
            }
        }

        private void ShowMissingPopcornDetectors()
        {
            if (_pot != null && _pot.PopcornDetectors != null)
            {
                foreach (var popcornDetector in _pot.PopcornDetectors)
                {
                    if (!popcornDetector.IsVerificationSuccessful)
                    {
                        popcornDetector.Visualizer.SetPopcornIsMissing();
                    }
                }
            }
        }

        private void EnableSpillDetectors()
        {
            if (_spillDetectors==null)
            {
                return;
            }

            foreach (var spillDetector in _spillDetectors)
            {
                // Unity's overloaded null comparison also catches detectors destroyed since
                // BeginDetection, and these are skipped.
                if (spillDetector == null || spillDetector.gameObject == null)
                {
                    continue;
                }

                spillDetector.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Every half second while detection is awaited, this checks for a stalemate. It is found
        /// when every non-burnt popcorn body is asleep and popped, yet some pot detector is still
        /// unverified. The loop ends as soon as the flag is set. An empty popcorn list never
        /// triggers it.
        /// </summary>
        private IEnumerator CheckStalemate()
        {
            while (State == FillEvaluationManagerState.AwaitingDetection)
            {
                if (PopcornManager.Popcorns.Count > 0)
                {
                    var allPopcornsAsleep = true;
                    var kernelDetected = false;
                    foreach (var popcorn in PopcornManager.Popcorns)
                    {
                        // Burnt popcorn is ignored, so it can neither delay nor block the
                        // stalemate.
                        if (popcorn.Type == PopcornType.Burnt)
                        {
                            continue;
                        }
                        if (popcorn.Rigidbody.IsAwake())
                        {
                            allPopcornsAsleep = false;
                            break;
                        }
                        if (!popcorn.IsPopped)
                        {
                            kernelDetected = true;
                            break;
                        }
                    }
                    if (allPopcornsAsleep && !kernelDetected)
                    {
                        var anyDetectorsNotTurnedOn = false;
                        foreach (var detector in _pot.PopcornDetectors)
                        {
                            if (!detector.IsVerificationSuccessful)
                            {
                                anyDetectorsNotTurnedOn = true;
                                break;
                            }

                        }
                        if (anyDetectorsNotTurnedOn)
                        {
                            _stalemateDetected = true;
                            break;
                        }
                    }
                }
                yield return new WaitForSeconds(0.5f);
            }
        }

        public float GetDetectionProgressNormalized()
        {
            if (State == FillEvaluationManagerState.AwaitingDetection)
            {
                // Remaining fraction, from 1 down to 0. For example, 2 seconds passed out of 5
                // gives 0.6. It is 0 in every other state.
                return 1f - _passedDetectionTime / DetectionDuration;
            }
            return 0f;
        }

        public float GetStabilityProgressNormalized()
        {
            if (State == FillEvaluationManagerState.CheckingStability)
            {
                // Elapsed fraction of the hold. It falls back toward 0 when a spill restarts the
                // timer.
                return _passedHoldTime / StabilityDuration;
            }
            return 0f;
        }
    }

    /// <summary>
    /// Carries one evaluation result. The manager passes Underfill as the reason even on a pass, so
    /// DidPassEvaluation should be checked before FillFailReason is read.
    /// </summary>
    class FillEvaluationResultEventArgs : EventArgs
    {
        public FillEvaluationResultEventArgs(string potID, bool didPassEvaluation, bool isPerfectFill, int spilledPopcorns, FillFailReason fillFailReason)
        {
            PotID = potID;
            DidPassEvaluation = didPassEvaluation;
            IsPerfectFill = isPerfectFill;
            FillFailReason = fillFailReason;
            SpilledPopcorns = spilledPopcorns;
        }

        public String PotID { get; private set; }

        public bool IsPerfectFill { get; private set; }

        public int SpilledPopcorns { get; private set; }

        public bool DidPassEvaluation { get; private set; }
        public FillFailReason FillFailReason { get; private set; }
    }
}
