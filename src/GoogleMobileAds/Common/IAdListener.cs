namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Ad listener interface to fire events from the plugin's platform specific native code.
    /// </summary>
    internal interface IAdListener
    {
        void FireAdLoaded();
        void FireAdFailedToLoad(string message);
        void FireAdOpened();
        void FireAdClosing();
        void FireAdClosed();
        void FireAdLeftApplication();
    }
}
