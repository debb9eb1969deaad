// The ad service's stand-in (GoogleMobileAds): there is no ad network here, so the example and the
// tests play it, and the player's touch on an ad, through the IAdListener methods; each raises its
// event.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class BannerView : IAdListener
    {
        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        /// <summary>
        /// Loading does nothing here, unlike the real library, which requests an ad over the
        /// network. A banner loads, fails or opens only when one of its FireAd methods is called.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            Console.WriteLine("banner shown");
        }

        public void Destroy()
        {
            Console.WriteLine("banner destroyed");
        }

        public void Hide()
        {
            Console.WriteLine("banner hidden");
        }

        public void FireAdLoaded()
        {
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void FireAdFailedToLoad(string message)
        {
            AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = message });
        }

        public void FireAdOpened()
        {
            AdOpened?.Invoke(this, EventArgs.Empty);
        }

        public void FireAdClosing()
        {
        }

        public void FireAdClosed()
        {
        }

        public void FireAdLeftApplication()
        {
        }
    }

    public class InterstitialAd : IAdListener
    {
        bool loaded;

        public event EventHandler<EventArgs> AdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
        }

        // True from FireAdLoaded until Show.
        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            Console.WriteLine("interstitial shown");
        }

        public void Destroy()
        {
            Console.WriteLine("interstitial destroyed");
        }

        public void FireAdLoaded()
        {
            loaded = true;
        }

        public void FireAdFailedToLoad(string message)
        {
        }

        public void FireAdOpened()
        {
        }

        public void FireAdClosing()
        {
        }

        public void FireAdClosed()
        {
            AdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void FireAdLeftApplication()
        {
        }
    }
}
