// Ads stand-in: an interstitial that loads at once and closes when shown; tests count the shows.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public static int shownCount;

        private bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable CS0067
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore CS0067

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            shownCount++;
            // Raised before Show returns; the real ad raises it only once the user dismisses it.
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
