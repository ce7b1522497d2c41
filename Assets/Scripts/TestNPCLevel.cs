/// <summary>
/// Runs a test level in which a debug window, created at initialization, drives NPC spawning. Each
/// update reads that window's selections, spawns every chosen NPC the requested number of times,
/// then clears the selections so the request runs once. On the 120th update it places one fixed
/// layout of static objects and containers. InitializeLevel must run before UpdateLevel or
/// GetNpcLevel, because both read the window's TestLevelDebugger component. A static counter of
/// constructed instances decides whether that layout is mirrored.
/// </summary>
[System.Serializable]
public class TestNPCLevel : BaseLevelDesignExt {
    /// <summary>
    /// Instance of the debug window prefab, assigned in InitializeLevel; it is null until then.
    /// </summary>
    private UnityEngine.GameObject _testMainWindow;
    [System.NonSerialized]
    private static int _createdCount;
    /// <summary>
    /// Number of UpdateLevel calls so far, used to fire the one-time layout at 120.
    /// </summary>
    private int _count;
    /// <summary>
    /// Sets a very wide level and camera range with the left edge unlocked, then picks the scene
    /// suite.
    /// </summary>
    public TestNPCLevel() {
        _destinationX = 999000;
        _cameraRightX = _levelRightX = 1000000;
        _levelLeftLock = false;
        _localPlayerBornX = -250;
        _localPlayerBornZ = 500;
        if (!(UnityEngine.Random.value <= 1f)) _sceneSuiteID = SceneData.fps; else _sceneSuiteID = SceneData.fqb;
        // Only these four suites raise the lower Z bound to 440; other suites keep the base value.
        if (_sceneSuiteID == SceneData.fpn || _sceneSuiteID == SceneData.fps || _sceneSuiteID == SceneData.fpw || _sceneSuiteID == SceneData.fpx) _levelLowerZ = 440;
        _createdCount++;
    }
    public override void UpdateLevel() {
        // Fetched on every update; this throws if InitializeLevel has not yet set _testMainWindow.
        TestLevelDebugger debugger = _testMainWindow.GetComponent<TestLevelDebugger>();
        if (debugger.toCreate) {
            int uniqueId = 0;
            // An empty ID leaves uniqueId at 0, and int.TryParse also yields 0 when the text is
            // not a number.
            if (debugger.uniqueID.Length != 0) int.TryParse(debugger.uniqueID, out uniqueId);
            int[] eliteKindIds = new int[] {
                NPCData.KindIndex15, NPCData.KindIndex01, NPCData.KindIndex02, NPCData.KindIndex03, NPCData.KindIndex04,
                NPCData.KindIndex06, NPCData.KindIndex07, NPCData.bit, NPCData.KindIndex09, NPCData.KindIndex10,
                NPCData.KindIndex11, NPCData.KindIndex12, NPCData.KindIndex13, NPCData.KindIndex14, NPCData.KindIndex16,
                NPCData.KindIndex17, NPCData.KindIndex18, NPCData.KindIndex19, NPCData.KindIndex20, NPCData.KindIndex21,
                NPCData.KindIndex22, NPCData.KindIndex23, NPCData.KindIndex24, NPCData.KindIndex25, NPCData.KindIndex26,
                NPCData.KindIndex27, NPCData.KindIndex28, NPCData.KindIndex29, NPCData.KindIndex30, NPCData.KindIndex31,
                NPCData.KindIndex32, NPCData.KindIndex33, NPCData.KindIndex34, NPCData.KindIndex35, NPCData.KindIndex36
            };
            System.Collections.Generic.List<int> eliteKinds = new System.Collections.Generic.List<int>();
            // eliteFlags is read in step with eliteKindIds, so it needs at least 35 entries.
            for (int k = 0; k < eliteKindIds.Length; k++) if (debugger.eliteFlags[k]) eliteKinds.Add(eliteKindIds[k]);
            // Passes null rather than an empty list when no elite kind is ticked.
            if (eliteKinds.Count == 0) eliteKinds = null;
            int npcSum = debugger.npcSum;
            System.Collections.Generic.List<int> enemyTypes = new System.Collections.Generic.List<int>();
            System.Collections.Generic.List<int> enemyLevels = new System.Collections.Generic.List<int>();
            System.Collections.Generic.List<int> enemyCounts = new System.Collections.Generic.List<int>();
            // The three enemy arrays are parallel, and only slots with a level above 0 are kept.
            // For example, levels {0, 3} with types {a, b} yield types {b}, levels {3} and counts
            // {counts[1]}.
            for (int x = 0; x < LevelGeneralLogicV2.GetEnemyLevels().Length; x++) if (LevelGeneralLogicV2.GetEnemyLevels()[x] > 0) {
                enemyTypes.Add(LevelGeneralLogicV2.GetEnemyTypes()[x]);
                enemyLevels.Add(LevelGeneralLogicV2.GetEnemyLevels()[x]);
                enemyCounts.Add(LevelGeneralLogicV2.GetEnemyCounts()[x]);
            }
            int[] npcIds = new int[] {
                NPCData.Npc01Id, NPCData.Npc10Id, NPCData.Npc20Id, NPCData.Npc30Id, NPCData.Npc40Id,
                NPCData.Npc50Id, NPCData.Npc60Id, NPCData.Npc70Id, NPCData.Npc80Id, NPCData.Npc90Id,
                NPCData.Npc100Id, NPCData.Npc110Id, NPCData.Npc120Id, NPCData.Npc130Id, NPCData.Npc140Id,
                NPCData.Npc150Id, NPCData.Npc160Id, NPCData.Npc170Id, NPCData.Npc180Id, NPCData.Npc190Id,
                NPCData.Npc200Id, NPCData.Npc210Id, NPCData.Npc220Id, NPCData.Npc230Id, NPCData.Npc240Id,
                NPCData.Npc250Id, NPCData.Npc260Id, NPCData.Npc270Id, NPCData.Npc280Id, NPCData.Npc290Id,
                NPCData.Npc300Id, NPCData.Npc310Id, NPCData.Npc320Id, NPCData.Npc330Id, NPCData.Npc340Id,
                NPCData.Npc350Id, NPCData.Npc360Id, NPCData.Npc370Id, NPCData.Npc370Fox0Id, NPCData.Npc370Fox1Id,
                NPCData.Npc370Fox2Id
            };
            // Each ticked NPC is spawned npcSum times, all at position (900, 600). For example,
            // npcSum 3 with two ticked NPCs gives six spawns, and npcSum 0 gives none.
            for (int y = 0; y < npcSum; y++) {
                for (int k = 0; k < npcIds.Length; k++) {
                    if (debugger.npcFlags[k]) base.SpawnUniqueNpc(npcIds[k], uniqueId, 900, 600, false, eliteKinds, null, enemyTypes, enemyLevels, enemyCounts);
                }
            }
            // Clearing the flags and the sum means the same selection is not spawned again on the
            // next request.
            for (int z = 0; z < TestLevelDebugger._npcNames.Length; z++) debugger.npcFlags[z] = false;
            for (int e = 0; e < TestLevelDebugger._eliteNames.Length; e++) debugger.eliteFlags[e] = false;
            debugger.npcSum = 0;
        }
        // The request flag is reset on every update, whether or not a request was handled.
        debugger.toCreate = false;
        int offsetX;
        // Because _count only grows, this block runs once, on exactly the 120th update.
        if ((_count += 1) == 120) {
            base.CreateStaticObject(StaticObjectData.fsm, (int)base.GetLocalPlayerPosition().x, (int)base.GetLocalPlayerPosition().z);
            base.SpawnContainer(800, 300, null, false);
            base.SpawnContainer(900, 150, null, false);
            offsetX = 2000;
            // The layout is mirrored when the number of instances created so far is even, so
            // consecutive level instances alternate.
            bool flip = _createdCount % 2 == 0;
            MonoBasicLevel.levelManager.GetStaticObjectManager().AddItem(StaticObjectData.ftb, offsetX + 900, 400, flip);
            MonoBasicLevel.levelManager.GetStaticObjectManager().AddItem(StaticObjectData.ftc, offsetX + 1050, 400, flip);
            MonoBasicLevel.levelManager.GetStaticObjectManager().AddItem(StaticObjectData.ftd, offsetX + 1200, 400, flip);
            MonoBasicLevel.levelManager.GetStaticObjectManager().AddItem(StaticObjectData.fte, offsetX + 900, 700, flip);
            MonoBasicLevel.levelManager.GetStaticObjectManager().AddItem(StaticObjectData.ftf, offsetX + 1050, 700, flip);
            MonoBasicLevel.levelManager.GetStaticObjectManager().AddItem(StaticObjectData.ftg, offsetX + 1200, 700, flip);
            MonoBasicLevel.levelManager.GetStaticObjectManager().AddItem(StaticObjectData.ftg, offsetX + 1400, 700, flip);
            // Unlike most items here, this one and the ftk item use absolute X values without
            // offsetX.
            MonoBasicLevel.levelManager.GetStaticObjectManager().AddItem(StaticObjectData.fth, 1650, 550, flip);
            MonoBasicLevel.levelManager.GetStaticObjectManager().AddItem(StaticObjectData.fti, offsetX + 1700, 550, flip);
            MonoBasicLevel.levelManager.GetStaticObjectManager().AddItem(StaticObjectData.ftl, offsetX + 400, 600, flip);
            MonoBasicLevel.levelManager.GetStaticObjectManager().AddItem(StaticObjectData.ftk, 1640, 600, flip);
            MonoBasicLevel.levelManager.GetStaticObjectManager().AddItem(StaticObjectData.ftj, offsetX + 700, 600, flip);
            MonoBasicLevel.levelManager.GetStaticObjectManager().AddItem(StaticObjectData.ftm, offsetX + 300, 800, flip);
            MonoBasicLevel.levelManager.GetStaticObjectManager().AddItem(StaticObjectData.ftb, offsetX + 900, 500, flip);
            MonoBasicLevel.levelManager.GetStaticObjectManager().AddItem(StaticObjectData.fte, offsetX + 900, 800, flip);
            MonoBasicLevel.levelManager.GetStaticObjectManager().AddItem(StaticObjectData.ftj, offsetX + 700, 700, flip);
        }
    }
    public override void InitializeLevel() {
        // Creates the debug window that UpdateLevel and GetNpcLevel read, so this must run first.
        _testMainWindow = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Test/TestLevelDebugger") as UnityEngine.GameObject);
        base.CreateStaticObject(StaticObjectData.fsp, 1600, 600);
    }
    /// <summary>
    /// The NPC level is whatever value is currently set in the debug window.
    /// </summary>
    public override int GetNpcLevel() => _testMainWindow.GetComponent<TestLevelDebugger>().npcLevel;
}
