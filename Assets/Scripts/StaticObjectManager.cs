/*
 * Owns every static level object (containers, goods, barriers, areas and buff items) in five typed
 * lists, builds each one under a child of one of two instantiated prefab roots, and gives it a
 * packed entity id. The per-frame entry point is CullOutOfRange, which first releases destroyed or
 * far-away objects, then ticks the survivors, then advances the shrinking container window. That
 * window is armed by StartContainerGenerator; when the player leaves it, one last container is
 * placed just off screen. Ids from GenerateEntityId carry a category that
 * RetrieveStaticObjectFromEntityIndex decodes to pick which list to search. The Load and
 * AddInactive methods take ids from the caller instead, and UpdateAllActivity later marks objects
 * local again.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StaticObjectManager  {
	/// <summary>
	/// Counter shared by every category. It starts at 0 and is incremented before use, so the first
	/// id carries sequence 1.
	/// </summary>
	private int	_sequenceID;
	private List<BaseArea> _areaList;
	private List<BaseBarrier> _barrierList;
	private List<BaseContainer> _containerList;
	private List<BaseGood> _goodList;
	private List<BaseItem> _itemBuffList;
	/// <summary>
	/// Root built from the main prefab. Containers, goods, areas and Barrier_01 find their child
	/// transforms under it by prefab name.
	/// </summary>
	private GameObject _staticObjectView;
	/// <summary>
	/// Root built from the item prefab. Buff items and the invisible and iceberg barriers find
	/// their child transforms under it.
	/// </summary>
	private GameObject _itemObjectView;
	
	/// <summary>
	/// Left and right x edges of the container window; both move inward each tick by the shrink
	/// velocity times the frame time.
	/// </summary>
	private float	_containerGenerateLeftX;
	private float	_containerGenerateRightX;
	private float	_containerGenerateShrinkVelocity;
	/// <summary>
	/// True only between StartContainerGenerator and the tick on which the player is found outside
	/// the window.
	/// </summary>
	private bool		_containerGeneratorActive = false;

	[System.NonSerialized]
	private static int STATIC_OBJECT_SEQUENCE_DIGIT = 16;

	/// <summary>
	/// Both prefab roots must exist before any Add or Load call, because every object constructor
	/// is given a child transform found under one of them.
	/// </summary>
	public StaticObjectManager(){
		_areaList = new List<BaseArea>();
		_barrierList = new List<BaseBarrier>();
		_containerList = new List<BaseContainer>();
		_goodList = new List<BaseGood>();
		_itemBuffList = new List<BaseItem>();
		_staticObjectView = GameObject.Instantiate(AssetBundleDataV2.LoadAsset(StaticObjectData.STATIC_OBJECT_MAIN_NAME) as GameObject) as GameObject;
		_itemObjectView = GameObject.Instantiate(AssetBundleDataV2.LoadAsset(StaticObjectData.STATIC_OBJECT_ITEM_NAME) as GameObject) as GameObject;
		Initialize();
	}

	/// <summary>
	/// Resets the container window to an inactive zero state and runs BaseItem's static setup once
	/// per manager.
	/// </summary>
	private void Initialize(){
		_containerGenerateLeftX = 0;
		_containerGenerateRightX = 0;
		_containerGenerateShrinkVelocity = 0;
		_containerGeneratorActive = false;
		BaseItem.Init();
	}
	
	/// <summary>
	/// i++ and i-- cancel out, so i stays 0. Each pass releases the first element and removes it,
	/// until the list is empty. Lists are cleared in the order containers, goods, barriers, areas,
	/// items.
	/// </summary>
	public void DestroyAll(){
		for(int i=0; i<_containerList.Count; i++,i--){
			_containerList[i].Release();
			_containerList[i] = null;
			_containerList.RemoveAt(i);
		}
		for(int i=0; i<_goodList.Count; i++,i--){
			_goodList[i].Release();	
			_goodList[i] = null;
			_goodList.RemoveAt(i);
		}
		for(int i=0; i<_barrierList.Count; i++,i--){
			_barrierList[i].Release();
			_barrierList[i] = null;
			_barrierList.RemoveAt(i);
		}
		for(int i=0; i<_areaList.Count; i++,i--){
			_areaList[i].Release();
			_areaList[i] = null;
			_areaList.RemoveAt(i);
		}
		for(int i=0; i<_itemBuffList.Count; i++,i--){
			_itemBuffList[i].Release();
			_itemBuffList[i] = null;
			_itemBuffList.RemoveAt(i);
		}
		
		// Only the main root reference is cleared here; _itemObjectView keeps its reference.
		_staticObjectView = null;
	}

	//map manager
	//1. release objects that are destroyed or farther than LevelConstants.ReferenceWidth outside the player's bounds
	//2. trigger garbage collection
	public void CullOutOfRange(){
		// The keep range is the level manager's left/right bounds widened by one ReferenceWidth on
		// each side. Example: bounds 200 to 1000 with width 800 keeps x from -600 to 1800.
		float leftX = MonoBasicLevel.levelManager.GetLeftX() - LevelConstants.ReferenceWidth;
		float rightX = MonoBasicLevel.levelManager.GetRightX() + LevelConstants.ReferenceWidth;
		// Set whenever any list loses an element, so a forced collection runs only on frames that
		// actually released something.
		bool hasRemoved = false;
		//destroy containers
		for(int i=0; i<_containerList.Count; i++){
			// Written as !(x <= rightX) rather than x > rightX, so a NaN position also fails the
			// range test and is culled.
			if(_containerList[i].IsDestroyed() || 
					_containerList[i].GetPosition().x < leftX ||
					!(_containerList[i].GetPosition().x <= rightX) ){
				_containerList[i].Release();
				_containerList[i] = null;
				// i-- undoes the loop's increment after RemoveAt shifts later elements down, so
				// the element now at index i is not skipped.
				_containerList.RemoveAt(i); hasRemoved = true; i--;
			}
		}
		//destroy goods
		for(int i=0; i<_goodList.Count; i++){
			if(_goodList[i].IsDestroyed() ||
					_goodList[i].GetPosition().x < leftX ||
					!(_goodList[i].GetPosition().x <= rightX)){
				// Money and equipment goods that still exist are kept even when out of range, so
				// drops the player has moved away from stay collectable. Only a destroyed good of
				// these classes is released.
				if(!_goodList[i].IsDestroyed() && EntityClassifier.IsOfClass(_goodList[i].GetClass(), new int[]{EntityData.ENTITY_ID_GOOD_MONEY, EntityData.ENTITY_ID_EQUIPMENT})){
					continue;
				}else{
					_goodList[i].Release();	
					_goodList[i] = null;
					_goodList.RemoveAt(i); hasRemoved = true; i--;
				}
			}
		}
		//destroy barriers
		for(int i=0; i<_barrierList.Count; i++){
			if(_barrierList[i].IsDestroyed() ||
					_barrierList[i].GetPosition().x < leftX ||
					!(_barrierList[i].GetPosition().x <= rightX) ){
				_barrierList[i].Release();
				_barrierList[i] = null;
				_barrierList.RemoveAt(i); hasRemoved = true; i--;
			}
		}
		//destroy areas
		for(int i=0; i<_areaList.Count; i++){
			// Areas and items are culled only once destroyed; their position is never checked.
			if(_areaList[i].IsDestroyed()){
				_areaList[i].Release();
				_areaList[i] = null;
				_areaList.RemoveAt(i); hasRemoved = true; i--;
			}
		}
		//destroy item
		for(int i=0; i<_itemBuffList.Count; i++){
			if(_itemBuffList[i].IsDestroyed()){
				_itemBuffList[i].Release();
				_itemBuffList[i] = null;
				_itemBuffList.RemoveAt(i); hasRemoved = true; i--;
			}
		}

		// Collection runs before ticking, so it happens at most once per frame.
		if(hasRemoved) System.GC.Collect();
		//tick
		for(int i=0; i<_containerList.Count; i++){ _containerList[i].Tick(); }
		for(int i=0; i<_goodList.Count; i++){ _goodList[i].Tick(); }
		for(int i=0; i<_barrierList.Count; i++){ _barrierList[i].Tick(); }
		for(int i=0; i<_areaList.Count; i++){ _areaList[i].Tick(); }
		for(int i=0; i<_itemBuffList.Count; i++){ _itemBuffList[i].Tick(); }
		
		// The window update comes last, so a container it places is first ticked on the next
		// frame.
		UpdateContainerGenerate();
	}

	// Once the player leaves the container window, one last container is placed just beyond the
	// screen edge on the side the player went (right when toRight), at a random depth.
	public void TryStartGenerateBossCorridor(bool toRight){
		// x sits 100 units past the camera edge, and z is drawn at least 5 units inside both level
		// z bounds. The height is derived from depth as z times FieldOfViewTangent.
		float x = toRight ? MonoBasicLevel.levelManager.GetCameraRightEdge() + 100 : MonoBasicLevel.levelManager.GetCameraLeftEdge() - 100;
		float z = Random.Range(MonoBasicLevel.levelManager.GetLowerZ() + 5, MonoBasicLevel.levelManager.GetUpperZ() - 5);
		// The container gets an empty drop list and is interactive. AddRandomContainer clamps z
		// again and returns 0 without placing anything when the spot is blocked.
		AddRandomContainer(new Vector3(x, z * LevelConstants.FieldOfViewTangent, z), new List<int>(), true);
	}

	/// <summary>
	/// Keeps a depth at least 5 units inside both level bounds. Example: bounds 0 to 100 give the
	/// range 5 to 95, so 2 becomes 5 and 120 becomes 95. A NaN fails the first test and becomes the
	/// lower limit.
	/// </summary>
	public float ClampToLevel(float posY){
		if(!(posY >= MonoBasicLevel.levelManager.GetLowerZ() + 5)){
			posY = MonoBasicLevel.levelManager.GetLowerZ() + 5;
		}else if(!(posY <= MonoBasicLevel.levelManager.GetUpperZ() - 5)){
			posY = MonoBasicLevel.levelManager.GetUpperZ() - 5;
		}
		return posY;
	}

	/// <summary>
	/// Draws the two window edges as blue vertical lines from 0 to the screen height. Like any
	/// Gizmos call, it only shows when run during Unity's gizmo drawing pass.
	/// </summary>
	public void DrawGeneratorGizmos(){
		Gizmos.color = Color.blue;
		Gizmos.DrawLine(new Vector3(_containerGenerateRightX, 0, 0), new Vector3(_containerGenerateRightX, GlobalVars.GetScreenHeightForAspect(), 0));
		Gizmos.DrawLine(new Vector3(_containerGenerateLeftX, 0, 0), new Vector3(_containerGenerateLeftX, GlobalVars.GetScreenHeightForAspect(), 0));
	}

	/// <summary>
	/// Arms the window. Negative or NaN velocities and left greater than right throw. Equal edges
	/// pass here, but UpdateContainerGenerate requires left &lt; right on every active tick.
	/// </summary>
	public void StartContainerGenerator(float leftX, float rightX, float shrinkVelocity){
		if(leftX > rightX || !(shrinkVelocity >= 0)){ throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION); }
		_containerGenerateLeftX = leftX;
		_containerGenerateRightX = rightX;
		_containerGenerateShrinkVelocity = shrinkVelocity;
		_containerGeneratorActive = true;
	}
	/// <summary>
	/// Runs once per frame from CullOutOfRange and does nothing while the window is off.
	/// </summary>
	private void UpdateContainerGenerate(){
		if(!_containerGeneratorActive){ return; }
		
		// The check runs before this frame's shrink, so edges that meet or cross during one tick
		// only throw on the following tick, unless the player has left by then.
		if(!(_containerGenerateLeftX < _containerGenerateRightX)){ throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION); }
		// Example: edges 0 and 1000, velocity 50 and deltaTime 0.02 move to 1 and 999 this frame.
		_containerGenerateLeftX = _containerGenerateLeftX + _containerGenerateShrinkVelocity * Time.deltaTime;
		_containerGenerateRightX = _containerGenerateRightX - _containerGenerateShrinkVelocity * Time.deltaTime;
		
		Vector3 playerPos = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
		// Leaving past the right edge wins over the left check. The window turns off before the
		// corridor container is placed, so the placement happens only once.
		if(!(playerPos.x <= _containerGenerateRightX)){
			_containerGeneratorActive = false;
			MonoBasicLevel.levelManager.GetStaticObjectManager().TryStartGenerateBossCorridor(true);
		}else if(!(playerPos.x >= _containerGenerateLeftX)){
			_containerGeneratorActive = false;
			MonoBasicLevel.levelManager.GetStaticObjectManager().TryStartGenerateBossCorridor(false);
		}
	}

	/// <summary>
	/// Only the destination type is accepted; any other type throws. The return value is the new
	/// area's id as reported by GetHitForce.
	/// </summary>
	public int AddArea(int areaType, int posX, int posZ){
		BaseArea area = null;
		int entityId = GenerateEntityId(areaType);
		if(areaType == StaticObjectData.STATIC_OBJECT_TYPE_DESTINATION){ area = new Destination_01(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_DESTINATION)), posX, posZ, entityId); }
		else throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		if(area != null){ _areaList.Add(area); return area.GetHitForce(); }
		return 0;
	}

	public int	AddBarrier(int barrierType, int posX, int posZ){
		// A blocked spot returns 0 before an id is drawn, so rejected placements do not advance
		// the sequence.
		if(CollisionManager.IsBlockedAt((float)posX, (float)posZ) || CollisionManager.IsBlockedByAnyAt((float)posX, (float)posZ)) return 0;
		BaseBarrier barrier = null;
		//switch
		if(barrierType == StaticObjectData.STATIC_OBJECT_TYPE_BARRIER){ barrier = new Barrier_01(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_BARRIER)), posX, posZ, GenerateEntityId(barrierType)); }
		else if(barrierType == StaticObjectData.STATIC_OBJECT_TYPE_BARRIER_INVISIBLE){ barrier = new Barrier_Invisible(_itemObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_BARRIER_INVISIBLE)), posX, posZ, GenerateEntityId(StaticObjectData.STATIC_OBJECT_TYPE_BARRIER_INVISIBLE)); }
		else if(barrierType == StaticObjectData.STATIC_OBJECT_TYPE_BARRIER_ICEBERG){ barrier = new Barrier_Iceberg(_itemObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_BARRIER_ICEBERG)), posX, posZ, 999999, GenerateEntityId(StaticObjectData.STATIC_OBJECT_TYPE_BARRIER_INVISIBLE)); }
		else throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		//result
		if(barrier != null){ _barrierList.Add(barrier); return barrier.GetHitForce(); }
		// An iceberg gets a fixed maximum life of 999999 and takes its id from the invisible
		// barrier type. GenerateEntityId files that type under the barrier category, so lookups by
		// id search _barrierList.
		return 0;
	}
	/// <summary>
	/// Unlike AddBarrier, this skips the blocking check and returns the barrier object instead of
	/// its id.
	/// </summary>
	public BaseBarrier AddInvisibleBarrier(int posX, int posZ){
		BaseBarrier barrier = new Barrier_Invisible(_itemObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_BARRIER_INVISIBLE)), posX, posZ, GenerateEntityId(StaticObjectData.STATIC_OBJECT_TYPE_BARRIER_INVISIBLE));
		_barrierList.Add(barrier); return barrier;
	}
	/// <summary>
	/// The caller supplies the life, unlike AddBarrier's fixed value, and the blocking check is
	/// skipped as well.
	/// </summary>
	public BaseBarrier AddIcebergBarrier(int posX, int posZ, float maxLife){
		// The id comes from the invisible barrier type, for the same reason as in
		// AddBarrier.
		BaseBarrier barrier = new Barrier_Iceberg(_itemObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_BARRIER_ICEBERG)), posX, posZ, maxLife, GenerateEntityId(StaticObjectData.STATIC_OBJECT_TYPE_BARRIER_INVISIBLE));
		_barrierList.Add(barrier); return barrier;
	}
	public int AddContainer(int containerType, int posX, int posZ, List<int> goodDropList, bool interactive){
		// A terrain height of -1 means the container keeps the height its constructor gave it.
		return AddContainer(containerType, posX, posZ, goodDropList, interactive, -1f);
	}
	public int AddContainer(int containerType, int posX, int posZ, List<int> goodDropList, bool interactive, float terrainHeightY){
		// z is clamped before the blocking test, so the test and the object both use the clamped
		// depth.
		posZ = (int)ClampToLevel(posZ);
		//outlet
		if(CollisionManager.IsBlockedAt((float)posX, (float)posZ) || CollisionManager.IsBlockedByAnyAt((float)posX, (float)posZ)) return 0;
		BaseContainer container = null;
		//entity id
		int entityId = GenerateEntityId(containerType);
		//switch
		if(containerType == StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_01){ container = new Container_01(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_01)), posX, posZ, goodDropList, entityId, interactive); }
		else if(containerType == StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_02){ container = new Container_02(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_02)), posX, posZ, goodDropList, entityId, interactive); }
		else if(containerType == StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_03){ container = new Container_03(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_03)), posX, posZ, goodDropList, entityId, interactive); }
		else if(containerType == StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_DESK){ container = new Container_Desk(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_DESK)), posX, posZ, goodDropList, entityId, interactive); }
		else throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		//extra
		if(container != null){
			// Only a positive terrain height resets the container's y; zero and negative values,
			// including the -1 default, leave it as built.
			if(!(terrainHeightY <= 0)){
				float ret;ret=container.ResetPositionY(terrainHeightY);
			}
			// Returns the container's id, or 0 earlier when the spot was blocked.
			_containerList.Add(container); return container.GetHitForce();
		}
		return 0;
	}
	/// <summary>
	/// x and z are truncated to int and the container keeps its built height.
	/// </summary>
	public int AddDeskContainer(Vector3 pos, List<int> goodDropList, bool interactive){
		return AddContainer(StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_DESK, (int)pos.x, (int)pos.z, goodDropList, interactive);
	}
	public int AddRandomContainer(Vector3 pos, List<int> goodDropList, bool interactive, float terrainHeightY){
		// The type is drawn from the weighted table, and an error entry yields 0 without placing
		// anything.
		int containerType = PickRandomType();
		if(containerType == StaticObjectData.STATIC_OBJECT_TYPE_ERROR) return 0;
		return AddContainer(containerType, (int)pos.x, (int)pos.z, goodDropList, interactive, terrainHeightY);
	}
	public int AddRandomContainer(Vector3 pos, List<int> goodDropList, bool interactive){
		return AddRandomContainer(pos, goodDropList, interactive, -1f);
	}
	/// <summary>
	/// Returns 0 for the error type; otherwise the result is AddGood's, including -1 on a network
	/// client.
	/// </summary>
	public int AddGoodAt(Vector3 pos, int goodType){
		if(goodType == StaticObjectData.STATIC_OBJECT_TYPE_ERROR) return 0;
		return AddGood(goodType, (int)pos.x, (int)pos.z);
	}
	/// <summary>
	/// Uses the equipment id, not the kind, for the error check, and returns 0 through the
	/// five-argument AddEquipment.
	/// </summary>
	public int AddEquipmentAt(Vector3 pos, int eType, int eId, int eLevel){
		if(eId == StaticObjectData.STATIC_OBJECT_TYPE_ERROR) return 0;
		return AddEquipment(eType, eId, eLevel, (int)pos.x, (int)pos.z);
	}
	/// <summary>
	/// There is no blocking check here, unlike containers and barriers. Each branch adds the item
	/// to _itemBuffList as it builds it, and an unknown type throws before anything is added.
	/// </summary>
	public int AddItem(int itemType, int posX, int posZ, bool interactive){
		posZ = (int)ClampToLevel(posZ);
		BaseItem item = null;
		//complex type
		if(itemType == StaticObjectData.ITEM_TYPE_CRITICAL){ item = new CriticalItem(_itemObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.ITEM_TYPE_CRITICAL)), posX, posZ, GenerateEntityId(itemType), interactive); _itemBuffList.Add(item); }
		else if(itemType == StaticObjectData.ITEM_TYPE_COINSDROP){ item = new CoinsDropItem(_itemObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.ITEM_TYPE_COINSDROP)), posX, posZ, GenerateEntityId(itemType), interactive); _itemBuffList.Add(item); }
		else if(itemType == StaticObjectData.ITEM_TYPE_REVIVE_PUSH){ item = new RevivePushItem(_itemObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.ITEM_TYPE_REVIVE_PUSH)), posX, posZ, GenerateEntityId(itemType), interactive); _itemBuffList.Add(item); }
		else if(itemType == StaticObjectData.ITEM_TYPE_MOVE_SPEED){ item = new MoveSpeedItem(_itemObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.ITEM_TYPE_MOVE_SPEED)), posX, posZ, GenerateEntityId(itemType), interactive); _itemBuffList.Add(item); }
		else if(itemType == StaticObjectData.ITEM_TYPE_ATTACK_SPEED){ item = new AttackSpeedItem(_itemObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.ITEM_TYPE_ATTACK_SPEED)), posX, posZ, GenerateEntityId(itemType), interactive); _itemBuffList.Add(item); }
		else if(itemType == StaticObjectData.ITEM_TYPE_SWITCH_PLAYER){ item = new SwitchPlayerItem(_itemObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.ITEM_TYPE_SWITCH_PLAYER)), posX, posZ, GenerateEntityId(itemType), interactive); _itemBuffList.Add(item); }
		else if(itemType == StaticObjectData.ITEM_TYPE_BOMBBARREL){ item = new BombBarrelItem(_itemObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.ITEM_TYPE_BOMBBARREL)), posX, posZ, GenerateEntityId(itemType), interactive); _itemBuffList.Add(item); }
		else if(itemType == StaticObjectData.ITEM_TYPE_UNLIMIT_AMMO){ item = new UnlimitAmmoItem(_itemObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.ITEM_TYPE_UNLIMIT_AMMO)), posX, posZ, GenerateEntityId(itemType), interactive); _itemBuffList.Add(item); }
		else if(itemType == StaticObjectData.ITEM_TYPE_LIGHTING){ item = new LightingItem(_itemObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.ITEM_TYPE_LIGHTING)), posX, posZ, GenerateEntityId(itemType), interactive); _itemBuffList.Add(item); }
		else if(itemType == StaticObjectData.ITEM_TYPE_NPCHALT){ item = new NPCHaltItem(_itemObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.ITEM_TYPE_NPCHALT)), posX, posZ, GenerateEntityId(itemType), interactive); _itemBuffList.Add(item); }
		else if(itemType == StaticObjectData.ITEM_TYPE_BLACKHOLE){ item = new BlackHoleItem(_itemObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.ITEM_TYPE_BLACKHOLE)), posX, posZ, GenerateEntityId(itemType), interactive); _itemBuffList.Add(item); }
		else if(itemType == StaticObjectData.ITEM_TYPE_SHOWER){ item = new ShowerItem(_itemObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.ITEM_TYPE_SHOWER)), posX, posZ, GenerateEntityId(itemType), interactive); _itemBuffList.Add(item); }
		else throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		// Returns the item's id.
		return item.GetHitForce();
	}
	public int AddGood(int goodType, int posX, int posZ){
		posZ = (int)ClampToLevel(posZ);
		// A network client never spawns goods locally and gets -1. The z clamp above still runs
		// first.
		if(Network.isClient) return -1;
		// Also returns -1 once DestroyAll has cleared the main root.
		if(_staticObjectView == null || _goodList == null) return -1;
		//add
		BaseGood good = null;
		if(goodType == StaticObjectData.STATIC_OBJECT_TYPE_AMMO_01){ good = new Ammo_01(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_AMMO_01)),posX, posZ, GenerateEntityId(goodType)); _goodList.Add(good); }
		else if(goodType == StaticObjectData.STATIC_OBJECT_TYPE_MONEY_01){ good = new Money_01(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_MONEY_01)),posX, posZ, GenerateEntityId(goodType)); _goodList.Add(good); }
		else if(goodType == StaticObjectData.STATIC_OBJECT_TYPE_MONEY_02){ good = new Money_02(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_MONEY_02)),posX, posZ, GenerateEntityId(goodType)); _goodList.Add(good); }
		else if(goodType == StaticObjectData.STATIC_OBJECT_TYPE_MEDIC_01){ good = new Medic_01(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_MEDIC_01)),posX, posZ, GenerateEntityId(goodType)); _goodList.Add(good); }
		else throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		// Returns the good's id; unknown types throw before anything is added.
		return good.GetHitForce();
	}
	public int AddBossItem_01(int iType, int iPosX, int iPosZ, int sPosX, int sPosZ){
		// Only the second position is clamped; the first pair is passed as given. Clients get -1,
		// and any type other than the boss item throws.
		sPosZ = (int)ClampToLevel(sPosZ);
		if(Network.isClient) return -1;
		BaseGood good = null;
		if(iType == StaticObjectData.STATIC_OBJECT_TYPE_BOSSITEM_01){ good = new BossItem_01(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_BOSSITEM_01)), iPosX, iPosZ, sPosX, sPosZ, GenerateEntityId(iType)); _goodList.Add(good); }
		else throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		return good.GetHitForce();
	}
	public int AddEquipment(int eType, int eId, int eLevel, int star, int posX, int posZ){
		// Material and skip kinds must not carry stars. A positive star is logged as an error and
		// forced to 0.
		if(eType == EquipmentGeneralLogicData.MaterialKindId || eType == EquipmentGeneralLogicData.SkipKindId){
			if(star > 0){ SuperDebug.LogError(17, "dropping star equipment of materials or role"); star = 0; }
		}
		posZ = (int)ClampToLevel(posZ);
		EquipmentMetaBase eqBase = new EquipmentMetaBase(eId, eLevel);
		int func = eqBase.GetStatFour();
		BaseGood good = null;
		// GetStatFour picks the visual: below 3 gives Equipment_01, 3 or 4 gives Equipment_02, and
		// 5 or above gives Equipment_03. Example: 4 gives Equipment_02. Each variant's id uses its
		// own equipment type, so all three share the good category.
		if(func < 3){
			good = new Equipment_01(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_EQUIPMENT_01)), eType, eId, eLevel, star, posX, posZ, GenerateEntityId(StaticObjectData.STATIC_OBJECT_TYPE_EQUIPMENT_01));
		}else if(func < 5){
			good = new Equipment_02(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_EQUIPMENT_02)), eType, eId, eLevel, star, posX, posZ, GenerateEntityId(StaticObjectData.STATIC_OBJECT_TYPE_EQUIPMENT_02));
		}else{
			good = new Equipment_03(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_EQUIPMENT_03)), eType, eId, eLevel, star, posX, posZ, GenerateEntityId(StaticObjectData.STATIC_OBJECT_TYPE_EQUIPMENT_03));
		}
		// Unlike AddGood, there is no client or blocking check here.
		_goodList.Add(good); return good.GetHitForce();
	}
	/// <summary>
	/// Spawns with zero stars and returns 0 instead of the new id; callers needing the id use the
	/// six-argument overload.
	/// </summary>
	public int AddEquipment(int eType, int eId, int eLevel, int posX, int posZ){
		AddEquipment(eType, eId, eLevel, 0, posX, posZ);
		return 0;
	}
	
	//entity id
	private int GenerateEntityId(int entityType){
		++_sequenceID;
		int entityClassifyId = 0;
		if(entityType == StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_01 ||
				entityType == StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_02 ||
				entityType == StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_03 ||
				entityType == StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_DESK){ entityClassifyId = StaticObjectData.STATIC_OBJECT_CATEGORY_CONTAINER; }
		else if(entityType == StaticObjectData.STATIC_OBJECT_TYPE_AMMO_01 ||
				entityType == StaticObjectData.STATIC_OBJECT_TYPE_MONEY_01 ||
				entityType == StaticObjectData.STATIC_OBJECT_TYPE_MONEY_02 ||
				entityType == StaticObjectData.STATIC_OBJECT_TYPE_MEDIC_01 ||
				entityType == StaticObjectData.STATIC_OBJECT_TYPE_MAPITEM_01 ||
				entityType == StaticObjectData.STATIC_OBJECT_TYPE_BOSSITEM_01 ||
				entityType == StaticObjectData.STATIC_OBJECT_TYPE_EQUIPMENT_01 ||
				entityType == StaticObjectData.STATIC_OBJECT_TYPE_EQUIPMENT_02 ||
				entityType == StaticObjectData.STATIC_OBJECT_TYPE_EQUIPMENT_03){ entityClassifyId = StaticObjectData.STATIC_OBJECT_CATEGORY_GOOD; }
		else if(entityType == StaticObjectData.STATIC_OBJECT_TYPE_BARRIER ||
				entityType == StaticObjectData.STATIC_OBJECT_TYPE_BARRIER_INVISIBLE){ entityClassifyId = StaticObjectData.STATIC_OBJECT_CATEGORY_BARRIER; }
		else if(entityType == StaticObjectData.STATIC_OBJECT_TYPE_DESTINATION){ entityClassifyId = StaticObjectData.STATIC_OBJECT_CATEGORY_AREA; }
		else if(entityType == StaticObjectData.ITEM_TYPE_CRITICAL ||
				entityType == StaticObjectData.ITEM_TYPE_COINSDROP ||
				entityType == StaticObjectData.ITEM_TYPE_REVIVE_PUSH ||
				entityType == StaticObjectData.ITEM_TYPE_MOVE_SPEED ||
				entityType == StaticObjectData.ITEM_TYPE_ATTACK_SPEED ||
				entityType == StaticObjectData.ITEM_TYPE_SWITCH_PLAYER ||
				entityType == StaticObjectData.ITEM_TYPE_BOMBBARREL ||
				entityType == StaticObjectData.ITEM_TYPE_LIGHTING ||
				entityType == StaticObjectData.ITEM_TYPE_UNLIMIT_AMMO ||
				entityType == StaticObjectData.ITEM_TYPE_NPCHALT ||
				entityType == StaticObjectData.ITEM_TYPE_BLACKHOLE ||
				entityType == StaticObjectData.ITEM_TYPE_SHOWER){ entityClassifyId = StaticObjectData.STATIC_OBJECT_CATEGORY_ITEM; }
		else throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		return (entityClassifyId << STATIC_OBJECT_SEQUENCE_DIGIT) | _sequenceID | LevelConstants.TypeTag2;
	}
	//Get category from entity id
	public static int ExtractCategory(int entityIdx){
		// Reverses GenerateEntityId: masks with TypeTagMask, then shifts right by 16. Example:
		// 131077 yields 2 if the mask keeps those bits.
		return (entityIdx & LevelConstants.TypeTagMask) >> STATIC_OBJECT_SEQUENCE_DIGIT;
	}
	/// <summary>
	/// The category picks which single list is scanned in a linear search. A missing id returns
	/// null, and an unknown category throws.
	/// </summary>
	public BaseStaticObject RetrieveStaticObjectFromEntityIndex(int entityIdx){
		int entityType = ExtractCategory(entityIdx);
		BaseStaticObject result = null;
		int i=0;
		if(entityType == StaticObjectData.STATIC_OBJECT_CATEGORY_CONTAINER){
			for(i=0; i<_containerList.Count; i++){
				if(_containerList[i].GetHitForce() == entityIdx){result = _containerList[i];break;}
			}
		}else if(entityType == StaticObjectData.STATIC_OBJECT_CATEGORY_GOOD){
			for(i=0; i<_goodList.Count; i++){
				if(_goodList[i].GetHitForce() == entityIdx){result = _goodList[i];break;}
			}
		}else if(entityType == StaticObjectData.STATIC_OBJECT_CATEGORY_BARRIER){
			for(i=0; i<_barrierList.Count; i++){
				// Barriers of any subtype, including icebergs, are found here, since their ids all
				// carry the barrier category.
				if((_barrierList[i] as BaseStaticObject).GetHitForce() == entityIdx){result = _barrierList[i] as BaseStaticObject;break;}
			}
		}else if(entityType == StaticObjectData.STATIC_OBJECT_CATEGORY_AREA){
			for(i=0; i<_areaList.Count; i++){
				if(_areaList[i].GetHitForce() == entityIdx){result = _areaList[i];break;}
			}
		}else if(entityType == StaticObjectData.STATIC_OBJECT_CATEGORY_ITEM){
			for(i=0; i<_itemBuffList.Count; i++){
				if(_itemBuffList[i].GetHitForce() == entityIdx){result = _itemBuffList[i];break;}
			}
		}else throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		return result;
	}
	
	//helper
	public int PickRandomType(){
		// Uses the weighted index straight into RANDOM_GENERATE_LIST, so both tables must line up
		// index by index.
		return StaticObjectData.RANDOM_GENERATE_LIST[PickWeightedIndex(StaticObjectData.RANDOM_GENERATE_POSSIBILITIES)];
	}
	/// <summary>
	/// Subtracts weights in order until the draw reaches zero. Example: weights {1, 3} with a draw
	/// of 2.5 go to 1.5, then -1.5, returning 1. A draw of exactly 1 returns 0. An empty table
	/// returns 0.
	/// </summary>
	public int PickWeightedIndex(float[] possibilityTable){
		float totalP = 0;
		int i=0;
		for(i=0; i<possibilityTable.Length; i++){ totalP += possibilityTable[i]; }
		float rp = Random.Range(0, totalP);
		for(i=0; i<possibilityTable.Length; i++){
			rp -= possibilityTable[i];
			if(rp <= 0){break;}
		}
		return i;
	}

	//get entity
	public List<BaseStaticObject> GetAllObjects(){
		List<BaseStaticObject> result = new List<BaseStaticObject>();
		int i=0;
		for(i=0;i<_barrierList.Count;i++){ result.Add(_barrierList[i]); }
		for(i=0;i<_containerList.Count;i++){ result.Add(_containerList[i]); }
		for(i=0;i<_goodList.Count;i++){ result.Add(_goodList[i]); }
		for(i=0;i<_areaList.Count;i++){ result.Add(_areaList[i]); }
		for(i=0;i<_itemBuffList.Count;i++){ result.Add(_itemBuffList[i]); }
		return result;
	}
	/// <summary>
	/// These getters return the manager's own lists, so a caller that adds or removes entries
	/// changes what is culled and ticked.
	/// </summary>
	public List<BaseContainer> GetContainers(){return _containerList;}
	public List<BaseGood> GetGoods(){return _goodList;}
	public List<BaseBarrier> GetBarriers(){return _barrierList as List<BaseBarrier>;}
	/// <summary>
	/// New list with barriers first, then containers.
	/// </summary>
	public List<BaseStaticObject> GetBarriersAndContainers(){
		List<BaseStaticObject> result = new List<BaseStaticObject>();
		int i=0;
		for(i=0;i<_barrierList.Count;i++){ result.Add(_barrierList[i]); }
		for(i=0;i<_containerList.Count;i++){ result.Add(_containerList[i]); }
		return result;
	}
	public List<BaseArea> GetAreas(){
		return _areaList;
	}
	/// <summary>
	/// Filters goods by the equipment class id and casts each one with as.
	/// </summary>
	public List<BaseEquipment> GetEquipments(){
		List<BaseEquipment> ret = new List<BaseEquipment>();
		foreach(BaseGood eq in _goodList){
			if(EntityClassifier.IsOfClass(eq.GetClass(), EntityData.ENTITY_ID_EQUIPMENT)){
				ret.Add(eq as BaseEquipment);
			}
		}
		return ret;
	}
	
	//find
	public BaseContainer FindNearestContainer(Transform centerT, float range, bool rightClamp){
		//container closest with the line.
		float vx = range;
		float vz = -1;
		float b = centerT.position.z - (range) * centerT.position.x;
		List<BaseContainer> pool = GetContainers();
		BaseContainer ret = null;
		for(int i=0;i<pool.Count;i++){
			Vector3 currentPos = pool[i].GetPosition();
			int currentPointType = pool[i].GetClass();
			int clampRange = StaticObjectData.GetRadius(currentPointType);
			//filter points outside the screen.
			if(rightClamp){
				if(!(currentPos.x <= centerT.position.x + clampRange)){continue;}
			}else{
				if(!(currentPos.x >= centerT.position.x - clampRange)){continue;}
			}
			//decide
			float dist = Mathf.Abs(vx * currentPos.x + vz * currentPos.z + b)/Mathf.Sqrt(vx * vx + vz * vz);
			if(!(dist >= clampRange)){
				if(ret == null) ret = pool[i];
				else{
					if(rightClamp) if(!(ret.GetPosition().x >= currentPos.x)){ret = pool[i];continue;}
					if(!rightClamp) if(!(ret.GetPosition().x <= currentPos.x)) ret = pool[i];
				}
			}
		}
		return ret;
	}
	
	//general
	public bool IsContainerAvailable(int entityIdx){
		for(int i=0;i<_containerList.Count;i++){
			if(_containerList[i].GetHitForce() == entityIdx){
				return _containerList[i].IsDestroyed() ? false : true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the first area of destination class, or null when there is none.
	/// </summary>
	public BaseDestination RetrieveDestination(){
		for(int i=0;i<_areaList.Count;i++){
			if(EntityClassifier.IsOfClass(_areaList[i].GetClass(), StaticObjectData.STATIC_OBJECT_TYPE_DESTINATION)){return _areaList[i] as BaseDestination;}
		}
		return null;
	}

	/// <summary>
	/// Rebuilds a container from a string drop list under the given id, without drawing a new one,
	/// so the sequence is not advanced. Only the three numbered types are accepted; desk and all
	/// others throw. Blocking and z clamping are skipped, and the container is marked non-local.
	/// </summary>
	public void LoadContainer(int containerType, int posX, int posZ, int entityIdx, string containerData, bool interactive){
		BaseContainer container = null;
		List<int> conDropList = ListUtils.ConvertStringToList(containerData);
		if(containerType == StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_01){ container = new Container_01(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_01)), posX, posZ, conDropList, entityIdx, interactive); }
		else if(containerType == StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_02){ container = new Container_02(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_02)), posX, posZ, conDropList, entityIdx, interactive); }
		else if(containerType == StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_03){ container = new Container_03(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_CONTAINER_03)), posX, posZ, conDropList, entityIdx, interactive); }
		else throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		container.SetLocal(false);
		_containerList.Add(container);
	}
	/// <summary>
	/// Same pattern for goods: the caller's id is used, there is no client check, and the good is
	/// marked non-local before its id is returned.
	/// </summary>
	public int LoadGood(int goodType, int posX, int posZ, int entityIdx){
		BaseGood good = null;
		if(goodType == StaticObjectData.STATIC_OBJECT_TYPE_AMMO_01){ good = new Ammo_01(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_AMMO_01)), posX, posZ, entityIdx); _goodList.Add(good); }
		else if(goodType == StaticObjectData.STATIC_OBJECT_TYPE_MONEY_01){ good = new Money_01(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_MONEY_01)), posX, posZ, entityIdx); _goodList.Add(good); }
		else if(goodType == StaticObjectData.STATIC_OBJECT_TYPE_MONEY_02){ good = new Money_02(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_MONEY_02)), posX, posZ, entityIdx); _goodList.Add(good); }
		else if(goodType == StaticObjectData.STATIC_OBJECT_TYPE_MEDIC_01){ good = new Medic_01(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_MEDIC_01)), posX, posZ, entityIdx); _goodList.Add(good); }
		else throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		good.SetLocal(false);
		return good.GetHitForce();
	}

	/// <summary>
	/// Finds the good through the level manager's manager by id and marks it collected. An id
	/// missing from the goods list leaves good null.
	/// </summary>
	public void RefreshGood(bool isClient, int entityIdx){
		BaseGood good = MonoBasicLevel.levelManager.GetStaticObjectManager().RetrieveStaticObjectFromEntityIndex(entityIdx) as BaseGood;
		good.SetCollected();
	}
	
	//sync status!!!important!!!
	public int AddInactiveArea(int areaType, int posX, int posZ, int entityId){
		BaseArea area = null;
		if(areaType == StaticObjectData.STATIC_OBJECT_TYPE_DESTINATION){ area = new Destination_01(_staticObjectView.transform.Find(StaticObjectData.GetPrefabName(StaticObjectData.STATIC_OBJECT_TYPE_DESTINATION)), posX, posZ, entityId); }
		else throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		if(area != null){ area.SetLocal(false); _areaList.Add(area); return area.GetHitForce();}
		else throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	/// <summary>
	/// Marks every area, barrier, container and good local again. Buff items are not touched.
	/// </summary>
	public void UpdateAllActivity(){
		foreach(BaseArea area in _areaList){ area.SetLocal(true); }
		foreach(BaseBarrier barrier in _barrierList){ barrier.SetLocal(true); }
		foreach(BaseContainer container in _containerList){ container.SetLocal(true); }
		foreach(BaseGood good in _goodList){ good.SetLocal(true); }
	}
	
	/// <summary>
	/// Only live goods that are equipment get OnCollectedBy with the current player.
	/// </summary>
	public void TryExpectEquipment(bool active){
		// Does nothing when inactive, and skips destroyed goods and goods that are not
		// BaseEquipment.
		if(!active) return;
		BasicPlayer pyr = MonoBasicLevel.levelManager.GetPlayer();
		for(int i=0; i<_goodList.Count; i++){
			if(_goodList[i].IsDestroyed()){continue;}
			if(_goodList[i] as BaseEquipment == null){continue;}
			_goodList[i].OnCollectedBy(pyr);
		}
	}
}
