// Stand-in for the Google Mobile Ads SDK's full-screen ad (GoogleMobileAds.Api.InterstitialAd): no
// network, no real ads. It loads at once when LoadAd is called (raising OnAdLoaded; it never fails)
// and can be shown once after that. Each action is printed with the prefix "[ads]".
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
#pragma warning disable CS0067 // never raised: the stand-in interstitial always loads
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore CS0067

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Console.WriteLine("[ads] interstitial loaded (" + adUnitId + ")");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            // As with the real ad, one that has not loaded, or has already been shown, shows nothing.
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Console.WriteLine("[ads] interstitial shown");
        }
    }
}
