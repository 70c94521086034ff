// Stand-in for the billing plug-in (in-app purchases), which is not rebuilt: it answers unpaid.
// A purchase fails and credits nothing, a restore finds nothing.
using UnityEngine;

public static class PaymentManager
{
    /// <summary>Only a test sets this, to see a paid product reach ShopManager.</summary>
    public static bool paidForTesting;

    public static void init() { }

    public static void BuyItem(string productId)
    {
        if (!paidForTesting)
        {
            Debug.Log("Purchase of " + productId + " failed: not paid");
            return;
        }
        ShopManager.Instance.UnlockProduct(productId);
    }

    public static void OnRstorePurchase() { Debug.Log("Restore: no purchases found"); }
}
