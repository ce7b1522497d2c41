using System;

/// <summary>
/// A channel that logs in with the game's own account.
/// </summary>
[Serializable]
public class TheBukaAccountManager : TheOriginalAccountManager
{
    public TheBukaAccountManager()
        : base(OriginalAccountRegion.CHINA)
    {
    }
}
