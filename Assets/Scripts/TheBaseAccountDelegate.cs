using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every channel SDK delegate: holds the player's activity and the SDK's Java object, which
/// each subclass creates on the UI thread, and passes each request to that object on the UI thread
/// with the callback names the SDK answers to.
/// </summary>
public class TheBaseAccountDelegate
{
	public delegate void Function(string result);

	protected AndroidJavaObject _activity;

	protected AndroidJavaObject _delegate;

	public TheBaseAccountDelegate()
	{
		_activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
	}

	/// <summary>
	/// A channel whose SDK needs no more than the calls below.
	/// </summary>
	public TheBaseAccountDelegate(string className)
		: this()
	{
		CreateDelegate(className);
	}

	/// <summary>
	/// Creates the SDK object on the UI thread; an object already set is kept.
	/// </summary>
	protected void CreateDelegate(string className)
	{
		_activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
		{
			if (_delegate == null)
			{
				_delegate = new AndroidJavaObject(className);
			}
		}));
	}

	protected void CallOnUiThread(string method, params object[] args)
	{
		_activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
		{
			_delegate.Call(method, args);
		}));
	}

	public virtual void init(bool debugMode, string callbackClass, string callbackMethod, TheBaseAccountDelegate.Function callback)
	{
		CallOnUiThread("init", _activity, callbackClass, callbackMethod);
	}

	public virtual IEnumerator login(string callbackClass, string callbackMethod, string arg1, string arg2, TheBaseAccountDelegate.Function callback)
	{
		CallOnUiThread("login", callbackClass, callbackMethod);
		// The answer comes back through the callback names; there is no enumerator to wait on.
		return null;
	}

	public virtual IEnumerator register(string callbackClass, string callbackMethod, string arg1, string arg2, string arg3, string arg4, TheBaseAccountDelegate.Function callback)
	{
		return null;
	}

	public virtual string getUid()
	{
		return _delegate.Call<string>("getUid");
	}

	public virtual void pay(string productID, string productName, float productPrice, string tradeNo, string userID, string notifyUrl, string callbackClass, string callbackMethod, TheBaseAccountDelegate.Function callback)
	{
		CallOnUiThread("pay", productID, productName, productPrice, tradeNo, userID, notifyUrl, callbackClass, callbackMethod);
	}

	public virtual void showToolBar()
	{
		CallOnUiThread("showToolBar");
	}

	public virtual void hideToolBar()
	{
		CallOnUiThread("hideToolBar");
	}

	public virtual void showPausePage()
	{
		CallOnUiThread("showPausePage");
	}

	public virtual void showUserCenter()
	{
		CallOnUiThread("showUserCenter");
	}

	public virtual void exit()
	{
		CallOnUiThread("exit");
	}
}
