/*
 * Checks ad fallbacks and the remove-ads purchase by driving the game through GameTest's host and
 * reading back what the ad networks and the store print. GameTest calls Reset on each network
 * before every test. Each test then switches a network's Fill flag off or on between calls, so
 * every call walks one step of a fallback chain. For example, ShowUnityAd goes to AdMob while
 * Unity Ads and Chartboost are both unfilled.
 */
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void RemoveAdsStaysUnpaidUntilTheStoreAnswersPaid()
    {
        Start();
        Assert.True(Shown("IAPButton"));
        // The store answers every purchase unpaid here, because GameTest calls AnswerPaid(false)
        // before each test, so the first press fails and the saved flag stays off.
        Assert.Contains("Purchase of removeads failed", Do("click IAPButton"));
        // AdsRemovedFlag is true only when the save file holds a single byte equal to 1.
        Assert.False(AdsRemovedFlag);
        PlayLevel(1);
        Do("click PauseBtn");
        UnityPurchasing.AnswerPaid(true);
        Assert.Contains("Ads removed", Do("click IAPButton"));
        Assert.True(AdsRemovedFlag);
        // Resume and then pause again, so the check below sees the pause panel as it opens after
        // the purchase.
        string printed = Do("click ResumeBtn", "click PauseBtn");
        Assert.False(Shown("IAPButton"));
        // Clearing the three checkpoints otherwise prints a Unity Ads rewarded video, as
        // LastCheckpointCompletesTheChallenge shows.
        printed += Do("click ResumeBtn", "meet Car Point1", "meet Car Point2", "meet Car Point3", "wait 2.1");
        Assert.DoesNotContain("Unity Ads: ", printed);
        Assert.True(Shown("ChallengeCompletePanel"));
        Assert.False(Shown("IAPButton"));
        printed = Do("click MainBtn", "wait 0.1");
        Assert.Contains("AdMob: banner hidden", printed);
        Assert.False(Shown("IAPButton"));
        printed = PlayLevel(1) + Do("meet Car GameOver", "wait 2.1");
        Assert.DoesNotContain("interstitial shown", printed);
        Assert.DoesNotContain("video shown", printed);
    }

    [Fact]
    public void BannerShowsAtTheSetSizeAndPositionAndHides()
    {
        Assert.Contains("AdMob: banner SmartBanner shown at Bottom", Start());
        Assert.Contains("AdMob: banner hidden", Calls(AdsManager.Instance.HideBanner));
    }

    [Fact]
    public void InterstitialFallsBackToUnityAdsInPlayOnlyAndAsksAdMobAgain()
    {
        MobileAds.Fill = false;
        Chartboost.Fill = false;
        Start();
        // With AdMob and Chartboost unfilled, this call in the menu prints no ad. Only after
        // entering Play does the same call fall back to Unity Ads.
        Assert.DoesNotContain("shown", Calls(AdsManager.Instance.ShowInterstitial));
        PlayLevel(1);
        MobileAds.Fill = true;
        Assert.Contains("Unity Ads: video shown", Calls(AdsManager.Instance.ShowInterstitial));
        Assert.Contains("AdMob: interstitial shown", Calls(AdsManager.Instance.ShowInterstitial));
    }

    [Fact]
    public void UnityAdFallsBackToChartboostThenAdMob()
    {
        Advertisement.Fill = false;
        Chartboost.Fill = false;
        Start();
        AdsManager ads = AdsManager.Instance;
        Assert.Contains("AdMob: interstitial shown", Calls(ads.ShowUnityAd));
        Chartboost.Fill = true;
        // The first call after Chartboost fills again prints no ad. Only the second shows its
        // interstitial.
        Assert.DoesNotContain("shown", Calls(ads.ShowUnityAd));
        Assert.Contains("Chartboost: interstitial shown", Calls(ads.ShowUnityAd));
        Advertisement.Fill = true;
        Assert.Contains("Unity Ads: video shown", Calls(ads.ShowUnityAd));
    }

    [Fact]
    public void RewardedFallsBackToTheAdMobVideoThenAUnityAd()
    {
        Start();
        AdsManager ads = AdsManager.Instance;
        Assert.Contains("The ad was successfully shown.", Calls(ads.ShowUnityRewardedAd));
        Advertisement.Fill = false;
        string printed = Calls(ads.ShowUnityRewardedAd);
        Assert.Contains("Error: The ad failed to be shown.", printed);
        Assert.Contains("AdMob: rewarded video shown", printed);
        Assert.Contains("User rewarded with: 1 reward", printed);
        Assert.Contains("Chartboost: interstitial shown", Calls(ads.ShowUnityRewardedAd));
    }

    [Fact]
    public void ChartboostInterstitialFallsBackToAdMobThenUnityAds()
    {
        Start();
        Chartboost.Fill = false;
        AdsManager ads = AdsManager.Instance;
        Assert.Contains("Chartboost: interstitial shown", Calls(ads.ShowChartBoostInterstitial));
        Assert.Contains("AdMob: interstitial shown", Calls(ads.ShowChartBoostInterstitial));
        Assert.Contains("Unity Ads: video shown", Calls(ads.ShowChartBoostInterstitial));
        Assert.Contains("AdMob: interstitial shown", Calls(ads.ShowChartBoostInterstitial));
    }
}
