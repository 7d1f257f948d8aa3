using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;

/// <summary>
/// The store's product list: one non-consumable remove-ads product.
/// </summary>
public static class IAPItems
{
    const string RemoveAdsID = "removeads";

    public static ProductData[] productList;

    // Called by every new Purchaser on Start. The list is built again each time, so the listeners
    // never pile up.
    public static void InitAction()
    {
        ProductData removeAds = new ProductData();
        removeAds.googleProductID = RemoveAdsID;
        removeAds.appleProductID = RemoveAdsID;
        removeAds.type = ProductType.NonConsumable;
        removeAds.OnPurchaseSucceed.AddListener(() =>
        {
            Purchaser.instance.RemoveAdvertisement();
        });
        removeAds.onPurchaseFailed.AddListener(() =>
        {
            Debug.Log("[IAPItems] Purchase failed: " + RemoveAdsID);
        });

        productList = new ProductData[] { removeAds };
    }
}

[Serializable]
public class ProductData
{
    public string googleProductID;
    public string appleProductID;
    public ProductType type;
    public UnityEvent OnPurchaseSucceed = new UnityEvent();
    public UnityEvent onPurchaseFailed = new UnityEvent();
}
