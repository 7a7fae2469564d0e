using Assets.Scripts.Common;
using GoogleMobileAds.Api;
using UnityEngine;

namespace Assets.Scripts.Ads
{
    /// <summary>
    /// Owns the bottom banner, which exists on Android only; elsewhere Show and Hide do nothing.
    /// The banner is loaded hidden. Lives in the Init scene and is kept across scene loads; later
    /// copies destroy themselves.
    /// </summary>
    internal class AdmobBannerManager : MonoBehaviour
    {
        public string AdUnitId = "<BANNER_AD_UNIT_ID>";

        private BannerView _bannerView;

        public static AdmobBannerManager Instance { get; private set; }

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                if (IsSupported())
                {
                    _bannerView = new BannerView(AdUnitId, AdSize.Banner, AdPosition.Bottom);
                    _bannerView.LoadAd(new AdRequest.Builder().Build());
                    _bannerView.Hide();
                }
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        public bool IsSupported()
        {
            return Helper.IsOnAndroid();
        }

        public void Show()
        {
            if (_bannerView != null)
            {
                _bannerView.Show();
            }
        }

        public void Hide()
        {
            if (_bannerView != null)
            {
                _bannerView.Hide();
            }
        }
    }
}
