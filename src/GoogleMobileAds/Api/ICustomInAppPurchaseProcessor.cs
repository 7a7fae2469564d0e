namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for ad unit-provided custom in-app purchase processor. The processor
    /// has to support all in-app products that an ad for its ad unit may offer.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Called by mediation adapter to initiate a purchase.
        /// <param name="purchase">The associated purchase object.</param>
        /// </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
