/*
 * Points the base account delegate at one channel SDK class, named by string.
 */
using UnityEngine;

public class ThePPSAccountDelegate : TheBaseAccountDelegate
{
	public ThePPSAccountDelegate()
	{
		CreateDelegate("com.lorronix.channelsdk.PPSSDK");
	}
}
