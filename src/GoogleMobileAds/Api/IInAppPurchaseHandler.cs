namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for publishers to implement to handle in app purchase events.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Called when an in app purchase is initiated.
        /// </summary>
        /// <param name="result"> The result of the purchase.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Called when checking that a purchase is valid.
        /// </summary>
        /// <param name="sku"> The product inquestion.</param>
        /// <returns>
        /// true if the purchase is valid, false otherwise.</returns>
        bool IsValidPurchase(string sku);

        /// <value>
        /// The public that is used to check a purchases signature.
        /// </value>
        string AndroidPublicKey { get; }
    }
}
