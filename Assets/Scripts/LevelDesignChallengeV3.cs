/*
 * Builds and runs one challenge level from a shared JSON file of level definitions, picking the
 * entry from a raw level number and filling in missing keys from a base entry. The constructor
 * sets up the level's bounds, spawn point, difficulty and drop settings, then loads the level
 * entry; InitializeLevel later hands the entry's scripts to the base class. The base class calls
 * back into SpawnNpcA and SpawnDropsAndEntities per wave. Each JSON spawn entry is routed by its
 * category to a spawner that rolls a position and creates NPCs, containers, gas or fire. Fire and
 * gas ids are kept in lists so a later wave or the "deleteFire" entry can remove them.
 */
using UnityScript.Lang;

[System.Serializable]
public class LevelDesignChallengeV3 : BaseLevelDesignExt
{
    /// <summary>
    /// Player spawn x, left of the playable area.
    /// </summary>
    private int _ldBornX = -200;

    /// <summary>
    /// Right edge used for both the level and the camera; the level's destination x is set one past
    /// it.
    /// </summary>
    private int _ldRightBoundX = 2350;

    /// <summary>
    /// Candidate end-point x values; GetNearestDestination picks whichever is closest to the
    /// player.
    /// </summary>
    private int[] _ldDestinationX = new int[] { 580, 880 };

    [System.NonSerialized]
    private const int PositionLeft = 1;

    [System.NonSerialized]
    private const int PositionRight = 2;

    [System.NonSerialized]
    private const int PositionMiddle = 3;

    [System.NonSerialized]
    private const int PositionAll = 4;

    [System.NonSerialized]
    private static int _reservedValue = 88888;

    /// <summary>
    /// Key of the level entry in the JSON group; values above 10000 inherit missing keys from the
    /// entry 10000 lower (see LoadLevelData).
    /// </summary>
    private int _levelRaw;

    private SimpleJSON.JSONNode _levelGroupJson;

    private SimpleJSON.JSONNode _level;

    private int _dropType;

    private int _dropID;

    /// <summary>
    /// Threshold for the LDRandom roll in SpawnDropsAndEntities: the configured drop is kept only
    /// when the roll is at or below this value.
    /// </summary>
    private float _dropPos;

    /// <summary>
    /// Ids of static and super fires, consumed by DeleteAllStaticFire.
    /// </summary>
    private System.Collections.Generic.List<int> _staticFireIDs;

    private System.Collections.Generic.List<int> _wideFireIDs;

    private System.Collections.Generic.List<int> _envGasIDs;

    private int _dynamicHardLevel;

    /// <summary>
    /// When nonzero, replaces the JSON hard level plus the dynamic offset in GetHardLevel.
    /// </summary>
    private int _staticHardLevel;

    private bool _testWeapon;

    private bool _initialized;

    public LevelDesignChallengeV3(int levelId, int sceneIndex, int level, int dynamicHardLevel, int levelRaw)
    {
        if (!_initialized)
        {
            _ldBornX = -200;
            _ldRightBoundX = 2350;
            _ldDestinationX = new int[] { 580, 880 };
            _initialized = true;
        }

        // Steps below run in a fixed order: _levelRaw, _staticHardLevel and _dynamicHardLevel must
        // be set before LoadLevelData, whose log calls GetHardLevel. _levelLowerZ must be set
        // before the born z is computed from it.
        SuperDebug.Log(10, (("LevelID:" + levelId) + "  level:") + level);
        int expLevel = PlayerGeneralLogicV2.GetExpLevel();
        // -1 is the marker the four-argument constructor passes, meaning "look the raw level up
        // from the map data".
        if (levelRaw != -1) this._levelRaw = levelRaw;
        else this._levelRaw = MapGeneralLogicDataV2.GetChallengeLevelRaw(levelId, level, expLevel);
        this._dropID = MapGeneralLogicDataV2.GetChallengeDropID(levelId, level, expLevel);
        this._dropPos = MapGeneralLogicDataV2.GetChallengeDropPos(levelId, level, expLevel);
        this._dynamicHardLevel = dynamicHardLevel;
        SuperDebug.Log(10, ((((((("dropID:" + this._dropID) + "  dropPos:") + this._dropPos) + " dynamicHardLevel:") + this._dynamicHardLevel) + " _levelRaw") + this._levelRaw));
        this._staticHardLevel = MapGeneralLogicDataV2.GetChallengeStaticHardLevel(levelId, level, expLevel);
        SuperDebug.Log(10, "GetChallengeStaticHardLevel:" + this._staticHardLevel);
        // Seeds LDRandom only; spawn positions use UnityEngine.Random, so this seed does not fix
        // them.
        int seed = LevelGeneralLogicV2.GetDifficulty();
        SuperDebug.Log(10, "LD_Challenge seed = " + seed);
        LDRandom.SetSeed(seed);
        this._staticFireIDs = new System.Collections.Generic.List<int>();
        this._wideFireIDs = new System.Collections.Generic.List<int>();
        this._envGasIDs = new System.Collections.Generic.List<int>();
        string path = "Data/Levels/Challenge/CLevelAll";
        SuperDebug.Log(10, "LevelDesignChallengeV3 Loading file :" + path);
        UnityEngine.TextAsset levelFile = AssetBundleData.LoadAsset(path) as UnityEngine.TextAsset;
        // The whole group file is parsed once here; GetLevelJson then indexes into it by raw
        // level.
        this._levelGroupJson = SimpleJSON.JSON.Parse(levelFile.text);
        SuperDebug.Log(10, (string.Empty + path) + " loaded. ");
        this._sceneSuiteID = MapGeneralLogicDataV2.GetSceneSuiteID(levelId, sceneIndex);
        // Narrow scene suites raise the lower z bound to 440, which shrinks the band spawns and
        // the born z are drawn from.
        if (this._sceneSuiteID == SceneData.NarrowSuite1 || this._sceneSuiteID == SceneData.NarrowSuite2 || this._sceneSuiteID == SceneData.NarrowSuite3 || this._sceneSuiteID == SceneData.NarrowSuite4) this._levelLowerZ = 440;
        this.LoadLevelData();
        if (this._testWeapon) this._sceneSuiteID = GetSceneId();
        this._levelRightX = this._cameraRightX = this._ldRightBoundX;
        this._destinationX = this._ldRightBoundX + 1;
        this._levelLeftLock = true;
        this._localPlayerBornX = this._ldBornX;
        // Player starts halfway between the lower and upper z bounds; e.g. 440 and 640 give 540.
        this._localPlayerBornZ = (this.GetLevelLowerZ() + this.GetLevelUpperZ()) / 2;
        if (this._testWeapon)
        {
            SetNpcHpScale(0.1f);
            SetNpcDamageScale(0.1f);
        }
    }

    public LevelDesignChallengeV3(int levelId, int sceneIndex, int level, int dynamicHardLevel) : this(levelId, sceneIndex, level, dynamicHardLevel, -1)
    {
        if (!_initialized)
        {
            _ldBornX = -200;
            _ldRightBoundX = 2350;
            _ldDestinationX = new int[] { 580, 880 };
            _initialized = true;
        }
    }

    protected virtual SimpleJSON.JSONNode GetLevelJson(int levelRaw)
    {
        // Keys in the group JSON are the raw level as a decimal string, e.g. 10005 becomes
        // "10005".
        return this._levelGroupJson[string.Empty + levelRaw];
    }

    public virtual int GetSceneId()
    {
        return this._level["sceneID"].AsInt;
    }

    public override int GetHardLevel()
    {
        // Example: with a JSON hardlevel of 3 and a dynamic level of 2 this returns 5, unless
        // _staticHardLevel is nonzero (say 7), in which case that value is used as is. The result
        // also indexes NPCData.HardLevelPowerScale, so it must stay inside that array's range.
        return this._staticHardLevel == 0 ? (this._level["hardlevel"].AsInt + this._dynamicHardLevel) : this._staticHardLevel;
    }

    protected override int GetCountdown(int index)
    {
        return this._level["countdown"][index].AsInt;
    }

    protected virtual Array GetMScripts()
    {
        // Copies the "mscript" array's string values in order into a UnityScript Array; Push's
        // returned length is not needed.
        int count = this._level["mscript"].Count;
        Array scripts = new Array();
        {
            for (int index = 0; index < count; index++)
            {
                int newLength = scripts.Push(this._level["mscript"][index].Value);
            }
        }

        return scripts;
    }

    protected override void SpawnNpcA(int wave)
    {
        SuperDebug.Log(10, "SpawnNpcA");
        // Wave entries are looked up by the wave number as a string key, e.g. wave 2 reads
        // spawnNpcA["2"].
        string key = string.Empty + wave;
        SimpleJSON.JSONNode entries = this._level["spawnNpcA"][key];
        for (int index = 0; index < entries.Count; index++) SpawnNpcFromJson(entries[index]);
    }

    protected virtual void SpawnNpcFromJson(SimpleJSON.JSONNode node)
    {
        SuperDebug.Log(10, "SpawnNpcByJsonNode");
        string category = node["category"].Value;
        int npcTypeId = LDUtils.ConvertNpcTypeID(node["npcTypeID"].AsInt);
        int uniqueId = node["uniqueID"].AsInt;
        string positionName = node["positionType"].Value;
        int count = node["count"].AsInt;
        // Starts at 4 (the "all" range) so an unrecognised positionType string still spawns across
        // the full width.
        int positionType = 4;
        int multiple = node["multiple"].AsInt;
        int attr1 = 0;
        int attr2 = 0;
        int attr3 = 0;
        int attr4 = 0;
        string attrName1 = node["eliteAttr1"].Value;
        string attrName2 = node["eliteAttr2"].Value;
        string attrName3 = node["eliteAttr3"].Value;
        string attrName4 = node["eliteAttr4"].Value;
        int medicCount = node["medic"].AsInt;
        int ammoCount = node["ammo"].AsInt;
        int emptyCount = node["empty"].AsInt;
        SimpleJSON.JSONNode hpDownDrop = node["hpDownDrop"];
        // Built from hpDownDrop.drops: "MEDIC" and "AMMO" become object types and any other name
        // is ignored. Only the boss and small boss categories use it.
        System.Collections.Generic.List<int> drops = new System.Collections.Generic.List<int>();
        float eachDropHp = hpDownDrop["eachDropHP"].AsFloat;
        SimpleJSON.JSONNode dropNames = hpDownDrop["drops"];
        {
            int index = 0;
            while (index < dropNames.Count)
            {
                string dropName = dropNames[index].Value;
                if (dropName == "MEDIC") drops.Add(StaticObjectData.Medic);
                else if (dropName == "AMMO") drops.Add(StaticObjectData.Ammo);
                index++;
            }
        }

        SuperDebug.Log(10, "SpawnEliteNpc" + attrName1);
        // An empty attribute name is skipped, leaving that slot at 0; the spawners treat 0 as "no
        // attribute".
        if (attrName1 != string.Empty) attr1 = LDUtils.ParseEliteAttr(attrName1);
        if (attrName2 != string.Empty) attr2 = LDUtils.ParseEliteAttr(attrName2);
        if (attrName3 != string.Empty) attr3 = LDUtils.ParseEliteAttr(attrName3);
        if (attrName4 != string.Empty) attr4 = LDUtils.ParseEliteAttr(attrName4);
        if (positionName == "left") positionType = 1;
        else if (positionName == "right") positionType = 2;
        else if (positionName == "middle") positionType = 3;
        else if (positionName == "all") positionType = 4;
        // Normal NPCs take only the first elite attribute, and only when it is nonzero. A category
        // that matches none of the branches spawns nothing.
        if (category == "normalNpc")
            if (attr1 != 0) SpawnNormalNpcWithAttr(npcTypeId, positionType, attr1, count);
            else SpawnNormalNpc(npcTypeId, positionType, count);
        else if (category == "eliteNpc") SpawnEliteNpcs(npcTypeId, positionType, attr1, attr2, attr3, attr4, count);
        else if (category == "bossNpc") SpawnBossNpc(npcTypeId, positionType, eachDropHp, drops);
        else if (category == "smallBossNpc") SpawnSmallBossNpc(npcTypeId, uniqueId, positionType, eachDropHp, drops, attr1, attr2, attr3, attr4);
        else if (category == "container") SpawnContainers(positionType, medicCount, ammoCount, emptyCount);
        else if (category == "thief") SpawnThief(positionType, count);
        else if (category == "gas") SpawnEnvGas(positionType, count);
        else if (category == "fire") SpawnStaticFire(positionType, count);
        else if (category == "superFire") SpawnSuperFire(positionType, count, multiple);
        else if (category == "wideFire")
            if (multiple != 0) SpawnWideFire(positionType, multiple);
            else SpawnWideFire(positionType);
        else if (category == "deleteFire") DeleteAllStaticFire();
    }

    /// <summary>
    /// Returns an x spawn coordinate for a position type. The int overload of Random.Range excludes
    /// its max, so left gives 200-299, right 1300-1399, middle 400-1199 and all 200-1399. Any other
    /// value gives 750.
    /// </summary>
    protected virtual int RollSpawnDistance(int positionType)
    {
        int distance = default(int);
        int type = positionType;
        if (type == 1) distance = UnityEngine.Random.Range(200, 300);
        else if (type == 2) distance = UnityEngine.Random.Range(1300, 1400);
        else if (type == 3) distance = UnityEngine.Random.Range(400, 1200);
        else if (type == 4) distance = UnityEngine.Random.Range(200, 1400);
        else distance = 750;
        return distance;
    }

    /// <summary>
    /// Spawns one medic container per medicCount and one ammo container per ammoCount, then one
    /// more container with an empty drop list.
    /// </summary>
    protected override void SpawnContainers(int positionType, int medicCount, int ammoCount, int emptyCount)
    {
        int index = 0;
        index = 0;
        for (; index < medicCount; index++) SpawnMedicDrop(true, positionType);
        index = 0;
        for (; index < ammoCount; index++) SpawnAmmoDrop(true, positionType);
        SpawnAmmoDrop(false, positionType);
    }

    protected virtual void SpawnAmmoDrop(bool withAmmo, int positionType)
    {
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        // Every spawner draws z uniformly between the level's lower and upper z (float Range, both
        // ends included) and x from RollSpawnDistance, then truncates both to int.
        float z = UnityEngine.Random.Range(lowerZ, upperZ);
        float x = RollSpawnDistance(positionType);
        System.Collections.Generic.List<int> drops = new System.Collections.Generic.List<int>();
        if (withAmmo) drops.Add(StaticObjectData.Ammo);
        this.SpawnContainer((int)x, (int)z, drops, true);
    }

    protected virtual void SpawnMedicDrop(bool withMedic, int positionType)
    {
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        float z = UnityEngine.Random.Range(lowerZ, upperZ);
        float x = RollSpawnDistance(positionType);
        System.Collections.Generic.List<int> drops = new System.Collections.Generic.List<int>();
        if (withMedic) drops.Add(StaticObjectData.Medic);
        int containerId = this.SpawnContainer((int)x, (int)z, drops, true);
    }

    /// <summary>
    /// A thief carries a fixed drop list: three coins, two ammo and one medic.
    /// </summary>
    protected virtual void SpawnThief(int positionType)
    {
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        float z = UnityEngine.Random.Range(lowerZ, upperZ);
        float x = RollSpawnDistance(positionType);
        System.Collections.Generic.List<int> drops = new System.Collections.Generic.List<int>();
        drops.Add(StaticObjectData.Coin);
        drops.Add(StaticObjectData.Coin);
        drops.Add(StaticObjectData.Ammo);
        drops.Add(StaticObjectData.Coin);
        drops.Add(StaticObjectData.Ammo);
        drops.Add(StaticObjectData.Medic);
        int thiefId = this.SpawnThiefNpc((int)x, (int)z, drops);
    }

    protected virtual void SpawnThief(int positionType, int count)
    {
        for (int index = 0; index < count; index++) SpawnThief(positionType);
    }

    protected virtual void SpawnBossNpc(int npcTypeId, int positionType, float eachDropHp, System.Collections.Generic.List<int> drops)
    {
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        float z = UnityEngine.Random.Range(lowerZ, upperZ);
        float x = RollSpawnDistance(positionType);
        // After spawning, the boss is registered with SpawnHpDownDrops as the callback, along with
        // the HP step and drop list from the JSON entry.
        int npcId = this.SpawnNpc(npcTypeId, (int)x, (int)z, (System.Collections.Generic.List<int>)null, (System.Collections.Generic.List<int>)null);
        this.RegisterHpDownDrop(npcId, eachDropHp, drops, new CompilerGenerated.NpcSpawnCallback(this.SpawnHpDownDrops));
    }

    protected virtual void SpawnSmallBossNpc(int npcTypeId, int uniqueId, int positionType, float eachDropHp, System.Collections.Generic.List<int> drops, int attr1, int attr2, int attr3, int attr4)
    {
        SuperDebug.Log(10, "SpawnSmallBossNpc");
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        float z = UnityEngine.Random.Range(lowerZ, upperZ);
        float x = RollSpawnDistance(positionType);
        System.Collections.Generic.List<int> attrs = new System.Collections.Generic.List<int>();
        // NPCData.KindIndex15 always leads the attribute list, followed by whichever of the four
        // elite attributes are nonzero.
        attrs.Add(NPCData.KindIndex15);
        if (attr1 != 0) attrs.Add(attr1);
        if (attr2 != 0) attrs.Add(attr2);
        if (attr3 != 0) attrs.Add(attr3);
        if (attr4 != 0) attrs.Add(attr4);
        int npcId = this.SpawnUniqueNpc(npcTypeId, uniqueId, (int)x, (int)z, false, attrs, (System.Collections.Generic.List<int>)null, (System.Collections.Generic.List<int>)null, (System.Collections.Generic.List<int>)null, (System.Collections.Generic.List<int>)null);
        this.RegisterHpDownDrop(npcId, eachDropHp, drops, new CompilerGenerated.NpcSpawnCallback(this.SpawnHpDownDrops));
    }

    /// <summary>
    /// Callback for HP-down drops: creates each listed drop near the NPC's current position. Both x
    /// and z are offset by 0-100. E.g. an NPC at x 1000 with a roll of 0.37 gives x 1037 after the
    /// int cast.
    /// </summary>
    public virtual void SpawnHpDownDrops(int npcId, System.Collections.Generic.List<int> drops)
    {
        BaseNPC npc = ((BaseLevelDesign)this).GetNpc(npcId);
        for (int index = 0; index < drops.Count; index++) CreateStaticObject(drops[index], (int)(npc.GetPosition().x + (100 * UnityEngine.Random.value)), (int)(npc.GetPosition().z + (100 * UnityEngine.Random.value)));
    }

    protected virtual void SpawnNormalNpc(int npcTypeId, int positionType)
    {
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        float z = UnityEngine.Random.Range(lowerZ, upperZ);
        float x = RollSpawnDistance(positionType);
        int npcId = this.SpawnNpc(npcTypeId, (int)x, (int)z, (System.Collections.Generic.List<int>)null, (System.Collections.Generic.List<int>)null);
    }

    protected virtual void SpawnNormalNpc(int npcTypeId, int positionType, int count)
    {
        for (int index = 0; index < count; index++) SpawnNormalNpc(npcTypeId, positionType);
    }

    protected virtual void SpawnNormalNpcWithAttr(int npcTypeId, int positionType, int attr)
    {
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        float z = UnityEngine.Random.Range(lowerZ, upperZ);
        float x = RollSpawnDistance(positionType);
        System.Collections.Generic.List<int> attrs = new System.Collections.Generic.List<int>();
        attrs.Add(attr);
        this.SpawnNpc(npcTypeId, (int)x, (int)z, attrs, (System.Collections.Generic.List<int>)null);
    }

    protected virtual void SpawnNormalNpcWithAttr(int npcTypeId, int positionType, int attr, int count)
    {
        for (int index = 0; index < count; index++) SpawnNormalNpcWithAttr(npcTypeId, positionType, attr);
    }

    /// <summary>
    /// The SpawnEliteNpc overloads all append NPCData.EliteMark after any given attributes. Only
    /// the four-attribute overload, which SpawnNpcFromJson uses, drops zero attributes.
    /// </summary>
    protected virtual void SpawnEliteNpc(int npcTypeId, int positionType)
    {
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        float z = UnityEngine.Random.Range(lowerZ, upperZ);
        float x = RollSpawnDistance(positionType);
        System.Collections.Generic.List<int> attrs = new System.Collections.Generic.List<int>();
        attrs.Add(NPCData.EliteMark);
        int npcId = this.SpawnNpc(npcTypeId, (int)x, (int)z, attrs, (System.Collections.Generic.List<int>)null);
    }

    protected virtual void SpawnEliteNpc(int npcTypeId, int positionType, int attr1)
    {
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        float z = UnityEngine.Random.Range(lowerZ, upperZ);
        float x = RollSpawnDistance(positionType);
        System.Collections.Generic.List<int> attrs = new System.Collections.Generic.List<int>();
        attrs.Add(attr1);
        attrs.Add(NPCData.EliteMark);
        this.SpawnNpc(npcTypeId, (int)x, (int)z, attrs, (System.Collections.Generic.List<int>)null);
    }

    protected virtual void SpawnEliteNpc(int npcTypeId, int positionType, int attr1, int attr2)
    {
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        float z = UnityEngine.Random.Range(lowerZ, upperZ);
        float x = RollSpawnDistance(positionType);
        System.Collections.Generic.List<int> attrs = new System.Collections.Generic.List<int>();
        attrs.Add(attr1);
        attrs.Add(attr2);
        attrs.Add(NPCData.EliteMark);
        int npcId = this.SpawnNpc(npcTypeId, (int)x, (int)z, attrs, (System.Collections.Generic.List<int>)null);
    }

    protected virtual void SpawnEliteNpc(int npcTypeId, int positionType, int attr1, int attr2, int attr3)
    {
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        float z = UnityEngine.Random.Range(lowerZ, upperZ);
        float x = RollSpawnDistance(positionType);
        System.Collections.Generic.List<int> attrs = new System.Collections.Generic.List<int>();
        attrs.Add(attr1);
        attrs.Add(attr2);
        attrs.Add(attr3);
        attrs.Add(NPCData.EliteMark);
        int npcId = this.SpawnNpc(npcTypeId, (int)x, (int)z, attrs, (System.Collections.Generic.List<int>)null);
    }

    protected virtual void SpawnEliteNpc(int npcTypeId, int positionType, int attr1, int attr2, int attr3, int attr4)
    {
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        float z = UnityEngine.Random.Range(lowerZ, upperZ);
        float x = RollSpawnDistance(positionType);
        System.Collections.Generic.List<int> attrs = new System.Collections.Generic.List<int>();
        if (attr1 != 0) attrs.Add(attr1);
        if (attr2 != 0) attrs.Add(attr2);
        if (attr3 != 0) attrs.Add(attr3);
        if (attr4 != 0) attrs.Add(attr4);
        attrs.Add(NPCData.EliteMark);
        this.SpawnNpc(npcTypeId, (int)x, (int)z, attrs, (System.Collections.Generic.List<int>)null);
    }

    protected virtual void SpawnEliteNpcs(int npcTypeId, int positionType, int attr1, int attr2, int attr3, int attr4, int count)
    {
        for (int index = 0; index < count; index++) SpawnEliteNpc(npcTypeId, positionType, attr1, attr2, attr3, attr4);
    }

    /// <summary>
    /// Despite the name, this creates a container with a null drop list at a rolled position.
    /// </summary>
    protected virtual void SpawnWaveNpc(int positionType)
    {
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        float z = UnityEngine.Random.Range(lowerZ, upperZ);
        float x = RollSpawnDistance(positionType);
        this.SpawnContainer((int)x, (int)z, (System.Collections.Generic.List<int>)null, true);
    }

    protected virtual void SpawnWaveNpc(int positionType, int count)
    {
        for (int index = 0; index < count; index++) SpawnWaveNpc(positionType);
    }

    protected virtual void SpawnEnvGas(int positionType)
    {
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        float z = UnityEngine.Random.Range(lowerZ, upperZ);
        float x = RollSpawnDistance(positionType);
        // Gas duration scales with the hard level through HardLevelPowerScale. The id stored for
        // later removal is what GetHitForce returns on the created object.
        int gasId = ((BaseDynamicObject)this.CreateEnvGas((int)x, (int)z, DynamicObjectData.DefaultDuration * NPCData.HardLevelPowerScale[this.GetHardLevel()])).GetHitForce();
        this._envGasIDs.Add(gasId);
    }

    protected virtual void SpawnEnvGas(int positionType, int count)
    {
        for (int index = 0; index < count; index++) SpawnEnvGas(positionType);
    }

    protected virtual void SpawnStaticFire(int positionType)
    {
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        float z = UnityEngine.Random.Range(lowerZ, upperZ);
        float x = RollSpawnDistance(positionType);
        // Fire power is DefaultHeight times the hard-level scale; super fire multiplies this
        // further by its multiple.
        float power = DynamicObjectData.DefaultHeight * NPCData.HardLevelPowerScale[this.GetHardLevel()];
        int fireId = ((BaseDynamicObject)this.CreateStaticFire((int)x, (int)z, power)).GetHitForce();
        this._staticFireIDs.Add(fireId);
    }

    protected virtual void SpawnStaticFire(int positionType, int count)
    {
        for (int index = 0; index < count; index++) SpawnStaticFire(positionType);
    }

    protected virtual void SpawnWideFire(int positionType)
    {
        this.SpawnWideFire(positionType, 1);
    }

    /// <summary>
    /// Wide fire takes only an x position, with a fixed speed of 5 and no delay. Power is multiple
    /// × DefaultHeight × the hard-level scale.
    /// </summary>
    protected virtual void SpawnWideFire(int positionType, int multiple)
    {
        float x = RollSpawnDistance(positionType);
        float speed = 5;
        float delay = 0;
        float power = multiple * DynamicObjectData.DefaultHeight * NPCData.HardLevelPowerScale[this.GetHardLevel()];
        int fireId = ((BaseDynamicObject)this.CreateWideFire((int)x, power, speed, delay)).GetHitForce();
        this._wideFireIDs.Add(fireId);
    }

    protected virtual void DeleteAllStaticFire()
    {
        SuperDebug.Log(10, "DeleteAllStaticFire");
        int index;
        index = 0;
        for (; index < this._staticFireIDs.Count; index++) this.RemoveStaticFire(this._staticFireIDs[index]);
    }

    protected virtual void DeleteAllEnvGas()
    {
        SuperDebug.Log(10, "DeleteAllEnvGas");
        int index;
        index = 0;
        for (; index < this._envGasIDs.Count; index++) this.RemoveEnvGas(this._envGasIDs[index]);
    }

    protected virtual void DeleteAllWideFire()
    {
        SuperDebug.Log(10, "DeleteAllWideFire");
        int index;
        index = 0;
        for (; index < this._wideFireIDs.Count; index++) this.RemoveWideFire(this._wideFireIDs[index]);
        // Emptied after removal so a later call does not try to remove the same wide fires again.
        this._wideFireIDs.Clear();
    }

    protected virtual void SpawnSuperFire(int positionType, int multiple)
    {
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        float z = UnityEngine.Random.Range(lowerZ, upperZ);
        float x = RollSpawnDistance(positionType);
        // Same as a static fire but with power multiplied. It goes into _staticFireIDs, so
        // DeleteAllStaticFire and the "deleteFire" entry remove super fires too.
        float power = multiple * DynamicObjectData.DefaultHeight * NPCData.HardLevelPowerScale[this.GetHardLevel()];
        int fireId = ((BaseDynamicObject)this.CreateStaticFire((int)x, (int)z, power)).GetHitForce();
        this._staticFireIDs.Add(fireId);
    }

    protected virtual void SpawnSuperFire(int positionType, int count, int multiple)
    {
        for (int index = 0; index < count; index++) SpawnSuperFire(positionType, multiple);
    }

    void ApplyDefaultSetting()
    {
        ((BaseLevelDesign)this).ApplyLevelSetting(1500);
    }

    public virtual void RefreshSpawns()
    {
        this.ResetSpawnPoints();
        this.ResetSpawnTimers();
    }

    /// <summary>
    /// Fixed drop spot at x 1700, z midway between the level's z bounds.
    /// </summary>
    public virtual UnityEngine.Vector3 GetDropPosition()
    {
        UnityEngine.Vector3 position;
        position = default(UnityEngine.Vector3);
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        position.z = (lowerZ * 0.5f) + (upperZ * 0.5f);
        position.x = 1700;
        return position;
    }

    protected override void SpawnDropsAndEntities(int wave)
    {
        // Clears fire and gas hazards before placing end-of-wave drops and the exit.
        DeleteAllStaticFire();
        DeleteAllWideFire();
        DeleteAllEnvGas();
        // With no drops, the exit is placed relative to whichever end point is nearest the player.
        UnityEngine.Vector3 dropPosition = GetNearestDestination();
        int index;
        index = default(int);
        bool hasDrop = false;
        int serverDropCount = LevelGeneralLogicV2.GetEnemyLevels().Length;
        UnityEngine.Vector3 slotPosition;
        float centerZ;
        float topZ;
        if (serverDropCount > 0)
        {
            dropPosition = GetDropPosition();
            slotPosition = dropPosition;
            centerZ = dropPosition.z;
            // Server-provided equipment is stacked along z 80 apart, starting at z + count × 40.
            // E.g. 3 items at z 500 start at 620 and land at 620, 540 and 460.
            topZ = dropPosition.z + (((serverDropCount / 2f) * 80));
            index = 0;
            for (; index < serverDropCount; index++)
            {
                slotPosition.z = topZ - (80 * index);
                SuperDebug.Log(10, "GetDropIDFromServer" + slotPosition.z);
                int serverDropId = MonoBasicLevel.levelManager.GetStaticObjectManager().AddEquipmentAt(slotPosition, LevelGeneralLogicV2.GetEnemyTypes()[index], LevelGeneralLogicV2.GetEnemyLevels()[index], LevelGeneralLogicV2.GetEnemyCounts()[index]);
            }

            hasDrop = true;
        }
        else
        {
            // The configured drop is replaced when an LDRandom roll exceeds _dropPos. A second
            // roll below 0.2 picks 3042, otherwise 3041. A _dropID of 0 is left alone, so no drop
            // is made.
            if (_dropID != 0 && !(LDRandom.Value() <= this._dropPos))
                if (!(LDRandom.Value() >= 0.2f)) _dropID = 3042;
                else _dropID = 3041;
            _dropType = StaticObjectData.Drop;
        }

        if (_dropID != 0)
        {
            dropPosition = GetDropPosition();
            int dropId = MonoBasicLevel.levelManager.GetStaticObjectManager().AddEquipmentAt(dropPosition, _dropType, _dropID, 1);
            hasDrop = true;
        }

        // Any drop resets the base class's spawn points and timers.
        if (hasDrop) RefreshSpawns();
        // Exit goes 300 to the right of the drop position; with a drop at x 1700 that is x 2000.
        int exitId = this.CreateStaticObject(StaticObjectData.Exit, (int)(dropPosition.x + 300), (int)dropPosition.z);
    }

    protected virtual UnityEngine.Vector3 GetNearestDestination()
    {
        float lowerZ = this.GetLevelLowerZ();
        float upperZ = this.GetLevelUpperZ();
        UnityEngine.Vector3 playerPosition = this.GetLocalPlayerPosition();
        UnityEngine.Vector3 destination = (default(UnityEngine.Vector3));
        float nearestDistance = 9999999;
        int nearestIndex = 0;
        // Candidate end points share one z, 70% of the way from the lower to the upper bound. E.g.
        // lower 440 and upper 640 give 580.
        destination.z = (upperZ * 0.7f) + (lowerZ * 0.3f);
        int index = 0;
        while (index < this._ldDestinationX.Length)
        {
            destination.x = this._ldDestinationX[index];
            float distance = UnityEngine.Mathf.Sqrt(((destination.x - playerPosition.x) * (destination.x - playerPosition.x)) + ((destination.z - playerPosition.z) * (destination.z - playerPosition.z)));
            // Strict comparison keeps the earlier index on a tie. E.g. a player at x 700 on the
            // same z is 120 from 580 and 180 from 880, so 580 wins.
            if (!(distance >= nearestDistance))
            {
                nearestDistance = distance;
                nearestIndex = index;
            }

            index++;
        }

        destination.x = this._ldDestinationX[nearestIndex];
        return destination;
    }

    public override void InitializeLevel()
    {
        // Order matters: base setup first, then the gathered-data record, level state and default
        // setting, and finally the level entry's scripts.
        base.InitializeLevel();
        InitGatheredData();
        ((BaseLevelDesign)this).InitLevelState();
        ApplyDefaultSetting();
        this.SetMScripts(GetMScripts());
    }

    public override void UpdateLevel()
    {
        base.UpdateLevel();
    }

    void InitGatheredData()
    {
        gatheredData = new LevelDesignGatheredData();
        gatheredData.levelTime = 0;
        // Records the raw level number, not the computed hard level, as the gathered hard level.
        gatheredData.hardLevel = this._levelRaw;
        gatheredData.levelType = (MapGeneralLogicDataV2.LevelTypeChallenge);
    }

    void LoadLevelData()
    {
        int index;
        index = default(int);
        this._level = GetLevelJson(this._levelRaw);
        // Overlay entries: e.g. raw 10005 keeps its own keys and copies any of the five listed
        // keys it lacks from entry 5.
        if (this._levelRaw > 10000)
        {
            SimpleJSON.JSONNode baseLevel = GetLevelJson(this._levelRaw - 10000);
            string[] keys = new string[] { "hardlevel", "mscript", "countdown", "spawnNpcA", "sceneID" };
            index = 0;
            for (; index < keys.Length; index++) if (!this._level.ContainsKey(keys[index])) this._level[keys[index]] = baseLevel[keys[index]];
        }

        SuperDebug.Log(10, (("v3 clvl, init;  _levelRaw=" + this._levelRaw) + ", _hardLvl = ") + GetHardLevel());
    }

    public override int GetNextLevelId()
    {
        // Looks up the level after the current progress step, using the same level id and
        // experience level as the constructor's lookups.
        return MapGeneralLogicDataV2.GetChallengeNextLevelId(LevelGeneralLogicV2.GetLevelId(), LevelGeneralLogicV2.GetProgress() + 1, PlayerGeneralLogicV2.GetExpLevel());
    }

    public override int GetNextLevelType()
    {
        return MapGeneralLogicDataV2.GetChallengeNextLevelType(LevelGeneralLogicV2.GetLevelId(), LevelGeneralLogicV2.GetProgress() + 1, PlayerGeneralLogicV2.GetExpLevel());
    }

    public override float GetDefaultMultiplier()
    {
        return 0;
    }

    public override int GetDefaultCount()
    {
        return 0;
    }

    public override int GetLevelTypeId()
    {
        return 48;
    }
}
