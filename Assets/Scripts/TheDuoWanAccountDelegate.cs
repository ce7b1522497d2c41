/*
 * A DuoWan SDK delegate that adds setLevel, which is forwarded to the SDK object on the UI thread.
 */
using UnityEngine;

public class TheDuoWanAccountDelegate : TheBaseAccountDelegate
{
	public TheDuoWanAccountDelegate()
	{
		CreateDelegate("com.lorronix.channelsdk.DuoWanSDK");
	}

	public virtual void setLevel(int level, string userId)
	{
		CallOnUiThread("setLevel", level, userId);
	}
}
