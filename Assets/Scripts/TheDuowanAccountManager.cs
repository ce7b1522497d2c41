/*
 * The DuoWan channel: its own delegate with the /duowan notify path.
 */
using System;

[Serializable]
public class TheDuowanAccountManager : TheChannelAccountManager
{
    public TheDuowanAccountManager()
        : base(new TheDuoWanAccountDelegate(), "/duowan")
    {
    }
}
