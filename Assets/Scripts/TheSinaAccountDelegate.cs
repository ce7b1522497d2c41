/*
 * Sets up the base account delegate for this channel's SDK class string.
 */
using UnityEngine;

public class TheSinaAccountDelegate : TheBaseAccountDelegate
{
	public TheSinaAccountDelegate()
	{
		CreateDelegate("com.lorronix.channelsdk.SinaSDK");
	}
}
