// The Home scene: the menu (start, credits, more games), the language selector, the store
// (Purchaser, the remove-ads and restore buttons), the ad set-up with the publisher config, the
// click effect.
using UnityEngine;
using ZenveTec;

public static partial class Host
{
    static partial void RegisterHome() => Engine.RegisterScene("Home", BuildHome);

    static void BuildHome()
    {
        MainCamera();
        var canvas = Ui("Canvas");
        var btnStart = Button("btn_start", canvas);
        var btnCredit = Button("btn_credit", canvas);
        // Only the more-games button carries AutoSyncMoreGames.
        var btnMoreGame = Button("btn_moreGame", canvas, typeof(AutoSyncMoreGames));
        var languageButton = Button("btn_language", canvas);
        // The language button holds one child per language, in the same order as the popup buttons
        // below.
        Ui("English", languageButton);
        Ui("Bahasa Indonesia", languageButton);
        var restore = Button("btn_restore", canvas);
        var removeAds = Button("btn_removeAds", canvas, typeof(PurchaserButton));
        // The credit panel and the language popup cover the menu: they come after it on the canvas.
        var panel = Ui("panel", canvas, typeof(UnityEngine.UI.Image), typeof(UnityEngine.UI.Button), typeof(Cover));
        var credit = Ui("credit", panel, typeof(UnityEngine.UI.Image));
        // The credit starts at zero scale inside an inactive panel.
        credit.transform.localScale = Vector3.zero;
        panel.SetActive(false);
        var home = Set(Obj("SceneManager").AddComponent<SceneHome>(), ("btn_start", btnStart), ("btn_credit", btnCredit),
            ("btn_moreGame", btnMoreGame), ("panel", panel), ("credit", credit));
        OnClick(btnStart, home.GotoStart);
        OnClick(btnCredit, home.OpenCredit);
        OnClick(btnMoreGame, home.OpenMoreGame);
        // Clicking the covering panel closes the credit.
        OnClick(panel, home.CloseCredit);

        var popUpPanel = Ui("popup panel", canvas, typeof(UnityEngine.UI.Image), typeof(Cover));
        var popUp = Ui("popup", popUpPanel);
        Ui("title", popUp, typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>().text = "Language";
        var english = Button("English", popUp);
        // Each language button gets a "check" child; Find reaches it as "English/check".
        Ui("check", english);
        var bahasa = Button("Bahasa Indonesia", popUp);
        Ui("check", bahasa);
        popUpPanel.SetActive(false);
        var selector = Set(Obj("LanguageSelector").AddComponent<LanguageSelector>(), ("languageButton", languageButton), ("popUpPanel", popUpPanel), ("popUp", popUp));
        OnClick(languageButton, selector.OpenPopup);
        // Index 0 is English and 1 is Bahasa Indonesia, matching the order the buttons are created
        // in.
        OnClick(english, () => selector.SelectLanguage(0));
        OnClick(bahasa, () => selector.SelectLanguage(1));

        Obj("Purchaser", null, typeof(Purchaser));
        // Purchaser.instance is read when the button is clicked, not when the scene is built.
        OnClick(restore, () => Purchaser.instance.RestorePurchases());
        // Both platforms use the same product id, and RemoveAd gets it too.
        Set(removeAds.GetComponent<PurchaserButton>(),
            ("androidProductName", "removeads"), ("iOSProductName", "removeads"));
        Set(removeAds.AddComponent<RemoveAd>(), ("removeAdsID", "removeads"));
        var ads = Obj("AdSetup", null, typeof(DatabaseManager), typeof(AdSetup));
        // Set after AddSetup is added, before the scene's first frame.
        ads.GetComponent<AdSetup>().autoLoadInterstitial = true;
        Obj("ClickEffect", null, typeof(ParticleSystem), typeof(ClickEffect));
    }
}
