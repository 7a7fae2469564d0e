/*
 * Pops a batch of kernels in random order along a timed curve. Pop shuffles the non-burnt kernels
 * and starts a tween that raises a target popped ratio to 1 - SlowPopsRatio. Each Update pops
 * enough kernels from the front of the list to reach that ratio. When the tween completes, a
 * coroutine pops what is left one at a time with random gaps, and StopPopping halts both stages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Game
{
    class PopcornPopper : MonoBehaviour
    {
        public float MaxPoppingDuration = 2.6f;
        [Range(0, 1)]
        public float SlowPopsRatio = 0.05f;

        private List<Popcorn> _popcornsToPop;
        /// <summary>
        /// Share of _totalPopcornsToPop that should have popped by now, driven by _poppingTween.
        /// </summary>
        private float _targetPoppedRatio;
        private Sequence _poppingTween;
        private bool _isSetToPop;
        private int _totalPopcornsToPop;

        public void Awake()
        {
            _popcornsToPop = new List<Popcorn>(GlobalConstants.MaxPopcorns);
        }

        public void Update()
        {
            if (!_isSetToPop)
            {
                return;
            }

            if (_popcornsToPop != null && _popcornsToPop.Count > 0)
            {
                // Count > 0 implies a nonzero total, so this division is safe. Example: 40 total
                // with 30 left gives 0.25; a target of 0.5 then pops ceil(0.25*40) = 10 kernels
                // this frame.
                var poppedPopcornRatio = (float)(_totalPopcornsToPop - _popcornsToPop.Count) / _totalPopcornsToPop;
                if (poppedPopcornRatio < _targetPoppedRatio)
                {
                    var popcornsToPopCount = (int)Math.Ceiling((_targetPoppedRatio - poppedPopcornRatio) * _totalPopcornsToPop);
                    for (int i = 0; i < popcornsToPopCount && _popcornsToPop.Count > 0; i++)
                    {
                        var popcorn = _popcornsToPop[0];
                        _popcornsToPop.RemoveAt(0);
                        popcorn.Pop();
                    }
                }
            }
            else
            {
                // Once the list is empty, Update stops checking; the list can also be emptied by
                // the coroutine.
                _isSetToPop = false;
            }
        }

        public void Pop(List<Popcorn> popcorns)
        {
            if (popcorns == null || popcorns.Count == 0)
            {
                return;
            }

            _isSetToPop = true;
            // Restarting clears any batch in progress, its tween and its coroutine, so the two
            // rounds never share a list.
            _popcornsToPop.Clear();
            _targetPoppedRatio = 0;
            if (_poppingTween != null && _poppingTween.IsActive())
            {
                _poppingTween.Kill();
            }
            StopCoroutine("PopRemainingPopcorns");

            foreach (var popcorn in popcorns)
            {
                if (popcorn.Type != PopcornType.Burnt)
                {
                    _popcornsToPop.Add(popcorn);
                }
            }
            // May be zero if every kernel is burnt. Then Update does nothing and the popping
            // duration becomes 0.
            _totalPopcornsToPop = _popcornsToPop.Count;

            //shuffle
            for (var i = 0; i < _popcornsToPop.Count; i++)
            {
                var tmp = _popcornsToPop[i];
                var r = Random.Range(i, _popcornsToPop.Count);
                _popcornsToPop[i] = _popcornsToPop[r];
                _popcornsToPop[r] = tmp;
            }

            var poppingDuration = GetPoppingDuration();

            _poppingTween = DOTween.Sequence();
            // Picks one of three curves. Case 0 reaches half in 30% of the time, then eases out to
            // the end; the others run one curve over the whole duration.
            switch (Random.Range(0, 3))
            {
                case 0:
                    _poppingTween.Append(DOTween.To(() => _targetPoppedRatio, value => _targetPoppedRatio = value, 0.5f, poppingDuration * 0.3f).SetEase(Ease.InBounce));
                    _poppingTween.Append(DOTween.To(() => _targetPoppedRatio, value => _targetPoppedRatio = value, 1 - SlowPopsRatio, poppingDuration * 0.7f).SetEase(Ease.OutExpo));
                    break;
                case 1:
                    _poppingTween.Append(DOTween.To(() => _targetPoppedRatio, value => _targetPoppedRatio = value, 1 - SlowPopsRatio, poppingDuration).SetEase(Ease.InBounce));
                    break;
                case 2:
                    _poppingTween.Append(DOTween.To(() => _targetPoppedRatio, value => _targetPoppedRatio = value, 1 - SlowPopsRatio, poppingDuration).SetEase(Ease.OutExpo));
                    break;
            }
            _poppingTween.OnComplete(() =>
            {
                // Started by name so StopCoroutine with the same string can halt it.
                StartCoroutine("PopRemainingPopcorns");
            });
        }

        public void StopPopping()
        {
            if (_poppingTween != null && _poppingTween.IsActive())
            {
               _poppingTween.Kill();
            }

            _isSetToPop = false;
            StopCoroutine("PopRemainingPopcorns");
        }
        
        private IEnumerator PopRemainingPopcorns()
        {
            // Each slow pop waits a random 0 to 20% of the popping duration.
            yield return new WaitForSeconds(Random.Range(0f, GetPoppingDuration() * 0.2f));
            while (_popcornsToPop.Count > 0)
            {
                var popcornToPop = _popcornsToPop[0];
                _popcornsToPop.RemoveAt(0);
                popcornToPop.Pop();
                yield return new WaitForSeconds(Random.Range(0f, GetPoppingDuration() * 0.2f));
            }
        }

        public float GetPoppingDuration()
        {
            // Grows linearly with the batch's share of MaxPopcorns and is capped at
            // MaxPoppingDuration. For example, half of MaxPopcorns gives 1.3 s with the default
            // 2.6.
            return Mathf.Lerp(0, MaxPoppingDuration, Mathf.Min((float)_totalPopcornsToPop / GlobalConstants.MaxPopcorns, 1));
        }
    }
}
