namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for handling an in app purchase event.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Function to indicate to the plugin that the product was purchased.
        /// </summary>
        void FinishPurchase();

        /// <value>
        /// The product id for the in app purchase item.
        /// </value>
        string ProductId { get; }
    }
}
