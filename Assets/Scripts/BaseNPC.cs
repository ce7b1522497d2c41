using System;
using System.Collections.Generic;
using UnityEngine;
using Combat;

/// <summary>
/// Base of every enemy: the view, the state machine (state id, time left in it), movement and
/// knockback, hit points, flashers, the face, sounds, the attack target and the buffs. Each frame
/// NPCManager calls UpdateBossFrame; the first frame runs ResetState, then UpdateAnimationState
/// moves the NPC, runs the subclass state logic (UpdateState) and its animation
/// (__n7a53cc5deb60512f3dacacc7).
/// </summary>
[Serializable]
public class BaseNPC : IAttackerUnit, IComboChain, IHitInfoProvider, IAttackInfo, IFlashable
{
    // Animation layers: the hit flinch plays additively on its own layer over run or attack.
    public enum AnimLayer { Base = 0, Move = 1, Attack = 2, Hit = 3 }

    // Base state ids; a subclass numbers its own states from 4 up.
    [NonSerialized] public static int BORN_STATE = 0;
    [NonSerialized] public static int RUN_STATE = 1;
    [NonSerialized] public static int ATTACK_STATE = 2;
    [NonSerialized] public static int DIE_STATE = 3;
    [NonSerialized] public static int STOP_STATE = 4;
    [NonSerialized] public static int DEADLY_ATTACK_END_STATE = 2;
    // BaseNPCG numbers its own states after its six animator states.
    [NonSerialized] public static int S_DERIVED_STA = 6;

    // Seconds per state, indexed by state id: born, run, attack, die, stop, and the subclass
    // states 5 to 7. Each NPC has its own table; BaseNPCG and BaseBoss replace it with theirs.
    protected float[] STATE_TIME_INTERVAL = new float[] { 1.0f, 0f, 1.0f, 3.4f, 1.5f, 1.2f, 0.8f, 1.0f };

    // Sound slots of _soundList.
    [NonSerialized] public static int BORN_SOUND_INDEX = 0;
    [NonSerialized] public static int ATTACK_SOUND_INDEX = 1;
    [NonSerialized] public static int HIT_SOUND_INDEX = 2;
    [NonSerialized] public static int DIE_SOUND_INDEX = 3;
    [NonSerialized] public static int SWEEP_SOUND_INDEX = 4;
    [NonSerialized] public static int _SOUND_NPC_370_FOOT_STEP = 5;
    [NonSerialized] public static int DEADLY_BURN_SFX = SWEEP_SOUND_INDEX;

    // Movement: speeds are world units per second; z distances count VERTICAL_DISTANCE_FACTOR
    // times.
    [NonSerialized] public static float MAX_NORMAL_MOVE_SPEED = 120f;
    [NonSerialized] public static float NPC_BASE_RUN_SPEED = 100f;
    [NonSerialized] public static float BASE_WALK_SPEED = 80f;
    [NonSerialized] public static float DEADLY_ATTACK_MOVE_SPEED = 260f;
    [NonSerialized] public static float ATTACK_DASH_SPEED = 360f;
    [NonSerialized] public static float VERTICAL_DISTANCE_FACTOR = 2f;
    [NonSerialized] public static float SLOW_SPEED_RATIO = 0.5f;
    [NonSerialized] public static float CONFUSED_MOVE_SPEED_RATIO = 0.6f;
    [NonSerialized] public static float PLAYER_HASTE_RATIO = 1.5f;
    [NonSerialized] public static float BOSS_SPEED_SPEED_RATIO = 0.8f;
    [NonSerialized] public static float BOSS_SCALEF_RATIO = 1.5f;
    [NonSerialized] public static float DIE_ANIMATION_SPEED_FACTOR = 0.5f;
    [NonSerialized] public static float CHARACTER_IS_RIGHT_FACTOR = -1f;
    [NonSerialized] public static float SPEED_TURN_TIME = 0.5f;
    [NonSerialized] public static float SUMMON_TIME = 10f;

    // Attack reach and timing.
    [NonSerialized] public static float ATTACK_JUDGE_RANGE = 60f;
    [NonSerialized] public static float ATTACK_AFTERMATH_RANGE = 70f;
    [NonSerialized] public static float ATTACK_KEEP_DISTANCE = 400f;
    [NonSerialized] public static float ATTACK_START_DISTANCE = 300f;
    [NonSerialized] public static float VELOCITY_2_ATTACK = 200f;
    [NonSerialized] public static float hjh = 80f;
    [NonSerialized] public static float ATTACK_TIME = 0.5f;
    [NonSerialized] public static float ATTACK_FULLTIME = 1.5f;
    [NonSerialized] public static float ATTACK_DELAY = 0.4f;
    [NonSerialized] public static int RETREAT_DISTANCE = 50;
    [NonSerialized] public static int KILL_NPC_EXP = 10;
    [NonSerialized] public static int CREATE_COLLISION_RADIUS = 40;
    [NonSerialized] public static int SHOOTING_COLLISION_RADIUS = 50;
    [NonSerialized] public static int CONTINUES_FLY_TEXT_DISTANCE = 20;
    [NonSerialized] public static float HP_BAR_WIDTH = 100f;
    [NonSerialized] public static float HP_RATIO = 1f;
    [NonSerialized] public static int BORN_RENDER_QUEUE = 3100;

    // Ranks, as NPCData reads them: normal, elite, champion, boss.
    [NonSerialized] public static int hjw = 0;
    [NonSerialized] public static int hjx = 1;
    [NonSerialized] public static int hjy = 2;
    [NonSerialized] public static int hjz = 3;

    // Size of what an NPC throws or shoots: slowed NPCs shoot smaller arrows, powered-up and big
    // ones bigger shots.
    [NonSerialized] public static float hjq = 0.8f;
    [NonSerialized] public static float NPC_POWERUP_SIZE = 1.5f;
    [NonSerialized] public static float BIG_NPC_SCALE_X_ZOOM_RATIO = 1.6f;

    // World-boss melee reach: z counts hjb times, within hjc plus the target's radius.
    [NonSerialized] public static float hjb = 2f;
    [NonSerialized] public static float hjc = 120f;

    // Pushing apart of crowded NPCs of one group (CollisionManager).
    [NonSerialized] public static float SEPARATION_MIN_RANGE = 1f;
    [NonSerialized] public static float SEPARATION_MAX_RANGE = 80f;
    [NonSerialized] public static float REPULSION = 1f;

    // Knockback taken: STRONG_RETREAT_RATIO times HARD_SKIN_RETREAT_RATIO of the pushed distance.
    [NonSerialized] public static float HARD_SKIN_RETREAT_RATIO = 0.8f;
    // Elites multiply these per NPC.
    public float STRONG_RETREAT_RATIO = 1f;
    public float STRONG_SLOW_RATIO = 1f;
    public float STRONG_WEAPON_FREEZE_RATIO = 1f;

    protected GameObject _npcView;
    protected Transform _npcTransform;
    protected Animation _npcAnimation;

    protected int _runtimeID;
    protected int _typeID;
    protected int _uniqueID;
    protected bool _skipBorn;
    protected bool _isLocal;
    protected bool _isMirror;
    protected bool _initialized;
    protected List<int> _eliteTypeList;
    protected List<int> _dropList;
    protected List<int> _equipTypeList;
    protected List<int> _equipIdList;
    protected List<int> _equipLevelList;

    protected int _currentState;
    protected float _currentStateTimeLeft;
    protected bool _onHit;
    protected bool _notDieDramatically;
    protected bool _firstUpdate;
    protected bool _inTeleport;
    protected bool _toBeDestroyed;
    protected bool _activated;

    // Current move speed and the knockback still to be applied, in world units.
    protected float _speedX;
    protected float _speedZ;
    protected float _retreatDistanceX;
    protected float _retreatDistanceZ;
    protected float _moveSpeed;

    // Attack in progress: time left before it lands, and whether one is running.
    protected float _attackTimeLeft;
    protected bool _inCurrentAttack;

    protected BoundedResource _HP;
    protected float _attackValue;
    protected float _originLocalScale;
    protected Flasher _hitFlasher;
    protected Flasher _dieFlasher;
    protected CharacterFaceManager _faceMgr;
    protected List<AudioSource> _soundList;
    protected IHitInfoProvider _attackTarget;
    protected BuffManager _buffManager;

    // Random wander offsets used while sheeped or blinded.
    protected Vector3 _sheepPosition;
    protected Vector3 _blindPosition;

    protected List<GameObject> _continuesHurtFlyText;
    protected GameObject _HPBar;
    protected Mesh _HPBarInner;
    protected float _HPBarInnerUVXMIN;
    protected float _HPBarInnerUVXMAX;
    protected GameObject _bubbleFace;
    protected EvilKingEyeEffectParticle _evilKingEyeEffect;
    protected HaltParticle _iceCoffinEffect;
    protected HPBar _npcHPBar;
    protected NPCStateController _stateController;
    protected Transform _attachedShape;
    protected bool _ignorePlayer;
    protected float _damageScale = 1f;

    // Buff-set values read by DataLogicV2 and CollisionManager.
    public float FIGHT_POWER_UP_RATIO;
    public float FRAGILE_RATIO;
    public float IMMOB_DAMAGE_ADD_RATIO;
    public float SHEEP_SLOW_RATIO;
    public float SLOW_RATIO;
    public float SPEED_UP_RATIO = 1f;
    public float WEAK_RATIO;
    public float SHIELD_DAMAGE_ADD_RATIO;
    public float COVER_PHYSICAL_DAMAGE_REDUCE;
    public float COVER_ELEMENTAL_DAMAGE_REDUCE;
    public BaseProtectCoverElite coverElite;
    public BaseElite shieldElite;
    protected float[] _weaponResists = new float[15];

    // The class of each kind of enemy, so an NPC knows its type id from the class NPCManager made.
    [NonSerialized]
    private static Dictionary<Type, int> TypeIds;

    public BaseNPC(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
                   List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
    {
        _npcView = (GameObject)UnityEngine.Object.Instantiate(npcPrefab);
        _npcTransform = _npcView.transform;
        _npcTransform.position = new Vector3(bornX, bornZ * LevelConstants.FieldOfViewTangent, bornZ);
        _npcAnimation = _npcView.animation;
        _originLocalScale = _npcTransform.localScale.z;
        _isMirror = mirror;
        if (mirror)
            _npcTransform.localScale = new Vector3(-_npcTransform.localScale.x, _npcTransform.localScale.y, _npcTransform.localScale.z);
        _runtimeID = runtimeID;
        _typeID = LookupTypeId(GetType());
        _uniqueID = uniqueID;
        _skipBorn = skipBorn;
        _isLocal = isLocal;
        _eliteTypeList = eliteTypeList;
        _dropList = dropList;
        _equipTypeList = equipTypeList;
        _equipIdList = equipIdList;
        _equipLevelList = equipLevelList;
        _notDieDramatically = false;
        int level = MonoBasicLevel.levelManager.GetDesignLevelIndex();
        float maxHP = NPCData.GetHpOffsetValue(level);
        _HP = new BoundedResource(maxHP > 0 ? maxHP : 1, true);
        _attackValue = NPCData.GetAttackValue(level);
        _moveSpeed = MAX_NORMAL_MOVE_SPEED;
        _soundList = new List<AudioSource>();
        foreach (AudioSource source in _npcView.GetComponentsInChildren(typeof(AudioSource)))
            _soundList.Add(source);
        while (_soundList.Count <= _SOUND_NPC_370_FOOT_STEP)
            _soundList.Add((AudioSource)_npcView.AddComponent(typeof(AudioSource)));
        Renderer body = (Renderer)_npcView.GetComponentInChildren(typeof(Renderer));
        _hitFlasher = new Flasher(body, NPCData.AlertColor, 0.05f, 0.05f, 0.1f, Flasher.ColorFlag);
        _dieFlasher = new Flasher(body, NPCData.FadeColor, 0.1f, 0.1f, 0.1f, Flasher.ColorFlag);
        _faceMgr = CreateFaceManager();
        _buffManager = new BuffManager();
        _continuesHurtFlyText = new List<GameObject>();
        _stateController = new NPCStateController();
        _currentState = BORN_STATE;
        _currentStateTimeLeft = 0;
        _attackTarget = (IHitInfoProvider)MonoBasicLevel.levelManager.GetPlayer();
        ScaleAttackPower(IsElite() ? NPCData.GetEliteHpScale(_typeID, level) : 1f, NPCData.GetRankDamageScale(_typeID, GetBlockRadius()));
    }

    /// <summary>
    /// The clip name stem of this kind's model, e.g. "NPC_150" for "NPC/NPC_150" or "NPC_01" for
    /// "NPC/NPC_01_Step_07"; the kinds name their clips stem + action ("NPC_50Run").
    /// </summary>
    protected virtual string ClipPrefix()
    {
        string path = NPCData.GetModelPath(_typeID);
        string name = path.Substring(path.LastIndexOf('/') + 1);
        int step = name.IndexOf("_Step");
        return step >= 0 ? name.Substring(0, step) : name;
    }

    private static int LookupTypeId(Type type)
    {
        if (TypeIds == null)
        {
            TypeIds = new Dictionary<Type, int>();
            TypeIds[typeof(MeleeNpc)] = NPCData.Npc01Id;
            TypeIds[typeof(ArcherNpc)] = NPCData.Npc10Id;
            TypeIds[typeof(MeleeNpc2)] = NPCData.Npc20Id;
            TypeIds[typeof(DashNpc)] = NPCData.Npc30Id;
            TypeIds[typeof(NPC_40)] = NPCData.Npc40Id;
            TypeIds[typeof(NPC_50)] = NPCData.Npc50Id;
            TypeIds[typeof(NPC_60)] = NPCData.Npc60Id;
            TypeIds[typeof(MoleNpc)] = NPCData.Npc70Id;
            TypeIds[typeof(NpcEntity)] = NPCData.Npc80Id;
            TypeIds[typeof(NPC_90)] = NPCData.Npc90Id;
            TypeIds[typeof(NpcStatProvider)] = NPCData.Npc100Id;
            TypeIds[typeof(ArcherNpc2)] = NPCData.Npc110Id;
            TypeIds[typeof(ExplosiveNpc)] = NPCData.Npc120Id;
            TypeIds[typeof(NPC_130)] = NPCData.Npc130Id;
            TypeIds[typeof(NPC_140)] = NPCData.Npc140Id;
            TypeIds[typeof(WheeledNpc)] = NPCData.Npc150Id;
            TypeIds[typeof(BombCarNpc)] = NPCData.Npc160Id;
            TypeIds[typeof(RunnerCarNpc)] = NPCData.Npc170Id;
            TypeIds[typeof(AirborneNpc)] = NPCData.Npc180Id;
            TypeIds[typeof(NPC_190)] = NPCData.Npc190Id;
            TypeIds[typeof(NPC_200)] = NPCData.Npc200Id;
            TypeIds[typeof(NPC_210)] = NPCData.Npc210Id;
            TypeIds[typeof(NPC_220)] = NPCData.Npc220Id;
            TypeIds[typeof(NPC_230)] = NPCData.Npc230Id;
            TypeIds[typeof(ArcherNpc3)] = NPCData.Npc240Id;
            TypeIds[typeof(HealingNpc)] = NPCData.Npc250Id;
            TypeIds[typeof(WeakeningNpc)] = NPCData.Npc260Id;
            TypeIds[typeof(TwinJetFighter)] = NPCData.Npc270Id;
            TypeIds[typeof(NPC_280)] = NPCData.Npc280Id;
            TypeIds[typeof(JetAttackNPC)] = NPCData.Npc290Id;
            TypeIds[typeof(NPC_300)] = NPCData.Npc300Id;
            TypeIds[typeof(EyeEffectNpc)] = NPCData.Npc310Id;
            TypeIds[typeof(BanelingCallerNpc)] = NPCData.Npc320Id;
            TypeIds[typeof(BanelingSplitCallerNpc)] = NPCData.Npc330Id;
            TypeIds[typeof(ShieldLaserNpc)] = NPCData.Npc340Id;
            TypeIds[typeof(NPC_350)] = NPCData.Npc350Id;
            TypeIds[typeof(NPC_360)] = NPCData.Npc360Id;
            TypeIds[typeof(NPC_370_Girl)] = NPCData.Npc370Id;
            TypeIds[typeof(NPC_370_Fox0)] = NPCData.Npc370Fox0Id;
            TypeIds[typeof(NPC_370_Fox1)] = NPCData.Npc370Fox1Id;
            TypeIds[typeof(NPC_370_Fox2)] = NPCData.Npc370Fox2Id;
        }
        int id;
        return TypeIds.TryGetValue(type, out id) ? id : NPCData.Npc01Id;
    }

    /// <summary>
    /// One still face per face option, all showing the face slot's own UVs; the subclasses switch
    /// between them by option id.
    /// </summary>
    protected virtual CharacterFaceManager CreateFaceManager()
    {
        SkinnedMeshRenderer skin = (SkinnedMeshRenderer)_npcView.GetComponentInChildren(typeof(SkinnedMeshRenderer));
        Mesh mesh = skin != null ? skin.sharedMesh : null;
        Vector2[] uv = new Vector2[4];
        if (mesh != null && mesh.uv != null && mesh.uv.Length >= 4)
            for (int i = 0; i < 4; i++)
                uv[i] = mesh.uv[i];
        List<BaseCharacterFace> faces = new List<BaseCharacterFace>();
        int[] options = { CharacterFaceData.FaceOptionA1, CharacterFaceData.FaceOptionA2, CharacterFaceData.FaceOptionA3, CharacterFaceData.FaceOptionA4 };
        for (int i = 0; i < options.Length; i++)
            faces.Add(new BaseCharacterFace(options[i], i, 0.5f, uv, 0, new float[] { 0f }, new int[] { 0 }));
        return new CharacterFaceManager(faces, CharacterFaceData.FaceOptionA1, mesh);
    }

    #region frame

    /// <summary>
    /// Called by NPCManager each frame. The state is set up on the first frame, when the
    /// subclass constructors have run.
    /// </summary>
    public virtual void UpdateBossFrame()
    {
        if (!_initialized)
        {
            _initialized = true;
            ResetState(_skipBorn);
        }
        UpdateAnimationState();
    }

    public virtual void UpdateAnimationState()
    {
        if (MonoBasicLevel.levelManager.IsInActionState())
        {
            if (_npcAnimation != null && _npcAnimation.enabled)
            {
                _npcAnimation.enabled = false;
                for (int i = 0; i < _soundList.Count; i++)
                    if (_soundList[i].isPlaying) _soundList[i].Pause();
            }
            return;
        }
        if (_npcAnimation != null && !_npcAnimation.enabled)
            _npcAnimation.enabled = true;
        UpdateMovement();
        UpdateIdleMotion();
        UpdateState();
        UpdateDotState();
        UpdateHPBar();
        _buffManager.UpdateBuffs();
        Flash();
        _onHit = false;
    }

    /// <summary>Sets the state up when the NPC enters play; skipBorn starts it running.</summary>
    protected virtual void ResetState(bool skipBorn)
    {
        _speedX = 0;
        _speedZ = 0;
        _retreatDistanceX = 0;
        _retreatDistanceZ = 0;
        _currentState = skipBorn ? RUN_STATE : BORN_STATE;
        _currentStateTimeLeft = STATE_TIME_INTERVAL[_currentState];
    }

    public virtual void ConfigureAnimations()
    {
        _npcAnimation.wrapMode = WrapMode.Loop;
    }

    /// <summary>The per-frame animation step of the current state.</summary>
    protected virtual void __n7a53cc5deb60512f3dacacc7()
    {
        _faceMgr.UpdateFace();
    }

    /// <summary>The per-frame logic of the current state: born, run, attack, die.</summary>
    protected virtual void UpdateState()
    {
        if (_currentState == BORN_STATE)
        {
            _currentStateTimeLeft -= Time.deltaTime;
            if (_currentStateTimeLeft <= 0) _currentState = RUN_STATE;
        }
        else if (_currentState == RUN_STATE)
        {
            UpdateRetreat();
            if (HasAttackTarget()) CollisionManager.MoveNpcTowards(this, _attackTarget.GetPosition());
        }
        else if (_currentState == DIE_STATE)
        {
            _currentStateTimeLeft -= Time.deltaTime;
            if (_currentStateTimeLeft <= NPCData.ShadowTotalBlur && !_dieFlasher.IsFlashing())
                _dieFlasher.Start();
        }
    }

    /// <summary>
    /// Keeps the NPC on the ground inside the level's depth band; the steps themselves are made
    /// by the state logic (CollisionManager.MoveNpcTowards) and by the knockback.
    /// </summary>
    protected virtual void UpdateMovement()
    {
        Vector3 pos = _npcTransform.position;
        float z = Mathf.Clamp(pos.z, GetMinZ(), GetMaxZ());
        if (z == pos.z) return;
        // y follows the depth change, so a flying NPC keeps its height above the ground.
        pos.y += (z - pos.z) * LevelConstants.FieldOfViewTangent;
        pos.z = z;
        _npcTransform.position = pos;
    }

    /// <summary>Plays the animation of the current state.</summary>
    protected virtual void UpdateIdleMotion()
    {
        __n7a53cc5deb60512f3dacacc7();
    }

    /// <summary>
    /// Applies a share of the knockback still pending each frame, so a push plays out over a few
    /// frames; the z position stays inside the level.
    /// </summary>
    protected virtual void UpdateRetreat()
    {
        if (_retreatDistanceX == 0 && _retreatDistanceZ == 0) return;
        float step = Mathf.Min(1f, Time.deltaTime * 10f);
        float dx = _retreatDistanceX * step;
        float dz = _retreatDistanceZ * step;
        _retreatDistanceX -= dx;
        _retreatDistanceZ -= dz;
        if (Mathf.Abs(_retreatDistanceX) < 1) _retreatDistanceX = 0;
        if (Mathf.Abs(_retreatDistanceZ) < 1) _retreatDistanceZ = 0;
        if (IsRetreatBlocked()) return;
        Vector3 pos = _npcTransform.position;
        float z = Mathf.Clamp(pos.z + dz, GetMinZ(), GetMaxZ());
        pos.x += dx;
        pos.y += (z - pos.z) * LevelConstants.FieldOfViewTangent;
        pos.z = z;
        _npcTransform.position = pos;
    }

    public virtual void ResetRetreat()
    {
        _retreatDistanceX = 0;
        _retreatDistanceZ = 0;
    }

    public virtual bool IsRetreatBlocked()
    {
        return IsImmuneToKnockback();
    }

    /// <summary>Burn and bleed damage over time is dealt by the buffs; here the dead stop them.</summary>
    protected virtual void UpdateDotState()
    {
        if (IsKilled() && _buffManager.HasAnyExclusiveBuff()) _buffManager.RemoveExclusiveBuffs();
    }

    protected virtual void UpdateHPBar()
    {
        UpdateEffects();
    }

    protected virtual void UpdateEffects()
    {
        _hitFlasher.Update();
        _dieFlasher.Update();
    }

    protected virtual void Flash()
    {
        if (_onHit && !_hitFlasher.IsFlashing()) _hitFlasher.Start(1);
        _faceMgr.UpdateFace();
    }

    protected virtual void UpdateBubbleFacePosition()
    {
        _bubbleFace.transform.position = _npcTransform.position + new Vector3(0, 200, -1);
    }

    protected virtual void UpdateHitState() { if (_onHit) _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3); }
    protected virtual void UpdateDefend() { _attackTimeLeft = Mathf.Max(0, _attackTimeLeft - Time.deltaTime); }
    protected virtual bool IsInEvasion() { return _inTeleport; }
    protected virtual void UpdateEvasion() { _inTeleport = false; }
    protected virtual void ApplyBuffEffect() { _buffManager.ActivateAllBuffs(); }
    /// <summary>A dying NPC stops walking but still slides out the knockback of the last hit.</summary>
    protected virtual void UpdateDie()
    {
        _speedX = 0;
        _speedZ = 0;
        UpdateRetreat();
    }

    /// <summary>
    /// The born phase starts: the born particle plays and the body draws above it until the
    /// subclass restores its render queue when the phase ends.
    /// </summary>
    protected virtual void PlayBornEffect()
    {
        MonoBasicLevel.levelManager.GetParticleManager().AddBornEffect(_npcTransform.position, false);
        ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue = BORN_RENDER_QUEUE;
    }
    public virtual void OnDeathEnd() { _toBeDestroyed = true; }
    public virtual int GetBossTypeId() { return 0; }

    #endregion

    #region attack

    public virtual bool CanStartAttack()
    {
        if (!HasAttackTarget() || IsDisabled() || HasSheepBuff()) return false;
        Vector3 target = _attackTarget.GetPosition();
        Vector3 pos = _npcTransform.position;
        return Vector2.Distance(Vector2.zero, new Vector2(target.x - pos.x, (target.z - pos.z) * VERTICAL_DISTANCE_FACTOR)) < ATTACK_JUDGE_RANGE + _attackTarget.GetRadius();
    }

    /// <summary>The swing starts: the attack sound plays and the face shows the effort.</summary>
    protected virtual void BeginAttack()
    {
        _inCurrentAttack = true;
        PlaySound(ATTACK_SOUND_INDEX);
        _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
    }

    /// <summary>The swing lands: everything of the other side in reach is hit.</summary>
    protected virtual void OnAttack()
    {
        InteractiveManager.InteractAllByTags(this, IsPlayer() ? EntityData.ATTACK_RIGHT_SIDE : EntityData.ATTACK_LEFT_SIDE, new int[1] { InteractiveManager.Tag01 });
    }

    /// <summary>A mirrored NPC faces the players in a confront and holds its fire at them.</summary>
    protected virtual bool _cartoonConfront()
    {
        return _isMirror;
    }

    /// <summary>Turns the NPC to its target; facing right means a negative x scale.</summary>
    public virtual void FaceAttackTarget()
    {
        if (!HasAttackTarget()) return;
        bool targetRight = _attackTarget.GetPosition().x > _npcTransform.position.x;
        if (targetRight != IsFlipped())
            _npcTransform.localScale = new Vector3(-_npcTransform.localScale.x, _npcTransform.localScale.y, _npcTransform.localScale.z);
    }

    public virtual void StartRun()
    {
        _currentState = RUN_STATE;
        _currentStateTimeLeft = STATE_TIME_INTERVAL != null ? STATE_TIME_INTERVAL[RUN_STATE] : 0;
    }

    /// <summary>An attack with no wind-up: it lands at once when the target is in reach.</summary>
    protected virtual void TryAttack()
    {
        if (CanStartAttack()) OnAttack();
    }

    /// <summary>The attack countdown: the hit lands when it runs out, then back to running.</summary>
    protected virtual void AttackUpdate()
    {
        if (!_inCurrentAttack)
        {
            _inCurrentAttack = true;
            _attackTimeLeft = STATE_TIME_INTERVAL[ATTACK_STATE] / 2;
        }
        _attackTimeLeft -= Time.deltaTime;
        _currentStateTimeLeft -= Time.deltaTime;
        if (_attackTimeLeft <= 0 && _inCurrentAttack && HasAttackTarget())
        {
            OnAttack();
            _attackTimeLeft = float.MaxValue;
        }
        if (_currentStateTimeLeft <= 0)
        {
            _inCurrentAttack = false;
            _currentState = RUN_STATE;
        }
    }

    /// <summary>A hit or a spell breaks the attack in progress; the NPC goes back to running.</summary>
    protected virtual void InterruptAttacking(bool force, bool silent)
    {
        StopAttack();
        if (_currentState == ATTACK_STATE && (force || !IsKilled()))
            _currentState = RUN_STATE;
        if (!silent)
            _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
    }

    /// <summary>The NPC stands idle for the given time (a boss returns to moving after it).</summary>
    public virtual void ResetToIdle(float time)
    {
        StopAttack();
        StopMoving();
        _currentStateTimeLeft = time;
    }

    /// <summary>The action in progress is broken off and the NPC waits the given time.</summary>
    public virtual void InterruptAction(float time)
    {
        InterruptAttacking(true, true);
        _currentStateTimeLeft = time;
    }

    public virtual void StopAttack()
    {
        _inCurrentAttack = false;
        _attackTimeLeft = 0;
    }

    public virtual void ResetAttackFlags()
    {
        _inCurrentAttack = false;
        _attackTimeLeft = 0;
    }

    public virtual AttackData BuildAttackData(IAttackerUnit attackTarget)
    {
        Vector3 target = attackTarget.GetPosition();
        return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue, IsPlayer(), true, RETREAT_DISTANCE,
            Mathf.Atan2(target.z - _npcTransform.position.z, target.x - _npcTransform.position.x), 0, 0, 0, 0, 0, 1));
    }

    public virtual AttackData GetAttackInfo(IAttackerUnit attacker)
    {
        return BuildAttackData(attacker);
    }

    public virtual void ScaleAttackPower(float hpMultiples, float attackMultiples)
    {
        if (hpMultiples > 0) _HP = new BoundedResource(_HP.GetMax() * hpMultiples, true);
        if (attackMultiples > 0) _attackValue *= attackMultiples;
    }

    public virtual float GetAttackUpRatio() { return FIGHT_POWER_UP_RATIO; }
    public virtual float GetBuffAttackUpRatio() { return FIGHT_POWER_UP_RATIO - WEAK_RATIO; }
    public virtual float GetDifficultyAttackScale() { return NPCData.GetRankDamageScale(_typeID, GetBlockRadius()); }

    #endregion

    #region hit and death

    /// <summary>
    /// A hit lands: HP drops by the damage, the face and flash show it, and the NPC dies when HP
    /// runs out.
    /// </summary>
    protected virtual void ApplyHit(bool fromRight, float damage, int hitType, int weaponType, int skillType, int effectType, int comboIndex, BasicPlayer attacker)
    {
        if (_HP.IsEmpty()) return;
        _HP.Consume(damage);
        _onHit = true;
        _hitFlasher.Start(1);
        PlaySound(HIT_SOUND_INDEX);
        if (_HP.IsEmpty())
            HandleDeath(attacker != null, true);
    }

    /// <summary>Knockback: the distance is added to what UpdateRetreat still has to apply.</summary>
    public virtual void TakeDamage(int retreatDistance, float retreatAngle)
    {
        if (_HP.IsEmpty() || IsImmuneToKnockback()) return;
        retreatDistance = (int)(retreatDistance * STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), GetNpcType()));
        _retreatDistanceX += retreatDistance * Mathf.Cos(retreatAngle);
        _retreatDistanceZ += retreatDistance * Mathf.Sin(retreatAngle);
    }

    public virtual bool IsValid(IAttackerUnit attacker, AttackData data)
    {
        if (_HP.IsEmpty()) return false;
        float damage = DataLogicV2.CalculateIncomingDamage(this, data);
        ApplyHit(data.IsFromRight(), damage, data.HitType(), data.GetWeaponType(), data.GetDamageKind(), data.GetElementType(), 0, attacker as BasicPlayer);
        if (!data.EffectNoRetreat())
            TakeDamage((int)data.RetreatRatio(), data.RetreatRatio2());
        return true;
    }

    /// <summary>A hit from a unit that carries its own attack: the unit's attack is taken as any other.</summary>
    public virtual void ApplyHit(IHitInfoProvider attacker)
    {
        IAttackInfo info = attacker as IAttackInfo;
        IAttackerUnit unit = attacker as IAttackerUnit;
        if (info != null && unit != null)
            IsValid(unit, info.GetAttackInfo(this));
    }

    /// <summary>Death: the die state starts, the face and sound show it, loot drops.</summary>
    protected virtual void HandleDeath(bool killedByPlayer, bool expFlag)
    {
        _onHit = false;
        StopAttack();
        _currentState = DIE_STATE;
        _currentStateTimeLeft = STATE_TIME_INTERVAL[DIE_STATE];
        _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
        PlaySound(DIE_SOUND_INDEX);
        DropItems(killedByPlayer);
        if (IsFrozen())
            PlayFrozenDeath();
        else
        {
            PlayDeathEffect();
            ShowKillReward(killedByPlayer);
        }
        ReportDeath();
        MonoBasicLevel.levelManager.GetLevelScorer().AddLocalKill(GetKillExp(), expFlag);
    }

    /// <summary>The drop list of the level is spawned where the NPC fell.</summary>
    protected virtual void DropItems(bool killedByPlayer)
    {
        if (!killedByPlayer || _dropList == null) return;
        for (int i = 0; i < _dropList.Count; i++)
            MonoBasicLevel.levelManager.GetStaticObjectManager().AddGoodAt(_npcTransform.position, _dropList[i]);
    }

    protected virtual void PlayDeathEffect()
    {
        MonoBasicLevel.levelManager.GetParticleManager().AddPlayerDie(_npcTransform.position);
    }

    /// <summary>A frozen NPC shatters instead of playing its death.</summary>
    protected virtual void PlayFrozenDeath()
    {
        MonoBasicLevel.levelManager.GetParticleManager().AddFreezeSmoke(_npcTransform.position, IsPlayer());
        _npcTransform.localScale = Vector3.zero;
    }

    protected virtual void ShowKillReward(bool killedByPlayer)
    {
        if (killedByPlayer)
            MonoBasicLevel.levelManager.GetInLevelUI().ShowNumber(0, GetKillExp(), _npcTransform.position, false);
    }

    /// <summary>The NPC is down: its elite cover and its buffs end with it.</summary>
    protected virtual void ReportDeath()
    {
        if (coverElite != null) coverElite.RemoveEffect();
        _buffManager.ClearAllBuffs();
    }

    public virtual void TakeDamage(int damage, float ratio, bool fromPlayer)
    {
        ApplyHit(fromPlayer, damage * ratio, 0, 0, 0, 0, 0, null);
    }

    public virtual void AddContinuesHP(float hp, int times)
    {
        _HP.Gain(hp * times);
    }

    public virtual void Despawn() { _toBeDestroyed = true; }
    public virtual void Vanish() { _toBeDestroyed = true; }
    public virtual void NPCNeedDestroyed() { _toBeDestroyed = true; }
    public virtual void deadInMap() { _HP.Consume(_HP.GetMax()); HandleDeath(false, false); }

    public virtual bool IsReadyToRemove()
    {
        return _toBeDestroyed || (_currentState == DIE_STATE && _currentStateTimeLeft <= 0);
    }

    public virtual void Cleanup()
    {
        for (int i = 0; i < _continuesHurtFlyText.Count; i++)
            if (_continuesHurtFlyText[i] != null) UnityEngine.Object.Destroy(_continuesHurtFlyText[i]);
        if (_HPBar != null) UnityEngine.Object.Destroy(_HPBar);
        _buffManager.ClearAllBuffs();
        UnityEngine.Object.Destroy(_npcView);
    }

    public virtual void hideEffect()
    {
        _buffManager.ClearAllBuffs();
    }

    public virtual int GetKillExp() { return KILL_NPC_EXP; }
    public virtual int GetStarCount() { return _eliteTypeList != null ? 1 + _eliteTypeList.Count : 1; }

    #endregion

    #region sounds

    public virtual void PlaySound(int index)
    {
        if (index >= 0 && index < _soundList.Count && _soundList[index] != null) _soundList[index].Play();
    }

    public virtual void StopSound(int index)
    {
        if (index >= 0 && index < _soundList.Count && _soundList[index] != null) _soundList[index].Stop();
    }

    public virtual void __n39cc92c170c478c2de707cba(int index) { PlaySound(index); }

    #endregion

    #region state checks

    public virtual bool HasAttackTarget() { return _attackTarget != null; }
    public virtual bool IsTargetPlayer() { return HasAttackTarget(); }
    public virtual bool IsTargetFlourite() { return !HasAttackTarget(); }
    public virtual bool __n38b8bc5c86db41a80615b2f4() { return IsTargetPlayer(); }
    public virtual bool __n653b3bb3e18ef84d5b1e8ff9() { return IsTargetFlourite(); }
    public virtual IHitInfoProvider GetAttackTarget() { return _attackTarget; }
    public virtual void SetAttackTarget(IHitInfoProvider target) { _attackTarget = target; }
    public virtual void SetActivated(bool activated) { _activated = activated; }
    public virtual bool GetIsNPCSearchingEnemy() { return !_activated && !HasAttackTarget(); }

    public virtual bool HasSheepBuff() { return _buffManager.CheckHasBuff(BuffData.BuffTypeId12); }
    public virtual bool IsFrozen() { return _buffManager.CheckHasBuff(BuffData.BuffTypeId03); }
    public virtual bool IsImmobilized() { return _buffManager.CheckHasBuff(BuffData.BuffTypeId04); }
    public virtual bool IsBlinded() { return _buffManager.CheckHasBuff(BuffData.BuffTypeId13); }
    public virtual bool IsSlowed() { return _buffManager.CheckHasBuff(BuffData.BuffTypeId02); }
    public virtual bool IsStunned() { return _buffManager.CheckHasBuff(BuffData.BuffTypeId24); }
    public virtual bool IsCharmed() { return _buffManager.CheckHasBuff(BuffData.NpcTurnBuffTypeId); }
    public virtual bool IsConfused() { return _buffManager.CheckHasBuff(BuffData.BuffTypeId21); }
    public virtual bool IsHasted() { return _buffManager.CheckHasBuff(BuffData.BuffTypeId15); }

    /// <summary>Frozen, rooted or stunned: the NPC may not move or attack.</summary>
    public virtual bool IsDisabled() { return IsFrozen() || IsImmobilized() || IsStunned(); }
    public virtual bool IsColdOrSheep() { return IsFrozen() || HasSheepBuff(); }
    public virtual bool IsAnimationPaused() { return IsColdOrSheep() || IsStunned(); }
    public virtual bool IsBusy() { return _currentState != DIE_STATE && _currentState != BORN_STATE; }
    public virtual bool IsCurrentVanishing() { return _toBeDestroyed; }
    public virtual bool isInEarthQuake() { return _inTeleport; }
    public virtual bool __n5ced918db4058273981bf7ae() { return IsSlowed(); }
    public virtual bool __n94190f0fcbf8b25e62422658() { return HasSheepBuff(); }
    public virtual bool __ne46547bc05b1d4fd1cba7bae() { return IsBlinded(); }
    public virtual bool __n86cf384458ee22739ac999ee() { return IsFrozen(); }
    public virtual bool __n07589b8f4ca8f3637634d614() { return IsFrozen(); }

    public virtual float GetSpeedRate() { return 1 - SLOW_RATIO; }
    public virtual float GetSlowWeight() { return IsSlowed() ? 1f : 0f; }

    // As every attacker unit: true while the NPC is still in play (not killed).
    public virtual bool IsAlive() { return !_HP.IsEmpty(); }
    public virtual bool IsKilled() { return _HP.IsEmpty(); }
    public virtual bool IsDisappearing() { return _toBeDestroyed; }
    public virtual bool IsAlwaysTargetable() { return false; }
    public virtual bool IsImmuneToKnockback() { return false; }
    public virtual bool IsBornAnimationPlaying() { return _currentState == BORN_STATE; }
    public virtual bool IsElite() { return _eliteTypeList != null && _eliteTypeList.Count > 0; }
    public virtual bool IsShielded() { return shieldElite == null; }
    public virtual bool IsBoss() { return this is BaseBoss; }
    public virtual bool IsBigNPC() { return IsBoss() || IsElite(); }
    public virtual bool IsPowerUp() { return FIGHT_POWER_UP_RATIO > 0; }
    /// <summary>Charmed NPCs fight on the player's side; their hits heal them (see BasicPlayer).</summary>
    public virtual bool IsFriendly() { return IsPlayer(); }
    public virtual bool GetIsFriendly() { return IsPlayer(); }
    public virtual bool IsAlly() { return IsPlayer(); }
    public virtual bool IsPlayerForce() { return IsPlayer(); }
    public virtual bool IsNavMeshRole() { return IsCharmed(); }
    public virtual bool IsNPCDead() { return IsReadyToRemove(); }
    public virtual bool IsDeflecting() { return shieldElite != null; }
    public virtual bool __n1e41fa5a397c649fafed65ef() { return IsKilled(); }
    /// <summary>Gone for good: marked for removal, so it takes no more damage or effects.</summary>
    public virtual bool __n2ddedf015e6c0e0dd7763db9() { return _toBeDestroyed; }

    #endregion

    #region identity and position

    public virtual Vector3 GetPosition() { return _npcTransform.position; }
    public virtual Transform GetTransform() { return _npcTransform; }
    public virtual int GetElementID() { return _runtimeID; }
    public virtual int GetNpcType() { return _typeID; }
    public virtual int GetNPCID() { return _typeID; }
    public virtual int __n5ed9f33e4b004682e03bed14() { return _typeID; }
    public virtual int GetClass() { return _typeID; }
    public virtual IComboChain GetNextCombo() { return this; }
    public virtual int GetTouchRadius() { return EntityData.GROUP_ENEMY; }
    /// <summary>The NPC's radius, the same width as GetFaction; reach checks add it to their range.</summary>
    public virtual int GetRadius() { return GetFaction(); }
    // The width a shot must pass within to hit the NPC; none once it is killed.
    public virtual int GetFaction() { return IsKilled() ? 0 : GetShootingCollisionRadius(); }
    public virtual int GetBlockRadius() { return IsElite() ? 1 : 0; }
    /// <summary>The reach of the NPC's attack, which the interaction checks read.</summary>
    public virtual int GetReach() { return (int)ATTACK_JUDGE_RANGE; }
    public virtual float GetHeightValue() { return 1f; }
    /// <summary>The NPC's runtime id, as for the level's other objects; what it spawns carries it as owner.</summary>
    public virtual int GetHitForce() { return _runtimeID; }
    /// <summary>NPCs fight for the player only when charmed.</summary>
    public virtual bool IsPlayer() { return IsCharmed(); }
    public virtual bool IsFacingLeft() { return _npcTransform.localScale.x > 0; }
    public virtual bool IsFlipped() { return _npcTransform.localScale.x < 0; }
    public virtual CharacterFaceManager GetFaceManager() { return _faceMgr; }
    public virtual float GetHpRatio() { return _HP.GetFillRatio(); }
    public virtual BoundedResource GetHpFraction() { return _HP; }
    public virtual float GetMaxZ() { return MonoBasicLevel.levelManager.GetUpperZ(); }
    public virtual float GetMinZ() { return MonoBasicLevel.levelManager.GetLowerZ(); }
    public virtual float GetMoveSpeed() { return _moveSpeed; }
    public virtual Vector3 GetVelocity() { return new Vector3(_speedX, 0, _speedZ); }
    public virtual int GetCreateCollisionRadius() { return CREATE_COLLISION_RADIUS; }
    public virtual void SetPosition(Vector3 position) { _npcTransform.position = position; }
    public virtual void SetVelocity(Vector3 velocity) { _speedX = velocity.x; _speedZ = velocity.z; }
    public virtual float GetRepulsion() { return REPULSION * _npcTransform.localScale.z / (_originLocalScale != 0 ? _originLocalScale : 1); }
    public virtual int GetSeparationGroup() { return IsPlayer() ? 1 : 0; }
    public virtual float GetSeparationMinRange() { return SEPARATION_MIN_RANGE; }
    public virtual float GetSeparationMaxRange() { return SEPARATION_MAX_RANGE; }
    public virtual float GetColliderScaleValue() { Vector3 scale = NPCData.GetModelScale(_typeID); return scale.x > 0 ? scale.x : 1f; }
    /// <summary>The danger an NPC poses falls with its remaining hit points.</summary>
    public virtual float GetMaxDangerRatio() { return GetHpRatio(); }
    public virtual int GetTrySpecialCharacterAIID() { return _uniqueID; }
    public virtual Transform __n58691fae609bc279e385057c() { return _npcTransform; }
    public virtual int __n9652595f37edd08c51dfa265() { return _typeID; }
    public virtual Renderer __n8ee1a3c3b090eb0882d86423() { return GetRenderer(); }
    public virtual int __nf9535535516e208e35e9c0e7() { return GetFaction(); }
    public virtual int GetShootingCollisionRadius() { return SHOOTING_COLLISION_RADIUS; }

    public virtual void PrepareBoss()
    {
        _npcTransform.localScale = new Vector3(_npcTransform.localScale.x, _npcTransform.localScale.y, _originLocalScale);
    }

    #endregion

    #region buffs and effects

    /// <summary>Sets up what the NPC starts with; an NPC told to ignore the player has no target.</summary>
    protected virtual void OnInitObjectProperty()
    {
        if (_ignorePlayer && _attackTarget is BasicPlayer) _attackTarget = null;
    }

    /// <summary>Draws every material of the NPC in the given render queue (a fade needs its own).</summary>
    public virtual void SetAllSortingRenderQueue(int renderQueue)
    {
        foreach (Renderer r in _npcView.GetComponentsInChildren(typeof(Renderer)))
            for (int i = 0; i < r.materials.Length; i++)
                r.materials[i].renderQueue = renderQueue;
    }

    public virtual Renderer GetRenderer()
    {
        return (Renderer)_npcView.GetComponentInChildren(typeof(Renderer));
    }

    public virtual HPBar getHPBar() { return _npcHPBar; }
    public virtual NPCStateController GetStateController() { return _stateController; }

    /// <summary>A shape (sheep, ice) follows the NPC while a buff shows it.</summary>
    public virtual void attachTransform(Transform shape)
    {
        _attachedShape = shape;
        shape.parent = _npcTransform;
    }

    public virtual void AttachFreezeShape(Transform shape) { attachTransform(shape); }

    public virtual void detachTransform()
    {
        if (_attachedShape != null && _attachedShape.parent == _npcTransform) _attachedShape.parent = null;
        _attachedShape = null;
    }

    /// <summary>Wander offsets: sheeped NPCs walk to _sheepPosition, blinded and wandering ones to _blindPosition.</summary>
    public virtual void changePosition(Vector3 offset) { _sheepPosition = offset; }
    public virtual void SetSecondaryRandomPosition(Vector3 offset) { _blindPosition = offset; }

    /// <summary>When a sheep spell ends, a living NPC goes back to chasing its target.</summary>
    public virtual void changeAttackMode()
    {
        if (IsKilled()) return;
        StopAttack();
        _currentState = RUN_STATE;
    }

    public virtual void Freeze()
    {
        StopAttack();
        StopMoving();
        if (_npcAnimation != null) _npcAnimation.enabled = false;
        for (int i = 0; i < _soundList.Count; i++)
            if (_soundList[i].isPlaying) _soundList[i].Pause();
    }

    public virtual void Unfreeze()
    {
        if (_npcAnimation != null) _npcAnimation.enabled = true;
    }

    public virtual void StopMoving()
    {
        _speedX = 0;
        _speedZ = 0;
        ResetRetreat();
    }

    /// <summary>A halt stops the NPC where it stands; Halt(duration, level) puts the halt buff on it.</summary>
    public virtual void Halt()
    {
        StopAttack();
        StopMoving();
    }

    public virtual void Halt(float duration, int level)
    {
        if (IsKilled()) return;
        _buffManager.TryAddBuff(new NPCHaltBuff(this, duration * (1 - NPCData.GetHaltResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), level))));
    }

    /// <summary>A shot's sheep (the flash of InteractiveManager) turns the NPC into a sheep for the duration.</summary>
    public virtual void Flash(float duration)
    {
        if (IsKilled()) return;
        _buffManager.TryAddBuff(new NPCSheepBuff(this, duration));
    }

    /// <summary>The NPC's sheep resistance, taken off a shot's sheep chance.</summary>
    public virtual float GetFlashValue(bool toRight)
    {
        return NPCData.GetSheepResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), GetNpcType());
    }

    /// <summary>The player's summon passive turns the NPC to the player's side for a while.</summary>
    public virtual void ApplySummonPossiveEffect()
    {
        if (IsKilled() || IsBoss()) return;
        _buffManager.TryAddBuff(new NPCTurnBuff(this, SUMMON_TIME, true, 1f, 1f));
    }

    public virtual void IgnorePlayer()
    {
        _ignorePlayer = true;
        if (_attackTarget is BasicPlayer) _attackTarget = null;
    }

    public virtual void StopIgnoringPlayer()
    {
        _ignorePlayer = false;
        if (_attackTarget == null) _attackTarget = (IHitInfoProvider)MonoBasicLevel.levelManager.GetPlayer();
    }

    public virtual void MarkedEffectStart()
    {
        if (_evilKingEyeEffect == null)
            _evilKingEyeEffect = MonoBasicLevel.levelManager.GetParticleManager().AddEvilKingEyeEffect(this);
        _evilKingEyeEffect.Activate();
    }

    public virtual void MarkedCancel()
    {
        if (_evilKingEyeEffect == null) return;
        _evilKingEyeEffect.DestroyEffect();
        _evilKingEyeEffect = null;
    }

    public virtual void SetHpScale(float scale)
    {
        _HP = new BoundedResource(_HP.GetMax() * scale, true);
    }

    public virtual void SetDamageScale(float scale)
    {
        _attackValue *= scale / _damageScale;
        _damageScale = scale;
    }

    #endregion

    #region portals and revival

    /// <summary>A portal catches the NPC: it stops and hides inside the portal.</summary>
    public virtual void OnTrapped(Transform portal)
    {
        StopAttack();
        StopMoving();
        _npcTransform.parent = portal;
        _npcTransform.localScale = Vector3.zero;
    }

    /// <summary>The NPC rides on a portal (or any carrier) until it is released.</summary>
    public virtual void OnAttachedTo(Transform portal)
    {
        StopMoving();
        _npcTransform.parent = portal;
    }

    /// <summary>The NPC comes out of a portal: full size, free, running again.</summary>
    public virtual void OnRespawn()
    {
        _npcTransform.parent = null;
        _npcTransform.localScale = new Vector3(IsFlipped() ? -_originLocalScale : _originLocalScale, _originLocalScale, _originLocalScale);
        StartRun();
    }

    public virtual void OnReleased()
    {
        _npcTransform.parent = null;
        StartRun();
    }

    /// <summary>Back to life with full hit points, moved by the given offset.</summary>
    public virtual void OnRevive(float offsetX, float offsetZ)
    {
        Vector3 pos = _npcTransform.position;
        SetPosition(new Vector3(pos.x + offsetX, (pos.z + offsetZ) * LevelConstants.FieldOfViewTangent, pos.z + offsetZ));
        OnRevive();
    }

    protected virtual void OnRevive()
    {
        ResetHpValues();
        _toBeDestroyed = false;
        _faceMgr.ResetToDefault();
        StartRun();
    }

    public virtual void ResetHpValues()
    {
        _HP.SetCurrent(_HP.GetMax());
    }

    public virtual void OnStunned()
    {
        InterruptAttacking(true, true);
        StopMoving();
    }

    /// <summary>Without a target the NPC goes for the player.</summary>
    protected virtual void AcquireTarget()
    {
        if (!HasAttackTarget() && !_ignorePlayer)
            _attackTarget = (IHitInfoProvider)MonoBasicLevel.levelManager.GetPlayer();
    }

    public virtual BaseNPC Clone()
    {
        return (BaseNPC)MemberwiseClone();
    }

    #endregion

    #region resistances

    public virtual float GetAllDamageReduceRatio() { return FRAGILE_RATIO > 0 ? -FRAGILE_RATIO : 0f; }
    public virtual float GetPhysicalDefence() { return NPCData.GetArmorScale(_typeID, MonoBasicLevel.levelManager.GetDesignLevelIndex()) - 1f; }
    public virtual float GetElementalDefence() { return GetPhysicalDefence(); }
    public virtual float GetElementVulnerability() { return IMMOB_DAMAGE_ADD_RATIO; }
    public virtual float GetBuffElementVulnerability() { return FRAGILE_RATIO; }
    public virtual float GetPureResist() { return NPCData.GetPureDamageResistance(_typeID); }
    public virtual float GetBleedResist() { return NPCData.GetBleedDamageResistance(_typeID); }
    public virtual float GetIceResist() { return NPCData.GetIceDamageResistance(_typeID); }
    public virtual float GetFireResist() { return NPCData.GetFireDamageResistance(_typeID); }
    public virtual float GetLightResist() { return NPCData.GetLightDamageResistance(_typeID); }
    public virtual float GetPowerResist() { return NPCData.GetPowerDamageResistance(_typeID); }
    public virtual float GetOtherElementResist() { return NPCData.GetPureDamageResistance(_typeID); }
    public virtual float GetWeaponResist0() { return _weaponResists[0]; }
    public virtual float GetWeaponResist1() { return _weaponResists[1]; }
    public virtual float GetWeaponResist2() { return _weaponResists[2]; }
    public virtual float GetWeaponResist3() { return _weaponResists[3]; }
    public virtual float GetWeaponResist4() { return _weaponResists[4]; }
    public virtual float GetPistolResist() { return _weaponResists[5]; }
    public virtual float GetShotgunResist() { return _weaponResists[6]; }
    public virtual float GetAutogunResist() { return _weaponResists[7]; }
    public virtual float GetSniperResist() { return _weaponResists[8]; }
    public virtual float GetNearResist() { return _weaponResists[9]; }
    public virtual float GetRpgResist() { return _weaponResists[10]; }
    public virtual float GetPlaceResist() { return _weaponResists[11]; }
    public virtual float GetThrowerResist() { return _weaponResists[12]; }
    public virtual float GetSpecialResist() { return _weaponResists[14]; }
    public virtual float GetDamageReduceBuff() { return WEAK_RATIO; }
    public virtual float GetDamageTakenUpBuff() { return FRAGILE_RATIO; }

    #endregion
}
