// Stand-in for the Prime31 Google In-App Billing plug-in. It never asks a network and answers
// unpaid: every purchase raises purchaseFailedEvent("unpaid"), unless a test has called
// TestApproveNext, which lets the next purchase succeed. Nothing in the game may call it.
using System;

public static class GoogleIAB
{
	// Raised with the product id when a purchase went through.
	public static event Action<string> purchaseSucceededEvent;

	// Raised with the reason when a purchase did not go through.
	public static event Action<string> purchaseFailedEvent;

	static bool approveNext;

	// Test hook: the next purchase of a product succeeds. Only tests call this.
	public static void TestApproveNext()
	{
		approveNext = true;
	}

	// Test hook: no approval waiting and no listeners, as at a fresh start. Only tests call this.
	public static void TestReset()
	{
		approveNext = false;
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
	}

	// The outcome is reported at once, through one of the two events.
	public static void purchaseProduct(string sku)
	{
		if (string.IsNullOrEmpty(sku)) {
			Fail("unknown product");
			return;
		}
		if (approveNext) {
			approveNext = false;
			UnityEngine.Debug.Log("GoogleIAB.purchaseProduct " + sku + ": approved (test)");
			if (purchaseSucceededEvent != null) {
				purchaseSucceededEvent(sku);
			}
			return;
		}
		UnityEngine.Debug.Log("GoogleIAB.purchaseProduct " + sku + ": unpaid");
		Fail("unpaid");
	}

	static void Fail(string error)
	{
		if (purchaseFailedEvent != null) {
			purchaseFailedEvent(error);
		}
	}
}
