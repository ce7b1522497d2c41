/*
 * An NPC that runs toward, away from or around the player and, on a timer, enters an acting state
 * where it flashes, emits particles and may explode, hitting every nearby entity that matches its
 * tag lists. Each frame, UpdateState advances per-state timers and changes _currentState, while
 * __n7a53cc5deb60512f3dacacc7 picks the animation and face for whichever state is current.
 * UpdateMoveTarget steers the body during the run state, and TakeDamage can force the NPC back
 * into that state. ResetState must run before these updates, since it arms the act cooldown, the
 * eye-flap timer and the stored render queue.
 */
using System.Collections.Generic;
using Combat;
using UnityEngine;
using Random = UnityEngine.Random;

[System.Serializable]
public class ExplosiveNpc : BaseNPC, IStatScaling
{
    /// <summary>
    /// Clip names are built once in the constructor; DIE_ANI can be replaced later when the NPC
    /// dies.
    /// </summary>
    protected int NPC_TYPE;
    protected string RUN_ANI;
    protected string HIT_ANI;
    protected string ACT_ANI;
    protected string DIE_ANI;
    protected string BORN_ANI;
	/// <summary>
	/// Render queue of the first material, captured on reset and restored when the born state ends.
	/// </summary>
	private int _defaultRenderQueue;

    protected float _flapEyeLeftTime;
    
    /// <summary>
    /// Static tuning values are shared by every instance; the ones with no initializer start at 0.
    /// </summary>
    [System.NonSerialized] protected static float EyeFlapInterval = 5f;
    [System.NonSerialized] protected static float InitialActCooldown = 1f;
    /// <summary>
    /// Set after each act; a value of 0 lets the run state re-enter acting one frame later.
    /// </summary>
    [System.NonSerialized] protected static float ActCooldown;
    protected float _actTriggerTimeCDLeft;
    
    /// <summary>
    /// State id used alongside BORN_STATE, RUN_STATE and DIE_STATE to index STATE_TIME_INTERVAL.
    /// </summary>
    [System.NonSerialized] protected static int ActingState = 4;
    [System.NonSerialized] protected static int ExplodeSoundIndex = 4;
    /// <summary>
    /// Copied into _fightingTriggerTimeLeft on entering the acting state; Explode runs only if this
    /// is positive.
    /// </summary>
    [System.NonSerialized] protected static float FightingTriggerDelay;

    protected float _fightingTriggerTimeLeft;
    protected float _attackUpRatio;
    protected float _speedUpRatio;
    protected float _fightingTime;
    protected float _fightingRange;

    /// <summary>
    /// Distance bands for the non-player wander logic: under 500 the NPC flees, over 600 it closes
    /// in, and in between it wanders at random.
    /// </summary>
    [System.NonSerialized] protected static float FarTargetDistance = 500;
    [System.NonSerialized] protected static float WanderRange = 600;
    [System.NonSerialized] public static Color DefaultTintColor = new Color (1f, 0.41960785f, 0.62352943f, 1f);
    [System.NonSerialized] public static float DefaultAttackUpRatio = 0.3f;
    [System.NonSerialized] public static float DefaultSpeedUpRatio = 0.66667f;
    
    [System.NonSerialized] public static float DefaultFightingRatio = 0.3f;
    [System.NonSerialized] public static int ActFlashIndex = 3;

    protected float _wanderTimeLeft;
    protected Vector3 _wanderTargetPos;

    protected Flasher _actFlasher;
    protected GameObject _actParticle;
    protected ParticleEmitter _actParticleEmitter;
    
    /// <summary>
    /// Passed to InteractiveManager in Explode to filter which interactions the blast applies.
    /// </summary>
    protected int[] _interactTypeList;

    public ExplosiveNpc(GameObject camp, int init_camp_index, int level, bool removeDuration, int levelVariance, List<int> skinList, List<int> rewardVeryGood, List<int> rewardGood, List<int> rewardMid, List<int> rewardLow, bool canUseAbility, bool notDieDramatically, int desiredRewardLevel) : base(camp, init_camp_index, level, removeDuration, levelVariance, skinList, rewardVeryGood, rewardGood, rewardMid, rewardLow, canUseAbility, notDieDramatically, desiredRewardLevel) {
        // Clip names follow the model: stem + action.
        RUN_ANI = ClipPrefix() + "Run";
        HIT_ANI = ClipPrefix() + "Hit";
        ACT_ANI = ClipPrefix() + "Act";
        DIE_ANI = ClipPrefix() + "Die";
        BORN_ANI = ClipPrefix() + "Born";
   }

    /// <summary>
    /// Loop is the default wrap mode; hit, die and born clips override it below.
    /// </summary>
    public override void ConfigureAnimations() 
	{
		_npcAnimation.wrapMode = WrapMode.Loop;
        // Playback rate scales inversely with _moveSpeed, so a faster NPC plays a slower run clip.
        // Haste multiplies it by PLAYER_HASTE_RATIO.
        _npcAnimation[RUN_ANI].speed = (MAX_NORMAL_MOVE_SPEED / _moveSpeed)*(IsHasted() ? BaseNPC.PLAYER_HASTE_RATIO : 1);
		
		// An additive clip on layer 3 plays on top of the run loop instead of replacing it.
		_npcAnimation[HIT_ANI].layer = 3;
		_npcAnimation[HIT_ANI].blendMode = AnimationBlendMode.Additive;
		_npcAnimation[HIT_ANI].weight = 1;
		_npcAnimation[HIT_ANI].wrapMode = WrapMode.Once;
		_npcAnimation[HIT_ANI].speed = 1;
		
		_npcAnimation[DIE_ANI].speed = 1.2f;
		// ClampForever holds the last frame so the body stays in its final pose while the die
		// timer runs.
		_npcAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		
		_npcAnimation[BORN_ANI].wrapMode = WrapMode.ClampForever;
    }

    protected override void ResetState(bool fromBornPosition) 
	{
        _speedX = 0;
        _speedZ = 0;       
        ConfigureAnimations();
		
        _attackTimeLeft = 0;
        _inCurrentAttack = false;
        // Read after ConfigureAnimations so the value captured is the material's resting queue,
        // which UpdateState restores after birth.
        _defaultRenderQueue = ((Renderer)_npcView.GetComponentInChildren (typeof(Renderer))).materials [0].renderQueue;
        _retreatDistanceX = 0;
        _retreatDistanceZ = 0;

		// A reset not from the born position plays the spawn sequence; otherwise the NPC starts
		// running at once.
		if (!fromBornPosition) 
		{
	        _currentState = BORN_STATE;
	        _currentStateTimeLeft = STATE_TIME_INTERVAL[BORN_STATE];
	        PlayBornEffect();
		}
        else 
		{
	        _currentState = RUN_STATE;
		}
        
        // A random start in [0, 5) seconds keeps several of these NPCs from blinking in step.
        _flapEyeLeftTime = Random.value*EyeFlapInterval;
        _actTriggerTimeCDLeft = InitialActCooldown;
    }

    /// <summary>
    /// Chooses only animation and face for the current state; all state changes happen in
    /// UpdateState.
    /// </summary>
    protected override void __n7a53cc5deb60512f3dacacc7()
    {
        int state = _currentState;
        if (state == BORN_STATE)
        {
            _npcAnimation.CrossFade (BORN_ANI);
        }
        else if (state == RUN_STATE)
        {
            _npcAnimation.CrossFade (RUN_ANI);
            
            // The countdown stops at the first negative value, which the check below turns into a
            // blink and a new random delay.
            if (_flapEyeLeftTime >= 0) 
                _flapEyeLeftTime -= Time.deltaTime;
            
            if (_onHit) 
			{
                _npcAnimation.Play (HIT_ANI);
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
            }                
            
            if (_flapEyeLeftTime < 0) 
			{
                _flapEyeLeftTime = Random.value*EyeFlapInterval;
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
            }
        }
        else if (state == ActingState)
        {
            // A short 0.1 s fade makes the switch into the act pose nearly immediate.
            _npcAnimation.CrossFade (ACT_ANI, 0.1f);
        }
        else if (state == DIE_STATE)
        {
            if (!IsBusy())
            {
                if (_notDieDramatically)
                    DIE_ANI = "NPC_120Die_2";
                _npcAnimation.Play (DIE_ANI);
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
            }
        }
        else
        {
            throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }

    protected override void UpdateEffects()
    {
        base.UpdateEffects();
        // Advances the flash started on entry to the acting state; without this call the flash
        // would not progress.
        _actFlasher.Update();
    }

    protected override void UpdateState() 
    {
        int state = _currentState;
        if (state == BORN_STATE)
		{
            // The timer equals the full interval only on the first frame after it is set, so the
            // born sound plays once.
            if (_currentStateTimeLeft == STATE_TIME_INTERVAL [BORN_STATE])
                PlaySound (BaseNPC.BORN_SOUND_INDEX);
            _currentStateTimeLeft -= Time.deltaTime;
            if (_currentStateTimeLeft <= 0) 
			{
				((Renderer)_npcView.GetComponentInChildren (typeof(Renderer))).materials [0].renderQueue = _defaultRenderQueue;
                _currentState = RUN_STATE;
            }
		}
        else if (state == RUN_STATE)
		{
            // Stops any particles left from an act that ended early, such as one cut short by
            // TakeDamage.
            if (_actParticleEmitter.emit) {
				_actParticleEmitter.emit = false;
			}
            
            UpdateRetreat();

            UpdateMoveTarget();

            // The act cooldown pauses while disabled or under the sheep buff, so the NPC cannot
            // start acting in those states.
            if (!IsDisabled() && !HasSheepBuff()) 
			{
                if (_actTriggerTimeCDLeft >= 0) 
                    _actTriggerTimeCDLeft -= Time.deltaTime;
                
                // On entry the act duration is loaded and the explosion countdown is armed;
                // effects start on the next frame in the acting branch.
                if (_actTriggerTimeCDLeft < 0) 
				{
                    _currentState = ActingState;
                    _currentStateTimeLeft = STATE_TIME_INTERVAL [ActingState];
                    _fightingTriggerTimeLeft = FightingTriggerDelay;
                }
            }
		}
        else if (state == ActingState)
		{
            // Same first-frame test as the born state: flash, emission and particle placement
            // happen once per act.
            if (_currentStateTimeLeft == STATE_TIME_INTERVAL [ActingState]) {
				_actFlasher.Start(ActFlashIndex);
				_actParticleEmitter.emit = true;
				_actParticle.transform.localPosition = new Vector3 (0, 90, 3);
			}
            _currentStateTimeLeft -= Time.deltaTime;
            // When the act ends, the cooldown restarts from ActCooldown and emission stops.
            if (_currentStateTimeLeft <= 0) 
			{
                _currentState = RUN_STATE;
                _actTriggerTimeCDLeft = ActCooldown;
                _actParticleEmitter.emit = false;
            }

            // Explode fires once, on the frame the countdown crosses zero. With a 0.3 s delay and
            // 0.1 s frames it fires on the third frame.
            if (_fightingTriggerTimeLeft > 0) 
			{
                _fightingTriggerTimeLeft -= Time.deltaTime;
                if (_fightingTriggerTimeLeft <= 0)
                    Explode ();
            }
		}
        else if (state == DIE_STATE)
		{
            if (_actParticleEmitter.emit) {
				_actParticleEmitter.emit = false;
			}
            
            UpdateDie();
        
            _currentStateTimeLeft -= Time.deltaTime;
            // Once the remaining die time drops to ShadowTotalBlur or below, the die flasher
            // starts. The IsFlashing check keeps it from restarting every frame.
            if (_currentStateTimeLeft <= NPCData.ShadowTotalBlur) 
			{
                if (!_dieFlasher.IsFlashing()) 
                    _dieFlasher.Start(NPCData.ShadowSampleCount);                   
            }
		}
        else
		{
            throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
		}
    }

    protected virtual void UpdateMoveTarget() 
    {
        // An immobilized NPC gets no move call at all this frame.
        if (IsImmobilized()) 
		{
        }
        else 
		{
	        Vector3 targetPos = _npcTransform.position;
            if (HasAttackTarget()) 
            {
                targetPos = _attackTarget.GetPosition();
            }
	        else if (IsPlayer()) 
			{
	            targetPos = MonoBasicLevel.levelManager.GetPlayer ().GetPosition ();
	        }
	        else 
			{
	            // Fleeing: each axis offset is up to 200 units away from the player. If the player
	            // is at x=100 and the NPC at x=0, sgnX is 1, so the x offset lies in [-200, 0].
	            if (Vector3.Distance (MonoBasicLevel.levelManager.GetPlayer ().GetPosition (),
	             	_npcTransform.position) < FarTargetDistance)
				{
	                float sgnX = Mathf.Sign (MonoBasicLevel.levelManager.GetPlayer ().GetPosition ().x - _npcTransform.position.x);
	                float sgnY = Mathf.Sign (MonoBasicLevel.levelManager.GetPlayer ().GetPosition ().y - _npcTransform.position.y);
	                float sgnZ = Mathf.Sign (MonoBasicLevel.levelManager.GetPlayer ().GetPosition ().z - _npcTransform.position.z);
	                _wanderTargetPos = new Vector3 (-Random.value * 200 * sgnX, -Random.value * 200 * sgnY, -Random.value * 200 * sgnZ);
	            }
	            else if (Vector3.Distance (MonoBasicLevel.levelManager.GetPlayer ().GetPosition (),
	             	_npcTransform.position) > WanderRange)
	            {
	                // The offset is the full vector to the player, so the target is the player's
	                // position.
	                _wanderTargetPos = (MonoBasicLevel.levelManager.GetPlayer ().GetPosition () - _npcTransform.position);
	            }
	            else 
				{
	                _wanderTimeLeft -= Time.deltaTime;
	                if (_wanderTimeLeft < 0) 
					{
	                    // A new random offset, each axis in [-100, 100], is picked every 2 to 4
	                    // seconds.
	                    _wanderTimeLeft = Random.value * 2 + 2;
	                    _wanderTargetPos = new Vector3 ((Random.value - 0.5f)*200, (Random.value - 0.5f)*200, (Random.value - 0.5f)*200);
	                }
	            }
	            targetPos = _npcTransform.position + _wanderTargetPos;
	        }

	        // Sheep and disabled offsets override every choice above.
	        if (HasSheepBuff()) 
	        {
	            targetPos = _npcTransform.position + _sheepPosition;
	        }
	        else if (IsDisabled()) 
	        {
	            targetPos = _npcTransform.position + _blindPosition;
	        }

            // pair.x is the lower and pair.y the upper x bound; only x is clamped.
            Vector2 pair = MonoBasicLevel.levelManager.GetCameraBounds(GetPosition());
            if (targetPos.x > pair.y)
	        {
	        	targetPos.x = pair.y;
	        }
	        else if (targetPos.x < pair.x)
	        {
	        	targetPos.x = pair.x;
	        }
	        
	        CollisionManager.MoveNpcTowards (this, targetPos);
        }
    }

    protected virtual void UpdateAttackTarget() 
    {
        // A dead NPC keeps its current target unchanged.
        if (_HP.IsEmpty())
            return;
   
        int[] detectionList = null;
        if (IsPlayer())
        {
            detectionList = EntityData.ATTACK_LIST_FROM_MONSTER;
        }
        else 
        {
            detectionList = EntityData.ATTACK_LIST_FROM_ENEMY_MONSTER;
        }
        
        // The current target is kept only while it is alive, of an allowed class, an IKnockback
        // and not knocked back.
        IAttackerUnit newTarget = _attackTarget as IAttackerUnit;
        if (newTarget != null)
        {
            if (!newTarget.IsAlive() ||
                !EntityClassifier.IsOfClass(newTarget.GetClass(), detectionList) ||
                newTarget as IKnockback == null ||
                (newTarget as IKnockback).IsKnockedBack()
                )
            {
                newTarget = null;
            }
                
        }
        
        if (newTarget == null)
        {
            // A large starting distance, so the first eligible entity always becomes the nearest
            // so far.
            float minDistance = 999999;
            List<IAttackerUnit> entities = CollisionManager.GetBlockersAlong((IAttackerUnit)this, detectionList, CollisionManager.AllCheck);
            for (int i = 0; i < entities.Count; i++)
            {
                // Captains are never picked as targets. i-- re-checks the element that shifted
                // into slot i after RemoveAt.
                if (EntityClassifier.IsOfClass(entities[i].GetClass(), new int[] {EntityData.NPC_FOX_CAMP_CAPTAIN_ID, EntityData.MONSTER_DARK_CAMP_CAPTAIN_ID}))
                {
                    entities.RemoveAt(i);
                    i--;
                }
            }
            
            foreach (IAttackerUnit entity in entities)
            {
                // The `as IKnockback` cast is null-checked here, like the check on the
                // existing target above. A candidate that is not an IKnockback is skipped.
                if (entity.IsAlive() && entity as IKnockback != null && !(entity as IKnockback).IsKnockedBack() && 
                    Vector3.Distance(entity.GetPosition(), _npcTransform.position) < minDistance)
                {
                	minDistance = Vector3.Distance(entity.GetPosition(), _npcTransform.position);
                	newTarget = entity;
	            }
            }
            
            if (newTarget == null && entities.Count > 1)
            {
                newTarget = entities[1];
            }
        }
        
        _attackTarget = newTarget as IHitInfoProvider;
    }

    /// <summary>
    /// A dead NPC ignores hits. After the base hit logic the hit clip returns to normal speed,
    /// undoing the 0.3 slowdown set by TakeDamage.
    /// </summary>
    protected override void ApplyHit(bool isHit, float direction, int damage, int injureType, int chainGangTimes, int chainGangTimesLimit, int chainGangDamageRatio, BasicPlayer hitter) 
    {
        if (_HP.IsEmpty()) 
        {
            return;
        }
        
        base.ApplyHit(isHit, direction, damage, injureType, chainGangTimes, chainGangTimesLimit, chainGangDamageRatio, hitter);
        
        _npcAnimation [HIT_ANI].speed = 1f;
    }

    public override void TakeDamage (int retreatDistance, float direction) 
    {
        if (_HP.IsEmpty()) 
        {
            return;
        }
            
        // Knockback is scaled by fixed ratios and a per-level, per-type resistance from NPCData.
        // The result is truncated to an int.
        retreatDistance = (int)(retreatDistance * (STRONG_RETREAT_RATIO*BaseNPC.HARD_SKIN_RETREAT_RATIO * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), GetNpcType())));
        if (_currentState != DIE_STATE) 
        {
            // Any damage short of death drops the NPC out of born or acting into running and
            // cancels an attack in progress.
            _currentState = RUN_STATE;
            if (_inCurrentAttack) 
            {
                _inCurrentAttack = false;
                StopAttack ();
            }
            // direction is in radians: direction 0 adds all the knockback to X, and π/2 adds all
            // of it to Z. Repeated hits accumulate.
            _retreatDistanceX += retreatDistance * Mathf.Cos (direction);
            _retreatDistanceZ += retreatDistance * Mathf.Sin (direction);
            _npcAnimation [HIT_ANI].speed = 0.3f;
        }
    }

    protected virtual void Explode ()
    {
        List<IAttackerUnit> entityList;
        if (IsPlayer())
        {
            // Players and enemies use different tag lists, as in UpdateAttackTarget, so the blast
            // hits the opposing side.
            entityList = InteractiveManager.InteractAllByTags (this, EntityData.ATTACK_LIST_FROM_MONSTER, _interactTypeList);
        }
        else
        {
            entityList = InteractiveManager.InteractAllByTags (this, EntityData.ATTACK_LIST_FROM_ENEMY_MONSTER, _interactTypeList);
        }
        
        GameObject particle = (GameObject)Object.Instantiate (AssetBundleDataV2.LoadAsset("Effect/PureParticle/NPC120ExplodeParticle") as GameObject);
        particle.transform.position = _npcTransform.position + new Vector3 (0, 90, 0);
        particle.transform.renderer.materials[0].renderQueue = ParticleData.EXPLOSION_RENDER_QUEUE;
        // The explosion sound is skipped while it is still playing, so quick repeated blasts do
        // not restart it.
        if (!_soundList [ExplodeSoundIndex].isPlaying)
            PlaySound (ExplodeSoundIndex);
    }

    /// <summary>
    /// The IStatScaling getters return these stored ratios and values directly; GetFightingRange
    /// truncates the range to an int.
    /// </summary>
    public virtual float GetBaseScale() { return _attackUpRatio; }
    public virtual float GetBonusScale() { return _speedUpRatio; }
    public virtual float GetKnockbackScale() { return _fightingTime; }
    public virtual int GetFightingRange() { return (int)_fightingRange; }
}
