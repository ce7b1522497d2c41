/*
 * Builds a channel account manager from its own delegate subclass and a path string.
 */
using System;

[Serializable]
public class TheOurpalmAccountManager : TheChannelAccountManager
{
    public TheOurpalmAccountManager()
        : base(new TheOurpalmAccountDelegate(), "/ourpalm")
    {
    }
}
