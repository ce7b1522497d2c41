/*
 * Builds a channel manager on a plain base delegate, given the class string.
 */
using System;

[Serializable]
public class TheUCAccountManager : TheChannelAccountManager
{
    public TheUCAccountManager()
        : base(new TheBaseAccountDelegate("com.lorronix.channelsdk.UCSDK"), "/uc")
    {
    }
}
