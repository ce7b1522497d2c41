/*
 * Adapts the base account delegate to a Java channel SDK object. The constructor queues that
 * object's creation on the activity's UI thread, and init, login and pay then forward their
 * arguments plus the callback class and method names to it. Register returns null; the toolbar,
 * pause, user-center and exit methods do nothing; and the debug flag and Function callbacks are
 * not passed on.
 */
using System.Collections;
using UnityEngine;

public class TheXiaoMiAccountDelegate : TheBaseAccountDelegate
{
	public TheXiaoMiAccountDelegate()
	{
		_activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
		{
			// The check keeps any _delegate already set, so the Java object is created only when
			// none exists.
			if (_delegate == null)
			{
				_delegate = new AndroidJavaObject("com.lorronix.channelsdk.XiaomiUtil");
			}
		}));
	}

	public override void init(bool debugMode, string callbackClass, string callbackMethod, TheBaseAccountDelegate.Function callback)
	{
		_activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
		{
			_delegate.Call("init", _activity, callbackClass, callbackMethod);
		}));
	}

	public override IEnumerator login(string callbackClass, string callbackMethod, string arg1, string arg2, TheBaseAccountDelegate.Function callback)
	{
		// Unlike init and pay, this call is made directly on the calling thread, not posted. The
		// method then returns null, so a caller expecting an enumerator gets none.
		_delegate.Call("login", callbackClass, callbackMethod);
		return null;
	}

	public override IEnumerator register(string callbackClass, string callbackMethod, string arg1, string arg2, string arg3, string arg4, TheBaseAccountDelegate.Function callback)
	{
		return null;
	}

	public override string getUid()
	{
		// Synchronous on the calling thread, so the Java string comes back as the return value.
		return _delegate.Call<string>("getUid");
	}

	public override void pay(string productID, string productName, float productPrice, string tradeNo, string userID, string notifyUrl, string callbackClass, string callbackMethod, TheBaseAccountDelegate.Function callback)
	{
		_activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
		{
			SuperDebug.Log(SuperDebug.ACCOUNT, productID + " " + productName + " " + productPrice + " " + tradeNo + " " + userID + " notifyUrl=" + notifyUrl + " " + callbackClass + " " + callbackMethod);
			_delegate.Call("pay", productID, productName, productPrice, tradeNo, userID, notifyUrl, callbackClass, callbackMethod);
		}));
	}

	public override void showToolBar()
	{
	}

	public override void hideToolBar()
	{
	}

	public override void showPausePage()
	{
	}

	public override void showUserCenter()
	{
	}

	public override void exit()
	{
	}
}
