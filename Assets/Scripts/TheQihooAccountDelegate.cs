/*
 * Binds the base account delegate to its channel SDK class by name.
 */
using UnityEngine;

public class TheQihooAccountDelegate : TheBaseAccountDelegate
{
	public TheQihooAccountDelegate()
	{
		CreateDelegate("com.lorronix.channelsdk.QihooSDK");
	}
}
