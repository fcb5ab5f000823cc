// Stand-in for Google Mobile Ads (namespace GoogleMobileAds.Api): no ad network; a load is remembered
// and showing an ad prints its id. Only what src/ calls.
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

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            Console.WriteLine("AdMob banner " + adUnitId + " at " + position);
        }

        public void Hide()
        {
            Console.WriteLine("AdMob banner hidden");
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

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
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Uses the loaded ad up: IsLoaded is false until the next LoadAd.
        /// </summary>
        public void Show()
        {
            Console.WriteLine("AdMob interstitial " + adUnitId);
            loaded = false;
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

        /// <summary>
        /// Loads a video when the id is not empty; an empty one leaves none loaded.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId)
        {
            loadedId = adUnitId;
        }

        public void Show()
        {
            if (string.IsNullOrEmpty(loadedId))
                return;
            Console.WriteLine("AdMob rewarded " + loadedId);
            if (OnAdRewarded != null)
                OnAdRewarded(this, new Reward());
        }
    }

    public class Reward : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
