/*
 * Adapts the base account delegate to a Java channel SDK object whose creation the constructor
 * posts to the activity's UI thread. Init, login and pay are posted to that same thread and pass
 * the callback class and method names through to Java. Register returns null; the toolbar, pause,
 * user-center and exit methods do nothing.
 */
using System.Collections;
using UnityEngine;

public class TheYYHAccountDelegate : TheBaseAccountDelegate
{
	public TheYYHAccountDelegate()
	{
		_activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
		{
			// Skips creation when _delegate is already set, so an existing Java object is kept.
			if (_delegate == null)
			{
				_delegate = new AndroidJavaObject("com.lorronix.channelsdk.YYHSDK");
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
		// Returns null at once, before the posted login has necessarily run, so no enumerator
		// tracks the login.
		return null;
	}

	public override IEnumerator register(string callbackClass, string callbackMethod, string arg1, string arg2, string arg3, string arg4, TheBaseAccountDelegate.Function callback)
	{
		return null;
	}

	public override string getUid()
	{
		// The only call here made directly on the calling thread, because its string is returned
		// to the caller.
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
	}
}
