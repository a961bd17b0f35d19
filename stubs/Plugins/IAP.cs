// Stands in for the in-app billing plug-in (IAP, IAPProduct, GooglePurchase). It answers unpaid:
// no store products, every purchase fails, nothing owned.
// Test-only hook (set by a test's own code, never by the game or the example):
//   IAP.testPurchaseSucceeds - when true, a purchase calls back (true, null); default false.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAPProduct
{
    public string productId;
    public string price;
}

public class GooglePurchase
{
    public enum GooglePurchaseState { Purchased, Refunded }

    public GooglePurchaseState purchaseState;
    public string productId;
}

public static class IAP
{
    public static bool testPurchaseSucceeds;

    public static List<GooglePurchase> androidPurchasedItems = new List<GooglePurchase>();

    public static void init(string androidPublicKey)
    {
        Debug.Log("IAP: init");
    }

    public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
    {
        Debug.Log("IAP: product data requested for " + androidSkus.Length + " products, store has none");
        completionHandler(new List<IAPProduct>());
    }

    public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
    {
        Purchase(productId, completionHandler);
    }

    public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
    {
        Purchase(productId, completionHandler);
    }

    static void Purchase(string productId, Action<bool, string> completionHandler)
    {
        Debug.Log("IAP: purchase " + productId + (testPurchaseSucceeds ? " succeeded (test)" : " failed: billing unavailable"));
        if (testPurchaseSucceeds)
            completionHandler(true, null);
        else
            completionHandler(false, "billing unavailable");
    }
}
