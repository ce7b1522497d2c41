/*
 * Binds the base account delegate to one channel SDK class by name.
 */
using UnityEngine;

public class TheVivoAccountDelegate : TheBaseAccountDelegate
{
	public TheVivoAccountDelegate()
	{
		CreateDelegate("com.lorronix.channelsdk.VivoSDK");
	}
}
