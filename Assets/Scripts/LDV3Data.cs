using System;
using System.Collections.Generic;

/// <summary>
/// The NPCs a level file puts in play, counted by kind (normal, elite, small boss, thief), with
/// the drops each would carry rolled the way the level rolls them; the level design analyses
/// read it to total HP, EXP and drops per level.
/// </summary>
[Serializable]
public class LDV3Data
{
    // Text ids of the wave modes of the inside world, by mode.
    [NonSerialized]
    public static int[] lpb = new int[] { 0, 10731, 10732, 10733, 10734 };

    // Chance of an equipment drop (types 1 to 3) and of a material drop (type 4) per NPC.
    [NonSerialized]
    private static float EquipDropRate = 0.3f;

    [NonSerialized]
    private static float MaterialDropRate = 0.1f;

    [NonSerialized]
    private static Dictionary<string, SimpleJSON.JSONNode> _files = new Dictionary<string, SimpleJSON.JSONNode>();

    private int _hardLevel;

    private int _waveCount;

    private int _normalCount;

    private int _eliteCount;

    private int _smallBossCount;

    private int _thiefCount;

    public static void Init()
    {
        _files.Clear();
    }

    public LDV3Data(string path) : this(path, false, 0, 0, 0, MapGeneralLogicDataV2.izh)
    {
    }

    public LDV3Data(string path, bool styleFormat) : this(path, styleFormat, 0, 0, 0, MapGeneralLogicDataV2.izh)
    {
    }

    // A wave mode above 0 keeps only that many waves of the file.
    public LDV3Data(string path, bool styleFormat, int waveMode, int reserved, int hardLevel, int treasureType)
    {
        SimpleJSON.JSONNode level;
        if (!_files.TryGetValue(path, out level))
        {
            level = SimpleJSON.JSON.Parse((AssetBundleData.LoadAsset(path) as UnityEngine.TextAsset).text);
            _files[path] = level;
        }
        _hardLevel = hardLevel + level["hardlevel"].AsInt;
        SimpleJSON.JSONNode waves = level["spawnNpcA"];
        _waveCount = waveMode > 0 ? Math.Min(waveMode, waves.Count) : waves.Count;
        for (int wave = 0; wave < _waveCount; wave++)
        {
            for (int index = 0; index < waves[wave].Count; index++)
            {
                SimpleJSON.JSONNode entry = waves[wave][index];
                string category = entry["category"].Value;
                int count = Math.Max(1, entry["count"].AsInt);
                if (category == "eliteNpc") _eliteCount += count;
                else if (category == "smallBossNpc" || category == "bossNpc") _smallBossCount += count;
                else if (category == "thief") _thiefCount += count;
                else if (category == "normalNpc") _normalCount += count;
            }
        }
    }

    // Each NPC info carries the drops rolled for it; asking again rolls again.
    private NpcCreateInfoV3 RollNpcInfo(int dropRolls)
    {
        NpcCreateInfoV3 info = new NpcCreateInfoV3();
        info.equipTypeList = new List<int>();
        for (int roll = 0; roll < dropRolls; roll++)
        {
            float value = LDRandom.Value();
            if (value < EquipDropRate) info.equipTypeList.Add(1 + (int)(value / EquipDropRate * 3));
            else if (value < EquipDropRate + MaterialDropRate) info.equipTypeList.Add(4);
        }
        return info;
    }

    public virtual int __n084fed08b978af4d7d196a74()
    {
        return _waveCount;
    }

    public virtual int __ne8546cc76760ca144478fd5a()
    {
        return _normalCount;
    }

    public virtual NpcCreateInfoV3 __nf9535535516e208e35e9c0e7()
    {
        return RollNpcInfo(1);
    }

    public virtual int __nae592fea7a46588094901044()
    {
        return _eliteCount;
    }

    public virtual NpcCreateInfoV3 __n4e354948009000152409650b(int index)
    {
        return RollNpcInfo(2);
    }

    public virtual int __nee9040f65c341855e070ff43()
    {
        return _smallBossCount;
    }

    public virtual NpcCreateInfoV3 __nd26b715881de3752c4e857a1(int index)
    {
        return RollNpcInfo(4);
    }

    public virtual int __n70e34c863b2cd26829ca7eaf()
    {
        return _thiefCount;
    }

    public virtual NpcCreateInfoV3 __n4a095b18e3bbcbddb68389e0()
    {
        return RollNpcInfo(3);
    }

    public virtual int __n951a5261ad98036aba4de65a()
    {
        return _normalCount + _eliteCount + _smallBossCount + _thiefCount;
    }

    // HP of one normal NPC at this level's hard level.
    public virtual float __nddc33e37775dda87f02e504e()
    {
        return NPCData.GetHpOffsetValue(_hardLevel);
    }

    public virtual float __n8d7f7d4d96368539325e532f()
    {
        return NPCData.GetExpValue(_hardLevel) * __n951a5261ad98036aba4de65a();
    }
}
