/*
 * Adapts the base account delegate to a Java channel SDK object created on the activity's UI
 * thread by the constructor. Init, login, pay and exit are all posted to that thread, with the
 * callback class and method names forwarded so Java can report back through them. Register returns
 * null, and the toolbar, pause and user-center methods do nothing.
 */
using System.Collections;
using UnityEngine;

public class TheYoukuAccountDelegate : TheBaseAccountDelegate
{
	public TheYoukuAccountDelegate()
	{
		_activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
		{
			// An existing _delegate is reused, so only the first creation builds a Java object.
			if (_delegate == null)
			{
				_delegate = new AndroidJavaObject("com.lorronix.channelsdk.YKSDK");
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
		_activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
		{
			_delegate.Call("login", callbackClass, callbackMethod);
		}));
		// Null is returned immediately, so the caller has no enumerator to wait on the posted
		// login.
		return null;
	}

	public override IEnumerator register(string callbackClass, string callbackMethod, string arg1, string arg2, string arg3, string arg4, TheBaseAccountDelegate.Function callback)
	{
		return null;
	}

	public override string getUid()
	{
		// Runs on the calling thread rather than being posted, so the Java string can be returned
		// directly.
		return _delegate.Call<string>("getUid");
	}

	public override void pay(string productID, string productName, float productPrice, string tradeNo, string userID, string notifyUrl, string callbackClass, string callbackMethod, TheBaseAccountDelegate.Function callback)
	{
		_activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
		{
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
		// The only one of the UI methods here that reaches Java, posted like the other calls.
		_activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
		{
			_delegate.Call("exit");
		}));
	}
}
