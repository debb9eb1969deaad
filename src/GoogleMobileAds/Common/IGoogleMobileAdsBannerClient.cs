using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// CreateBannerView must come first, since the other methods act on the view it creates.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        // Creates the banner view and sets the delegate.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows the ad on screen.
        void ShowBannerView();

        // Hides the ad from the screen.
        void HideBannerView();

        // Frees the banner view.
        void DestroyBannerView();
    }
}
