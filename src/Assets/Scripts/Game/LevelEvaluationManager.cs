/*
 * Judges one pot attempt as a state machine that moves from Uninitialized through
 * AwaitingDetection and CheckingStability to Finished, and it raises LevelFinished once with the
 * outcome. BeginDetection first resets everything through Stop. It then hooks the pot's popcorn
 * detectors and every spill detector in the scene, and starts a coroutine that polls for a
 * stalemate. Detector and spill events only update counters and lists, and Update reads them each
 * frame. Detection ends when all detectors have verified, and the level is then won after a hold
 * time that restarts on every new spill. Three spilled objects or a stalemate lose the level, and
 * Stop undoes all subscriptions and counters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Game
{
  internal class LevelEvaluationManager : MonoBehaviour
  {
    public PotCoverPosTracker PotCoverPosTracker;
    public float DetectionDuration = 5.0f;
    public float StabilityDuration = 5.0f;
    public PopcornManager PopcornManager;
    public float SlowDownFactor = 0.4f;
    /// <summary>
    /// Unscaled seconds spent in AwaitingDetection, compared with DetectionDuration; only Stop sets
    /// it back to zero.
    /// </summary>
    private float _passedDetectionTime;
    /// <summary>
    /// Seconds of stability, accumulated with StabilityTimeScale applied; zeroed by Stop and each
    /// time a new object counts as spilled, so the hold must start over.
    /// </summary>
    private float _passedHoldTime;
    /// <summary>
    /// Raised once per VerificationCompleted event; detection ends when it equals the pot's
    /// detector count.
    /// </summary>
    private int _successfulPopcornDetectors;
    private float _stabilityTimeScale = 1.0f;
    private LevelStateManagerState _state;
    /// <summary>
    /// Distinct popcorn and pot covers that reached a spill detector; its count is SpilledPopcorns,
    /// and three or more lose the level.
    /// </summary>
    private readonly List<GameObject> _spilledObjects = new List<GameObject>(30);
    /// <summary>
    /// Popcorn seen leaving a detector while above it; only these can later count as spilled
    /// popcorn.
    /// </summary>
    private List<GameObject> _popcornsThatLeftPot = new List<GameObject>(30);
    private List<SpillDetector> _spillDetectors;
    private Pot _pot;
    /// <summary>
    /// Set once the stability phase sees popcorn leave the pot or a cover move, and kept until
    /// Stop; while it is set and nothing has spilled, stability time runs at SlowDownFactor.
    /// </summary>
    private bool _longStabilityCheckActivated;
    /// <summary>
    /// Set by CheckStalemate and read by CheckUniversalLoseConditions on the next Update.
    /// </summary>
    private bool _stalemateDetected = false;

    public int SpilledPopcorns
    {
      get
      {
        return _spilledObjects.Count;
      }
    }

    public event EventHandler<ValueChangedEventArgs> SpilledObjectsCountChanged;
    public event EventHandler<LevelEvaluationResultEventArgs> LevelFinished;
    public event EventHandler StabilityCheckTimeScaleChanged;

    public float StabilityTimeScale
    {
      get { return _stabilityTimeScale; }
      private set
      {
        // Differences of 0.01 or less are ignored, so assigning the same factor every frame raises
        // StabilityCheckTimeScaleChanged only when the scale really switches, e.g. from 1.0 to
        // 0.4.
        if (Math.Abs(_stabilityTimeScale - value) > 0.01f)
        {
          _stabilityTimeScale = value;

          if (StabilityCheckTimeScaleChanged != null)
            StabilityCheckTimeScaleChanged(this, EventArgs.Empty);
        }
      }
    }

    public event EventHandler StateChanged;

    public LevelStateManagerState State
    {
      get { return _state; }
      private set
      {
        if (_state != value)
        {
          _state = value;

          if (StateChanged != null)
            StateChanged(this, EventArgs.Empty);
        }
      }
    }

    public void Awake()
    {
      // After any result, detectors stop verifying so late popcorn cannot change the counters;
      // _pot is null once Stop has run.
      LevelFinished += (sender, args) =>
                       {
                         if (_pot != null)
                         {
                           foreach (PopcornDetector popcornDetector in _pot.PopcornDetectors)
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
        case LevelStateManagerState.AwaitingDetection:
          GameOverReason gameOverReason;

          // All detectors have reported; the visualizers are hidden a second later, and Stop
          // cancels that call if the level is reset first.
          if (_successfulPopcornDetectors == _pot.PopcornDetectors.Count)
          {
            Invoke("HidePopcornDetectors", 1.0f);
            State = LevelStateManagerState.CheckingStability;
          }
          else
          {
            gameOverReason = CheckUniversalLoseConditions();
            _passedDetectionTime += Time.deltaTime;
            // GameOverReason.Quit means no lose condition. The level ends on a lose reason, or
            // when the timer passes DetectionDuration, in which case Quit is reported as Timeout;
            // e.g. with the default 5 s and nothing spilled, the first frame past 5 s ends with
            // Timeout.
            if (_passedDetectionTime > DetectionDuration || gameOverReason != GameOverReason.Quit)
            {
              State = LevelStateManagerState.Finished;

              if (LevelFinished != null)
                LevelFinished(this,
                  new LevelEvaluationResultEventArgs(false, _spilledObjects.Count,
                    gameOverReason == GameOverReason.Quit ? GameOverReason.Timeout : gameOverReason));
            }
          }
          break;
        case LevelStateManagerState.CheckingStability:
          gameOverReason = CheckUniversalLoseConditions();
          if (gameOverReason != GameOverReason.Quit)
          {
            State = LevelStateManagerState.Finished;

            if (LevelFinished != null)
              LevelFinished(this, new LevelEvaluationResultEventArgs(false, _spilledObjects.Count, gameOverReason));
          }
          else
          {
            // Slow time applies only while the long check is on and nothing has spilled; the first
            // spill puts the scale back to 1.
            StabilityTimeScale = _longStabilityCheckActivated && _spilledObjects.Count == 0 ? SlowDownFactor : 1.0f;

            // The long check can start only while nothing has spilled, and only once.
            if (!_longStabilityCheckActivated && _spilledObjects.Count == 0)
            {
              bool potCoverHasMoved = false;

              foreach (PotCoverOriginalPosition potCoverOriginalPos in PotCoverPosTracker.PotCoversOriginalPosition)
              {
                if ((potCoverOriginalPos.PotCover.transform.position - potCoverOriginalPos.OriginalPosition).magnitude >
                    GlobalConstants.PotCoverMovementThreshold)
                {
                  potCoverHasMoved = true;
                  break;
                }
              }

              // Popcorn that left upward, or a cover moved beyond
              // GlobalConstants.PotCoverMovementThreshold from its tracked start, switches to the
              // slower check in this same frame.
              if (_popcornsThatLeftPot.Count > 0 || potCoverHasMoved)
              {
                _longStabilityCheckActivated = true;
                StabilityTimeScale = SlowDownFactor;
              }
            }

            // With SlowDownFactor 0.4 and StabilityDuration 5, winning needs 12.5 s of real time
            // without a spill instead of 5 s.
            _passedHoldTime += Time.deltaTime * StabilityTimeScale;

            if (_passedHoldTime > StabilityDuration)
            {
              // Stability held long enough: a win, reported with Quit as its no-loss reason and
              // the current spill count, which may be one or two.
              State = LevelStateManagerState.Finished;

              if (LevelFinished != null)
                LevelFinished(this,
                  new LevelEvaluationResultEventArgs(true, _spilledObjects.Count, GameOverReason.Quit));
            }
          }
          break;
        case LevelStateManagerState.Finished:
          break;
        case LevelStateManagerState.Uninitialized:
          break;
        default:
          // Any value outside the four known states is rejected.
          throw new ArgumentOutOfRangeException();
      }
    }

    public void BeginDetection(Pot pot)
    {
      // Stop runs first, so a repeated call does not subscribe the handlers twice or carry
      // counters over.
      Stop();
      _pot = pot;

      // Looked up fresh on each call; the detectors are switched off here and back on 0.5 s later
      // by EnableSpillDetectors.
      _spillDetectors = FindObjectsOfType<SpillDetector>().ToList();

      foreach (SpillDetector spillDetector in _spillDetectors)
      {
        spillDetector.SpilledPopcornDetected += TableOnSpilledPopcornDetected;
        spillDetector.PotCoverDetected += TableOnPotCoverDetected;
        spillDetector.gameObject.SetActive(false);
      }

      foreach (PopcornDetector popcornDetector in pot.PopcornDetectors)
      {
        popcornDetector.VerificationCompleted += PopcornDetectorOnVerification;
        popcornDetector.PopcornLeftDetector += PopcornDetectorOnPopcornLeftDetector;
        popcornDetector.IsVerificationEnabled = true;
      }

      // Both are delayed by half a second; detectors that have not verified by then are marked as
      // missing popcorn.
      Invoke("ShowMissingPopcornDetectors", 0.5f);
      Invoke("EnableSpillDetectors", 0.5f);
      // The flag is cleared and the state set before the coroutine starts, because CheckStalemate
      // loops only while the state is AwaitingDetection.
      _stalemateDetected = false;
      State = LevelStateManagerState.AwaitingDetection;
      StartCoroutine(CheckStalemate());
    }

    /// <summary>
    /// Returns to Uninitialized: unsubscribes the handlers added by BeginDetection, clears counters
    /// and lists, and reports the spill count dropping to 0 only if it was not 0 already.
    /// </summary>
    public void Stop()
    {
      CancelInvoke("HidePopcornDetectors");

      if (_pot != null)
      {
        foreach (PopcornDetector popcornDetector in _pot.PopcornDetectors)
        {
          popcornDetector.IsVerificationEnabled = false;
          popcornDetector.VerificationCompleted -= PopcornDetectorOnVerification;
          popcornDetector.PopcornLeftDetector -= PopcornDetectorOnPopcornLeftDetector;
        }
      }

      if (_spillDetectors != null)
      {
        foreach (SpillDetector spillDetector in _spillDetectors)
        {
          spillDetector.SpilledPopcornDetected -= TableOnSpilledPopcornDetected;
          spillDetector.PotCoverDetected -= TableOnPotCoverDetected;
        }

        _spillDetectors.Clear();
      }

      _longStabilityCheckActivated = false;
      _pot = null;
      _passedDetectionTime = 0.0f;
      _passedHoldTime = 0.0f;
      _successfulPopcornDetectors = 0;
      // Captured before clearing so the change event can carry the old count.
      int previousSpilledPopcorns = _spilledObjects.Count;
      _spilledObjects.Clear();
      _popcornsThatLeftPot.Clear();
      State = LevelStateManagerState.Uninitialized;

      if (previousSpilledPopcorns != 0 && SpilledObjectsCountChanged != null)
        SpilledObjectsCountChanged(this, new ValueChangedEventArgs(previousSpilledPopcorns, 0));
    }

    /// <summary>
    /// Remaining share of the detection window, 1 at the start and falling towards 0; e.g. 2 s into
    /// 5 s gives 0.6. Any other state gives 0.
    /// </summary>
    public float GetDetectionProgressNormalized()
    {
      if (State == LevelStateManagerState.AwaitingDetection)
        return 1 - _passedDetectionTime / DetectionDuration;

      return 0.0f;
    }

    /// <summary>
    /// Share of the hold time done, e.g. 2.5 of 5 s gives 0.5; it drops back to 0 when a spill
    /// resets the hold.
    /// </summary>
    public float GetStabilityProgressNormalized()
    {
      if (State == LevelStateManagerState.CheckingStability)
        return _passedHoldTime / StabilityDuration;

      return 0.0f;
    }

    /// <summary>
    /// Overflow is checked before stalemate, so three spills take precedence over insufficient
    /// popcorn; Quit stands for no loss.
    /// </summary>
    private GameOverReason CheckUniversalLoseConditions()
    {
      if (_spilledObjects.Count >= 3)
        return GameOverReason.PopcornOverflow;

      if (_stalemateDetected)
        return GameOverReason.InsuffiecentPopcorn;

      return GameOverReason.Quit;
    }

    private void PopcornDetectorOnPopcornLeftDetector(object sender, PopcornDetectorEventArgs args)
    {
      if (State == LevelStateManagerState.Finished)
        return;

      // Each popcorn is recorded once, and only if it is above the detector as it leaves, so
      // popcorn falling down through a detector is not recorded.
      if (!_popcornsThatLeftPot.Contains(args.Popcorn))
      {
        if (args.Popcorn.transform.position.y > args.PopcornDetector.transform.position.y)
          _popcornsThatLeftPot.Add(args.Popcorn);
      }
    }

    private void TableOnSpilledPopcornDetected(object sender, SpillDetectionEventArgs spillDetectionEventArgs)
    {
      if (State == LevelStateManagerState.Finished)
        return;

      // Popcorn never seen leaving the pot upward does not count as spilled.
      if (!_popcornsThatLeftPot.Contains(spillDetectionEventArgs.Obj))
        return;

      if (!_spilledObjects.Contains(spillDetectionEventArgs.Obj))
      {
        int previousSpilledPopcorns = _spilledObjects.Count;
        _spilledObjects.Add(spillDetectionEventArgs.Obj);

        // A new spill restarts the stability hold from zero.
        _passedHoldTime = 0.0f;

        if (SpilledObjectsCountChanged != null)
          SpilledObjectsCountChanged(this, new ValueChangedEventArgs(previousSpilledPopcorns, _spilledObjects.Count));
      }
    }
    
    /// <summary>
    /// Pot covers skip the left-pot check and go into the same list, so a fallen cover counts
    /// towards the three-object limit and also restarts the hold.
    /// </summary>
    private void TableOnPotCoverDetected(object sender, SpillDetectionEventArgs spillDetectionEventArgs)
    {
      if (State == LevelStateManagerState.Finished)
        return;

      if (!_spilledObjects.Contains(spillDetectionEventArgs.Obj))
      {
        int previousSpilledPopcorns = _spilledObjects.Count;
        _spilledObjects.Add(spillDetectionEventArgs.Obj);

        _passedHoldTime = 0.0f;

        if (SpilledObjectsCountChanged != null)
          SpilledObjectsCountChanged(this, new ValueChangedEventArgs(previousSpilledPopcorns, _spilledObjects.Count));
      }
    }

    /// <summary>
    /// Counts every event without checking the sender, so Update compares a raw event count with
    /// the detector count.
    /// </summary>
    private void PopcornDetectorOnVerification(object sender, EventArgs eventArgs)
    {
      if (State == LevelStateManagerState.Finished)
        return;

      _successfulPopcornDetectors++;
    }

    private void HidePopcornDetectors()
    {
      if (_pot != null && _pot.PopcornDetectors != null)
      {
        foreach (PopcornDetector popcornDetector in _pot.PopcornDetectors)
        {
          popcornDetector.Visualizer.Hide();
        }
      }
    }

    /// <summary>
    /// Runs half a second after BeginDetection and marks only the detectors that have not yet
    /// verified.
    /// </summary>
    private void ShowMissingPopcornDetectors()
    {
      if (_pot != null && _pot.PopcornDetectors != null)
      {
        foreach (PopcornDetector popcornDetector in _pot.PopcornDetectors)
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
      foreach (SpillDetector spillDetector in _spillDetectors)
      {
        spillDetector.gameObject.SetActive(true);
      }
    }

    /// <summary>
    /// Every 0.5 s while detecting, declares a stalemate when there is at least one popcorn, none
    /// is awake, none is an unpopped kernel, and some detector has still not verified; the loop
    /// stops after setting the flag. E.g. if all popcorn is asleep and popped with one detector
    /// unverified, the next Update ends the level with InsuffiecentPopcorn.
    /// </summary>
    private IEnumerator CheckStalemate()
    {
      while (State == LevelStateManagerState.AwaitingDetection)
      {
        if (PopcornManager.Popcorns.Count > 0)
        {
          bool allPopcornsAsleep = true;
          bool kernelDetected = false;

          // Stops at the first awake popcorn or the first sleeping unpopped kernel; either one
          // rules out a stalemate on this pass.
          foreach (Popcorn popcorn in PopcornManager.Popcorns)
          {
            if (popcorn.Rigidbody.IsAwake())
            {
              allPopcornsAsleep = false;
              break;
            }
            else if (!popcorn.IsPopped)
            {
              kernelDetected = true;
              break;
            }
          }

          if (allPopcornsAsleep && !kernelDetected)
          {
            bool anyDetectorsNotTurnedOn = false;

            foreach (PopcornDetector detector in _pot.PopcornDetectors)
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
  }
}
