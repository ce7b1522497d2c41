using System;
using System.Collections.Generic;

/// <summary>
/// Helpers of the level designs: the NPC and elite ids of the level files, list printing and
/// distances.
/// </summary>
[Serializable]
public class LDUtils
{
    // Elite attribute names of the level files, in the order of the NPCData kinds 1 to 14.
    [NonSerialized]
    private static string[] EliteAttrNames = new string[] { "fast", "strong", "tough", "shield", "regen", "carrier", "explode", "freeze", "fire", "poison", "split", "summon", "teleport", "rage" };

    // Level files name NPCs by their number, e.g. 40 for NPC_40; 1 is the first melee NPC.
    public static int ConvertNpcTypeID(int fileTypeId)
    {
        int index = fileTypeId < 10 ? 1 : fileTypeId / 10 + 1;
        return NPCData.NpcIds[Math.Min(index, NPCData.NpcIds.Length - 1)];
    }

    // An attribute name, or the kind number itself, e.g. "3" or "tough".
    public static int ParseEliteAttr(string attrName)
    {
        int kind;
        if (int.TryParse(attrName, out kind))
        {
            return kind;
        }
        int index = Array.IndexOf(EliteAttrNames, attrName.ToLower());
        return index >= 0 ? index + 1 : NPCData.KindIndex01;
    }

    // Formats as "[a, b, c]"; a null list gives "[]".
    public static string lbz(List<int> values)
    {
        string output = "[";
        if (values != null)
        {
            for (int index = 0; index < values.Count; index++)
            {
                output += (index > 0 ? ", " : string.Empty) + values[index];
            }
        }
        return output + "]";
    }

    public static float GetDistance(UnityEngine.Vector3 from, UnityEngine.Vector3 to)
    {
        return UnityEngine.Vector3.Distance(from, to);
    }
}
