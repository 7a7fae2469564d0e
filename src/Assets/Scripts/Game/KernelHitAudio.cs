/*
 * Plays a kernel's collision sounds: one hit against a pot body, which then silences the kernel,
 * and at most one hit against another kernel, both gated by a start delay, a speed threshold and a
 * shared minimum interval.
 */
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Game
{
  internal class KernelHitAudio : MonoBehaviour
  {
    public AudioClipPack MetalHitAudioPack;
    public AudioClipPack SelfHitAudioPack;

    public AudioSource MetalHitAudioSource;
    public AudioSource SelfHitAudioSource;

    public float PlayInterval = 0.05f;
    public float VelocitySoundLimit = 0.05f;
    public float StartDelay = 0.6f;

    /// <summary>
    /// Static, so the interval is shared by all kernels: with 0.05 s, at most 20 hit sounds a
    /// second start across all of them.
    /// </summary>
    private static float _lastPlayTime;
    private float _startTime;
    private bool _playedSelfHit;

    public void Start()
    {
      _startTime = Time.time;
    }

    public void OnCollisionEnter2D(Collision2D coll)
    {
      // Collisions within StartDelay seconds of spawning, or after the component is disabled, make
      // no sound.
      if (!enabled || Time.time - _startTime < StartDelay)
      {
        return;
      }

      if (Time.time - _lastPlayTime >= PlayInterval)
      {
        // Collisions with a relative speed at or below VelocitySoundLimit make no sound.
        if (coll.relativeVelocity.magnitude > VelocitySoundLimit)
        {
          AudioClip clip;
          if (coll.collider.gameObject.CompareTag("PotBody"))
          {
            // A single-clip pack skips the random pick; otherwise Random.Range with int bounds
            // picks an index from 0 to Count minus 1.
            if (MetalHitAudioPack.AudioClips.Count == 1)
            {
              clip = MetalHitAudioPack.AudioClips[0];
            }
            else
            {
              clip = MetalHitAudioPack.AudioClips[Random.Range(0, MetalHitAudioPack.AudioClips.Count)];
            }
            _lastPlayTime = Time.time;
            MetalHitAudioSource.clip = clip;
            MetalHitAudioSource.Play();
            // After its first metal hit the component disables itself, so the kernel makes no
            // more sound.
            enabled = false;
          }
          else if (!_playedSelfHit && coll.collider.gameObject.CompareTag("Kernel"))
          {
            // Self hits don't disable the component, so a later pot hit can still play.
            if (SelfHitAudioPack.AudioClips.Count ==1)
            {
              clip = SelfHitAudioPack.AudioClips[0];
            }
            else
            {
              clip = SelfHitAudioPack.AudioClips[Random.Range(0, SelfHitAudioPack.AudioClips.Count)];
            }
            _playedSelfHit = true;
            _lastPlayTime = Time.time;
            SelfHitAudioSource.clip = clip;
            SelfHitAudioSource.Play();
          }
        }
      }
    }
  }
}
