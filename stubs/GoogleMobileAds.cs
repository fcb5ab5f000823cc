// Stand-in for Google Mobile Ads (namespace GoogleMobileAds.Api): no ad network; a load is remembered
// and showing an ad prints its id. A loaded banner shows itself; an interstitial object and a loaded
// rewarded video are used up by one showing. Only what src/ calls.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddExtra(string key, string value)
            {
                return this;
            }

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

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;
        bool shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Show();
        }

        public void Show()
        {
            if (!shown)
                Console.WriteLine("AdMob banner " + adUnitId + " at " + position);
            shown = true;
        }

        public void Hide()
        {
            if (shown)
                Console.WriteLine("AdMob banner hidden");
            shown = false;
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded, used;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        /// <summary>
        /// Nothing here raises it: a load never fails.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad
        {
            add { }
            remove { }
        }

        public void LoadAd(AdRequest request)
        {
            loaded = !used;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Uses the object up: it loads no other ad.
        /// </summary>
        public void Show()
        {
            Console.WriteLine("AdMob interstitial " + adUnitId);
            loaded = false;
            used = true;
        }
    }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        string loadedId;

        RewardBasedVideoAd()
        {
        }

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Loads a video when the id is not empty; an empty one leaves none loaded.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId)
        {
            loadedId = adUnitId;
        }

        public bool IsLoaded()
        {
            return !string.IsNullOrEmpty(loadedId);
        }

        /// <summary>
        /// Plays the loaded video to its end, uses it up, rewards and closes.
        /// </summary>
        public void Show()
        {
            if (!IsLoaded())
                return;
            Console.WriteLine("AdMob rewarded " + loadedId);
            loadedId = null;
            if (OnAdRewarded != null)
                OnAdRewarded(this, new Reward());
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }
    }

    public class Reward : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
