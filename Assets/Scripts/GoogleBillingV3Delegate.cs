/*
 * Sends a purchase to a Java billing object in one synchronous call on the current thread, with no
 * UI-thread posting. A null activity is only logged and nothing reaches Java.
 */
using UnityEngine;

public class GoogleBillingV3Delegate
{
	private AndroidJavaObject _delegate;

	public GoogleBillingV3Delegate()
	{
		_delegate = new AndroidJavaObject("com.lanraRa.HSoDv2.Google.GoogleBilling");
	}

	public void Pay(AndroidJavaObject activity, bool isDebug, string postUrl, string productId, string userId)
	{
		if (activity == null)
		{
			SuperDebug.Log(SuperDebug.ACCOUNT, "GoogleBillingV3Delegate.Pay fail because activity is null");
		}
		else
		{
			SuperDebug.Log(SuperDebug.ACCOUNT, $"GoogleBillingV3Delegate.Pay. ProductID: {productId}, UserID: {userId}");
			_delegate.Call("pay", activity, isDebug, postUrl, productId, userId);
		}
	}
}
