/*
 * Sets up the base account delegate for this channel's SDK class string.
 */
using UnityEngine;

public class TheWandouAccountDelegate : TheBaseAccountDelegate
{
	public TheWandouAccountDelegate()
	{
		CreateDelegate("com.lorronix.channelsdk.WandouSDK");
	}
}
