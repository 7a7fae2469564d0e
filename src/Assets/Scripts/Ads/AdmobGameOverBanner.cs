/*
 * Shows the shared AdMob banner while this component is enabled and hides it again when disabled,
 * but only when running on Android.
 */
using Assets.Scripts.Common;
using UnityEngine;

namespace Assets.Scripts.Ads
{
    class AdmobGameOverBanner : MonoBehaviour
    {
        public void OnEnable()
        {
            if (Helper.IsOnAndroid())
            {
                AdmobBannerManager.Instance.Show();
            }
        }

        public void OnDisable()
        {
            if (Helper.IsOnAndroid())
            {
                AdmobBannerManager.Instance.Hide();
            }
        }
    }
}
