/*
 * Runs a boss enemy: the constructor loads its particle effects, sounds and flashers, ResetState
 * builds its AI and picks its opening state, and UpdateSpecialBehavior maps the animator's current
 * clip to per-frame work. Attacks are a normal swipe, a line strike that moves the boss to its
 * target, a fan of sword waves and a shrinking seal area, each started by a public method such as
 * OnNormalAttack, OnStrike, LaunchWaves or CastSeal. Hits go through InteractiveManager, which
 * reads GetReach and GetAttackInfo back; both pick their values from _attackTempID, which is set
 * only around each interaction call.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Combat;
using UnityEngine;

[Serializable]
public class NPC_370_Girl : BaseWorldBoss, IReloadable, ITargetable
{
	/// <summary>
	/// Effects are loaded before sounds and flashers so that every particle field is filled by the
	/// time any Show or Play method can run.
	/// </summary>
	public NPC_370_Girl(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
		List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
		: base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID, MonoBasicLevel.levelManager.GetDesignLevelIndex())
	{
		this.LoadEffects();
		this.InitSounds();
		this.InitFlashers();
	}

	protected int NPC_TYPE;

	/// <summary>
	/// Seconds left until the next blink face; counted down only while the Run clip is playing.
	/// </summary>
	protected float _flapEyeLeftTime;

	/// <summary>
	/// Animator speed restored on entering the Run clip, which undoes the 999 speed-up applied to
	/// attack clips.
	/// </summary>
	protected float DEFULT_ANI_PLAY_SPEED;

	protected GameObject _strikeLineParticle;

	protected GameObject _strikeLightParticle;

	protected GameObject _bornParticle;

	protected GameObject _chantingParticle;

	protected GameObject _skillNormalEffect;

	protected SafeFloat _normalAttackValue;

	protected SafeFloat _normalAttackRange;

	protected SafeFloat _normalRetreatDistance;

	protected SafeFloat _strikeAttackValue;

	protected SafeFloat _strikeAttackRange;

	protected SafeFloat _strikeRetreatDistance;

	protected SafeFloat _strikeMaxDistance;

	protected SafeFloat _strikeCurrentHPAttackRatio;

	protected SafeInt _waveNum;

	protected SafeFloat _waveMaxAngle;

	protected SafeFloat _waveSpeed;

	protected SafeFloat _waveMinSpeed;

	protected SafeFloat _waveRange;

	protected SafeFloat _waveAttackValue;

	protected SafeFloat _waveRetreatDistance;

	protected SafeFloat _waveCurrentHPAttackRatio;

	protected float WAVE_CAMERA_SHAKE_TIME;

	protected float WAVE_CAMERA_SHAKE_RANGE;

	protected SafeFloat _sealMinRadius;

	protected SafeFloat _sealMaxRadius;

	protected SafeFloat _sealShrinkSpeed;

	protected SafeFloat _imprisonTime;

	protected SafeFloat _hardSkinDamageReduce;

	/// <summary>
	/// Selects which attack GetReach and GetAttackInfo describe: State4 for the normal attack,
	/// State5 for the strike, anything else for nothing.
	/// </summary>
	protected int _attackTempID;

	[NonSerialized]
	protected static float FlapEyeMaxInterval = 5f;

	[NonSerialized]
	protected static int StrikeLineHeight = 100;

	[NonSerialized]
	protected static int StrikeLineDepthOffset = -10;

	[NonSerialized]
	protected static int StrikeLineDistance = 500;

	[NonSerialized]
	protected static int StrikeLightOffsetX = -50;

	[NonSerialized]
	protected static int StrikeLightOffsetY = 75;

	[NonSerialized]
	protected static int StrikeLightOffsetZ = -10;

	/// <summary>
	/// Returned by GetReloadTime.
	/// </summary>
	[NonSerialized]
	protected static SafeFloat HardSkinReduceRatio = new SafeFloat(0.2f);

	/// <summary>
	/// These four values are passed to PlaySound as sound selectors, not used as animator states in
	/// this class.
	/// </summary>
	[NonSerialized]
	protected static int NormalAttackEndState = 4;

	[NonSerialized]
	protected static int StrikeLineState = 5;

	[NonSerialized]
	protected static int BornState = 6;

	[NonSerialized]
	protected static int StrikeLightState = 7;

	/// <summary>
	/// Each sound prefab is instantiated and its AudioSource is set to play once; the four are
	/// appended to _soundList in the order claw, strike, seal begin, strike flash.
	/// </summary>
	protected virtual void InitSounds()
	{
		AudioSource component = ((GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset(AudioData.Npc370GirlClawSound) as GameObject))).GetComponent(typeof(AudioSource)) as AudioSource;
		component.loop = false;
		this._soundList.Add(component);
		AudioSource component2 = ((GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset(AudioData.Npc370GirlStrikeSound) as GameObject))).GetComponent(typeof(AudioSource)) as AudioSource;
		component2.loop = false;
		this._soundList.Add(component2);
		AudioSource component3 = ((GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset(AudioData.Npc370GirlSealBeginSound) as GameObject))).GetComponent(typeof(AudioSource)) as AudioSource;
		component3.loop = false;
		this._soundList.Add(component3);
		AudioSource component4 = ((GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset(AudioData.Npc370GirlStrikeFlashSound) as GameObject))).GetComponent(typeof(AudioSource)) as AudioSource;
		component4.loop = false;
		this._soundList.Add(component4);
	}

	/// <summary>
	/// A fresh NPC_370_Girl_AI replaces any earlier one on each reset, so skill progress does not
	/// carry over. When bBirthDirectly is false the boss waits in IdleState for that state's
	/// interval and plays its born effect and sound; when true the animator is sent straight to
	/// MoveState and no effect plays.
	/// </summary>
	protected override void ResetState(bool bBirthDirectly)
	{
		this._speedX = 0;
		this._speedZ = 0;
		this._retreatDistanceX = 0;
		this._retreatDistanceZ = 0;
		this._bossAI = new NPC_370_Girl_AI(this);
		MonoNPC370GirlScript monoNPC370GirlScript = this._npcView.GetComponent(typeof(MonoNPC370GirlScript)) as MonoNPC370GirlScript;
		monoNPC370GirlScript.InitState(this);
		if (!bBirthDirectly)
		{
			this._currentState = BaseBoss.IdleState;
			this._currentStateTimeLeft = BOSS_STATE_TIME_INTERVAL[BaseBoss.IdleState];
			this.PlayBornEffect();
			this.PlaySound(NPC_370_Girl.BornState);
		}
		else
		{
			this._bossAnimator.SetInteger("State", BaseBoss.MoveState);
			this._currentState = BaseBoss.MoveState;
		}
	}

	/// <summary>
	/// CreateHPBar runs while the transform has its normal scale; afterwards the model is scaled to
	/// zero, so it stays invisible until its scale is set again.
	/// </summary>
	public override void PrepareBoss()
	{
		this._npcTransform.localScale = Vector3.one * this._originLocalScale;
		this._faceMgr.SwitchFace(CharacterFaceData.FaceOptionA1);
		this.CreateHPBar();
		this._npcTransform.localScale = Vector3.zero;
	}

	protected virtual void InitFlashers()
	{
		this._hitFlasher.Reset();
		this._dieFlasher.Reset();
	}

	/// <summary>
	/// Moves the born particle to the boss's current position before playing it, because the single
	/// instance is reused.
	/// </summary>
	protected override void PlayBornEffect()
	{
		this._bornParticle.transform.position = base.GetPosition();
		this._bornParticle.particleSystem.Play();
	}

	/// <summary>
	/// Empty override; being hit by a player causes no reaction here.
	/// </summary>
	public virtual void OnHitByPlayer(bool beHit, float speed, int damageType, float triggeredTime, BasicPlayer atker)
	{
	}

	protected override void UpdateRetreat()
	{
	}

	/// <summary>
	/// Always false, so callers never wait on a born animation for this boss.
	/// </summary>
	public override bool IsBornAnimationPlaying()
	{
		return false;
	}

	/// <summary>
	/// The skill name is used as an animator integer parameter name, so it must match a parameter
	/// on the controller.
	/// </summary>
	public override void AddSkillByName(string propertyName, int value)
	{
		this._bossAnimator.SetInteger(propertyName, value);
	}

	/// <summary>
	/// Reads the animator's layer-0 state on each update and acts by clip. Born, Die and the first
	/// Chop stages do nothing. An unknown clip throws, so every clip in the controller must appear
	/// here.
	/// </summary>
	protected override void UpdateSpecialBehavior()
	{
		int nameHash = this._bossAnimator.GetCurrentAnimatorStateInfo(0).nameHash;
		if (nameHash == Animator.StringToHash("BaseLayer.NPC_370Born0") || nameHash == Animator.StringToHash("BaseLayer.NPC_370Born"))
		{
			return;
		}
		if (nameHash == Animator.StringToHash("BaseLayer.NPC_370Die"))
		{
			return;
		}
		// While running, the animator's OnHit flag mirrors _onHit and a hit switches to face A3.
		if (nameHash == Animator.StringToHash("BaseLayer.NPC_370Run"))
		{
			this._bossAnimator.speed = this.DEFULT_ANI_PLAY_SPEED;
			if (this._onHit)
			{
				this._bossAnimator.SetBool("OnHit", true);
				this._faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
			}
			else
			{
				this._bossAnimator.SetBool("OnHit", false);
			}
			// The timer counts down only while it is non-negative. Once it goes below zero it is
			// reset to a random value in [0, 5) and the blink face is shown; for example 0.01
			// minus a 0.02 frame gives -0.01, which triggers the reset.
			if (!(this._flapEyeLeftTime < 0f))
			{
				this._flapEyeLeftTime -= Time.deltaTime;
			}
			if (this._flapEyeLeftTime < 0f)
			{
				this._flapEyeLeftTime = UnityEngine.Random.value * NPC_370_Girl.FlapEyeMaxInterval;
				this._faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
			}
			return;
		}
		// If logic has already returned to MoveState, speed 999 makes the attack clip finish
		// almost at once; otherwise, unless dying, the animator is asked to go to MoveState.
		if (nameHash == Animator.StringToHash("BaseLayer.NPC_370Claw") || nameHash == Animator.StringToHash("BaseLayer.NPC_370Po"))
		{
			if (this._currentState == BaseBoss.MoveState)
			{
				this._bossAnimator.speed = 999f;
			}
			else if (this._currentState != BaseBoss.DyingState)
			{
				this._bossAnimator.SetInteger("State", BaseBoss.MoveState);
			}
			return;
		}
		if (nameHash == Animator.StringToHash("BaseLayer.NPC_370ChopStage1") || nameHash == Animator.StringToHash("BaseLayer.NPC_370ChopStageKeep") || nameHash == Animator.StringToHash("BaseLayer.NPC_370ChopStage2"))
		{
			return;
		}
		// Same handling as the claw clip, but the switch to MoveState waits until less than 1.5
		// seconds of the current state remain.
		if (nameHash == Animator.StringToHash("BaseLayer.NPC_370ChopStage3"))
		{
			if (this._currentState == BaseBoss.MoveState)
			{
				this._bossAnimator.speed = 999f;
			}
			else if (this._currentStateTimeLeft < 1.5f && this._currentState != BaseBoss.DyingState)
			{
				this._bossAnimator.SetInteger("State", BaseBoss.MoveState);
			}
			return;
		}
		// Seal clips use the same rule with a 1.3 second threshold.
		if (nameHash == Animator.StringToHash("BaseLayer.NPC_370Seal1") || nameHash == Animator.StringToHash("BaseLayer.NPC_370Seal2") || nameHash == Animator.StringToHash("BaseLayer.NPC_370Seal3"))
		{
			if (this._currentState == BaseBoss.MoveState)
			{
				this._bossAnimator.speed = 999f;
			}
			else if (this._currentStateTimeLeft < 1.3f && this._currentState != BaseBoss.DyingState)
			{
				this._bossAnimator.SetInteger("State", BaseBoss.MoveState);
			}
			return;
		}
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	/// <summary>
	/// The z difference is scaled by BaseNPC.hjb before the planar distance is taken. For example
	/// dx 3 and scaled dz 4 give 5, which counts as evasion if it is below BaseNPC.hjc plus the
	/// target's radius. With no target the result is false.
	/// </summary>
	protected override bool IsInEvasion()
	{
		bool result;
		if (this.HasAttackTarget())
		{
			Vector3 position = this._attackTarget.GetPosition();
			float num = position.x - this._npcTransform.position.x;
			float num2 = (position.z - this._npcTransform.position.z) * BaseNPC.hjb;
			float num3 = Mathf.Sqrt(num * num + num2 * num2);
			result = (num3 < BaseNPC.hjc + this._attackTarget.GetRadius());
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Empty override; death needs no extra handling here.
	/// </summary>
	protected override void HandleDeath(bool playEffect, bool beKnockback)
	{
	}

	/// <summary>
	/// The skill updates only if TryStartAction accepts its id and action time; a refused start
	/// leaves the skill untouched.
	/// </summary>
	public override void AddSkill(BaseBossSkill skill)
	{
		if (this.TryStartAction(skill.GetSkillId(), skill.GetActionTime()))
		{
			skill.Update();
		}
	}

	/// <summary>
	/// Clears attack and hit flags. The boss goes back to MoveState with that state's full interval
	/// only while HP remains and it is not already dying.
	/// </summary>
	public override void OnDeathEnd()
	{
		this._inCurrentAttack = false;
		this._attackTimeLeft = 0;
		this._onHit = false;
		if (!this._HP.IsEmpty() && this._currentState != BaseBoss.DyingState)
		{
			this._currentState = BaseBoss.MoveState;
			this._currentStateTimeLeft = BOSS_STATE_TIME_INTERVAL[BaseBoss.MoveState];
		}
	}

	protected override void UpdateNpcBase()
	{
		// A target that is a living player is kept rather than replaced. Any other case looks up a
		// new target every update.
		if (!RuntimeServices.EqualityOperator(this._attackTarget, null))
		{
			IAttackerUnit attackerUnit = this._attackTarget as IAttackerUnit;
			if (attackerUnit.IsAlive())
			{
				IAttackerUnit targetUnit = this._attackTarget as IAttackerUnit;
				if (EntityClassifier.IsOfClass(targetUnit.GetClass(), EntityData.PlayerType))
				{
					return;
				}
			}
		}
		// Reached when there is no target, the target is dead, or it is not a player.
		this._attackTarget = MonoBasicLevel.levelManager.GetPlayer();
	}

	/// <summary>
	/// The x scale is negated rather than set to a sign, so each call where "target is to the
	/// right" equals IsPlayer() flips the facing again.
	/// </summary>
	public override void FaceAttackTarget()
	{
		if (this.GetAttackTarget().GetPosition().x - this.GetPosition().x > 0f == this.IsPlayer())
		{
			float num = -this.GetTransform().localScale.x;
			Vector3 vector = this.GetTransform().localScale;
			float num2 = num;
			vector.x = num2;
			this.GetTransform().localScale = vector;
		}
	}

	/// <summary>
	/// Destroys the five particle objects made in LoadEffects before the base cleanup.
	/// </summary>
	public override void Cleanup()
	{
		UnityEngine.Object.Destroy(this._skillNormalEffect);
		UnityEngine.Object.Destroy(this._strikeLineParticle);
		UnityEngine.Object.Destroy(this._strikeLightParticle);
		UnityEngine.Object.Destroy(this._bornParticle);
		UnityEngine.Object.Destroy(this._chantingParticle);
		base.Cleanup();
	}

	/// <summary>
	/// Each effect is created only while its field is null, so repeated calls make no duplicates.
	/// Materials get render queue BaseRenderQueue or BaseRenderQueue + 10; the higher queue is
	/// drawn later, so those parts render over the rest.
	/// </summary>
	protected virtual void LoadEffects()
	{
		if (this._skillNormalEffect == null)
		{
			this._skillNormalEffect = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset("Effect/PureParticle/NPC_370GirlNormal") as GameObject));
			this._skillNormalEffect.renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue + 10;
		}
		if (this._strikeLineParticle == null)
		{
			this._strikeLineParticle = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset("Effect/PureParticle/NPC_370StrikeLine") as GameObject));
			this._strikeLineParticle.transform.renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue + 10;
			this._strikeLineParticle.transform.Find("Flare").renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue + 10;
			this._strikeLineParticle.transform.Find("Flare/Flare").renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue + 10;
		}
		if (this._strikeLightParticle == null)
		{
			this._strikeLightParticle = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset("Effect/PureParticle/NPC_370StrikeLight") as GameObject));
			this._strikeLightParticle.transform.renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue + 10;
			this._strikeLightParticle.transform.Find("Spark").renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue + 10;
		}
		if (this._bornParticle == null)
		{
			this._bornParticle = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset("Effect/PureParticle/NPC_370GirlBorn") as GameObject));
			this._bornParticle.renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue;
			this._bornParticle.transform.Find("Glow01").renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue + 10;
			this._bornParticle.transform.Find("Glow02").renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue + 10;
			this._bornParticle.transform.Find("AuraCircle2").renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue;
			this._bornParticle.transform.Find("Glow03").renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue;
			this._bornParticle.transform.Find("Circle").renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue;
		}
		if (this._chantingParticle == null)
		{
			this._chantingParticle = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset("Effect/PureParticle/NPC_370GirlChanting") as GameObject));
			this._chantingParticle.transform.renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue;
			this._chantingParticle.transform.Find("Glow01").renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue;
			this._chantingParticle.transform.Find("Glow02").renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue;
			this._chantingParticle.transform.Find("AuraCircle2").renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue;
			this._chantingParticle.transform.Find("Glow03").renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue;
			this._chantingParticle.transform.Find("Circle").renderer.materials[0].renderQueue = ParticleData.BaseRenderQueue;
		}
	}

	/// <summary>
	/// Marks the normal attack in _attackTempID for the length of InteractAllByTags, so hit queries
	/// made during that call read the normal range, damage and retreat.
	/// </summary>
	public virtual void NormalAttack()
	{
		int[] playerTags = EntityData.PlayerTags;
		this._attackTempID = NPC_370_Girl_Data.State4;
		List<IAttackerUnit> list = InteractiveManager.InteractAllByTags(this, playerTags, new int[]
		{
			InteractiveManager.Tag01
		});
		this._attackTempID = 0;
	}

	/// <summary>
	/// The hit direction is the atan2 angle from the boss to the target in the x–z plane, and the
	/// reach is _strikeMaxDistance, negated when IsPlayer() is true.
	/// </summary>
	public virtual void StrikeTo(Vector3 targetPosition)
	{
		NPC_370_Girl npc_370_Girl = this;
		if (this._strikeLightParticle != null)
		{
			this._strikeLightParticle.transform.particleSystem.Stop();
		}
		int[] playerTags = EntityData.PlayerTags;
		float num = (float)Math.Atan2((double)(targetPosition.z - this._npcTransform.position.z), (double)(targetPosition.x - this._npcTransform.position.x));
		float distance = (float)(((!this.IsPlayer()) ? 1 : -1) * this._strikeMaxDistance.value);
		// _attackTempID is set only for the length of the InteractAll call, so GetReach and
		// GetAttackInfo, which read it during that call, return strike values. It is reset to 0
		// afterwards, so later queries return zero range and damage.
		this._attackTempID = NPC_370_Girl_Data.State5;
		List<IAttackerUnit> list = InteractiveManager.InteractAll(this, num, distance, playerTags, new int[]
		{
			InteractiveManager.Tag01,
			InteractiveManager.Tag45,
			InteractiveManager.Tag48
		});
		this._attackTempID = 0;
		// The target is clamped to the level first. ShowStrikeLine runs before SetPosition because
		// it measures the line from the boss's old position.
		Vector3 vector = MonoBasicLevel.levelManager.ClampPosition(targetPosition);
		npc_370_Girl.ShowStrikeLine(vector);
		this.SetPosition(vector);
	}

	/// <summary>
	/// Places the line particle 500 units past the landing point along the travel direction, raises
	/// it by 100 and shifts z by -10. If the landing point equals the current position the
	/// direction normalizes to zero, so the particle sits at the landing point.
	/// </summary>
	private void ShowStrikeLine(Vector3 position)
	{
		if (this._strikeLineParticle == null)
		{
			return;
		}
		Vector3 b = this.GetPosition();
		Vector3 vector = position - b;
		Vector3 rhs = vector;
		Transform transform = this._strikeLineParticle.transform;
		Vector3 lhs = position;
		float rhs2 = (float)NPC_370_Girl.StrikeLineDistance;
		Vector3 normalized = rhs.normalized;
		Vector3 b2 = rhs2 * normalized;
		transform.position = lhs + b2;
		Transform transform2 = this._strikeLineParticle.transform;
		Vector3 position2 = transform2.position;
		float y = position2.y + (float)NPC_370_Girl.StrikeLineHeight;
		Vector3 position3 = this._strikeLineParticle.transform.position;
		float y2 = y;
		position3.y = y2;
		this._strikeLineParticle.transform.position = position3;
		Transform transform3 = this._strikeLineParticle.transform;
		Vector3 position4 = transform3.position;
		float z = position4.z + (float)NPC_370_Girl.StrikeLineDepthOffset;
		Vector3 position5 = this._strikeLineParticle.transform.position;
		float z2 = z;
		position5.z = z2;
		this._strikeLineParticle.transform.position = position5;
		int num;
		// The rotation is the angle between the x axis and the travel vector's x–y part, made
		// negative when y is zero or upward.
		if (rhs.y >= 0f)
		{
			num = -1;
		}
		else
		{
			num = 1;
		}
		Vector3 eulerAngles = new Vector3((float)num * Vector2.Angle(new Vector2(1f, 0f), new Vector2(rhs.x, rhs.y)), 90f, 0f);
		Quaternion localRotation = this._strikeLineParticle.transform.localRotation;
		Quaternion quaternion = localRotation;
		quaternion.eulerAngles = eulerAngles;
		this._strikeLineParticle.transform.localRotation = quaternion;
		ParticleSystem particleSystem = this._strikeLineParticle.transform.particleSystem;
		particleSystem.Play();
		this.PlaySound(NPC_370_Girl.StrikeLineState);
	}

	public override int GetReach()
	{
		int num = 0;
		int num2 = this._attackTempID;
		// GetReach returns the reach of whichever attack is being resolved, and 0 when no attack
		// is active.
		if (num2 == NPC_370_Girl_Data.State5)
		{
			num = (int)this._strikeAttackRange.value;
		}
		else if (num2 == NPC_370_Girl_Data.State4)
		{
			num = (int)this._normalAttackRange.value;
		}
		return num;
	}

	/// <summary>
	/// Damage and retreat come from the attack named by _attackTempID and are 0 for no attack. The
	/// angle is the atan2 from the boss to the target on x and z. The data is passed through
	/// DataLogicV2.ApplyAttackModifiers before it is returned.
	/// </summary>
	public override AttackData GetAttackInfo(IAttackerUnit target)
	{
		float attackValue = 0f;
		float retreatDistance = 0f;
		int num = this._attackTempID;
		if (num == NPC_370_Girl_Data.State5)
		{
			attackValue = this._strikeAttackValue.value;
			retreatDistance = this._strikeRetreatDistance.value;
		}
		else if (num == NPC_370_Girl_Data.State4)
		{
			attackValue = this._normalAttackValue.value;
			retreatDistance = this._normalRetreatDistance.value;
		}
		Vector3 vector = target.GetPosition();
		return DataLogicV2.ApplyAttackModifiers(new AttackData(this.GetNextCombo(), attackValue, this.IsPlayer(), true, retreatDistance, (float)Math.Atan2((double)(vector.z - this._npcTransform.position.z), (double)(vector.x - this._npcTransform.position.x)), 0, 0, 3, 0, 0, 1));
	}

	/// <summary>
	/// Always false, and Reload below is empty, so the reload cycle never fires for this boss.
	/// </summary>
	public virtual bool IsReloadReady()
	{
		return false;
	}

	public virtual float GetReloadTime()
	{
		return NPC_370_Girl.HardSkinReduceRatio.value;
	}

	public virtual void Reload()
	{
	}

	/// <summary>Whether the unit is right of the girl, so her hit throws it that way.</summary>
	public virtual bool IsTargetVisible(IAttackerUnit attacker)
	{
		return attacker.GetPosition().x > this.GetPosition().x;
	}

	/// <summary>
	/// Returns the strike's current-HP attack ratio.
	/// </summary>
	public virtual float GetDistance()
	{
		return this._strikeCurrentHPAttackRatio.value;
	}

	/// <summary>
	/// Always 0.
	/// </summary>
	public virtual float GetHeight()
	{
		return 0f;
	}

	/// <summary>
	/// Empty override; attacks are driven by the public event methods instead.
	/// </summary>
	protected override void UpdateAttack()
	{
	}

	/// <summary>
	/// The target position comes from the AI's State5 skill, which must be an NPC_370_Girl_Strike,
	/// or the cast yields null and the call fails. The strike is followed by a camera shake with
	/// time 0.2 and range 5, the same argument order LaunchWaves uses.
	/// </summary>
	public virtual void OnStrike()
	{
		NPC_370_Girl_Strike npc_370_Girl_Strike = (this._bossAI as NPC_370_Girl_AI).GetSkill(NPC_370_Girl_Data.State5) as NPC_370_Girl_Strike;
		this.StrikeTo(npc_370_Girl_Strike.GetTargetPosition());
		MonoBasicLevel.levelManager.GetMainCamera().Shake(0.2f, 5f);
	}

	/// <summary>
	/// Faces the target first, then places the swipe effect 15 units forward (-15 when IsPlayer()
	/// is true) and 115 units up. When IsPlayer() is true the texture is flipped vertically (scale
	/// -1, offset 1) and the particle start speed changes sign.
	/// </summary>
	public virtual void OnNormalAttack()
	{
		this.FaceAttackTarget();
		if (this._skillNormalEffect != null)
		{
			this._skillNormalEffect.transform.position = this.GetPosition();
			float num = this._skillNormalEffect.transform.position.x + ((!this.IsPlayer()) ? 15 : -15);
			Vector3 position = this._skillNormalEffect.transform.position;
			float num2 = num;
			position.x = num2;
			this._skillNormalEffect.transform.position = position;
			float num3 = this._skillNormalEffect.transform.position.y + 115f;
			Vector3 position2 = this._skillNormalEffect.transform.position;
			float num4 = num3;
			position2.y = num4;
			this._skillNormalEffect.transform.position = position2;
			if (this.IsPlayer())
			{
				this._skillNormalEffect.particleSystem.startSpeed = 0.01f;
				this._skillNormalEffect.renderer.material.SetTextureScale("_MainTex", new Vector2(1f, -1f));
				this._skillNormalEffect.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 1f));
			}
			else
			{
				this._skillNormalEffect.particleSystem.startSpeed = -0.01f;
				this._skillNormalEffect.renderer.material.SetTextureScale("_MainTex", new Vector2(1f, 1f));
				this._skillNormalEffect.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
			}
			this._skillNormalEffect.particleSystem.Play();
		}
		this.PlaySound(NPC_370_Girl.NormalAttackEndState);
	}

	/// <summary>
	/// Applies the swipe's damage, separately from OnNormalAttack, which only shows it.
	/// </summary>
	public virtual void OnNormalAttackHit()
	{
		this.NormalAttack();
	}

	public virtual void ShowFaceA()
	{
		this._faceMgr.SwitchFace(NPC_370_Girl_Data.IdA);
	}

	public virtual void ShowFaceB()
	{
		this._faceMgr.SwitchFace(NPC_370_Girl_Data.IdB);
	}

	public virtual void ShowDefaultFace()
	{
		this._faceMgr.SwitchFace(CharacterFaceData.FaceOptionA1);
	}

	/// <summary>
	/// Tells the AI the State5 strike skill is done so another action can start.
	/// </summary>
	public virtual void OnStrikeEnd()
	{
		(this._bossAI as NPC_370_Girl_AI).FinishSkill(NPC_370_Girl_Data.State5);
	}

	/// <summary>
	/// The waves fan evenly from +_waveMaxAngle to -_waveMaxAngle. For example 5 waves with a max
	/// angle of 30 give a step of 60 / 4 = 15 and angles 30, 15, 0, -15, -30. Both speeds are
	/// negated when IsPlayer() is true.
	/// </summary>
	public virtual void LaunchWaves()
	{
		MonoBasicLevel.levelManager.GetMainCamera().Shake(this.WAVE_CAMERA_SHAKE_TIME, this.WAVE_CAMERA_SHAKE_RANGE);
		float num = (float)this._waveMaxAngle.value * 2f / (float)(this._waveNum.value - 1);
		int num2 = 0;
		while (num2 < this._waveNum.value)
		{
			float num3 = (!this.IsPlayer()) ? ((float)this._waveSpeed.value) : ((float)(-(float)this._waveSpeed.value));
			float speed = (!this.IsPlayer()) ? ((float)this._waveMinSpeed.value) : ((float)(-(float)this._waveMinSpeed.value));
			float angle = (float)this._waveMaxAngle.value - (float)num2 * num;
			MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc370SwordWave(this.GetPosition(), num3, speed, angle, this._waveAttackValue.value, this._waveRange.value, this._waveRetreatDistance.value, this._waveCurrentHPAttackRatio.value, this, this.GetHitForce());
			num2++;
		}
	}

	/// <summary>
	/// The seal is always centered on the middle of the level bounds, not on the boss or a target;
	/// for example a left X of 0 and a right X of 1000 give an X of 500.
	/// </summary>
	public virtual void CastSeal()
	{
		float positionX = (MonoBasicLevel.levelManager.GetLeftX() + MonoBasicLevel.levelManager.GetRightX()) / 2f;
		float positionZ = (MonoBasicLevel.levelManager.GetLowerZ() + MonoBasicLevel.levelManager.GetUpperZ()) / 2f;
		MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc370ImprisonArea(positionX, positionZ, this._sealMinRadius.value, this._sealMaxRadius.value, this._sealShrinkSpeed.value, this._imprisonTime.value, this, this.GetHitForce());
	}

	/// <summary>
	/// Places the strike light at the boss offset by (-50, 75, -10) and plays the strike light
	/// sound. StrikeTo stops this particle when the strike lands.
	/// </summary>
	public virtual void ShowStrikeLight()
	{
		if (this._strikeLightParticle == null)
		{
			return;
		}
		this._strikeLightParticle.transform.position = this.GetPosition();
		float num = this._strikeLightParticle.transform.position.x + (float)NPC_370_Girl.StrikeLightOffsetX;
		Vector3 position = this._strikeLightParticle.transform.position;
		float num2 = num;
		position.x = num2;
		this._strikeLightParticle.transform.position = position;
		float num3 = this._strikeLightParticle.transform.position.y + (float)NPC_370_Girl.StrikeLightOffsetY;
		Vector3 position2 = this._strikeLightParticle.transform.position;
		float y = num3;
		position2.y = y;
		this._strikeLightParticle.transform.position = position2;
		float num4 = this._strikeLightParticle.transform.position.z + (float)NPC_370_Girl.StrikeLightOffsetZ;
		Vector3 position3 = this._strikeLightParticle.transform.position;
		float z = num4;
		position3.z = z;
		this._strikeLightParticle.transform.position = position3;
		this._strikeLightParticle.transform.particleSystem.Play();
		this.PlaySound(NPC_370_Girl.StrikeLightState);
	}

	/// <summary>
	/// Null-guarded like the other show and stop methods, so these calls do nothing if the effect
	/// is missing.
	/// </summary>
	public virtual void StopBornEffect()
	{
		if (this._bornParticle == null)
		{
			return;
		}
		this._bornParticle.particleSystem.Stop();
	}

	/// <summary>
	/// Chanting reuses the born sound selector alongside its own particle, which is moved to the
	/// boss's position each time.
	/// </summary>
	public virtual void ShowChanting()
	{
		if (this._chantingParticle == null)
		{
			return;
		}
		this._chantingParticle.transform.position = this.GetPosition();
		this._chantingParticle.transform.particleSystem.Play();
		this.PlaySound(NPC_370_Girl.BornState);
	}

	public virtual void StopChanting()
	{
		if (this._chantingParticle == null)
		{
			return;
		}
		this._chantingParticle.transform.particleSystem.Stop();
	}
}
