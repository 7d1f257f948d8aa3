using UnityEngine.SceneManagement;

/// <summary>
/// Scene switching, optionally behind an interstitial ad.
/// </summary>
public static class SceneSwitchR
{
    public static void To(string scene, bool showInterstitial)
    {
        // No ad when it is not asked for, when the remove-ads purchase is set, or when the ad
        // manager was never set up: the scene loads at once.
        bool adBlocked = JalmevanAPI.Purchaser != null && JalmevanAPI.Purchaser.blockAd;
        if (!showInterstitial || adBlocked || JalmevanAPI.Ads == null)
        {
            SceneManager.LoadScene(scene);
            return;
        }

        // The scene loads once the interstitial is closed.
        JalmevanAPI.Ads.ShowInterstitial(() =>
        {
            SceneManager.LoadScene(scene);
        });
    }
}
