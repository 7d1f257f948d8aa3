// The Home scene: the menu (start, credits, more games), the language selector, the store
// (Purchaser and the remove-ads button), the ad set-up with the publisher config, the click effect.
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
        var btnMoreGame = Button("btn_moreGame", canvas, typeof(MoreGamesButton));
        var panel = Ui("panel", canvas, typeof(UnityEngine.UI.Image));
        var credit = Ui("credit", panel, typeof(UnityEngine.UI.Image));
        credit.transform.localScale = Vector3.zero;
        panel.SetActive(false);
        Set(Obj("SceneManager").AddComponent<SceneHome>(), ("btn_start", btnStart), ("btn_credit", btnCredit),
            ("btn_moreGame", btnMoreGame), ("panel", panel), ("credit", credit));

        var languageButton = Button("btn_language", canvas);
        Ui("English", languageButton);
        Ui("Bahasa Indonesia", languageButton);
        var popUpPanel = Ui("popup panel", canvas);
        var popUp = Ui("popup", popUpPanel);
        Ui("title", popUp, typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>().text = "Language";
        Ui("check", Button("English", popUp));
        Ui("check", Button("Bahasa Indonesia", popUp));
        popUpPanel.SetActive(false);
        Set(Obj("LanguageSelector").AddComponent<LanguageSelector>(), ("languageButton", languageButton), ("popUpPanel", popUpPanel), ("popUp", popUp));

        Obj("Purchaser", null, typeof(Purchaser));
        Set(Button("btn_removeAds", canvas, typeof(PurchaserButton)).GetComponent<PurchaserButton>(),
            ("androidProductName", "removeads"), ("iOSProductName", "removeads"));
        Set(GameObject.Find("btn_removeAds").AddComponent<RemoveAd>(), ("removeAdsID", "removeads"));
        var ads = Obj("AdSetup", null, typeof(DatabaseManager), typeof(AdSetup));
        ads.GetComponent<AdSetup>().autoLoadInterstitial = true;
        Obj("ClickEffect", null, typeof(ParticleSystem), typeof(ClickEffect));
    }
}
