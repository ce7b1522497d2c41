using System;
using System.Collections.Generic;

/// <summary>
/// One enemy a level design asks for: the kinds of equipment it carries (4 marks a thief's loot).
/// </summary>
[Serializable]
public class NpcCreateInfoV3
{
    public List<int> equipTypeList;

    public NpcCreateInfoV3()
    {
        equipTypeList = new List<int>();
    }
}
