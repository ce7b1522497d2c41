/*
 * Drives an NPC that charges its target and strikes on the first contact, using a state machine
 * that runs every frame. BORN plays its entry and then restores the render queue. RUN retreats and
 * walks toward a goal until CanStartAttack allows an attack. ATTACK charges straight at the
 * target, and STOP plays the death. UpdateState changes the state and position, while the
 * animation override only picks clips and faces for the current state. A hit that comes from a
 * player goes through the base hit logic, a hit with no player kills it at once, and Die fires the
 * bomb effect and a camera shake.
 */
using Boo.Lang.Runtime;
using Combat;
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class NPC_50 : BaseNPC
{

protected int NPC_TYPE;
// Step of the deadly attack in progress; DEADLY_ATTACK_END_STATE once it has burned out.
protected int _currentDeadlyState;

protected string RUN_ANI = "NPC_50Run";

protected string HIT_ANI = "NPC_50Hit";

protected string ATTACK_ANI = "NPC_50Attack";

protected string DIE_ANI = "NPC_50Die";

protected string BORN_ANI = "NPC_50Born";

/// <summary>
/// Render queue of the first material of the first child renderer, captured on reset and written
/// back when BORN ends.
/// </summary>
private int _defaultRenderQueue;

/// <summary>
/// Seconds until the next blink face; refilled with a random value from 0 to MaxFlapEyeTime
/// whenever it drops below zero.
/// </summary>
protected float _flapEyeLeftTime;

protected float CAMERA_SHAKE_TIME = 2.5f;

protected float CAMERA_SHAKE_RANGE = 2.5f;

/// <summary>
/// Returned by GetAttackRadius, truncated to an int.
/// </summary>
protected float EXPLODE_ATTACK_RADIUS = 100f;

	public NPC_50(GameObject a, int b, int g, bool i, int r, List<int> w, List<int> x, List<int> y, List<int> z, List<int> @as, bool by, bool cd, int @do):base(a, b, g, i, r, w, x, y, z, @as, by, cd, @do)
	{
	}

	[NonSerialized] protected static float MaxFlapEyeTime = 5f;

	/// <summary>
	/// Run playback scales inversely with move speed so the stride matches ground speed: a
	/// MAX_NORMAL_MOVE_SPEED twice _moveSpeed with no confusion gives 2 × 1 = 2. The hit clip sits
	/// on layer 3 as an additive, once-only overlay, so it plays on top of the run without
	/// replacing it.
	/// </summary>
	public override void ConfigureAnimations()
	{
		_npcAnimation.wrapMode = WrapMode.Loop;
		AnimationState a = _npcAnimation[RUN_ANI];
		float b = MAX_NORMAL_MOVE_SPEED / _moveSpeed;
		float i;
		if (IsConfused())
		{
			i = CONFUSED_MOVE_SPEED_RATIO;
		}
		else
		{
			i = 1;
		}
		a.speed = b * i;
		_npcAnimation[HIT_ANI].layer = 3;
		_npcAnimation[HIT_ANI].blendMode = AnimationBlendMode.Additive;
		_npcAnimation[HIT_ANI].weight = 1f;
		_npcAnimation[HIT_ANI].wrapMode = WrapMode.Once;
		_npcAnimation[HIT_ANI].speed = 1f;
		_npcAnimation[DIE_ANI].speed = 1.2f;
		_npcAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		_npcAnimation[BORN_ANI].wrapMode = WrapMode.ClampForever;
	}

	/// <summary>
	/// When a is true the NPC skips BORN and starts in RUN; when false it starts the timed BORN
	/// state with its effect. Speeds, retreat and attack flags are cleared, so a reused NPC starts
	/// fresh.
	/// </summary>
	protected override void ResetState(bool a)
	{
		_speedX = 0;
		_speedZ = 0;
		ConfigureAnimations();
		_currentDeadlyState = 0;
		_inCurrentAttack = false;
		// Captured here so UpdateState can restore it when BORN ends.
		_defaultRenderQueue = ((Renderer)_npcView.GetComponentInChildren(typeof(UnityEngine.Renderer))).materials[0].renderQueue;
		_retreatDistanceX = 0;
		_retreatDistanceZ = 0;
		if (!a)
		{
			_currentState = BORN_STATE;
			_currentStateTimeLeft = STATE_TIME_INTERVAL[BORN_STATE];
			PlayBornEffect();
		}
		else
		{
			_currentState = RUN_STATE;
		}
		_flapEyeLeftTime = UnityEngine.Random.value * MaxFlapEyeTime;
	}

	/// <summary>
	/// Only chooses clips and faces from _currentState; UpdateState makes the transitions. Any
	/// state other than the four handled here throws.
	/// </summary>
	protected override void __n7a53cc5deb60512f3dacacc7()
	{
		int a = _currentState;
		if (a == BORN_STATE)
		{
			_npcAnimation.CrossFade(BORN_ANI);
		}
		else if (a == RUN_STATE)
		{
			_npcAnimation.CrossFade(RUN_ANI);
			// The blink timer counts down only while it is not negative; once it goes negative it
			// is refilled and the blink face is shown, so each countdown gives one face switch.
			if (!(_flapEyeLeftTime < 0))
			{
				_flapEyeLeftTime -= UnityEngine.Time.deltaTime;
			}
			if (_onHit)
			{
				// While _onHit holds, the hit clip plays on its additive layer over the
				// cross-faded run.
				bool b = _npcAnimation.Play(HIT_ANI);
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
			}
			if (!(_flapEyeLeftTime >= 0))
			{
				_flapEyeLeftTime = UnityEngine.Random.value * MaxFlapEyeTime;
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
			}
		}
		else if (a == ATTACK_STATE)
		{
			_npcAnimation.CrossFade(ATTACK_ANI, 0.1f);
		}
		else if (a == STOP_STATE)
		{
			if (!IsBusy())
			{
				// Overwrites the field, so the alternate clip stays selected for this instance
				// from then on.
				if (_notDieDramatically)
				{
					DIE_ANI = "NPC_50Die_2";
				}
				bool w = _npcAnimation.Play(DIE_ANI);
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
			}
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}

	protected override void UpdateState()
	{
		int a = _currentState;
		if (a == BORN_STATE)
		{
			// Exact equality holds only before the first decrement, so the born sound plays on the
			// first BORN frame alone.
			if (_currentStateTimeLeft == STATE_TIME_INTERVAL[BORN_STATE])
			{
				PlaySound(BORN_SOUND_INDEX);
			}
			_currentStateTimeLeft -= UnityEngine.Time.deltaTime;
			// At zero or below, the captured render queue is restored before switching to RUN.
			if (!(_currentStateTimeLeft > 0))
			{
				((Renderer)_npcView.GetComponentInChildren(typeof(UnityEngine.Renderer))).materials[0].renderQueue = _defaultRenderQueue;
				_currentState = RUN_STATE;
			}
		}
		else if (a == RUN_STATE)
		{
			UpdateRetreat();
			MoveToGoal();
			// An attack starts only when the NPC is neither disabled nor sheep-buffed, and the
			// ATTACK timer is loaded for the new state.
			if (!IsDisabled() && !HasSheepBuff())
			{
				if (CanStartAttack())
				{
					_currentState = ATTACK_STATE;
					_currentStateTimeLeft = STATE_TIME_INTERVAL[ATTACK_STATE];
				}
			}
		}
		else if (a == ATTACK_STATE)
		{
			ChaseTarget();
		}
		else if (a == STOP_STATE)
		{
			// Once the remaining time falls to NPCData.ShadowTotalBlur or below, the die flasher
			// is started once and left running.
			UpdateDie();
			_currentStateTimeLeft -= UnityEngine.Time.deltaTime;
			if (!(_currentStateTimeLeft > NPCData.ShadowTotalBlur))
			{
				if (!_dieFlasher.IsFlashing())
				{
					_dieFlasher.Start(NPCData.ShadowSampleCount);
				}
			}
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}

	/// <summary>
	/// Moves straight toward the target at DEADLY_ATTACK_MOVE_SPEED per second, and does nothing
	/// without a target or once the attack has landed.
	/// </summary>
	protected virtual void ChaseTarget()
	{
		if (!HasAttackTarget())
		{
			return;
		}
		Vector3 a = _attackTarget.GetPosition();
		if (_inCurrentAttack)
		{
			return;
		}
		float e = a.x - _npcTransform.position.x;
		Vector3 position = _npcTransform.position;
		Vector2 vector = new UnityEngine.Vector2(e, a.z - position.z);
		// Normalizing keeps the speed independent of distance: a target 30 to the right and 40
		// deeper gives the direction (0.6, 0.8).
		float c = vector.normalized.x * DEADLY_ATTACK_MOVE_SPEED * UnityEngine.Time.deltaTime;
		float d = vector.normalized.y * DEADLY_ATTACK_MOVE_SPEED * UnityEngine.Time.deltaTime;
		// Y is recomputed as the new Z times FieldOfViewTangent, keeping height tied to depth on
		// the field.
		_npcTransform.position = new UnityEngine.Vector3(_npcTransform.position.x + c, (_npcTransform.position.z + d) * LevelConstants.FieldOfViewTangent, _npcTransform.position.z + d);
		int[] array = (IsPlayer() ? EntityData.ATTACK_RIGHT_SIDE : EntityData.ATTACK_LEFT_SIDE);
		// Blockers are looked up on the opposing side; the first contact triggers the explosion
		// once, and _inCurrentAttack then stops every later frame before any movement.
		List<IAttackerUnit> list = CollisionManager.GetBlockersAlong(this, array, CollisionManager.ReachCheck);
		if (list.Count > 0)
		{
			_inCurrentAttack = true;
			_currentDeadlyState = DEADLY_ATTACK_END_STATE;
			InteractiveManager.InteractAllByTags(this, (IsPlayer() ? EntityData.ATTACK_SELF_SIDE : EntityData.ATTACK_LEFT_SIDE), new int[1] { InteractiveManager.Tag01 });
			// The attack takes its facing from the sign of localScale.x and is passed to IsValid
			// on this NPC itself before the attack is stopped.
			AttackData attack = new AttackData(null, 1, (_npcTransform.localScale.x < 0), false, 0, 0, 0, 0, 0, 0, 0, 4);
			IsValid(this, attack);
			StopAttack();
		}
	}

	/// <summary>
	/// The destination defaults to the current position, so a player-side NPC with no target stays
	/// put; a sheep buff replaces the goal with an offset from the current position.
	/// </summary>
	protected virtual void MoveToGoal()
	{
		if (IsDisabled())
		{
			return;
		}
		Vector3 vector = _npcTransform.position;
		if (HasAttackTarget())
		{
			vector = _attackTarget.GetPosition();
		}
		else if (!IsPlayer())
		{
			vector = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
		}
		if (HasSheepBuff())
		{
			vector = _npcTransform.position + _sheepPosition;
		}
		else if (IsDisabled())
		{
			vector = _npcTransform.position + _blindPosition;
		}
		CollisionManager.MoveNpcTowards(this, vector);
	}

	/// <summary>
	/// A hit with a non-null player goes through the base logic and resets the hit clip speed; a
	/// null player kills the NPC at once through Die.
	/// </summary>
	protected override void ApplyHit(bool a, float b, int g, int i, int r, int w, int x, BasicPlayer y)
	{
		if (_HP.IsEmpty())
		{
			return;
		}
		if (!RuntimeServices.EqualityOperator((object)y, (object)null))
		{
			base.ApplyHit(a, b, g, i, r, w, x, y);
			_npcAnimation[HIT_ANI].speed = 1f;
		}
		else
		{
			Die(a);
		}
	}

	/// <summary>
	/// Scales the knockback by the retreat ratios and the level's resistance, then adds it along
	/// angle b in radians. With a of 100 and a product of 0.5, a becomes 50, and b of 0 adds 50 to
	/// X and 0 to Z. Unless the NPC is in STOP, it is forced to RUN, any running attack is
	/// cancelled, and the hit clip slows to 0.3.
	/// </summary>
	public override void TakeDamage(int a, float b)
	{
		if (_HP.IsEmpty())
		{
			return;
		}
		a = (int)((float)a * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), GetNpcType())));
		if (_currentState != STOP_STATE)
		{
			_currentState = RUN_STATE;
			if (_inCurrentAttack)
			{
				_inCurrentAttack = false;
				StopAttack();
			}
			_retreatDistanceX += (float)a * UnityEngine.Mathf.Cos(b);
			_retreatDistanceZ += (float)a * UnityEngine.Mathf.Sin(b);
			_npcAnimation[HIT_ANI].speed = 0.3f;
		}
	}

	public override bool CanStartAttack()
	{
		return base.CanStartAttack();
	}

	public override void StopAttack()
	{
		base.StopAttack();
	}

	/// <summary>
	/// Empties HP, cancels any attack and all buffs, drops items and reports the death, then plays
	/// the bomb effect, burn sound and camera shake at this position. The STOP timer then drives
	/// the death animation and flashing in UpdateState.
	/// </summary>
	public virtual void Die(bool a)
	{
		_HP.SetCurrent(0f);
		_onHit = false;
		_currentState = STOP_STATE;
		_currentStateTimeLeft = STATE_TIME_INTERVAL[STOP_STATE];
		if (_inCurrentAttack)
		{
			_inCurrentAttack = false;
			StopAttack();
		}
		_buffManager.ClearAllBuffs();
		PlaySound(HIT_SOUND_INDEX);
		DropItems(a);
		ReportDeath();
		MonoBasicLevel.levelManager.GetParticleManager().AddBombEffect(_npcTransform.position);
		PlaySound(DEADLY_BURN_SFX);
		MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
	}

	public virtual int GetAttackRadius()
	{
		return (int)EXPLODE_ATTACK_RADIUS;
	}

	public virtual float GetAttackDelay()
	{
		return ATTACK_DELAY;
	}

	public override AttackData BuildAttackData(IAttackerUnit a)
	{
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue, IsPlayer(), true, 0, 0, 0, 0, 0, 0, 0, 1));
	}
}
