/*
 * Turns a press on the active pot into a stream of popcorn kernels. Touch events from
 * TouchDetector move a three-state machine (Idle, Spawning, Finished). While the state is
 * Spawning, Update adds one kernel per SpawnInterval at the press position, mapped into the pot's
 * spawn regions. It turns chosen kernels burnt or giant, following index lists that Reset draws
 * for each round. A fading kernel-flow sound follows spawning, and the StartedSpawning,
 * FinishedSpawning and SpawnPositionRefused events report each outcome; Reset must supply a pot
 * before any press can start spawning.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.SkinUtils;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Game
{
    class PopcornManager : MonoBehaviour
    {
        public SkinAssetsManager SkinAssetsManager;
        public AudioSource KernelFlowAudioSource;
        public AudioSource PlopAudioSource;
        public TouchDetector TouchDetector;
        public ActivePotManager ActivePotManager;
        /// <summary>
        /// Minimum seconds between spawns; Update adds at most one kernel per frame, so values
        /// shorter than a frame behave like one kernel per frame.
        /// </summary>
        public float SpawnInterval = 1f / 60f;
        /// <summary>
        /// Chance of success for each of the one or two draws Reset makes when picking giant-kernel
        /// indices.
        /// </summary>
        [Range(0, 1)]
        public float GiantMutatorProbability = 0.2f;
        /// <summary>
        /// Seconds that spawning halts after a giant kernel appears; Update counts it down.
        /// </summary>
        public float GiantMutatorPause = 0.3f;

        /// <summary>
        /// Chance, rolled once per Reset, that the round contains burnt kernels.
        /// </summary>
        [Range(0, 1)]
        public float BurntKernelsProbability = 0.2f;

        /// <summary>
        /// Reset picks a ratio between this and BurntKernelsMaxRatio and turns that share of
        /// MaxPopcorns into burnt-kernel indices.
        /// </summary>
        [Range(0, 1)]
        public float BurntKernelsMinRatio = 0.1f;

        [Range(0, 1)]
        public float BurntKernelsMaxRatio = 0.35f;

        public List<Popcorn> Popcorns { get; private set; }

        /// <summary>
        /// Set when a giant kernel spawned this round; Reset clears it.
        /// </summary>
        public bool AddedLargePopcorn { get; private set; }
        /// <summary>
        /// Set when a burnt kernel spawned this round; Reset clears it.
        /// </summary>
        public bool AddedDudPopcorn { get; private set; }

        private Pot _pot;
        private float _lastSpawn;
        private PopcornManagerState _state;
        private float _pauseRemaining;
        /// <summary>
        /// Volume set on the AudioSource at Awake; PlayFlowSound fades up to this value.
        /// </summary>
        private float _kernelFlowMaxVolume;
        private Tween _audioTween;
        /// <summary>
        /// Lets MuteFlowSound start its fade once, instead of restarting it on every frame that
        /// spawning is halted.
        /// </summary>
        private bool _isAudioMuted;
        private bool _isBurntModeOn;
        /// <summary>
        /// Kept sorted ascending; the front entry is compared with Popcorns.Count, so a kernel is
        /// mutated once the count reaches that entry, and then the entry is removed.
        /// </summary>
        private List<int> _giantMutatorsSpawnIndices = new List<int>(2);
        private List<int> _burntKernelsSpawnIndices = new List<int>(200);
        /// <summary>
        /// Used as the spawn position when the press leaves every spawn region after at least one
        /// kernel exists.
        /// </summary>
        private Vector2 _lastValidSpawnPos;
        /// <summary>
        /// Counts only non-burnt kernels, and this count, not Popcorns.Count, is what Update checks
        /// against MaxPopcorns.
        /// </summary>
        private int _popcornsThatCanPop;
        /// <summary>
        /// Optional area for presses off desktop; while null, any press is accepted there.
        /// </summary>
        private Collider2D _touchDetectionArea;
        public event EventHandler StartedSpawning;
        public event EventHandler FinishedSpawning;
        public event EventHandler SpawnPositionRefused;

        public void Awake()
        {
            Popcorns = new List<Popcorn>(GlobalConstants.MaxPopcorns);
            _kernelFlowMaxVolume = KernelFlowAudioSource.volume;

            TouchDetector.TouchStarted += (sender, args) =>
            {
                // Presses count only from Idle with a pot set, so after Finished nothing spawns
                // until Reset.
                if (_state == PopcornManagerState.Idle && _pot != null)
                {
                    // On desktop the press must fall inside one of the pot's spawn regions;
                    // elsewhere the raw press is tested against the detection area, because
                    // GetSpawnPressPosition remaps its x.
                    if (Helper.IsOnDesktopPlatform())
                    {
                        var touchPressPos = GetSpawnPressPosition();
                        Collider2D spawnArea = null;
                        foreach (var potSpawnRegion in _pot.SpawnRegions)
                        {
                            if (potSpawnRegion.OverlapPoint(touchPressPos))
                            {
                                spawnArea = potSpawnRegion;
                                break;
                            }
                        }
                        if (spawnArea == null)
                        {
                            if (SpawnPositionRefused != null)
                            {
                                SpawnPositionRefused(this, EventArgs.Empty);
                            }
                            return;
                        }
                    }
                    else if (_touchDetectionArea != null && !_touchDetectionArea.OverlapPoint(TouchDetector.GetPressPosition()))
                    {
                        if (SpawnPositionRefused != null)
                        {
                            SpawnPositionRefused(this, EventArgs.Empty);
                        }
                        return;
                    }
                   
                    _state = PopcornManagerState.Spawning;
                    PlayFlowSound();
                    if (StartedSpawning != null)
                    {
                        StartedSpawning(this, EventArgs.Empty);
                    }
                }
            };

            TouchDetector.TouchEnded += (sender, args) =>
            {
                if (_state == PopcornManagerState.Spawning)
                {
                    MuteFlowSound();
                    // More than five kernels ends the round. A release with five or fewer returns
                    // to Idle, so the next press keeps adding to the same list.
                    if (Popcorns.Count > 5)
                    {
                        _state = PopcornManagerState.Finished;
                        if (FinishedSpawning != null)
                        {
                            FinishedSpawning(this, EventArgs.Empty);
                        }
                    }
                    else
                    {
                        _state = PopcornManagerState.Idle;
                    }
                }
            };
        }

        public void Update()
        {
            if (_pauseRemaining > 0)
            {
                _pauseRemaining -= Time.deltaTime;
            }

            // Spawning halts when the state is not Spawning, during a giant pause, or once
            // MaxPopcorns kernels that can pop exist; each case fades the flow sound out.
            if (_state != PopcornManagerState.Spawning || _pauseRemaining > 0 || _popcornsThatCanPop >= GlobalConstants.MaxPopcorns)
            {
                MuteFlowSound();
            }
            else
            {
                if (Time.time - _lastSpawn >= SpawnInterval)
                {
                    var touchPressPos = GetSpawnPressPosition();
                    Collider2D spawnArea = null;
                    foreach (var potSpawnRegion in _pot.SpawnRegions)
                    {
                        if (potSpawnRegion.OverlapPoint(touchPressPos))
                        {
                            spawnArea = potSpawnRegion;
                            break;
                        }
                    }

                    // Before the first kernel there is no last valid position, so a press outside
                    // every region waits without spawning.
                    if (spawnArea == null && Popcorns.Count == 0)
                    {
                        MuteFlowSound();
                        return;
                    }

                    PlayFlowSound();

                    _pot.SpawnPoint.position = spawnArea == null ? _lastValidSpawnPos : touchPressPos;
                    _lastValidSpawnPos = _pot.SpawnPoint.position;

                    var newPopcorn = SkinAssetsManager.ActiveInstantiator.PopcornSpawner.GetPopcornInstance();
                    newPopcorn.transform.SetParent(transform);

                    // Burnt wins over giant on the same spawn. Duplicate indices burn consecutive
                    // kernels: with the list [3,3,7], spawns at counts 3 and 4 both burn, because
                    // each spawn removes only the front entry, and the next burn comes at count 7.
                    if (_isBurntModeOn && _burntKernelsSpawnIndices.Count > 0 && Popcorns.Count >= _burntKernelsSpawnIndices[0])
                    {
                        newPopcorn.Burn();
                        _burntKernelsSpawnIndices.RemoveAt(0);
                        AddedDudPopcorn = true;
                    }
                    else if (_pot.IsGiantPopcornAllowed && _pot.SizeScaler >= 0.8f && _giantMutatorsSpawnIndices.Count > 0 && Popcorns.Count >= _giantMutatorsSpawnIndices[0])
                    {
                        AddedLargePopcorn = true;
                        newPopcorn.Enlarge();
                        _pauseRemaining = GiantMutatorPause;
                        MuteFlowSound();
                        _giantMutatorsSpawnIndices.RemoveAt(0);
                        PlopAudioSource.Play();
                    }

                    // The type is checked after Burn, so burnt kernels do not use up the
                    // MaxPopcorns cap.
                    if (newPopcorn.Type != PopcornType.Burnt)
                    {
                        _popcornsThatCanPop++;
                    }
                    Popcorns.Add(newPopcorn);
                    _lastSpawn = Time.time;

                    // Keeps the instance's own z and adds a jitter of up to 0.01 on x and y.
                    newPopcorn.transform.position = new Vector3(_pot.SpawnPoint.position.x, _pot.SpawnPoint.position.y, newPopcorn.transform.position.z) + new Vector3(Random.Range(0, 0.01f), Random.Range(0, 0.01f), 0);
                }
            }
        }

        public void Reset(Pot pot)
        {
            _isBurntModeOn = BurntKernelsProbability > 0 && Random.Range(0f, 1f) <= BurntKernelsProbability;
            if (_isBurntModeOn)
            {
                 // With a ratio of 0.2, count is a fifth of MaxPopcorns, truncated. The indices
                 // are drawn from 0 to MaxPopcorns-1 with repeats allowed, then sorted so spawns
                 // use them front first.
                 var ratio = Random.Range(BurntKernelsMinRatio, BurntKernelsMaxRatio);
                _burntKernelsSpawnIndices.Clear();
                var count = (int)(ratio*GlobalConstants.MaxPopcorns);
                for (int i = 0; i < count; i++)
                {
                    _burntKernelsSpawnIndices.Add(Random.Range(0, GlobalConstants.MaxPopcorns));
                }
                _burntKernelsSpawnIndices.Sort();
            }
            AddedDudPopcorn = false;
            AddedLargePopcorn = false;
            _state = PopcornManagerState.Idle;
            // Popcorns is null if Reset runs before Awake.
            if (Popcorns != null)
            {
                Popcorns.Clear();
            }
            _popcornsThatCanPop = 0;
            _lastSpawn = 0;
            _pot = pot;
            _giantMutatorsSpawnIndices.Clear();
            // The integer Random.Range excludes its upper bound, so this gives one or two draws
            // and yields zero to two giant indices in 0..39.
            var mutatorCount = Random.Range(1, 3);
            for (int i = 0; i < mutatorCount; i++)
            {
                if (GiantMutatorProbability > 0 && Random.Range(0f, 1f) <= GiantMutatorProbability)
                {
                    _giantMutatorsSpawnIndices.Add(Random.Range(0, 40));
                }
            }
            _giantMutatorsSpawnIndices.Sort();
        }

        public void SetTouchDetectionArea(Collider2D coll2D)
        {
            _touchDetectionArea = coll2D;
        }

        private enum PopcornManagerState
        {
            Idle,
            Spawning,
            Finished
        }

        private void MuteFlowSound()
        {
            if (_isAudioMuted)
            {
                return;
            }

            _isAudioMuted = true;
            if (_audioTween != null && _audioTween.IsActive())
            {
                _audioTween.Kill();
            }
            // Fades to silence over 0.1 s, then stops the source.
            _audioTween = DOTween.To(() => KernelFlowAudioSource.volume, (value) => KernelFlowAudioSource.volume = value, 0, 0.1f).SetEase(Ease.InOutQuad).OnComplete(() =>
            {
                KernelFlowAudioSource.Stop();
            });
        }

        private void PlayFlowSound()
        {
            // Does nothing while the sound is already audible. Otherwise it restarts from volume 0
            // and kills any mute fade first, because a killed DOTween tween skips OnComplete, so
            // the pending Stop never cuts off the new sound.
            if (!_isAudioMuted && KernelFlowAudioSource.isPlaying)
            {
                return;
            }

            _isAudioMuted = false;
            KernelFlowAudioSource.Play();
            KernelFlowAudioSource.volume = 0;
            if (_audioTween != null && _audioTween.IsActive())
            {
                _audioTween.Kill();
            }
            _audioTween = DOTween.To(() => KernelFlowAudioSource.volume, (value) => KernelFlowAudioSource.volume = value, _kernelFlowMaxVolume, 0.1f)
                .SetEase(Ease.InOutQuad);
        }

        private Vector2 GetSpawnPressPosition()
        {
            if (Helper.IsOnDesktopPlatform())
            {
                return TouchDetector.GetPressPosition();
            }

            // Off desktop, only the press x is used, as a fraction of the screen width around the
            // camera. For example, a press at the camera's x gives 0.5 and spawns at the middle of
            // TouchSpawnRegion; Lerp clamps presses beyond the screen to the region's edges. The
            // height always comes from the spawn point.
            var spawnPressWorldXPos = TouchDetector.GetPressPosition().x;
            return new Vector2(Mathf.Lerp(ActivePotManager.Pot.TouchSpawnRegion.bounds.min.x, ActivePotManager.Pot.TouchSpawnRegion.bounds.max.x, (spawnPressWorldXPos - Camera.main.transform.position.x + GlobalConstants.ScreenAreaInUnits.size.x / 2) / GlobalConstants.ScreenAreaInUnits.size.x), ActivePotManager.Pot.SpawnPoint.position.y);
        }
    }
}
