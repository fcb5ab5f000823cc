/*
 * Drives the ad manager and the rotation script through the engine stubs the same way the start
 * does. Console output is captured, and the tests assert on the printed ad lines and on a reward
 * counter. Each scenario begins with Started, which adds a fresh manager, fills its ids and runs
 * one frame. PlayerPrefs, Advertisement.viewerResult, AdsManagerCustom.instance and the scene list
 * are static, so they outlive a test, and any test that changes one restores it in a finally
 * block.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// The jobs, driven as the start drives them. One class, so no two tests share the engine's statics
/// at once.
/// </summary>
public class ScriptsTests : IDisposable
{
    /// <summary>
    /// Expected printed lines for the AdMob banner, interstitial and rewarded ads when TestMode is
    /// set.
    /// </summary>
    const string TestBanner = "AdMob banner ca-app-pub-3940256099942544/6300978111";
    const string TestInterstitial = "AdMob interstitial ca-app-pub-3940256099942544/1033173712";
    const string TestRewarded = "AdMob rewarded ca-app-pub-3940256099942544/5224354917";

    /// <summary>
    /// Kept so Dispose can put the real console back after each test; xUnit builds a new instance
    /// per test, so shown and rewards start empty.
    /// </summary>
    readonly TextWriter console = Console.Out;
    readonly StringWriter shown = new StringWriter();
    int rewards;

    public ScriptsTests()
    {
        Console.SetOut(shown);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>
    /// Starts the game afresh with a manager, lets the inspector fill its ids and runs a frame.
    /// </summary>
    void Started(Action<AdIdsManager> inspector)
    {
        GameManager.Instance.firstime = false;
        // The inspector lambda runs after Awake but before the frame, so the ids are in place when
        // that frame calls Start.
        inspector(new GameObject().AddComponent<AdsManagerCustom>().GetComponent<AdIdsManager>());
        GameObject.Frame();
    }

    /// <summary>
    /// What was printed since the last call.
    /// </summary>
    string Shown()
    {
        string text = shown.ToString();
        // Clearing the builder makes each call return only the output printed since the previous
        // call.
        shown.GetStringBuilder().Clear();
        return text;
    }

    void Reward()
    {
        rewards++;
    }

    [Fact]
    public void SetUpShowsTheBannerAtBottomAndHideBannerHidesIt()
    {
        Started(ids => { ids.TestMode = true; ids.GoogleBanner = true; ids.bannerPosition = AdsManagerCustom.BannerPosition.Bottom; });
        Assert.Contains(TestBanner + " at Bottom", Shown());

        AdsManagerCustom.instance.HideBanner();
        Assert.Contains("AdMob banner hidden", Shown());

        // A later start with GoogleBanner off must print no new banner line after the hide.
        Started(ids => ids.TestMode = true);
        Assert.EndsWith("AdMob banner hidden", Shown().Trim());
    }

    [Fact]
    public void OutsideTestModeAnEmptyBannerIdSetsUpNoAdmob()
    {
        Started(ids => { ids.GoogleBanner = true; ids.appId = "app"; ids.interstitialId = "interstitial"; });

        Assert.False(AdsManagerCustom.instance.ShowAdmobInterstetials());
        AdsManagerCustom.instance.ShowBanner();
        Assert.DoesNotContain("AdMob", Shown());
    }

    [Fact]
    public void GameInterstitialTriesUnityThenAdmobAndNothingWhenAdsAreRemoved()
    {
        Started(ids => { ids.TestMode = true; ids.unityAdsKey = "1234567"; });
        // Discards the start's output so the next assertion sees only what the call printed.
        Shown();
        PlayerPrefs.SetString("RemoveAds", "true");
        try
        {
            AdsManagerCustom.instance.ShowUnityInterstitialAd();
            Assert.Equal("", Shown());
        }
        finally
        {
            // Clears RemoveAds in finally, because PlayerPrefs is static and would stay set for
            // later tests.
            PlayerPrefs.SetString("RemoveAds", "");
        }
        AdsManagerCustom.instance.ShowUnityInterstitialAd();
        Assert.Equal("Unity Ads: video", Shown().Trim());

        Started(ids => ids.TestMode = true);
        Shown();
        AdsManagerCustom.instance.showHeyzapInterstitial();
        Assert.Equal(TestInterstitial, Shown().Trim());
    }

    [Fact]
    public void AdmobInterstitialIsUsedUpThenLoadedForTheNextCall()
    {
        Started(ids => ids.TestMode = true);

        // A showing uses the interstitial up, so the call right after finds nothing loaded; the
        // third passing shows a fresh one has been loaded by then.
        Assert.True(AdsManagerCustom.instance.ShowAdmobInterstetials());
        Assert.False(AdsManagerCustom.instance.ShowAdmobInterstetials());
        Assert.True(AdsManagerCustom.instance.ShowAdmobInterstetials());
    }

    [Fact]
    public void UnityRewardedVideoRewardsOnlyAFinishedView()
    {
        // The Unity Ads stub finishes initializing only at the end of a frame, so the frame inside
        // Started is what makes it ready.
        Started(ids => ids.unityAdsKey = "1234567");
        Assert.True(AdsManagerCustom.instance.ShowUnityAds_RewardedVideo(Reward));
        Assert.Equal(1, rewards);
        Assert.Contains("Unity Ads: rewardedVideo", Shown());

        // Makes the viewer skip the ad; the counter must stay at 1, and finally restores the
        // static result.
        Advertisement.viewerResult = ShowResult.Skipped;
        try
        {
            AdsManagerCustom.instance.ShowUnityAds_RewardedVideo(Reward);
            Assert.Equal(1, rewards);
        }
        finally
        {
            Advertisement.viewerResult = ShowResult.Finished;
        }

        Started(ids => ids.TestMode = true);
        Assert.False(AdsManagerCustom.instance.ShowUnityAds_RewardedVideo(Reward));
    }

    [Fact]
    public void AdmobRewardedVideoRewardsOncePerViewAndNeedsItsId()
    {
        Started(ids => ids.TestMode = true);
        AdsManagerCustom.instance.ShowAdmobRewardedVideo(Reward);
        AdsManagerCustom.instance.ShowAdmobRewardedVideo(Reward);
        // The rewarded stub uses up its video on each Show, so two rewards prove a reload happened
        // between the calls.
        Assert.Equal(2, rewards);

        // No rewarded id is set here, so no video loads and the counter stays at 2.
        Started(ids => { ids.appId = "app"; ids.interstitialId = "interstitial"; ids.bannerId = "banner"; });
        Shown();
        Assert.False(AdsManagerCustom.instance.ShowAdmobRewardedVideo(Reward));
        Assert.Equal(2, rewards);
        Assert.DoesNotContain("AdMob rewarded", Shown());
    }

    [Fact]
    public void RewardedVideoFallsBackToAdmobOnlyWithGoogleReward()
    {
        Started(ids => ids.TestMode = true);
        AdsManagerCustom.instance.ShowRewardedVideo(Reward);
        Assert.Equal(0, rewards);

        Started(ids => { ids.TestMode = true; ids.GoogleReward = true; });
        AdsManagerCustom.instance.ShowRewardedVideo(Reward);
        Assert.Equal(1, rewards);
        Assert.Contains(TestRewarded, Shown());
    }

    [Fact]
    public void AwakeKeepsOnlyTheFirstManagerAcrossScenesAndDestroysLaterCopies()
    {
        Started(ids => { });
        AdsManagerCustom first = AdsManagerCustom.instance;
        AdIdsManager second = new GameObject().AddComponent<AdsManagerCustom>().GetComponent<AdIdsManager>();
        second.TestMode = true;
        second.GoogleBanner = true;
        // This frame runs the second copy's Start, which must not show its banner.
        GameObject.Frame();

        Assert.True(first.gameObject.survivesSceneLoads);
        Assert.Same(first, AdsManagerCustom.instance);
        Assert.DoesNotContain("AdMob banner", Shown());
    }

    [Fact]
    public void CraRotationTurnsBySpeedDegreesAFrameAboutDown()
    {
        CraRotation rotation = new GameObject().AddComponent<CraRotation>();
        rotation.speed = 2;

        GameObject.Frame();
        GameObject.Frame();
        GameObject.Frame();
        // Each frame turns y by -2: 358, then 356, then 354, since Rotate wraps -2 into [0, 360).
        Assert.Equal(new Vector3(0, 354, 0), rotation.transform.eulerAngles);
    }
}
