/*
 * Shows Unity Ads and Google Mobile Ads banners, interstitials and rewarded videos, falling back
 * from one network to the other. On Start it copies settings from the sibling AdIdsManager,
 * initializes Unity Ads, then builds the AdMob requests and ad objects. Public show methods ask
 * has() before showing, and most of them return whether anything was shown. A pending reward
 * action is kept in rewardCallBack and runs when a Unity video finishes or AdMob grants its
 * reward. The first manager persists through the static instance field, guarded by a flag on
 * GameManager.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using System;

/// <summary>
/// Each class requires the other, so adding either component to a GameObject adds both.
/// </summary>
[RequireComponent(typeof(AdIdsManager))]
public class AdsManagerCustom : MonoBehaviour
{
    /// <summary>
    /// Copied from config in ConfigureApp; until Start runs they keep their default values.
    /// </summary>
    bool TestMode, GoogleReward, GoogleBanner;
    BannerPosition bannerPosition;
    /// <summary>
    /// Set only by the first manager, in Awake.
    /// </summary>
    public static AdsManagerCustom instance;
    AdIdsManager config;

    /// <summary>
    /// Created in ConfigureApp; has() reads its Admob flag, which initializeAdmob sets once the
    /// banner and interstitial objects exist.
    /// </summary>
    InitializeStatus isInitialized;
    /// <summary>
    /// Holds the action of the most recent rewarded request that was actually shown; each shown
    /// request overwrites it, and both networks' completion handlers invoke it.
    /// </summary>
    Action rewardCallBack;
    Action purchaseCallBack;
    string purchaseProduct;
    
    string unityAdsKey, appId, interstitialId, bannerId, rewardBasedVideoAdId;
    BannerView bannerView;
    InterstitialAd interstitial;
    RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Built once in getAdmobKeys, each with a max_ad_content_rating extra of G, and reused for
    /// every later load.
    /// </summary>
    AdRequest _banner, _interstitial, _rewardVideo;
    /// <summary>
    /// DontDestroyOnLoad is applied only while the shared firstime flag is false, so only the first
    /// manager persists across scenes and stays instance; later copies are destroyed.
    /// </summary>
    void Awake()
    {
        config = GetComponent<AdIdsManager>();

        // firstime lives on the static GameManager singleton, so it keeps its value across scene
        // loads even when this object is destroyed.
        if (!GameManager.Instance.firstime)
        {
            DontDestroyOnLoad(gameObject);
            GameManager.Instance.firstime = true;
            instance = this;
        }
        else
            Destroy(gameObject);
    }

    void Start()
    {
        // Without the config component neither network is initialized here.
        if (config)
        {
            // ConfigureApp must run first: both initializers read the fields it copies, and
            // initializeUnityAds writes into isInitialized, which it creates.
            ConfigureApp();
            initializeUnityAds();
            initializeAdmob();
        }
    }

    private void ConfigureApp()
    {
        isInitialized = new InitializeStatus();
        TestMode = config.TestMode;

        unityAdsKey = config.unityAdsKey;
        interstitialId = config.interstitialId;
        rewardBasedVideoAdId = config.rewardBasedVideoAdId;
        bannerId = config.bannerId;
        appId = config.appId;
        bannerPosition = config.bannerPosition;
        GoogleBanner = config.GoogleBanner;
        GoogleReward = config.GoogleReward;
    }

    /// <summary>
    /// isInitialized.UnityAds is read right after Initialize, before initialization finishes, so has()
    /// asks Advertisement.isInitialized itself.
    /// </summary>
    void initializeUnityAds()
    {
        // In TestMode the two-argument overload passes true as the test flag; otherwise only the
        // key is passed.
        if (TestMode)
            Advertisement.Initialize(unityAdsKey, TestMode);
        else
            Advertisement.Initialize(unityAdsKey);
        
        isInitialized.UnityAds = Advertisement.isInitialized;

    }

    /// <summary>
    /// Shows the default Unity placement when ready; returning false lets callers try AdMob
    /// instead.
    /// </summary>
    public bool ShowUnitySkippable()
    {
        if (has(isAvailable.UnityInterstitial))
        {
            Advertisement.Show();
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Only a Finished result grants the reward; skipped or failed views leave rewardCallBack
    /// uncalled.
    /// </summary>
    void UnityCallBack(ShowResult result)
    {
        if (result.Equals(ShowResult.Finished))
        {
            rewardCallBack();
        }
    }

    /// <summary>
    /// The action is stored only when a video is shown, so a false return leaves any earlier stored
    /// action in place.
    /// </summary>
    public bool ShowUnityAds_RewardedVideo(Action _successCallback)
    {
        if (has(isAvailable.UnityRewarded))
        {
            rewardCallBack = _successCallback;
            ShowOptions ops = new ShowOptions();
            ops.resultCallback = UnityCallBack;
            Advertisement.Show("rewardedVideo", ops);
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// When getAdmobKeys returns false, isInitialized.Admob stays false, so every AdMob case in
    /// has() reports unavailable from then on.
    /// </summary>
    void initializeAdmob()
    {
        if (getAdmobKeys())
        {
            bannerView.LoadAd(_banner);
            interstitial.LoadAd(_interstitial);
            // The handler reloads on failure, so each failed interstitial load starts another load
            // with the same request.
            interstitial.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
            isInitialized.Admob = true;
            
            //Auto show the banner after initalize
            if(GoogleBanner)
                ShowBanner();
            else
                HideBanner();

        }
    }

    bool getAdmobKeys()
    {
        // Missing ids stop AdMob setup outside TestMode; in TestMode the fixed ids below are used
        // instead. The rewarded id is not part of this check.
        if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(interstitialId) ||
            string.IsNullOrEmpty(bannerId))
        {
            if (!TestMode)
            {
                return false;
            }
        }

        MobileAds.Initialize(appId);
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        _banner = new AdRequest.Builder().AddExtra("max_ad_content_rating", "G").Build();
        _interstitial = new AdRequest.Builder().AddExtra("max_ad_content_rating", "G").Build();
        _rewardVideo = new AdRequest.Builder().AddExtra("max_ad_content_rating", "G").Build();

        // TestMode uses the fixed unit ids written here for all three formats and ignores the
        // configured ids.
        if (TestMode)
        {
            bannerView = new BannerView("ca-app-pub-3940256099942544/6300978111", AdSize.Banner, getBannerPosition());
            interstitial = new InterstitialAd("ca-app-pub-3940256099942544/1033173712");
            rewardBasedVideo.LoadAd(_rewardVideo, "ca-app-pub-3940256099942544/5224354917");
        }
        else
        {
            // Only the rewarded video is loaded here; the banner and interstitial are just created
            // and initializeAdmob loads them.
            rewardBasedVideo.LoadAd(_rewardVideo, rewardBasedVideoAdId);
            interstitial = new InterstitialAd(interstitialId);
            bannerView = new BannerView(bannerId, AdSize.Banner, getBannerPosition());
        }
        return true;
    }

    void Interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        interstitial.LoadAd(_interstitial);
    }

    public void ShowBanner()
    {
        if (has(isAvailable.AdmobBanner))
        {
            bannerView.Show();
        }
    }

    public void HideBanner()
    {
        if (has(isAvailable.AdmobBanner))
        {
            bannerView.Hide();
        }
    }

    /// <summary>
    /// Returns true only when an ad was actually shown; an interstitial that is not loaded yet gets
    /// a load started and false is returned so callers can fall back.
    /// </summary>
    public bool ShowAdmobInterstetials()
    {
        if (has(isAvailable.AdmobInterstital))
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                // An interstitial shows once; a fresh one takes the next load.
                interstitial = new InterstitialAd(TestMode ? "ca-app-pub-3940256099942544/1033173712" : interstitialId);
                // The replacement is not loaded here. The next call finds IsLoaded false, starts
                // the load and returns false; a later call after loading shows it.
                interstitial.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
                return true;
            }
            else
            {
                interstitial.LoadAd(_interstitial);
                return false;
            }
        }
        else
            return false;
    }

    /// <summary>
    /// The stored action runs from RewardedVideoCallback when AdMob grants the reward.
    /// </summary>
    public bool ShowAdmobRewardedVideo(Action _successCallback)
    {
        if (has(isAvailable.AdmobRewarded))
        {
            // Removing before adding keeps exactly one subscription each, so the reward fires once per
            // completed view and the next video loads once it closes, however often this is called.
            rewardBasedVideo.OnAdRewarded -= RewardedVideoCallback;
            rewardBasedVideo.OnAdRewarded += RewardedVideoCallback;
            rewardBasedVideo.OnAdClosed -= RewardedVideo_OnAdClosed;
            rewardBasedVideo.OnAdClosed += RewardedVideo_OnAdClosed;
            rewardCallBack = _successCallback;
            rewardBasedVideo.Show();
            return true;
        }
        else
            return false;
    }

    void RewardedVideoCallback(object sender, Reward e)
    {
        rewardCallBack();
    }

    /// <summary>
    /// Loads the next rewarded video when the current one closes, picking the test or configured id
    /// the same way as getAdmobKeys.
    /// </summary>
    void RewardedVideo_OnAdClosed(object sender, EventArgs e)
    {
        rewardBasedVideo.LoadAd(_rewardVideo, TestMode ? "ca-app-pub-3940256099942544/5224354917" : rewardBasedVideoAdId);
    }

    /// <summary>
    /// Unity Ads first; when no Unity video is ready and GoogleReward is set, AdMob's rewarded video.
    /// </summary>
    public void ShowRewardedVideo(Action callBackAction)
    {
        // If Unity shows a video, AdMob is not tried. With GoogleReward false and no Unity video
        // ready, nothing is shown and the action never runs.
        if (!ShowUnityAds_RewardedVideo(callBackAction) && GoogleReward)
            ShowAdmobRewardedVideo(callBackAction);
    }

    /// <summary>
    /// Tries in order: skip entirely when the RemoveAds preference is exactly "true", then the
    /// Unity skippable ad, then the AdMob interstitial, then Unity once more.
    /// </summary>
    public void ShowUnityInterstitialAd()
    {
        if (PlayerPrefs.GetString("RemoveAds").Equals("true"))
            return;
        else if (ShowUnitySkippable())
            return;
        else if (ShowAdmobInterstetials())
            return;
        else
            ShowUnitySkippable();
    }

    
    /// <summary>
    /// Runs the same checks in the same order as ShowUnityInterstitialAd.
    /// </summary>
    public void showHeyzapInterstitial()
    {
        if (PlayerPrefs.GetString("RemoveAds").Equals("true"))
            return;
        else if (ShowUnitySkippable())
            return;
        else if(ShowAdmobInterstetials())
            return;
        else
            ShowUnitySkippable();        
    }

    /*
     * Check Admob Keys and Ads Availablity
     * 
    */ 
    bool has(isAvailable _cmd)
    {
        // AdMob cases check that objects exist after initialization, and only the rewarded one that
        // an ad is loaded; Unity cases check placement readiness.
        switch (_cmd)
        {
            case isAvailable.AdmobBanner:
                if (isInitialized.Admob)
                {
                    if (bannerView != null)
                        return true;
                    else
                        return false;
                }
                else
                    return false;

            case isAvailable.AdmobInterstital:

                if (isInitialized.Admob)
                {
                    if (interstitial != null)
                        return true;
                    else
                        return false;
                }
                else
                    return false;

            case isAvailable.AdmobRewarded:
                if (isInitialized.Admob)
                {
                    if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
                        return true;
                    else
                        return false;
                }
                else
                    return false;

            case isAvailable.UnityInterstitial:
                if (Advertisement.isInitialized)
                {
                    if (Advertisement.IsReady())
                        return true;
                    else
                        return false;
                }
                else
                    return false;

            case isAvailable.UnityRewarded:
                if (Advertisement.isInitialized)
                {
                    if (Advertisement.IsReady("rewardedVideo"))
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            // IAP, and any value without its own case, reports unavailable.
            default:
                return false;
        }

    }
    
    /// <summary>
    /// Any value other than Top, including Bottom, maps to AdPosition.Bottom.
    /// </summary>
    AdPosition getBannerPosition()
    {
        if (bannerPosition == BannerPosition.Top)
            return AdPosition.Top;
        else
            return AdPosition.Bottom;
    }

    /// <summary>
    /// Public because AdIdsManager declares a field of this type.
    /// </summary>
    public enum BannerPosition
    {
        Top,
        Bottom
    };

    enum adRequest
    {
        Admob,
        Unity
    }
    enum isAvailable
    {
        AdmobRewarded,
        AdmobInterstital,
        AdmobBanner,
        UnityRewarded,
        UnityInterstitial,
        IAP
    }

    /// <summary>
    /// Per-network flags: Admob is read by has(), and UnityAds is written by initializeUnityAds.
    /// </summary>
    class InitializeStatus
    {
        public bool UnityAds;
        public bool UnityIAP;
        public bool Admob;

    }

}
