/*
 * Points the base account delegate at this channel's SDK class string.
 */
using UnityEngine;

public class TheTencentAccountDelegate : TheBaseAccountDelegate
{
	public TheTencentAccountDelegate()
	{
		CreateDelegate("com.lorronix.channelsdk.TencentSDK");
	}
}
