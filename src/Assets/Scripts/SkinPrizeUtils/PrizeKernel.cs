/*
 * Plays the popcorn prize reveal on one image. After a short wait, the kernel swells in time with
 * a contract sound, then pops into the awarded skin's icon and raises Popped. ResetImage puts the
 * kernel sprite back so the same object can reveal again.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SkinPrizeUtils
{
    class PrizeKernel : MonoBehaviour
    {
        public Sprite Kernel;

        public Image Image;

        public AudioSource AudioSource;

        public AudioClip ContractAudioClip;

        public Ease KernelExpandEase = Ease.InOutElastic;

        public AudioClip PopAudioClip;

        public Ease PopEase = Ease.InOutElastic;

        public float KernelExpandDuration = 0.6f;

        public Vector3 PopScale = new Vector3(2f, 2f, 1f);

        public Vector3 ExpandScale = new Vector3(1.2f, 1.2f, 1f);

        public float PopDuration = 0.1f;

        public event EventHandler Popped;

        public void ResetImage()
        {
            Image.sprite = Kernel;
        }

        public void ExpandAndPop(Sprite skinIconSprite)
        {
            // The coroutine is started by method name, so this string must match
            // ExpandAndPopDelayed below.
            StartCoroutine("ExpandAndPopDelayed", skinIconSprite);
        }

        private IEnumerator ExpandAndPopDelayed(Sprite skinIconSprite)
        {
            yield return new WaitForSeconds(0.6f);
            AudioSource.clip = ContractAudioClip;
            AudioSource.Play();
            Image.transform.localScale = new Vector3(0.95f,0.95f,1f);

            // The swell lasts exactly as long as the contract clip, so the pop sound starts when
            // that clip ends.
            Image.transform.DOScale(ExpandScale, ContractAudioClip.length).SetEase(KernelExpandEase).OnComplete(() =>
            {
                AudioSource.Stop();
                AudioSource.clip = PopAudioClip;
                AudioSource.Play();
                Image.sprite = skinIconSprite;
                // Jumping to PopScale (2x by default) and easing back to 1 over PopDuration (0.1 s
                // by default) gives the burst effect.
                Image.transform.localScale = PopScale;
                Image.transform.DOScale(Vector3.one, PopDuration).SetEase(PopEase);
                // Raised after the icon is set, so listeners see the revealed skin.
                if (Popped != null)
                {
                    Popped(this, EventArgs.Empty);
                }
            });
        }
    }
}
