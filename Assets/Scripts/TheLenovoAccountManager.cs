/*
 * The Lenovo channel: the generic delegate with the /lenovo pay-notify path.
 */
using System;

[Serializable]
public class TheLenovoAccountManager : TheChannelAccountManager
{
    public TheLenovoAccountManager()
        : base(new TheBaseAccountDelegate("com.lorronix.channelsdk.LenovoSDK"), "/lenovo")
    {
    }
}
