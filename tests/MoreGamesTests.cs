/*
 * Tests the more-games panel, the house-ad banner and the banner data loaded from the promo server
 * under different web roots, installed-app lists and platforms. Installed apps are faked through
 * AndroidJavaObject.installedPackages and the platform through Application.platform, both set
 * before loading. Loads are asynchronous, so each test runs the engine for a while before it reads
 * BannerData or BannerGroup. Failed loads retry on a timer. Opened URLs and tracking requests are
 * read from the output log, which stays in place across Restart.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenveTec;

public class MoreGamesTests : TestBase
{
    /// <summary>
    /// Substring(12) drops the 12-character "com.example." prefix, so com.example.game3 becomes
    /// game3, and the ids are joined with commas.
    /// </summary>
    static string Ids(Banner[] list) => string.Join(",", list.Select(b => b.bundleID.Substring(12)));

    [Fact]
    public void PanelListsTheBannersAndOpensTheirPages()
    {
        // The panel opens while the banner data is still missing; it shows once a retry brings it.
        string root = Path.Combine(Path.GetTempPath(), "promo-config-only"), api = Path.Combine(root, "www.promo.example", "API");
        Directory.CreateDirectory(api);
        // The config turns more games on but no banner data is served, so the banner request fails
        // while the panel is open.
        File.WriteAllText(Path.Combine(api, "config.php"), "<config><moregames>1</moregames></config>");
        Environment.SetEnvironmentVariable("WWW_ROOT", root);
        Host.Start();
        Run("wait 1", "tap btn_moreGame", "wait 1");
        Assert.True(Find("LoadingPanel").activeSelf);
        // Clearing WWW_ROOT lets the retry reach the default server, and 5 s covers the retry
        // delay, after which the loading panel gives way to the banners.
        Environment.SetEnvironmentVariable("WWW_ROOT", null);
        Run("wait 5");
        Assert.False(Find("LoadingPanel").activeSelf);
        Assert.True(Find("FeaturedBanner").activeSelf && Find("BannerList").activeSelf);
        Assert.True(Find("btn_moreGame").activeSelf);
        Assert.True(Find("Container").activeInHierarchy && Find("ClickBlocker").activeSelf);
        // Content holds one item per small banner, three here.
        Assert.Equal(3, Find("Content").transform.childCount);
        Assert.Equal("Example Game 3", Get<Text>("Title").text);
        Assert.Equal("http://www.promo.example/img/game3_icon.png", Get<RawImage>("Icon").texture.path);
        Assert.EndsWith("_banner.png", Get<RawImage>("FeaturedBanner").texture.path);
        Assert.Contains("[analytics] show_moregames orientation=Landscape", output.ToString());

        // Two list items, the publisher button and close are tapped in one run. The log must show
        // each store page opened, a click tracked, and an analytics line for the item.
        Run("tap \"BannerItem(Clone)#1\"", "tap \"BannerItem(Clone)#3\"", "tap PublisherButton", "tap CloseButton", "wait 1");
        string log = output.ToString();
        Assert.Contains("[url] https://play.example/store/apps/details?id=com.example.game3", log);
        Assert.Contains("track.php?bid=com.example.game3&type=landscape&impression=click", log);
        Assert.Contains("open_market_url banner_item=com.example.game3", log);
        Assert.Contains("[url] https://play.example/store/apps/details?id=com.example.game5", log);
        Assert.Contains("[url] https://play.example/store/apps/dev?id=Example", log);
        Assert.False(Find("Container").activeSelf || Find("ClickBlocker").activeSelf);
        // Closing the panel does not bring up the house ad.
        Assert.False(Find("InterstitialBanner").activeSelf);

        // The closed panel's banners take no tap.
        Run("tap \"BannerItem(Clone)#2\"");
        Assert.Contains("no touch: BannerItem(Clone)#2 is not shown", output.ToString());
        Assert.DoesNotContain("com.example.game4", output.ToString());

        // Reopened by one tap, the panel shows once, and the featured banner opens the page of the banner it shows.
        Func<int> shows = () => output.ToString().Split('\n').Count(l => l.Contains("Load banner images"));
        int before = shows();
        Run("tap btn_moreGame", "wait 0.7", "tap FeaturedBanner");
        Assert.Equal(before + 1, shows());
        // The featured texture's file name gives the game it shows: ".../game2_banner.png" becomes
        // game2, and the opened page and click tracking must name that same game.
        string shown = Get<RawImage>("FeaturedBanner").texture.path.Split('/').Last().Replace("_banner.png", "");
        Assert.Contains("open_market_url banner_featured=com.example." + shown, output.ToString());
        Assert.Contains("track.php?bid=com.example." + shown + "&type=landscape&impression=click", output.ToString());

        // On an iPhone the publisher button opens the iOS page.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Run("tap PublisherButton");
        Assert.Contains("[url] https://apps.example/developer/example/id0000000000", output.ToString());
    }

    [Fact]
    public void HouseAdShowsANotInstalledBannerFromTheSecondStartOn()
    {
        // On the first start the house ad stays hidden. After Restart, the second start shows it.
        Host.Start();
        Run("wait 1");
        Assert.False(Find("InterstitialBanner").activeSelf);

        Restart();
        // With game1 installed, the house ad shows game2 and tracks an impression for it.
        AndroidJavaObject.installedPackages.Add("com.example.game1");
        Host.Start();
        Run("wait 1");
        Assert.True(Find("InterstitialBanner").activeSelf);
        Assert.Equal("http://www.promo.example/img/game2_landscape.png", Get<RawImage>("Image").texture.path);
        Assert.Contains("track.php?bid=com.example.game2&type=landscape&impression=show", output.ToString());

        // The banner covers btn_start, so the tap below it is refused.
        Run("tap btn_start");
        Assert.Contains("no touch: btn_start is under InterstitialBanner", output.ToString());
        // Tapping the image opens game2's store page and tracks a click, and CloseAdButton hides
        // the banner.
        Run("tap Image", "tap CloseAdButton");
        Assert.Contains("[url] https://play.example/store/apps/details?id=com.example.game2", output.ToString());
        Assert.Contains("track.php?bid=com.example.game2&type=landscape&impression=click", output.ToString());
        Assert.False(Find("InterstitialBanner").activeSelf);
    }

    [Fact]
    public void BannerDataSortsBannersByFeaturedAndInstalled()
    {
        // With game1 and game3 installed, only game2 remains featured and only game4 and game5
        // remain small. The not-installed list gives featured banners first, then small ones.
        AndroidJavaObject.installedPackages.AddRange(new[] { "com.example.game1", "com.example.game3" });
        BannerData.Load();
        Engine.Run(0.1f);
        Assert.Equal("game2", Ids(BannerData.FeaturedBanners));
        Assert.Equal("game4,game5", Ids(BannerData.SmallBanners));
        Assert.Equal("game2,game4,game5", Ids(BannerData.GetNotInstalledBannerData()));

        // Every app installed: the small list keeps the installed small banners, which stand in for the featured ones.
        Restart();
        AndroidJavaObject.installedPackages.AddRange(Enumerable.Range(1, 5).Select(i => "com.example.game" + i));
        BannerData.Load();
        Engine.Run(0.1f);
        // With every app installed, the small list still holds game3 to game5, and FeaturedBanners
        // becomes the very same array.
        Assert.Equal("game3,game4,game5", Ids(BannerData.SmallBanners));
        Assert.Same(BannerData.SmallBanners, BannerData.FeaturedBanners);
        Assert.Empty(BannerData.GetNotInstalledBannerData());

        // Every featured app installed: the small banners stand in for them and are listed once.
        Restart();
        AndroidJavaObject.installedPackages.AddRange(new[] { "com.example.game1", "com.example.game2" });
        BannerData.Load();
        Engine.Run(0.1f);
        Assert.Equal("game3,game4,game5", Ids(BannerData.GetNotInstalledBannerData()));

        // On an iPhone, with no Android bridge, every app counts as not installed.
        Restart();
        Application.platform = RuntimePlatform.IPhonePlayer;
        BannerData.Load();
        Engine.Run(0.1f);
        Assert.Equal("game1,game2", Ids(BannerData.FeaturedBanners));
    }

    [Fact]
    public void ServerErrorRetriesAfterFiveSecondsWhileOnline()
    {
        // Counts every logged request to moregames.php.
        Func<int> requests = () => output.ToString().Split('\n').Count(l => l.Contains("moregames.php"));
        Environment.SetEnvironmentVariable("WWW_ROOT", "/nonexistent");
        BannerData.Load();
        BannerGroup.Load();
        // After 1 s the first loads have failed. Clearing WWW_ROOT means the retry five seconds
        // later succeeds, so after 6 s both are loaded with two requests logged.
        Engine.Run(1);
        Environment.SetEnvironmentVariable("WWW_ROOT", null);
        Assert.False(BannerData.IsCompleteLoading);
        Engine.Run(5);
        Assert.True(BannerData.IsCompleteLoading);
        Assert.Equal(2, BannerGroup.BannerList.Length);
        Assert.Equal(2, requests());

        Restart();
        // Offline, only the first failed request is added in 6 s, so the count goes from 2 to 3
        // and no retry follows.
        Application.internetReachability = NetworkReachability.NotReachable;
        Environment.SetEnvironmentVariable("WWW_ROOT", "/nonexistent");
        BannerData.Load();
        Engine.Run(6);
        Environment.SetEnvironmentVariable("WWW_ROOT", null);
        Assert.Equal(3, requests());
    }

    [Fact]
    public void BannerGroupReadsItsGroups()
    {
        AndroidJavaObject.installedPackages.Add("com.example.game1");
        bool loaded = false;
        // The callback passed to Load runs once the groups have arrived.
        BannerGroup.Load(() => loaded = true);
        Engine.Run(0.1f);
        Assert.True(loaded);
        var cooking = BannerGroup.BannerList[0];
        Assert.Equal(("Cooking", "More cooking games", "#F5A623"), (cooking.groupName, cooking.displayText, cooking.colorTheme));
        Assert.Equal("http://www.promo.example/img/group1_banner.png", cooking.bannerURL);
        // With game1 installed, game3 is the only not-installed banner left in the groups.
        Assert.Equal("game3", Ids(BannerGroup.GetNotInstalledBannerData()));
    }

    [Fact]
    public void OrientationManagersApplyAndSaveTheLayoutOfEachOrientation()
    {
        Host.Start();
        Run("wait 1", "tap btn_moreGame", "wait 1");
        var featured = (RectTransform)Find("FeaturedBanner").transform;
        // In landscape the featured banner sits at (-300, 0).
        Assert.Equal(new Vector2(-300, 0), featured.anchoredPosition);

        Run("turn portrait", "wait 0.1");
        var scaler = Get<CanvasScaler>("MoreGamesManager(Clone)");
        // In portrait the scaler uses a 720x1280 reference matched fully to width (0), and the
        // banners take their portrait positions and sizes.
        Assert.Equal((new Vector2(720, 1280), 0f), (scaler.referenceResolution, scaler.matchWidthOrHeight));
        Assert.Equal(new Vector2(0, 300), featured.anchoredPosition);
        Assert.Equal(new Vector2(0, -300), ((RectTransform)Find("BannerList").transform).anchoredPosition);
        Assert.Equal(new Vector2(700, 1000), Get<RawImage>("Image").rectTransform.sizeDelta);

        // A change made in portrait is written into the portrait TransformData asset after a
        // frame. It comes back when portrait returns, while landscape keeps its own position.
        featured.anchoredPosition = new Vector2(10, 20);
        Run("wait 0.1");
        Assert.Equal(new Vector2(10, 20), Resources.Load<TransformData>("Data/FeaturedBannerPortrait").anchoredPosition);
        Run("turn landscape", "wait 0.1");
        Assert.Equal(new Vector2(-300, 0), featured.anchoredPosition);
        Run("turn portrait", "wait 0.1");
        Assert.Equal(new Vector2(10, 20), featured.anchoredPosition);
    }
}
