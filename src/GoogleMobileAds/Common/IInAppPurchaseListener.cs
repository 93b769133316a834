namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// In app purchase listener interface to fire events from the plugin's platform specific native
    /// code.
    /// </summary>
    internal interface IInAppPurchaseListener
    {
        /// <summary>
        /// Called from the native plugin to notify the user on in app purchase event.
        /// </summary>
        /// <param name="result">An instance of the Soomla required class.</param>
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Called from the native plugin to validate an in app purchase event.
        /// </summary>
        /// <param name="sku">The sku of the purchased item.</param>
        /// <returns>True if the purchase is valid and false otherwise.</returns>
        bool FireIsValidPurchase(string sku);
    }
}
