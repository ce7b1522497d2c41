using System;

/// <summary>
/// The two regions of the game's own account; they differ only in where purchases are reported.
/// </summary>
[Serializable]
public enum OriginalAccountRegion
{
    CHINA,
    JAPAN
}
