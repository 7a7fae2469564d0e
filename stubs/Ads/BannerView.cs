// Stands in for the mobile ads SDK's banner (GoogleMobileAds.Api): a banner that prints when it is shown or hidden;
// like an ad SDK, it has no fill when loaded without a network, and then shows nothing.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private bool _loaded;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            _loaded = Application.internetReachability != NetworkReachability.NotReachable;
        }

        public void Show()
        {
            if (_loaded)
            {
                Debug.Log("[Ads] banner shown");
            }
        }

        public void Hide()
        {
            if (_loaded)
            {
                Debug.Log("[Ads] banner hidden");
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();

        private AdSize()
        {
        }
    }

    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
