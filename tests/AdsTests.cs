/*
 * Checks the ad flow end to end through the test host: a config file in a temporary web root
 * decides whether the ad manager starts the network, the ad debug screen switches its load and
 * show buttons, and every second order puts an interstitial before the reception. NetworkConfig
 * writes that config and points WWW_ROOT at it, so it must run before Host.Start. Dispose clears
 * the variable so that later tests do not read this test's root. Most results are read from the
 * captured output log, which records each ad call and each refused tap.
 */
using System;
using System.IO;
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenveTec;

public class AdsTests : TestBase, IDisposable
{
    // The promo server answers only this config.php (the ad network on, more games off, its own publisher page).
    static void NetworkConfig()
    {
        string root = Path.Combine(Path.GetTempPath(), "promo-www"), api = Path.Combine(root, "www.promo.example", "API");
        Directory.CreateDirectory(api);
        File.WriteAllText(Path.Combine(api, "config.php"), "<config><hzReady>1</hzReady><hzPublisherID>pub1</hzPublisherID><moregames>0</moregames>" +
            "<androidPublisherURL>https://play.example/store/apps/dev?id=FromConfig42</androidPublisherURL></config>");
        Environment.SetEnvironmentVariable("WWW_ROOT", root);
    }

    /// <summary>
    /// This hides TestBase.Dispose with new. Because the class lists IDisposable again, interface
    /// calls map to this method, so it has to call the base to keep the shared cleanup.
    /// </summary>
    public new void Dispose()
    {
        // This is cleared before the base cleanup so that no later test sees this test's promo
        // root.
        Environment.SetEnvironmentVariable("WWW_ROOT", null);
        base.Dispose();
    }

    [Fact]
    public void ConfigIsReadThenAdManagerStartsTheNetwork()
    {
        NetworkConfig();
        bool initialized = false;
        AdManager.OnInitialized += () => initialized = true;
        Host.Start();
        // initialized proves that the OnInitialized event fired during Host.Start, not only that
        // the flag ended up true.
        Assert.True(initialized && AdManager.Initialized && HZInterstitialAd.IsAvailable());
        Assert.True(EasyConfigFile.Instance.hzReady);
        Assert.Equal("pub1", EasyConfigFile.Instance.hzPublisherID);
        Assert.Equal("com.example.chocolateshop", EasyConfigFile.Instance.bundleIdAndroid);
        // moregames 0 in the config turns the server flag off and keeps the more-games button
        // hidden.
        Assert.False(MoreGamesManager.enabledOnServer || Find("btn_moreGame").activeSelf);
        // The publisher URL is read only after a short wait, because it is applied after the
        // values that Start sets.
        Run("wait 0.1");
        Assert.Equal("https://play.example/store/apps/dev?id=FromConfig42", JalmevanAPI.MoreGames.androidPublisherURL);
    }

    [Fact]
    public void WithoutConfigTheSavedValuesAreUsed()
    {
        // A root that does not exist makes the config request fail, so start-up falls back to the
        // saved values.
        Environment.SetEnvironmentVariable("WWW_ROOT", "/nonexistent");
        Host.Start();
        Assert.Contains("[AdSetup] Fail to initialize database. Initialize with saved values...", output.ToString());
        Assert.False(AdManager.Initialized || HZInterstitialAd.IsAvailable());
        bool closed = false;
        // With no network the close callback still runs at once, so a caller waiting on it is
        // never left hanging.
        JalmevanAPI.Ads.ShowInterstitial(() => closed = true);
        Assert.True(closed);
        Run("load AdDebug");
        Assert.Equal("Waiting for AdManager to initialize...", Get<Text>("DebugText").text);
        Assert.False(Get<Button>("LoadInterstitial").interactable || Get<Button>("LoadRewardedVideo").interactable);

        // After Restart, setting the saved hzReady flag before Start is enough to initialize the
        // manager, even though WWW_ROOT still points at the missing root.
        Restart();
        EasyConfigFile.Instance.hzReady = true;
        Host.Start();
        Assert.True(AdManager.Initialized);
    }

    [Fact]
    public void AdTestScreenLoadsAndShowsBothAds()
    {
        NetworkConfig();
        Host.Start();
        Run("load AdDebug");
        Func<string, bool> enabled = name => Get<Button>(name).interactable;
        Assert.True(enabled("LoadInterstitial") && enabled("LoadRewardedVideo"));
        Assert.False(enabled("ShowInterstitial") || enabled("ShowRewardedVideo"));
        Assert.False(Find("ButtonMoreGames").activeSelf || Find("HouseAds").activeSelf);

        // The first tap hits the disabled Show button and is refused in the log. Only after Load
        // does Show become interactable while Load turns off.
        Run("tap ShowInterstitial", "tap LoadInterstitial");
        Assert.True(enabled("ShowInterstitial") && !enabled("LoadInterstitial"));
        Assert.Contains("no touch: ShowInterstitial is a button that is off", output.ToString());
        // Showing uses up the loaded ad, so Load is enabled again and Show is disabled.
        Run("tap ShowInterstitial");
        Assert.True(enabled("LoadInterstitial") && !enabled("ShowInterstitial"));
        Assert.Contains("[heyzap] show interstitial", output.ToString());

        Run("tap LoadRewardedVideo");
        Assert.True(enabled("ShowRewardedVideo") && !enabled("LoadRewardedVideo"));
        // A rewarded video that was loaded and then shown closes with success True, which the
        // debug text reports.
        Run("tap ShowRewardedVideo");
        Assert.True(enabled("LoadRewardedVideo") && !enabled("ShowRewardedVideo"));
        Assert.Equal("Close rewarded video with success state? True", Get<Text>("DebugText").text);

        // Shown with none loaded: the close still comes.
        Get<AdDebug>("AdDebug").ShowRewardedVideo();
        Assert.Equal("Close rewarded video with success state? False", Get<Text>("DebugText").text);
    }

    [Fact]
    public void EverySecondOrderShowsAnInterstitialBeforeTheReception()
    {
        // This plays one order: it picks the love mould, passes the fruit scene, waits 0.1 s so
        // the cashier scene is loaded, then leaves the cashier. The last frame lets the next scene
        // load.
        Action order = () =>
        {
            Reg.cetakanSelected = "love";
            Run("load Scenefruit");
            Get<Scenefruit>("SceneManager").Btn_nextScene();
            Run("wait 0.1");
            Get<SceneCashier>("SceneManager").Btn_nextScene();
            Engine.Frame();
        };
        NetworkConfig();
        Host.Start();
        // The first order goes straight to the reception and makes no ad call.
        order();
        Assert.Equal("Resepsionis", Engine.CurrentScene);
        Assert.DoesNotContain("[heyzap]", output.ToString());
        order();
        Assert.Contains("[heyzap] show interstitial", output.ToString());
        // The second order shows the interstitial and ends at the reception with servingOrder back
        // at 0.
        Assert.Equal(("Resepsionis", 0), (Engine.CurrentScene, Reg.servingOrder));

        // No ad network: the house ad shows, and its close loads the reception.
        Environment.SetEnvironmentVariable("WWW_ROOT", null);
        Restart();
        Host.Start();
        // Setting servingOrder to 1 makes the next order the second one, so the ad path is taken
        // without replaying the first order.
        Reg.servingOrder = 1;
        order();
        Assert.True(Find("InterstitialBanner").activeSelf);
        // While the house ad is up the cashier scene stays loaded, and the reception waits for the
        // ad's close.
        Assert.Equal("SceneCashier", Engine.CurrentScene);
        Run("tap CloseAdButton");
        Assert.Equal("Resepsionis", Engine.CurrentScene);

        // Ads removed: no ad although the house ad is ready, the reception loads at once.
        JalmevanAPI.Purchaser.RemoveAdvertisement();
        Reg.servingOrder = 1;
        order();
        Assert.Equal("Resepsionis", Engine.CurrentScene);
        // The banner is ready yet stays hidden, so the ad removal is checked before the house ad
        // is.
        Assert.True(JalmevanAPI.MoreGames.interstitialBanner.IsReady && !Find("InterstitialBanner").activeSelf);
    }
}
