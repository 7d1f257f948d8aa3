/*
 * Checks the remove-ads purchase. The store's test setting decides whether a tap on btn_removeAds
 * pays. Only a paid purchase sets blockAd, saves it and hides the button, and a new start reads it
 * back. Taps and commands aimed at the Purchaser object are refused, an id the store does not know
 * hides the button, and restore on Android is reported as unsupported.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests : TestBase
{
    [Fact]
    public void TapIsAnsweredUnpaidAndTheButtonStays()
    {
        Host.Start();
        Assert.Contains("[Purchaser] OnInitialized: PASS", output.ToString());
        Run("tap btn_removeAds", "wait 0.5");
        Assert.Contains("[IAPItems] Purchase failed: removeads", output.ToString());
        Assert.False(Purchaser.instance.blockAd);
        Assert.False(PlayerPrefs.HasKey("blockAd"));
        Assert.True(Find("btn_removeAds").activeSelf);

        // Only the store's answer removes the ads: no touch or command reaches the Purchaser.
        Run("tap Purchaser", "call Purchaser Purchaser.RemoveAdvertisement", "call Purchaser Purchaser.OnInitialized x", "wait 0.1");
        Assert.Contains("no touch: Purchaser has no collider on", output.ToString());
        // Both call commands fail the same way before reaching the Purchaser, so no method runs.
        Assert.Equal(2, Regex.Matches(output.ToString(), "^error: Purchaser has no Animator", RegexOptions.Multiline).Count);
        Assert.False(Purchaser.instance.blockAd || PlayerPrefs.HasKey("blockAd"));
        Assert.True(Find("btn_removeAds").activeSelf);
    }

    [Fact]
    public void PaidPurchaseBlocksAdsAndIsReadBackOnANewStart()
    {
        Host.Start();
        // testPays makes the store answer the next purchase as paid.
        UnityPurchasing.testPays = true;
        Run("tap btn_removeAds", "wait 0.1");
        Assert.Contains("ProcessPurchase: PASS. Product: 'removeads'", output.ToString());
        Assert.True(Purchaser.instance.blockAd);
        Assert.False(Find("btn_removeAds").activeSelf);

        Restart();
        // Restart drops the Purchaser instance, and the new one reads blockAd back on start.
        Assert.Null(Purchaser.instance);
        Host.Start();
        Assert.True(Purchaser.instance.blockAd);
        Assert.False(Find("btn_removeAds").activeSelf);
    }

    [Fact]
    public void AnIdTheStoreDoesNotKnowHidesTheButton()
    {
        Host.Start();
        // After removeAdsID is changed to an id the store does not list, the button hides itself
        // within 0.5 s.
        Host.Set(Get<RemoveAd>("btn_removeAds"), ("removeAdsID", "nothing"));
        Run("wait 0.5");
        Assert.False(Find("btn_removeAds").activeSelf);
    }

    [Fact]
    public void RestoreOnAndroidIsNotSupported()
    {
        Host.Start();
        Run("tap btn_restore");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", output.ToString());
    }
}
