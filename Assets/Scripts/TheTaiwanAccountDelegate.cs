/*
 * Binds the base delegate to its channel SDK class and adds three calls, each forwarding its
 * arguments unchanged, by method name, through CallOnUiThread.
 */
using UnityEngine;

public class TheTaiwanAccountDelegate : TheBaseAccountDelegate
{
	public TheTaiwanAccountDelegate()
	{
		CreateDelegate("com.lorronix.channelsdk.TaiwanSDK");
	}

	public virtual void showToolBar(string serverCode, string userId, string level)
	{
		CallOnUiThread("showToolBar", serverCode, userId, level);
	}

	public virtual void showInviteView(string serverCode, string userId, string level)
	{
		CallOnUiThread("showInviteView", serverCode, userId, level);
	}

	/// <summary>
	/// The callback class and method are passed along as plain strings.
	/// </summary>
	public virtual void fBShare(string title, string text, string appDownloadUrl, string callbackClass, string callbackMethod)
	{
		CallOnUiThread("fBShare", title, text, appDownloadUrl, callbackClass, callbackMethod);
	}
}
