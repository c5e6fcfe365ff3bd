namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for the mediation client to forward in-app purchase events back
    /// to the game.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Callback to handle purchase events.
        /// </summary>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Query if you type of purchase is supported.
        /// </summary>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// The Android public key.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
