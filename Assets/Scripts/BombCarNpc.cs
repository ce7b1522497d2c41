/*
 * Drives an enemy car through a per-frame state machine. It starts in the born state, charges for
 * a timed attack phase, then runs along x, and from the run state it can enter a throw state that
 * launches a bomb projectile at its target. UpdateState chooses the behavior from _currentState
 * and calls Move and TryAttack every frame in the attack, run and throw states.
 * __n7a53cc5deb60512f3dacacc7 separately copies that state into Animator parameters, face switches
 * on both face managers and wheel rotation. Direction is mirrored: player-side units (IsPlayer)
 * move toward negative x and all others toward positive x.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Combat;

[Serializable]
public class BombCarNpc : BaseNPCG
{
	/// <summary>
	/// Passes every argument to the base constructor unchanged and then builds START_ANI_NAME,
	/// which the animation update compares against the current clip's hash.
	/// </summary>
	public BombCarNpc(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
		List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
		: base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
	{
		// Clip names follow the model: stem + action.
		START_ANI_NAME = "BaseLayer." + ClipPrefix() + "Start";
	}

	protected int NPC_TYPE;
	
	/// <summary>
	/// Render queue of the first material on the first child Renderer, captured on each ResetState.
	/// </summary>
	private int _defaultRenderQueue;
	
	/// <summary>
	/// Counts down while the car is in the run or start clip; when it drops below zero, both faces
	/// switch to FaceOptionA2 and it is reseeded with a random value between 0 and FlapEyeInterval.
	/// </summary>
	protected float _flapEyeLeftTime;
	protected bool _initFaceLeft;
	
	protected float _attackCDTimeLeft;
	
    /// <summary>
    /// Throw timers: _bombTimeLeft ends the throw state, _bombTriggerTimeLeft counts down to the
    /// moment of release, and _bombIntervalTimeLeft spaces out throws while running.
    /// </summary>
    protected float _bombTimeLeft;
    protected float _bombTriggerTimeLeft;
    protected float _bombIntervalTimeLeft;
    protected float _bombAttackValue;
    protected float _bombAttackMinValue;
    protected float _bombAttackRadius;
    protected CharacterFaceManager _faceMgr2;
    protected Vector3 CREATE_THROW_SHIFT_VEC;
    protected float WHEEL_ANGLE_SPEED;
	protected string START_ANI_NAME;
	
	/// <summary>
	/// State codes are compared with _currentState and written to the Animator's State integer.
	/// </summary>
	[NonSerialized]
	protected static int ThrowState = 2;
	
	[NonSerialized]
	protected static int AttackState = 4;
	
	[NonSerialized]
	protected static int DieSkipState = 4;
	
	[NonSerialized]
	protected static float FlapEyeInterval = 5f;
	
	[NonSerialized]
	protected static float AttackCooldown = 1.5f;
	
	[NonSerialized]
    protected static float BombTime = 1;
    
	[NonSerialized]
    protected static float BombTriggerTime = 0.25f;
    
	[NonSerialized]
    protected static float BombInterval = 2f;
    
    /// <summary>
    /// Returns MAX_NORMAL_MOVE_SPEED * 1.2 * SPEED_UP_RATIO in the attack, run and throw states and
    /// 0 in any other state; e.g. 10 * 1.2 * 1 gives 12.
    /// </summary>
    public virtual float GetMaxRunSpeed()
    {
        return _currentState == AttackState ? MAX_NORMAL_MOVE_SPEED * 1.2f * SPEED_UP_RATIO : _currentState == BaseNPC.RUN_STATE ? MAX_NORMAL_MOVE_SPEED * 1.2f * SPEED_UP_RATIO : _currentState == ThrowState ? MAX_NORMAL_MOVE_SPEED * 1.2f * SPEED_UP_RATIO : 0;
    }
    
	/// <summary>
	/// Zeros speed and retreat distances, enters BORN_STATE with its table duration, plays the born
	/// effect and sound, and seeds the eye-flap timer with a random start value.
	/// </summary>
	protected override void  ResetState (bool a)
	{
		_speedX = 0;
		_speedZ = 0;
		// Needs at least one Renderer carrying a material under _npcView.
		_defaultRenderQueue = ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue;
		_retreatDistanceX = 0;
		_retreatDistanceZ = 0;
		
			_currentState = BaseNPC.BORN_STATE;
			_currentStateTimeLeft = STATE_TIME_INTERVAL[BaseNPC.BORN_STATE];
			PlayBornEffect ();
			__n39cc92c170c478c2de707cba (BaseNPC.BORN_SOUND_INDEX);
		_flapEyeLeftTime = UnityEngine.Random.value * FlapEyeInterval;
	}
	
	/// <summary>
	/// Reads the current clip hash on layer 0 and drives the Animator from it. The born clip moves
	/// to the attack state, the start clip hands over to run, the run clip keeps running unless the
	/// car is dying, and the die clip sets State to -1. Any other clip throws
	/// INVALID_STATE_EXCEPTION.
	/// </summary>
	protected override void  __n7a53cc5deb60512f3dacacc7 ()
	{
		if (IsAnimationPaused())
		{
			return;
		}
		// Reset each frame; only the run branch below overrides it.
		_npcAnimator.speed = 1;
		AnimatorStateInfo currentAminatoStateInfo = _npcAnimator.GetCurrentAnimatorStateInfo(0);
		int m = currentAminatoStateInfo.nameHash;
		if (m == Animator.StringToHash(BORN_ANI_NAME))
		{
			if (_currentState == AttackState)
			{
				_npcAnimator.SetInteger("State", AttackState);
			}
		}
		else if (m == Animator.StringToHash(START_ANI_NAME))
		{
			_npcAnimator.SetInteger("State", BaseNPC.RUN_STATE);
		}
		else if (m == Animator.StringToHash(RUN_ANI_NAME))
		{
			// Playback speed follows move speed, for example a max speed of 6 with _moveSpeed of 3 plays
			// the run clip at 2x before any extra multiplier.
			_npcAnimator.speed = MAX_NORMAL_MOVE_SPEED / _moveSpeed * (!__n5ced918db4058273981bf7ae() ? 1 : BaseNPC.SLOW_SPEED_RATIO);
			if (_currentState != BaseNPC.DIE_STATE)
			{
				_npcAnimator.SetInteger("State", BaseNPC.RUN_STATE);
			}
		}
		else if (m == Animator.StringToHash(DIE_1_ANI_NAME))
		{
			if (!__n07589b8f4ca8f3637634d614())
			{
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
				_faceMgr2.SwitchFace(CharacterFaceData.FaceOptionA4);
			}
			_npcAnimator.SetInteger("State", -1);
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		int x = currentAminatoStateInfo.nameHash;// In run or start status
		if (x == Animator.StringToHash(RUN_ANI_NAME) || x == Animator.StringToHash(START_ANI_NAME))
		{
			// While hit, _retreatHit selects which hit parameter is set and both faces show
			// FaceOptionA3; when no hit is active, both parameters are cleared.
			if (_onHit)
			{
				if (_retreatHit)
				{
					_npcAnimator.SetBool("OnHitRetreat", true);
				}
				else
				{
					_npcAnimator.SetBool("OnHit", true);
				}
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
				_faceMgr2.SwitchFace(CharacterFaceData.FaceOptionA3);
			}
			else
			{
				_npcAnimator.SetBool("OnHit", false);
				_npcAnimator.SetBool("OnHitRetreat", false);
			}
			// Two separate checks: the first counts down only while the timer is non-negative, and
			// the second fires once it is negative. For example, 0.01 left with a 0.02 s frame
			// gives -0.01 and triggers a blink in the same frame.
			if (_flapEyeLeftTime >= 0)
			{
				_flapEyeLeftTime -= Time.deltaTime;
			}
			if (_flapEyeLeftTime < 0)
			{
				_flapEyeLeftTime = UnityEngine.Random.value * FlapEyeInterval;
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
				_faceMgr2.SwitchFace(CharacterFaceData.FaceOptionA2);
			}
		}
		// Both wheels turn about local z by WHEEL_ANGLE_SPEED times the frame time in every
		// unpaused frame, whatever the state; e.g. 360 per second over 0.02 s adds 7.2. These
		// child paths must exist under the transform.
		float j = _npcTransform.Find("WholeBody/FrontWheel/JFrontWheel").localEulerAngles.z + Time.deltaTime * WHEEL_ANGLE_SPEED;
		Vector3 q = _npcTransform.Find("WholeBody/FrontWheel/JFrontWheel").localEulerAngles;
		q.z = j;
		_npcTransform.Find("WholeBody/FrontWheel/JFrontWheel").localEulerAngles = q;
		var v = _npcTransform.Find("WholeBody/BackWheel/JBackWheel").localEulerAngles.z + Time.deltaTime * WHEEL_ANGLE_SPEED;
		Vector3 w = _npcTransform.Find("WholeBody/BackWheel/JBackWheel").localEulerAngles;
		w.z = v;
		_npcTransform.Find("WholeBody/BackWheel/JBackWheel").localEulerAngles = w;
	}
	
	protected override void  UpdateState ()
	{		
		int p = _currentState;
		if (p == BaseNPC.BORN_STATE)
		{
			// Sets scale.x to +scale.z when _initFaceLeft is true and to -scale.z otherwise. It
			// enters AttackState once __n38b8bc5c86db41a80615b2f4 is true and either the target is
			// within NPC_150_Data.PatrolRange on x or the level design is a LevelDesignV3B.
			float k = !_initFaceLeft ? -_npcTransform.localScale.z : _npcTransform.localScale.z;
			Vector3 l = _npcTransform.localScale;
			l.x = k;
			_npcTransform.localScale = l;
			if (__n38b8bc5c86db41a80615b2f4())
			{
				if (_npcTransform.localScale.x != 0)
				{
					if (Mathf.Abs(_attackTarget.GetPosition().x - _npcTransform.position.x) <= NPC_150_Data.PatrolRange || (null != (MonoBasicLevel.levelManager.GetLevelDesign() as LevelDesignV3B)))
					{
						_currentState = AttackState;
						_currentStateTimeLeft = STATE_TIME_INTERVAL[AttackState];
					}
				}
			}
		}
		else if (p == AttackState)
		{
			// Timed charge: Move builds up speed, and the car falls back to RUN_STATE when the
			// STATE_TIME_INTERVAL duration runs out.
			Move();
			TryAttack();
			_currentStateTimeLeft -= Time.deltaTime;
			if (_currentStateTimeLeft <= 0)
			{
				_currentState = BaseNPC.RUN_STATE;
			}
		}
		else if (p == BaseNPC.RUN_STATE)
		{
			// The sign is -1 for player-side units, so they run toward negative x.
			_speedX = (!IsPlayer() ? 1 : -1) * GetMaxRunSpeed();
			Move();
			TryAttack();
			if (!__ne46547bc05b1d4fd1cba7bae())
			{
				if (!__n94190f0fcbf8b25e62422658())
				{
					// The interval counts down only while both __ne46547bc05b1d4fd1cba7bae and
					// __n94190f0fcbf8b25e62422658 return false.
					_bombIntervalTimeLeft -= Time.deltaTime;
					if (_bombIntervalTimeLeft <= 0)
					{
						if (__n38b8bc5c86db41a80615b2f4())
						{
							// A throw starts only when the target is ahead in the run direction,
							// farther than ChaseRange and no farther than ProjectileRange on x;
							// with ChaseRange 3 and ProjectileRange 8, distances in (3, 8]
							// qualify. Entering the throw resets all three bomb timers.
							if ((!(_attackTarget.GetPosition().x <= _npcTransform.position.x) && !IsPlayer()) 
								|| !(_attackTarget.GetPosition().x >= _npcTransform.position.x) && IsPlayer())
							{
								if (!(Mathf.Abs(_attackTarget.GetPosition().x - _npcTransform.position.x) <= NPC_160_Data.ChaseRange))
								{
									if (!(Mathf.Abs(_attackTarget.GetPosition().x - _npcTransform.position.x) > NPC_160_Data.ProjectileRange))
									{
										_currentState = ThrowState;
										_bombTimeLeft = BombTime;
										_bombTriggerTimeLeft = BombTriggerTime;
										_bombIntervalTimeLeft = BombInterval;
									}
								}
							}
						}
					}
				}
			}
			if (__n38b8bc5c86db41a80615b2f4())
			{
				// At ShotLimitRange or farther on x, the car turns toward the target. It then
				// copies the target's y and z, or, when __ne46547bc05b1d4fd1cba7bae is true, picks
				// a random z within the level bounds.
				if (!(Mathf.Abs(_attackTarget.GetPosition().x - _npcTransform.position.x) < NPC_160_Data.ShotLimitRange))
				{
					if (!(_npcTransform.position.x <= _attackTarget.GetPosition().x))
					{
						float m = _npcTransform.localScale.z;
						Vector3 n = _npcTransform.localScale;
						n.x = m;
						_npcTransform.localScale = n;
					}
					else
					{
						float o = -_npcTransform.localScale.z;
						Vector3 q = _npcTransform.localScale;
						q.x = o;
						_npcTransform.localScale = q;
					}
					if (!__ne46547bc05b1d4fd1cba7bae())
					{
						float u = _attackTarget.GetPosition().y;
						Vector3 v = _npcTransform.position;
						v.y = u;
						_npcTransform.position = v;
						float t = _attackTarget.GetPosition().z;
						Vector3 s = _npcTransform.position;
						s.z = t;
						_npcTransform.position = s;
					}
					else
					{
						// For example, bounds 2 and 6 with Random.value 0.5 give z = 4, and the
						// next step sets y = 4 * FieldOfViewTangent.
						float w = MonoBasicLevel.levelManager.GetLowerZ() + UnityEngine.Random.value * (MonoBasicLevel.levelManager.GetUpperZ() - MonoBasicLevel.levelManager.GetLowerZ());
						Vector3 x = _npcTransform.position;
						x.z = w;
						_npcTransform.position = x;
						float cc = _npcTransform.position.z * LevelConstants.FieldOfViewTangent;
						Vector3 cb = _npcTransform.position;
						cb.y = cc;
						_npcTransform.position = cb;
					}
				}
			}
		}
		else if (p == ThrowState)
		{
			// Keeps driving forward and returns to run once _bombTimeLeft, starting at BombTime,
			// goes below zero.
			_speedX = (!IsPlayer() ? 1 : -1) * GetMaxRunSpeed();
			Move();
			TryAttack();
			_bombTimeLeft -= Time.deltaTime;
			if (_bombTimeLeft < 0)
			{
				_currentState = BaseNPC.RUN_STATE;
			}
			// The trigger counts down from 0.25. Once 0.083 or less remains, the Attack flag is
			// raised, and on the frame it reaches zero the bomb is thrown. Afterwards the flag is
			// cleared. If the checks fail on that frame, this throw releases no bomb.
			if (_bombTriggerTimeLeft > 0)
			{
				_bombTriggerTimeLeft -= Time.deltaTime;
				if (__n38b8bc5c86db41a80615b2f4())
				{
					if (!__n94190f0fcbf8b25e62422658())
					{
						if (!__ne46547bc05b1d4fd1cba7bae())
						{
							// Skipped only when __n653b3bb3e18ef84d5b1e8ff9 is true and the
							// target's class is EntityData.gzv.
							if (!__n653b3bb3e18ef84d5b1e8ff9() || !EntityClassifier.IsOfClass((_attackTarget as IAttackerUnit).GetClass(), EntityData.gzv))
							{
								if (_bombTriggerTimeLeft <= 0)
								{
									ThrowBomb();// Before attack, sheep must have been removed.
								}
								else if (_bombTriggerTimeLeft <= BombTriggerTime - 0.167f)
								{
									_npcAnimator.SetBool("Attack", true);
								}
							}
						}
					}
				}
			}
			else
			{
				_npcAnimator.SetBool("Attack", false);
			}
		}
		else if (p == BaseNPC.DIE_STATE)
		{
			// Starts the die flasher once the remaining time is within NPCData.ShadowTotalBlur and
			// it is not already flashing.
			UpdateDie();
			_currentStateTimeLeft -= Time.deltaTime;
			if (_currentStateTimeLeft <= NPCData.ShadowTotalBlur && !_dieFlasher.IsFlashing())
			{
				_dieFlasher.Start(NPCData.ShadowSampleCount);
			}
			if (!__n07589b8f4ca8f3637634d614())
			{
				_npcAnimator.SetInteger("State", BaseNPC.DIE_STATE);
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
				_faceMgr2.SwitchFace(CharacterFaceData.FaceOptionA4);
			}
			__n7eddc22b5fb2e3edcb7fbd4f(DieSkipState);
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}
	
	/// <summary>
	/// The tag set depends on __n653b3bb3e18ef84d5b1e8ff9. When the cooldown is over and the target
	/// is closer than hjh, the car interacts with units carrying those tags and restarts the 1.5 s
	/// cooldown. The EntityData.gzw interaction at the end runs every call, regardless of cooldown
	/// or distance.
	/// </summary>
	protected override void  TryAttack ()
	{
        int[] a = !__n653b3bb3e18ef84d5b1e8ff9() ? EntityData.hfy : EntityData.hfs;
		if (_attackCDTimeLeft > 0)
		{
			_attackCDTimeLeft -= Time.deltaTime;
		}
		if (_attackCDTimeLeft <= 0)
		{
			if (__n38b8bc5c86db41a80615b2f4())
			{
				if (Vector3.Distance(_attackTarget.GetPosition(), _npcTransform.position) < hjh)
				{
					if (!__n94190f0fcbf8b25e62422658())
					{
						_attackCDTimeLeft = AttackCooldown;
                        System.Collections.Generic.List<IAttackerUnit> list = InteractiveManager.InteractAllByTags(this, a, new int[]{ InteractiveManager.Tag01 });
					}
				}
			}
		}
        System.Collections.Generic.List<IAttackerUnit> nn = InteractiveManager.InteractAllByTags(this, new int[]{EntityData.gzw}, new int[]{ InteractiveManager.Tag01 });
    }
	
	/// <summary>
	/// Falls back to the level's player when the base lookup leaves no target.
	/// </summary>
	protected override void AcquireTarget()
	{
		base.AcquireTarget();
		
		if (_attackTarget == null)
		{
			_attackTarget = MonoBasicLevel.levelManager.GetPlayer();
		}
	}
	
	/// <summary>
	/// Spawns the projectile at the car's position shifted by CREATE_THROW_SHIFT_VEC, with the x
	/// shift mirrored for player-side units and y taken from the shift alone. Every coordinate is
	/// truncated to int, and the target's x and z, damage values and radius are passed along.
	/// </summary>
	protected virtual void ThrowBomb()
	{
        if (!IsPlayer())
        {
            NPC160Throw n160 = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc160Throw((int)(_npcTransform.position.x + CREATE_THROW_SHIFT_VEC.x), (int)CREATE_THROW_SHIFT_VEC.y, (int)(_npcTransform.position.z + CREATE_THROW_SHIFT_VEC.z), (int)_attackTarget.GetPosition().x, (int)_attackTarget.GetPosition().z, _bombAttackValue, _bombAttackMinValue, _bombAttackRadius, (BaseNPC)this);
        }
        else
        {
            MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc160Throw((int)(_npcTransform.position.x - CREATE_THROW_SHIFT_VEC.x), (int)CREATE_THROW_SHIFT_VEC.y, (int)(_npcTransform.position.z + CREATE_THROW_SHIFT_VEC.z), (int)_attackTarget.GetPosition().x, (int)_attackTarget.GetPosition().z, _bombAttackValue, _bombAttackMinValue, _bombAttackRadius, (BaseNPC)this);
        }
    }
    
	/// <summary>
	/// A speed pointing away from the side's run direction is negated first. GetMaxRunSpeed times
	/// the frame time is then added in that direction, damped by BurstDelay.
	/// </summary>
	protected virtual void Move()
	{
		if (__n86cf384458ee22739ac999ee())
		{
			return;
		}
		
		if (((BaseNPC)this).IsPlayer() && _speedX > 0 || !((BaseNPC)this).IsPlayer() && _speedX < 0)
		{
			_speedX *= -1;
		}
		
		if (IsPlayer())
		{
			_speedX -= GetMaxRunSpeed() * Time.deltaTime;
			_speedX *= 1f - NPCData.BurstDelay * Time.deltaTime;
		}
		else
		{
			_speedX += GetMaxRunSpeed() * Time.deltaTime;
			_speedX *= 1f - NPCData.BurstDelay * Time.deltaTime;
		}
		// For example, max 12, speed 11.9, frame 0.02 and BurstDelay 0 give 12.14, which is
		// clamped to 12.
		if (!(Mathf.Abs(_speedX) <= GetMaxRunSpeed()))
		{
			_speedX = GetMaxRunSpeed() * Mathf.Sign(_speedX);
		}
		// Displacement is reduced by slow effects and SHEEP_SLOW_RATIO; a speed rate of 0.5 at
		// slow weight 1 halves it.
		float v = _speedX * Time.deltaTime * (1 - (1 - GetSpeedRate()) * GetSlowWeight()) * (1 - SHEEP_SLOW_RATIO);
		float u = _npcTransform.position.x + v;
		Vector3 t = _npcTransform.position;
		t.x = u;
		_npcTransform.position = t;
		// The step is undone when it overlaps an EntityData.gzy collider, so the car stays where
		// it was.
		if (null != CollisionManager.FindFirstHit(this, new int[]{ EntityData.gzy }, CollisionManager.HeightCheck))
		{
			float s = _npcTransform.position.x - v;
			Vector3 r = _npcTransform.position;
			r.x = s;
			_npcTransform.position = r;
		}
	}

    /// <summary>
    /// Only accumulates knockback. The value is scaled by the retreat factors, truncated to int and
    /// split by angle into x and z. An ongoing attack is cancelled and its retreat reset first.
    /// Does nothing once HP is empty or while dying.
    /// </summary>
    public override void TakeDamage(int retreatValue, float retreatAngle)
    {
        if (_HP.IsEmpty())
        {
            return;
        }
        retreatValue = (int)(retreatValue * STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO * NPC_160_Data.MaxShield * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), ((BaseNPC)this).__n5ed9f33e4b004682e03bed14()));
        if (_currentState != BaseNPC.DIE_STATE)
        {
            if (_inCurrentAttack)
            {
                _inCurrentAttack = false;
                ResetRetreat();
            }
            _retreatDistanceX += (retreatValue * Mathf.Cos(retreatAngle));
            _retreatDistanceZ += (retreatValue * Mathf.Sin(retreatAngle));
            _retreatHit = true;
        }
	}
	
	public override bool IsRetreatBlocked()
	{
		return false;
	}
	
	/// <summary>
	/// Adds the bomb effect at the car's position before the base death handling.
	/// </summary>
	protected override void HandleDeath (bool a, bool b)
	{
		MonoBasicLevel.levelManager.GetParticleManager().AddBombEffect(_npcTransform.position);
		base.HandleDeath (a, b);
	}
	
	/// <summary>
	/// Radians from the car to v on the x-z plane, with the z difference pushed 50 further from
	/// zero; dz = 0 counts as non-positive and gives Atan2(-50, dx).
	/// </summary>
	public virtual float GetAngleToTarget(Vector3 v)
	{
		return v.z - _npcTransform.position.z <= 0 ? Mathf.Atan2(v.z - _npcTransform.position.z - 50, v.x - _npcTransform.position.x) : Mathf.Atan2(v.z - _npcTransform.position.z + 50, v.x - _npcTransform.position.x);
	}
	
	/// <summary>
	/// Ignores v and returns 1.2 times RETREAT_DISTANCE.
	/// </summary>
	public virtual float GetRetreatDistance(Vector3 v)
	{
		return RETREAT_DISTANCE * 1.2f;
	}
	
	public override void OnStunned()
	{
		base.OnStunned();
		// The second face manager is switched here after the base stun handling.
		_faceMgr2.SwitchFace(CharacterFaceData.FaceOptionA1);
	}

    protected override void OnRevive()
    {
        base.OnRevive();
        // Refreshes the second face after the base revive.
        _faceMgr2.UpdateFace();
    }
}
