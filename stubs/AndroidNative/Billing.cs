// Stand-in for the Android plug-in's in-app billing, a billing service that isn't rebuilt here. The
// store lists no product and answers every purchase unpaid, unless a test's own call lists a
// product or approves a purchase.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleProductTemplate
{
    public string price;
}

public class AndroidInventory
{
    internal readonly Dictionary<string, GoogleProductTemplate> products = new Dictionary<string, GoogleProductTemplate>();
    public readonly List<string> purchases = new List<string>();

    public GoogleProductTemplate GetProductDetails(string sku)
    {
        GoogleProductTemplate product;
        return products.TryGetValue(sku, out product) ? product : null;
    }
}

public class AndroidInAppPurchaseManager
{
    public AndroidInventory inventory = new AndroidInventory();
    public event Action<string, bool> ActionProductPurchased;
    readonly HashSet<string> approved = new HashSet<string>();

    public static AndroidInAppPurchaseManager instance { get { return Engine.Service<AndroidInAppPurchaseManager>(); } }

    public void loadStore()
    {
        Debug.Log("Billing: store connected");
    }

    // Hands the product and whether it was paid to ActionProductPurchased.
    public void purchase(string sku)
    {
        bool paid = approved.Remove(sku);
        if (paid)
            inventory.purchases.Add(sku);
        Debug.Log("Billing: " + sku + (paid ? " paid" : " not paid"));
        if (ActionProductPurchased != null)
            ActionProductPurchased(sku, paid);
    }

    // A test's own calls.
    public void listProduct(string sku, string price)
    {
        inventory.products[sku] = new GoogleProductTemplate { price = price };
    }

    public void approvePurchase(string sku)
    {
        approved.Add(sku);
    }
}
