/*
 * Plays the pot cover's impact sounds: one random clip for its first hard hit on the table and one
 * for its first hard hit on the pot body. Each sound plays at most once for each component
 * instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game
{
    public class PotCoverCollisionEventArgs : System.EventArgs
    {
        public PotCoverCollisionEventArgs(GameObject colliderGameObject)
        {
            ColliderGameObject = colliderGameObject;
        }

        /// <summary>
        /// Game object that the cover collided with.
        /// </summary>
        public GameObject ColliderGameObject { get; private set; }
    }

    public class PotCover : MonoBehaviour
    {
        private AudioSource _audioSource;
        private bool _playedTableHit = false;
        private bool _playedPotBodyHit = false;
        private List<AudioClip> _tableAudioHits;
        private List<AudioClip> _potAudioHits;

        public PolygonCollider2D PolyCollider { get; private set; }
        public Rigidbody2D Rigidbody2D { get; private set; }

        public void Awake()
        {
            _audioSource = GetComponent<AudioSource>();
            PolyCollider = GetComponent<PolygonCollider2D>();
            Rigidbody2D = GetComponent<Rigidbody2D>();
            // Clips are loaded by name from Resources; a missing asset leaves a null entry in the
            // list.
            _tableAudioHits = new List<AudioClip>() { Resources.Load<AudioClip>("CoverHit1"), Resources.Load<AudioClip>("CoverHit2"), Resources.Load<AudioClip>("CoverHit3") };
            _potAudioHits = new List<AudioClip>() { Resources.Load<AudioClip>("LightCoverHit1"), Resources.Load<AudioClip>("LightCoverHit2"), Resources.Load<AudioClip>("LightCoverHit3") };
        }

        public void OnCollisionEnter2D(Collision2D coll)
        {
            // Ignores contacts slower than 1 unit per second, and every contact once both sounds
            // have played.
            if ((_playedPotBodyHit && _playedTableHit) || coll.relativeVelocity.magnitude < 1)
            {
                return;
            }

            // The table check comes first; a single contact plays at most one sound.
            if (!_playedTableHit && coll.gameObject.CompareTag("Table"))
            {
                // The int Range excludes Count, so any of the three clips can be chosen.
                _audioSource.clip = _tableAudioHits.Count == 1
                    ? _tableAudioHits[0]
                    : _tableAudioHits[Random.Range(0, _tableAudioHits.Count)];
                _audioSource.Play();

                _playedTableHit = true;
            }
            else if (!_playedPotBodyHit && coll.gameObject.CompareTag("PotBody"))
            {
                _audioSource.clip = _potAudioHits.Count == 1
                    ? _potAudioHits[0]
                    : _potAudioHits[Random.Range(0, _potAudioHits.Count)];
                _audioSource.Play();

                _playedPotBodyHit = true;
            }
        }
    }
}
