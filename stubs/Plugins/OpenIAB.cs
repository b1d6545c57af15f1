// Stand-in for the OpenIAB (OnePF) in-app billing plug-in. No store here, and nothing is paid: a purchase
// always fails. Only a test's own call raises purchaseSucceededEvent.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
    public enum OptionsVerifyMode { VERIFY_EVERYTHING }

    public class Options
    {
        public int checkInventoryTimeoutMs, discoveryTimeoutMs;
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public string[] prefferedStoreNames;
        public Dictionary<string, string> storeKeys;
    }

    public class Purchase
    {
        public string Sku { get; private set; }
        public static Purchase CreateFromSku(string sku) { return new Purchase { Sku = sku }; }
        public override string ToString() { return "SKU:" + Sku; }
    }

    public class Inventory { }

    public static class OpenIAB_Android { public const string STORE_GOOGLE = "com.google.play"; }
    public static class OpenIAB_iOS { public const string STORE = "appstore"; }

    public static class OpenIABEventManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<Inventory> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
        public static Action<Purchase> purchaseSucceededEvent;
        public static Action<int, string> purchaseFailedEvent;
        public static Action<Purchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;
    }

    public static class OpenIAB
    {
        public static void mapSku(string sku, string storeName, string storeSku) { }
        public static void init(Options options)
        {
            if (OpenIABEventManager.billingSupportedEvent != null) OpenIABEventManager.billingSupportedEvent();
        }
        public static void purchaseProduct(string sku, string developerPayload = "")
        {
            Console.WriteLine("[Billing] purchase " + sku + ": not paid");
            if (OpenIABEventManager.purchaseFailedEvent != null) OpenIABEventManager.purchaseFailedEvent(-1005, "Purchase not paid: " + sku);
        }
        public static void consumeProduct(Purchase purchase)
        {
            if (OpenIABEventManager.consumePurchaseSucceededEvent != null) OpenIABEventManager.consumePurchaseSucceededEvent(purchase);
        }
    }
}
