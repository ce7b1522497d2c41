/*
 * Runs a level from a list of text commands and wraps the level manager's spawn calls for the
 * designs built on it. Each frame UpdateLevel runs the base update, then fires any pending
 * HP-threshold drops, then RunScripts. RunScripts executes commands back to back until a wait that
 * one of them set is not yet over. Every NPC made through SpawnNpc, SpawnUniqueNpc or
 * SpawnThiefNpc gets the current HP and damage factors and joins a tracked list, which the
 * NPC-count wait reads. The other methods place containers, static objects, fires, gas and thunder
 * through the level manager's object managers.
 */
using System;
using System.Collections.Generic;
using UnityScript.Lang;

/// <summary>
/// A level design driven by a script of short commands (from the level JSON "mscript" or a
/// fixed list), run one after another from UpdateLevel:
/// "wt<i>" waits countdown i, "sna<i>" and "snb<i>" spawn wave i, "wnl<n>" waits until at most n
/// NPCs are left, "wx<x>" waits until the player reaches x, "sd" places the drops and the exit.
/// When the script ends, AdvanceDifficulty runs.
/// </summary>
[Serializable]
public class BaseLevelDesignExt : BaseLevelDesign
{
    /// <summary>
    /// Seconds that wt&lt;i&gt; waits, indexed by i; any index past the end uses the last entry, so
    /// wt9 waits 20.
    /// </summary>
    [NonSerialized]
    private static int[] DefaultCountdowns = new int[] { 0, 3, 5, 8, 12, 15, 20 };

    /// <summary>
    /// Spacing in world units between the cells of insertStaticObjectsInAGrid.
    /// </summary>
    [NonSerialized]
    private const int GridStep = 60;

    /// <summary>
    /// A null script means RunScripts does nothing, and AdvanceDifficulty sets it back to null when
    /// the script ends.
    /// </summary>
    private UnityScript.Lang.Array _mScripts;

    /// <summary>
    /// Moves past a command before the command runs, so a command that sets a wait is not run again
    /// when the wait ends.
    /// </summary>
    private int _scriptIndex;

    private float _waitTimeLeft;

    /// <summary>
    /// -1 means no wnl wait is pending.
    /// </summary>
    private int _waitNpcLeft = -1;

    /// <summary>
    /// int.MinValue means no wx wait is pending.
    /// </summary>
    private int _waitX = int.MinValue;

    /// <summary>
    /// Counts the sna and snb commands run so far, not the numbers they carry; ResetSpawnPoints
    /// sets it back to 0.
    /// </summary>
    protected int _wave;

    /// <summary>
    /// These factors are applied once, when an NPC spawns, so changing them later leaves NPCs
    /// already in play as they are.
    /// </summary>
    private float _npcHpScale = 1f;

    private float _npcDamageScale = 1f;

    private List<HpDownDrop> _hpDownDrops = new List<HpDownDrop>();

    // NPCs the script spawned that are not dead yet; one not seen in play yet is still coming.
    private List<int> _scriptNpcIds = new List<int>();

    /// <summary>
    /// Runs parallel to _scriptNpcIds: the same index is the same NPC, and entries are always added
    /// and removed in pairs.
    /// </summary>
    private List<bool> _scriptNpcSeen = new List<bool>();

    private class HpDownDrop
    {
        public int npcId;
        public float eachDropHp;
        /// <summary>
        /// The HP ratio at or below which the callback fires next; it falls by eachDropHp after
        /// each firing.
        /// </summary>
        public float nextDropAt;
        public List<int> drops;
        public CompilerGenerated.NpcSpawnCallback callback;
    }

    public override void UpdateLevel()
    {
        base.UpdateLevel();
        UpdateHpDownDrops();
        RunScripts();
    }

    /// <summary>
    /// Restarts at the first command and clears all waits; the tracked NPCs and _wave are kept.
    /// </summary>
    public virtual void SetMScripts(UnityScript.Lang.Array scripts)
    {
        _mScripts = scripts;
        _scriptIndex = 0;
        ResetSpawnTimers();
    }

    protected virtual void RunScripts()
    {
        // Runs every command that is ready in this frame, so a script with no waits runs
        // completely in one frame. After AdvanceDifficulty the method returns, so a new script set
        // there starts on the next frame.
        while (_mScripts != null)
        {
            if (!IsWaitOver())
            {
                return;
            }
            if (_scriptIndex >= _mScripts.length)
            {
                AdvanceDifficulty();
                return;
            }
            string command = _mScripts[_scriptIndex] as string;
            _scriptIndex++;
            RunScript(command);
        }
    }

    /// <summary>
    /// The checks run in order: time, then NPC count, then player x, and each wait is cleared once
    /// it is met. A time wait holds through the frame in which its countdown reaches zero. For
    /// example, wt1 sets 3 s; at 60 fps this is about 180 false frames, and the next call passes.
    /// </summary>
    private bool IsWaitOver()
    {
        if (_waitTimeLeft > 0)
        {
            _waitTimeLeft = _waitTimeLeft - UnityEngine.Time.deltaTime;
            return false;
        }
        if (_waitNpcLeft >= 0)
        {
            // The wait is met when the count is at most the target, so wnl0 holds until every
            // tracked NPC is gone.
            if (CountScriptNpcsLeft() > _waitNpcLeft)
            {
                return false;
            }
            _waitNpcLeft = -1;
        }
        if (_waitX != int.MinValue)
        {
            if (GetLocalPlayerPosition().x < _waitX)
            {
                return false;
            }
            // The reached x is kept before the field is reset, so that the camera limit can be
            // raised from it.
            int reachedX = _waitX;
            _waitX = int.MinValue;
            updateByItemDistance(reachedX);
        }
        return true;
    }

    private int CountScriptNpcsLeft()
    {
        // Walks backwards so that RemoveAt does not shift entries still to be visited. An NPC is
        // dropped once it is killed, or once GetNpc stops finding it after having found it before.
        // An id that has never been found stays in the list.
        for (int index = _scriptNpcIds.Count - 1; index >= 0; index--)
        {
            BaseNPC npc = GetNpc(_scriptNpcIds[index]);
            if (npc != null)
            {
                _scriptNpcSeen[index] = true;
            }
            if ((npc == null && _scriptNpcSeen[index]) || (npc != null && npc.IsKilled()))
            {
                _scriptNpcIds.RemoveAt(index);
                _scriptNpcSeen.RemoveAt(index);
            }
        }
        return _scriptNpcIds.Count;
    }

    protected virtual void RunScript(string command)
    {
        // The prefixes are tested in this order, and int.Parse throws on a suffix that is not a
        // number.
        if (command.StartsWith("wt"))
        {
            _waitTimeLeft = GetCountdown(int.Parse(command.Substring(2)));
        }
        else if (command.StartsWith("sna"))
        {
            SpawnNpcA(int.Parse(command.Substring(3)));
            _wave++;
        }
        else if (command.StartsWith("snb"))
        {
            SpawnNpcB(int.Parse(command.Substring(3)));
            _wave++;
        }
        else if (command.StartsWith("wnl"))
        {
            _waitNpcLeft = int.Parse(command.Substring(3));
        }
        else if (command.StartsWith("wx"))
        {
            _waitX = int.Parse(command.Substring(2));
        }
        else if (command == "sd")
        {
            // Gets the number of spawn commands run so far.
            SpawnDropsAndEntities(_wave);
        }
        else
        {
            SuperDebug.Log(10, "Unknown level script: " + command);
        }
    }

    protected virtual int GetCountdown(int index)
    {
        // Only the upper end is clamped; indexes 0 to 6 map directly.
        return DefaultCountdowns[UnityEngine.Mathf.Min(index, DefaultCountdowns.Length - 1)];
    }

    // Wave i brings i + 1 NPCs more as the hard level grows, of the first three kinds in turn,
    // as long as the level is under its NPC cap, and one scatter of pickups.
    protected virtual void SpawnNpcA(int wave)
    {
        // Integer division adds one NPC for each five hard levels. For example, wave 2 at hard
        // level 10 gives 2 + 2 + 1 = 5 NPCs, and hard levels 0 to 4 add none.
        int count = wave + GetHardLevel() / 5 + 1;
        // The cap is checked before each spawn, so fewer may come. Kinds cycle through NpcIds[1],
        // [2], [3] by index.
        for (int index = 0; index < count && MonoBasicLevel.levelManager.GetNpcManager().CountNPCs() < GetNpcCap(); index++)
        {
            int z = UnityEngine.Random.Range(GetLevelLowerZ(), GetLevelUpperZ());
            SpawnNpc(NPCData.NpcIds[1 + index % 3], RollBandX(4), z, null, null);
        }
        // The wave number is the position code here, so waves 1 to 3 put the container in a fixed
        // band and any other wave puts it anywhere.
        SpawnScatterRepeated(wave, 1);
    }

    protected virtual void SpawnNpcB(int wave)
    {
        SpawnNpcA(wave);
    }

    // A scatter is one container at a random depth, in the x band of the position code (1 left,
    // 2 right, 3 middle, 4 anywhere).
    protected virtual void SpawnScatter(int positionType)
    {
        int z = UnityEngine.Random.Range(GetLevelLowerZ(), GetLevelUpperZ());
        SpawnContainer(RollBandX(positionType), z, null, true);
    }

    protected virtual void SpawnScatterRepeated(int positionType, int count)
    {
        for (int index = 0; index < count; index++)
        {
            SpawnScatter(positionType);
        }
    }

    /// <summary>
    /// Gives a world x measured from the camera's left edge. With width 800: code 1 gives left +
    /// 0..199, code 2 gives left + 601..800, code 3 gives left + 200..599, and any other code gives
    /// left + 0..799.
    /// </summary>
    protected virtual int RollBandX(int positionType)
    {
        int cameraLeft = MonoBasicLevel.levelManager.GetCameraLeftEdge();
        int width = GlobalVars.GetScreenWidthForAspect();
        if (positionType == 1) return cameraLeft + UnityEngine.Random.Range(0, width / 4);
        if (positionType == 2) return cameraLeft + width - UnityEngine.Random.Range(0, width / 4);
        if (positionType == 3) return cameraLeft + UnityEngine.Random.Range(width / 4, width * 3 / 4);
        return cameraLeft + UnityEngine.Random.Range(0, width);
    }

    /// <summary>
    /// Containers are filled in index order: the first medicCount hold a medic, the next ammoCount
    /// hold ammo, and the rest are empty. For example, 1, 2, 1 gives medic, ammo, ammo, empty.
    /// </summary>
    protected virtual void SpawnContainers(int positionType, int medicCount, int ammoCount, int emptyCount)
    {
        int z;
        for (int index = 0; index < medicCount + ammoCount + emptyCount; index++)
        {
            List<int> drops = new List<int>();
            if (index < medicCount) drops.Add(StaticObjectData.STATIC_OBJECT_TYPE_MEDIC_01);
            else if (index < medicCount + ammoCount) drops.Add(StaticObjectData.STATIC_OBJECT_TYPE_AMMO_01);
            z = UnityEngine.Random.Range(GetLevelLowerZ(), GetLevelUpperZ());
            SpawnContainer(RollBandX(positionType), z, drops, true);
        }
    }

    // Places the exit at the destination once the waves are over.
    protected virtual void SpawnDropsAndEntities(int wave)
    {
        // The exit goes at the middle depth of the level; the wave argument is not read here.
        CreateStaticObject(StaticObjectData.STATIC_OBJECT_TYPE_DESTINATION, _destinationX, (GetLevelLowerZ() + GetLevelUpperZ()) / 2);
    }

    // Runs when the script has ended; a design that loops sets a new script here.
    protected virtual void AdvanceDifficulty()
    {
        // _mScripts is private, so a subclass can only start a new script through SetMScripts,
        // which also resets the index and the waits.
        _mScripts = null;
    }

    protected virtual void updateByItemDistance(int itemDistance)
    {
        // Lets the camera scroll to one screen width past the reached x, but never below
        // _cameraRightX. For example, x 1200 with width 800 gives a limit of 2000 unless
        // _cameraRightX is larger.
        MonoBasicLevel.levelManager.GetMainCamera().SetRightLimit(UnityEngine.Mathf.Max(itemDistance + GlobalVars.GetScreenWidthForAspect(), _cameraRightX));
    }

    // The waves start over and the camera may leave the arena again.
    public virtual void ResetSpawnPoints()
    {
        _wave = 0;
        MonoBasicLevel.levelManager.GetMainCamera().RestoreRightLimit();
    }

    public virtual void ResetSpawnTimers()
    {
        // With all three waits cleared, the next RunScripts goes straight to the next command.
        _waitTimeLeft = 0;
        _waitNpcLeft = -1;
        _waitX = int.MinValue;
    }

    public virtual void SetNpcHpScale(float scale)
    {
        _npcHpScale = scale;
    }

    public virtual void SetNpcDamageScale(float scale)
    {
        _npcDamageScale = scale;
    }

    public virtual int SpawnNpc(int npcTypeId, int x, int z, List<int> eliteTypes, List<int> drops)
    {
        int npcId = MonoBasicLevel.levelManager.GetNpcManager().CreateNPC(npcTypeId, x, z, false, eliteTypes, drops, 0);
        // Scaling and tracking happen right after creation, so every NPC spawned here counts
        // toward wnl waits.
        ApplyNpcScales(npcId);
        TrackScriptNpc(npcId);
        return npcId;
    }

    public virtual int SpawnUniqueNpc(int npcTypeId, int uniqueId, int x, int z, bool skipBorn, List<int> eliteTypes, List<int> drops, List<int> equipTypes, List<int> equipIds, List<int> equipLevels)
    {
        int npcId = MonoBasicLevel.levelManager.GetNpcManager().CreateNPC(npcTypeId, x, z, skipBorn, eliteTypes, drops, equipTypes, equipIds, equipLevels, uniqueId);
        ApplyNpcScales(npcId);
        TrackScriptNpc(npcId);
        return npcId;
    }

    // A thief is an item carrier that drops what it holds when killed.
    public virtual int SpawnThiefNpc(int x, int z, List<int> drops)
    {
        List<int> eliteTypes = new List<int>();
        eliteTypes.Add(NPCData.ITEM_CARRIER);
        return SpawnNpc(NPCData.Npc20Id, x, z, eliteTypes, drops);
    }

    public virtual int CreateSceneMonster(int x, int z, List<int> drops, bool fire)
    {
        // Scene monsters are neither scaled nor tracked, so wnl waits do not count them. y comes
        // from z through the field-of-view tangent, as for every position placed in this class.
        return MonoBasicLevel.levelManager.GetNpcManager().CreateSceneMonster(new UnityEngine.Vector3(x, z * LevelConstants.FieldOfViewTangent, z), drops, fire);
    }

    private void TrackScriptNpc(int npcId)
    {
        _scriptNpcIds.Add(npcId);
        _scriptNpcSeen.Add(false);
    }

    private void ApplyNpcScales(int npcId)
    {
        // With both factors at 1, the NPC is not even looked up.
        if (_npcHpScale == 1f && _npcDamageScale == 1f)
        {
            return;
        }
        BaseNPC npc = GetNpc(npcId);
        if (npc != null)
        {
            npc.SetHpScale(_npcHpScale);
            npc.SetDamageScale(_npcDamageScale);
        }
    }

    public virtual void RegisterHpDownDrop(int npcId, float eachDropHp, List<int> drops, CompilerGenerated.NpcSpawnCallback callback)
    {
        // A step that is not positive, or an empty or null drop list, registers nothing. The first
        // drop comes at 1 - eachDropHp. For example, 0.25 fires at 0.75, 0.5 and 0.25, and not at
        // 0, because the loop needs nextDropAt > 0.
        if (eachDropHp <= 0 || drops == null || drops.Count == 0)
        {
            return;
        }
        HpDownDrop entry = new HpDownDrop();
        entry.npcId = npcId;
        entry.eachDropHp = eachDropHp;
        entry.nextDropAt = 1f - eachDropHp;
        entry.drops = drops;
        entry.callback = callback;
        _hpDownDrops.Add(entry);
    }

    // Each time the NPC loses another eachDropHp of its HP ratio, its drops are spawned once.
    private void UpdateHpDownDrops()
    {
        for (int index = _hpDownDrops.Count - 1; index >= 0; index--)
        {
            HpDownDrop entry = _hpDownDrops[index];
            BaseNPC npc = GetNpc(entry.npcId);
            // The entry is dropped once the NPC can no longer be found.
            if (npc == null)
            {
                _hpDownDrops.RemoveAt(index);
                continue;
            }
            // A loop rather than a single check, so one heavy hit fires every threshold it
            // crosses. For example, HP falling from 1 to 0.3 with a step of 0.25 fires twice, at
            // 0.75 and at 0.5.
            while (npc.GetHpRatio() <= entry.nextDropAt && entry.nextDropAt > 0)
            {
                entry.callback.Call(new object[] { entry.npcId, entry.drops });
                entry.nextDropAt = entry.nextDropAt - entry.eachDropHp;
            }
            // The blow that kills it still drops for what it took.
            if (npc.IsKilled()) _hpDownDrops.RemoveAt(index);
        }
    }

    public virtual int SpawnContainer(int x, int z, List<int> drops, bool interactive)
    {
        // A null drop list becomes an empty one before it reaches the manager.
        return MonoBasicLevel.levelManager.GetStaticObjectManager().AddRandomContainer(new UnityEngine.Vector3(x, z * LevelConstants.FieldOfViewTangent, z), drops != null ? drops : new List<int>(), interactive);
    }

    public virtual int CreateStaticObject(int type, int x, int z)
    {
        StaticObjectManager manager = MonoBasicLevel.levelManager.GetStaticObjectManager();
        // Sends each type to its manager call: the destination as an area, two barrier types, four
        // container types (empty and interactive), and four pickups as goods. Any other type
        // becomes an item.
        if (type == StaticObjectData.STATIC_OBJECT_TYPE_DESTINATION)
        {
            return manager.AddArea(type, x, z);
        }
        if (type == StaticObjectData.STATIC_OBJECT_TYPE_BARRIER || type == StaticObjectData.STATIC_OBJECT_TYPE_BARRIER_INVISIBLE)
        {
            return manager.AddBarrier(type, x, z);
        }
        if (type == StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_01 || type == StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_02 || type == StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_03 || type == StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_DESK)
        {
            return manager.AddContainer(type, x, z, new List<int>(), true);
        }
        if (type == StaticObjectData.STATIC_OBJECT_TYPE_AMMO_01 || type == StaticObjectData.STATIC_OBJECT_TYPE_MONEY_01 || type == StaticObjectData.STATIC_OBJECT_TYPE_MONEY_02 || type == StaticObjectData.STATIC_OBJECT_TYPE_MEDIC_01)
        {
            return manager.AddGood(type, x, z);
        }
        return manager.AddItem(type, x, z, true);
    }

    // Places the objects row by row, three to a row, GridStep apart from (x, z).
    protected virtual void insertStaticObjectsInAGrid(int x, int z, List<int> types)
    {
        for (int index = 0; index < types.Count; index++)
        {
            // Index 3 starts the second row at (x, z + 60), and index 4 lands at (x + 60, z + 60).
            CreateStaticObject(types[index], x + (index % 3) * GridStep, z + (index / 3) * GridStep);
        }
    }

    protected virtual void _testLevelScrollObject(int x)
    {
        // Puts a visible barrier at the given x, at the middle depth of the level.
        CreateStaticObject(StaticObjectData.STATIC_OBJECT_TYPE_BARRIER, x, (GetLevelLowerZ() + GetLevelUpperZ()) / 2);
    }

    public virtual EnvGas CreateEnvGas(int x, int z, float duration)
    {
        return MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnEnvGas(x, z, duration);
    }

    public virtual EnvGas CreateEnvGas(int x, int z, float duration, float damageStep)
    {
        return MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnEnvGas(x, z, duration, damageStep);
    }

    public virtual NPCFireArea CreateStaticFire(int x, int z, float lifetime)
    {
        return MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpcFireAreaTimed(x, z, lifetime);
    }

    public virtual NPCFireArea CreateStaticFire(int x, int z, float lifetime, float targetLifetime)
    {
        return MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpcFireAreaTimed(x, z, lifetime, targetLifetime);
    }

    public virtual WideFireArea CreateWideFire(int x, float power, float speed, float delay)
    {
        return MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateWideFireArea(x, power, speed, delay);
    }

    public virtual BossElectThunder CreateThunder(int x, int z, float effectiveAreaX, float effectiveAreaY, float targetAreaX)
    {
        return MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnBossElectThunderIdle(x, z, effectiveAreaX, effectiveAreaY, targetAreaX);
    }

    public virtual void RemoveStaticFire(int fireId)
    {
        MonoBasicLevel.levelManager.GetDynamicObjectManager().ExtinguishNpcFireArea(fireId);
    }

    public virtual void RemoveWideFire(int fireId)
    {
        MonoBasicLevel.levelManager.GetDynamicObjectManager().InspectWideFireArea(fireId);
    }

    public virtual void RemoveEnvGas(int gasId)
    {
        MonoBasicLevel.levelManager.GetDynamicObjectManager().ExtinguishEnvGas(gasId);
    }

    // Shows the time left of a timed level on the in-level clock.
    protected virtual void _runningTime(float timeLeft)
    {
        MonoBasicLevel.levelManager.GetInLevelUI().SetClockTime(timeLeft);
    }
}
