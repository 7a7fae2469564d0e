using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary> Platform client for banner ads. </summary>
    internal interface IBannerClient
    {
        /// <summary> Raised when an ad has been loaded. </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary> Raised when an ad failed to load. </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary> Raised when an ad is opened. </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary> Raised when an ad is closed. </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary> Raised when an ad causes the user to leave the application. </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary> Creates a banner view for the given ad unit, size and position. </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary> Requests a new ad for the banner view. </summary>
        void LoadAd(AdRequest request);

        /// <summary> Shows the banner view. </summary>
        void ShowBannerView();

        /// <summary> Hides the banner view. </summary>
        void HideBannerView();

        /// <summary> Destroys the banner view. </summary>
        void DestroyBannerView();
    }
}
