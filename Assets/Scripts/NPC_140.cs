/*
 * Drives a chain-throwing enemy through born, attack, pull, stop and die states, adding a timed
 * pull attack to BaseNPCG's shared behaviour. UpdateState advances the logical state each frame,
 * while the overridden animator method reads the clip that is actually playing and starts a pull
 * when its cooldown is done and a target is close enough in z. During a pull the chain mesh grows
 * out from an arm bone, may latch onto a BasicPlayer and drag it, then retracts. Chain instances
 * are destroyed whenever the state leaves the pull or the NPC dies, and hits and retreats are
 * ignored while pulling.
 */
using UnityEngine;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using System;
using UnityScript.Lang;

[Serializable]
public class NPC_140 : BaseNPCG
{
	public NPC_140(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
		List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
		: base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
	{
		// The pull state comes after the derived states, past the end of the base table, so the
		// table is lengthened to give it the pull animation's length.
		if (STATE_TIME_INTERVAL.Length <= PullStateId)
		{
			float[] times = new float[PullStateId + 1];
			STATE_TIME_INTERVAL.CopyTo(times, 0);
			times[PullStateId] = PullStateTime;
			STATE_TIME_INTERVAL = times;
		}
		// Clip names follow the model: stem + action.
		PULL_ANI_NAME = "BaseLayer." + ClipPrefix() + "Pull";
	}

	[NonSerialized]
	protected static int PullStateId = (BaseNPCG.ThirdDerivedState + 1);
	[System.NonSerialized]
	protected static float PullStateTime = 3f;

	protected int NPC_TYPE;

	[NonSerialized]
	protected static int ChainSoundIndex = 4;

	[NonSerialized]
	protected static float FlapEyeMaxTime = 5f;

	private float _attackCDTimeLeft;

	private int _defaultRenderQueue;

	private float _pullCDTimeLeft;

	private float _pullActiveCDTimeLeft;

	protected float ATTACK_CD_TIME;

	protected float PULL_CD_TIME;

	protected float BORN_CD_TIME;

	protected float PULL_COLLISION_RANGE_X;

	protected float PULL_COLLISION_RANGE_Z;

	protected float PULL_MAX_DISTANCE;

	protected float PULL_THROW_TRIGGLE_TIME;

	protected float PULL_THROW_TIME;

	protected float PULL_BACK_TRIGGLE_TIME;

	protected float PULL_BACK_TIME;

	protected float PULL_TIME;

	/// <summary>
	/// Chain tip, start point at the arm bone, and furthest point reached on this throw; the
	/// pull-back phase interpolates from max to min.
	/// </summary>
	protected Vector3 _chainTopPosition;

	protected Vector3 _chainMinTopPosition;

	protected Vector3 _chainMaxTopPosition;

	protected float _flapEyeLeftTime;

	protected GameObject _chains;

	/// <summary>
	/// World length of the chain mesh at x scale 1; the tip distance is divided by it to get the
	/// scale.
	/// </summary>
	protected float CHAIN_LENGTH;

	protected Vector3 CHIAN_SHIFT_VEC;

	protected string PULL_ANI_NAME;

	/// <summary>
	/// Besides clearing motion, the pull cooldown starts at BORN_CD_TIME, so a fresh NPC cannot
	/// pull right after spawning. A fake attack skips the born phase and forces the animator
	/// straight into the attack state.
	/// </summary>
	protected override  void ResetState(bool fakeAttack)
	{
		_speedX = 0;
		_speedZ = 0;
		_attackTimeLeft = 0;
		_inCurrentAttack = false;
		_attackCDTimeLeft = ATTACK_CD_TIME;
		_defaultRenderQueue = ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue;
		_retreatDistanceX = 0;
		_retreatDistanceZ = 0;
		if (!fakeAttack)
		{
			_currentState = BORN_STATE;
			_currentStateTimeLeft = STATE_TIME_INTERVAL[BORN_STATE];
			PlayBornEffect();
			PlaySound(-1);
		}
		else
		{
			_npcAnimator.SetInteger("State", ATTACK_STATE);
			_currentState = ATTACK_STATE;
		}
		// The first blink comes after a random delay in [0, FlapEyeMaxTime].
		_flapEyeLeftTime = UnityEngine.Random.value * FlapEyeMaxTime;
		_pullCDTimeLeft = BORN_CD_TIME;
	}

	/// <summary>
	/// Syncs animator speed and parameters with the clip that is playing. Born, die and attack
	/// clips return early, so only run and pull clips reach the hit-flag and blink handling at the
	/// end. An unknown clip throws.
	/// </summary>
	protected override  void __n7a53cc5deb60512f3dacacc7()
	{
		if (IsFrozen())
		{
			return;
		}
		_npcAnimator.speed = 1f;
		int nAnimatorHashName = _npcAnimator.GetCurrentAnimatorStateInfo(0).nameHash;
		if (nAnimatorHashName == Animator.StringToHash(BORN_ANI_NAME))
		{
			return;
		}
		else if (nAnimatorHashName == Animator.StringToHash(RUN_ANI_NAME))
		{
			if ((_currentState != STOP_STATE) && (_currentState != DIE_STATE))
			{
				// Playback rate is MAX_NORMAL_MOVE_SPEED divided by _moveSpeed, further scaled for
				// bosses.
				_npcAnimator.speed = MAX_NORMAL_MOVE_SPEED / _moveSpeed * (!IsBoss() ? 1 : BOSS_SPEED_SPEED_RATIO);
				_npcAnimator.SetInteger("State", ATTACK_STATE);
				// A pull starts only from the run clip, once the cooldown has run out and the
				// target is within PULL_COLLISION_RANGE_Z on the z axis. Entering it rearms the
				// cooldown and times out after STATE_TIME_INTERVAL[PullStateId].
				if ((!IsDisabled() && (!HasSheepBuff() && (!IsStunned() && _pullCDTimeLeft <= 0))))
				{
					if (HasAttackTarget() && Mathf.Abs(_attackTarget.GetPosition().z - _npcTransform.position.z) < PULL_COLLISION_RANGE_Z && !IsCharmed())
					{
						_pullCDTimeLeft = PULL_CD_TIME;
						_currentState = PullStateId;
						_currentStateTimeLeft = STATE_TIME_INTERVAL[PullStateId];
						_npcAnimator.SetInteger("State", PullStateId);
						_npcAnimator.speed = 1f;
					}
				}
			}
		}
		else if (nAnimatorHashName == Animator.StringToHash(PULL_ANI_NAME))
		{
		}
		else
		{
			if (nAnimatorHashName == Animator.StringToHash(DIE_1_ANI_NAME) || nAnimatorHashName == Animator.StringToHash(DIE_2_ANI_NAME))
			{
				_npcAnimator.speed = 1.2f;
				_npcAnimator.SetInteger("State", -1);
				if (!IsBusy())
				{
					_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
				}
				return;
			}
			else if (nAnimatorHashName == Animator.StringToHash(ATTACK_ANI_NAME))
			{
				_npcAnimator.speed = 1.25f;
				if (_currentState != DIE_STATE)
				{
					_npcAnimator.SetInteger("State", ATTACK_STATE);
				}
				return;
			}
			else
			{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
		}
		if (_currentState != DIE_STATE)
		{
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
			}
			else
			{
				_npcAnimator.SetBool("OnHit", false);
				_npcAnimator.SetBool("OnHitRetreat", false);
			}
			// The blink timer counts down; once it goes negative it is rerolled and the face
			// switches.
			if (_flapEyeLeftTime >= 0)
			{
				_flapEyeLeftTime -= Time.deltaTime;
			}
			if (_flapEyeLeftTime < 0)
			{
				_flapEyeLeftTime = UnityEngine.Random.value * FlapEyeMaxTime;
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
			}
		}
	}

	/// <summary>
	/// Per-frame logical state machine. The chain resizing at the end runs after every branch, so
	/// any chain still alive is resized even outside the pull.
	/// </summary>
	protected override  void UpdateState()
	{
		int nState = _currentState;
		if (nState == BORN_STATE)
		{
			_currentStateTimeLeft -= Time.deltaTime;
			if (_currentStateTimeLeft <= 0)
			{
				_currentState = ATTACK_STATE;
			}
		}
		else if (nState == ATTACK_STATE)
		{
			// Both cooldowns tick only here, so the pull cooldown pauses in the stop, pull and die
			// states.
			_attackCDTimeLeft -= Time.deltaTime;
			_pullCDTimeLeft -= Time.deltaTime;
			UpdateRetreat();
			UpdateMoveTarget();
			if (!IsDisabled())
			{
				if (!HasSheepBuff())
				{
					if (CanStartAttack() && _attackCDTimeLeft < 0)
					{
						_currentState = STOP_STATE;
						_currentStateTimeLeft = STATE_TIME_INTERVAL[STOP_STATE];
						_npcAnimator.SetInteger("State", STOP_STATE);
					}
				}
			}
			// A chain can outlive the pull state when it times out, so leftovers are removed here.
			if (_chains != null)
			{
				UnityEngine.Object.Destroy(_chains);
				_chains = null;
			}
		}
		else if (nState == PullStateId)
		{
			AnimatorStateInfo stateInfo = _npcAnimator.GetCurrentAnimatorStateInfo(0);
			_currentStateTimeLeft -= Time.deltaTime;
			// The pull always ends after its table time, even if the clip has not finished.
			if (_currentStateTimeLeft < 0)
			{
				_currentState = ATTACK_STATE;
			}
			else if (stateInfo.nameHash == Animator.StringToHash(PULL_ANI_NAME))
			{
				_attackCDTimeLeft -= Time.deltaTime;
				if (!IsDisabled())
				{
					if (!HasSheepBuff())
					{
						// nCurTime is seconds into the current loop of the clip. For example,
						// normalizedTime 1.25 with a 3 s pull gives 0.25 * 3 = 0.75 s.
						int i = (int)stateInfo.normalizedTime;
						float nCurTime = (stateInfo.normalizedTime - i) * STATE_TIME_INTERVAL[PullStateId];
						if (CanStartAttack() && _attackCDTimeLeft < 0)
						{
							_currentState = STOP_STATE;
							_currentStateTimeLeft = STATE_TIME_INTERVAL[STOP_STATE];
							_npcAnimator.SetInteger("State", STOP_STATE);
							if (_chains != null)
							{
								UnityEngine.Object.Destroy(_chains);
								_chains = null;
							}
						}
						else if (nCurTime > PULL_THROW_TRIGGLE_TIME)
						{
							// Latching needs the tip to have already passed the target's x,
							// measured from the arm bone, on the same z within range. The target
							// must be a BasicPlayer that is not already being pulled.
							if (HasAttackTarget()
								&& Mathf.Abs(_chainTopPosition.x - _chainMinTopPosition.x) > Mathf.Abs(_attackTarget.GetPosition().x - _chainMinTopPosition.x)
								&& !(Mathf.Abs(_chainTopPosition.z - _attackTarget.GetPosition().z) >= PULL_COLLISION_RANGE_Z) && _attackTarget as BasicPlayer is BasicPlayer
								&& !(_attackTarget as BasicPlayer).IsBeingPulled())
							{
								_chainTopPosition.x = _attackTarget.GetPosition().x;
								// If the latch happens after the pull-back trigger, the negative
								// delay shortens the drag. For example, trigger 1.5, back time 0.5
								// and current 1.7 give a delay of -0.2 and a drag time of 0.3, so
								// the player arrives with the chain.
								float rBackDelay = PULL_BACK_TRIGGLE_TIME - nCurTime;
								float rBackTime = rBackDelay <= 0 ? PULL_BACK_TIME + rBackDelay : PULL_BACK_TIME;
								(_attackTarget as BasicPlayer).StartPull(rBackDelay, rBackTime, _npcTransform.position + new Vector3(!IsPlayer() ? NPC_140_Data.MaxShield : -NPC_140_Data.MaxShield, 0, 0));
								_chainMaxTopPosition = _chainTopPosition;
							}
							else if (nCurTime < PULL_BACK_TRIGGLE_TIME)
							{
								// The chain is spawned once per throw at the arm bone and parented
								// to it. The shift vector is mirrored for non-player-side NPCs.
								if (_chains == null && _currentState != DIE_STATE)
								{
									_chains = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("NPC/NPC_140_Chains") as GameObject);
									if (IsBoss())
									{
										_chains.transform.localScale *= BOSS_SCALEF_RATIO;
									}
									_chainMinTopPosition = _npcTransform.Find("Body/UpBody/FrontArm/FrontArmDown/BackChain/FrontChain").position;
									_chainTopPosition = _chainMinTopPosition;
									Vector3 shiftVec = CHIAN_SHIFT_VEC;
									if (!IsPlayer())
									{
										shiftVec.x = -shiftVec.x;
									}
									_chains.transform.position = _chainTopPosition + shiftVec;
									_chains.transform.parent = _npcTransform.Find("Body/UpBody/FrontArm/FrontArmDown/BackChain/FrontChain");
									if (!_soundList[ChainSoundIndex].isPlaying)
									{
										PlaySound(ChainSoundIndex);
									}
								}
								// The tip extends only while nobody is being pulled; after a latch
								// it stays at the target's x.
								if (RuntimeServices.EqualityOperator(_attackTarget as BasicPlayer, null) || !(_attackTarget as BasicPlayer).IsBeingPulled())
								{
									// t = 1 - (backTrigger - now) / throwTime puts the tip at full
									// reach exactly at the pull-back trigger. For example, trigger
									// 1.5, throw 1.0 and now 1.0 give t = 0.5. Vector3.Lerp clamps
									// an earlier negative t to the start point.
									_chainTopPosition = Vector3.Lerp(_chainMinTopPosition, _chainMinTopPosition + new Vector3(!IsPlayer() ? PULL_MAX_DISTANCE : -PULL_MAX_DISTANCE, 0, 0), 1 - (PULL_BACK_TRIGGLE_TIME - nCurTime) / PULL_THROW_TIME);
									_chainMaxTopPosition = _chainTopPosition;
								}
							}
							else if (nCurTime >= PULL_BACK_TRIGGLE_TIME && nCurTime < PULL_BACK_TRIGGLE_TIME + PULL_BACK_TIME)
							{
								// Retracts from the furthest reached point back to the arm over
								// PULL_BACK_TIME.
								_chainTopPosition = Vector3.Lerp(_chainMaxTopPosition, _chainMinTopPosition, 1 - (PULL_BACK_TRIGGLE_TIME + PULL_BACK_TIME - nCurTime) / PULL_BACK_TIME);
							}
							else if (nCurTime >= PULL_BACK_TRIGGLE_TIME + PULL_BACK_TIME && _chains != null)
							{
								UnityEngine.Object.Destroy(_chains);
								_chains = null;
							}
						}
					}
				}
			}
		}
		else if (nState == STOP_STATE)
		{
			UpdateAttackWindup();
			_currentStateTimeLeft -= Time.deltaTime;
			if (_currentStateTimeLeft < 0)
			{
				// With empty HP the NPC stays in the stop state rather than returning to attack.
				if (!_HP.IsEmpty())
				{
					_currentState = ATTACK_STATE;
				}
			}
			if (_chains != null)
			{
				UnityEngine.Object.Destroy(_chains);
				_chains = null;
			}
		}
		else if (nState == DIE_STATE)
		{
			UpdateDie();
			_currentStateTimeLeft -= Time.deltaTime;
			// The death flasher starts once, when the remaining time falls to
			// NPCData.ShadowTotalBlur.
			if (_currentStateTimeLeft <= NPCData.ShadowTotalBlur)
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
		if (_chains != null)
		{
			// For example, a tip 6 units from the arm with CHAIN_LENGTH 2 gives an x scale of 3.
			float cLength = Mathf.Abs(_chainTopPosition.x - _chainMinTopPosition.x) / CHAIN_LENGTH;
			Vector3 sca = _chains.transform.localScale;
			sca.x = cLength;
			_chains.transform.localScale = sca;
			Mesh mesh = ((MeshFilter)_chains.GetComponent(typeof(MeshFilter))).mesh;
			Vector2[] a = mesh.uv;
			// Setting the u coordinate to the x/z scale ratio tiles the texture along the chain
			// instead of stretching it. MeshFilter.mesh returns this object's own mesh instance,
			// so only this chain changes.
			a[1].x = _chains.transform.localScale.x / _chains.transform.localScale.z;
			if (GlobalVars.RemoteHpBarMode == GlobalVars.HpBarModeSmall)
			{
				a[3].x = a[1].x;
			}
			else
			{
				a[2].x = a[1].x;
			}
			mesh.uv = a;
		}
	}

	/// <summary>
	/// While an attack is in progress, it flips the x scale to face the target, counts down
	/// ATTACK_TIME, then applies the hit and rearms the cooldown. Otherwise it starts an attack
	/// once the target is within reach.
	/// </summary>
	protected virtual  void UpdateAttackWindup()
	{
		if (!HasAttackTarget())
		{
			return;
		}
		Vector3 attackTargetPosition = _attackTarget.GetPosition();
		if (_inCurrentAttack)
		{
			if (attackTargetPosition.x - _npcTransform.position.x > 0)
			{
				// A target to the right (positive x difference) needs a negative x scale; the
				// magnitude is taken from z so flipping keeps the size.
				if (_npcTransform.localScale.x > 0)
				{
					Vector3 scale = _npcTransform.localScale;
					scale.x = -_npcTransform.localScale.z;
					_npcTransform.localScale = scale;
				}
			}
			else if (attackTargetPosition.x - _npcTransform.position.x < 0)
			{
				if (_npcTransform.localScale.x < 0)
				{
					Vector3 scale = _npcTransform.localScale;
					scale.x = _npcTransform.localScale.z;
					_npcTransform.localScale = scale;
				}
			}
			_attackTimeLeft -= Time.deltaTime;
			if (_attackTimeLeft <= 0)
			{
				OnAttack();
				ApplyAttack();
				ResetAttackFlags();
				_inCurrentAttack = false;
				_attackTimeLeft = 0;
				_attackCDTimeLeft = ATTACK_CD_TIME;
			}
			return;
		}
		else if (_attackCDTimeLeft != ATTACK_CD_TIME)
		{
			// The z distance is weighted by VERTICAL_DISTANCE_FACTOR, so the reach forms an ellipse
			// rather than a circle.
			if (Vector2.Distance(new Vector2(0, 0), new Vector2(attackTargetPosition.x - _npcTransform.position.x, (attackTargetPosition.z - _npcTransform.position.z) * VERTICAL_DISTANCE_FACTOR)) < ATTACK_JUDGE_RANGE + _attackTarget.GetRadius())
			{
				_inCurrentAttack = true;
				_attackTimeLeft = ATTACK_TIME;
				// Zeroing the cooldown marks an attack in progress until it lands and resets the
				// cooldown to ATTACK_CD_TIME.
				_attackCDTimeLeft = 0;
			}
		}
	}

	/// <summary>
	/// Picks where to walk: the attack target, else the level's player. A sheep buff replaces this
	/// with an offset from the NPC's own position, and movement itself is left to CollisionManager.
	/// </summary>
	protected virtual  void UpdateMoveTarget()
	{
		if (IsDisabled())
		{
			return;
		}
		Vector3 targetPosition = _npcTransform.position;
		if (HasAttackTarget())
		{
			targetPosition = _attackTarget.GetPosition();
		}
		else
		{
			if (IsCharmed())
			{
				targetPosition = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
			}
			else
			{
				targetPosition = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
			}
		}
		if (HasSheepBuff())
		{
			targetPosition = _npcTransform.position + _sheepPosition;
		}
		else if (IsDisabled())
		{
			targetPosition = _npcTransform.position + _blindPosition;
		}
		CollisionManager.MoveNpcTowards(this, targetPosition);
	}

	/// <summary>
	/// Only computes knockback here. The value is scaled by the resistance ratios and truncated to
	/// an int. For example, 10 at a combined ratio of 0.5 gives 5, and angle 0 adds 5 to the x
	/// retreat. A pulling or dying NPC takes no knockback.
	/// </summary>
	public override  void TakeDamage(int value, float attackAngleZ)
	{
		int nHarmValue = value;
		if (!_HP.IsEmpty())
		{
			nHarmValue = (int)(nHarmValue * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), GetNpcType())));
			if (_currentState != DIE_STATE && _currentState != PullStateId)
			{
				_currentState = ATTACK_STATE;
				if (_inCurrentAttack)
				{
					_inCurrentAttack = false;
					ResetAttackFlags();
				}
				_retreatDistanceX += nHarmValue * Mathf.Cos(attackAngleZ);
				_retreatDistanceZ += nHarmValue * Mathf.Sin(attackAngleZ);
				_retreatHit = true;
			}
		}
	}

	protected virtual  void ApplyAttack()
	{
		// Passes the attack target and a fixed tag set to InteractiveManager, which resolves the
		// interaction.
		InteractiveManager.ApplyInteraction(this, _attackTarget as Combat.IAttackerUnit, new int[] { InteractiveManager.Tag01, InteractiveManager.Tag12, InteractiveManager.Tag29, InteractiveManager.Tag30, InteractiveManager.Tag31, InteractiveManager.Tag33, InteractiveManager.Tag41 });
	}

	public override  bool CanStartAttack()
	{
		return base.CanStartAttack();
	}

	public override  void ResetAttackFlags()
	{
		base.ResetAttackFlags();
	}

	/// <summary>
	/// A pull in progress is cancelled on the dragged player before the chain is removed and base
	/// death runs.
	/// </summary>
	protected override  void HandleDeath(bool passive, bool hitByItem)
	{
		if (_currentState == PullStateId)
		{
			if (_attackTarget as BasicPlayer is BasicPlayer)
			{
				if ((_attackTarget as BasicPlayer).IsBeingPulled())
				{
					(_attackTarget as BasicPlayer).CancelPull();
				}
			}
		}
		if (_chains != null)
		{
			UnityEngine.Object.Destroy(_chains);
			_chains = null;
		}
		base.HandleDeath(passive, hitByItem);
		if (!IsBusy())
		{
			float dieRandomRatio = UnityEngine.Random.value;
			// A random value of 0.55 or more picks the first die animation, about 45% of the time.
			// _notDieDramatically always forces the second.
			int dieState = dieRandomRatio >= 0.55f ? BaseNPCG.FirstDerivedState : BaseNPCG.SecondDerivedState;
			if (_notDieDramatically)
			{
				dieState = BaseNPCG.SecondDerivedState;
			}
			_npcAnimator.SetInteger("State", dieState);
		}
	}

	public override  void ApplyHit(Combat.IHitInfoProvider attacker)
	{
		// Hits are ignored entirely while pulling.
		if (_currentState != PullStateId)
		{
			base.ApplyHit(attacker);
		}
	}

	public virtual  float GetAttackCdScale()
	{
		return PossiveGeneralLogicDataV2.PanelMarginLeft;
	}

	public virtual  float GetPullCdScale()
	{
		return PossiveGeneralLogicDataV2.IconSizeSmall;
	}

	public virtual  float GetBornCdScale()
	{
		return PossiveGeneralLogicDataV2.FadeOutDuration;
	}

	public virtual  float GetRetreatScale()
	{
		return PossiveGeneralLogicDataV2.HudSpacing;
	}

	public virtual  float GetDieScale()
	{
		return PossiveGeneralLogicDataV2.TooltipWidth;
	}

	public virtual  float GetHitScale()
	{
		return PossiveGeneralLogicDataV2.TransitionDelay;
	}
}
