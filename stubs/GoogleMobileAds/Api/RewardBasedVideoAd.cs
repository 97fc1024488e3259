// Ads stand-in: a rewarded video that loads at once and pays the reward the host set for it.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public static Reward hostReward;

        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
#pragma warning disable CS0067
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore CS0067
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
            // Raised before LoadAd returns; the real ad raises it later, once the network load
            // completes.
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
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
            if (hostReward != null)
            {
                OnAdRewarded?.Invoke(this, hostReward);
            }
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
