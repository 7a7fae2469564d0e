/*
 * Draws the stability-check progress bar with a ticking clock sound and plays a success flourish
 * when a level is passed. Update polls FillEvaluationManager every frame for progress, while three
 * handlers set up in Awake deal with level end, stopping audio and pitch. The success sequence
 * takes over the bar while it runs, and Update leaves the bar alone until it ends.
 */
using Assets.Scripts.SkinUtils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game
{
  internal class LevelProgressMeter : MonoBehaviour
  {
    public SkinAssetsManager SkinAssetsManager;
    public FillEvaluationManager FillEvaluationManager;
    public Image BackgroundImage;
    public Image ProgressBarImage;
    public Image FlashImage;

    public AudioSource AudioSource;

    private Tween _pitchTween;
    private Sequence _scaleSequence;
    private Color _backgroundDefaultColor;

    public void Awake()
    {
      // The default background color must be stored before ResetVisuals, which restores it.
      _backgroundDefaultColor = BackgroundImage.color;
      ResetVisuals();
      FillEvaluationManager.LevelFinished += (sender, args) =>
                                             {
                                               // Resetting first kills any earlier success
                                               // sequence, so a new one starts from clean visuals;
                                               // a failed level only gets the reset.
                                               ResetVisuals();
                                               if (args.DidPassEvaluation)
                                               {
                                                 ProgressBarImage.fillAmount = 1;
                
                                                 transform.localScale = new Vector3(1.3f, 1.3f, 1);
                                                 FlashImage.color = Color.white;

                                                 // Scale-back and flash fade run together for 0.3 s,
                                                 // then after a 1 s delay the bar fades out over 1 s,
                                                 // so the whole sequence lasts 2.3 s before
                                                 // ResetVisuals.
                                                 _scaleSequence = DOTween.Sequence();
                                                 _scaleSequence.Insert(0,
                                                                       DOTween.To(() => transform.localScale,
                                                                                  value => transform.localScale = value, Vector3.one, 0.3f)
                                                                              .SetEase(Ease.OutQuad));
                                                 _scaleSequence.Insert(0,
                                                                       DOTween.ToAlpha(() => FlashImage.color, value => FlashImage.color = value,
                                                                                       0, 0.3f).SetEase(Ease.OutQuad));
                                                 _scaleSequence.Append(
                                                   DOTween.ToAlpha(() => ProgressBarImage.color, value => ProgressBarImage.color = value, 0, 1)
                                                          .SetEase(Ease.OutQuad).SetDelay(1));
                                                 _scaleSequence.OnComplete(ResetVisuals);
                                               }
                                             };
      FillEvaluationManager.StateChanged += (sender, args) =>
                                            {
                                              // The clock stops as soon as the state leaves
                                              // CheckingStability.
                                              if (FillEvaluationManager.State != FillEvaluationManagerState.CheckingStability &&
                                                  AudioSource.isPlaying)
                                              {
                                                AudioSource.Stop();
                                              }
                                            };
      FillEvaluationManager.StabilityCheckTimeScaleChanged += (sender, args) =>
                                                              {
                                                                // Pitch follows the stability time scale only while
                                                                // the clock plays.
                                                                if (AudioSource.isPlaying)
                                                                {
                                                                  ChangePitch(FillEvaluationManager.StabilityTimeScale);
                                                                }
                                                              };
    }

    public void Update()
    {
      // Update overrides fillAmount every frame; outside the stability check it puts the bar back
      // to 0 and the background to its default, unless the success tween runs.
      if (FillEvaluationManager.State == FillEvaluationManagerState.CheckingStability)
      {
        // With a default background alpha of 0.2 and progress 0.5, the background alpha becomes
        // 0.2 + (0.5882353 - 0.2) × 0.5, about 0.39.
        ProgressBarImage.fillAmount = Mathf.Clamp01(FillEvaluationManager.GetStabilityProgressNormalized());
        BackgroundImage.color = new Color(_backgroundDefaultColor.r, _backgroundDefaultColor.g, _backgroundDefaultColor.b,
                                          Mathf.Lerp(_backgroundDefaultColor.a, 0.5882353f, ProgressBarImage.fillAmount));
        // The clock clip is taken from the active skin each time playback restarts.
        if (!AudioSource.isPlaying)
        {
          AudioSource.clip = SkinAssetsManager.ActiveInstantiator.ClockAudioClip;
          AudioSource.Play();
        }
      }
      else if (_scaleSequence == null || !_scaleSequence.IsActive())
      {
        ProgressBarImage.fillAmount = 0;
        BackgroundImage.color = _backgroundDefaultColor;
      }
    }

    private void ChangePitch(float pitch)
    {
      // Killing the previous pitch tween keeps two tweens from fighting; each new target is
      // reached in 0.2 s.
      if (_pitchTween != null && _pitchTween.IsActive())
      {
        _pitchTween.Kill();
      }
      _pitchTween = DOTween.To(() => AudioSource.pitch, value => AudioSource.pitch = value, pitch, 0.2f)
                           .SetEase(Ease.InOutQuad);
    }

    /// <summary>
    /// Restores the bar, flash and background to their idle look; called from Awake, on each level
    /// end and after the success sequence.
    /// </summary>
    private void ResetVisuals()
    {
      if (_scaleSequence != null && _scaleSequence.IsActive())
      {
        _scaleSequence.Kill();
      }
      ProgressBarImage.color = Color.white;
      ProgressBarImage.fillAmount = 0;
      FlashImage.color = new Color(1, 1, 1, 0);
      BackgroundImage.color = _backgroundDefaultColor;
    }
  }
}
