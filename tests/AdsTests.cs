using System;
using System.IO;
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenveTec;

public class AdsTests : TestBase, IDisposable
{
    // The promo server answers only this config.php (the ad network on, more games off).
    static void NetworkConfig(string extra = "")
    {
        string root = Path.Combine(Path.GetTempPath(), "promo-www"), api = Path.Combine(root, "www.promo.example", "API");
        Directory.CreateDirectory(api);
        File.WriteAllText(Path.Combine(api, "config.php"), $"<config><hzReady>1</hzReady><hzPublisherID>pub1</hzPublisherID><moregames>0</moregames>{extra}</config>");
        Environment.SetEnvironmentVariable("WWW_ROOT", root);
    }

    public new void Dispose()
    {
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
        Assert.True(initialized && AdManager.Initialized && HZInterstitialAd.IsAvailable());
        Assert.True(EasyConfigFile.Instance.hzReady);
        Assert.Equal("pub1", EasyConfigFile.Instance.hzPublisherID);
        Assert.Equal("com.example.chocolateshop", EasyConfigFile.Instance.bundleIdAndroid);
        Assert.False(MoreGamesManager.enabledOnServer || Find("btn_moreGame").activeSelf);
    }

    [Fact]
    public void WithoutConfigTheSavedValuesAreUsed()
    {
        Environment.SetEnvironmentVariable("WWW_ROOT", "/nonexistent");
        Host.Start();
        Assert.Contains("[AdSetup] Fail to initialize database. Initialize with saved values...", output.ToString());
        Assert.False(AdManager.Initialized || HZInterstitialAd.IsAvailable());
        bool closed = false;
        JalmevanAPI.Ads.ShowInterstitial(() => closed = true);
        Assert.True(closed);
        Run("load AdDebug");
        Assert.Equal("Waiting for AdManager to initialize...", Get<Text>("DebugText").text);
        Assert.False(Get<Button>("LoadInterstitial").interactable || Get<Button>("LoadRewardedVideo").interactable);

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

        Run("call AdDebug AdDebug.LoadInterstitialAd");
        Assert.True(enabled("ShowInterstitial") && !enabled("LoadInterstitial"));
        Run("call AdDebug AdDebug.ShowInterstitialAd");
        Assert.True(enabled("LoadInterstitial") && !enabled("ShowInterstitial"));
        Assert.Contains("[heyzap] show interstitial", output.ToString());

        Run("call AdDebug AdDebug.LoadRewardedVideo");
        Assert.True(enabled("ShowRewardedVideo") && !enabled("LoadRewardedVideo"));
        Run("call AdDebug AdDebug.ShowRewardedVideo");
        Assert.True(enabled("LoadRewardedVideo") && !enabled("ShowRewardedVideo"));
        Assert.Equal("Close rewarded video with success state? True", Get<Text>("DebugText").text);
    }

    [Fact]
    public void SecondOrdersInterstitialLoadsTheReceptionWhenClosed()
    {
        // SceneCashier.Btn_nextScene switches so on every second finished order.
        Func<bool> loaded = () => Engine.CurrentScene == "Resepsionis";
        NetworkConfig();
        Host.Start();
        SceneSwitchR.To("Resepsionis", true);
        Assert.Contains("[heyzap] show interstitial", output.ToString());
        Engine.Frame();
        Assert.True(loaded());

        // No ad network: the house ad shows, and its close loads the reception.
        Environment.SetEnvironmentVariable("WWW_ROOT", null);
        Restart();
        Host.Start();
        Run("wait 1");
        SceneSwitchR.To("Resepsionis", true);
        Engine.Frame();
        Assert.True(Find("InterstitialBanner").activeSelf && !loaded());
        Run("call InterstitialBanner InterstitialBanner.Hide");
        Assert.True(loaded());

        // Ads removed: no ad although the house ad is ready, the reception loads at once.
        JalmevanAPI.Purchaser.RemoveAdvertisement();
        Run("load Home");
        SceneSwitchR.To("Resepsionis", true);
        Engine.Frame();
        Assert.True(loaded() && JalmevanAPI.MoreGames.interstitialBanner.IsReady);
        Assert.False(Find("InterstitialBanner").activeSelf);
    }
}
