// The AdDebug scene: the ad test screen (load and show an interstitial and a rewarded video) and
// the more-games button and house-ad objects it shows as the server says.
using UnityEngine;
using UnityEngine.UI;
using ZenveTec;

public static partial class Host
{
    static partial void RegisterAdDebug() => Engine.RegisterScene("AdDebug", BuildAdDebug);

    static void BuildAdDebug()
    {
        MainCamera();
        var canvas = Ui("Canvas");
        Button Btn(string name) => Ui(name, canvas, typeof(Image), typeof(Button)).GetComponent<Button>();
        var debug = Set(Obj("AdDebug").AddComponent<AdDebug>(), ("loadInterstitialButton", Btn("LoadInterstitial")),
            ("showInterstitialButton", Btn("ShowInterstitial")), ("loadRewardedVideoButton", Btn("LoadRewardedVideo")),
            ("showRewardedVideoButton", Btn("ShowRewardedVideo")), ("debugText", Ui("DebugText", canvas, typeof(Text)).GetComponent<Text>()));
        debug.loadInterstitialButton.onClick.AddListener(debug.LoadInterstitialAd);
        debug.showInterstitialButton.onClick.AddListener(debug.ShowInterstitialAd);
        debug.loadRewardedVideoButton.onClick.AddListener(debug.LoadRewardedVideo);
        debug.showRewardedVideoButton.onClick.AddListener(debug.ShowRewardedVideo);
        Button("ButtonMoreGames", canvas, typeof(MoreGamesButton));
        Ui("HouseAds", canvas, typeof(RawImage), typeof(AutoSyncMoreGames));
    }
}
