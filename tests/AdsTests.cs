/*
 * Checks the ad flow through the home screen's buttons and the ad callbacks. Ads start once with
 * the game id '1234567', and an empty id fails. Replay shows the interstitial, then reloads the
 * round with time running. The banner loads before it can be shown or hidden. The rewarded ad
 * answers only to its own unit and logs only a completed view. Results are read from
 * Advertisement.isInitialized, button states and the console text that Log captures.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void AdsStartWithTheGameIdOnceAndAnEmptyIdFails()
    {
        string log = Log(() =>
        {
            Menu();
            // A second start, followed by a second home-screen load, must not initialise again:
            // the log must hold exactly one initialize line.
            Object.FindObjectOfType<AdsInitializer>().InitializeAds();
            Menu();
        });
        Assert.True(Advertisement.isInitialized);
        Assert.Single(Regex.Matches(log, "initialize game id '1234567'"));

        var ads = Object.FindObjectOfType<AdsInitializer>();
        // The reset leaves ads uninitialised. The private Android id is then blanked through
        // reflection, so the next start must fail and leave isInitialized false.
        Engine.Reset();
        typeof(AdsInitializer).GetField("_androidGameId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ads, "");
        Assert.Contains("Unity Ads Initialization Failed", Log(ads.InitializeAds));
        Assert.False(Advertisement.isInitialized);
    }

    // Without the home screen's start the show fails, and the round restarts all the same.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ReplayShowsTheInterstitialThenRestartsTheRound(bool adsStarted)
    {
        if (adsStarted)
        {
            Menu();
        }
        Engine.Load("Easy");
        // 61 seconds runs past the 60-second round, so the game-over screen with its Replay button
        // is up.
        Engine.Run(61);
        // Kept so that, after Replay, the new round can be shown to have its own spawner.
        var round = Spawner;
        Assert.Contains("[Ads] show Interstitial_Android", Log(() => Press("Replay")));
        Engine.Run(0.1f);
        Assert.Equal("Easy", SceneManager.GetActiveScene().name);
        Assert.NotSame(round, Spawner);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find("GameOver"));
        // The load that Replay asked for may answer in the new round.
        Object.FindObjectOfType<Interstitial>().OnUnityAdsAdLoaded("Interstitial_Android");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void BannerLoadsThenShowsAndHides()
    {
        Menu();
        Engine.Frame();
        // Before any banner has loaded, both the show and the hide buttons stay disabled.
        Assert.False(Interactable("ShowBanner") || Interactable("HideBanner"));
        string log = Log(() =>
        {
            Press("LoadBanner");
            Press("ShowBanner");
            Press("HideBanner");
        });
        // Exact order: the load line, the loaded callback, then the show and hide lines, each
        // ending in a newline.
        Assert.Equal("[Ads] load banner Banner_Android\nBanner loaded\n[Ads] show banner Banner_Android\n[Ads] hide banner\n", log);
    }

    [Fact]
    public void BannerStaysOffWhenItsLoadFails()
    {
        Menu();
        Engine.Frame();
        var banner = Object.FindObjectOfType<Banner>();
        var show = Find("ShowBanner");
        // After the reset the banner's load reports an error. The show button, found before the
        // reset, must stay disabled.
        Engine.Reset();
        Assert.Contains("Banner Error", Log(banner.LoadBanner));
        Assert.False(show.GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void RewardedAdLoadsThisUnitAndLogsOnlyACompletedView()
    {
        Menu();
        Engine.Frame();
        var rewards = Object.FindObjectOfType<RewardAds>();
        // A load callback for another ad unit must not enable the rewarded show button.
        rewards.OnUnityAdsAdLoaded("Interstitial_Android");
        Assert.False(Interactable("ShowAd"));
        Press("LoadAd");
        Assert.Contains("Unity Ads Rewarded Ad Completed", Log(() => Press("ShowAd")));
        Assert.False(Interactable("ShowAd"));
        // A skipped view, or a completion for another unit, logs no completion.
        Assert.DoesNotContain("Completed", Log(() => rewards.OnUnityAdsShowComplete("Rewarded_Android", UnityAdsShowCompletionState.SKIPPED)));
        Assert.DoesNotContain("Completed", Log(() => rewards.OnUnityAdsShowComplete("Interstitial_Android", UnityAdsShowCompletionState.COMPLETED)));
    }
}
