namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for handling fulfillment for the default in-app purchase type.
    /// This does not need to be implemented unless in-app purchases should be handled by something other than Unity IAB.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Called to complete a purchase started by a mediation adapter.
        /// </summary>
        /// <param name="result">Result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Returns whether this purchase is valid.  Cancel the purchase if it is not.
        /// </summary>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// If set to non-null, will do a signature generation check to ensure the integrity of the purchase.  Should only used when doing app-side verification.
        /// </summary>
        string AndroidPublicKey
        { get; }
    }
}
