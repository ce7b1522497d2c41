using UnityEngine;

public class TheOurpalmAccountDelegate : TheBaseAccountDelegate
{
	public TheOurpalmAccountDelegate()
	{
		CreateDelegate("com.lorronix.channelsdk.OurpalmSDK");
	}

	/// <summary>
	/// Reports the game state to the SDK: 1 when the role enters the game, 2 when it levels up.
	/// </summary>
	public virtual void setGameInfo(int type, string serverId, string userId, string level)
	{
		CallOnUiThread("setGameInfo", type, serverId, userId, level);
	}
}
