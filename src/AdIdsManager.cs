/*
 * Holds inspector-set ad settings: a test flag, the Unity Ads key, the AdMob ids, the banner
 * position and switches for the AdMob banner and rewarded video. AdsManagerCustom copies them at
 * startup.
 */
using UnityEngine;

[RequireComponent(typeof(AdsManagerCustom))]
public class AdIdsManager : MonoBehaviour
{
    [Header("Check is Testing App")]
    [Space(10)]
    public bool TestMode = false;

    [Header("Unity Ad Keys")]
    [Space(10)]
    public string unityAdsKey;

    [Header("Google Mobile Ads Ids")]
    [Space(10)]
    [Space(10)]
    public bool GoogleReward;
    public bool GoogleBanner;
    public AdsManagerCustom.BannerPosition bannerPosition;
    public string appId;
    public string interstitialId;
    public string bannerId;
    public string rewardBasedVideoAdId;

}
