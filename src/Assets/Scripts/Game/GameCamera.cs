/*
 * Plays a game-over camera effect and toggles it. Grayscale and fisheye are switched on, fisheye
 * strength eases from 1 to 0 over EffectDuration, and the main camera zooms out two units and
 * eases back. The enable and disable methods only flip both effects' enabled flags and leave their
 * strengths as they are.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.SkinUtils;
using DG.Tweening;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace Assets.Scripts.Game
{
    class GameCamera : MonoBehaviour
    {
        public SkinAssetsInstantiator SkinAssetsInstantiator;
        public Grayscale Grayscale;
        public Fisheye Fisheye;
        public float EffectDuration = 6f;

        public void InitiateGameOverEffects()
        {
            Grayscale.enabled = true;
            Fisheye.enabled = true;
            Fisheye.strengthX = 1f;
            Fisheye.strengthY = 1f;
            // Ease.OutBack overshoots past 0 briefly before it settles. The lambda keeps X and Y
            // strength equal.
            DOTween.To(() => Fisheye.strengthX, value =>
            {
                Fisheye.strengthX = value;
                Fisheye.strengthY = value;
            }, 0, EffectDuration).SetEase(Ease.OutBack);

            var activeCamera = Camera.main;
            // The target is read after the +2, so the camera returns to its starting size. With
            // the default duration of 6, the zoom-in takes 2 seconds.
            activeCamera.orthographicSize += 2;
            DOTween.To(() => activeCamera.orthographicSize, value =>
            {
                activeCamera.orthographicSize = value;
            }, activeCamera.orthographicSize - 2, EffectDuration / 3).SetEase(Ease.OutQuad);
        }


        public void DisableEffects()
        {
            Grayscale.enabled = false;
            Fisheye.enabled = false;
        }

        public void EnableEffects()
        {
            Grayscale.enabled = true;
            Fisheye.enabled = true;
        }
    }
}
