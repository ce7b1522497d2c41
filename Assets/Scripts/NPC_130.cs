/*
 * Runs one NPC type that spawns, moves around the player and, from time to time, enters an act
 * state that flashes, emits particles and can call Explode. ResetState sets the starting state and
 * timers, UpdateState advances BORN_STATE, RUN_STATE, ActState and DIE_STATE by Time.deltaTime,
 * and __n7a53cc5deb60512f3dacacc7 plays the clip that matches the current state. In RUN_STATE,
 * SteerWander picks a target and hands it to CollisionManager.MoveNpcTowards. TakeDamage pushes
 * the NPC back and cuts an act short, and the IBoostStats getters expose the protecting values.
 */
using UnityEngine;
using System.Collections.Generic;
using Combat;

[System.Serializable]
public class NPC_130 : BaseNPC, IBoostStats{
	protected int NPC_TYPE;

	protected string RUN_ANI;
	protected string HIT_ANI;
	protected string ACT_ANI;
	protected string DIE_ANI;
	protected string DIE_ANI_2;

	protected string BORN_ANI;

	/// <summary>
	/// Render queue of the first material at reset, put back when BORN_STATE ends.
	/// </summary>
	private int _defaultRenderQueue;
	/// <summary>
	/// Seconds until the next blink face, counted down only in RUN_STATE.
	/// </summary>
	protected float _flapEyeLeftTime = 0;

	[System.NonSerialized]
	protected static int ActState = 4;
	[System.NonSerialized]
	protected static int ExplodeSoundIndex = 4;

	[System.NonSerialized]
	protected static float ActTriggerCooldown;
	/// <summary>
	/// Countdown in RUN_STATE until the NPC enters ActState; set to ActTriggerCooldown each time an
	/// act ends.
	/// </summary>
	protected float _actTriggerTimeCDLeft;
	[System.NonSerialized]
	protected static float ProtectingTriggerTime;
	/// <summary>
	/// Countdown inside ActState until Explode, set from ProtectingTriggerTime on each entry.
	/// </summary>
	protected float _protectingTriggerTimeLeft;

	[System.NonSerialized]
	protected static float FlapEyeInterval = 5.0f;
	[System.NonSerialized]
	protected static float ActTriggerInitialTime = 1.0f;

	protected float _protectingHP;
	protected float _protectingTime;
	protected float _protectingRange;

	[System.NonSerialized]
	protected static float FarChaseDistance = 500.0f;
	[System.NonSerialized]
	protected static float NearWanderDistance = 600.0f;

	/// <summary>
	/// Seconds until a new random wander offset is drawn in the middle distance band.
	/// </summary>
	protected float _wanderTimeLeft;
	/// <summary>
	/// Offset from the NPC's own position, not a world point; SteerWander adds it to the current
	/// position.
	/// </summary>
	protected Vector3 _wanderTargetPos;

	protected Flasher _actFlasher;

	protected GameObject _actParticle;
	protected ParticleEmitter _actParticleEmitter;

	[System.NonSerialized]
	public static Color HighlightColor = new Color(255.0f/255, 107.0f/255, 159.0f/255, 1);

	[System.NonSerialized]
	public static float HitPushScale = 0.3f;
	[System.NonSerialized]
	public static float DefaultStepRatio = 0.66667f;
	[System.NonSerialized]
	public static float ActTriggerRatio = 0.3f;

	[System.NonSerialized]
	public static int ActFlashMode = 3;

	public NPC_130(GameObject npcView, int HP, int HPMax, bool monsterType, int species, List<int> HPChangeSrcList, List<int> HPChangeDamageKindList, List<int> HPChangeItemTypeList, List<int> HPChangeTroopTypeList, List<int> HPChangeInteractiveTypeList, bool notDieDramatically, bool staticOnly, int formationID) : base(npcView, HP, HPMax, monsterType, species, HPChangeSrcList, HPChangeDamageKindList, HPChangeItemTypeList, HPChangeTroopTypeList, HPChangeInteractiveTypeList, notDieDramatically, staticOnly, formationID) {
		// Clip names follow the model: stem + action.
		RUN_ANI = ClipPrefix() + "Run";
		HIT_ANI = ClipPrefix() + "Hit";
		ACT_ANI = ClipPrefix() + "Act";
		DIE_ANI = ClipPrefix() + "Die";
		BORN_ANI = ClipPrefix() + "Born";
	}

	public override void ConfigureAnimations(){
		_npcAnimation.wrapMode = WrapMode.Loop;
		// Run clip speed is MAX_NORMAL_MOVE_SPEED/_moveSpeed, times SLOW_SPEED_RATIO when
		// __n5ced918db4058273981bf7ae() is true; with _moveSpeed at half the maximum the factor is
		// 2.
		_npcAnimation[RUN_ANI].speed = (MAX_NORMAL_MOVE_SPEED/_moveSpeed) * ((!__n5ced918db4058273981bf7ae())? (1) : (BaseNPC.SLOW_SPEED_RATIO));
		_npcAnimation[HIT_ANI].layer = 3;
		// Additive on layer 3, so a hit plays once on top of the run loop instead of replacing it.
		_npcAnimation[HIT_ANI].blendMode = AnimationBlendMode.Additive;
		_npcAnimation[HIT_ANI].weight = 1;
		_npcAnimation[HIT_ANI].wrapMode = WrapMode.Once;
		_npcAnimation[HIT_ANI].speed = 1.0f;
		_npcAnimation[DIE_ANI].speed = 1.2f;
		// ClampForever holds the last frame, so the body stays in its final pose.
		_npcAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		_npcAnimation[BORN_ANI].wrapMode = WrapMode.ClampForever;
	}

	protected override void ResetState(bool loadFromFile){
		_speedX = _speedZ = 0;
		ConfigureAnimations();
		_attackTimeLeft = 0;
		_inCurrentAttack = false;

		// Taken from the first Renderer found among the children; the same lookup is used when
		// BORN_STATE ends.
		_defaultRenderQueue = ((Renderer)(_npcView.GetComponentInChildren(typeof(Renderer)))).materials[0].renderQueue;
		_retreatDistanceX = 0;
		_retreatDistanceZ = 0;
		// A fresh spawn plays the born sequence, while a loaded NPC goes straight to RUN_STATE.
		if(!loadFromFile){
			_currentState = BORN_STATE;
			_currentStateTimeLeft = STATE_TIME_INTERVAL[BORN_STATE];
			PlayBornEffect();
		}else{
			_currentState = RUN_STATE;
		}
		// Random.value lies in [0,1], so the first blink comes within 0–5 s and is spread across
		// instances.
		_flapEyeLeftTime = UnityEngine.Random.value * FlapEyeInterval;
		_actTriggerTimeCDLeft = ActTriggerInitialTime;
	}

	/// <summary>
	/// Chooses the animation and face for the current state each call; any state id other than the
	/// four handled throws.
	/// </summary>
	protected override void __n7a53cc5deb60512f3dacacc7(){
		if(_currentState == BORN_STATE){
			_npcAnimation.CrossFade(BORN_ANI);
		}else if(_currentState == RUN_STATE){
			_npcAnimation.CrossFade(RUN_ANI);
			if(_flapEyeLeftTime >= 0){
				_flapEyeLeftTime -= Time.deltaTime;
			}
			if(_onHit){
				_npcAnimation.Play(HIT_ANI);
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
			}
			// Blink timer expired: draw a new 0–5 s delay and show the blink face.
			if(_flapEyeLeftTime < 0){
				_flapEyeLeftTime = UnityEngine.Random.value * FlapEyeInterval;
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
			}
		}else if(_currentState == ActState){
			_npcAnimation.CrossFade(ACT_ANI, 0.1f);
		}else if(_currentState == DIE_STATE){
			// The die clip and face are started only when IsBusy() is false.
			if(!IsBusy()){
				if(!_notDieDramatically){
					bool playResult = _npcAnimation.Play(DIE_ANI);
				}else{
					bool playResult = _npcAnimation.Play(DIE_ANI_2);
				}
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
			}
		}else{
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}

	protected override void UpdateEffects(){
		base.UpdateEffects();
		// The act flasher started in ActState needs this per-frame update to advance.
		_actFlasher.Update();
	}

	protected override void UpdateState(){
		if(_currentState == BORN_STATE){
			// The timer still equals the full interval only on the first frame, because the
			// decrement comes after this check, so the sound plays once.
			if(_currentStateTimeLeft == STATE_TIME_INTERVAL[BORN_STATE]){
				__n39cc92c170c478c2de707cba(BORN_SOUND_INDEX);
			}
			_currentStateTimeLeft -= Time.deltaTime;
			if(_currentStateTimeLeft <= 0){
				(((Renderer)(_npcView.GetComponentInChildren(typeof(Renderer)))).materials[0]).renderQueue = _defaultRenderQueue;
				_currentState = RUN_STATE;
			}
		}else if(_currentState == RUN_STATE){
			if(_actParticleEmitter.emit){
				_actParticleEmitter.emit = false;
			}
			UpdateRetreat();
			SteerWander();

			if(!IsDisabled()){
				if(!HasSheepBuff()){
					// The act countdown runs only while the NPC is neither disabled nor under the
					// sheep buff, so those effects pause it.
					if(_actTriggerTimeCDLeft >= 0){
						_actTriggerTimeCDLeft -= Time.deltaTime;
					}
					// Entering ActState restarts both the state timer and the explosion timer.
					if(_actTriggerTimeCDLeft < 0){
						_currentState = ActState;
						_currentStateTimeLeft = STATE_TIME_INTERVAL[ActState];
						_protectingTriggerTimeLeft = ProtectingTriggerTime;
					}
				}
			}
		}else if(_currentState == ActState){
			// Same first-frame test as in BORN_STATE: the flash, emission and particle placement
			// happen once per act.
			if(_currentStateTimeLeft == STATE_TIME_INTERVAL[ActState]){
				_actFlasher.Start(ActFlashMode);
				_actParticleEmitter.emit = true;
				_actParticle.transform.localPosition = new Vector3(0, 90, 3);
			}
			_currentStateTimeLeft -= Time.deltaTime;
			// The state change and the explosion check run in the same frame, so an explosion due
			// in the last frame still fires even though the state has gone back to RUN_STATE.
			if(_currentStateTimeLeft <= 0){
				_currentState = RUN_STATE;
				_actTriggerTimeCDLeft = ActTriggerCooldown;
				_actParticleEmitter.emit = false;
			}
			// Explode runs at most once per act: the timer counts down only while positive and
			// fires on crossing zero.
			if(_protectingTriggerTimeLeft > 0){
				_protectingTriggerTimeLeft -= Time.deltaTime;
				if(_protectingTriggerTimeLeft <= 0){
					Explode();
				}
			}
		}else if(_currentState == DIE_STATE){
			if(_actParticleEmitter.emit){
				_actParticleEmitter.emit = false;
			}
			UpdateDie();
			_currentStateTimeLeft -= Time.deltaTime;
			// The flasher starts once the timer reaches NPCData.ShadowTotalBlur; the IsFlashing
			// check stops it from restarting every frame.
			if(_currentStateTimeLeft <= NPCData.ShadowTotalBlur){
				if(!_dieFlasher.IsFlashing()){
					_dieFlasher.Start(NPCData.ShadowSampleCount);
				}
			}
		}else{
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}


	/// <summary>
	/// Chooses a world target and moves toward it. The order is attack target, then player, then a
	/// wander offset, with sheep or disabled overrides applied last and x clamped to the camera
	/// bounds.
	/// </summary>
	protected virtual void SteerWander(){
		if(__n86cf384458ee22739ac999ee()){
			return;
		}else{
			UnityEngine.Vector3 target = _npcTransform.position;
			float __localXRaio;
			float __localYRaio;
			float __localZRaio;
			if(__n38b8bc5c86db41a80615b2f4()){
				target = _attackTarget.GetPosition();
			}else if(__n653b3bb3e18ef84d5b1e8ff9()){
				target = MonoBasicLevel.levelManager.GetPlayer().__n8f11b05da785e43e713d0377();
			}else{
				// Closer than 500: each axis gets a random offset of up to 200 away from the
				// player. A player with greater x gives Sign +1, so the x offset falls in (-200,
				// 0].
				if(Vector3.Distance(MonoBasicLevel.levelManager.GetPlayer().__n8f11b05da785e43e713d0377(), _npcTransform.position) < FarChaseDistance){
					__localXRaio = Mathf.Sign(MonoBasicLevel.levelManager.GetPlayer().__n8f11b05da785e43e713d0377().x - _npcTransform.position.x);
					__localYRaio = Mathf.Sign(MonoBasicLevel.levelManager.GetPlayer().__n8f11b05da785e43e713d0377().y-_npcTransform.position.y);
					__localZRaio = Mathf.Sign(MonoBasicLevel.levelManager.GetPlayer().__n8f11b05da785e43e713d0377().z - _npcTransform.position.z);
					_wanderTargetPos = new UnityEngine.Vector3(-Random.value * 200 * __localXRaio, -Random.value * 200 * __localYRaio, -Random.value * 200 * __localZRaio);
				}else if(Vector3.Distance(MonoBasicLevel.levelManager.GetPlayer().__n8f11b05da785e43e713d0377(), _npcTransform.position) > NearWanderDistance){
					_wanderTargetPos = MonoBasicLevel.levelManager.GetPlayer().__n8f11b05da785e43e713d0377()-_npcTransform.position;
				}else{
					_wanderTimeLeft -= Time.deltaTime;
					if(_wanderTimeLeft < 0){
						// New wander every 2–4 s, each axis within ±100.
						_wanderTimeLeft = Random.value * 2 + 2;
						_wanderTargetPos = new UnityEngine.Vector3(Random.value * 200 - 100, Random.value * 200 - 100, Random.value * 200 - 100);
					}
				}
				target = _npcTransform.position + _wanderTargetPos;
			}

			if(HasSheepBuff()){
				target = _npcTransform.position + _sheepPosition;
			}else if(IsDisabled()){
				target = _npcTransform.position + _blindPosition;
			}

			// The Vector2 holds the x range as (min, max), and only x is clamped.
			UnityEngine.Vector2 mapMoveXScope = MonoBasicLevel.levelManager.GetCameraBounds(GetPosition());
			if(target.x > mapMoveXScope.y){
				target.x = mapMoveXScope.y;
			}else if(target.x < mapMoveXScope.x){
				target.x = mapMoveXScope.x;
			}

			CollisionManager.MoveNpcTowards(this, target);
		}
	}

	/// <summary>
	/// Keeps the current target if it still qualifies; otherwise it picks the nearest qualifying
	/// unit among the blockers. Classes hed and heq are removed first.
	/// </summary>
	protected virtual void RetargetAttack(){
		if(_HP.IsEmpty()){
			return;
		}else{
			int[] __targetMatchList = null;
			// The target class list depends on __n653b3bb3e18ef84d5b1e8ff9(), matching the choice
			// in Explode.
			if(__n653b3bb3e18ef84d5b1e8ff9()){
				__targetMatchList = EntityData.hfz;
			}else{
				__targetMatchList = EntityData.hft;
			}

			IAttackerUnit t = _attackTarget as IAttackerUnit;
			// A held target is dropped unless IsAlive() returns true for it. The same IsAlive() test
			// is used to admit new candidates below, so the check is kept in step with that loop.
			if(t != null && (!t.IsAlive() || !EntityClassifier.IsOfClass(t.GetClass(), __targetMatchList) || t as IBurnable == null || (t as IBurnable).__n2ddedf015e6c0e0dd7763db9())){
				t = null;
			}
			if(t == null){
				float __minDis = 999999;

				List<IAttackerUnit> __checkList = CollisionManager.GetBlockersAlong(this, (int[])__targetMatchList, CollisionManager.AllCheck);
				// Removing in place with l-- keeps the element that shifts into slot l from being
				// skipped.
				for(var l=0; l<__checkList.Count; l++){
					if(EntityClassifier.IsOfClass(__checkList[l].GetClass(), new int[]{EntityData.hed, EntityData.heq})){
						__checkList.RemoveAt(l);
						l--;
					}
				}

				foreach(IAttackerUnit ch in __checkList){
					if(ch.IsAlive()){
						if(ch as IBurnable != null && !(ch as IBurnable).__n2ddedf015e6c0e0dd7763db9()){
							// Starting from 999999, the first qualifying unit always wins, and
							// later ones replace it only when strictly nearer.
							if(Vector3.Distance(ch.GetPosition(), _npcTransform.position) < __minDis){
								__minDis = Vector3.Distance(ch.GetPosition(), _npcTransform.position);
								t = ch;
							}
						}
					}
				}

				// When no unit qualified, the second entry of the filtered list is taken, provided
				// there are at least two.
				if(t == null){
					if(__checkList.Count > 1){
						t = __checkList[1];
					}
				}
			}
			// Stored as IHitInfoProvider; a unit that is not one leaves the target null.
			_attackTarget = t as IHitInfoProvider;
		}
	}

	/// <summary>
	/// Hits on an NPC with empty HP are ignored. Otherwise the base handling runs and the hit clip
	/// is set back to normal speed.
	/// </summary>
	protected override void ApplyHit(bool checkCD, float retreatTheta, int damageHP, int srcTag, int srcInstanceID, int damageKind, int itemType, BasicPlayer tar){
		if(_HP.IsEmpty()){
			return;
		}else{
			base.ApplyHit(checkCD, retreatTheta, damageHP, srcTag, srcInstanceID, damageKind, itemType, tar);			
			_npcAnimation[HIT_ANI].speed = 1;
		}
	}

	public override void TakeDamage(int retreatDistance, float retreatTheta){	
		if(_HP.IsEmpty()){
			return;
		}else{
			// The distance is scaled by the product of the ratios and truncated by the int cast:
			// 100 with a product of 0.255 gives 25.
			retreatDistance = (int)(retreatDistance * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), __n5ed9f33e4b004682e03bed14())));

			// Knockback interrupts a charge-up by forcing RUN_STATE, but a dying NPC keeps its state.
			// Retreat distance builds up across hits until UpdateRetreat uses it.
			if(_currentState != DIE_STATE){
				_currentState = RUN_STATE;
				if(_inCurrentAttack){
					_inCurrentAttack = false;
					StopAttack();
				}
				// The push is split by angle: theta 0 adds all of it to X, and theta π/2 adds all
				// of it to Z.
				_retreatDistanceX += retreatDistance * Mathf.Cos(retreatTheta);
				_retreatDistanceZ += retreatDistance * Mathf.Sin(retreatTheta);	
				// The hit clip slows to 0.3 speed while knocked back; ApplyHit sets it back to 1.
				_npcAnimation[HIT_ANI].speed = 0.3f;	
			}
		}
	}

	/// <summary>
	/// Runs the tag interaction for the side's class list, then spawns the explosion particle 90
	/// units above the NPC with ParticleData.fim as its render queue.
	/// </summary>
	protected virtual void Explode(){
		List<IAttackerUnit> __sheepTargetList;
		if(__n653b3bb3e18ef84d5b1e8ff9()){
			__sheepTargetList = InteractiveManager.InteractAllByTags(this, (int[])EntityData.hfz, new int[]{InteractiveManager.Tag28});
		}else{
			__sheepTargetList = InteractiveManager.InteractAllByTags(this, (int[])EntityData.hft, new int[]{InteractiveManager.Tag28});
		}
		GameObject newExplodeParticle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/NPC130ExplodeParticle") as GameObject);
		newExplodeParticle.transform.position = _npcTransform.position + new Vector3(0, 90, 0);
		newExplodeParticle.transform.renderer.materials[0].renderQueue = ParticleData.fim;

		// The sound is not restarted if it is still playing from an earlier explosion.
		if(!_soundList[ExplodeSoundIndex].isPlaying){
			__n39cc92c170c478c2de707cba(ExplodeSoundIndex);
		}
	}

	/// <summary>
	/// Backs IBoostStats with the protecting fields of this NPC.
	/// </summary>
	public virtual float GetBoostPower(){
		return _protectingHP;
	}
	public virtual float GetBoostDuration(){
		return _protectingTime;
	}
	/// <summary>
	/// The int cast truncates, so a range of 150.9 is reported as 150.
	/// </summary>
	public virtual int GetProtectingRange(){
		return (int)_protectingRange;
	}
}
