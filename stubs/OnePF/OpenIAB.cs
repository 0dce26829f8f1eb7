// Stand-in for the OpenIAB in-app billing plugin (a billing service): init raises the supported event, an inventory
// query answers with what has been bought and not consumed, and a purchase answers unpaid (purchaseFailedEvent).
// Only a test's own call (PaysForTest, visible to the test assembly alone) makes purchases go through.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

public static class OpenIABEventManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<OnePF.Inventory> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<OnePF.Purchase> purchaseSucceededEvent;
    public static event Action<int, string> purchaseFailedEvent;
    public static event Action<OnePF.Purchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void Supported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
    internal static void Inventory(OnePF.Inventory inv) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(inv); }
    internal static void Purchased(OnePF.Purchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
    internal static void PurchaseFailed(int code, string message) { if (purchaseFailedEvent != null) purchaseFailedEvent(code, message); }
    internal static void Consumed(OnePF.Purchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
    internal static void ConsumeFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }

    // A new scene's handlers replace the old scene's (tests start the game more than once in one process).
    public static void Clear()
    {
        billingSupportedEvent = null; billingNotSupportedEvent = null; queryInventorySucceededEvent = null; queryInventoryFailedEvent = null;
        purchaseSucceededEvent = null; purchaseFailedEvent = null; consumePurchaseSucceededEvent = null; consumePurchaseFailedEvent = null;
    }
}

namespace OnePF
{
    public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_ONLY_KNOWN, VERIFY_SKIP }
    public enum SearchStrategy { INSTALLER, BEST_FIT, INSTALLER_THEN_BEST_FIT }

    public class Options
    {
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
        public SearchStrategy storeSearchStrategy;
    }

    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public class Purchase
    {
        public string Sku { get; internal set; }
        public override string ToString() { return "Purchase " + Sku; }
    }

    public class Inventory
    {
        internal Dictionary<string, Purchase> m_Purchases = new Dictionary<string, Purchase>();
        public bool HasPurchase(string sku) { return m_Purchases.ContainsKey(sku); }
        public Purchase GetPurchase(string sku) { Purchase p; return m_Purchases.TryGetValue(sku, out p) ? p : null; }
        public override string ToString() { return "Inventory " + string.Join(",", m_Purchases.Keys); }
    }

    public static class OpenIAB
    {
        static Dictionary<string, string> s_Skus = new Dictionary<string, string>();
        static Inventory s_Owned = new Inventory();
        static bool s_Pays;

        // Test-only: the store answers paid from now on (true) or unpaid again (false).
        internal static void PaysForTest(bool pays) { s_Pays = pays; }

        /// <summary>
        /// The store name is ignored, and the stored mapping is never read, so purchases use the
        /// SKU as given. The plugin keeps one mapping per store.
        /// </summary>
        public static void mapSku(string sku, string storeName, string storeSku) { s_Skus[sku] = storeSku; }
        /// <summary>
        /// The options are ignored and billing is reported supported at once. The plugin first
        /// connects to a store and can report billing not supported.
        /// </summary>
        public static void init(Options options) { OpenIABEventManager.Supported(); }

        public static void queryInventory(string[] skus)
        {
            Inventory inv = new Inventory();
            foreach (string sku in skus) if (s_Owned.HasPurchase(sku)) inv.m_Purchases[sku] = s_Owned.GetPurchase(sku);
            OpenIABEventManager.Inventory(inv);
        }

        public static void purchaseProduct(string sku, string developerPayload = "")
        {
            // Unless a test has switched payment on, every purchase fails at once without any
            // store screen. When switched on, it succeeds at once. The plugin waits for the player
            // in the store's own purchase flow.
            if (!s_Pays) { OpenIABEventManager.PurchaseFailed(-1005, "payment not completed"); return; }
            Purchase p = new Purchase { Sku = sku };
            s_Owned.m_Purchases[sku] = p;
            OpenIABEventManager.Purchased(p);
        }

        public static void consumeProduct(Purchase purchase)
        {
            if (purchase == null || !s_Owned.m_Purchases.Remove(purchase.Sku)) { OpenIABEventManager.ConsumeFailed("not owned"); return; }
            OpenIABEventManager.Consumed(purchase);
        }
    }
}
