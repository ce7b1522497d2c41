/*
 * Runs a boss with four attacks (claw, fire, laser and spear) on top of BaseBoss. ResetState
 * builds the AI and one action object per attack. The AI calls a Start*Attack method, which
 * reserves the action through TryStartAction, sets the animator's State parameter and arms the
 * action, and on each later attack frame UpdateAttack ticks that action. Public methods such as
 * ClawStrike, FireBullet and FireLaser produce the hits, projectiles and effects.
 * UpdateSpecialBehavior reads the animator every frame to switch faces, fast-forward or loop
 * attack clips and send the animator back to movement. Hits taken while moving or busy only play a
 * shield effect, and BuildAttackData picks damage by the current action.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class NPC_300 : BaseBoss, Combat.ISpeedPair
{
  public NPC_300(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
  	List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
  	: base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID, MonoBasicLevel.levelManager.GetDesignLevelIndex())
  {
  }

  protected int NPC_TYPE = (0);
  /// <summary>
  /// Cached on each ResetState from the first material of the first Renderer under the view.
  /// </summary>
  int _defaultRenderQueue = (0);

  /// <summary>
  /// Seconds until the next blink face in the run state; after each blink it is redrawn at random
  /// in [0, FlapEyeInterval].
  /// </summary>
  protected float _flapEyeLeftTime = (0);
  /// <summary>
  /// Laser particle kept from FireLaser so that HandleDeath can hand it back to the particle
  /// manager.
  /// </summary>
  BossLaserEffectParticle _bossLaser = null;

  /// <summary>
  /// One action object per attack, rebuilt on every ResetState; Cleanup, ResetToIdle and
  /// InterruptAction call into all four, so they must exist first.
  /// </summary>
  protected NPC_300_ClawAction _clawAction = null;
  protected NPC_300_FireAction _fireAction = null;
  protected NPC_300_LaserAction _laserAction = null;
  protected NPC_300_SpearAction _spearAction = null;

  /// <summary>
  /// Tuning values are static and never serialized, so every NPC_300 shares one copy and each holds
  /// 0 until something assigns it.
  /// </summary>
  [System.NonSerialized]
  public static float ClawDamage;
  [System.NonSerialized]
  public static float ClawStun;
  [System.NonSerialized]
  public static float BulletRadius;
  [System.NonSerialized]
  public static float BulletSpeed;
  [System.NonSerialized]
  public static float BulletLifeTime;
  [System.NonSerialized]
  public static float LaserDamage;
  [System.NonSerialized]
  public static float ClawSearchRadius;
  [System.NonSerialized]
  public static float ClawSearchAngle;
  [System.NonSerialized]
  public static float LaserStun;
  [System.NonSerialized]
  public static float SpearDamage;
  [System.NonSerialized]
  public static float SpearSearchRadius;
  [System.NonSerialized]
  public static float SpearSearchOffset;
  [System.NonSerialized]
  public static float SpearSearchExtent;
  [System.NonSerialized]
  public static float SpearStun;
  [System.NonSerialized]
  public static float HitboxRadius;

  protected UnityEngine.GameObject _shieldEffectView = (null);
  /// <summary>
  /// Laser loop counter: StartLaserAttack sets it to 1 and UpdateSpecialBehavior raises it each
  /// time playback wraps, until it reaches LASER_REPEAT_TIMES.
  /// </summary>
  protected int _repeatedTimes = (0);
  /// <summary>
  /// Static, so the first ResetState of any NPC_300 instantiates it and every later instance reuses
  /// that object.
  /// </summary>
  [System.NonSerialized]
  protected static UnityEngine.GameObject GunEffectPrefab = (null);
  protected GunFirer _gunFirer = (null);
  protected float CAMERA_SHAKE_TIME = (0);
  protected float CAMERA_SHAKE_RANGE = (0);
  /// <summary>
  /// True while the laser clip is being replayed from the animator recording; it keeps
  /// StopRecording and StartPlayback from running again on every frame.
  /// </summary>
  protected bool _isPlayBack;

  [System.NonSerialized]
  protected static float FlapEyeInterval = 5f;
  [System.NonSerialized]
  protected static string ShieldEffectAnimation = "ShieldEffectAni";
  /// <summary>
  /// These ids are passed to PlaySound and StopSound as positions in _soundList, not as animator
  /// states, so they depend on the order in which LoadSoundEffects appends sounds.
  /// </summary>
  [System.NonSerialized]
  protected static int ClawActionId = 4;
  [System.NonSerialized]
  protected static int FireActionId = 5;
  [System.NonSerialized]
  protected static int FireShotActionId = 6;
  [System.NonSerialized]
  protected static int LaserActionId = 7;
  [System.NonSerialized]
  protected static int SpearActionId = 8;
  [System.NonSerialized]
  protected static int WaveActionId = 9;
  [System.NonSerialized]
  protected static int ShieldActionId = 10;

  /// <summary>
  /// Each sound prefab is instantiated from the asset bundle and its AudioSource is taken with
  /// looping off. The born and die slots are replaced, and the old sources' GameObjects are
  /// destroyed first so they do not stay in the scene. The other seven are appended, and that
  /// append order is what the ...ActionId constants index.
  /// </summary>
  protected virtual void LoadSoundEffects() {
    UnityEngine.AudioSource bornSound = (UnityEngine.AudioSource)((UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc300BornSound) as UnityEngine.GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
    bornSound.loop = (false);
    UnityEngine.Object.Destroy(((UnityEngine.Component)_soundList[(BaseNPC.BORN_SOUND_INDEX)]).gameObject);
    _soundList[(BaseNPC.BORN_SOUND_INDEX)] = bornSound;
    UnityEngine.AudioSource dieSound = (UnityEngine.AudioSource)((UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.FlyNpcDieAltSound) as UnityEngine.GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
    dieSound.loop = (false);
    UnityEngine.Object.Destroy(((UnityEngine.Component)_soundList[(BaseNPC.DIE_SOUND_INDEX)]).gameObject);
    _soundList[(BaseNPC.DIE_SOUND_INDEX)] = dieSound;
    UnityEngine.AudioSource nearAttackSound = (UnityEngine.AudioSource)((UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc300NearAttackSound) as UnityEngine.GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
    nearAttackSound.loop = (false);
    _soundList.Add(nearAttackSound);
    UnityEngine.AudioSource fireBeginSound = (UnityEngine.AudioSource)((UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc300FireAttackBeginSound) as UnityEngine.GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
    fireBeginSound.loop = (false);
    _soundList.Add(fireBeginSound);
    UnityEngine.AudioSource fireShotSound = (UnityEngine.AudioSource)((UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.RpgFireAltSound) as UnityEngine.GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
    fireShotSound.loop = (false);
    _soundList.Add(fireShotSound);
    UnityEngine.AudioSource laserSound = (UnityEngine.AudioSource)((UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc300LaserAttackSound) as UnityEngine.GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
    laserSound.loop = (false);
    _soundList.Add(laserSound);
    UnityEngine.AudioSource spearBeginSound = (UnityEngine.AudioSource)((UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc300SpearAttackBeginSound) as UnityEngine.GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
    spearBeginSound.loop = (false);
    _soundList.Add(spearBeginSound);
    UnityEngine.AudioSource spearSound = (UnityEngine.AudioSource)((UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc300SpearAttackSound) as UnityEngine.GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
    spearSound.loop = (false);
    _soundList.Add(spearSound);
    UnityEngine.AudioSource shieldSound = (UnityEngine.AudioSource)((UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc300ShieldBeHitSound) as UnityEngine.GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
    shieldSound.loop = (false);
    _soundList.Add(shieldSound);
  }
  /// <summary>
  /// With isSpawned false the boss starts in idle, runs and plays the born sound; with true it goes
  /// straight into movement. Every call builds a fresh AI and fresh actions, so cooldowns and
  /// pending triggers held by the old ones are dropped.
  /// </summary>
  protected override void ResetState(bool isSpawned) {
    _speedX = (0);
    _speedZ = (0);
    _defaultRenderQueue = (((UnityEngine.Renderer)(_npcView.GetComponentInChildren(typeof(UnityEngine.Renderer)))).materials[(0)].renderQueue);
    _retreatDistanceX = (0);
    _retreatDistanceZ = (0);
    if (!(isSpawned)) {
      _currentState = (BaseBoss.IdleState);
      _currentStateTimeLeft = (BOSS_STATE_TIME_INTERVAL[BaseBoss.IdleState]);
      ((BaseNPC)this).StartRun();
      ((BaseNPC)this).PlaySound((BaseNPC.BORN_SOUND_INDEX));
    } else {
      _bossAnimator.SetInteger(("State"), (BaseBoss.MoveState));
      _currentState = (BaseBoss.MoveState);
    }
    // Random.value lies in [0, 1], so the first blink comes within 0 to 5 s; for example, 0.4
    // gives 2 s.
    _flapEyeLeftTime = (UnityEngine.Random.value * FlapEyeInterval);
    _bossAI = new NPC_300_AI(this);
    _clawAction = new NPC_300_ClawAction(this);
    _fireAction = new NPC_300_FireAction(this);
    _laserAction = new NPC_300_LaserAction(this);
    _spearAction = new NPC_300_SpearAction(this);
    // Casting to UnityEngine.Object uses Unity's overloaded ==, so a destroyed prefab also counts
    // as null and is rebuilt.
    if (((UnityEngine.Object)(GunEffectPrefab) == (UnityEngine.Object)null))
      GunEffectPrefab = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(PlayerData.PL_ELIXIR_SHIELD_SHIELD_BODY_PREFAB) as UnityEngine.GameObject));
    _gunFirer = new GunFirer((PlayerData.PL_ELIXIR_SHIELD_FIRE_INTERVAL), (GunEffectPrefab), (0));
    // The shield shown on shielded hits rides on the boss, hidden until a hit plays it.
    _shieldEffectView = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/Particle/ShieldEffect")));
    _shieldEffectView.transform.parent = (_npcTransform);
    _shieldEffectView.transform.localScale = (UnityEngine.Vector3.zero);
  }
  /// <summary>
  /// Matches the current state of animator layer 0, then of layer 2, against known state names; any
  /// other state throws, so a new animator state needs a branch here. Attack branches share one
  /// rule. While _currentState is MoveState, the clip runs at speed 999 so it ends almost at once.
  /// Otherwise, unless the boss is dying, State is set back to MoveState so the animator can
  /// transition to movement.
  /// </summary>
  protected override void UpdateSpecialBehavior() {
    UnityEngine.AnimatorStateInfo stateInfo = _bossAnimator.GetCurrentAnimatorStateInfo((0));
    int stateHash = (stateInfo.nameHash);
    float playbackTime;
    if ((stateHash) == UnityEngine.Animator.StringToHash(("BaseLayer.NPC_300Born"))) {
    } else if ((stateHash) == UnityEngine.Animator.StringToHash(("BaseLayer.NPC_300Run"))) {
      _bossAnimator.speed = ((float)1);
      // Copies _onHit into the OnHit parameter on every run frame and shows the hurt face while it
      // is set.
      if (_onHit) {
        _bossAnimator.SetBool(("OnHit"), true);
        _faceMgr.SwitchFace((CharacterFaceData.FaceOptionA3));
      } else
        _bossAnimator.SetBool(("OnHit"), false);
      // Counts down only while non-negative; once it drops below zero, the next check blinks and
      // draws a new random delay.
      if (_flapEyeLeftTime >= 0)
        _flapEyeLeftTime -= UnityEngine.Time.deltaTime;
      if (_flapEyeLeftTime < 0) {
        _flapEyeLeftTime = UnityEngine.Random.value * FlapEyeInterval;
        _faceMgr.SwitchFace((CharacterFaceData.FaceOptionA2));
      }
    } else if ((stateHash) == UnityEngine.Animator.StringToHash(("BaseLayer.NPC_300Die"))) {
      _bossAnimator.speed = ((float)1);
      // The dying face is only set while the NPC is not busy.
      if (!(((BaseNPC)this).IsBusy()))
        _faceMgr.SwitchFace((CharacterFaceData.FaceOptionA4));
      _bossAnimator.SetInteger(("State"), (-1));
    } else if ((stateHash) == UnityEngine.Animator.StringToHash(("BaseLayer.NPC_300Fire"))) {
      if ((_currentState) == (BaseBoss.MoveState))
        _bossAnimator.speed = ((float)999);
      else if ((_currentState) != (BaseBoss.DyingState))
        _bossAnimator.SetInteger(("State"), (BaseBoss.MoveState));
    } else if ((stateHash) == UnityEngine.Animator.StringToHash(("BaseLayer.NPC_300Laser"))) {
      if ((_currentState) == (BaseBoss.MoveState))
        _bossAnimator.speed = ((float)999);
      else if ((_currentState) != (BaseBoss.DyingState)) {
        // The thresholds are seconds divided by LASER_TOTAL_HANG_TIME, so they line up with
        // normalizedTime only if the clip length equals that constant. recorderStartTime reads -1
        // until recording starts, which limits StartRecording to one call.
        if ((stateInfo.normalizedTime) > (((NPC_300_Data.LASER_RECORDER_START_TIME) / (NPC_300_Data.LASER_TOTAL_HANG_TIME)))) {
          if (((_bossAnimator.recorderStartTime) == (-1)))
            _bossAnimator.StartRecording((0));
        }
        // After the stop mark, the recording is frozen and replayed.
        if ((stateInfo.normalizedTime) > (((NPC_300_Data.LASER_RECORDER_STOP_TIME) / (NPC_300_Data.LASER_TOTAL_HANG_TIME))) && (_isPlayBack == false)) {
          _bossAnimator.StopRecording();
          _bossAnimator.StartPlayback();
          _isPlayBack = (true);
        }
        if (_isPlayBack) {
          if ((_repeatedTimes) < (NPC_300_Data.LASER_REPEAT_TIMES)) {
            playbackTime = (_bossAnimator.playbackTime + UnityEngine.Time.deltaTime);
            // Playback loops inside the recorded window. With start 1.0, stop 2.0, playbackTime
            // 1.95 and deltaTime 0.1, the sum 2.05 passes stop, so _repeatedTimes goes up and
            // playback resumes at 1.0 + 0.05 = 1.05.
            if ((playbackTime) > (_bossAnimator.recorderStopTime)) {
              _repeatedTimes++;
              playbackTime = (_bossAnimator.recorderStartTime + (playbackTime - _bossAnimator.recorderStopTime));
            }
            _bossAnimator.playbackTime = (playbackTime);
          } else {
            // Once the count reaches LASER_REPEAT_TIMES, playback ends and the live clip runs on;
            // because the count starts at 1, there are LASER_REPEAT_TIMES - 1 wraps.
            _bossAnimator.StopPlayback();
            _isPlayBack = (false);
          }
        }
        _bossAnimator.SetInteger(("State"), (BaseBoss.MoveState));
      } else {
        // When dying during the laser, playback stops, State goes to DyingState, the camera shake
        // is called with zero time and range, and the laser sound stops.
        _bossAnimator.StopPlayback();
        _isPlayBack = (false);
        _bossAnimator.SetInteger(("State"), (BaseBoss.DyingState));
        MonoBasicLevel.levelManager.GetMainCamera().Shake(((float)0), ((float)0));
        ((BaseNPC)this).StopSound((LaserActionId));
      }
    } else if ((stateHash) == UnityEngine.Animator.StringToHash(("BaseLayer.NPC_300Spear"))) {
      if ((_currentState) == (BaseBoss.MoveState))
        _bossAnimator.speed = ((float)999);
      else if ((_currentState) != (BaseBoss.DyingState))
        _bossAnimator.SetInteger(("State"), (BaseBoss.MoveState));
    } else
      throw new System.Exception((MoleExceptions.INVALID_STATE_EXCEPTION));
    // The claw runs on its own animator layer, so its state is checked separately from the base
    // layer and follows the same attack rule.
    stateInfo = _bossAnimator.GetCurrentAnimatorStateInfo((2));
    int clawStateHash = (stateInfo.nameHash);
    if ((clawStateHash) == UnityEngine.Animator.StringToHash(("ClawLayer.NPC_300Idle"))) {
    } else if ((clawStateHash) == UnityEngine.Animator.StringToHash(("ClawLayer.NPC_300Claw"))) {
      if ((_currentState) == (BaseBoss.MoveState))
        _bossAnimator.speed = ((float)999);
      else if ((_currentState) != (BaseBoss.DyingState))
        _bossAnimator.SetInteger(("State"), (BaseBoss.MoveState));
    } else
      throw new System.Exception((MoleExceptions.INVALID_STATE_EXCEPTION));
    // Gun effects advance once per frame, after both layers are handled.
    _gunFirer.UpdateEffects();
  }
  /// <summary>
  /// During the laser, the horizontal scale saved before base.MoveTowardTarget is written back, so
  /// whatever the base move did to localScale.x is undone while the laser fires; other actions keep
  /// the base result.
  /// </summary>
  protected override void MoveTowardTarget() {
    float scaleX = ((_npcTransform.localScale.x));
    base.MoveTowardTarget();
    if ((_currentActionID) == (NPC_300_Data.LASER_ACTION)) {
      UnityEngine.Vector3 scale = (_npcTransform.localScale);
      scale.x = (scaleX);
      _npcTransform.localScale = (scale);
    }
  }

  /// <summary>
  /// Empty HP ignores the hit. Otherwise the boss counts as shielded while in MoveState or busy,
  /// and a shielded hit only plays the shield effect and deals no damage; a sheep buff lifts the
  /// shield, so every hit then reaches base.ApplyHit. Example: in MoveState with no sheep buff, a
  /// 50-damage hit deals nothing.
  /// </summary>
  protected override void ApplyHit(bool isCritical, float damage, int attackType, int knockdown, int stun, int direction, int comboId, BasicPlayer attacker) {
    if (_HP.IsEmpty()) {
    } else {
      bool notSheep = !(((BaseNPC)this).HasSheepBuff());
      bool shielded = ((_currentState) == (BaseBoss.MoveState));
      if (!(shielded)) {
        shielded = (((BaseNPC)this).IsBusy());
      }
      if ((notSheep) && (shielded)) {
        PlayShieldEffect();
      } else
        base.ApplyHit(isCritical, damage, attackType, knockdown, stun, direction, comboId, attacker);
    }
  }
  public virtual void OnAttacked(bool isCritical, float damage, int attackType, float force, BasicPlayer attacker) {
  }
  public override bool IsBornAnimationPlaying() {
    return ((_bossAnimator.GetCurrentAnimatorStateInfo((0)).nameHash) == UnityEngine.Animator.StringToHash(("BaseLayer.NPC_300Born")));
  }
  /// <summary>
  /// All four Start*Attack methods follow one pattern. TryStartAction reserves the action for the
  /// given time, and only if it succeeds is State set to the action id, the action armed through
  /// its Update and its sound played. A refused start does nothing.
  /// </summary>
  public virtual void StartClawAttack() {
    if (((BaseBoss)this).TryStartAction((NPC_300_Data.CLAW_ACTION), (NPC_300_Data.CLAW_ANIMATION_INTERVAL))) {
      _bossAnimator.SetInteger(("State"), (NPC_300_Data.CLAW_ACTION));
      _clawAction.Update();
      ((BaseNPC)this).PlaySound((ClawActionId));
    }
  }
  public virtual void StartFireAttack() {
    if (((BaseBoss)this).TryStartAction((NPC_300_Data.FIRE_ACTION), (NPC_300_Data.FIRE_ANIMATION_INTERVAL))) {
      _bossAnimator.SetInteger(("State"), (NPC_300_Data.FIRE_ACTION));
      _fireAction.Update();
      ((BaseNPC)this).PlaySound((FireActionId));
    }
  }
  public virtual void StartLaserAttack() {
    // The laser reserves LASER_TOTAL_HANG_TIME plus the extra time, and _repeatedTimes is set
    // before arming so the playback loop counts from the live pass.
    if (((BaseBoss)this).TryStartAction((NPC_300_Data.LASER_ACTION), ((NPC_300_Data.LASER_TOTAL_HANG_TIME) + NPC_300_Data.GetLaserExtraTime()))) {
      _repeatedTimes = (1);
      _bossAnimator.SetInteger(("State"), (NPC_300_Data.LASER_ACTION));
      _laserAction.Update();
      ((BaseNPC)this).PlaySound((LaserActionId));
    }
  }
  public virtual void StartSpearAttack() {
    if (((BaseBoss)this).TryStartAction((NPC_300_Data.SPEAR_ACTION), (NPC_300_Data.SPEAR_ANIMATION_INTERVAL))) {
      _bossAnimator.SetInteger(("State"), (NPC_300_Data.SPEAR_ACTION));
      _spearAction.Update();
      ((BaseNPC)this).PlaySound((SpearActionId));
    }
  }
  /// <summary>
  /// Called while attacking: it calls the current action's Start, which for the claw is its
  /// per-frame countdown, and the claw and laser also keep moving toward the target. An action id
  /// other than these four throws.
  /// </summary>
  protected override void UpdateAttack() {
    int actionId = (_currentActionID);
    if ((actionId) == (NPC_300_Data.CLAW_ACTION)) {
      _clawAction.Start();
      MoveTowardTarget();
    } else if ((actionId) == (NPC_300_Data.FIRE_ACTION)) {
      _fireAction.Start();
    } else if ((actionId) == (NPC_300_Data.LASER_ACTION)) {
      _laserAction.Start();
      MoveTowardTarget();
    } else if ((actionId) == (NPC_300_Data.SPEAR_ACTION)) {
      _spearAction.Start();
    } else {
      throw new System.Exception((MoleExceptions.INVALID_STATE_EXCEPTION));
    }
  }
  public virtual void ClawStrike(Combat.IHitInfoProvider target) {
    int[] tags = (new []{InteractiveManager.Tag01, InteractiveManager.Tag12, InteractiveManager.Tag29, InteractiveManager.Tag30, InteractiveManager.Tag31, InteractiveManager.Tag33, InteractiveManager.Tag41});
    // The target is cast with as, so a target that is not an IAttackerUnit reaches TryInteract as
    // null.
    Combat.IAttackerUnit hitUnit = InteractiveManager.TryInteract(((Combat.IAttackerUnit)this), (target as Combat.IAttackerUnit), (tags));
  }
  /// <summary>
  /// The muzzle X offset is subtracted on the player side and added otherwise, which mirrors the
  /// shot. The bullet gets the raw Y offset, while the gun effect adds it to the boss height.
  /// Damage and stun are truncated to int, so 12.9 becomes 12.
  /// </summary>
  public virtual void FireBullet(float damage, float stun) {
    float positionX;
    float positionY;
    float positionZ;
    if (((BaseNPC)this).IsPlayer()) {
      positionX = (_npcTransform.position.x - NPC_300_Data.CLAW_FIRE_POSITION.x);
      positionY = (NPC_300_Data.CLAW_FIRE_POSITION.y);
      positionZ = (_npcTransform.position.z);
    } else {
      positionX = (_npcTransform.position.x + NPC_300_Data.CLAW_FIRE_POSITION.x);
      positionY = (NPC_300_Data.CLAW_FIRE_POSITION.y);
      positionZ = (_npcTransform.position.z);
    }
    NPC300Bullet bullet = (MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateBullet300((positionX), (positionY), (positionZ), (BulletSpeed), ((int)(damage)), ((int)(stun)), BulletRadius, BulletLifeTime, (BaseNPC)(this), (_runtimeID)));
    _gunFirer.Fire((positionX), _npcTransform.position.y + (positionY), (positionZ), (((BaseNPC)this).IsPlayer()));
    ((BaseNPC)this).PlaySound((FireShotActionId));
  }
  /// <summary>
  /// Mirrors the laser origin the same way as FireBullet and keeps the returned effect in
  /// _bossLaser.
  /// </summary>
  public virtual void FireLaser() {
    if (((BaseNPC)this).IsPlayer())
      _bossLaser = (MonoBasicLevel.levelManager.GetParticleManager().AddBossLaserEffect((_npcTransform.position + new UnityEngine.Vector3((-NPC_300_Data.LASER_FIRE_POSITION.x), NPC_300_Data.LASER_FIRE_POSITION.y, ((float)0.01f))), ((BaseNPC)this).IsPlayer(), (Combat.IAttackerUnit)(this)));
    else
      _bossLaser = (MonoBasicLevel.levelManager.GetParticleManager().AddBossLaserEffect((_npcTransform.position + new UnityEngine.Vector3((NPC_300_Data.LASER_FIRE_POSITION.x), NPC_300_Data.LASER_FIRE_POSITION.y, ((float)0.01f))), ((BaseNPC)this).IsPlayer(), (Combat.IAttackerUnit)(this)));
    MonoBasicLevel.levelManager.GetMainCamera().Shake((CAMERA_SHAKE_TIME), (CAMERA_SHAKE_RANGE));
  }
  public virtual void SearchClawTargets() {
    // Uses the right-side target set unless the boss faces left.
    int[] targets = (((BaseNPC)this).IsFacingLeft() == false ? EntityData.NPC_RIGHT_TARGET : EntityData.NPC_LEFT_TARGET);
    System.Collections.Generic.List<Combat.IAttackerUnit> hitUnits = (InteractiveManager.InteractAllAround(this, (ClawSearchRadius), (ClawSearchAngle), (targets), new int[]{InteractiveManager.Tag01}));
  }
  public virtual void ShootWave() {
    if (((BaseNPC)this).IsPlayer())
      MonoBasicLevel.levelManager.GetParticleManager().AddRPGSmokeEffect((_npcTransform.position + new UnityEngine.Vector3((-NPC_300_Data.FIRE_SMOKE_POSITION.x), NPC_300_Data.FIRE_SMOKE_POSITION.y, ((float)0))), ((BaseNPC)this).IsPlayer());
    else
      MonoBasicLevel.levelManager.GetParticleManager().AddRPGSmokeEffect(_npcTransform.position + new UnityEngine.Vector3((NPC_300_Data.FIRE_SMOKE_POSITION.x), NPC_300_Data.FIRE_SMOKE_POSITION.y, ((float)0)), ((BaseNPC)this).IsPlayer());
    ((BaseNPC)this).PlaySound((WaveActionId));
  }
  /// <summary>
  /// Runs two queries with the same radius, targets and tags: InteractAllAround with offset plus
  /// extent, and InteractAllNearby with the offset alone.
  /// </summary>
  public virtual void SearchSpearTargets() {
    int[] targets = (((BaseNPC)this).IsFacingLeft() == false ? EntityData.NPC_RIGHT_TARGET : EntityData.NPC_LEFT_TARGET);
    System.Collections.Generic.List<Combat.IAttackerUnit> aroundUnits = (InteractiveManager.InteractAllAround(this, (SpearSearchRadius), (SpearSearchOffset + SpearSearchExtent), (targets), new int[]{InteractiveManager.Tag01, InteractiveManager.Tag07}));
    System.Collections.Generic.List<Combat.IAttackerUnit> nearbyUnits = (InteractiveManager.InteractAllNearby(this, (SpearSearchRadius), (SpearSearchOffset), (targets), new int[]{InteractiveManager.Tag01, InteractiveManager.Tag07}));
  }
  protected virtual void PlayShieldEffect() {
    // _shieldEffectView is made in ResetState, before the first hit can land.
    _shieldEffectView.animation.Play((ShieldEffectAnimation));
    // Setting the scale to one unhides the shield. insideUnitCircle yields a point in the unit
    // disc, mapped to local x 60 to 120 and y -30 to 120; for example, offset (0.5, -0.2) gives
    // (105, 30, 1).
    _shieldEffectView.transform.localScale = (UnityEngine.Vector3.one);
    UnityEngine.Vector2 offset = (UnityEngine.Random.insideUnitCircle);
    _shieldEffectView.transform.localPosition = (new UnityEngine.Vector3((offset.x * 30 + 90), (offset.y * 75 + 45), ((float)1)));
    ((BaseNPC)(this)).PlaySound((ShieldActionId));
  }
  /// <summary>
  /// Relies on ResetState having created the four actions and the shield view; base.Cleanup runs
  /// last.
  /// </summary>
  public override void Cleanup() {
    _clawAction.Finish();
    _fireAction.Finish();
    _laserAction.Finish();
    _spearAction.Finish();
    UnityEngine.Object.Destroy((_shieldEffectView));
    base.Cleanup();
  }
  public virtual int GetBodyRadius() {
    // Diagonal of the AI rectangle, truncated to int: width 3 and height 4 give 5.
    return ((int)(UnityEngine.Mathf.Sqrt((NPC_300_Data.AI_RECTANGLE_WIDTH) * (NPC_300_Data.AI_RECTANGLE_WIDTH) + (NPC_300_Data.AI_RECTANGLE_HEIGHT) * (NPC_300_Data.AI_RECTANGLE_HEIGHT))));
  }
  public virtual float GetSpeedScale() {
    return ((NPC_300_Data.SCENE_SCALE_Y_RATIO_TO_X));
  }
  /// <summary>
  /// Damage, knock type and stun come from the current action: claw and spear use knock type 0 and
  /// laser uses 2, while any other action, such as fire, gets 0 damage with ClawStun. The direction
  /// is atan2 of the Z and X differences in radians, so a target straight along +X gives 0 and one
  /// along +Z gives π/2. The data then goes through ApplyAttackModifiers.
  /// </summary>
  public override AttackData BuildAttackData(Combat.IAttackerUnit target) {
    float damage = ((float)(0));
    int knockType = ((int)(0));
    float stun = (ClawStun);
    if ((((BaseBoss)this).GetCurrentActionId()) == (NPC_300_Data.CLAW_ACTION)) {
      damage = (ClawDamage);
      knockType = (0);
      stun = (ClawStun);
    } else if ((((BaseBoss)this).GetCurrentActionId()) == (NPC_300_Data.LASER_ACTION)) {
      damage = (LaserDamage);
      knockType = (2);
      stun = (LaserStun);
    } else if ((((BaseBoss)this).GetCurrentActionId()) == (NPC_300_Data.SPEAR_ACTION)) {
      damage = (SpearDamage);
      knockType = (0);
      stun = (SpearStun);
    }
    UnityEngine.Vector3 targetPosition = (target.GetPosition());
    return DataLogicV2.ApplyAttackModifiers((new AttackData((((BaseNPC)this).GetNextCombo()), (damage), (((BaseNPC)this).IsPlayer()), (true), (stun), UnityEngine.Mathf.Atan2((targetPosition.z - _npcTransform.position.z), (targetPosition.x - _npcTransform.position.x)), ((int)(0)), ((int)(0)), ((int)(3)), (knockType), ((int)(0)), ((int)(1)))));
  }
  public virtual float GetSpeedX() {
    return ((99));
  }
  public virtual float GetSpeedY() {
    return ((HitboxRadius));
  }
  /// <summary>
  /// Cancels all four actions after the base call, so a pending action such as an armed claw
  /// countdown cannot go off after the reset.
  /// </summary>
  public override void ResetToIdle(float time) {
    base.ResetToIdle(time);
    _clawAction.CancelClaw();
    _fireAction.CancelFire();
    _laserAction.CancelLaser();
    _spearAction.CancelSpear();
  }
  /// <summary>
  /// Same cancelling as ResetToIdle, for an interruption.
  /// </summary>
  public override void InterruptAction(float time) {
    base.InterruptAction(time);
    _clawAction.CancelClaw();
    _fireAction.CancelFire();
    _laserAction.CancelLaser();
    _spearAction.CancelSpear();
  }
  protected override void HandleDeath(bool isExecuted, bool isSilent) {
    base.HandleDeath(isExecuted, isSilent);
    // Releasing the laser particle and clearing the field keeps it from outliving the boss or
    // being released twice.
    if ((_bossLaser) != (null)) {
      MonoBasicLevel.levelManager.GetParticleManager().ReleaseParticle((ParticleData.PA_BOSS_LASER), ((BaseParticle)_bossLaser));
      _bossLaser = (null);
    }
  }
}
