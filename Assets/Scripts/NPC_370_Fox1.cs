/*
 * Drives a fox world boss. It resets its state and creates its NPC_370_Fox1_AI on spawn, steers
 * the animator each frame, and exposes animation-event hooks that deal claw hits and spawn fire
 * blasts, fireballs, shockwaves and body fire particles. The AI starts skills through AddSkill.
 * Claw hits and projectile spawns take their position from GetClawPosition, which reads
 * _clawingTag; ClawAttack sets that tag only for the length of its interaction query. The two body
 * particles are created at most once by SpawnBodyParticles, and Cleanup destroys them before the
 * base cleanup runs.
 */
using Combat;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NPC_370_Fox1 : BaseWorldBoss {
  public NPC_370_Fox1(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
  	List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
  	: base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID, MonoBasicLevel.levelManager.GetDesignLevelIndex())
  {
  }

  protected int NPC_TYPE = 370;
  protected float DEFULT_ANI_PLAY_SPEED = 1f;

  // Fire effects.
  protected SceneWindObject _bodyParticleFront = null;
  protected SceneWindObject _bodyParticleLandFire = null;

  /// <summary>
  /// Selects the claw side for GetClawPosition: 1 or 2 during a claw query, and 0 at all other
  /// times, which makes GetClawPosition return the body position.
  /// </summary>
  protected int _clawingTag = 0;
  protected SafeFloat _clawAttackValue = null;
  protected SafeFloat _clawAttackRange = null;
  protected SafeFloat _clawRetreatDistance = null;
  [System.NonSerialized] protected static float ClawOffsetX = 100f;
  protected SafeFloat _fireBallAttackValue = null;
  protected SafeFloat _fireBallMaxHPAttackRatio = null;
  protected SafeFloat _fireBallSpeed = null;
  protected SafeFloat _fireBallAttackRange = null;
  protected SafeFloat _fireBallTime = null;
  protected SafeFloat _fireBlastAttackValue = null;
  protected SafeFloat _fireBlastAttackRange = null;
  protected SafeFloat _fireBlastRetreatDistance = null;

  // Ear animation parameters.
  protected float _earsLeftTime = 0;
  protected bool _earsAniOn = false;

  // Skill constant parameters.
  [System.NonSerialized] protected static float DefaultHitOffset = 10f;
  [System.NonSerialized] protected static float ClawForwardDistance = 100f;
  [System.NonSerialized] protected static int FireBallOffsetX = -200;
  [System.NonSerialized] protected static int FireBallOffsetZ = 10;
  [System.NonSerialized] protected static float EarsCooldownMax = 5f;
  [System.NonSerialized] protected static int ClawState = 4;
  [System.NonSerialized] protected static int FireState = 5;

  // Initialize.
  protected override void ResetState(bool isBorn) {
    _speedX = 0;
    _speedZ = 0;
    _retreatDistanceX = 0;
    _retreatDistanceZ = 0;
    // A fresh AI is created on every reset, so its skill timers and general cooldown start over.
    _bossAI = new NPC_370_Fox1_AI(this);
    ((MonoNPC370Fox1Script)_npcView.GetComponent(typeof(MonoNPC370Fox1Script))).InitState(this);
    if (!(isBorn)) {
      _currentState = BaseBoss.IdleState;
      _currentStateTimeLeft = ((float)BOSS_STATE_TIME_INTERVAL[BaseBoss.IdleState]);
      OnBornStart();
    }
    else {
      _bossAnimator.SetInteger("State", BaseBoss.MoveState);
      _currentState = BaseBoss.MoveState;
    }
    _earsLeftTime = (Random.value * EarsCooldownMax);
  }

  protected virtual void OnBornStart() {
  }

  protected override void HandleDeath(bool isBorn, bool isSkillPlusOn) {
  }

  // Initialize scale effect.
  public override void PrepareBoss() {
    _npcTransform.localScale = Vector3.one * _originLocalScale;
    _npcTransform.localScale = Vector3.zero;
  }

  // Initialize flasher.
  protected virtual void InitializeFlasher() {
    _hitFlasher.Reset();
    _dieFlasher.Reset();
  }

  // Update animation.
  protected override void UpdateSpecialBehavior() {
    int stateHash = _bossAnimator.GetCurrentAnimatorStateInfo(0).nameHash;
    if (stateHash == Animator.StringToHash("BaseLayer.NPC_370Fox1Born") ||
        stateHash == Animator.StringToHash("BaseLayer.NPC_370Fox1Born1") ||
        stateHash == Animator.StringToHash("BaseLayer.NPC_370Fox1Born2") ||
        stateHash == Animator.StringToHash("BaseLayer.NPC_370Fox1Born3")) {
      return;
    }
    if (stateHash == Animator.StringToHash("BaseLayer.NPC_370Fox1Die")) {
    }
    else if (stateHash == Animator.StringToHash("BaseLayer.NPC_370Fox1Standby")) {
      _bossAnimator.speed = DEFULT_ANI_PLAY_SPEED;
      // While the countdown is at or above zero it runs down and clears a raised Ears flag. Once
      // it drops below zero, Ears is raised and a new countdown is drawn. The flag is therefore a
      // single-frame pulse. For example, with 0.01 s left and a 0.016 s frame, the timer reaches
      // -0.006, Ears turns on, and the next frame turns it off.
      if (_earsLeftTime >= 0) {
        _earsLeftTime -= Time.deltaTime;
        if (_earsAniOn) {
          _bossAnimator.SetBool("Ears", false);
          _earsAniOn = false;
        }
      }
      if (_earsLeftTime < 0) {
        _earsLeftTime = (Random.value * EarsCooldownMax);
        _bossAnimator.SetBool("Ears", true);
        _earsAniOn = true;
      }
    }
    else {
      if (stateHash == Animator.StringToHash("BaseLayer.NPC_370Fox1Claw1") ||
          stateHash == Animator.StringToHash("BaseLayer.NPC_370Fox1Claw2") ||
          stateHash == Animator.StringToHash("BaseLayer.NPC_370Fox1KillerStone") ||
          stateHash == Animator.StringToHash("BaseLayer.NPC_370Fox1Punch") ||
          stateHash == Animator.StringToHash("BaseLayer.NPC_370Fox1FireBall")) {
        // If the logic has already returned to the move state, the attack clip is played at 999x
        // so it ends almost at once. Otherwise, unless the boss is dying, the animator is asked to
        // go back to the move state.
        if (_currentState == BaseBoss.MoveState) {
          _bossAnimator.speed = 999f;
        }
        else if (_currentState != BaseBoss.DyingState) {
          _bossAnimator.SetInteger("State", BaseBoss.MoveState);
        }
        return;
      }
      throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
  }

  protected virtual void OnClawAttackEnd() {
  }

  // Refresh the attack target.
  protected override void UpdateNpcBase() {
    if (_attackTarget != null) {
      if (((_attackTarget as IAttackerUnit)).IsAlive()) {
        if ((EntityClassifier.IsOfClass(((_attackTarget as IAttackerUnit)).GetClass(), EntityData.PLAYER_TYPES))) {
          return;
        }
      }
    }
    _attackTarget = MonoBasicLevel.levelManager.GetPlayer();
  }

  // Load sounds.
  protected virtual void LoadSounds() {
    // The roar sound replaces the attack sound slot, and the old source's GameObject is destroyed.
    // The claw and fireball-begin sounds are appended after any existing entries, in that order.
    AudioSource newSource1 = (AudioSource) ((GameObject) Object.Instantiate((Object) (
              (AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxRoarSound)) as 
                GameObject))).GetComponent(typeof(AudioSource));
    newSource1.loop = false;
    Object.Destroy((Object) (((Component) ((_soundList[BaseNPC.ATTACK_SOUND_INDEX]))).gameObject));
    _soundList[BaseNPC.ATTACK_SOUND_INDEX] = newSource1;
    AudioSource newSource2 = (AudioSource) ((GameObject) Object.Instantiate((Object) (
              (AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxClawSound)) as 
                GameObject))).GetComponent(typeof(AudioSource));
    newSource2.loop = false;
    _soundList.Add(newSource2);
    AudioSource newSource3 = (AudioSource) ((GameObject) Object.Instantiate((Object) (
              (AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxFireBallBeginSound)) as 
                GameObject))).GetComponent(typeof(AudioSource));
    newSource3.loop = false;
    _soundList.Add(newSource3);
  }

  /// <summary>
  /// Sets the animator integer parameter named by type to the given value.
  /// </summary>
  public override void AddSkillByName(string type, int animationName) => _bossAnimator.SetInteger(type, animationName);

  // Start the skill when the state can be changed.
  public override void AddSkill(BaseBossSkill actionData) {
    // The skill's own Update runs only when the boss accepts the action, so a rejected start
    // leaves the skill's state untouched.
    if (TryStartAction(actionData.GetSkillId(), actionData.GetActionTime()))
      actionData.Update();
  }

  public virtual void OnBasicPlayerHit(bool isCastSkill, float attackValueRatio, int tag, float clawRetreatRatio, BasicPlayer attackTarget) {
  }

  public virtual void UpdateActionInBossFSM() {
  }

  /// <summary>
  /// Truncates the range toward zero, so 149.9 becomes 149.
  /// </summary>
  public override int GetClawAttackRange() => ((int)(_clawAttackRange.value));

  public override AttackData CreateClawAttack(IAttackerUnit target) {
    // The hit angle is the Atan2 of the z and x differences from the boss to the target, in
    // radians. A target straight along +x gives 0, and one straight along +z gives π/2.
    Vector3 guardTargetPosition = target.GetPosition();
    AttackData damageToTarget = new AttackData((((BaseNPC) this)).GetNextCombo(), _clawAttackValue.value, (((BaseNPC) this)).IsPlayer(), true, _clawRetreatDistance.value, 
        Mathf.Atan2(guardTargetPosition.z - _npcTransform.position.z, guardTargetPosition.x - _npcTransform.position.x),
        0, 0, 3, 0, 0, 1);
    return DataLogicV2.ApplyAttackModifiers(damageToTarget);
  }

  /// <summary>
  /// Tag 1 moves the point 100 toward -z and tag 2 moves it 100 toward +z. Both tags shift x by
  /// +100, or by -100 when the boss counts as a player. For example, a non-player boss at (500, 0,
  /// 200) with tag 2 gives (600, 0, 300). Any other tag returns the body position unchanged.
  /// </summary>
  public override Vector3 GetClawPosition() {
    Vector3 currentPosition = _npcTransform.position;
    switch (_clawingTag) {
      case 1:
        currentPosition.x += !(((BaseNPC) this)).IsPlayer() ? ClawOffsetX : -ClawOffsetX;
        currentPosition.z += -ClawForwardDistance;
        break;
      case 2:
        currentPosition.x += !(((BaseNPC) this)).IsPlayer() ? ClawOffsetX : -ClawOffsetX;
        currentPosition.z += ClawForwardDistance;
        break;
    }
    return currentPosition;
  }

  protected override void UpdateAttack() {
  }

  public virtual void ClawAttack(int tag) {
    int[] types = EntityData.NPC_INTERACTIVE_TYPES;
    // _clawingTag is only set for the duration of the interaction query, so that
    // GetClawPosition, which the query may call, sees the right side. It is reset to 0 right
    // after.
    _clawingTag = tag;
    var targets = InteractiveManager.InteractAllByTags(this, types, new int[]{InteractiveManager.Tag01});
    _clawingTag = 0;
    
    (((BaseNPC) this)).PlaySound(ClawState);
  }

  // Clean up the scene.
  public override void Cleanup() {
    // The particles are destroyed before base.Cleanup, so no scene objects are left behind once
    // the boss is cleaned up.
    if (_bodyParticleFront != null) _bodyParticleFront.Destroy();
    if (_bodyParticleLandFire != null) _bodyParticleLandFire.Destroy();
    base.Cleanup();
  }

  /// <summary>
  /// The prefab must have children named FireFlare, Fire and Smoke. Each one's first material gets
  /// a render queue equal to the NPC default plus the offset, truncated to int. If parentPath is
  /// not found under the boss, the effect keeps its spawn transform but is still wrapped and
  /// registered with the particle manager.
  /// </summary>
  private void CreateParticle(ref SceneWindObject particle, string path, float particleRenderQueueOffset, string parentPath, Vector3 offset) {
    GameObject gameObject = (GameObject) Object.Instantiate((Object) ((AssetBundleDataV2.LoadAsset(path)) as GameObject));
    (((GameObject) ((gameObject as GameObject).transform.Find("FireFlare").gameObject)).renderer).materials[0].renderQueue =
        (int) (ParticleData.NPC_PARTICLE_DEFAULT_RENDER_QUEUE + particleRenderQueueOffset);
    (((GameObject) ((gameObject as GameObject).transform.Find("Fire").gameObject)).renderer).materials[0].renderQueue =
        (int) (ParticleData.NPC_PARTICLE_DEFAULT_RENDER_QUEUE + particleRenderQueueOffset);
    (((GameObject) ((gameObject as GameObject).transform.Find("Smoke").gameObject)).renderer).materials[0].renderQueue =
        (int) (ParticleData.NPC_PARTICLE_DEFAULT_RENDER_QUEUE + particleRenderQueueOffset);
    Transform NPCRoot = _npcTransform.Find(parentPath);
    if (NPCRoot) {
      (gameObject as GameObject).transform.parent = NPCRoot;
      (gameObject as GameObject).transform.localScale = Vector3.one;
      (gameObject as GameObject).transform.position = new Vector3(NPCRoot.position.x + 
          (!(((BaseNPC) this)).IsPlayer() ? -offset.x : offset.x), 
          NPCRoot.position.y + offset.y, NPCRoot.position.z + offset.z);
    }
    particle = new SceneWindObject((gameObject as GameObject));
    MonoBasicLevel.levelManager.GetParticleManager().AddSceneObject(particle);
  }

  // Interfaces for animation events.

  public virtual void ShakeScreen(float moveDistance) => MonoBasicLevel.levelManager.GetMainCamera()
      .Shake(moveDistance, 5f);

  /// <summary>
  /// Lets an animation event trigger a claw hit on side tag.
  /// </summary>
  public virtual void ClawAttackAt(int tag) => ClawAttack(tag);

  public virtual void OnSkill1Cast() {
    // Animation events run outside ClawAttack, so _clawingTag is 0 here and the blast spawns at
    // the body position.
    NPC370FireBlast fireblast = MonoBasicLevel.levelManager.GetDynamicObjectManager().
        SpawnNpc370FireBlast(GetClawPosition(), _fireBlastAttackValue.value, _fireBlastAttackRange.value, 
        _fireBlastRetreatDistance.value, this, (((BaseNPC) this)).GetHitForce());

    (((BaseNPC) this)).PlaySound(FireState);
  }

  public virtual void FireBall() {
    // With _clawingTag at 0, the fireball starts 200 behind and 10 above the body in z. For
    // example, a body at x 500, z 200 gives a spawn point of x 300, z 210. The direction is not
    // mirrored for the player side.
    NPC370FireBall fireball = MonoBasicLevel.levelManager.GetDynamicObjectManager().
        SpawnNpc370FireBall(this, GetClawPosition().x + FireBallOffsetX, GetClawPosition().z + 
        FireBallOffsetZ, _fireBallAttackValue.value, _fireBallMaxHPAttackRatio.value, _fireBallSpeed.value,
        _fireBallAttackRange.value, _fireBallTime.value);

    (((BaseNPC) this)).PlaySound(FireState);
  }

  /// <summary>
  /// Each effect is created only while its field is null, so repeated animation events do not stack
  /// duplicates.
  /// </summary>
  public virtual void SpawnBodyParticles() {
    if (_bodyParticleFront == null) CreateParticle(ref _bodyParticleFront, "Effect/PureParticle/NPC_370BossBodyFireFront", 10f, "BodyRoot/Body/FrontBody", new Vector3(0, 93, 0));
    if (_bodyParticleLandFire == null) CreateParticle(ref _bodyParticleLandFire, "Effect/PureParticle/NPC_370BossHandFireLand_Small", 10f, "BodyRoot/FrontBeforeFoot", new Vector3(0, 0, 0));
  }

  /// <summary>
  /// Plays the sound at the index given by times and changes no state.
  /// </summary>
  public virtual void SetState(int times) => (((BaseNPC) this)).PlaySound(times);

  /// <summary>
  /// Expects four underscore-separated floats, for example "1.5_0_10_20". The first number is
  /// passed on alone and the rest form the vector (0, 10, 20). Fewer than four parts, or text that
  /// float.Parse cannot read, throws.
  /// </summary>
  public virtual void ParseAndSpawn(string arg) {
    string[] args = arg.Split("_"[0]);
    MonoBasicLevel.levelManager.GetParticleManager().AddSubNPCShockWave(float.Parse(args[0]), new Vector3(
        float.Parse(args[1]), float.Parse(args[2]), float.Parse(args[3])));
  }
}
