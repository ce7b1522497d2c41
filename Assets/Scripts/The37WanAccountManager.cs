/*
 * The 37wan channel: the generic delegate with the /37wan pay-notify path.
 */
using System;

[Serializable]
public class The37WanAccountManager : TheChannelAccountManager
{
    public The37WanAccountManager()
        : base(new TheBaseAccountDelegate("com.lorronix.channelsdk.Wan37SDK"), "/37wan")
    {
    }
}
