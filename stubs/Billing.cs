// Stand-in for the in-app billing plug-in: there is no store here, so every purchase is answered
// unpaid (PurchaseCanceled).
using UnityEngine;

public interface IGSSInAppPurchases
{
	void PurchaseSuccessful(string id);
	void PurchaseCanceled(string id);
}

public class PELDERIXInAppPurchases
{
	public static void PurchaseItem(string id, IGSSInAppPurchases listener)
	{
		Debug.Log("PELDERIXInAppPurchases.PurchaseItem " + id + ": no store, not paid");
		listener.PurchaseCanceled(id);
	}
}
