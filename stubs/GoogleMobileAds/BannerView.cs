// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no network, no real ads.
// A banner loads at once when LoadAd is called (raising OnAdLoaded; it never fails), is shown
// after loading, as the real banner is, Show/Hide toggle it and Destroy removes it. Each action is
// printed with the prefix "[ads]".
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
    }

    public class AdSize
    {
        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdSize size;
        readonly AdPosition position;

        public event EventHandler<EventArgs> OnAdLoaded;
#pragma warning disable CS0067 // never raised: the stand-in banner always loads
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore CS0067

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            size = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("[ads] banner loaded (" + adUnitId + ", " + size.Width + "x" + size.Height + ", " + position + ")");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
            Show();
        }

        public void Show()
        {
            Console.WriteLine("[ads] banner shown");
        }

        public void Hide()
        {
            Console.WriteLine("[ads] banner hidden");
        }

        public void Destroy()
        {
            Console.WriteLine("[ads] banner destroyed");
        }
    }
}
