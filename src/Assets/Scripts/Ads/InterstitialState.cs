/*
 * Four load states for an interstitial: not started, loading, loaded, failed.
 */
namespace Assets.Scripts.Ads
{
    internal enum InterstitialState
    {
        Uninitialized,
        Loading,
        Loaded,
        Failed
    }
}
