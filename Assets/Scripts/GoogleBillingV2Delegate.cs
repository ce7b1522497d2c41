/*
 * Wraps a Java billing object created in the constructor and sends payment setup and purchases to
 * it. Each Java call is posted to the activity's UI thread, and InitPayment always passes "google"
 * as its second argument.
 */
using UnityEngine;

public class GoogleBillingV2Delegate
{
	private AndroidJavaObject _delegate;

	public GoogleBillingV2Delegate()
	{
		_delegate = new AndroidJavaObject("com.selrivik.googlepay.UnityPay");
	}

	public void InitPayment(AndroidJavaObject activity, string postUrl, string userId)
	{
		if (activity == null)
		{
			SuperDebug.Log(SuperDebug.ACCOUNT, "GoogleBillingV2Delegate.InitPayment fail because activity is null");
			return;
		}
		// Reached only with a non-null activity; otherwise the method logs and returns, and
		// nothing is queued.
		activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
		{
			_delegate.Call("initPayment", activity, "google", postUrl, userId);
		}));
	}

	public void Pay(AndroidJavaObject activity, string productId, string userId)
	{
		if (activity == null)
		{
			SuperDebug.Log(SuperDebug.ACCOUNT, "GoogleBillingV2Delegate.Pay fail because activity is null");
			return;
		}
		SuperDebug.Log(SuperDebug.ACCOUNT, $"GoogleBillingV2Delegate.Pay. ProductID: {productId}, UserID: {userId}");
		activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
		{
			// Both calls share one runnable, so on the UI thread the item is added before buyItem
			// runs.
			_delegate.Call("addSellItem", productId, 0, false);
			_delegate.Call("buyItem", productId, userId);
		}));
	}
}
