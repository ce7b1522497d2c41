/*
 * Builds a player entity from its saved equipment data and assembles its scene presence. The
 * constructor stores the IDs, levels, stars and property-level maps for costumes, weapons,
 * passives and badge, then runs the stat steps in a fixed order ending with CalculateHitPoints. It
 * then makes one state object per weapon slot plus a separate fist state, and activates the first
 * slot whose weapon ID is above zero. InitializeViews runs last and needs the player view, texture
 * and transform that the constructor has already set up.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using Combat;

public partial class BasicPlayer : ITargetListener,IHitInfoProvider,IAttackInfo,IGuardable,IPatrolable,IAttackCaster,IDeflectHandler,IResistHandler,IFlinchHandler,ICooldownHandler,ITimeScaled,IAttackerUnit,Charmer,Fearer,IHitTest,IComboChain,IKnockback,IDefenseModifier,IStaminaCost,IShieldState,ICooldownTimer,IBuffTarget,IStunnable,IAttackHandler,IHitReceiver,IBlockable,IProjectileLauncher,ISpawnable,IPoisonable,IFreezable,IAttackResponder,IBurnable,IAimTarget,IAttackValidator,IFlashable,ISlowable,IPushable,IEffectHost,IPausable,IAimPoint,ISwappable,IImpactHandler{
	
	/// <summary>
	/// Every equipment array is indexed by slot, and the weapon arrays need at least
	/// WeaponGeneralLogicDataV2.DefaultSlotCount entries. costumeIIDList must hold at least one
	/// entry because its first costume picks the texture.
	/// </summary>
	public BasicPlayer(int EXP_LEVEL, 
						int roleIID, 
						int[] costumeIIDList, 
						int[] weaponIIDList, 
						int[] possiveIIDList,
						int badgeIID,
						int[] costumeLevelList,
						int[] weaponLevelList,
						int[] possiveLevelList,
						int badgeLevel,
						int[] costumeStarList,
						int[] weaponStarList,
						int[] possiveStarList,
						int[,] costumePropLevelMap,
						int[,] weaponPropLevelMap,
						int[,] possivePropLevelMap,
						int super_init_startX,
						int super_init_startZ,
						bool isLocal,
						bool isFriend,
						int runtimeID):base()
	{	
		// Runs before any other field is assigned, ahead of the stat accumulation steps further
		// down.
		InitStatFields();
		_runtimeID = runtimeID;
		
		_typeID = EntityData.ENTID_PLAYER;
		
		_isLocal = isLocal;
		// The experience level, badge ID and badge level are wrapped in SafeInt, while the list
		// and map fields keep the caller's arrays as passed.
		_EXPLevel = new SafeInt(EXP_LEVEL);
		_moveSpeed = PlayerData.MOVE_SPEED_COMMON;
		_roleIID = roleIID;
		_costumeIIDList = costumeIIDList;
		_weaponIIDList = weaponIIDList;
		_possiveIIDList = possiveIIDList;
		_badgeIID = new SafeInt(badgeIID);
		_costumeLevelList = costumeLevelList;
		_weaponLevelList = weaponLevelList;
		_possiveLevelList = possiveLevelList;
		_badgeLevel = new SafeInt(badgeLevel);
		_costumeStarList = costumeStarList;
		_weaponStarList = weaponStarList;
		_possiveStarList = possiveStarList;
		_costumePropLevelMap = costumePropLevelMap;
		_weaponPropLevelMap = weaponPropLevelMap;
		_possivePropLevelMap = possivePropLevelMap;
		_isFriend = isFriend;
		
		GameObject resFire = (AssetBundleDataV2.LoadAsset(PlayerData.RES_PATH_GUN_FIRE_PREFAB)) as GameObject;
		_gunFireView = (GameObject) GameObject.Instantiate(resFire);
		
		GameObject resPlayer = (AssetBundleDataV2.LoadAsset(RoleUVGeneralLogic.GetPlayerPrefabPath(_roleIID))) as GameObject;
		_playerView = (GameObject) GameObject.Instantiate(resPlayer) as GameObject;
		
		// Swaps in a copy of the skin mesh, so later work on the renderer's sharedMesh does not
		// reach the loaded asset or other players built from it. InitializeViews hands this mesh
		// to the face manager.
		Mesh srcMesh = (_playerView.transform.Find("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh;
		Mesh playerMesh = (Mesh)(GameObject.Instantiate(srcMesh));
		(_playerView.transform.Find("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh = playerMesh;
		
		// Only the first costume, index 0, feeds the texture. The weapon list is passed whole.
		_roleTexture = RoleUVGeneralLogic.CreateRoleTexture(_roleIID, _weaponIIDList, _costumeIIDList[0], _isLocal, isFriend);
		RoleUVGeneralLogic.ApplyRoleTexture(_roleIID,_roleTexture,_playerView);
		
		_playerAnimation = _playerView.animation;
		_playerTransform = _playerView.transform;
		// Height follows depth: with super_init_startZ = 10, y is 10 ×
		// LevelConstants.FieldOfViewTangent and z is 10.
		_playerTransform.position = new Vector3(super_init_startX, LevelConstants.FieldOfViewTangent * super_init_startZ, super_init_startZ);
		AsyncOperation op = Resources.UnloadUnusedAssets();
		
		
		_buffManager = new BuffManager();
		
		SuperDebug.Log(10,"costume stars:"+Json.Serialize(_costumeStarList)+"\n"+"weapon stars:"+Json.Serialize(_weaponStarList)+"\n"+"possive stars:"+Json.Serialize(_possiveStarList)+"\n"
			+"costume prop level map:"+Json.Serialize(_costumePropLevelMap)+"\n"+"weapon prop level map:"+Json.Serialize(_weaponPropLevelMap)+"\n"+"possive prop level map:"+Json.Serialize(_possivePropLevelMap)+"\n"
			);
		
		// The stat steps run in this order, with hit points calculated after all the equipment,
		// weapon, badge and VIP steps.
		AccumulateHprValues(_costumeIIDList, _costumeStarList, _possiveIIDList, _possiveStarList);
		
		ApplyEquipmentEffects(_possiveIIDList, _possiveLevelList, _possivePropLevelMap, _costumeIIDList, _costumeLevelList, _costumePropLevelMap);
		
		ApplyWeaponAttackUp();
		
		ApplyBadgeBonuses();
		
		ApplyVipRagPickerRadius();

		CalculateHitPoints();

		_controller = MonoBasicLevel.levelManager.GetUIController();
		
		// Every slot gets a state, including slots whose weapon ID is zero or negative. Each state
		// is reset before any slot is chosen.
		_weaponStateList = new BasePlayerState[WeaponGeneralLogicDataV2.DefaultSlotCount];
		for (int i=0;i<WeaponGeneralLogicDataV2.DefaultSlotCount;i++)
		{
			_weaponStateList[i] = CreateWeaponState(_weaponIIDList[i], _weaponLevelList[i], _weaponStarList[i],i, _weaponPropLevelMap);
			_weaponStateList[i].ResetAction();
		}

		int _currentIndex = 0;
		
		while(_weaponIIDList[_currentIndex] <= 0) _currentIndex = (_currentIndex+1)%WeaponGeneralLogicDataV2.DefaultSlotCount;
		_currentWeaponState = _weaponStateList[_currentIndex];
 
		// The fist state is built with -1 as its slot (SwitchToFist gives it the slot it stands in
		// for) and is separate from the slot list.
		_fistState = new PlayerWithFist(_playerAnimation, _playerTransform, this, _gunFireView, -1, 0, 0);
		// The fist state gets ResetAction like the slot states but is not activated here.
		_fistState.ResetAction();
		
		Vector3 targetPlayerCenter = _playerTransform.position;
		bool isPlayer = IsPlayer();
		// Only the chosen weapon state gets ResetState and Activate. The other slots stay as
		// ResetAction left them.
		_currentWeaponState.ResetState(targetPlayerCenter,isPlayer);
		_currentWeaponState.Activate();
				
		// The role view takes the active weapon's texture.
		UpdateRoleView( _currentWeaponState.GetWeaponTex() );

		
		// Puts the player back on the spawn point after the weapon state has been reset and
		// activated.
		_playerTransform.position = new Vector3(super_init_startX, LevelConstants.FieldOfViewTangent * super_init_startZ, super_init_startZ);

		AudioData.RefreshSoundPathsFor(_roleIID);
		
		_CVManager = new CVManager();
		
		_showAmmoHint = false;
		
		_chaosLeftTime = -1;
		_haltLeftTime = -1;
		_immobilizedLeftTime = -1;
		_pulledThrowLeftTime = -1;
		_pulledBackLeftTime = -1;
		_playerElect = null;

		_isReviving = false;
		
		_hasBeenHit = false;
		_beHitTimes = 0;

		_continuesHurtFlyText = new List<GameObject>();
		_canNotAttackCount = 0;
		_canMove = true;
		
		_minHPRatio = 1f;
		
		// The freeze time is looked up from the level's main player type, not from this player's
		// role.
		RETREAT_FREEZE_TIME = PlayerData.getRetreatFreeze(MonoBasicLevel.levelManager.getMainPlayerType());
		
		// NEAR_BLOCK picks the parry effect over the block effect. Either one is parented to the
		// player so it follows the player.
		if(NEAR_BLOCK)_blockEffectView = GameObject.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/ParryEffect")) as GameObject;
		else _blockEffectView = GameObject.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/BlockEffect")) as GameObject;
		_blockEffectView.transform.position = _playerTransform.position;
		_blockEffectView.transform.parent = _playerTransform;
		// The particle manager holds the effect for ParticleData.MAX_LAST_FRAME + 10.
		MonoBasicLevel.levelManager.GetParticleManager().AddObjectToNotUpdatedObjectList(_blockEffectView, ParticleData.MAX_LAST_FRAME + 10);
		
		_blockAudioSource = ((GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc370GirlStrikeBlockSound))).GetComponent(typeof(AudioSource)) as AudioSource;
		// Looping is turned off, so each play of the block sound runs once.
		_blockAudioSource.loop = false;

		InitializeViews(); 
	}

	
	public static float HurtFlyTextScale = 1.25f;
	/// <summary>
	/// Holds five colours that share one alpha. The Soft and Deep arrays below also hold five each,
	/// with a lower alpha on their first four entries and this alpha on their fifth.
	/// </summary>
	private static Color[] FlyTextColorsBright = new Color[]{
		new Color(0.9254902f ,0.4627451f,0.4627451f,0.7254902f ),
		new Color(0.58431375f ,0.95686275f,0.7254902f,0.7254902f ),
		new Color(0.49411765f ,0.6862745f,1f ,0.7254902f ),
		new Color(0.9647059f ,0.9490196f,0.49019608f,0.7254902f ),
		new Color(0.95686275f ,0.5568628f,1f ,0.7254902f ),
	};
	private static Color[] FlyTextColorsSoft = new Color[]{
		new Color(1f, 0.3019608f, 0.40392157f,0.5019608f),
		new Color(0.74509805f, 0.9843137f, 0.8784314f,0.5019608f),
		new Color(0.47058824f, 0.6509804f, 1f,0.5019608f),
		new Color(1f, 0.90588236f, 0.5058824f,0.5019608f),
		new Color(0.9490196f, 0.45490196f, 1f,0.7254902f),
	};
	private static Color[] FlyTextColorsDeep = new Color[]{
		new Color(1f, 0.13333334f, 0.13333334f,0.5019608f),
		new Color(0.12156863f, 0.78039217f, 0.07058824f,0.5019608f),
		new Color(0.23137255f, 0.5137255f, 0.9764706f,0.5019608f),
		new Color(0.8980392f, 0.8745098f, 0.11764706f,0.5019608f),
		new Color(0.84705883f, 0.15294118f, 1f,0.7254902f),
	};
	private static float BaseSpeedScale = 1.0f;

	
	private static float HalfThreshold = 0.5f;

	private static float LowAlphaFactor = 0.4f;
	
	/// <summary>
	/// Stored as a float even though it holds a count.
	/// </summary>
	private static float MaxStackCount = 8;
	
	protected static float DefaultDisplayHeight = 210;
	private static float HalfRatio = 0.5f;
	
	/// <summary>
	/// Combo steps are numbered one to five.
	/// </summary>
	public static int ComboStepOne=1;
	public static int ComboStepTwo=2;
	public static int ComboStepThree=3;
	public static int ComboStepFour=4;
	public static int ComboStepFive = 5;
	
	private static float DefaultTimeLeft = 1;
	
	
	/// <summary>
	/// Resets the rotation to a y angle of 0 and builds the per-instance helpers that the
	/// constructor leaves for last.
	/// </summary>
	private void InitializeViews(){
		int i = 0;
		
		Vector3 angles = _playerTransform.localEulerAngles;
		angles.y = i;
		_playerTransform.localEulerAngles = angles;
		
		_attackNPCList = new List<BaseNPC>();
		// All five flashers act on the first SkinnedMeshRenderer under the view. The good, medic
		// and hit flashers use EmissionFlag, while revive and fury use ColorFlag.
		_goodFlasher = new Flasher(_playerView.GetComponentInChildren(typeof(SkinnedMeshRenderer)) as Renderer,PlayerData.PLAYER_FLASH_GOOD_CD,PlayerData.PLAYER_FLASH_GOOD_STATE,PlayerData.PLAYER_FLASH_GOOD_STAGE,PlayerData.PLAYER_FLASH_GOOD_LAST,Flasher.EmissionFlag);
		_medicFlasher = new Flasher(_playerView.GetComponentInChildren(typeof(SkinnedMeshRenderer)) as Renderer,PlayerData.PLAYER_FLASH_MEDIC_GOOD_CD,PlayerData.PLAYER_FLASH_MEDIC_GOOD_STATE,PlayerData.PLAYER_FLASH_MEDIC_GOOD_STAGE,PlayerData.PLAYER_FLASH_MEDIC_GOOD_LAST,Flasher.EmissionFlag);
		_hitFlasher = new Flasher(_playerView.GetComponentInChildren(typeof(SkinnedMeshRenderer)) as Renderer,PlayerData.PLAYER_FLASH_BAD_CD,PlayerData.PLAYER_FLASH_BAD_STATE,PlayerData.PLAYER_FLASH_BAD_STAGE,PlayerData.PLAYER_FLASH_BAD_LAST,Flasher.EmissionFlag);
		_reviveFlasher = new Flasher(_playerView.GetComponentInChildren(typeof(SkinnedMeshRenderer)) as Renderer,PlayerData.PLAYER_FLASH_REVIVE_CD,PlayerData.PLAYER_FLASH_REVIVE_STATE,PlayerData.PLAYER_FLASH_REVIVE_STAGE,PlayerData.PLAYER_FLASH_REVIVE_LAST,Flasher.ColorFlag);
		_furyFlasher = new Flasher(_playerView.GetComponentInChildren(typeof(SkinnedMeshRenderer)) as Renderer,PlayerData.PLAYER_FLASH_FURY_CD,PlayerData.PLAYER_FLASH_FURY_STATE,PlayerData.PLAYER_FLASH_FURY_STAGE,PlayerData.PLAYER_FLASH_FURY_LAST,Flasher.ColorFlag);
		
		_onHit = false;
		_speedRatio = 1f;
		
		_retreatDistanceX = 0;
		_retreatDistanceZ = 0;
		_retreatFreezeTimeLeft = 0;
		// Stores -1 in a SafeFloat.
		_useNearWeaponTimeElapse = new SafeFloat(-1);
		
		addFirstApperContinuesText();
		
		_shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow(_playerTransform);
		
		List<BaseCharacterFace> baseFaceList = new List<BaseCharacterFace>();
		baseFaceList.Add(new PlayerNormalFace(_roleIID));
		baseFaceList.Add(new PlayerFlap1Face(_roleIID));
		baseFaceList.Add(new PlayerFlap2Face(_roleIID));
		baseFaceList.Add(new PlayerSniperFace(_roleTexture, _roleIID));
		baseFaceList.Add(new PlayerHitFace(_roleIID));
		baseFaceList.Add(new PlayerDieFace(_roleIID));
		
		// The face manager starts on FaceOptionC1 and is switched to it right away. It works on
		// the per-player mesh copy made in the constructor.
		_faceMgr = new CharacterFaceManager(baseFaceList, CharacterFaceData.FaceOptionC1, ((_playerView.transform.Find("Player_Skin")).renderer as SkinnedMeshRenderer).sharedMesh);
		_faceMgr.SwitchFace(CharacterFaceData.FaceOptionC1);
		
		_reviveSkipped = false;
		_revivePlay = false;
		_reviveTime = new SafeInt(0,0);
		
		// The health display is attached only while GlobalVars.IsShadowEnabled is true.
		if(GlobalVars.IsShadowEnabled)
			MonoGizmoManager.GetInstance().StickPlayerHealth(this);
		
		_effectParticles = new Dictionary<string, GameObject>();
	}
	
	/// <summary>
	/// The level's experience ratio for this player, taken as not being of the enemy side.
	/// EnemyPlayer overrides it.
	/// </summary>
	public virtual float getRetreatFreezeTimeUpByEnv()
	{
		// Passes whether the level is PvP and always false for the enemy flag, so the ratio is
		// looked up for the non-enemy side.
		return PlayerData.GetLevelExpTempRatio(MonoBasicLevel.levelManager.IsPvPLevel(), false);
	}
}
