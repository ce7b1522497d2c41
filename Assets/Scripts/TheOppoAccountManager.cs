/*
 * The Oppo channel: the generic delegate with the /oppo notify path.
 */
using System;

[Serializable]
public class TheOppoAccountManager : TheChannelAccountManager
{
    public TheOppoAccountManager()
        : base(new TheBaseAccountDelegate("com.lorronix.channelsdk.OppoSDK"), "/oppo")
    {
    }
}
