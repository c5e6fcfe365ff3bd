namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for the mediation client to wrap its in-app purchase result in.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Finish the current in-app Purchase.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// The product ID of the in-app purchase.
        /// </summary>
        string ProductId { get; }
    }
}
