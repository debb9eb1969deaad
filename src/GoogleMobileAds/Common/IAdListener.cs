using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Has one method per ad lifecycle event. FireAdClosing comes before FireAdClosed, and a
    /// failure arrives as a message string.
    /// </summary>
    internal interface IAdListener
    {
        // Gets called when an ad is received and loaded successfully.
        void FireAdLoaded();

        // Gets called when an ad failed to load with a specific failure reason.
        void FireAdFailedToLoad(string message);

        // Gets called when an ad is opened and overlays the application.
        void FireAdOpened();

        // Gets called just before the ad closes and returns control to the
        // application.
        void FireAdClosing();

        // Gets called when the ad closes and control is returned to the
        // application.
        void FireAdClosed();

        // Gets called when the user has clicked on an ad that will launch another
        // application (such as the App Store), backgrounding the current
        // application.
        void FireAdLeftApplication();
    }
}
