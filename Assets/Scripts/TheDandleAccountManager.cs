/*
 * The Dandle channel: the generic delegate with the /dangle pay-notify path.
 */
using System;

[Serializable]
public class TheDandleAccountManager : TheChannelAccountManager
{
    public TheDandleAccountManager()
        : base(new TheBaseAccountDelegate("com.lorronix.channelsdk.DandleSDK"), "/dangle")
    {
    }
}
