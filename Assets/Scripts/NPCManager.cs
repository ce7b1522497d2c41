/*
 * Keeps the level's NPCs in three parts: a queue of timed creation requests, the list of live
 * NPCs, and a shrinking x range that forces every queued NPC out once the player leaves it. The
 * CreateNPC overloads, SpawnNpc and CreateSceneMonster all call CreateNPCInternal, which either
 * queues a ToCreateNPCMeta or builds the NPC at once; ScheduleNPC queues directly. UpdateNPCs
 * drives each frame. It creates queued NPCs that are due, culls and removes NPCs outside the view
 * bounds, ticks the rest and advances the generator range. At its end it resets the per-frame
 * creation stagger. The query methods pick, find, count and sum over the live list, and registered
 * callbacks run for each NPC that CreateNPCInternal builds.
 */
using System.Collections.Generic;

[System.Serializable]
public class NPCManager
{
   /// <summary>
   /// Counter behind GetNewGeneratorSequenceID; it is only reset in Awake, which runs from the
   /// constructor, and otherwise only increments.
   /// </summary>
   private int _sequenceID;
   /// <summary>
   /// Live NPCs in creation order; entries leave only in UpdateNPCs, once IsReadyToRemove reports
   /// true.
   /// </summary>
   private System.Collections.Generic.List<BaseNPC> _npcList;
   /// <summary>
   /// Edges of the generator range; while the generator is active they move toward each other by
   /// _npcGenerateShrinkVelocity units per second.
   /// </summary>
   private float _npcGenerateLeftX;
   private float _npcGenerateRightX;
   private float _npcGenerateShrinkVelocity;
   /// <summary>
   /// Set by SetGeneratorRange and cleared when the player crosses an edge; while false,
   /// UpdateNPCGenerator returns at once.
   /// </summary>
   private bool _npcGeneratorActive;
   /// <summary>
   /// Pending creations; an entry leaves when it falls due in UpdateNPCs, or all entries leave
   /// together in GenerateAllRemainedNPC.
   /// </summary>
   private System.Collections.Generic.List<ToCreateNPCMeta> _createList;
   /// <summary>
   /// Set whenever _createList gains an entry; it tells the next UpdateNPCs to re-sort before
   /// scanning.
   /// </summary>
   private bool _addNewNPCInFuture;
   /// <summary>
   /// Creation stagger for the current frame. It grows by MANUAL_CALL_IN with each non-immediate
   /// CreateNPCInternal call and goes back to 0 at the end of each UpdateNPCs.
   /// </summary>
   private float _autoDealyTime;
   /// <summary>
   /// Each callback is called with one newly created NPC as its only argument; AddNPCCallback also
   /// runs a new callback over the NPCs already live.
   /// </summary>
   private System.Collections.Generic.List<Boo.Lang.ICallable> _allNPCCallbacks;

   [System.NonSerialized]
   private static float MANUAL_CALL_IN = 0.1f;

   public NPCManager()
   {
      // Awake resets everything except these two lists, so this constructor is the only place the
      // live list and the callback list are created.
      _npcList = new System.Collections.Generic.List<BaseNPC>();
      _allNPCCallbacks = new System.Collections.Generic.List<Boo.Lang.ICallable>();
      Awake();
   }

   private void Awake()
   {
      // Resets the generator range, the queue, the sequence counter and the stagger;
      // _addNewNPCInFuture is not touched here and keeps its default of false.
      _npcGenerateLeftX = 0;
      _npcGenerateRightX = 0;
      _npcGenerateShrinkVelocity = 0;
      _npcGeneratorActive = false;
      _createList = new System.Collections.Generic.List<ToCreateNPCMeta>();
      _sequenceID = 0;
      _autoDealyTime = 0;
   }
 
   /// <summary>
   /// Preloads the model of each NPC kind in the spawn config. It then searches the player's and
   /// the level's equipment for a matching skill and, on the first match, places one freeze effect
   /// object in the scene.
   /// </summary>
   public virtual void InitEquipmentNpcEffects()
   {
      // The config comes from the level manager's NPC manager and lists the distinct type ids of
      // pending and live NPCs; the loaded assets are not kept here.
      System.Int32[] spawnConfig = MonoBasicLevel.levelManager.GetNpcManager().GetNPCSpawnConfig();
      int i = 0;
      while (i < spawnConfig.Length){
         AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(spawnConfig[i]));
         i++;
      }
      
      List<int> weaponIds = new List<int>();
      List<int> costumeIds = new List<int>();
      List<int> possiveIds = new List<int>();
      System.String skillName = null;
      System.Boolean allreadySet = false;
      // Weapon, costume and passive ids are gathered from both the player and the level and
      // normalised by EquipmentGeneralLogic; each source adds lists of weapons and passives but a
      // single costume.
      weaponIds.AddRange(EquipmentGeneralLogic.NormalizeRoleIds(PlayerGeneralLogicV2.GetWeaponLevels()));
      costumeIds.Add(EquipmentGeneralLogic.NormalizeRoleId(PlayerGeneralLogicV2.GetCostumeLevel()));
      possiveIds.AddRange(EquipmentGeneralLogic.NormalizeRoleIds(PlayerGeneralLogicV2.GetPossiveLevels()));
      weaponIds.AddRange(EquipmentGeneralLogic.NormalizeRoleIds(LevelGeneralLogicV2.GetWeaponIds()));
      costumeIds.Add(EquipmentGeneralLogic.NormalizeRoleId(LevelGeneralLogicV2.GetCostumeId()));
      possiveIds.AddRange(EquipmentGeneralLogic.NormalizeRoleIds(LevelGeneralLogicV2.GetPossiveIds()));
      // Weapons match on "freeze", while costumes and passives match on "ice_shield". allreadySet
      // guards every remaining loop, so the first match anywhere ends the whole search. The inner
      // break leaves only the skill loop; the outer loop then stops on its guard.
      i = 0;
      while (i < weaponIds.Count && !allreadySet){
         // Ids of 0 or below, or at or above the SkillCounts length, are skipped, so SkillIds is
         // indexed only with ids in range; with a length of 10, id 9 is checked and id 10 is
         // skipped.
         if (weaponIds[i] > 0){
            if (weaponIds[i] < WeaponGeneralLogicV2.SkillCounts.length){
               int j = 0;
               // SkillCounts[id] gives how many entries of SkillIds[id] are checked.
               while (j < WeaponGeneralLogicV2.SkillCounts[weaponIds[i]]){
                  skillName = EquipmentGeneralLogicData.GetSkillName(WeaponGeneralLogicV2.SkillIds[weaponIds[i]][j]);
                  if (skillName == "freeze"){
                     allreadySet = true;
                     break;
                  }
                  j++;
               }
            }
         }
         i++;
      }
      
      
      i = 0;
      // Runs only when no weapon matched.
      while (i < costumeIds.Count && !allreadySet){
         if (costumeIds[i] > 0){
            if (costumeIds[i] < CostumeGeneralLogicV2.SkillCounts.length){
               int j = 0;
               while (j < CostumeGeneralLogicV2.SkillCounts[costumeIds[i]]){
                  skillName = EquipmentGeneralLogicData.GetSkillName(CostumeGeneralLogicV2.SkillIds[costumeIds[i]][j]);
                  if (skillName == "ice_shield"){
                     allreadySet = true;
                     break;
                  }
                  j++;
               }
            }
         }
         i++;
      }
      
      
      i = 0;
      // Runs only when neither weapons nor costumes matched.
      while (i < possiveIds.Count && !allreadySet){
         if (possiveIds[i] > 0){
            if (possiveIds[i] < PossiveGeneralLogicV2.SkillCounts.length){
               int j = 0;
               while (j < PossiveGeneralLogicV2.SkillCounts[possiveIds[i]]){
                  skillName = EquipmentGeneralLogicData.GetSkillName(PossiveGeneralLogicV2.SkillIds[possiveIds[i]][j]);
                  if (skillName == "ice_shield"){
                     allreadySet = true;
                     break;
                  }
                  j++;
               }
            }
         }
         i++;
      }
      
      
      if (allreadySet){
         // The effect prefab comes from NPCData's freeze effect path for Npc01Id with 0 as the
         // second argument; the instance keeps its own x and y and takes
         // GlobalVars.MinCameraHeight as z.
         UnityEngine.GameObject ice = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(NPCData.GetFreezeEffectPath(NPCData.Npc01Id, 0)) as UnityEngine.GameObject);
         int zOffset = GlobalVars.MinCameraHeight;
         ice.transform.position = new UnityEngine.Vector3(ice.transform.position.x, ice.transform.position.y, zOffset);
      }
   }
   
   /// <summary>
   /// Step order matters. Due queue entries become NPCs first, so they are culled and ticked in the
   /// same frame. Removal comes before UpdateBossFrame, so removed NPCs are not ticked. The stagger
   /// reset comes last, so creations between two calls share one stagger chain.
   /// </summary>
   public virtual void UpdateNPCs()
   {
      if (_addNewNPCInFuture)
      {
         _addNewNPCInFuture = false;
         // The scan below checks every entry whatever the order, so sorting only decides which due
         // entries are created first within a frame.
         _createList.Sort(ToCreateNPCMeta.CompareByCreateTime);
      }
      int i = 0;
      
      while (i < _createList.Count)
      {
         // An entry is due only when its time is strictly before Time.time; one set for exactly
         // now waits another frame.
         if (_createList[i].GetCreateTime() < UnityEngine.Time.time)
         {
            ToCreateNPCMeta meta = _createList[i];
            // Passes immediate as false, so a due entry still goes through the stagger: if another
            // non-immediate creation already ran this frame, it is queued again with a fresh
            // delay. The type id is masked with TYPE_ID_MASK, the stored z goes in as the y
            // argument and the stored runtime id becomes the node id.
            CreateNPCInternal(meta.GetTypeID() & EntityData.TYPE_ID_MASK, (int)meta.GetBornX(), (int)meta.GetBornZ(), meta.IsSkipBorn(), meta.GetRuntimeID(), meta.GetEliteTypeList(), meta.GetDropList(), meta.GetEquipTypeList(), meta.GetEquipIDList(), meta.GetEquipLevelList(), false, meta.IsMirror(), meta.GetUniqueID());
            // Removing at i and stepping back keeps the next entry from being skipped; any entry
            // that CreateNPCInternal appends goes at the end and is not yet due.
            _createList.RemoveAt(i);
            i--;
         }
         i++;
      }
	 
      // Culling bounds on x are the level's left and right edges widened by ReferenceWidth on each
      // side; edges at 1000 and 3000 with ReferenceWidth 800 give 200 and 3800.
      float minDistance = MonoBasicLevel.levelManager.GetLeftX() - LevelConstants.ReferenceWidth;
      float maxDistance = MonoBasicLevel.levelManager.GetRightX() + LevelConstants.ReferenceWidth;
      bool hasNpcDestroyed = false;
      int n = 0;
      while (n < _npcList.Count)
      {
         bool destroy = false;
         if (EntityClassifier.IsOfClass(_npcList[n].GetNpcType(), EntityData.GROUP_ENEMY))
         {
            // Enemy-group NPCs are also marked when they are farther from the player than
            // NPC_60_Data.Ceiling, measured in 3D.
            if (UnityEngine.Vector3.Distance(MonoBasicLevel.levelManager.GetPlayer().GetPosition(), _npcList[n].GetPosition()) > NPC_60_Data.Ceiling || _npcList[n].GetPosition().x < minDistance || _npcList[n].GetPosition().x > maxDistance)
            {
               destroy = true;
            }
         }
         // && binds tighter than ||, so this reads: (alive, or neither always targetable nor
         // immune to knockback) and outside the x bounds.
         if ((_npcList[n].IsAlive() || !_npcList[n].IsAlwaysTargetable() && !_npcList[n].IsImmuneToKnockback()) && (_npcList[n].GetPosition().x < minDistance || _npcList[n].GetPosition().x > maxDistance))
         {
            destroy = true;
         }
         if (destroy)
         {
            // NPCNeedDestroyed only marks the NPC; it stays in the list until IsReadyToRemove
            // reports true, which may be in this pass or in a later frame.
            _npcList[n].NPCNeedDestroyed();
         }
         if (_npcList[n].IsReadyToRemove())
         {
            // Cleanup runs before the entry leaves the list, and n is stepped back so the entry
            // shifted into slot n is still checked.
            _npcList[n].Cleanup();
            _npcList[n] = (BaseNPC)null;
            _npcList.RemoveAt(n);
            hasNpcDestroyed = true;
            n--;
         }
         n++;
      }
      
      if (hasNpcDestroyed)
      {
         // Forces at most one collection per frame, and only in frames where an NPC was removed.
         System.GC.Collect();
      }
      n = 0;
      while (n < _npcList.Count)
      {
         // Runs after removal, so only NPCs still in the list are ticked.
         _npcList[n].UpdateBossFrame();
         n++;
      }
      
      UpdateNPCGenerator();
      
      // The next non-immediate creation after this point starts a new stagger chain and is built
      // at once.
      _autoDealyTime = 0;
   }
   
   
   /// <summary>
   /// Shrinks both edges by velocity times deltaTime; edges at 0 and 1000 with velocity 50 and
   /// deltaTime 0.02 become 1 and 999. Once the player's x is outside the range, the generator
   /// stops and flushes every queued NPC to that side.
   /// </summary>
   private void UpdateNPCGenerator(){
      if (!_npcGeneratorActive){
         return ;
      }
      
      // The check runs before the shrink, so the frame that makes the edges cross finishes
      // normally and the next active update throws, unless the player has left the range first.
      if (_npcGenerateLeftX >= _npcGenerateRightX){
         throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
      }
      
      _npcGenerateLeftX += _npcGenerateShrinkVelocity * UnityEngine.Time.deltaTime;
      _npcGenerateRightX -= _npcGenerateShrinkVelocity * UnityEngine.Time.deltaTime;
      UnityEngine.Vector3 pos = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
      if (pos.x > _npcGenerateRightX){
         // The generator is cleared before the flush, so this branch runs once per activation.
         _npcGeneratorActive = false;
         MonoBasicLevel.levelManager.GetNpcManager().GenerateAllRemainedNPC(true);
      }
      else if (pos.x < _npcGenerateLeftX){
         _npcGeneratorActive = false;
         MonoBasicLevel.levelManager.GetNpcManager().GenerateAllRemainedNPC(false);
      }
   }
   
   public virtual void DrawGizmos()
   {
      // Draws both edges as red vertical lines from y 0 to the screen height; they are drawn
      // whether or not the generator is active.
      UnityEngine.Gizmos.color = UnityEngine.Color.red;
      UnityEngine.Gizmos.DrawLine(new UnityEngine.Vector3(_npcGenerateRightX, 0, 0), new UnityEngine.Vector3(_npcGenerateRightX, GlobalVars.GetScreenHeightForAspect(), 0));
      UnityEngine.Gizmos.DrawLine(new UnityEngine.Vector3(_npcGenerateLeftX, 0, 0), new UnityEngine.Vector3(_npcGenerateLeftX, GlobalVars.GetScreenHeightForAspect(), 0));
   }
   
   /// <summary>
   /// The six overloads at this point fix different CreateNPCInternal arguments. The public ones
   /// draw a fresh id from GetNewGeneratorSequenceID, while the protected ones take the caller's
   /// nodeID. Only this one lets the caller choose immediate.
   /// </summary>
   public virtual int CreateNPC(int npcID, int pos_x, int pos_y, bool skipBorn, List<int> eliteTypeList, List<int> dropList, bool immediate, int uniqueID)
   {
      return CreateNPCInternal(npcID, pos_x, pos_y, skipBorn, GetNewGeneratorSequenceID(), eliteTypeList, dropList, null, null, null, immediate, false, uniqueID);
   }
   
   /// <summary>
   /// Staggered, with no equipment and no mirroring.
   /// </summary>
   public virtual int CreateNPC(int npcID, int pos_x, int pos_y, bool skipBorn, List<int> eliteTypeList, List<int> dropList, int uniqueID)
   {
      return CreateNPCInternal(npcID, pos_x, pos_y, skipBorn, GetNewGeneratorSequenceID(), eliteTypeList, dropList, null, null, null, false, false, uniqueID);
   }
   
   /// <summary>
   /// Always bypasses the stagger; the caller supplies the node id and mirror flag.
   /// </summary>
   protected virtual int CreateNPCImmediate(int npcID, int pos_x, int pos_y, bool skipBorn, int nodeID, List<int> eliteTypeList, List<int> dropList, bool mirror, int uniqueID)
   {
      return CreateNPCInternal(npcID, pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, null, null, null, true, mirror, uniqueID);
   }
   
   /// <summary>
   /// Same arguments as CreateNPCImmediate, but staggered.
   /// </summary>
   protected virtual int CreateNPCUnlocked(int npcID, int pos_x, int pos_y, bool skipBorn, int nodeID, List<int> eliteTypeList, List<int> dropList, bool mirror, int uniqueID)
   {
      return CreateNPCInternal(npcID, pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, null, null, null, false, mirror, uniqueID);
   }
   
   /// <summary>
   /// Uses the caller's node id, is staggered and never mirrored.
   /// </summary>
   protected virtual int CreateNPC(int npcID, int pos_x, int pos_y, bool skipBorn, int nodeID, List<int> eliteTypeList, List<int> dropList, int uniqueID)
   {
      return CreateNPCInternal(npcID, pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, null, null, null, false, false, uniqueID);
   }
   
   /// <summary>
   /// The only public overload that passes equipment lists.
   /// </summary>
   public virtual int CreateNPC(int npcID, int pos_x, int pos_y, bool skipBorn, List<int> eliteTypeList, List<int> dropList, List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, int uniqueID)
   {
      return CreateNPCInternal(npcID, pos_x, pos_y, skipBorn, GetNewGeneratorSequenceID(), eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, false, false, uniqueID);
   }
   
   /// <summary>
   /// Builds an NPC at once or queues it. A queued request returns the meta's runtime id, a built
   /// one returns the NPC's element id, and 0 means nothing was built.
   /// </summary>
   protected virtual int CreateNPCInternal(int npcID, int pos_x, int pos_y, bool skipBorn, int nodeID, List<int> eliteTypeList, List<int> dropList, List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool immediate, bool mirror, int uniqueID)
   {
      if (!immediate)
      {
         _autoDealyTime += MANUAL_CALL_IN;
         // Trace with MANUAL_CALL_IN 0.1. The first non-immediate call after a reset raises the
         // stagger from 0 to 0.1, 0.1 - 0.1 is 0 and the NPC is built now. The second raises it to
         // 0.2 and is queued for now + 0.2, and the third for now + 0.3. Immediate calls neither
         // read nor raise the stagger.
         if (_autoDealyTime - MANUAL_CALL_IN != 0)
         {
            float now = UnityEngine.Time.time;
            ToCreateNPCMeta meta = new ToCreateNPCMeta(now + _autoDealyTime, npcID, pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, mirror, uniqueID);
            _createList.Add(meta);
            _addNewNPCInFuture = true;
            return meta.GetRuntimeID();
         }
      }
      // While the spot is blocked, the position jumps by a random offset within radius 100,
      // truncated to int, with each jump starting from the last; x 500 with an offset of 37.8
      // becomes 537.
      while (CollisionManager.IsBlockedByAnyAt((float)pos_x, (float)pos_y)){
         UnityEngine.Vector2 randomOffset = UnityEngine.Random.insideUnitCircle * (float)100;
         pos_x = (int)(pos_x + randomOffset.x);
         pos_y = (int)(pos_y + randomOffset.y);
         // The re-pick is logged only when signature logging is on.
         if (GlobalVars.IsSignatureLogEnabled)
         {
            SuperDebug.Log(9, "***********************RePick***********************");
         }
      }
      
      if (!CollisionManager.IsBlockedByAnyAt((float)pos_x, (float)pos_y))
      {
         BaseNPC npc = null;
		 
		 // npcID is matched exactly against the NPCData constants to pick the class. Each branch
		 // loads its own model and passes the same arguments, with true fixed in the same slot.
		 // Ids not listed throw INVALID_STATE_EXCEPTION, so a new kind needs its own branch here.
		 if (npcID == NPCData.Npc01Id)
		 {
			npc = new MeleeNpc((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc01Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc10Id)
		 {
			npc = new ArcherNpc((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc10Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc20Id)
		 {
			npc = new MeleeNpc2((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc20Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc30Id)
		 {
			npc = new DashNpc((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc30Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc40Id)
		 {
			npc = new NPC_40((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc40Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc50Id)
		 {
			npc = new NPC_50((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc50Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc60Id)
		 {
			npc = new NPC_60((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc60Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc70Id)
		 {
			npc = new MoleNpc((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc70Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc80Id)
		 {
			npc = new NpcEntity((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc80Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc90Id)
		 {
			npc = new NPC_90((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc90Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc100Id)
		 {
			npc = new NpcStatProvider((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc100Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc110Id)
		 {
			npc = new ArcherNpc2((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc110Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc120Id)
		 {
			npc = new ExplosiveNpc((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc120Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc130Id)
		 {
			npc = new NPC_130((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc130Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc140Id)
		 {
			npc = new NPC_140((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc140Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc150Id)
		 {
			npc = new WheeledNpc((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc150Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc160Id)
		 {
			npc = new BombCarNpc((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc160Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc170Id)
		 {
			npc = new RunnerCarNpc((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc170Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc180Id)
		 {
			npc = new AirborneNpc((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc180Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc190Id)
		 {
			npc = new NPC_190((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc190Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc200Id)
		 {
			npc = new NPC_200((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc200Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc210Id)
		 {
			npc = new NPC_210((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc210Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc220Id)
		 {
			npc = new NPC_220((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc220Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc230Id)
		 {
			npc = new NPC_230((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc230Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc240Id)
		 {
			npc = new ArcherNpc3((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc240Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc250Id)
		 {
			npc = new HealingNpc((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc250Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc260Id)
		 {
			npc = new WeakeningNpc((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc260Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc270Id)
		 {
			npc = new TwinJetFighter((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc270Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc280Id)
		 {
			npc = new NPC_280((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc280Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc290Id)
		 {
			npc = new JetAttackNPC((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc290Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc300Id)
		 {
			npc = new NPC_300((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc300Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc310Id)
		 {
			npc = new EyeEffectNpc((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc310Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc320Id)
		 {
			npc = new BanelingCallerNpc((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc320Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc330Id)
		 {
			npc = new BanelingSplitCallerNpc((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc330Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc340Id)
		 {
			npc = new ShieldLaserNpc((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc340Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc350Id)
		 {
			npc = new NPC_350((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc350Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc360Id)
		 {
			npc = new NPC_360((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc360Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc370Id)
		 {
			npc = new NPC_370_Girl((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc370Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc370Fox0Id)
		 {
			npc = new NPC_370_Fox0((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc370Fox0Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc370Fox1Id)
		 {
			npc = new NPC_370_Fox1((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc370Fox1Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else if(npcID == NPCData.Npc370Fox2Id)
		 {
			npc = new NPC_370_Fox2((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset(NPCData.GetModelPath(NPCData.Npc370Fox2Id)), pos_x, pos_y, skipBorn, nodeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, true, mirror, uniqueID);
		 }
		 else
		 {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		 }
		 
		 
         // Runs on each built NPC before the health gizmo is attached and before it joins the
         // list.
         npc.PrepareBoss();
         if (GlobalVars.IsShadowEnabled)
         {
            // The health display is attached only when GlobalVars.IsShadowEnabled is set.
            MonoGizmoManager.GetInstance().StickNPCHealth(npc);
         }
         if (npc != null)
         {
            // Added before the callbacks run, so a callback that reads the live list finds the new
            // NPC; callback return values are ignored.
            _npcList.Add(npc);
            System.Int32 i = 0;
            while (i < _allNPCCallbacks.Count)
            {
               object cbRtn = _allNPCCallbacks[i].Call(new object[] { npc });
               i++;
            }
            
            // Runs after each add, with the new NPC counted.
            ObstaclecheckSpawnCountChange();
            return npc.GetElementID();
         }
      } 
      else 
      {
         // Nothing is built, and 0 is returned below.
         SuperDebug.Log(9, "Warning , npc create ignored due to barrier collision");
      }
      
      return 0;
   }
   
   
   /// <summary>
   /// A count of 1 to 3 zooms in, a count above 5 zooms out, and 0, 4 or 5 leaves the camera alone;
   /// the third NPC zooms in, the sixth zooms out.
   /// </summary>
   private void ObstaclecheckSpawnCountChange(){
      if (_npcList.Count > 0){
         if (_npcList.Count < 4){
            MonoBasicLevel.levelManager.GetPlayer().GetCameraController().ZoomInChangeCamera();
            return ;
         }
      }
      if (_npcList.Count > 5){
         MonoBasicLevel.levelManager.GetPlayer().GetCameraController().ZoomOutResetCamera();
      }
   }
   
   /// <summary>
   /// Queues at now + delayTime with a fresh sequence id, bypassing the stagger. Because the due
   /// check is strict, a delay of 0 waits until Time.time has advanced. The returned runtime id is
   /// what IsNPCPending looks up in the queue.
   /// </summary>
   public virtual int ScheduleNPC(int npcID, int pos_x, int pos_y, float delayTime, bool skipBorn, List<int> eliteTypeList, List<int> dropList, List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool mirror, int uniqueID)
   {
      float now = UnityEngine.Time.time;
      ToCreateNPCMeta meta = new ToCreateNPCMeta(now + delayTime, npcID, pos_x, pos_y, skipBorn, GetNewGeneratorSequenceID(), eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, mirror, uniqueID);
      _createList.Add(meta);
      _addNewNPCInFuture = true;
      return meta.GetRuntimeID();
   }
   
   public virtual void SetGeneratorRange(float left_x, float right_x, float shrinkVelocity)
   {
      // Rejects left > right and a shrink velocity that is negative or NaN, since >= is false for
      // NaN. Equal edges pass here, but the next generator update throws on them. Any active range
      // is replaced.
      if (left_x > right_x || !(shrinkVelocity >= 0)){
         throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
      }
      
      _npcGenerateLeftX = left_x;
      _npcGenerateRightX = right_x;
      _npcGenerateShrinkVelocity = shrinkVelocity;
      _npcGeneratorActive = true;
   }
   
   /// <summary>
   /// Returns the manager's own list, not a copy; it shrinks during UpdateNPCs, and changes made by
   /// a caller change the manager's list.
   /// </summary>
   public virtual System.Collections.Generic.List<BaseNPC> GetNPCList(){
      return _npcList;
   }
   
   /// <summary>
   /// Shallow copy: a new list holding the same NPC objects, so a caller can iterate it while
   /// UpdateNPCs removes entries from the original.
   /// </summary>
   public virtual System.Collections.Generic.List<BaseNPC> CopyNPCList()
   {
      System.Collections.Generic.List<BaseNPC> retVal = new System.Collections.Generic.List<BaseNPC>();
      for (int i = 0; i < _npcList.Count; i++)
      {
         retVal.Add(_npcList[i]);
      }
      return retVal;
   }
   
   /// <summary>
   /// Linear search by element id over live NPCs only; it returns the first match, queued requests
   /// are never found, and it returns null when nothing matches.
   /// </summary>
   public virtual BaseNPC FindNPCById(int sequenceID)
   {
      int i = 0;
      while (i < _npcList.Count)
      {
         if (_npcList[i].GetElementID() == sequenceID)
         {
            return _npcList[i];
         }
         i++;
      }
      
      return (BaseNPC)null;
   }
   
   /// <summary>
   /// Candidates are busy, not always targetable, not immune to knockback and not disappearing.
   /// Random.Range with int bounds excludes the upper bound, so any index from 0 to Count - 1 can
   /// come up. Returns null when there is no candidate.
   /// </summary>
   public virtual BaseNPC PickRandomAvailableNPC()
   {
      System.Collections.Generic.List<BaseNPC> retArray = new System.Collections.Generic.List<BaseNPC>();
      int i = 0;
      while (i < _npcList.Count){
         if (_npcList[i].IsBusy()){
            if (!_npcList[i].IsAlwaysTargetable() && !_npcList[i].IsImmuneToKnockback()){
               if (!_npcList[i].IsDisappearing()){
                  retArray.Add(_npcList[i]);
               }
            }
         }
         i++;
      }
      
      BaseNPC retVal = null;
      if (retArray.Count > 0){
         i = UnityEngine.Random.Range(0, retArray.Count);
         while (!retArray[i].IsBusy()){
            i = UnityEngine.Random.Range(0, retArray.Count);
         }
         
         retVal = retArray[i];
      }
      else 
      {
         retVal = (BaseNPC)null;
      }
      return retVal;
   }
   
   public virtual BaseNPC PickRandomNPC()
   {
      // Candidates are busy and not disappearing; returns null when there is none.
      System.Collections.Generic.List<BaseNPC> retArray = new System.Collections.Generic.List<BaseNPC>();
      foreach (BaseNPC npc in _npcList){
         if (npc.IsBusy()){
            if (!npc.IsDisappearing()){
               retArray.Add(npc);
            }
         }
      }
      
      return retArray.Count == 0 ? null : retArray[UnityEngine.Random.Range(0, retArray.Count)];
   }
   
   public virtual BaseNPC PickRandomNPCExcept(int excludeId)
   {
      // Same filter as PickRandomNPC, also leaving out the NPC whose element id equals excludeId.
      System.Collections.Generic.List<BaseNPC> retArray = new System.Collections.Generic.List<BaseNPC>();
      foreach (BaseNPC npc in _npcList){
         if (npc.IsBusy()){
            if (!npc.IsDisappearing() && npc.GetElementID() != excludeId){
               retArray.Add(npc);
            }
         }
      }
      
      return retArray.Count == 0 ? null : retArray[UnityEngine.Random.Range(0, retArray.Count)];
   }
   
   
   private int GetNewGeneratorSequenceID() {
      // Pre-increments, so the first id is 1 OR TypeTag3 and the next is 2 OR TypeTag3.
      return (_sequenceID += 1) | LevelConstants.TypeTag3;
   }
   
   /// <summary>
   /// The first live NPC with the id decides at once: true unless it is killed or disappearing.
   /// Otherwise a queued entry with that runtime id gives true; anything else gives false.
   /// </summary>
   public virtual bool IsNPCPending(int sequenceID){
      int i = 0;
      while (i < _npcList.Count)
      {
         if (_npcList[i].GetElementID() == sequenceID)
         {
            if (_npcList[i].IsKilled() || _npcList[i].IsDisappearing())
            {
               return false;
            }
            else 
            {
               return true;
            }
         }
         i++;
      }
      
	  // Reached only when no live NPC has the id.
	  i = 0;
      while (i < _createList.Count){
         if (_createList[i].GetRuntimeID() == sequenceID){
            return true;
         }
         i++;
      }
      
      
      return false;
   }
   
   /// <summary>
   /// Checks live NPCs only and is true just for a busy match; queued requests give false.
   /// </summary>
   public virtual bool IsNPCActive(int sequenceID)
   {
      int i = 0;
      while (i < _npcList.Count)
      {
         if (_npcList[i].GetElementID() == sequenceID)
         {
            if (_npcList[i].IsBusy())
            {
               return true;
            }
            return false;
         }
         i++;
      }
      
      return false;
   }
   
   public virtual void ActivateAllNPCs()
   {
      // Covers only NPCs live now; NPCs created later are not activated here.
      foreach (BaseNPC npc in _npcList)
      {
         npc.SetActivated(true);
         npc.StopAttack();
         npc.SetAttackTarget((Combat.IHitInfoProvider)MonoBasicLevel.levelManager.GetPlayer());
      }
      
   }
   
   /// <summary>
   /// Compares GetHitForce() of each NPC's target with targetId; matching NPCs lose their target,
   /// and NPCs without a target are skipped.
   /// </summary>
   public virtual void ClearAttackTarget(int targetId)
   {
      foreach (BaseNPC npc in _npcList)
      {
         if (npc.GetAttackTarget() != null)
         {
            if (npc.GetAttackTarget().GetHitForce() == targetId)
            {
               npc.SetAttackTarget((Combat.IHitInfoProvider)null);
            }
         }
      }
      
   }
   
   /// <summary>
   /// Counts live NPCs that are not killed, not disappearing and not searching, plus every queued
   /// entry; 4 live NPCs with one killed and one searching, plus 3 queued, give 5.
   /// </summary>
   public virtual int CountNPCs()
   {
      int ret = 0;
      int i = 0;
      while (i < _npcList.Count)
      {
         if (!_npcList[i].IsKilled())
         {
            if (!_npcList[i].IsDisappearing())
            {
               if (!_npcList[i].GetIsNPCSearchingEnemy())
               {
                  ret++;
               }
            }
         }
         i++;
      }
      
      i = 0;
      while (i < _createList.Count)
      {
         ret++;
         i++;
      }
      
      return ret;
   }
   
   /// <summary>
   /// Same filter as CountNPCs, summing GetStarCount instead of counting; queued requests add
   /// nothing.
   /// </summary>
   public virtual int SumNPCValues()
   {
      int ret = 0;
      System.Int32 i = 0;
      while (i < _npcList.Count)
      {
         if (!_npcList[i].IsKilled())
         {
            if (!_npcList[i].IsDisappearing())
            {
               if (!_npcList[i].GetIsNPCSearchingEnemy())
               {
                  ret = (int)(ret + _npcList[i].GetStarCount());
               }
            }
         }
         i++;
      }
      
      return ret;
   }
   
   /// <summary>
   /// Same filter as CountNPCs. Only NPC_40 and ShieldLaserNpc add their current shield hp; other
   /// NPCs and queued requests add 0.
   /// </summary>
   public virtual int SumShieldHp()
   {
      int ret = 0;
      for (int i = 0; i < _npcList.Count; i++)
      {
         if (!_npcList[i].IsKilled())
         {
            if (!_npcList[i].IsDisappearing() && !_npcList[i].GetIsNPCSearchingEnemy())
            {
               if ((_npcList[i] as NPC_40) != null)
               {
                  ret = (int)(ret + (_npcList[i] as NPC_40).GetShieldHp().GetCurrent());
               }
               else if ((_npcList[i] as ShieldLaserNpc) != null)
               {
                  ret = (int)(ret + (_npcList[i] as ShieldLaserNpc).GetShieldHp().GetCurrent());
               }
            }
         }
         
      }
      
      return ret;
   }
   
   /// <summary>
   /// After storing the callback, runs it once on each live NPC; later NPCs reach it through
   /// CreateNPCInternal. Registering the same callback twice stores two entries, so it runs twice
   /// per NPC.
   /// </summary>
   public virtual void AddNPCCallback(Boo.Lang.ICallable cb)
   {
      _allNPCCallbacks.Add(cb);
      for (int i = 0; i < _npcList.Count; i++)
      {
         object cbRtn = cb.Call(new object[] { _npcList[i] });
      }
   }
   
   public virtual bool RemoveNPCCallback(Boo.Lang.ICallable cb) {
      // List.Remove drops only the first equal entry and returns false when there is none.
      return _allNPCCallbacks.Remove(cb);
   }
   
   public virtual void RefreshNPCs()
   {
      // The first 5 live NPCs in list order get hideEffect. Every live NPC is scored at its
      // position, has its attack stopped and is marked for destruction; actual removal is left to
      // UpdateNPCs, and queued requests are untouched.
      int hideCount = 5;
      int i = 0;
      while (i < _npcList.Count){
         MonoBasicLevel.levelManager.GetLevelScorer().CalculateStarCount(_npcList[i].GetPosition());
         if (hideCount > 0)
         {
            _npcList[i].hideEffect();
            hideCount--;
         }
         _npcList[i].StopAttack();
         _npcList[i].NPCNeedDestroyed();
         i++;
      }
   }

   /// <summary>The kinds of NPC this level will bring out: those waiting to be created and those already out.</summary>
   public virtual int[] GetNPCSpawnConfig()
   {
      // Pending kinds come first, masked with TYPE_ID_MASK, then live kinds as GetNpcType gives
      // them. Contains drops repeats and keeps first-seen order, and the array is empty when both
      // lists are empty.
      List<int> ids = new List<int>();
      foreach (ToCreateNPCMeta meta in _createList)
         if (!ids.Contains(meta.GetTypeID() & EntityData.TYPE_ID_MASK)) ids.Add(meta.GetTypeID() & EntityData.TYPE_ID_MASK);
      foreach (BaseNPC npc in _npcList)
         if (!ids.Contains(npc.GetNpcType())) ids.Add(npc.GetNpcType());
      return ids.ToArray();
   }

   /// <summary>
   /// The player has left the generator range: every NPC still waiting is created now, on the
   /// side the player went to.
   /// </summary>
   public virtual void GenerateAllRemainedNPC(bool toRight)
   {
      // Copying and then clearing before any creation means every entry is built now with
      // immediate set, whatever its scheduled time, and none is left queued.
      List<ToCreateNPCMeta> remained = new List<ToCreateNPCMeta>(_createList);
      _createList.Clear();
      foreach (ToCreateNPCMeta meta in remained)
      {
         // Going right, bornX is raised to at least the right edge; going left, it is lowered to
         // at most the left edge. With the right edge at 900, bornX 300 becomes 900 and 1200 stays
         // 1200.
         int bornX = toRight ? (int)System.Math.Max(meta.GetBornX(), _npcGenerateRightX) : (int)System.Math.Min(meta.GetBornX(), _npcGenerateLeftX);
         CreateNPCInternal(meta.GetTypeID() & EntityData.TYPE_ID_MASK, bornX, (int)meta.GetBornZ(), meta.IsSkipBorn(), meta.GetRuntimeID(), meta.GetEliteTypeList(), meta.GetDropList(), meta.GetEquipTypeList(), meta.GetEquipIDList(), meta.GetEquipLevelList(), true, meta.IsMirror(), meta.GetUniqueID());
      }
   }

   /// <summary>The living NPC nearest to the one with the given id, that one excluded.</summary>
   public virtual BaseNPC FindClosestNpc(int sequenceID)
   {
      BaseNPC from = FindNPCById(sequenceID);
      // Returns null when no live NPC has the id.
      if (from == null) return null;
      BaseNPC closest = null;
      float minDistance = float.MaxValue;
      foreach (BaseNPC npc in _npcList)
      {
         // The strict comparison below keeps the earlier of equal distances; the result is null
         // when no other living NPC exists.
         if (npc == from || npc.IsKilled() || npc.IsDisappearing()) continue;
         float distance = UnityEngine.Vector3.Distance(npc.GetPosition(), from.GetPosition());
         if (distance < minDistance)
         {
            minDistance = distance;
            closest = npc;
         }
      }
      return closest;
   }

   /// <summary>The living enemy nearest to the player, for the evil king's eye to mark.</summary>
   public virtual BaseNPC GetNPCForMark()
   {
      UnityEngine.Vector3 playerPos = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
      BaseNPC nearest = null;
      float minDistance = float.MaxValue;
      foreach (BaseNPC npc in _npcList)
      {
         // NPCs for which IsPlayer is true are skipped; the earlier of equal distances wins, and
         // the result is null when no candidate remains.
         if (npc.IsKilled() || npc.IsDisappearing() || npc.IsPlayer()) continue;
         float distance = UnityEngine.Vector3.Distance(npc.GetPosition(), playerPos);
         if (distance < minDistance)
         {
            minDistance = distance;
            nearest = npc;
         }
      }
      return nearest;
   }

   /// <summary>
   /// A monster the scene brings in at once: a fire one (kind 50) or a plain one (kind 60) with
   /// the given drops.
   /// </summary>
   public virtual int CreateSceneMonster(UnityEngine.Vector3 position, List<int> dropList, bool fire)
   {
      // Built at once with skipBorn set, x from position.x and z passed as the y argument, with no
      // elite or equipment lists and a unique id of 0.
      return CreateNPCInternal(fire ? NPCData.Npc50Id : NPCData.Npc60Id, (int)position.x, (int)position.z, true, GetNewGeneratorSequenceID(), null, dropList, null, null, null, true, false, 0);
   }

   /// <summary>A flying monster (kind 330) crossing the level from x at depth z.</summary>
   public virtual NPC330Flight CreateFlight330(int x, int z, int ownerID, float speedX, float lifetime)
   {
      // Delegated to the dynamic object manager; the result is not put in _npcList, so UpdateNPCs
      // neither culls nor ticks it.
      return MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc330Flight(x, z, ownerID, speedX, lifetime);
   }

   public virtual List<BaseNPC> GetList()
   {
      return GetNPCList();
   }

   /// <summary>
   /// Returns the live NPC as a Combat.IComboChain, or null when none has the id.
   /// </summary>
   public virtual Combat.IComboChain FindNpc(int sequenceID)
   {
      return FindNPCById(sequenceID);
   }

   /// <summary>Brings an NPC out at once (no creation delay).</summary>
   public virtual int SpawnNpc(int npcID, int pos_x, int pos_y, bool skipBorn, List<int> eliteTypeList, List<int> dropList, int uniqueID)
   {
      // Uses a fresh sequence id and bypasses the stagger, with no equipment and no mirroring.
      return CreateNPCInternal(npcID, pos_x, pos_y, skipBorn, GetNewGeneratorSequenceID(), eliteTypeList, dropList, null, null, null, true, false, uniqueID);
   }
}
