using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The unique (story) enemies: which kind of NPC each unique id stands for. Init reads the table
/// from the unique NPC data file when the game starts; without the file the table stays empty
/// and every NPC is an ordinary one.
/// </summary>
[Serializable]
public class UniqueNPCData
{
    [NonSerialized]
    public static string DataPath = "Data/UniqueNPCData";

    private static Dictionary<int, int> _npcIdByUniqueId = new Dictionary<int, int>();

    public static void Init()
    {
        _npcIdByUniqueId.Clear();
        TextAsset asset = AssetBundleDataV2.LoadAsset(DataPath) as TextAsset;
        if (asset == null || string.IsNullOrEmpty(asset.text)) return;
        JSONNode root = JSON.Parse(asset.text);
        if (ReferenceEquals(root, null)) return;
        for (int i = 0; i < root.Count; i++)
            _npcIdByUniqueId[root[i]["uniqueId"].AsInt] = root[i]["npcId"].AsInt;
    }

    public static bool IsUnique(int uniqueId)
    {
        return _npcIdByUniqueId.ContainsKey(uniqueId);
    }

    public static int GetNpcId(int uniqueId)
    {
        int npcId;
        return _npcIdByUniqueId.TryGetValue(uniqueId, out npcId) ? npcId : NPCData.Npc01Id;
    }
}
