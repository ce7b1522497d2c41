/*
 * Turns one level JSON file into a level design: LoadLevelFile parses the file into _level, and
 * every later member reads from that tree. Subclasses that find their own file use the protected
 * constructor and must call LoadLevelFile before anything else runs. The hard level is the file's
 * value plus the dynamic part passed in.
 */
using System;
using System.Collections.Generic;
using UnityScript.Lang;

/// <summary>
/// A level read from a level JSON file: "sceneID", "hardlevel", the "countdown" seconds, the
/// "mscript" commands and the NPC groups of each wave under "spawnNpcA" (npcTypeID, positionType,
/// count, eliteAttr1).
/// </summary>
[Serializable]
public class LevelDesignV3A : BaseLevelDesignExt
{
    protected SimpleJSON.JSONNode _level;

    protected int _dynamicHardLevel;

    public LevelDesignV3A(string path, int dynamicHardLevel)
    {
        _dynamicHardLevel = dynamicHardLevel;
        LoadLevelFile(path);
    }

    // For designs that find their file themselves and load it with LoadLevelFile.
    protected LevelDesignV3A(int dynamicHardLevel)
    {
        _dynamicHardLevel = dynamicHardLevel;
    }

    protected virtual void LoadLevelFile(string path)
    {
        SuperDebug.Log(10, "LevelDesignV3A Loading file :" + path);
        UnityEngine.TextAsset levelFile = AssetBundleData.LoadAsset(path) as UnityEngine.TextAsset;
        _level = SimpleJSON.JSON.Parse(levelFile.text);
        _sceneSuiteID = _level["sceneID"].AsInt;
        // A rightX of 0 or less keeps the inherited right edge; _destinationX is set after it so
        // the goal lies one unit past the final edge.
        if (_level["rightX"].AsInt > 0)
        {
            _levelRightX = _cameraRightX = _level["rightX"].AsInt;
        }
        _interactive = _level["interactive"].AsBool;
        _destinationX = _levelRightX + 1;
        _localPlayerBornZ = (GetLevelLowerZ() + GetLevelUpperZ()) / 2;
    }

    public override int GetHardLevel()
    {
        return _level["hardlevel"].AsInt + _dynamicHardLevel;
    }

    protected override int GetCountdown(int index)
    {
        return _level["countdown"][index].AsInt;
    }

    public override void InitializeLevel()
    {
        // Base setup runs first, then the "mscript" strings are handed over in file order.
        base.InitializeLevel();
        UnityScript.Lang.Array scripts = new UnityScript.Lang.Array();
        SimpleJSON.JSONNode commands = _level["mscript"];
        for (int index = 0; index < commands.Count; index++)
        {
            scripts.Push(commands[index].Value);
        }
        SetMScripts(scripts);
    }

    protected override void SpawnNpcA(int wave)
    {
        // Waves are keyed by their number as text, so wave 2 reads the "2" entry.
        SimpleJSON.JSONNode entries = _level["spawnNpcA"][string.Empty + wave];
        for (int index = 0; index < entries.Count; index++)
        {
            SimpleJSON.JSONNode entry = entries[index];
            // One list is shared by every NPC of the group; it stays null when eliteAttr1 is
            // empty.
            List<int> eliteTypes = null;
            if (entry["eliteAttr1"].Value != string.Empty)
            {
                eliteTypes = new List<int>();
                eliteTypes.Add(LDUtils.ParseEliteAttr(entry["eliteAttr1"].Value));
            }
            string positionName = entry["positionType"].Value;
            // "left" gives 1, "right" 2, "middle" 3, and any other text 4.
            int positionType = positionName == "left" ? 1 : positionName == "right" ? 2 : positionName == "middle" ? 3 : 4;
            for (int count = 0; count < entry["count"].AsInt; count++)
            {
                // Unity's integer Random.Range leaves out its upper bound, so z runs from the
                // lower Z to one below the upper Z.
                int z = UnityEngine.Random.Range(GetLevelLowerZ(), GetLevelUpperZ());
                SpawnNpc(LDUtils.ConvertNpcTypeID(entry["npcTypeID"].AsInt), RollBandX(positionType), z, eliteTypes, null);
            }
        }
    }

    // The number of NPCs of all waves of this level.
    public virtual int __n6052ee2645f7d2efbb0229b5()
    {
        // Sums "count" over every group of every wave: groups of 3 and 2 in one wave and 4 in the
        // next give 9.
        int total = 0;
        SimpleJSON.JSONNode waves = _level["spawnNpcA"];
        for (int wave = 0; wave < waves.Count; wave++)
        {
            for (int index = 0; index < waves[wave].Count; index++)
            {
                total = total + waves[wave][index]["count"].AsInt;
            }
        }
        return total;
    }
}
