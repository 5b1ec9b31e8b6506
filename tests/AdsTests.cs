/*
 * Checks the rewarded-ad button, the timed interstitial and the ad start-up script in loaded
 * scenes. Each test advances time with Scenes.Play and reads the outcome from saved prefs,
 * Time.timeScale, AudioListener.volume and the scripts' own fields. SceneTest's constructor runs
 * first, so prefs start empty, time runs and ads fill unless a test turns HeyzapAds.fill off.
 */
using Heyzap;
using UnityEngine;
using Xunit;

public class AdsTests : SceneTest
{
    [Fact]
    public void RewardedAdPaysThirtyAndEndsLoading()
    {
        Open("menu");
        var button = Scenes.Find<GBNHZbtnReward>();
        button.OnClick();
        Assert.True(button.objLoading.activeSelf);
        // Nothing is paid by 1.4 s, and the next 0.2 s crosses the payout, so the reward lands
        // between 1.4 and 1.6 s after the click.
        Scenes.Play(1.4f);
        Assert.Equal(0, MagazinBihaviour.moneyCount);
        Scenes.Play(0.2f);
        // Once paid, the 30 is in prefs, time and volume are back at 1, the loading marker is
        // hidden and no reward-show object is left in the scene.
        Assert.Equal(30, PlayerPrefs.GetInt("Money"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Assert.False(button.objLoading.activeSelf);
        Assert.Null(Scenes.Find<GBNHZshowReward>());
    }

    [Fact]
    public void RewardedAdKeepsAPauseThatWasOn()
    {
        Open("menu");
        // A timeScale of 0 before the click stands for a pause; the reward must still arrive
        // within 1.6 s, and the pause must survive it.
        Time.timeScale = 0;
        Scenes.Find<GBNHZbtnReward>().OnClick();
        Scenes.Play(1.6f);
        Assert.Equal(30, PlayerPrefs.GetInt("Money"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void RewardedAdGivesUpAfterThreeAndAHalfSecondsWithNoFill()
    {
        Open("menu");
        HeyzapAds.fill = false;
        var button = Scenes.Find<GBNHZbtnReward>();
        button.OnClick();
        // With no fill, the loading marker stays up through 3.4 s and is gone by 3.6 s, with
        // nothing paid.
        Scenes.Play(3.4f);
        Assert.True(button.objLoading.activeSelf);
        Scenes.Play(0.2f);
        Assert.False(button.objLoading.activeSelf);
        Assert.Null(Scenes.Find<GBNHZshowReward>());
        Assert.Equal(0, MagazinBihaviour.moneyCount);
    }

    /// <summary>
    /// Builds a one-object scene whose interstitial doesn't show on enable and counts down from 10
    /// s; the fields are set inside the build action, so they are in place before the first frame
    /// is played.
    /// </summary>
    static GBNHZshow Interstitial()
    {
        GBNHZshow show = null;
        Open(() =>
        {
            show = Scenes.Add<GBNHZshow>("interstitial");
            show.showOnEnable = false;
            show.updatetime = 10;
        });
        return show;
    }

    [Fact]
    public void InterstitialShowsOnExpiryKeepingAPauseThatWasOn()
    {
        var show = Interstitial();
        Time.timeScale = 0;
        AudioListener.volume = 0.5f;
        // Volume stays at 0.5 until the 10 s countdown expires, between 9.9 and 10.1 s; the show
        // then restores volume, keeps the pause and restarts the countdown from near 10, with
        // another ad already available.
        Scenes.Play(9.9f);
        Assert.Equal(0.5f, AudioListener.volume);
        Scenes.Play(0.2f);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(0, Time.timeScale);
        Assert.True(show.t > 9.5f);
        Assert.True(HZInterstitialAd.IsAvailable());
    }

    [Fact]
    public void InterstitialWaitsAFullIntervalWhenNoAdCame()
    {
        HeyzapAds.fill = false;
        var show = Interstitial();
        AudioListener.volume = 0.5f;
        // With no fill at expiry, the countdown drops below zero and volume is untouched; within
        // another 0.3 s it restarts from near the full interval.
        Scenes.Play(11);
        Assert.True(show.t < 0);
        Scenes.Play(0.3f);
        Assert.True(show.t > 9.5f);
        Assert.Equal(0.5f, AudioListener.volume);
    }

    [Fact]
    public void ShowShortensTheCountdownAndShowNowShowsAtOnce()
    {
        var show = Interstitial();
        // Show only shortens the countdown to loadtime, while ShowNow shows at once, restoring
        // volume and resetting the countdown to updatetime.
        show.Show();
        Assert.Equal(show.loadtime, show.t);
        AudioListener.volume = 0.5f;
        show.ShowNow();
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(show.updatetime, show.t);
    }

    [Fact]
    public void InitFetchesAnInterstitialAndOpensTheTestSuiteOnlyForTestAds()
    {
        foreach (bool testAds in new[] { false, true })
        {
            // An empty fetch first clears any ad left from an earlier iteration or test, so
            // availability after opening can only come from the init script's own fetch.
            HeyzapAds.fill = false;
            HZInterstitialAd.Fetch();
            HeyzapAds.fill = true;
            HeyzapAds.testSuiteShown = false;
            Open(() => Scenes.Add<GBNHZinit>("ads").testAds = testAds);
            Assert.True(HZInterstitialAd.IsAvailable());
            Assert.Equal(testAds, HeyzapAds.testSuiteShown);
        }
    }

    [Fact]
    public void ShowTimeSaverRestoresAndSavesTheCountdown()
    {
        // A saved 50 s countdown is restored into the menu's interstitial and written back once
        // about 5 s have passed: unchanged at 4.9 s, near 45 at 5.1 s, with the live countdown at
        // most 0.2 s below the saved value.
        PlayerPrefs.SetFloat("ShowTime", 50);
        Open("menu");
        Scenes.Play(4.9f);
        Assert.Equal(50, PlayerPrefs.GetFloat("ShowTime"));
        Scenes.Play(0.2f);
        float saved = PlayerPrefs.GetFloat("ShowTime");
        Assert.InRange(saved, 44.8f, 45.1f);
        Assert.InRange(Scenes.Find<GBNHZshow>().t, saved - 0.2f, saved);
    }
}
