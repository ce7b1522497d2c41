/// <summary>
/// Runs one battle level as a per-frame state machine. The constructor reads the chosen level from
/// LevelGeneralLogicV2 and builds the level design and every manager, and InitializeLevel spawns
/// both players. UpdateLevel then advances only the managers the current state allows. States are
/// int constants that also index StateDurations, whose entries drive the start, PvP-ready, timed
/// and finished countdowns. EndLevel writes rewards into LevelGeneralLogicV2's slots and starts the
/// finished countdown; when it runs out, UpdateLevel builds the result packets, sends them
/// (reconnecting while logged out), releases the managers and loads the loading scene.
/// </summary>
[System.Serializable]
public class LevelManagerV2 : System.Object
{
	/// <summary>
	/// Read from LevelGeneralLogicV2 at construction; indexes the map's level tables, and the
	/// finish packet sends it shifted by the mode's entry in LevelIdOffsets.
	/// </summary>
	private int _levelID;

	/// <summary>
	/// Selects the entry of MapGeneralLogicDataV2.LevelIdOffsets added to the level id in the
	/// finish packet, and the level status that EndLevel compares on a win.
	/// </summary>
	private int _levelMode;

	/// <summary>
	/// Compared against MapGeneralLogicDataV2's izh, izq, izs, izt, izu and izv constants to pick
	/// reward formulas, packet fields and the finish updates.
	/// </summary>
	private int _levelType;

	private int _levelHardLevel;

	private BaseLevelDesign _levelDesign;

	/// <summary>
	/// 1 when the level started as a retry and 0 otherwise; sent in the finish packet and read back
	/// by IsReplaying.
	/// </summary>
	private byte _useStaminaSaved;

	private BasicCamera _mainCamera;

	/// <summary>
	/// Made only when GlobalVars.IsSignatureLogEnabled is set; otherwise it stays null.
	/// </summary>
	private UnityEngine.GameObject _fpsIndicator;

	private InLevelUIManagerV3 _inLevelUIManager;

	/// <summary>
	/// Always one of the State values below; UpdateLevel throws on any other value.
	/// </summary>
	private int _currentState;

	/// <summary>
	/// The one slot SuspendState fills and ResumeState restores; it starts at 0, which is
	/// StateStart.
	/// </summary>
	private int _savedState;

	/// <summary>
	/// The state values double as indexes into StateDurations, so that array needs an entry at each
	/// index read: StateStart, StatePvPReady, StateFinished, StateTimed, and whatever state is
	/// current when GetCurrentStateProgress runs.
	/// </summary>
	[System.NonSerialized()]
	private static int StateStart = 0;

	[System.NonSerialized()]
	private static int StateRunning = 1;

	[System.NonSerialized()]
	private static int StateWaiting = 2;

	[System.NonSerialized()]
	private static int StateFrozen = 3;

	[System.NonSerialized()]
	private static int StatePlayerDown = 4;

	[System.NonSerialized()]
	private static int StateFinished = 5;

	[System.NonSerialized()]
	private static int StateCutscene = 6;

	[System.NonSerialized()]
	private static int StateStunned = 7;

	[System.NonSerialized()]
	private static int StatePvPReady = 8;

	[System.NonSerialized()]
	private static int StateSuspended = 9;

	[System.NonSerialized()]
	private static int StateTimed = 10;

	/// <summary>
	/// Seconds left in the start, PvP-ready, timed or finished countdown, reduced by Time.deltaTime
	/// each frame; the other states leave it unchanged.
	/// </summary>
	private float _currentStateTimeLeft;

	// The save-me dialog's texts: its title, the offer (#1 the price), the warning of too few
	// crystals and the revive, store and give-up buttons.
	[System.NonSerialized()]
	private static int SaveMeTitleTextId = 10960;

	[System.NonSerialized()]
	private static int SaveMeDespTextId = 10961;

	[System.NonSerialized()]
	private static int SaveMeWarningTextId = 10962;

	[System.NonSerialized()]
	private static int SaveMeReviveTextId = 10963;

	[System.NonSerialized()]
	private static int SaveMeStoreTextId = 10964;

	[System.NonSerialized()]
	private static int SaveMeGiveUpTextId = 10965;

	/// <summary>
	/// Static and filled from the level design in SetupLevelState, so it holds the durations of the
	/// level constructed last.
	/// </summary>
	[System.NonSerialized()]
	private static float[] StateDurations;

	/// <summary>
	/// Play-area bounds copied from the design; ClampPosition keeps positions inside them, and the
	/// left one can move right under the left lock.
	/// </summary>
	private int _levelLowerZ;

	private int _levelUpperZ;

	private int _levelLeftX;

	private int _levelRightX;

	private SceneManager _sceneManager;

	private PlayerManager _playerManager;

	private NPCManager _npcManager;

	private LevelScorer _levelScorer;

	private StaticObjectManager _staticObjectManager;

	private DynamicObjectManager _dynamicObjectManager;

	private ParticleManager _particleManager;

	private ShurikenParticleManager _shurikenParticleManager;

	private AudioManager _audioManager;

	/// <summary>
	/// Pending ToCreatePatternMeta entries, each a distance and a callback that fires once the main
	/// player's x passes that distance.
	/// </summary>
	private UnityScript.Lang.Array _createList;

	/// <summary>
	/// When set by the design, UpdateLeftLock drags the left bound behind the camera so the player
	/// cannot walk back.
	/// </summary>
	private bool _levelLeftLock;

	private UIAudioManager _UIAudioManager;

	/// <summary>
	/// Made only when GlobalVars.IsSignatureLogEnabled is set; otherwise it stays null.
	/// </summary>
	private TimeProfiler _timeProfile;

	private ScreenSpaceShadowManager _screenSpaceShadowManager;


	/// <summary>
	/// Fixed at construction; it chooses the spawn path, the Start exit, the waiting state, the
	/// packets sent and the rewards.
	/// </summary>
	private bool _isPvPLevel;

	/// <summary>
	/// Set when the finished countdown ends; from then on UpdateLevel only flushes the result
	/// packets and leaves the scene.
	/// </summary>
	private bool _destroyed;

	private bool _frindlyFire;

	private UnityEngine.NetworkView _localNetworkView;

	/// <summary>
	/// Highest damage passed to UpdateMaxDamage, starting at 0; sent as the finish packet's
	/// _maxOutPutDamage.
	/// </summary>
	private SafeInt _playerMaxDamage;

	private MonoWeaponStaticData WEAPON_STATIC_DATA;

	/// <summary>
	/// Result packets are built when the finished countdown ends and set back to null as each is
	/// sent; UpdateLevel's post-finish branch keeps waiting while the finish, achievement or task
	/// packet is still non-null.
	/// </summary>
	private LevelFinishPacket _levelFinishSend;

	private InLevelAchievementPacket _levelAcheivementSend;

	private InLevelTaskPacket _levelTaskSend;

	private CommitPvPResultWritePacket _levelPvPResultSend;

	/// <summary>
	/// Made by the first Pause and reused by later ones.
	/// </summary>
	private MonoLevelPauseDialog _pauseDialog;

	public MonoBasicLevel basicLevel;

	public LevelManagerV2()
	{
		_destroyed = false;
		_levelID = LevelGeneralLogicV2.GetLevelId();
		_levelMode = LevelGeneralLogicV2.GetLevelMode();
		_levelType = LevelGeneralLogicV2.GetLevelType();
		_levelHardLevel = LevelGeneralLogicV2.GetLevelVariant();
		_useStaminaSaved = (LevelGeneralLogicV2.GetIsRetry() ? ((byte)1) : ((byte)0));
		// Reseeds LDRandom with a value drawn from LDRandom itself.
		LDRandom.SetSeed(LDRandom.Random());
		LevelGeneralLogicV2.ResetAllState();
		// The design has to exist before the camera, bounds, scene and audio managers below, which
		// all take values from it.
		_levelDesign = LevelDesignGlobalScript.GenerateLevelDesign();
		_levelLeftLock = _levelDesign.__nea46a36dd6711d4b9757a4a3();
		_isPvPLevel = LevelGeneralLogicV2.GetIsSpecialLevel();
		_levelScorer = new LevelScorer(LevelGeneralLogicV2.GetRoundLimit());
		// The camera gets the lower and upper z and the same left-x value stored in _levelLeftX
		// below.
		_mainCamera = new BasicCamera(_levelDesign.GetLevelLowerZ(), _levelDesign.GetLevelUpperZ(), _levelDesign.__nf2a8f1265933826335a2594c(), _levelDesign.__n0809816b19008b1bb002bf1b());
		if (GlobalVars.IsSignatureLogEnabled)
		{
			_fpsIndicator = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(InLevelUIData.FpsIndicatorPath));
		}
		_levelLowerZ = _levelDesign.GetLevelLowerZ();
		_levelUpperZ = _levelDesign.GetLevelUpperZ();
		_levelLeftX = _levelDesign.__nf2a8f1265933826335a2594c();
		// The right bound is the design's level length.
		_levelRightX = _levelDesign.GetLevelLength();
		_inLevelUIManager = new InLevelUIManagerV3(_isPvPLevel);
		_sceneManager = new SceneManager(_levelDesign.__n70b8a1eedb165e0b9517ce29(), _mainCamera);
		_playerManager = new PlayerManager();
		_npcManager = new NPCManager();
		_staticObjectManager = new StaticObjectManager();
		_dynamicObjectManager = new DynamicObjectManager();
		_particleManager = new ParticleManager();
		_shurikenParticleManager = new ShurikenParticleManager();
		_audioManager = new AudioManager(_levelDesign.__nac9e61d54eb6967e212c06aa());
		_UIAudioManager = new UIAudioManager(AudioData.ReservedIdA);
		// The weapon static data is the MonoWeaponStaticData component of the prefab at this
		// asset-bundle path.
		WEAPON_STATIC_DATA = (MonoWeaponStaticData)((UnityEngine.GameObject)AssetBundleDataV2.LoadAsset("Player/WeaponStaticData/WeaponStaticData")).GetComponent(typeof(MonoWeaponStaticData));
		if (GlobalVars.IsSignatureLogEnabled)
		{
			_timeProfile = new TimeProfiler();
		}
		_playerMaxDamage = new SafeInt(0);
		// Runs last because it reads the design and fills the shared StateDurations.
		this.SetupLevelState();
	}

	private void SetupLevelState()
	{
		StateDurations = _levelDesign.__n817a8eb3e78d86de4f46ae08();
		_currentState = StateStart;
		// The start countdown begins at StateDurations[StateStart], index 0.
		_currentStateTimeLeft = StateDurations[StateStart];
		_createList = new UnityScript.Lang.Array();
		// Barrier effects are placed only when both design values are 0 or more, each 150 units
		// outside its value; e.g. 1000 and 3000 put the left effect at x 850 and the right one at
		// 3150, keeping the prefabs' y and z.
		if ((_levelDesign.__na55d69c8253f3bee6326d2ea() >= 0))
		{
			if ((_levelDesign.__nb733dd90414d2265835f29ce() >= 0))
			{
				UnityEngine.GameObject leftBarrier = null;
				UnityEngine.GameObject rightBarrier = null;
				leftBarrier = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/LevelEffect/SurvivalBarrierEffectLeft"));
				UnityEngine.Vector3 leftPosition = leftBarrier.transform.position;
				leftPosition.x = _levelDesign.__na55d69c8253f3bee6326d2ea() - 150;
				leftBarrier.transform.position = leftPosition;
				rightBarrier = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/LevelEffect/SurvivalBarrierEffectRight"));
				UnityEngine.Vector3 rightPosition = rightBarrier.transform.position;
				rightPosition.x = _levelDesign.__nb733dd90414d2265835f29ce() + 150;
				rightBarrier.transform.position = rightPosition;
			}
		}
	}

	/// <summary>
	/// Spawns the local player, then the second player, and builds one weapon atlas from both
	/// weapon lists; it then starts the UI, audio, camera and NPC effects, and finally the design.
	/// It relies on the managers the constructor built.
	/// </summary>
	public virtual void InitializeLevel()
	{
		System.Collections.Generic.List<int> atlasWeapons = new System.Collections.Generic.List<int>();
		int expLevel = 0;
		int roleId = 0;
		int[] costumes = null;
		int[] weapons = null;
		int[] possives = null;
		int assistRole = 0;
		int[] costumeRarities = null;
		int[] weaponRarities = null;
		int[] possiveRarities = null;
		int assistValue = 0;
		int[] costumeSubValues = null;
		int[] weaponSubValues = null;
		int[] possiveSubValues = null;
		int[,] suitStats = null;
		int[,] weaponStats = null;
		int[,] possiveStats = null;
		int playerIndex = 0;
		// Outside PvP, an assistant is present when the team id names a friend or
		// CommunityGeneralLogic.jxt returns non-null for it; in PvP there is never one.
		bool hasAssistant = (!this.IsPvPLevel());
		if (hasAssistant)
		{
			if ((FriendGeneralLogicV2.FindFriend(LevelGeneralLogicV2.GetTeamId()) != null))
			{
				hasAssistant = true;
			}
			else
			{
				hasAssistant = (CommunityGeneralLogic.jxt(LevelGeneralLogicV2.GetTeamId()) != null);
			}
		}
		bool withAssistant = hasAssistant;
		expLevel = PlayerGeneralLogicV2.GetExpLevel();
		roleId = EquipmentGeneralLogic.NormalizeRoleId(PlayerGeneralLogicV2.GetRoleLevel());
		// With an assistant, each costume array gets a second element read from
		// LevelGeneralLogicV2, e.g. {own costume, team costume}; without one it has a single
		// element.
		costumes = EquipmentGeneralLogic.NormalizeRoleIds((!withAssistant ? new int[] {PlayerGeneralLogicV2.GetCostumeLevel()} : new int[] {PlayerGeneralLogicV2.GetCostumeLevel(), LevelGeneralLogicV2.GetCostumeId()}));
		weapons = EquipmentGeneralLogic.NormalizeRoleIds(PlayerGeneralLogicV2.GetWeaponLevels());
		possives = EquipmentGeneralLogic.NormalizeRoleIds(PlayerGeneralLogicV2.GetPossiveLevels());
		assistRole = EquipmentGeneralLogic.NormalizeRoleId(CommunityGeneralLogic.qxm());
		costumeRarities = (!withAssistant ? new int[] {PlayerGeneralLogicV2.GetCostumeRarity()} : new int[] {PlayerGeneralLogicV2.GetCostumeRarity(), LevelGeneralLogicV2.GetCostumeLevel()});
		weaponRarities = PlayerGeneralLogicV2.GetWeaponRarities();
		possiveRarities = PlayerGeneralLogicV2.GetPossiveRarities();
		assistValue = CommunityGeneralLogic.jxv();
		costumeSubValues = (!withAssistant ? new int[] {PlayerGeneralLogicV2.GetCostumeSubValue()} : new int[] {PlayerGeneralLogicV2.GetCostumeSubValue(), LevelGeneralLogicV2.GetAccessoryId()});
		weaponSubValues = PlayerGeneralLogicV2.GetWeaponSubValues();
		possiveSubValues = PlayerGeneralLogicV2.GetPossiveSubValues();
		suitStats = PlayerGeneralLogicV2.GetSuitStatMatrix(withAssistant);
		weaponStats = PlayerGeneralLogicV2.GetWeaponStatMatrix();
		possiveStats = PlayerGeneralLogicV2.GetPossiveStatMatrix();
		// In PvP the first player's z is the design value plus 200. The 0 passed last here
		// becomes, in the non-PvP branch below, the index this call returns.
		playerIndex = _playerManager.__n36a9e7f1c95b82ffb99743e0(expLevel, roleId, costumes, weapons, possives, assistRole, costumeRarities, weaponRarities, possiveRarities, assistValue, costumeSubValues, weaponSubValues, possiveSubValues, suitStats, weaponStats, possiveStats, _levelDesign.__nc1d6126f82e0c9693fa673c4(), (_levelDesign.__nc2af9027bdd4ca217729bb92() + (this.IsPvPLevel() ? 200 : 0)), true, 0);
		_playerManager.__n83891d7fe85c33e52c8b4e58(playerIndex).UpdatePlayer();
		// Each spawned player's weapons go into the atlas list, so BuildWeaponAtlas covers both
		// players.
		atlasWeapons.AddRange(weapons);
		// The same locals are refilled with the second player's data from LevelGeneralLogicV2,
		// with no assistant role or value.
		expLevel = LevelGeneralLogicV2.GetStageId();
		roleId = EquipmentGeneralLogic.NormalizeRoleId(LevelGeneralLogicV2.GetRoleId());
		costumes = EquipmentGeneralLogic.NormalizeRoleIds(new int[] {LevelGeneralLogicV2.GetCostumeId()});
		weapons = EquipmentGeneralLogic.NormalizeRoleIds(LevelGeneralLogicV2.GetWeaponIds());
		possives = EquipmentGeneralLogic.NormalizeRoleIds(LevelGeneralLogicV2.GetPossiveIds());
		assistRole = 0;
		costumeRarities = new int[] {LevelGeneralLogicV2.GetCostumeLevel()};
		weaponRarities = LevelGeneralLogicV2.GetWeaponLevels();
		possiveRarities = LevelGeneralLogicV2.GetPossiveLevels();
		assistValue = 0;
		costumeSubValues = new int[] {LevelGeneralLogicV2.GetAccessoryId()};
		weaponSubValues = LevelGeneralLogicV2.GetAccessoryItemIds();
		possiveSubValues = LevelGeneralLogicV2.GetAccessoryItemLevels();
		suitStats = LevelGeneralLogicV2.GetFrontLineGrid();
		weaponStats = LevelGeneralLogicV2.GetMidLineGrid();
		possiveStats = LevelGeneralLogicV2.GetBackLineGrid();
		if (this.IsPvPLevel())
		{
			// The PvP opponent spawns at TestPvPLevel.GetCameraLimitX() with z 50 below the design
			// value, 250 from the first player's z.
			playerIndex = _playerManager.__n7cb7c4547cf2653590d7a9ac(expLevel, roleId, costumes, weapons, possives, assistRole, costumeRarities, weaponRarities, possiveRarities, assistValue, costumeSubValues, weaponSubValues, possiveSubValues, suitStats, weaponStats, possiveStats, TestPvPLevel.GetCameraLimitX(), (_levelDesign.__nc2af9027bdd4ca217729bb92() - 50), true, 0);
			_playerManager.__n2b4c342f5433ebe591a1da77(playerIndex).UpdatePlayer();
			atlasWeapons.AddRange(weapons);
		}
		else
		{
			playerIndex = _playerManager.__n36a9e7f1c95b82ffb99743e0(expLevel, roleId, costumes, weapons, possives, assistRole, costumeRarities, weaponRarities, possiveRarities, assistValue, costumeSubValues, weaponSubValues, possiveSubValues, suitStats, weaponStats, possiveStats, _levelDesign.__nc1d6126f82e0c9693fa673c4(), _levelDesign.__nc2af9027bdd4ca217729bb92(), true, playerIndex);
			_playerManager.__n83891d7fe85c33e52c8b4e58(playerIndex).UpdatePlayer();
			atlasWeapons.AddRange(weapons);
			// Outside PvP the second player is respawned at its own current position.
			_playerManager.__nffe679bb831c95b67dc17819().Respawn(_playerManager.__nffe679bb831c95b67dc17819().GetPosition());
		}
		_dynamicObjectManager.BuildWeaponAtlas(atlasWeapons);
		// Sorted once by CompareByCreateDistance; entries scheduled later are appended unsorted,
		// which ProcessCreateList handles because it scans the whole list.
		_createList.Sort(CompilerGenerated.ComparisonFactory2.qpu(new CompilerGenerated.SortKeyDelegate(ToCreatePatternMeta.CompareByCreateDistance)));
		_inLevelUIManager.__n8f11b05da785e43e713d0377();
		_audioManager.__ndbc1b4c900ffe48d575b5da5();
		// Follow is switched on before the snap, so the first frame already shows the camera at
		// its target.
		_mainCamera.SetFollowPlayer(true);
		_mainCamera.SnapToTargetPosition();
		_npcManager.InitEquipmentNpcEffects();
		// The design starts last, once the players and every manager exist.
		_levelDesign.InitializeLevel();
	}

	/// <summary>
	/// Dispatches on the current state, and each state updates a fixed subset of managers.
	/// ProcessCreateList runs only in Running, dynamic objects only in PvPReady and Running, and
	/// the design in PvPReady, Running and Cutscene. NPCs update in Running, Waiting, Stunned,
	/// Frozen, Suspended, Timed and PlayerDown.
	/// </summary>
	public virtual void UpdateLevel()
	{
		// After the finish sequence no gameplay updates run; this branch first sends the pending
		// packets and then leaves the scene.
		if (_destroyed)
		{
			if (_levelAcheivementSend != null || _levelTaskSend != null || _levelFinishSend != null)
			{
				// While logged out each frame only calls Connect, and the packets stay pending for
				// a later frame.
				if (!MonoNetworkManagerV2.GetInstance().IsLogin())
				{
					MonoNetworkManagerV2.GetInstance().Connect();
				}
				else if (this.IsPvPLevel())
				{
					// In PvP only the PvP result is sent; the finish request is marked done at
					// once and the other three packets are dropped unsent.
					RequestStatusManager.SetDone(RequestStatusManager.LevelFinishRequest);
					if (_levelPvPResultSend != null)
					{
						bool sent = MonoNetworkManagerV2.GetInstance().SendPack(_levelPvPResultSend);
						_levelPvPResultSend = null;
					}
					_levelAcheivementSend = null;
					_levelTaskSend = null;
					_levelFinishSend = null;
				}
				else
				{
					// Outside PvP the PvP result is dropped and the rest go out in the order
					// achievement, task, finish, with the finish sent through
					// RequestStatusManager.
					_levelPvPResultSend = null;
					if (_levelAcheivementSend != null)
					{
						bool sent = MonoNetworkManagerV2.GetInstance().SendPack(_levelAcheivementSend);
						_levelAcheivementSend = null;
					}
					if (_levelTaskSend != null)
					{
						bool sent = MonoNetworkManagerV2.GetInstance().SendPack(_levelTaskSend);
						_levelTaskSend = null;
					}
					if (_levelFinishSend != null)
					{
						RequestStatusManager.SendLevelFinish(_levelFinishSend);
						_levelFinishSend = null;
					}
				}
			}
			else
			{
				// Reached only when nothing is pending, i.e. from the frame after the packets went
				// out.
				this.ReleaseAndLoadScene();
			}
			return;
		}
		int state = _currentState;
		if (state == StateStart)
		{
			_currentStateTimeLeft = _currentStateTimeLeft - UnityEngine.Time.deltaTime;
			if ((_currentStateTimeLeft <= 0))
			{
				// PvP passes through PvPReady with its own countdown. Other levels go straight to
				// Running and set the battle flag, which UpdateTimedState later checks.
				if (this.IsPvPLevel())
				{
					_currentState = StatePvPReady;
					_currentStateTimeLeft = StateDurations[StatePvPReady];
				}
				else
				{
					_currentState = StateRunning;
					LevelGeneralLogicV2.SetIsInBattle(true);
				}
			}
			// While starting, the players, camera, particles, scene and audio run, but the design,
			// NPCs, objects and create list stay idle.
			_inLevelUIManager.__ndbc1b4c900ffe48d575b5da5();
			this.UpdateLeftLock();
			_playerManager.__ndbc1b4c900ffe48d575b5da5();
			_mainCamera.UpdateCameraMovement();
			_particleManager.Update();
			_shurikenParticleManager.Reset();
			_sceneManager.Update();
			_audioManager.__n36a9e7f1c95b82ffb99743e0();
			_UIAudioManager.ApplyActivation();
		}
		else if (state == StatePvPReady)
		{
			// PvPReady counts down to Running and updates the design, players and objects, but not
			// NPCs or scheduled creations.
			_currentStateTimeLeft = _currentStateTimeLeft - UnityEngine.Time.deltaTime;
			if ((_currentStateTimeLeft <= 0))
			{
				_currentState = StateRunning;
			}
			_levelDesign.UpdateLevel();
			_inLevelUIManager.__ndbc1b4c900ffe48d575b5da5();
			this.UpdateLeftLock();
			_playerManager.__ndbc1b4c900ffe48d575b5da5();
			_dynamicObjectManager.UpdateObjects();
			_staticObjectManager.CullOutOfRange();
			_mainCamera.UpdateCameraMovement();
			_particleManager.Update();
			_shurikenParticleManager.Reset();
			_sceneManager.Update();
			_audioManager.__n36a9e7f1c95b82ffb99743e0();
			_UIAudioManager.ApplyActivation();
		}
		else if (state == StateRunning)
		{
			_levelDesign.UpdateLevel();
			_inLevelUIManager.__ndbc1b4c900ffe48d575b5da5();
			// Scheduled creations fire only in this state.
			this.ProcessCreateList();
			this.UpdateLeftLock();
			_playerManager.__ndbc1b4c900ffe48d575b5da5();
			_npcManager.UpdateNPCs();
			_dynamicObjectManager.UpdateObjects();
			_staticObjectManager.CullOutOfRange();
			_mainCamera.UpdateCameraMovement();
			_particleManager.Update();
			_shurikenParticleManager.Reset();
			_sceneManager.Update();
			_audioManager.__n36a9e7f1c95b82ffb99743e0();
			_UIAudioManager.ApplyActivation();
		}
		else if (state == StateWaiting || state == StateStunned)
		{
			// Waiting and Stunned skip the players, camera, particles and scene, so these hold
			// still while NPCs act.
			_inLevelUIManager.__ndbc1b4c900ffe48d575b5da5();
			_npcManager.UpdateNPCs();
			_staticObjectManager.CullOutOfRange();
			_audioManager.__n36a9e7f1c95b82ffb99743e0();
			_UIAudioManager.ApplyActivation();
		}
		else if (state == StateFrozen || state == StateSuspended)
		{
			// Frozen and Suspended also update the players, but still not the camera, particles or
			// scene.
			_inLevelUIManager.__ndbc1b4c900ffe48d575b5da5();
			_playerManager.__ndbc1b4c900ffe48d575b5da5();
			_npcManager.UpdateNPCs();
			_staticObjectManager.CullOutOfRange();
			_audioManager.__n36a9e7f1c95b82ffb99743e0();
			_UIAudioManager.ApplyActivation();
		}
		else if (state == StateTimed)
		{
			// The timed countdown runs first and may switch to Frozen; the rest of this frame
			// still does Timed's updates.
			this.UpdateTimedState();
			_inLevelUIManager.__ndbc1b4c900ffe48d575b5da5();
			_playerManager.__ndbc1b4c900ffe48d575b5da5();
			_npcManager.UpdateNPCs();
			_staticObjectManager.CullOutOfRange();
			_audioManager.__n36a9e7f1c95b82ffb99743e0();
			_UIAudioManager.ApplyActivation();
		}
		else if (state == StatePlayerDown)
		{
			_inLevelUIManager.__ndbc1b4c900ffe48d575b5da5();
			_playerManager.__ndbc1b4c900ffe48d575b5da5();
			_npcManager.UpdateNPCs();
			_staticObjectManager.CullOutOfRange();
			_audioManager.__n36a9e7f1c95b82ffb99743e0();
			_UIAudioManager.ApplyActivation();
		}
		else if (state == StateCutscene)
		{
			// A cutscene moves the design, camera and scene but neither players nor NPCs.
			_levelDesign.UpdateLevel();
			_inLevelUIManager.__ndbc1b4c900ffe48d575b5da5();
			_mainCamera.UpdateCameraMovement();
			_particleManager.Update();
			_shurikenParticleManager.Reset();
			_sceneManager.Update();
			_audioManager.__n36a9e7f1c95b82ffb99743e0();
			_UIAudioManager.ApplyActivation();
		}
		else if (state == StateFinished)
		{
			// The countdown runs only while not negative. The frame it drops below zero runs the
			// finish sequence once, and the negative value stops it from running again. E.g. a 3 s
			// duration at 60 fps finishes after about 180 frames; a lost level with the player
			// alive starts at 0 and finishes on its next frame.
			if ((_currentStateTimeLeft >= 0))
			{
				_currentStateTimeLeft = _currentStateTimeLeft - UnityEngine.Time.deltaTime;
				if ((_currentStateTimeLeft < 0))
				{
					// Pause comes before the packets are built because BuildTaskPacket's extra
					// reports depend on GetIsPaused. The player's GetExpLevel and
					// GetExpForNextLevel values then go to SetLifeCount and SetTimeScale.
					LevelGeneralLogicV2.Pause();
					LevelGeneralLogicV2.SetLifeCount(PlayerGeneralLogicV2.GetExpLevel());
					LevelGeneralLogicV2.SetTimeScale((float)PlayerGeneralLogicV2.GetExpForNextLevel());
					if ((_levelType == MapGeneralLogicDataV2.izq))
					{
						this.UpdateInfiniteLevelPoints();
					}
					if ((_levelType == MapGeneralLogicDataV2.izv))
					{
						this.UpdateInsideWorldExp();
					}
					// All four packets are built whatever the level is; the send branch of
					// UpdateLevel picks which ones go out by IsPvPLevel.
					_levelFinishSend = this.BuildLevelFinishPacket();
					_levelAcheivementSend = this.BuildAchievementPacket();
					_levelTaskSend = this.BuildTaskPacket();
					_levelPvPResultSend = this.BuildPvPResultPacket();
					FriendGeneralLogicV2.RefreshFriendStatus(LevelGeneralLogicV2.GetTeamId());
					if (this.IsPvPLevel())
					{
						FriendGeneralLogicV2.RecordCostumePvP(LevelGeneralLogicV2.GetTeamId());
					}
					// Sets the scene that follows the loading scene: the asset-updating scene for
					// an offline izh level whose download is incomplete, otherwise the main-menu
					// variant for the screen's aspect category.
					if ((_levelType == MapGeneralLogicDataV2.izh && GlobalVars.IsOfflineMode) && !MonoAssetBundleLoaderV2.GetInstance().IsDownloadCompleted())
					{
						SceneGeneralLogic.setLevelProcessFileName(SceneGeneralLogicDataV2.UpdatingAssetsSceneName);
					}
					else if ((GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard))
					{
						SceneGeneralLogic.setLevelProcessFileName(SceneGeneralLogicDataV2.MainMenuIPadSceneName);
					}
					else if ((GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide))
					{
						SceneGeneralLogic.setLevelProcessFileName(SceneGeneralLogicDataV2.MainMenuIPhone5SceneName);
					}
					else
					{
						SceneGeneralLogic.setLevelProcessFileName(SceneGeneralLogicDataV2.MainMenuSceneName);
					}
					if (LevelGeneralLogicV2.GetHasOverride())
					{
						MonoMainMenuTab.SetShowMapDireclty(true);
					}
					// From the next frame UpdateLevel takes the send-and-leave branch.
					_destroyed = true;
				}
			}
			_inLevelUIManager.__ndbc1b4c900ffe48d575b5da5();
			_mainCamera.UpdateCameraMovement();
			_particleManager.Update();
			_shurikenParticleManager.Reset();
			_sceneManager.Update();
			_audioManager.__n36a9e7f1c95b82ffb99743e0();
			_UIAudioManager.ApplyActivation();
			_staticObjectManager.CullOutOfRange();
		}
		else
		{
			// Every state value not handled above ends here.
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}

	/// <summary>
	/// Builds the finish report. The override flag adds rewards and drop records, and izu adds the
	/// challenge fields. The izs, izt and izv blocks apply whether or not the flag is set, and the
	/// izv block overwrites any _addExp set by the override block.
	/// </summary>
	private LevelFinishPacket BuildLevelFinishPacket()
	{
		byte result = (byte)(LevelGeneralLogicV2.GetHasOverride() ? LevelFinishPacket.SecondIndex : LevelFinishPacket.FirstIndex);
		// Level id plus the mode's offset, narrowed to short; e.g. id 12 with an offset of 1000 is
		// sent as 1012.
		LevelFinishPacket packet = new LevelFinishPacket(((short)(_levelID + MapGeneralLogicDataV2.LevelIdOffsets[_levelMode])), result, _levelScorer.GetAssistantTimes(), _useStaminaSaved);
		packet._assistantID = LevelGeneralLogicV2.GetTeamId();
		if (LevelGeneralLogicV2.GetHasOverride())
		{
			packet._addExp = LevelGeneralLogicV2.GetFirstSlotCount() + LevelGeneralLogicV2.GetSecondSlotCount();
			packet._softCoins = LevelGeneralLogicV2.GetThirdSlotCount();
			packet._hardCoins = ((short)LevelGeneralLogicV2.GetFourthSlotCount());
			// The drop arrays run in parallel: entry i of each comes from entry i of LevelScorer's
			// type, unit, slot and kill-count arrays, and the count comes from the type array's
			// length.
			int count = ((System.Array)LevelScorer.GetTypeIds()).Length;
			packet._count = ((byte)count);
			byte[] dropTypes = new byte[count];
			short[] dropIds = new short[count];
			byte[] dropLevels = new byte[count];
			byte[] dropStars = new byte[count];
			for (int index = 0; (index < count); index++)
			{
				dropTypes[index] = ((byte)LevelScorer.GetTypeIds()[index]);
				dropIds[index] = ((short)LevelScorer.GetUnitIds()[index]);
				dropLevels[index] = ((byte)LevelScorer.GetSlotIds()[index]);
				dropStars[index] = ((byte)LevelScorer.GetKillCounts()[index]);
			}
			packet._dropType = dropTypes;
			packet._dropID = dropIds;
			packet._dropLevel = dropLevels;
			packet._dropStar = dropStars;
			if ((_levelType == MapGeneralLogicDataV2.izu))
			{
				// Time spent is 0 unless the design is a BaseLevelDesignExt.
				packet._timeSpend = ((short)((_levelDesign as BaseLevelDesignExt) != null ? _levelDesign.gatheredData.levelTime : 0));
				packet._killingNum = ((short)this.GetUiSecondaryValue());
				packet._zombieExp = ((short)_levelScorer.GetGainedEXP());
				// The ratio for the design's hard level is sent in thousandths, e.g. 1.25 is sent
				// as 1250.
				packet._hardLevelExpRatio = ((int)(NPCData.bng[this.GetDesignLevelIndex()] * 1000));
				// These ids come from the challenge items EndLevel stored for izu levels through
				// CollectCompletedChallenges.
				packet._challenge = this.GetChallengeIds();
				packet._challengeCount = ((byte)((System.Array)packet._challenge).Length);
			}
		}
		if ((_levelType == MapGeneralLogicDataV2.izs))
		{
			packet._addExp = LevelGeneralLogicV2.GetFirstSlotCount() + LevelGeneralLogicV2.GetSecondSlotCount();
			packet._softCoins = LevelGeneralLogicV2.GetThirdSlotCount();
			packet._addProgress = ((short)LevelGeneralLogicV2.GetFifthSlotCount());
		}
		else if ((_levelType == MapGeneralLogicDataV2.izt))
		{
			// Both values are set in EndLevel from the LevelDesignWorldBoss.
			packet._worldBossTime = LevelGeneralLogicV2.GetAttackCount();
			packet._worldBossDamage = LevelGeneralLogicV2.GetReviveCount();
		}
		else if ((_levelType == MapGeneralLogicDataV2.izv))
		{
			// Same product as UpdateInsideWorldExp: gained EXP times the inside-world ratio,
			// truncated, e.g. 200 × 1.5 gives 300.
			packet._addExp = ((int)(_levelScorer.GetGainedEXP() * InsideWorldGeneralLogic.GetInfinitePointRatio()));
		}
		packet._maxOutPutDamage = _playerMaxDamage.value;
		// The friend costume is the first element of that player's array, and is left unset when
		// the player is null or the array is empty.
		if (_playerManager.__ne77b9a9ae9e30b0dbdb6f510() != null)
		{
			if ((((System.Array)_playerManager.__ne77b9a9ae9e30b0dbdb6f510().__n5cbce9f3c747dbf42c733cf4()).Length > 0))
			{
				packet._friendCostumeID = ((short)_playerManager.__ne77b9a9ae9e30b0dbdb6f510().__n5cbce9f3c747dbf42c733cf4()[0]);
			}
		}
		return packet;
	}

	/// <summary>
	/// Returns, in their order, the challenge items of this level's InsideWorldMetaData that pass
	/// CheckChallenge; it returns an empty list when the level's entry is not InsideWorldMetaData.
	/// </summary>
	private System.Collections.Generic.List<InsideChallengeItem> CollectCompletedChallenges()
	{
		System.Collections.Generic.List<InsideChallengeItem> completed = new System.Collections.Generic.List<InsideChallengeItem>();
		InsideWorldMetaData metaData = MapGeneralLogicV2.FindLevelById(((short)_levelID)) as InsideWorldMetaData;
		if (metaData != null)
		{
			System.Collections.Generic.List<InsideChallengeItem> items = metaData.__nffe679bb831c95b67dc17819();
			for (int index = 0; (index < items.Count); index++)
			{
				if (InsideWorldGeneralLogic.CheckChallenge(items[index]))
				{
					completed.Add(items[index]);
				}
			}
		}
		return completed;
	}

	/// <summary>
	/// Ids of the challenge items last stored with SetChallengeItems, in the same order; an empty
	/// list gives an empty array.
	/// </summary>
	private int[] GetChallengeIds()
	{
		System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<InsideChallengeItem> items = LevelGeneralLogicV2.GetChallengeItems();
		for (int index = 0; (index < items.Count); index++)
		{
			ids.Add(items[index].GetChallengeId());
		}
		return ids.ToArray();
	}

	private InLevelAchievementPacket BuildAchievementPacket()
	{
		System.Collections.Generic.Dictionary<int, SafeInt> counters = AchievementGeneralLogic.GetCounters();
		System.Collections.Generic.List<short> ids = new System.Collections.Generic.List<short>();
		System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();
		// AchievementIds is read from index 1 through AchievementCount inclusive, so index 0 is
		// never read. Only ids that have a counter are sent, and each id keeps its value at the
		// same position.
		for (int index = 1; (index <= AchievementGeneralLogicData.AchievementCount); index++)
		{
			if (counters.ContainsKey(AchievementGeneralLogicData.AchievementIds[index]))
			{
				ids.Add(((short)AchievementGeneralLogicData.AchievementIds[index]));
				values.Add(counters[AchievementGeneralLogicData.AchievementIds[index]].value);
			}
		}
		return new InLevelAchievementPacket(ids.ToArray(), values.ToArray());
	}

	/// <summary>
	/// Before collecting, it reports extra level tasks to TaskGeneralLogic.kvm, but only when the
	/// level is paused and has the override flag. It then sends every task entry whose key passes
	/// rhi, pairing ids and values by position.
	/// </summary>
	private InLevelTaskPacket BuildTaskPacket()
	{
		if (LevelGeneralLogicV2.GetIsPaused())
		{
			if (LevelGeneralLogicV2.GetHasOverride())
			{
				int[] weaponLevels = PlayerGeneralLogicV2.GetWeaponLevels();
				string weaponType = string.Empty;
				// Weapons with a level above 0 count as equipped. Equipped weapons of one kind
				// report that kind; two kinds report nothing; with none equipped, the empty kind
				// is reported.
				bool sameType = true;
				int weaponIndex = 0;
				int[] weapons = weaponLevels;
				int weaponCount = ((System.Array)weapons).Length;
				for (; (weaponIndex < weaponCount); weaponIndex++)
				{
					if ((weapons[weaponIndex] > 0))
					{
						if ((weaponType == string.Empty))
						{
							weaponType = WeaponGeneralLogicV2.WeaponKinds[weapons[weaponIndex]];
						}
						else if ((weaponType != WeaponGeneralLogicV2.WeaponKinds[weapons[weaponIndex]]))
						{
							sameType = false;
							break;
						}
					}
				}
				if (sameType)
				{
					TaskGeneralLogic.kvm(1, TaskGeneralLogicData.TaskCode1013, _levelID, 0, weaponType);
				}
				// Passives with a level above 0 are counted, e.g. levels {3, 0, 5} give 2.
				int[] possiveLevels = PlayerGeneralLogicV2.GetPossiveLevels();
				int possiveCount = 0;
				int possiveIndex = 0;
				int[] possives = possiveLevels;
				int possiveLength = ((System.Array)possives).Length;
				for (; (possiveIndex < possiveLength); possiveIndex++)
				{
					if ((possives[possiveIndex] > 0))
					{
						possiveCount++;
					}
				}
				TaskGeneralLogic.kvm(1, TaskGeneralLogicData.TaskCode1014, _levelID, possiveCount, string.Empty);
				TaskGeneralLogic.kvm(1, TaskGeneralLogicData.TaskCode1015, _levelID, PlayerGeneralLogicV2.GetCostumeSubStat(), string.Empty);
				TaskGeneralLogic.kvm(1, TaskGeneralLogicData.TaskCode1018, _levelID, PlayerGeneralLogicV2.GetSuitTotalScore(), string.Empty);
				// This report is made only when both the player and the ally return false from
				// __nc086d62aecdc7277f649cf91.
				if ((!this.GetPlayer().__nc086d62aecdc7277f649cf91()))
				{
					if ((!this.GetAllyPlayer().__nc086d62aecdc7277f649cf91()))
					{
						TaskGeneralLogic.kvm(1, TaskGeneralLogicData.TaskCode1016, _levelID, 0, string.Empty);
					}
				}
				TaskGeneralLogic.kvm(1, TaskGeneralLogicData.TaskCode1017, _levelID, _levelDesign.gatheredData.levelTime, string.Empty);
			}
		}
		System.Collections.Generic.Dictionary<int, SafeInt> tasks = TaskGeneralLogic.rhh();
		System.Collections.Generic.List<short> taskIds = new System.Collections.Generic.List<short>();
		System.Collections.Generic.List<int> taskValues = new System.Collections.Generic.List<int>();
	
		{
			// Each entry whose key passes rhi adds its key, narrowed to short, and its SafeInt
			// value at the same position.
			System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(tasks);
			while (enumerator.MoveNext())
			{
				System.Collections.Generic.KeyValuePair<int, SafeInt> entry = (System.Collections.Generic.KeyValuePair<int, SafeInt>)enumerator.Current;
				if (TaskGeneralLogic.rhi(entry.Key))
				{
					taskIds.Add(((short)entry.Key));
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, entry);
					taskValues.Add(entry.Value.value);
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, entry);
				}
			}
		}
		return new InLevelTaskPacket(taskIds.ToArray(), taskValues.ToArray());
	}

	/// <summary>
	/// Returns 1 while LevelGeneralLogicV2 is locked and 2 otherwise; EndLevelSimple locks on a
	/// win, and both end methods unlock on a loss.
	/// </summary>
	private CommitPvPResultWritePacket BuildPvPResultPacket()
	{
		byte result = (byte)(LevelGeneralLogicV2.GetIsLocked() ? 1 : 2);
		return new CommitPvPResultWritePacket(LevelGeneralLogicV2.GetTeamId(), result);
	}

	/// <summary>
	/// Runs at the finish of izq levels and stores the weekly maximum and the new point total. With
	/// override, the first two reward slots are added and also stored as the turn count; e.g. 40
	/// points with slots 5 and 3 store 48 points and a turn count of 8.
	/// </summary>
	private void UpdateInfiniteLevelPoints()
	{
		LevelGeneralLogicV2.SetActionPoints(PlayerGeneralLogicV2.GetWeekMaxInfiniteLevelPoint());
		int points = PlayerGeneralLogicV2.GetCurrentInfiniteLevelPoint();
		if (LevelGeneralLogicV2.GetHasOverride())
		{
			int gained = LevelGeneralLogicV2.GetFirstSlotCount() + LevelGeneralLogicV2.GetSecondSlotCount();
			LevelGeneralLogicV2.SetTurnCount(gained);
			points = points + gained;
		}
		LevelGeneralLogicV2.SetMovePoints(points);
		// The tower on the map plays the new floor's effect for a pass, the fall for a fail.
		MapGeneralLogicV2.GetAllLevels()[_levelID]._SetUnlockPassEffect(LevelGeneralLogicV2.GetHasOverride());
		MapGeneralLogicV2.GetAllLevels()[_levelID]._SetUnlockFailEffect(!LevelGeneralLogicV2.GetHasOverride());
	}

	private void UpdateInsideWorldExp()
	{
		// Only with override: the gained EXP times the inside-world ratio is passed to
		// SetRemainingTime, the same value the izv finish packet sends as _addExp.
		if (LevelGeneralLogicV2.GetHasOverride())
		{
			int exp = ((int)(_levelScorer.GetGainedEXP() * InsideWorldGeneralLogic.GetInfinitePointRatio()));
			LevelGeneralLogicV2.SetRemainingTime(exp);
		}
	}

	/// <summary>
	/// Connect is called again on every frame spent logged out. The countdown runs only while the
	/// battle flag is set, and ends as soon as the player can pay the revive price or time runs
	/// out: the flag is cleared and the level freezes, so this check does not fire again until the
	/// flag is set again.
	/// </summary>
	private void UpdateTimedState()
	{
		if (!MonoNetworkManagerV2.GetInstance().IsLogin())
		{
			MonoNetworkManagerV2.GetInstance().Connect();
		}
		if (LevelGeneralLogicV2.GetIsInBattle())
		{
			_currentStateTimeLeft = _currentStateTimeLeft - UnityEngine.Time.deltaTime;
			if (((PlayerGeneralLogicV2.GetHardCoins() >= PriceData.GetRevivePrice()) || (_currentStateTimeLeft <= 0)))
			{
				LevelGeneralLogicV2.SetIsInBattle(false);
				this.SetFrozenState();
			}
		}
	}

	/// <summary>
	/// The managers are released before the load. The loading scene is picked by aspect category;
	/// the scene to show after it was stored during the finish sequence.
	/// </summary>
	private void ReleaseAndLoadScene()
	{
		_sceneManager.Release();
		_playerManager.__n8f11b05da785e43e713d0377();
		_particleManager.Dispose();
		_shurikenParticleManager.Dispose();
		_staticObjectManager.DestroyAll();
		if ((GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard))
		{
			UnityEngine.Application.LoadLevel(SceneGeneralLogicDataV2.LoadingMenuSceneNameB);
		}
		else if ((GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide))
		{
			UnityEngine.Application.LoadLevel(SceneGeneralLogicDataV2.LoadingMenuSceneNameC);
		}
		else
		{
			UnityEngine.Application.LoadLevel(SceneGeneralLogicDataV2.LoadingMenuSceneName);
		}
	}

	/// <summary>
	/// Draws the NPC gizmos and the static-object generator gizmos.
	/// </summary>
	public virtual void RefreshObjects()
	{
		_npcManager.DrawGizmos();
		_staticObjectManager.DrawGeneratorGizmos();
	}

	/// <summary>
	/// The left bound only moves right, staying ReferenceHeight behind the camera; e.g. with a
	/// bound of 0, a ReferenceHeight of 640 and the camera at x 1000, the bound becomes 360.
	/// </summary>
	private void UpdateLeftLock()
	{
		if (_levelLeftLock)
		{
			if ((_levelLeftX + LevelConstants.ReferenceHeight < _mainCamera.GetPosition().x))
			{
				_levelLeftX = ((int)(_mainCamera.GetPosition().x - LevelConstants.ReferenceHeight));
			}
		}
	}

	/// <summary>
	/// Each entry whose create distance is below the main player's x runs its callback and is
	/// removed. The index steps back after RemoveAt so the entry shifted into the slot is still
	/// checked. The length is read again on each pass, so entries a callback schedules are checked
	/// in the same loop.
	/// </summary>
	private void ProcessCreateList()
	{
		float playerX = _playerManager.__n77adfc95029e73b173f60e55().GetPosition().x;
		for (int index = 0; (index < _createList.length); index++)
		{
			if (!((_createList[index] as ToCreatePatternMeta).GetCreateDistance() >= playerX))
			{
				ToCreatePatternMeta meta = (ToCreatePatternMeta)_createList[index];
				meta.GetPatternCallBack().Call(new object[0]);
				_createList.RemoveAt(index);
				index--;
			}
		}
	}

	/// <summary>
	/// The entry is appended and fires on the first Running frame in which the main player's x
	/// passes the distance.
	/// </summary>
	public virtual void ScheduleCreate(float distance, Boo.Lang.ICallable callback)
	{
		ToCreatePatternMeta meta = new ToCreatePatternMeta(distance, callback);
		_createList.push(meta);
	}

	/// <summary>
	/// Ends the level once; later calls return at once. It starts the finished countdown, sets the
	/// override and lock flags, shows the result UI, and writes the five reward slots that the
	/// finish sequence reads. World-boss and izu levels then add their own values.
	/// </summary>
	public virtual void EndLevel(bool isWin)
	{
		if ((_currentState == StateFinished))
		{
			return;
		}
		// Death is checked before the state changes; it picks the countdown and the loss dialog.
		bool playerDead = (GetPlayer().IsDead2() ? true : false);
		_levelDesign.__n0cbe2530826620a35c083d1e();
		_currentState = StateFinished;
		// The full finished duration applies after a win or a death; a loss with the player alive
		// gets 0 and finishes on the next frame.
		_currentStateTimeLeft = (!isWin ? (playerDead ? StateDurations[StateFinished] : 0) : StateDurations[StateFinished]);
		_staticObjectManager.TryExpectEquipment(isWin);
		_levelScorer.LogScore();
		_inLevelUIManager.__n4a095b18e3bbcbddb68389e0().__n36a9e7f1c95b82ffb99743e0();
		if (isWin)
		{
			_playerManager.__n77adfc95029e73b173f60e55().GetCvManager().__n084fed08b978af4d7d196a74();
			// A win enables override only when this level's status for the mode equals izz.
			bool isCleared = MapGeneralLogicV2.GetAllLevels()[_levelID].__n3ff9292ba5f21031dff50cc2(_levelMode) == MapGeneralLogicDataV2.izz;
			LevelGeneralLogicV2.EnableOverride(isCleared);
			UnityEngine.Object.Instantiate((UnityEngine.Object)AssetBundleDataV2.LoadAsset("InLevelUI_V3/WinDialog"));
			_UIAudioManager.PlaySound(AudioData.SoundIndex10);
		}
		else
		{
			// A loss clears override, so the finish packet skips its drop section, whose records
			// are also cleared below.
			LevelGeneralLogicV2.ClearOverride();
			LevelGeneralLogicV2.Unlock();
			if (playerDead)
			{
				_playerManager.__n77adfc95029e73b173f60e55().GetCvManager().__ndbc1b4c900ffe48d575b5da5();
				if ((_levelType == MapGeneralLogicDataV2.izt))
				{
					UnityEngine.Object.Instantiate((UnityEngine.Object)AssetBundleDataV2.LoadAsset("InLevelUI_V3/LoseDialog"));
					// The quit hint is made only when no GeneralSingleButtonDialog-tagged object
					// is found or the one found has another name, so a hint already showing is not
					// made a second time.
					MonoBasicLevel.levelManager.GetInLevelUI().__ndf5a59a3fc11519aaa5e9566();
				}
				else if (((UnityEngine.Object)UnityEngine.GameObject.FindWithTag("GeneralSingleButtonDialog") == (UnityEngine.Object)null || ((UnityEngine.Object)UnityEngine.GameObject.FindWithTag("GeneralSingleButtonDialog")).name != "QuitHintDialog"))
				{
					int textId = 10268;
					int messageId = MiscData.qus();
					UnityEngine.GameObject dialog = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog"));
					dialog.name = "QuitHintDialog";
					UnityEngine.Vector3 dialogPosition = dialog.transform.localPosition;
					dialogPosition.z = -1.11f;
					dialog.transform.localPosition = dialogPosition;
					((MonoGeneralSingleButtonDialog)dialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(textId, messageId, null);
					((MonoGeneralSingleButtonDialog)dialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))).HideButton();
					MonoBasicLevel.levelManager.GetInLevelUI().__na12871fee210fb8619291eae();
				}
			}
			LevelScorer.ClearRecords();
		}
		// Slot order: first experience, second bonus experience, third soft coins, fourth hard
		// coins, fifth progress. The finish packet and UpdateInfiniteLevelPoints read them back in
		// that order.
		LevelGeneralLogicV2.SetFirstSlotCount(this.CalculateExp(isWin));
		LevelGeneralLogicV2.SetSecondSlotCount(this.CalculateBonusExp(isWin));
		LevelGeneralLogicV2.SetThirdSlotCount(this.CalculateSoftCoins(isWin));
		LevelGeneralLogicV2.SetFourthSlotCount(this.CalculateHardCoins(isWin));
		LevelGeneralLogicV2.SetFifthSlotCount(this.CalculateProgress(isWin));
		// A world-boss design turns override off and overwrites the first and third slots from its
		// attack count; e.g. an attack count of 1000 with an ExpRatio of 0.5 gives 500.
		if ((_levelType == MapGeneralLogicDataV2.izt))
		{
			if ((_levelDesign as LevelDesignWorldBoss) != null)
			{
				LevelDesignWorldBoss worldBoss = _levelDesign as LevelDesignWorldBoss;
				LevelGeneralLogicV2.EnableOverride(false);
				LevelGeneralLogicV2.SetAttackCount(worldBoss.__nb510c64b17df277c0c58beaf());
				LevelGeneralLogicV2.SetReviveCount(worldBoss.__n32c8b6fae276699df71a4033());
				LevelGeneralLogicV2.SetFirstSlotCount(((int)(worldBoss.__nb510c64b17df277c0c58beaf() * WorldBossGeneralLogicData.ExpRatio)));
				LevelGeneralLogicV2.SetThirdSlotCount(((int)(worldBoss.__nb510c64b17df277c0c58beaf() * WorldBossGeneralLogicData.GoldRatio)));
			}
		}
		else if ((_levelType == MapGeneralLogicDataV2.izu))
		{
			// izu levels store their completed challenges for the finish packet's challenge ids.
			LevelGeneralLogicV2.SetChallengeItems(this.CollectCompletedChallenges());
		}
		AudioData.RefreshSoundPaths();
	}

	/// <summary>
	/// PvP levels get 0. izs levels scale a community reward by the level score, and the other
	/// levels scale the gained EXP. izs levels require a LevelDesignV3A design, because it is cast
	/// to one to read the kill total.
	/// </summary>
	private int CalculateExp(bool isWin)
	{
		int result = 0;
		if ((_levelType == MapGeneralLogicDataV2.izs))
		{
			int score = LevelGeneralLogicV2.CalculateLevelScore();
			int communityLevel = CommunityGeneralLogic.jye();
			int fullReward = MiscData.jdz(communityLevel);
			int killReward = MiscData.jdx(communityLevel);
			int hpReward = MiscData.jdy(communityLevel);
			float totalKills = ((_levelDesign as LevelDesignV3A)).__n6052ee2645f7d2efbb0229b5() - 1;
			// The kill ratio is capped at 1 and uses the design value minus 1 as the total; e.g.
			// 45 kills against 51 − 1 = 50 gives 0.9, and a total of 0 or less gives 0.
			float killRatio = (totalKills > 0 ? UnityEngine.Mathf.Min(1, (_levelScorer.GetTotalKilledNum() / totalKills)) : 0);
			float hpRate = _levelScorer.GetCommunityLevelBossHPRate();
			// A win with a ratio of at least 0.9 earns fullReward × score. Otherwise the reward is
			// (killReward × ratio + hpReward × hpRate) × score, e.g. (10 × 0.5 + 20 × 0.25) × 3 =
			// 30.
			result = (int)(!(isWin && !(killRatio < 0.9f)) ? (killReward * killRatio + hpReward * hpRate) * score : fullReward * score);
		}
		else if (!this.IsPvPLevel())
		{
			// Gained EXP times the player's EXP_RATIO and the design multiplier, truncated, e.g.
			// 100 × 1.2 × 2 = 240; a loss multiplies by jeq and a win adds the design's default
			// count.
			int exp = ((int)(_levelScorer.GetGainedEXP() * _playerManager.__n77adfc95029e73b173f60e55().EXP_RATIO.value * _levelDesign.GetDefaultMultiplier()));
			result = (int)(!isWin ? exp * PlayerGeneralLogicDataV2.jeq : exp + _levelDesign.GetDefaultCount());
		}
		return result;
	}

	/// <summary>
	/// Reads the UI's value only outside izs and PvP; every other case gives 0.
	/// </summary>
	private int CalculateBonusExp(bool isWin)
	{
		int result = 0;
		if (_levelType != MapGeneralLogicDataV2.izs)
		{
			if (!this.IsPvPLevel())
			{
				result = _inLevelUIManager.__n4a095b18e3bbcbddb68389e0().__nef6cbd2161eaea7943ce8693();
			}
		}
		return result;
	}

	private int CalculateSoftCoins(bool isWin)
	{
		int result = 0;
		if (!this.IsPvPLevel())
		{
			// Gained soft coins times (1 + MNY_RATIO), truncated, e.g. 100 with 0.2 gives 120; a
			// loss multiplies by jeq, and a win applies the design's factor and then adds its
			// fixed amount.
			int coins = ((int)(_levelScorer.GetGainedSoftCoinNum() * (1f + _playerManager.__n77adfc95029e73b173f60e55().MNY_RATIO.value)));
			result = (int)(!isWin ? coins * PlayerGeneralLogicDataV2.jeq : coins * _levelDesign.__nfdd13a0e89ad611dd149566d() + _levelDesign.__n76003d0023ae381a7c0a88a2());
		}
		return result;
	}

	/// <summary>
	/// Paid only on a win outside izs and PvP, and only for izh levels or, under the override flag,
	/// the jbp mode; the amount is the level's map meta value for jbp.
	/// </summary>
	private int CalculateHardCoins(bool isWin)
	{
		int result = 0;
		if ((isWin && _levelType != MapGeneralLogicDataV2.izs))
		{
			if (!this.IsPvPLevel())
			{
				if ((_levelType == MapGeneralLogicDataV2.izh || (LevelGeneralLogicV2.GetOverrideFlag() && _levelMode == MapGeneralLogicDataV2.jbp)))
				{
					result = MapGeneralLogicDataV2.mapMetaData[_levelID].__nd2b626dae0c97499d0cc2bdc(MapGeneralLogicDataV2.jbp);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Only izs levels earn progress. The kill ratio is the one CalculateExp uses, with no score
	/// multiplier; e.g. 10 × 0.5 + 20 × 0.25 gives 10 after a loss.
	/// </summary>
	private int CalculateProgress(bool isWin)
	{
		int result = 0;
		if ((_levelType == MapGeneralLogicDataV2.izs))
		{
			int communityLevel = CommunityGeneralLogic.jye();
			int fullProgress = MiscData.jdw(communityLevel);
			int killProgress = MiscData.jdu(communityLevel);
			int hpProgress = MiscData.jdv(communityLevel);
			float totalKills = ((_levelDesign as LevelDesignV3A)).__n6052ee2645f7d2efbb0229b5() - 1;
			float killRatio = (totalKills > 0 ? UnityEngine.Mathf.Min(1, (_levelScorer.GetTotalKilledNum() / totalKills)) : 0);
			float hpRate = _levelScorer.GetCommunityLevelBossHPRate();
			result = (int)(!(isWin && !(killRatio < 0.9f)) ? killProgress * killRatio + hpProgress * hpRate : fullProgress);
		}
		return result;
	}

	/// <summary>
	/// A shorter end with the same once-only guard: it always uses the full finished duration,
	/// locks on a win, unlocks and shows the lose dialog on a loss, and writes no reward slots,
	/// override, equipment or world-boss data.
	/// </summary>
	public virtual void EndLevelSimple(bool isWin)
	{
		if ((_currentState == StateFinished))
		{
			return;
		}
		bool playerDead = (GetPlayer().IsDead2() ? true : false);
		_levelDesign.__n0cbe2530826620a35c083d1e();
		_currentState = StateFinished;
		_currentStateTimeLeft = StateDurations[StateFinished];
		_levelScorer.LogScore();
		_inLevelUIManager.__n4a095b18e3bbcbddb68389e0().__n36a9e7f1c95b82ffb99743e0();
		MonoBasicLevel.levelManager.GetInLevelUI().__ndf5a59a3fc11519aaa5e9566();
		if (isWin)
		{
			_playerManager.__n77adfc95029e73b173f60e55().GetCvManager().__n084fed08b978af4d7d196a74();
			LevelGeneralLogicV2.Lock();
			UnityEngine.Object.Instantiate((UnityEngine.Object)AssetBundleDataV2.LoadAsset("InLevelUI_V3/WinDialog"));
			_UIAudioManager.PlaySound(AudioData.SoundIndex10);
		}
		else
		{
			LevelGeneralLogicV2.Unlock();
			if (playerDead)
			{
				_playerManager.__n77adfc95029e73b173f60e55().GetCvManager().__ndbc1b4c900ffe48d575b5da5();
			}
			UnityEngine.Object.Instantiate((UnityEngine.Object)AssetBundleDataV2.LoadAsset("InLevelUI_V3/LoseDialog"));
			_UIAudioManager.PlaySound(AudioData.SoundIndex10);
		}
		AudioData.RefreshSoundPaths();
	}

	/// <summary>
	/// Only one state is kept, so a second suspend would save StateSuspended itself; Pause skips
	/// the suspend when already suspended.
	/// </summary>
	public virtual void SuspendState()
	{
		_savedState = _currentState;
		_currentState = StateSuspended;
	}

	/// <summary>
	/// Without an earlier suspend the saved value is 0, so the level returns to StateStart.
	/// </summary>
	public virtual void ResumeState()
	{
		_currentState = _savedState;
	}

	/// <summary>
	/// The pause screen: the level is suspended under the pause dialog, made on the first pause
	/// and shown again on each later one.
	/// </summary>
	public virtual void Pause()
	{
		// The quit dialog's cancel pauses a level still suspended under it: its state before the
		// pause stays saved.
		if (_currentState != StateSuspended)
		{
			this.SuspendState();
		}
		if ((_pauseDialog == null))
		{
			_pauseDialog = (MonoLevelPauseDialog)((UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(InLevelUIData.PauseDialogPath))).GetComponent(typeof(MonoLevelPauseDialog));
		}
		_pauseDialog.Show();
	}

	/// <summary>
	/// The pause dialog's quit: the quit dialog takes its place over the suspended level, against
	/// a quit touched by accident; its OK ends the level lost and its cancel pauses again.
	/// </summary>
	public virtual void QuitCurrentLevel()
	{
		_pauseDialog.Hide();
		UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(InLevelUIData.QuitDialogPath));
	}

	public virtual void Resume()
	{
		// The pause dialog exists only after the first Pause, hence the null check before hiding.
		if ((_pauseDialog != null))
		{
			_pauseDialog.Hide();
		}
		this.ResumeState();
	}

	public virtual void SetWaitingState()
	{
		// In PvP, waiting means the player-down state instead.
		if (this.IsPvPLevel())
		{
			_currentState = StatePlayerDown;
		}
		else
		{
			_currentState = StateWaiting;
		}
	}

	public virtual void SetStunnedState()
	{
		_currentState = StateStunned;
	}

	public virtual void SetRunningState()
	{
		_currentState = StateRunning;
	}

	public virtual void SetFrozenState()
	{
		_currentState = StateFrozen;
	}

	public virtual void SetTimedState()
	{
		_currentState = StateTimed;
		// Each call restarts the countdown, so a fresh ShowSaveMe after the store gives the full
		// time again.
		_currentStateTimeLeft = StateDurations[StateTimed];
	}

	/// <summary>
	/// After the player's side falls, the level waits under the save-me dialog: its first button
	/// asks the server for the revive at its price (command 71, whose reply revives), or opens
	/// the store while the crystals are too few, and its second gives the level up as lost.
	/// </summary>
	public virtual void ShowSaveMe()
	{
		this.SetTimedState();
		// Affordability is checked once: the warning, the first button and its callback are fixed
		// when the dialog is made.
		bool canPay = PlayerGeneralLogicV2.GetHardCoins() >= PriceData.GetRevivePrice();
		UnityEngine.GameObject dialog = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog"));
		dialog.name = "SaveMeDialog";
		((MonoGeneralDoubleButtonDialog)dialog.GetComponent(typeof(MonoGeneralDoubleButtonDialog))).Init(LocalizationGeneralLogicData.GetText(SaveMeTitleTextId), LocalizationGeneralLogicData.GetText(SaveMeDespTextId).Replace("#1", string.Empty + PriceData.GetRevivePrice()), (canPay ? string.Empty : LocalizationGeneralLogicData.GetText(SaveMeWarningTextId)), string.Empty, LocalizationGeneralLogicData.GetText((canPay ? SaveMeReviveTextId : SaveMeStoreTextId)), LocalizationGeneralLogicData.GetText(SaveMeGiveUpTextId), (canPay ? new CompilerGenerated.ButtonCallback(RequestStatusManager.SendRelive) : new CompilerGenerated.ButtonCallback(this.SaveMeStoreCallBack)), new CompilerGenerated.ButtonCallback(this.SaveMeGiveUpCallBack));
	}

	// The store opens over the waiting level, and the offer is made again under it.
	public virtual void SaveMeStoreCallBack()
	{
		BankGeneralLogicV2.OpenStore(MonoStoreItemBoxPageManager.FROM_OTHER_PAGE);
		this.ShowSaveMe();
	}

	public virtual void SaveMeGiveUpCallBack()
	{
		// Ends the level as lost; the full finished countdown is used when GetPlayer is dead,
		// otherwise it finishes on the next frame.
		this.EndLevel(false);
	}

	/// <summary>
	/// The server took the revive's price (command 71's reply): the fallen of the player's side
	/// revive and the level runs again.
	/// </summary>
	public virtual void Relive()
	{
		// Every dead member of the player list starts reviving, and the level goes back to Running
		// in the same call.
		for (int index = 0; (index < _playerManager.GetList().Count); index++)
		{
			if (_playerManager.GetList()[index].IsDead2())
			{
				_playerManager.GetList()[index].StartRevive(false);
			}
		}
		this.SetRunningState();
	}

	public virtual void SetCutsceneState()
	{
		_currentState = StateCutscene;
	}

	public virtual void SetPlayerDownState()
	{
		_currentState = StatePlayerDown;
	}

	public virtual float GetStartStateProgress()
	{
		// Fraction of the start countdown still left, e.g. 1.5 s of a 3 s duration gives 0.5; on
		// the frame it ends it can dip below 0.
		return _currentStateTimeLeft / StateDurations[StateStart];
	}

	public virtual float GetCurrentStateProgress()
	{
		// Indexes StateDurations by the current state, so the design's array must cover that
		// state's index.
		return _currentStateTimeLeft / StateDurations[_currentState];
	}

	public virtual bool IsInStartState()
	{
		return _currentState == StateStart;
	}

	public virtual bool IsPvPReadyState()
	{
		return _currentState == StatePvPReady;
	}

	public virtual bool IsRunningState()
	{
		return _currentState == StateRunning;
	}

	public virtual bool IsWaitingState()
	{
		return _currentState == StateWaiting;
	}

	public virtual bool IsStunnedState()
	{
		return _currentState == StateStunned;
	}

	public virtual bool IsFrozenState()
	{
		return _currentState == StateFrozen;
	}

	public virtual bool IsTimedState()
	{
		return _currentState == StateTimed;
	}

	public virtual bool IsPlayerDownState()
	{
		return _currentState == StatePlayerDown;
	}

	public virtual bool IsFinishedState()
	{
		return _currentState == StateFinished;
	}

	public virtual bool IsCutsceneState()
	{
		return _currentState == StateCutscene;
	}

	/// <summary>
	/// True in exactly six states: Waiting, Stunned, PlayerDown, Frozen, Suspended and Timed; false
	/// in Start, PvPReady, Running, Cutscene and Finished.
	/// </summary>
	public virtual bool IsInActionState()
	{
		bool result = _currentState == StateWaiting;
		if (!result)
		{
			result = _currentState == StateStunned;
		}
		if (!result)
		{
			result = _currentState == StatePlayerDown;
		}
		if (!result)
		{
			result = _currentState == StateFrozen;
		}
		if (!result)
		{
			result = _currentState == StateSuspended;
		}
		if (!result)
		{
			result = _currentState == StateTimed;
		}
		return result;
	}

	public virtual int GetDesignCount()
	{
		return _levelDesign.GetMaxWaves();
	}

	public virtual LevelScorer GetLevelScorer()
	{
		return _levelScorer;
	}

	public virtual BaseLevelDesign GetLevelDesign()
	{
		return _levelDesign;
	}

	public virtual BasicCamera GetMainCamera()
	{
		return _mainCamera;
	}

	public virtual SimpleController GetUIController()
	{
		return _inLevelUIManager.__nd26b715881de3752c4e857a1();
	}

	public virtual InLevelUIManagerV3 GetInLevelUI()
	{
		return _inLevelUIManager;
	}

	public virtual BasicPlayer GetPlayer()
	{
		return _playerManager.__n77adfc95029e73b173f60e55();
	}

	public virtual BasicPlayer GetAllyPlayer()
	{
		return _playerManager.__nffe679bb831c95b67dc17819();
	}

	public virtual PlayerManager GetPlayerManager()
	{
		return _playerManager;
	}

	public virtual int GetLowerZ()
	{
		return _levelLowerZ;
	}

	public virtual int GetUpperZ()
	{
		return _levelUpperZ;
	}

	public virtual int GetLeftX()
	{
		return _levelLeftX;
	}

	public virtual UnityEngine.Vector2 GetCameraBounds(UnityEngine.Vector3 position)
	{
		// At a horizontal edge the camera's visible x range at the position is used; otherwise the
		// level's left and right bounds.
		return (_mainCamera.IsAtHorizontalEdge() ? _mainCamera.GetVisibleWorldXRange(position) : new UnityEngine.Vector2(((float)_levelLeftX), ((float)_levelRightX)));
	}

	public virtual int GetRightX()
	{
		return _levelRightX;
	}

	/// <summary>
	/// Clamps z to the lower and upper bounds and x to the left and right bounds, then derives y
	/// from the clamped z; e.g. z 500 with an upper bound of 400 becomes 400, and y becomes 400 ×
	/// FieldOfViewTangent.
	/// </summary>
	public virtual UnityEngine.Vector3 ClampPosition(UnityEngine.Vector3 position)
	{
		UnityEngine.Vector3 result = position;
		if ((result.z > this.GetUpperZ()))
		{
			result.z = this.GetUpperZ();
		}
		else if ((result.z < this.GetLowerZ()))
		{
			result.z = this.GetLowerZ();
		}
		if ((result.x > this.GetRightX()))
		{
			result.x = this.GetRightX();
		}
		else if ((result.x < this.GetLeftX()))
		{
			result.x = this.GetLeftX();
		}
		result.y = result.z * LevelConstants.FieldOfViewTangent;
		return result;
	}

	public virtual int GetCameraLeftEdge()
	{
		// Camera x minus half the aspect's screen width; e.g. x 1000 with a width of 960 gives
		// 520, and the right edge gives 1480.
		return ((int)(_mainCamera.GetPosition().x - GlobalVars.GetScreenWidthForAspect() / 2));
	}

	public virtual int GetCameraRightEdge()
	{
		return ((int)(_mainCamera.GetPosition().x + GlobalVars.GetScreenWidthForAspect() / 2));
	}

	public virtual NPCManager GetNpcManager()
	{
		return _npcManager;
	}

	public virtual System.Collections.Generic.List<Combat.IAttackerUnit> GetAllObjects()
	{
		// Static barriers and containers come first, then the objects CreateEmptyTargetList
		// returns.
		System.Collections.Generic.List<Combat.IAttackerUnit> result = new System.Collections.Generic.List<Combat.IAttackerUnit>();
		System.Collections.Generic.List<BaseStaticObject> staticObjects = _staticObjectManager.GetBarriersAndContainers();
		System.Collections.Generic.List<Combat.IAttackerUnit> dynamicObjects = _dynamicObjectManager.CreateEmptyTargetList();
		int index = 0;
		for (index = 0; (index < staticObjects.Count); index++)
		{
			result.Add(staticObjects[index]);
		}
		for (index = 0; (index < dynamicObjects.Count); index++)
		{
			result.Add(dynamicObjects[index]);
		}
		return result;
	}

	public virtual StaticObjectManager GetStaticObjectManager()
	{
		return _staticObjectManager;
	}

	public virtual DynamicObjectManager GetDynamicObjectManager()
	{
		return _dynamicObjectManager;
	}

	public virtual ParticleManager GetParticleManager()
	{
		return _particleManager;
	}

	public virtual ShurikenParticleManager GetShurikenParticleManager()
	{
		return _shurikenParticleManager;
	}

	public virtual int GetLevelID()
	{
		return _levelID;
	}

	public virtual int GetLevelType()
	{
		return _levelType;
	}

	public virtual int GetLevelHardLevel()
	{
		return _levelHardLevel;
	}

	public virtual int GetDesignLevelIndex()
	{
		return _levelDesign.GetHardLevel();
	}

	public virtual bool HasDesignFlag()
	{
		return _levelDesign.__nc34a0b4e6f1297c63e046fcd();
	}

	public virtual UIAudioManager GetUIAudioManager()
	{
		return _UIAudioManager;
	}

	public virtual bool IsPvPLevel()
	{
		return _isPvPLevel;
	}

	public virtual bool IsFriendlyFire()
	{
		return _frindlyFire;
	}

	public virtual UnityEngine.NetworkView GetLocalNetworkView()
	{
		return _localNetworkView;
	}

	public virtual MonoWeaponStaticData GetWeaponStaticData()
	{
		return WEAPON_STATIC_DATA;
	}

	public virtual AudioManager GetAudioManager()
	{
		return _audioManager;
	}

	public virtual int GetUiPrimaryValue()
	{
		return _inLevelUIManager.__n4a095b18e3bbcbddb68389e0().__n084fed08b978af4d7d196a74();
	}

	public virtual int GetUiSecondaryValue()
	{
		return _inLevelUIManager.__n4a095b18e3bbcbddb68389e0().__nef6cbd2161eaea7943ce8693();
	}

	public virtual UnityEngine.SkinnedMeshRenderer GetSceneRenderer()
	{
		return _sceneManager.GetBackRenderer();
	}

	public virtual void SetDesignValue(float value)
	{
		_levelDesign.__n312933454ca7c806aef843c2(value);
	}

	public virtual void UpdateMaxDamage(int damage)
	{
		// Keeps the largest value seen; since it starts at 0, negative damage never changes it.
		_playerMaxDamage.value = UnityEngine.Mathf.Max(_playerMaxDamage.value, damage);
	}

	public virtual SceneWind GetSceneWind()
	{
		return _sceneManager.GetSceneWind();
	}

	public virtual bool IsUltimateMode()
	{
		// True for izq, the type whose finish runs UpdateInfiniteLevelPoints.
		return _levelType == MapGeneralLogicDataV2.izq;
	}

	public virtual bool IsBossLevel()
	{
		// True for izt, the type EndLevel handles with a LevelDesignWorldBoss.
		return _levelType == MapGeneralLogicDataV2.izt;
	}

	public virtual bool IsReplaying()
	{
		// True when the level was started as a retry.
		return _useStaminaSaved == 1;
	}

	public virtual int getMainPlayerType()
	{
		// The same normalized role id InitializeLevel gives the first spawned player.
		return EquipmentGeneralLogic.NormalizeRoleId(PlayerGeneralLogicV2.GetRoleLevel());
	}

	public virtual int GetRemainingTime()
	{
		// Seconds left of the design's time limit.
		return _levelDesign.GetTimeLimit() - _levelDesign.gatheredData.levelTime;
	}

	public virtual ScreenSpaceShadowManager _GetScreenSpaceShadowManager()
	{
		// Made on the first call and the same instance returned afterwards.
		if (_screenSpaceShadowManager == null)
		{
			_screenSpaceShadowManager = new ScreenSpaceShadowManager();
		}
		return _screenSpaceShadowManager;
	}
}
