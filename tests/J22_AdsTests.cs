/*
 * Tests for ads. ThroughSceneLoader starts loading vehicle selection and checks that the
 * scene_loader scene is active 0.04 s later. A non-pro player gets the menu banner, a reward video
 * paying 500, and one interstitial after 61 s but not a second right after it. A pro player gets
 * no interstitial and no banner, and a banner requested later is destroyed. A second AdsManager
 * removes itself.
 */
using Example;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class J22_AdsTests : GameTest
{
    static void ThroughSceneLoader()
    {
        SceneLoader.LoadScene("vehicle_selection");
        Player.Run(0.04f);
        Assert.Equal("scene_loader", Player.activeScene);
    }

    [Fact]
    public void J22_ANonProPlayerGetsAnInterstitialAMinuteApartTheMenuBannerAndAPayingVideo()
    {
        LaunchToMenu();
        BannerView banner = BannerView.last;
        Assert.True(banner.isShown);
        Assert.True(Find<VideoRewardButton>().videoRewardButton.gameObject.activeSelf);
        Do("VideoRewardButton.LoadVideoReward");
        // 10000 plus the 500 reward gives 10500.
        Assert.Equal(10500, GameManager.Money.money);
        Assert.Equal("loaded", AdsManager.videoRewardStatus);

        Player.Run(61);
        // Waiting 61 s alone shows nothing; the interstitial appears only on passing through the
        // scene loader.
        Assert.Equal(0, InterstitialAd.shownCount);
        ThroughSceneLoader();
        Assert.Equal(1, InterstitialAd.shownCount);
        // The banner is hidden while the interstitial shows and is back a second later.
        Assert.False(banner.isShown);
        Player.Run(1);
        Assert.True(banner.isShown);
        ThroughSceneLoader();
        // Only about a second has passed since the last interstitial, so no second one shows.
        Assert.Equal(1, InterstitialAd.shownCount);
    }

    [Fact]
    public void AProPlayerGetsNoAdsAndAnExistingBannerIsDestroyed()
    {
        Launch();
        PlayerPrefs.SetInt("pro_user", 1);
        LaunchToMenu();
        Player.Run(61);
        ThroughSceneLoader();
        Assert.Equal(0, InterstitialAd.shownCount);
        Assert.Null(BannerView.last);
        AdsManager.RequestBanner();
        Player.Frame();
        Assert.True(BannerView.last.isDestroyed);
    }

    [Fact]
    public void ASecondAdsManagerDestroysItself()
    {
        LaunchToMenu();
        AdsManager first = AdsManager.instance;
        Make.Add<AdsManager>("Ads");
        Player.Frame();
        // After a frame only the first AdsManager remains.
        Assert.Same(first, Assert.Single(Object.FindObjectsOfType<AdsManager>()));
    }
}
