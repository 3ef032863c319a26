// Stand-in for Prime31's Google Play billing plug-in: answers unpaid (billing supported, nothing owned, every purchase and consume fails)
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
    public string productId, originalJson, signature;
}

public class GoogleSkuInfo
{
}

// Plain delegate fields (not events), so that test code can raise an answer itself.
public static class GoogleIABManager
{
    public static Action billingSupportedEvent;
    public static Action<string> billingNotSupportedEvent, queryInventoryFailedEvent, purchaseFailedEvent, consumePurchaseFailedEvent;
    public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static Action<GooglePurchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;
}

// Each call is answered on the next host frame, as the store answers later.
public static class GoogleIAB
{
    static readonly List<Action> answers = new List<Action>();

    static GoogleIAB()
    {
        Host.OnFrame += dt => { var now = answers.ToArray(); answers.Clear(); foreach (var a in now) a(); };
        Host.OnReset += answers.Clear;
    }

    static void Answer(string call, Action answer)
    {
        Debug.Log("GoogleIAB." + call);
        answers.Add(answer);
    }

    public static void init(string publicKey) { Answer("init", () => GoogleIABManager.billingSupportedEvent?.Invoke()); }

    public static void queryInventory(string[] skus)
    {
        Answer("queryInventory", () => GoogleIABManager.queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), new List<GoogleSkuInfo>()));
    }

    public static void purchaseProduct(string sku)
    {
        Answer("purchaseProduct " + sku, () => GoogleIABManager.purchaseFailedEvent?.Invoke("Purchase of " + sku + " failed: not paid"));
    }

    public static void consumeProduct(string sku)
    {
        Answer("consumeProduct " + sku, () => GoogleIABManager.consumePurchaseFailedEvent?.Invoke("Consume of " + sku + " failed: not owned"));
    }
}
