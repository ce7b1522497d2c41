/*
 * An enemy unit that runs a born, run and die state cycle, moves relative to the player, and
 * alternates between a cooldown and a call phase that spawns flying units from a screen edge.
 * UpdateState runs each frame: born and die only count down timers, while run state, on the local
 * instance only, handles knockback, steering, the call cycle and a repel wave. The call cycle
 * shares _isCallFighting and the timers with StopCallFlight, OnReleased and HandleDeath, which end
 * the phase and its effects. The animation-sync override maps the animator's current clip back to
 * parameters and face changes.
 */
using UnityEngine;
using System.Collections.Generic;
using Combat;

/**
 * 灰烬之龙NPC
 */
[System.Serializable]
public class BanelingCallerNpc : BaseNPCG
{
	#region "Behaviors"
	//召唤飞机周期
	protected float CALL_BANELING_FLIGHT_CD;
	//召唤飞机持续时间
	protected float CALL_BANELING_FLIGHT_TIME;
	
	//过近距离
	[System.NonSerialized]
	protected static float FarDistance = 500; //在此距离内远离
	
	//追踪距离
	[System.NonSerialized]
	protected static float WanderDistance = 600; //在此距离外追踪
	
	
	/**
	 * 眨眼时间
	 */
	[System.NonSerialized]
	protected static float FlapEyeInterval = 5f;
	
	//光效闪烁参数
	[System.NonSerialized]
	protected static float[] FlashPattern = {0.3f, 0.1f, 0.3f, 0.1f};
	
	
	/// <summary>
	/// Set from GetNpcType; FindAttackTarget drops candidates of this class, so the NPC never picks
	/// one of its own type.
	/// </summary>
	protected int NPC_TYPE;
	
	/// <summary>
	/// Read in ResetState from the first material of the first Renderer under the view, so the view
	/// needs at least one Renderer.
	/// </summary>
	protected int _defaultRenderQueue;
	protected float _wanderTimeLeft;
	/// <summary>
	/// Holds an offset from the NPC, not a world position. It is kept between frames, so the NPC
	/// keeps heading the same way until a branch in UpdateMoveTarget replaces it.
	/// </summary>
	protected Vector3 _wanderTargetPos;
	protected float _flapEyeLeftTime;
	
	/// <summary>
	/// The clip names get the "BaseLayer." path so their Animator.StringToHash values match the
	/// nameHash the animation-sync method reads.
	/// </summary>
	public BanelingCallerNpc (GameObject view, int id, int type, bool level, int rank, List<int> idsA, List<int> idsB, List<int> idsC, List<int> idsD, List<int> idsE, bool flagA, bool flagB, int index) : base (view, id, type, level, rank, idsA, idsB, idsC, idsD, idsE, flagA, flagB, index)
	{
		// Clip names follow the model: stem + action.
		CALL_1_ANI_NAME = "BaseLayer." + ClipPrefix() + "Call1";
		CALL_LOOP_ANI_NAME = "BaseLayer." + ClipPrefix() + "CallLoop";
		CALL_2_ANI_NAME = "BaseLayer." + ClipPrefix() + "Call2";
		NPC_TYPE = GetNpcType();
	}
	
	/// <summary>
	/// The call cycle starts in cooldown, so the first call phase begins one full
	/// CALL_BANELING_FLIGHT_CD after reset. A zero _nextCallTimeLeft makes the first spawn happen
	/// on the phase's first active frame.
	/// </summary>
	protected override void ResetState(bool skipBorn)
	{
		// A random start in [0, FlapEyeInterval) means instances reset together do not blink on
		// the same frame.
		_flapEyeLeftTime = Random.value * FlapEyeInterval;
		
		
		_isCallFighting = false;
		_callFlightTimeLeft = CALL_BANELING_FLIGHT_CD;
		
		_nextCallTimeLeft = 0;
		
		_repelTimeLeft = 0;
		
		_speedX = 0;
		_speedZ = 0;
		
		_attackTimeLeft = 0;
		_inCurrentAttack = false;
		
		_defaultRenderQueue = ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue;
		
		
		_retreatDistanceX = 0;
		_retreatDistanceZ = 0;
		
		if(!skipBorn)
		{
			// The born timer starts at exactly the full interval, which UpdateState's equality
			// test relies on to play the born sound once.
			_currentState = BORN_STATE;
			_currentStateTimeLeft = STATE_TIME_INTERVAL[BORN_STATE];
			PlayBornEffect();
		}
		else
		{
			_currentState = RUN_STATE;
			_npcAnimator.SetInteger("State", RUN_STATE);
		}
	}
	
	/// <summary>
	/// The light effect is parented under a bone of the view, so it is destroyed here before base
	/// cleanup.
	/// </summary>
	public override void Cleanup() 
	{
		if(_lightEffect)
			Object.Destroy(_lightEffect);
		
		base.Cleanup();
	}
	
	
	
	[System.NonSerialized]
	protected static int CallStateId = 4;
	
	protected override void UpdateState()
	{
		if(_currentState == BORN_STATE) 
		{
			// This is true only on the first born frame, before the first decrement, so the sound
			// plays once. CallStateId, ReturnStateId and RepelStateId are passed to this same
			// method elsewhere.
			if(_currentStateTimeLeft == STATE_TIME_INTERVAL[BORN_STATE])
				__n39cc92c170c478c2de707cba(BORN_SOUND_INDEX);
			
			_currentStateTimeLeft -= Time.deltaTime;
			if(!(_currentStateTimeLeft > 0))
			{
				_currentState = RUN_STATE;
				_npcAnimator.SetInteger("State", RUN_STATE);
			}
		}
		else
		if(_currentState == RUN_STATE) 
		{
			// Only the local instance moves or uses skills; other instances only run the born and
			// die timers.
			if(_isLocal)
			{
				UpdateRetreat();
				UpdateMoveTarget();
				
				// While either check is true, the call cycle and repel pause, but knockback and
				// steering still run.
				if (!__n94190f0fcbf8b25e62422658() && !__n653b3bb3e18ef84d5b1e8ff9())
				{
					UpdateCallFlight();
					UpdateRepel();
				}
			}
		}
		else
		if(_currentState == DIE_STATE)
		{
			UpdateDie();
			
			_currentStateTimeLeft -= Time.deltaTime;
			// Once the die time left drops to NPCData.ShadowTotalBlur or below, the die flasher is
			// started, and only if it is not already flashing.
			if(!(_currentStateTimeLeft > NPCData.ShadowTotalBlur))
			{
				if (!_dieFlasher.IsFlashing())
					_dieFlasher.Start(NPCData.ShadowSampleCount);
			}
		}
		else
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	#region  Front repel
	[System.NonSerialized]
	protected static int ReturnStateId = 5;
	[System.NonSerialized]
	protected static int RepelStateId = 6;
	//剑气推送技能运作频率
	protected float REPEL_CD;
	//剑气推送范围
	protected float REPEL_DISTANCE;
	/// <summary>
	/// Zero after reset, so a repel can fire on the first frame that finds a target.
	/// </summary>
	protected float _repelTimeLeft;
	#endregion
	
	/**计算走位方向
	 * 
	 * 
	 */
	protected virtual void UpdateMoveTarget()
	{
		// When this is true, steering is skipped entirely and MoveNpcTowards is not called this
		// frame.
		if(__n86cf384458ee22739ac999ee())
			return;
		
		Vector3 targetPos = _npcTransform.position;
		
		if (__n653b3bb3e18ef84d5b1e8ff9()){
			targetPos = MonoBasicLevel.levelManager.GetPlayer().__n8f11b05da785e43e713d0377();
		}
		else
		if(_isCallFighting)
		{
			targetPos = _npcTransform.position;
		}
		else
		{
			float signX,signY,signZ;
			// Too close means move away. With the player at x=100 and the NPC at x=0, signX is +1
			// and the x offset falls in (-200, 0]. Mathf.Sign returns 1 for 0, so a tied axis also
			// backs off in the negative direction.
			if(Vector3.Distance(MonoBasicLevel.levelManager.GetPlayer().__n8f11b05da785e43e713d0377(), _npcTransform.position) < FarDistance)
			{
				signX = Mathf.Sign(MonoBasicLevel.levelManager.GetPlayer().__n8f11b05da785e43e713d0377().x - _npcTransform.position.x);
				signY = Mathf.Sign(MonoBasicLevel.levelManager.GetPlayer().__n8f11b05da785e43e713d0377().y - _npcTransform.position.y);
				signZ = Mathf.Sign(MonoBasicLevel.levelManager.GetPlayer().__n8f11b05da785e43e713d0377().z - _npcTransform.position.z);
				_wanderTargetPos = new Vector3(-Random.value * 200 * signX, -Random.value * 200 * signY, -Random.value * 200 * signZ);
			}
			else
			if(Vector3.Distance(MonoBasicLevel.levelManager.GetPlayer().__n8f11b05da785e43e713d0377(), _npcTransform.position) > WanderDistance)
			{
				_wanderTargetPos = MonoBasicLevel.levelManager.GetPlayer().__n8f11b05da785e43e713d0377() - _npcTransform.position;
			}
			else
			{
				// Between 500 and 600, a new random offset in [-100, 100) on each axis is picked
				// every 2 to 4 seconds.
				_wanderTimeLeft -= Time.deltaTime;
				if(_wanderTimeLeft < 0)
				{
					_wanderTimeLeft = Random.value * 2 + 2;
					_wanderTargetPos = new Vector3( Random.value * 200 - 100, Random.value * 200 - 100, Random.value * 200 - 100);
				}
			}
				
			targetPos = _npcTransform.position + _wanderTargetPos;
		}
		
		
		// These two offsets override every earlier choice, including chasing the player.
		if (__n94190f0fcbf8b25e62422658())
			targetPos = _npcTransform.position + _sheepPosition;
		else if (__ne46547bc05b1d4fd1cba7bae())
			targetPos = _npcTransform.position + _blindPosition;
		
		// Only x is clamped. The comparisons treat bounds.x as the left limit and bounds.y as the
		// right.
		Vector2 bounds = MonoBasicLevel.levelManager.GetCameraBounds(GetPosition());
		if(targetPos.x > bounds.y)
			targetPos.x = bounds.y;
		else
		if(targetPos.x < bounds.x)
			targetPos.x = bounds.x;
		
		CollisionManager.MoveNpcTowards(this, targetPos);
	}
	
	/// <summary>
	/// The current target is kept while it is alive, of an allowed class and an IBurnable for which
	/// the check returns false. Otherwise the nearest candidate that passes the same alive and
	/// burnable test is chosen.
	/// </summary>
	protected virtual void FindAttackTarget()
	{
		if(_HP.IsEmpty())
		{
			return;
		}
		else
		{
			int[] targetClasses = null;
			
			if(__n653b3bb3e18ef84d5b1e8ff9())
				targetClasses = EntityData.hfz;
			else
				targetClasses = EntityData.hft;
			
			
			IAttackerUnit target = _attackTarget as IAttackerUnit;
			if(target != null)
			{
				bool invalid = false;
				if(!target.IsAlive())
					invalid = true;
				else 
				if(!EntityClassifier.IsOfClass( target.GetClass(), targetClasses))
					invalid = true;
				else
				if((target as IBurnable) == null || (target as IBurnable).__n2ddedf015e6c0e0dd7763db9())
					invalid = true;
				
				
				if(invalid)
					target = null;
			}
			
			
			if(target == null)
			{
				float minDistance = 999999;
				List<IAttackerUnit> candidates = CollisionManager.GetBlockersAlong(this, targetClasses, CollisionManager.AllCheck);
				
				// After RemoveAt, index-- makes sure the element that shifted into this slot is
				// not skipped.
				for(int index = 0; index<candidates.Count; index++)
				{
					if(EntityClassifier.IsOfClass(candidates[index].GetClass(), new int[]{NPC_TYPE}))
					{
						candidates.RemoveAt(index);
						index--;
					}
				}
				
				foreach(IAttackerUnit unit in candidates)
				{
					if(unit.IsAlive() && (unit as IBurnable) != null && !(unit as IBurnable).__n2ddedf015e6c0e0dd7763db9())
					{
						if(Vector3.Distance(unit.GetPosition(), _npcTransform.position) < minDistance)
						{
							minDistance = Vector3.Distance(unit.GetPosition(), _npcTransform.position);
							target = unit;
						}
					}
				}
				
				// If no candidate passes the alive and burnable test and at least two remain, the
				// second one in list order is taken. With exactly one candidate, target stays
				// null.
				if(target == null && candidates.Count > 1)
				{
					target = candidates[1];
				}
			}
			
			// The as-cast leaves _attackTarget null if the chosen unit does not implement
			// IHitInfoProvider.
			_attackTarget = target as IHitInfoProvider;
		}
	}
	
	
	
	/// <summary>
	/// The state hash of animator layer 0 is checked against each known clip, and only the
	/// parameters that fit the clip playing are written. A clip with no branch here throws, so each
	/// new animator state needs one.
	/// </summary>
	protected override void __n7a53cc5deb60512f3dacacc7()
	{
		if(IsAnimationPaused())
		{
			return;
		}
		
		// Resets the speed every call, undoing any slowdown set elsewhere, once the pause check
		// has passed.
		_npcAnimator.speed = 1;
		int stateHash = _npcAnimator.GetCurrentAnimatorStateInfo(0).nameHash;
		
		
		///出生不受干预
		if(stateHash == Animator.StringToHash(BORN_ANI_NAME))
		{
			return;
		}
		else
		if(stateHash == Animator.StringToHash(RUN_ANI_NAME))
		{
			// Returns the animator to RUN_STATE unless the state is ATTACK_STATE or DIE_STATE.
			if(_currentState != ATTACK_STATE && _currentState != DIE_STATE)
				_npcAnimator.SetInteger("State", RUN_STATE);
			
			
			if(_currentState != DIE_STATE)
			{
				//判定受击不可控动画
				if(_onHit)
				{
					if(_retreatHit)
						_npcAnimator.SetBool("OnHitRetreat", true);
					else
						_npcAnimator.SetBool("OnHit", true);
					
					_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
				}
				else
				{
					_npcAnimator.SetBool("OnHit", false);
					_npcAnimator.SetBool("OnHitRetreat", false);
				}
				
				// The countdown only decrements while it is non-negative. Once it goes below zero,
				// the blink face is shown and a new random wait is drawn.
				if(_flapEyeLeftTime >= 0)
					_flapEyeLeftTime -= Time.deltaTime;
				
				if(_flapEyeLeftTime < 0)
				{
					_flapEyeLeftTime = Random.value * FlapEyeInterval;
					
					_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
				}
			}
			
			return;
		}
		else
		if(stateHash == Animator.StringToHash(CALL_1_ANI_NAME)
		|| 	stateHash == Animator.StringToHash(CALL_LOOP_ANI_NAME)
			|| 	stateHash == Animator.StringToHash(CALL_2_ANI_NAME))
		{
			// Call clips are driven only by the "Call" bool set in UpdateCallFlight and
			// StopCallFlight.
			return;
		}
		else
		if(stateHash == Animator.StringToHash(DIE_1_ANI_NAME) 
		|| 	stateHash == Animator.StringToHash(DIE_2_ANI_NAME))
		{	
			// Setting -1 matches no state id used here, which holds the animator in the die clip.
			_npcAnimator.SetInteger("State", -1);
			
			if(!__n07589b8f4ca8f3637634d614())
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
			return;
		}
		else
		if(stateHash == Animator.StringToHash(ATTACK_ANI_NAME))
		{
			if(_currentState != DIE_STATE)
				_npcAnimator.SetInteger("State", RUN_STATE);
			
			return;
		}
		
		throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	/// <summary>
	/// Instead of reducing HP here, damage becomes knockback. The force is scaled by the product of
	/// three ratios and then truncated, so force 100 with a product of 0.5 becomes 50. The result
	/// is added to the retreat distances that UpdateRetreat reads.
	/// </summary>
	public override void TakeDamage(int force, float angle)
	{
		if(_HP.IsEmpty())
			return;
		
		force = (int)(force * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), __n5ed9f33e4b004682e03bed14())));
		
		//影响击退距离
		if(_currentState != DIE_STATE)
		{
			_currentState = RUN_STATE;
			// The angle is in radians, with cos for x and sin for z, the same convention as the
			// Atan2(z, x) in BuildAttackData.
			_retreatDistanceX += force * Mathf.Cos(angle);
			_retreatDistanceZ += force * Mathf.Sin(angle);
			_retreatHit = true;
		}
	}
	
	protected override void HandleDeath(bool flipLook, bool wind)
	{
		base.HandleDeath(flipLook, wind);
		
		if(!__n07589b8f4ca8f3637634d614())
			_npcAnimator.SetInteger("State", DIE_STATE);
		
		if(_conjureEffect != null)
			if(!_conjureEffect.GetTransform().particleSystem.isStopped)
				_conjureEffect.GetTransform().particleSystem.Stop();
		
		__n7eddc22b5fb2e3edcb7fbd4f(ReturnStateId);
	}
	
	
	
	/// <summary>
	/// Releasing the NPC also ends any call phase and resets its cooldown.
	/// </summary>
	public override void OnReleased()
	{
		base.OnReleased();
		
		StopCallFlight();
	}
	
	
	/**
	 * 召唤飞机
	 */ 
	protected bool _isCallFighting;
	/// <summary>
	/// One timer for both phases: it counts the cooldown when idle and the phase length while
	/// calling.
	/// </summary>
	protected float _callFlightTimeLeft;
	protected float _nextCallTimeLeft;
	protected Flasher _lightFlasher;
	protected bool _callFaceLeft;
	protected string CALL_1_ANI_NAME;
	protected string CALL_LOOP_ANI_NAME;
	protected string CALL_2_ANI_NAME;
	protected GameObject _lightEffect;
	protected BaseShurikenParticle _conjureEffect;
	/// <summary>
	/// Spawns per call phase. It rises by _callFlightNumberAdd each time a phase starts, capped at
	/// _callFlightNumberMax; with 2, add 1 and max 4, the phases get 3, 4, 4 and so on.
	/// </summary>
	protected float _callFlightNumber;
	protected float _callFlightNumberMax;
	protected float _callFlightNumberAdd;
	protected virtual void UpdateCallFlight()
	{
		_callFlightTimeLeft -= Time.deltaTime;
		
		if(_callFlightTimeLeft <0)
		{
			if(_isCallFighting)
			{
				// Leaving the call phase. Off screen, the cooldown doubles, so a CD of 10 becomes
				// 20 seconds.
				_callFlightTimeLeft = CALL_BANELING_FLIGHT_CD * (IsOffScreen() ? 2 : 1);
				
				if(_lightFlasher != null)
					_lightFlasher.Reset();
				
				if(_conjureEffect != null)
					if(!_conjureEffect.GetTransform().particleSystem.isStopped)
						_conjureEffect.GetTransform().particleSystem.Stop();
			}
			else
			{
				_callFlightTimeLeft = CALL_BANELING_FLIGHT_TIME;
				_nextCallTimeLeft = 0;
				
				// When true, the units spawn near the right edge and move in direction -1.
				_callFaceLeft = IsPlayer();
				
				if(_conjureEffect != null)
				{
					// Any earlier conjure particle goes back to the pool before a new one spawns,
					// so at most one is held.
					MonoBasicLevel.levelManager.GetShurikenParticleManager().ReturnParticle(ShurikenParticleData.frh, _conjureEffect);
					_conjureEffect = null;
				}
				
				_conjureEffect = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnParticle(ShurikenParticleData.frh, new Vector3(_npcTransform.position.x, _npcTransform.position.y+80, _npcTransform.position.z));
				
				
				_callFlightNumber += _callFlightNumberAdd;
				if(_callFlightNumber > _callFlightNumberMax)
					_callFlightNumber = _callFlightNumberMax;
				
				
				__n39cc92c170c478c2de707cba(CallStateId);
			}
			
			// The toggle comes after both branches, so each branch handles the phase being left.
			_isCallFighting = !_isCallFighting;
			_npcAnimator.SetBool("Call", _isCallFighting);
		}
		else
		if(_isCallFighting)
		{
			SpawnCallBanelings();
			EnsureLightEffect();
		}
	}
	
	//天地间召唤炎爆飞机
	protected virtual void SpawnCallBanelings()
	{
		float minDepth = MonoBasicLevel.levelManager.GetLowerZ();
		float maxDepth = MonoBasicLevel.levelManager.GetUpperZ();
		float leftEdge = MonoBasicLevel.levelManager.GetMainCamera().GetPosition().x - GlobalVars.GetScreenWidthForAspect()/2;
		float rightEdge = MonoBasicLevel.levelManager.GetMainCamera().GetPosition().x + GlobalVars.GetScreenWidthForAspect()/2;
		// The spawn centre is 100 inside the chosen edge, and the ±100 random spread covers the
		// band from the edge to 200 in.
		float spawnX = _callFaceLeft? rightEdge - 100  : leftEdge + 100;
		
		
		_nextCallTimeLeft -= Time.deltaTime;
		
		if(_nextCallTimeLeft > 0)
			return;
		
		
		// The spacing spreads spawns over the phase. With TIME 6 and number 3, spawns come every 2
		// seconds, starting on the phase's first frame.
		_nextCallTimeLeft = CALL_BANELING_FLIGHT_TIME / _callFlightNumber;
		MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc320Flight((int)Random.Range(spawnX-100, spawnX+100), (int)Random.Range(minDepth, maxDepth), __nf9535535516e208e35e9c0e7(),  _callFaceLeft ? -1:1);
		
		__n39cc92c170c478c2de707cba(ReturnStateId);
	}
	
	/// <summary>
	/// Ends the call phase at once and restarts the full cooldown, regardless of how much of the
	/// phase was left.
	/// </summary>
	protected virtual void StopCallFlight()
	{
		/// 停止召唤
		_isCallFighting = false;
		_npcAnimator.SetBool("Call", _isCallFighting);
		
		
		_callFlightTimeLeft = CALL_BANELING_FLIGHT_CD;
		
		if(_lightEffect != null)
			if(_lightFlasher != null)
					_lightFlasher.Reset();
		
		
		if(_conjureEffect != null)
			if(!_conjureEffect.GetTransform().particleSystem.isStopped)
				_conjureEffect.GetTransform().particleSystem.Stop();
		
		__n7eddc22b5fb2e3edcb7fbd4f(ReturnStateId);
	}
	
	/// <summary>
	/// The glow is built lazily under a hair bone and starts fully transparent. A flasher started
	/// with a count of 9999 pulses it, and it is stepped every frame while calling.
	/// </summary>
	protected virtual void EnsureLightEffect()
	{
		if(!_lightEffect)
		{
			Transform tmp = _npcTransform.Find("BodyRoot/UpBody/Head/Front_Hair/Front_Hair_J"); 
			if(tmp)
			{
				_lightEffect = Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/Particle/NPCLightEffect")) as GameObject;
				_lightEffect.transform.parent = tmp;
				// The x offset is mirrored by IsPlayer so the glow stays on the same side of the
				// head.
				_lightEffect.transform.position = new Vector3(tmp.position.x + (IsPlayer() ?4.22f :-4.22f), tmp.position.y -52.75f, tmp.position.z -0.5f);
				_lightEffect.transform.localScale = Vector3.one;
				_lightEffect.renderer.material.SetColor("_Color", new Color(1, 1, 1, 0));
			}
			
			
			// If the hair bone is missing, _lightEffect is still null here and no flasher is built.
			// The flasher is built only once and is kept across effect re-creation.
			if(_lightFlasher == null && _lightEffect != null)
			{
				_lightFlasher = new Flasher(_lightEffect.renderer, new Color(1,1,1,1), FlashPattern[0], FlashPattern[1], FlashPattern[2], FlashPattern[3],Flasher.ColorFlag,new Color(1, 1, 1, 0));
			}
		}
		
		if(_lightFlasher != null && !_lightFlasher.IsFlashing())
		{
			_lightFlasher.Start(9999);
		}
		
		
		if(_lightFlasher != null)
		{
			_lightFlasher.Update();
		}
	}
	
	
	
	/**
	 * 电浆波推送
	 */ 
	protected virtual void UpdateRepel()
	{
		if(_repelTimeLeft > 0)
		{
			_repelTimeLeft -= Time.deltaTime;
		}
		else
		{
			// A repel fires only when this query returns at least one unit; otherwise it is
			// retried next frame without any cooldown.
			List<IAttackerUnit> targets = InteractiveManager.InteractAllByTags(this, EntityData.hfz, new int[]{InteractiveManager.Tag01});
			if(targets.Count > 0)
			{
				_repelTimeLeft = REPEL_CD;
				Vector3 wavePos = _npcTransform.position;
				wavePos.y += 90;
				MonoBasicLevel.levelManager.GetParticleManager().AddNPCSpringEffect(wavePos, __n58691fae609bc279e385057c());
				__n39cc92c170c478c2de707cba(RepelStateId);
			}
		}
	}
	
	/// <summary>
	/// Truncates the float range toward zero.
	/// </summary>
	public virtual int GetRepelDistance()
	{
		return (int)REPEL_DISTANCE;
	}
	
	/// <summary>
	/// The angle points from the NPC to the target in the x-z plane, in radians. The damage is
	/// _attackValue truncated to an int.
	/// </summary>
	public override AttackData BuildAttackData(IAttackerUnit target)
	{
		
		Vector3 targetPos = target.GetPosition();
		
		int damage = (int)_attackValue;
		
		AttackData data = new AttackData(GetNextCombo(), damage, IsPlayer(), true, 150,Mathf.Atan2(targetPos.z - _npcTransform.position.z, targetPos.x - _npcTransform.position.x), 0, 0, 0, 2, 0, 1);
		return DataLogicV2.ApplyAttackModifiers(data);
	}
	
	//是否在屏幕外
	public virtual bool IsOffScreen()
	{
		// There is a 300-unit margin past each screen edge. With the camera at x=1000 and a width
		// of 1280, the NPC counts as off screen below 60 or above 1940.
		float leftBound = MonoBasicLevel.levelManager.GetMainCamera().GetPosition().x - GlobalVars.GetScreenWidthForAspect() / 2 - 300, rightBound = MonoBasicLevel.levelManager.GetMainCamera().GetPosition().x + GlobalVars.GetScreenWidthForAspect() / 2 + 300;
		if(GetPosition().x < leftBound || GetPosition().x > rightBound)
			return true;
		else
			return false;
	}
	#endregion
}
