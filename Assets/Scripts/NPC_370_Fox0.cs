/*
 * Controls a fox world boss. It resets its movement and AI state, and runs blink and ear idle
 * animations off random timers while the animator is in standby. It also provides attack entry
 * points that spawn claw hits, a fire ball, a fire blast, a stone and a fire pillar through the
 * level's dynamic object manager. Each ResetState builds a fresh NPC_370_Fox0_AI and calls
 * InitState on the view's MonoNPC370Fox0Script. UpdateSpecialBehavior reads the animator's state
 * hash each update to choose between face timers, speeding clips and falling back to MoveState.
 * Several attack methods end by passing one of the static state constants to
 * __n39cc92c170c478c2de707cba.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class NPC_370_Fox0 : BaseWorldBoss
{
    /// <summary>
    /// Forwards every argument to BaseWorldBoss and appends the level manager's design level index
    /// as the last base argument.
    /// </summary>
    public NPC_370_Fox0(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
    	List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
    	: base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID, MonoBasicLevel.levelManager.GetDesignLevelIndex())
    {
    }

    protected int NPC_TYPE;
    /// <summary>
    /// Seconds until the next blink face while in standby; it counts down in UpdateSpecialBehavior
    /// and is redrawn as Random.value times FlapEyeInterval, so between 0 and 5 seconds.
    /// </summary>
    protected float _flapEyeLeftTime;
    /// <summary>
    /// Animator speed written every standby update, which undoes the 999 speed set while attack
    /// clips play in MoveState.
    /// </summary>
    protected float DEFULT_ANI_PLAY_SPEED;
    /// <summary>
    /// Zero outside a claw, and set to 1 or 2 only while StartClaw runs its interaction;
    /// GetClawPosition uses it to choose the negative-z or positive-z claw point.
    /// </summary>
    protected int _clawingTag;
    protected SafeFloat _clawAttackValue;
    protected SafeFloat _clawAttackRange;
    protected SafeFloat _clawRetreatDistance;
    [NonSerialized]
    protected static float ClawOffsetX = 100;
    protected SafeFloat _fireBallAttackValue;
    protected SafeFloat _fireBallMaxHPAttackRatio;
    protected SafeFloat _fireBallSpeed;
    protected SafeFloat _fireBallAttackRange;
    protected SafeFloat _fireBallTime;
    protected SafeFloat _fireBlastAttackValue;
    protected SafeFloat _fireBlastAttackRange;
    protected SafeFloat _fireBlastRetreatDistance;
    protected SafeFloat _stoneExistTime;
    protected SafeFloat _stoneBeHitMaxValue;
    protected SafeFloat _stoneMaxHP;
    protected SafeFloat _stoneCurrentHPAttackRatio;
    protected SafeFloat _stoneRetreatDistance;
    protected SafeFloat _stoneBeHitIntervalTime;
    /// <summary>
    /// Pillar currently held, or null; CreateFirePillar removes any held pillar before making a new
    /// one, so this field holds at most one.
    /// </summary>
    protected NPC370FirePillar _firePillar;
    protected SafeFloat _pullTime;
    protected SafeFloat _minPullScale;
    protected SafeFloat _maxPullScale;
    protected SafeFloat _firePillarAttackValue;
    protected SafeFloat _firePillarRetreatDistance;
    protected SafeFloat _firePillarMaxAngle;
    protected SafeFloat _firePillarAngleSpeed;
    protected SafeFloat _firePillarCurrentHPAttackRatio;
    protected SafeFloat _firePillarCenterPower;
    /// <summary>
    /// Land fire effect on the front foot; PlayLandFireEffect creates it only while this is null,
    /// and Cleanup destroys it.
    /// </summary>
    protected SceneWindObject _bodyParticleLandFire;
    /// <summary>
    /// Ear idle timer and a flag marking that the Ears animator bool was set true, so it is cleared
    /// once on the next standby update.
    /// </summary>
    protected float _earsLeftTime;
    protected bool _earsAniOn;
    protected SafeFloat _hardSkinDamageReduce;
    [NonSerialized]
    protected static float FlapEyeInterval = 5f;
    [NonSerialized]
    protected static float StandbyBaseTime = 10;
    [NonSerialized]
    protected static float ClawReachZ = 100;
    [NonSerialized]
    protected static int FireBallOffsetX = -200;
    [NonSerialized]
    protected static int FireBallOffsetZ = 10;
    [NonSerialized]
    protected static float StoneOffsetZ = 60;
    [NonSerialized]
    protected static Vector3 FirePillarSpawnOffset = new Vector3((float)130, (float)-10, (float)0);
    [NonSerialized]
    protected static float EarsIdleInterval = 5f;
    /// <summary>
    /// State values passed to __n39cc92c170c478c2de707cba when a claw ends (4), a fire ball or
    /// blast is spawned (5), or a pillar is created (6).
    /// </summary>
    [NonSerialized]
    protected static int ClawEndState = 4;
    [NonSerialized]
    protected static int FireAttackState = 5;
    [NonSerialized]
    protected static int PillarState = 6;
    [NonSerialized]
    protected static int FlameAttackState = 7;

    /// <summary>
    /// Zeroes speed and retreat, then rebuilds the AI and view state before picking the start
    /// state. A false flag enters IdleState with its BOSS_STATE_TIME_INTERVAL time and calls
    /// OnStandbyEnter. A true flag sets both the animator State parameter and the logic state to
    /// MoveState. Both face timers are then drawn at random between 0 and 5 seconds.
    /// </summary>
    protected override void ResetState(bool a)
    {
        _speedX = 0;
        _speedZ = 0;
        _retreatDistanceX = 0;
        _retreatDistanceZ = 0;
        // A new AI instance discards the skill timers and general cooldown held by the previous
        // one.
        _bossAI = new NPC_370_Fox0_AI(this);
        ((MonoNPC370Fox0Script)_npcView.GetComponent(typeof(MonoNPC370Fox0Script))).InitState(this);
        if (!a)
        {
            _currentState = BaseBoss.IdleState;
            _currentStateTimeLeft = BOSS_STATE_TIME_INTERVAL[BaseBoss.IdleState];
            OnStandbyEnter();
        }
        else
        {
            _bossAnimator.SetInteger("State", BaseBoss.MoveState);
            _currentState = BaseBoss.MoveState;
        }
        _flapEyeLeftTime = UnityEngine.Random.value * FlapEyeInterval;
        _earsLeftTime = UnityEngine.Random.value * EarsIdleInterval;
    }

    protected virtual void OnStandbyEnter()
    {
    }

    protected override void HandleDeath(bool a, bool b)
    {
    }

    public override void PrepareBoss()
    {
        _npcTransform.localScale = Vector3.one * _originLocalScale;
        _npcTransform.localScale = Vector3.zero;
    }

    protected override void UpdateEffects()
    {
        _hitFlasher.Update();
        _dieFlasher.Update();
    }

    public virtual void __n67df21b268fabeed13b2f2e4()
    {
    }

    /// <summary>
    /// Keeps the current target while it is non-null, alive and of class EntityData.gzv; otherwise
    /// it retargets to the level's player on each call.
    /// </summary>
    protected override void UpdateNpcBase()
    {
        if (!RuntimeServices.EqualityOperator(_attackTarget, null) && ((object)_attackTarget as Combat.IAttackerUnit).IsAlive() && EntityClassifier.IsOfClass(((object)_attackTarget as Combat.IAttackerUnit).GetClass(), EntityData.gzv))
            return;
        _attackTarget = MonoBasicLevel.levelManager.GetPlayer();
    }

    /// <summary>
    /// Dispatches on the base-layer state hash. Born clips do nothing. The die clip switches to the
    /// A4 face unless __n07589b8f4ca8f3637634d614 returns true. Standby runs the blink and ear
    /// timers. Attack clips are sped up or sent back toward MoveState. Any other state throws
    /// INVALID_STATE_EXCEPTION.
    /// </summary>
    protected override void UpdateSpecialBehavior()
    {
        int currentAnimatorStateInfo = _bossAnimator.GetCurrentAnimatorStateInfo(0).nameHash;
        if (currentAnimatorStateInfo == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox0Born") || currentAnimatorStateInfo == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox0Born1") || (currentAnimatorStateInfo == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox0Born2") || currentAnimatorStateInfo == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox0Born3")))
            return;
        if (currentAnimatorStateInfo == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox0Die"))
        {
            if (__n07589b8f4ca8f3637634d614())
                return;
            _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
        }
        else if (currentAnimatorStateInfo == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox0Standby"))
        {
            _bossAnimator.speed = DEFULT_ANI_PLAY_SPEED;
            if (_onHit)
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
            // The blink timer only counts down while non-negative. Once it drops below zero, a new
            // wait is drawn and the blink face is set. Example: 0.01 left with deltaTime 0.016
            // gives -0.006, so the blink happens that same update.
            if ((double)_flapEyeLeftTime >= 0.0)
                _flapEyeLeftTime -= UnityEngine.Time.deltaTime;
            if ((double)_flapEyeLeftTime < 0.0)
            {
                _flapEyeLeftTime = UnityEngine.Random.value * FlapEyeInterval;
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
            }
            // While the ear wait runs, a twitch started earlier is switched off once. When the
            // wait expires, Ears is set true with a new wait, so the bool is cleared again on the
            // next standby update.
            if ((double)_earsLeftTime >= 0.0)
            {
                _earsLeftTime -= UnityEngine.Time.deltaTime;
                if (_earsAniOn)
                {
                    _bossAnimator.SetBool("Ears", false);
                    _earsAniOn = false;
                }
            }
            if ((double)_earsLeftTime >= 0.0)
                return;
            _earsLeftTime = UnityEngine.Random.value * EarsIdleInterval;
            _bossAnimator.SetBool("Ears", true);
            _earsAniOn = true;
        }
        else
        {
            // In an attack clip, if the logic state is already MoveState the animator runs at
            // speed 999 so the clip ends almost at once. Otherwise, unless the boss is dying, the
            // animator State parameter is set to MoveState.
            if (currentAnimatorStateInfo == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox0Claw1") || currentAnimatorStateInfo == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox0Claw2") || (currentAnimatorStateInfo == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox0Punch") || currentAnimatorStateInfo == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox0KillerStone") || (currentAnimatorStateInfo == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox0FireBall") || currentAnimatorStateInfo == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox0Flame"))))
            {
                if (_currentState == BaseBoss.MoveState)
                    _bossAnimator.speed = 999;
                else if (_currentState != BaseBoss.DyingState)
                    _bossAnimator.SetInteger("State", BaseBoss.MoveState);
            }
            else
                throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }

    protected virtual void OnClawStart()
    {
    }

    protected virtual void LoadSounds()
    {
        // The roar replaces the sound at index BaseNPC.BORN_SOUND_INDEX, and the old instance is destroyed
        // first so it does not stay in the scene.
        AudioSource component1 = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxRoarSound) as GameObject)).GetComponent(typeof(AudioSource));
        component1.loop = false;
        UnityEngine.Object.Destroy(((Component)_soundList[BaseNPC.BORN_SOUND_INDEX]).gameObject);
        _soundList[BaseNPC.BORN_SOUND_INDEX] = component1;
        // The claw, fire ball start, flame inhale and flame exhale sounds are appended in that
        // order after the existing entries, so their indices depend on the list's length before
        // this call.
        AudioSource component2 = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxClawSound) as GameObject)).GetComponent(typeof(AudioSource));
        component2.loop = false;
        _soundList.Add(component2);
        AudioSource component3 = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxFireBallBeginSound) as GameObject)).GetComponent(typeof(AudioSource));
        component3.loop = false;
        _soundList.Add(component3);
        AudioSource component4 = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxFlameInhaleSound) as GameObject)).GetComponent(typeof(AudioSource));
        component4.loop = false;
        _soundList.Add(component4);
        AudioSource audioSource = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxFlameExhaleSound) as GameObject)).GetComponent(typeof(AudioSource));
        audioSource.loop = false;
        _soundList.Add(audioSource);
    }

    public override void AddSkillByName(string a, int b)
    {
        _bossAnimator.SetInteger(a, b);
    }

    /// <summary>
    /// Runs the skill's Update only when TryStartAction accepts its id and action time; otherwise
    /// the call does nothing.
    /// </summary>
    public override void AddSkill(BaseBossSkill a)
    {
        if (!TryStartAction(a.GetSkillId(), a.GetActionTime()))
            return;
        a.Update();
    }

    public virtual void OnHitPlayer(bool a, float b, int g, float i, BasicPlayer r)
    {
    }

    /// <summary>
    /// The int cast truncates toward zero, so a range of 149.9 returns 149.
    /// </summary>
    public override int GetClawAttackRange()
    {
        return (int)_clawAttackRange.value;
    }

    /// <summary>
    /// The attack direction is Atan2 of the z and x differences from the boss to the target, in
    /// radians. For a target 100 ahead in both x and z, that gives about 0.785. The data passes
    /// through DataLogicV2.ApplyAttackModifiers before it is returned.
    /// </summary>
    public override AttackData CreateClawAttack(Combat.IAttackerUnit a)
    {
        Vector3 vector3 = a.GetPosition();
        return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _clawAttackValue.value, IsPlayer(), true, _clawRetreatDistance.value, UnityEngine.Mathf.Atan2(vector3.z - _npcTransform.position.z, vector3.x - _npcTransform.position.x), 0, 0, 3, 0, 0, 1));
    }

    /// <summary>
    /// Example: a non-player boss at x 500, z 200 gives (600, y, 100) for tag 1 and (600, y, 300)
    /// for tag 2; any other tag returns the body position.
    /// </summary>
    public override Vector3 GetClawPosition()
    {
        Vector3 position = _npcTransform.position;
        switch (_clawingTag)
        {
            case 1:
                position.x += !IsPlayer() ? ClawOffsetX : -ClawOffsetX;
                position.z += -ClawReachZ;
                break;
            case 2:
                position.x += !IsPlayer() ? ClawOffsetX : -ClawOffsetX;
                position.z += ClawReachZ;
                break;
        }
        return position;
    }

    protected override void UpdateAttack()
    {
    }

    /// <summary>
    /// The tag is set only for the duration of InteractAllByTags with the EntityData.hgb tags and
    /// Tag01, so GetClawPosition reports the offset point only during that call. The tag then
    /// returns to 0 and ClawEndState is passed on.
    /// </summary>
    public virtual void StartClaw(int a)
    {
        int[] ehz = EntityData.hgb;
        _clawingTag = a;
        InteractiveManager.InteractAllByTags(this, ehz, new int[1] { InteractiveManager.Tag01 });
        _clawingTag = 0;
        __n39cc92c170c478c2de707cba(ClawEndState);
    }

    /// <summary>
    /// Removes any held pillar, then mirrors the angular speed and the spawn offset x when
    /// IsPlayer() is true. The new pillar is created with this boss as owner and the current hit
    /// force.
    /// </summary>
    private void CreateFirePillar()
    {
        NPC_370_Fox0 npc370Fox0 = this;
        npc370Fox0.RemoveFirePillar();
        float attractSpeed = !IsPlayer() ? _firePillarAngleSpeed.value : -_firePillarAngleSpeed.value;
        Vector3 attractPos = NPC_370_Fox0.FirePillarSpawnOffset;
        attractPos.x *= !IsPlayer() ? 1 : -1;
        _firePillar = MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateNPC370FirePillar(attractPos, _pullTime.value, _minPullScale.value, _maxPullScale.value, _firePillarAttackValue.value, _firePillarMaxAngle.value, attractSpeed, _firePillarRetreatDistance.value, _firePillarCurrentHPAttackRatio.value, this, _firePillarCenterPower.value, GetHitForce());
        __n39cc92c170c478c2de707cba(PillarState);
    }

    /// <summary>
    /// Does nothing when no pillar is held; otherwise it marks the pillar for destruction and drops
    /// the reference, so a later call does not mark it again.
    /// </summary>
    private void RemoveFirePillar()
    {
        if (_firePillar == null)
            return;
        _firePillar.MarkToBeDestroyed();
        _firePillar = (NPC370FirePillar)null;
    }

    /// <summary>
    /// Instantiates prefab b and sets the render queue of its FireFlare, Fire and Smoke renderers
    /// to ParticleData.fim plus g, truncated to int. It attaches the object to the child at path i
    /// when that child exists, then wraps it in a SceneWindObject returned through a and registered
    /// with the particle manager.
    /// </summary>
    private void SpawnBodyParticle(ref SceneWindObject a, string b, float g, string i, Vector3 r)
    {
        GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset(b) as GameObject));
        gameObject.transform.Find("FireFlare").renderer.materials[0].renderQueue = (int)(ParticleData.fim + g);
        gameObject.transform.Find("Fire").renderer.materials[0].renderQueue = (int)(ParticleData.fim + g);
        gameObject.transform.Find("Smoke").renderer.materials[0].renderQueue = (int)(ParticleData.fim + g);
        Transform transform = _npcTransform.Find(i);
        if ((bool)((UnityEngine.Object)transform))
        {
            gameObject.transform.parent = transform;
            gameObject.transform.localScale = Vector3.one;
            // The x offset is negated when IsPlayer() is false. If the child is missing, the
            // object keeps its instantiated position and parent.
            gameObject.transform.position = new Vector3(transform.position.x + (!IsPlayer() ? -r.x : r.x), transform.position.y + r.y, transform.position.z + r.z);
        }
        a = new SceneWindObject(gameObject);
        MonoBasicLevel.levelManager.GetParticleManager().AddSceneObject(a);
    }

    public override void Cleanup()
    {
        if (_bodyParticleLandFire != null)
            _bodyParticleLandFire.Destroy();
        base.Cleanup();
    }

    public virtual void ApplyKnockback(float a)
    {
        MonoBasicLevel.levelManager.GetMainCamera().Shake(a, 5f);
        _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
    }

    public virtual void StartClawAttack(int a)
    {
        StartClaw(a);
    }

    /// <summary>
    /// Spawns the stone at the horizontal centre of the level bounds and StoneOffsetZ above the
    /// vertical centre. Example: left 0, right 1000, lower 0 and upper 400 give x 500 and z 260.
    /// </summary>
    public virtual void ThrowStone()
    {
        MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc370Stone(this, (MonoBasicLevel.levelManager.GetLeftX() + MonoBasicLevel.levelManager.GetRightX()) / 2, (MonoBasicLevel.levelManager.GetLowerZ() + MonoBasicLevel.levelManager.GetUpperZ()) / 2 + NPC_370_Fox0.StoneOffsetZ, _stoneExistTime.value, _stoneBeHitMaxValue.value, _stoneMaxHP.value, _stoneCurrentHPAttackRatio.value, _stoneRetreatDistance.value, _stoneBeHitIntervalTime.value);
    }

    public virtual void FireBlastAttack()
    {
        // Outside StartClaw the tag is 0, so the blast is placed at the boss position.
        NPC370FireBlast npC370FireBlast = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc370FireBlast(GetClawPosition(), _fireBlastAttackValue.value, _fireBlastAttackRange.value, _fireBlastRetreatDistance.value, this, GetHitForce());
        __n39cc92c170c478c2de707cba(FireAttackState);
    }

    public virtual void FireBallAttack()
    {
        // With tag 0 the claw point is the boss position. Example: a boss at x 600, z 100 spawns
        // the ball at x 400, z 110.
        NPC370FireBall npC370FireBall = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc370FireBall(this, GetClawPosition().x + NPC_370_Fox0.FireBallOffsetX, GetClawPosition().z + NPC_370_Fox0.FireBallOffsetZ, _fireBallAttackValue.value, _fireBallMaxHPAttackRatio.value, _fireBallSpeed.value, _fireBallAttackRange.value, _fireBallTime.value);
        __n39cc92c170c478c2de707cba(FireAttackState);
    }

    public virtual void StartFirePillar()
    {
        NPC_370_Fox0 npc370Fox0 = this;
        npc370Fox0.CreateFirePillar();
    }

    public virtual void PlayLandFireEffect()
    {
        NPC_370_Fox0 npc370Fox0 = this;
        // Spawns the effect only once; while the field is set, later calls return early.
        if (!RuntimeServices.EqualityOperator(_bodyParticleLandFire, null))
            return;
        npc370Fox0.SpawnBodyParticle(ref _bodyParticleLandFire, "Effect/PureParticle/NPC_370BossHandFireLand_Small", 10f, "BodyRoot/FrontBeforeFoot", new Vector3((float)0, (float)0, (float)0));
    }

    public virtual void SetState(int a)
    {
        __n39cc92c170c478c2de707cba(a);
    }

    /// <summary>
    /// Expects four underscore-separated floats: the first is passed as the shock wave's first
    /// argument and the next three form its position. Example: "2_10_0_5" gives 2 and (10, 0, 5).
    /// Fewer parts throw IndexOutOfRangeException, and non-numeric parts throw from float.Parse.
    /// </summary>
    public virtual void SpawnAtPosition(string a)
    {
        string[] strArray = a.Split("_"[0]);
        MonoBasicLevel.levelManager.GetParticleManager().AddSubNPCShockWave(float.Parse(strArray[0]), new Vector3(float.Parse(strArray[1]), float.Parse(strArray[2]), float.Parse(strArray[3])));
    }
}
