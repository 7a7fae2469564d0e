namespace GoogleMobileAds.Api
{
    /// <summary> Interface for callbacks from a CustomInAppPurchase object. </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary> Gets the product id of the associated in-app purchase. </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the resolution status of the associated in-app purchase based on
        /// the completion result. Passing in cancelled or invalid signals the mediation
        /// adapter reporting the in-app-purchase results, the publisher does not intend
        /// to process the purcahse. Note that there is no promise your callback will be
        /// called after calling this function. The purchase object may outlive this
        /// activity.
        /// </summary>
        /// <param name="resolution">The resolution type state.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
