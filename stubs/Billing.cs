// Stand-in for the in-app store (billing service). It answers unpaid: every purchase is refused,
// and says so, unless a test's own call has set Paid.
using UnityEngine;

public static class InAppBilling
{
    public delegate void PurchaseSuccess(string category, string id, float amount);
    public static PurchaseSuccess OnPurchaseSuccess;

    public static bool Paid;

    public static void BuyProduct(string id)
    {
        if (!Paid)
        {
            Debug.Log("Store: purchase of " + id + " refused, not paid");
            return;
        }
        OnPurchaseSuccess?.Invoke("inapp", id, 1f);
    }
}
