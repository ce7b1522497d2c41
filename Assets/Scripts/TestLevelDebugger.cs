using System;
using UnityEngine;

/// <summary>
/// The test panel of the NPC test level: the NPCs and elite kinds ticked, how many of each and
/// at what level; the level spawns them when toCreate is set.
/// </summary>
[Serializable]
public class TestLevelDebugger : MonoBehaviour
{
    [NonSerialized]
    public static string[] _npcNames = new string[] {
        "NPC_01", "NPC_10", "NPC_20", "NPC_30", "NPC_40", "NPC_50", "NPC_60", "NPC_70", "NPC_80", "NPC_90",
        "NPC_100", "NPC_110", "NPC_120", "NPC_130", "NPC_140", "NPC_150", "NPC_160", "NPC_170", "NPC_180", "NPC_190",
        "NPC_200", "NPC_210", "NPC_220", "NPC_230", "NPC_240", "NPC_250", "NPC_260", "NPC_270", "NPC_280", "NPC_290",
        "NPC_300", "NPC_310", "NPC_320", "NPC_330", "NPC_340", "NPC_350", "NPC_360", "NPC_370", "NPC_370_Fox0", "NPC_370_Fox1",
        "NPC_370_Fox2" };

    [NonSerialized]
    public static string[] _eliteNames = new string[] {
        "Unique", "Kind01", "Kind02", "Kind03", "Kind04", "Kind06", "Kind07", "Kind08", "Kind09", "Kind10",
        "Kind11", "Kind12", "Kind13", "Kind14", "Kind16", "Kind17", "Kind18", "Kind19", "Kind20", "Kind21",
        "Kind22", "Kind23", "Kind24", "Kind25", "Kind26", "Kind27", "Kind28", "Kind29", "Kind30", "Kind31",
        "Kind32", "Kind33", "Kind34", "Kind35", "Kind36" };

    public bool toCreate;

    public string uniqueID = string.Empty;

    public bool[] npcFlags = new bool[_npcNames.Length];

    public bool[] eliteFlags = new bool[_eliteNames.Length];

    public int npcSum = 1;

    public int npcLevel = 1;
}
