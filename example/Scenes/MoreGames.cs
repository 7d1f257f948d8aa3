// The MoreGamesManager prefab: the more-games panel (featured banner, banner list, loading panel,
// click blocker), the house-ad interstitial, the banner item prefab and the panels' layouts.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ZenveTec;

public static partial class Host
{
    static partial void RegisterMoreGames()
    {
        // This registers a prefab, not a scene.
        Prefab("MoreGamesManager", BuildMoreGamesManager);
        // FeaturedBanner sits at (-300, 0) in landscape and (0, 300) in portrait; BannerList
        // mirrors both.
        Layout("FeaturedBanner", new Vector2(-300, 0), new Vector2(0, 300));
        Layout("BannerList", new Vector2(300, 0), new Vector2(0, -300));
    }

    /// <summary>The layout data OrientationManager loads from Resources for a panel in each orientation.</summary>
    static void Layout(string panel, Vector2 landscape, Vector2 portrait)
    {
        // Anchors and pivot sit at the centre.
        var half = new Vector2(0.5f, 0.5f);
        // Each orientation name is appended with no separator, so this registers
        // "Data/FeaturedBannerLandscape" and "Data/FeaturedBannerPortrait". Every layout has the
        // fixed size 560 by 560.
        foreach (var (orientation, position) in new[] { ("Landscape", landscape), ("Portrait", portrait) })
            Resources.Register("Data/" + panel + orientation, () => Set(TransformData.Create(), ("anchoredPosition", position),
                ("sizeDelta", new Vector2(560, 560)), ("anchorMin", half), ("anchorMax", half), ("pivot", half)));
    }

    /// <summary>
    /// An overload told apart by its GameObject parameter: it adds an OrientationManager with two
    /// new events.
    /// </summary>
    static OrientationManager Layout(GameObject panel) =>
        Set(panel.AddComponent<OrientationManager>(), ("onPortrait", new UnityEvent()), ("onLandscape", new UnityEvent()));

    static GameObject BuildMoreGamesManager()
    {
        var root = Ui("MoreGamesManager", null, typeof(CanvasScaler));
        // The reference resolution uses the same 1280 by 720 later passed as width and height.
        root.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1280, 720);
        // Drawn in this order: the blocker, the panel over it, the house ad over both.
        var clickBlocker = Ui("ClickBlocker", root, typeof(Image), typeof(Cover));
        var container = Ui("Container", root, typeof(Image));
        var loadingPanel = Ui("LoadingPanel", container, typeof(Image));
        var featured = Ui("FeaturedBanner", container, typeof(RawImage), typeof(FeaturedBanner));
        // The banner's image field points to its own RawImage.
        featured.GetComponent<FeaturedBanner>().image = featured.GetComponent<RawImage>();
        var list = Ui("BannerList", container);
        var listContent = Ui("Content", list);
        // Both lambdas read MoreGamesManager.Instance when clicked, not when the prefab is built.
        OnClick(Ui("CloseButton", container, typeof(Image), typeof(Button)), () => MoreGamesManager.Instance.Hide());
        OnClick(Ui("PublisherButton", container, typeof(Image), typeof(Button)), () => MoreGamesManager.Instance.OpenPublisherPage());

        var interstitial = Ui("InterstitialBanner", root, typeof(Image), typeof(InterstitialBanner), typeof(Cover));
        var image = Ui("Image", interstitial, typeof(RawImage), typeof(Button));
        var loadingIcon = Ui("LoadingIcon", interstitial, typeof(Image), typeof(LoadingIcon));
        // The prefab's buttons reach the copy that is kept: the one MoreGamesManager.Instance holds.
        OnClick(image, () => MoreGamesManager.Instance.interstitialBanner.OpenMarketLink());
        OnClick(Ui("CloseAdButton", interstitial, typeof(Image), typeof(Button)), () => MoreGamesManager.Instance.interstitialBanner.Hide());
        // The InterstitialBanner gets the child RawImage and the loading icon.
        Set(interstitial.GetComponent<InterstitialBanner>(), ("image", image.GetComponent<RawImage>()), ("loadingIcon", loadingIcon));
        // The loading icon watches the same RawImage that the clickable Image child carries.
        loadingIcon.GetComponent<LoadingIcon>().imageToCheck = image.GetComponent<RawImage>();
        // The prefab is saved with its covers hidden until shown.
        clickBlocker.SetActive(false);
        interstitial.SetActive(false);

        // The item is built with no parent and is passed below as bannerItemPrefab.
        var item = Ui("BannerItem", null, typeof(BannerItem));
        Set(item.GetComponent<BannerItem>(), ("icon", Ui("Icon", item, typeof(RawImage)).GetComponent<RawImage>()),
            ("title", Ui("Title", item, typeof(Text)).GetComponent<Text>()));

        // Arguments run left to right, so both Layout calls add their managers before Set receives
        // the array.
        Set(root.AddComponent<MoreGamesManager>(), ("androidPublisherURL", "https://play.example/store/apps/dev?id=Example"),
            ("IOSPublisherURL", "https://apps.example/developer/example/id0000000000"),
            ("orientation", CommonOrientation.Landscape), ("width", 1280f), ("height", 720f), ("clickBlocker", clickBlocker),
            ("container", container), ("loadingPanel", loadingPanel), ("interstitialBanner", interstitial.GetComponent<InterstitialBanner>()),
            ("featuredBanner", featured.GetComponent<FeaturedBanner>()), ("normalBannerContainer", listContent.transform),
            ("bannerItemPrefab", item), ("orientationManagers", new[] { Layout(featured), Layout(list) }));
        return root;
    }
}
