// Ads stand-in: a banner that keeps whether it is shown or destroyed; tests read the last one made.
using System;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public static BannerView last;

        public bool isShown;
        public bool isDestroyed;

#pragma warning disable CS0067
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore CS0067

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            last = this;
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            isShown = !isDestroyed;
        }

        public void Hide()
        {
            isShown = false;
        }

        public void Destroy()
        {
            isDestroyed = true;
            isShown = false;
        }
    }
}
