namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Possible purchase-resolution statuses. This signals whether the publisher
    /// was able to successfully process the purchase attempt. Failure would
    /// indicate some form of error during their processing, the other three states
    /// are all normal responses. Their billing system supports all the in-app
    /// products offered by mediation adapters on their inventory.
    /// </summary>
    public enum PurchaseResolutionType 
    {
        Failure,
        Success,
        /// <summary>
        /// Cancelled and InvalidProduct tell the adapter the purchase will not be processed.
        /// Failure means processing itself erred.
        /// </summary>
        Cancelled,
        InvalidProduct
    }
}
