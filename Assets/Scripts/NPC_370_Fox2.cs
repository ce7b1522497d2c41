/*
 * Fox world boss that drives its attacks from animator state and spawns attack objects and effects
 * through the level's managers. Tuning values sit in SafeFloat fields and are passed unchanged
 * into the spawned pillar, burst, blast, fireball, stone and imprison objects.
 * UpdateSpecialBehavior reads the current animator clip each update: it plays the idle ear twitch,
 * pushes attack clips back toward MoveState, and throws on any clip it does not recognise. Earth
 * bursts are staged: _DoEarthBurst arms a randomly chosen pattern, and each UpdateEarthBurst call
 * spawns the waves whose casting time has passed. Body fire particles and the fire pillar are held
 * in fields so they can be replaced or destroyed later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Combat;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class NPC_370_Fox2 : BaseWorldBoss
{
	/// <summary>
	/// The extra base argument is the level manager's design level index, read at construction
	/// time.
	/// </summary>
	public NPC_370_Fox2(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
		List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
		: base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID, MonoBasicLevel.levelManager.GetDesignLevelIndex())
	{
	}

	protected int NPC_TYPE;

	protected float DEFULT_ANI_PLAY_SPEED;

	protected SceneWindObject _bodyParticleBack;

	protected SceneWindObject _bodyParticleFront;

	protected SceneWindObject _bodyParticleHandFire;

	protected SceneWindObject _bodyParticleLandFire;

	/// <summary>
	/// Selects the claw offset used by GetClawPosition: 1 and 2 shift the point, any other value
	/// leaves it at the boss position.
	/// </summary>
	protected int _clawingTag;

	protected SafeFloat _clawAttackValue;

	protected SafeFloat _clawAttackRange;

	protected SafeFloat _clawRetreatDistance;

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
	/// Seconds since the current earth burst pattern was armed; compared against each wave's
	/// casting time.
	/// </summary>
	protected float _earthBurstTime;

	/// <summary>
	/// Index of the next wave to spawn in the chosen pattern; -1 means no pattern is running.
	/// </summary>
	protected int _earthBurstIterate;

	protected List<NPC370EarthBurst> _earthBurst;

	/// <summary>
	/// Index into NPC_370_Fox2_Data.IterateInfos picked at random when a pattern is armed.
	/// </summary>
	protected int _earthBurstIterateType;

	protected SafeFloat _earthBurstAttackValue;

	protected SafeFloat _earthBurstAttackRange;

	protected SafeFloat _earthBurstRetreatDistance;

	protected float EARTH_BURST_CAMERA_SHAKE_TIME;

	protected float EARTH_BURST_CAMERA_SHAKE_RANGE;

	protected SafeFloat _sealMinRadius;

	protected SafeFloat _sealMaxRadius;

	protected SafeFloat _sealShrinkSpeed;

	protected SafeFloat _imprisonTime;

	/// <summary>
	/// Countdown to the next ear twitch in the standby clip; seeded in [0, EarsIntervalMax].
	/// </summary>
	protected float _earsLeftTime;

	protected bool _earsAniOn;

	protected SafeFloat _hardSkinDamageReduce;

	[NonSerialized]
	protected static float ClawSpacing = 10;

	[NonSerialized]
	protected static float ClawOffsetX = 100;

	[NonSerialized]
	protected static float ClawOffsetZ = 100;

	[NonSerialized]
	protected static int FireBallOffsetX = -350;

	[NonSerialized]
	protected static int FireBallOffsetZ = 10;

	[NonSerialized]
	protected static float StoneHeightOffset = 60;

	[NonSerialized]
	protected static Vector3 FirePillarOrigin = new Vector3(150f, -15f, 0f);

	[NonSerialized]
	protected static float EarsIntervalMax = 5f;

	/// <summary>
	/// These ids are passed to PlaySound by the attack methods below, so their values must match
	/// the sound setup.
	/// </summary>
	[NonSerialized]
	protected static int ClawState = 4;

	[NonSerialized]
	protected static int FireAttackState = 5;

	[NonSerialized]
	protected static int FirePillarState = 6;

	[NonSerialized]
	protected static int EarthBurstState = 7;

	[NonSerialized]
	protected static int SealState = 8;

	/// <summary>
	/// Builds a fresh AI bound to this boss and hands the boss to the view script before choosing
	/// the starting state.
	/// </summary>
	protected override void ResetState(bool fromBornAnimation)
	{
		_speedX = 0;
		_speedZ = 0;
		_retreatDistanceX = 0;
		_retreatDistanceZ = 0;
		_bossAI = new NPC_370_Fox2_AI(this);
		((MonoNPC370Fox2Script)_npcView.GetComponent(typeof(MonoNPC370Fox2Script))).InitState(this);
		// Without a born animation the boss starts idle with the idle timer; with one, animator
		// and logic both start in MoveState and the idle timer is left as it was.
		if (!fromBornAnimation)
		{
			_currentState = IdleState;
			_currentStateTimeLeft = BOSS_STATE_TIME_INTERVAL[IdleState];
			EnterDefaultState();
		}
		else
		{
			_bossAnimator.SetInteger("State", MoveState);
			_currentState = MoveState;
		}
		// Random.value lies in [0, 1], so the first ear twitch comes within 0 to 5 seconds.
		_earsLeftTime = UnityEngine.Random.value * EarsIntervalMax;
	}

	protected virtual void EnterDefaultState()
	{
	}

	protected override void HandleDeath(bool immediate, bool keepCount)
	{
	}

	public override void PrepareBoss()
	{
		_npcTransform.localScale = UnityEngine.Vector3.one * _originLocalScale;
		_npcTransform.localScale = UnityEngine.Vector3.zero;
	}

	protected virtual void _InitHitAndDieFlasher()
	{
		_hitFlasher.Reset();
		_dieFlasher.Reset();
	}

	protected override void UpdateNpcBase()
	{
		// Keeps the current target while it is a living player. In every other case the target is
		// refreshed from the level each update.
		if (_attackTarget != null && (_attackTarget as IAttackerUnit).IsAlive() && EntityClassifier.IsOfClass((_attackTarget as IAttackerUnit).GetClass(), EntityData._AI_PLAYER_TYPES))
		{
			return;
		}
		_attackTarget = MonoBasicLevel.levelManager.GetPlayer();
	}

	protected override void UpdateSpecialBehavior()
	{
		// Only layer 0 is read; the name hash picks which branch runs, and the checks are ordered
		// so born and death clips exit before anything else.
		AnimatorStateInfo animatorStateInfo = _bossAnimator.GetCurrentAnimatorStateInfo(0);
		int nameHash = animatorStateInfo.nameHash;
		if (nameHash == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox2Born") || nameHash == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox2Born1") || nameHash == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox2Born2") || nameHash == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox2Born3"))
		{
			return;
		}
		if (nameHash == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox2Die"))
		{
			return;
		}
		if (nameHash == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox2Standby"))
		{
			_bossAnimator.speed = DEFULT_ANI_PLAY_SPEED;
			// While the countdown is non-negative it ticks down and any raised Ears flag is
			// lowered, so the flag stays true for exactly one standby update.
			if (!(_earsLeftTime < 0))
			{
				_earsLeftTime -= UnityEngine.Time.deltaTime;
				if (_earsAniOn)
				{
					_bossAnimator.SetBool("Ears", false);
					_earsAniOn = false;
				}
			}
			// When the countdown drops below zero it is reseeded and Ears is raised; e.g. 0.01
			// left with a 0.02 s frame gives -0.01, which triggers here.
			if (!(_earsLeftTime >= 0))
			{
				_earsLeftTime = UnityEngine.Random.value * EarsIntervalMax;
				_bossAnimator.SetBool("Ears", true);
				_earsAniOn = true;
			}
			return;
		}
		if (nameHash == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox2Claw1") || nameHash == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox2Claw2") || nameHash == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox2KillerStone") || nameHash == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox2Punch") || nameHash == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox2Flame") || nameHash == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox2FireBall") || nameHash == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox2EarthBurst") || nameHash == UnityEngine.Animator.StringToHash("BaseLayer.NPC_370Fox2Seal"))
		{
			// An attack clip still playing after the logic state returned to MoveState is sped up
			// to 999 so it ends at once; otherwise, unless dying, the animator is told to go to
			// MoveState.
			if (_currentState == MoveState)
			{
				_bossAnimator.speed = 999;
			}
			else if (_currentState != DyingState)
			{
				_bossAnimator.SetInteger("State", MoveState);
			}
			return;
		}
		// Any clip not listed above is treated as an invalid state, so new animator states must be
		// added to one of these checks.
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	protected virtual void OnBeforeAttack()
	{
	}

	/// <summary>
	/// Instantiates a fire prefab, offsets the render queue of its FireFlare, Fire and Smoke
	/// children, attaches it to a named bone and registers it with the particle manager.
	/// </summary>
	private void _CreateParticle(ref SceneWindObject particle, string path, float renderQueueOffset, string parentName, UnityEngine.Vector3 localPosition)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(path) as GameObject);
		((Component)gameObject.transform.Find("FireFlare")).renderer.materials[0].renderQueue = (int)((float)ParticleData._RENDER_QUEUE_NORMAL + renderQueueOffset);
		((Component)gameObject.transform.Find("Fire")).renderer.materials[0].renderQueue = (int)((float)ParticleData._RENDER_QUEUE_NORMAL + renderQueueOffset);
		((Component)gameObject.transform.Find("Smoke")).renderer.materials[0].renderQueue = (int)((float)ParticleData._RENDER_QUEUE_NORMAL + renderQueueOffset);
		Transform transform = _npcTransform.Find(parentName);
		// If the bone is not found the particle is left unparented at its instantiated position
		// but is still wrapped and registered.
		if ((bool)transform)
		{
			gameObject.transform.parent = transform;
			gameObject.transform.localScale = UnityEngine.Vector3.one;
			Transform transform2 = gameObject.transform;
			float num = transform.position.x;
			float num2;
			// The x offset is mirrored by facing: parent at x 200 with localPosition.x -24 gives
			// 224 when not flipped and 176 when flipped.
			if (IsFlipped())
			{
				num2 = localPosition.x;
			}
			else
			{
				num2 = 0f - localPosition.x;
			}
			transform2.position = new UnityEngine.Vector3(num + num2, transform.position.y + localPosition.y, transform.position.z + localPosition.z);
		}
		particle = new SceneWindObject(gameObject);
		MonoBasicLevel.levelManager.GetParticleManager().AddSceneObject(particle);
	}

	/// <summary>
	/// The roar replaces the footstep slot, destroying the old clip's object first; the other clips
	/// are appended, so their positions depend on the list length beforehand and this order.
	/// </summary>
	protected virtual void LoadSoundEffects()
	{
		UnityEngine.AudioSource audioSource = (UnityEngine.AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxRoarSound) as GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
		audioSource.loop = false;
		UnityEngine.Object.Destroy((UnityEngine.Object)((Component)_soundList[BaseNPC._SOUND_NPC_370_FOOT_STEP]).gameObject);
		_soundList[BaseNPC._SOUND_NPC_370_FOOT_STEP] = audioSource;
		UnityEngine.AudioSource audioSource2 = (UnityEngine.AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxClawSound) as GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
		audioSource2.loop = false;
		_soundList.Add(audioSource2);
		UnityEngine.AudioSource audioSource3 = (UnityEngine.AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxFireBallBeginSound) as GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
		audioSource3.loop = false;
		_soundList.Add(audioSource3);
		UnityEngine.AudioSource audioSource4 = (UnityEngine.AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxFlameInhaleSound) as GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
		audioSource4.loop = false;
		_soundList.Add(audioSource4);
		UnityEngine.AudioSource audioSource5 = (UnityEngine.AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxFlameExhaleSound) as GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
		audioSource5.loop = false;
		_soundList.Add(audioSource5);
		UnityEngine.AudioSource audioSource6 = (UnityEngine.AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxEarthRoarSound) as GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
		audioSource6.loop = false;
		_soundList.Add(audioSource6);
	}

	public override void AddSkillByName(string key, int value)
	{
		_bossAnimator.SetInteger(key, value);
	}

	public override void AddSkill(BaseBossSkill skill)
	{
		// The skill is updated only when TryStartAction accepts its id and action time.
		if (TryStartAction(skill.GetSkillId(), skill.GetActionTime()))
		{
			skill.Update();
		}
	}

	public virtual void OnHitByPlayer(bool lostPlot, float incidence, int totalResist, float battleDuration, BasicPlayer player)
	{
	}

	public virtual void BossActive()
	{
	}

	/// <summary>
	/// Each body particle is destroyed only if it was created, then base cleanup runs.
	/// </summary>
	public override void Cleanup()
	{
		if (_bodyParticleBack != null)
		{
			_bodyParticleBack.Destroy();
		}
		if (_bodyParticleFront != null)
		{
			_bodyParticleFront.Destroy();
		}
		if (_bodyParticleHandFire != null)
		{
			_bodyParticleHandFire.Destroy();
		}
		if (_bodyParticleLandFire != null)
		{
			_bodyParticleLandFire.Destroy();
		}
		base.Cleanup();
	}

	public override int GetClawAttackRange()
	{
		return (int)_clawAttackRange.value;
	}

	/// <summary>
	/// The direction is atan2 of the target's offset from the boss in the x-z plane, in radians; a
	/// target 100 units further along z gives π/2.
	/// </summary>
	public override AttackData CreateClawAttack(IAttackerUnit target)
	{
		UnityEngine.Vector3 attackPosition = target.GetPosition();
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _clawAttackValue.value, IsFlipped(), true, _clawRetreatDistance.value, UnityEngine.Mathf.Atan2(attackPosition.z - _npcTransform.position.z, attackPosition.x - _npcTransform.position.x), 0, 0, 3, 0, 0, 1));
	}

	/// <summary>
	/// Example: boss at (500, 0, 300), not flipped, tag 1 gives (600, 0, 200); tag 2 gives (600, 0,
	/// 400); flipped negates the x shift.
	/// </summary>
	public override UnityEngine.Vector3 GetClawPosition()
	{
		UnityEngine.Vector3 position = _npcTransform.position;
		int clawingTag = _clawingTag;
		if (clawingTag == 1)
		{
			position.x += (!IsFlipped() ? ClawOffsetX : (0f - ClawOffsetX));
			position.z += 0f - ClawOffsetZ;
		}
		else if(clawingTag == 2)
		{
			position.x += (!IsFlipped() ? ClawOffsetX : (0f - ClawOffsetX));
			position.z += ClawOffsetZ;
		}
		return position;
	}

	protected override void UpdateAttack()
	{
	}

	/// <summary>
	/// The claw tag is set only for the duration of the interaction call and reset to 0, so later
	/// GetClawPosition calls return the plain boss position.
	/// </summary>
	public virtual void PerformClaw(int clawingTag)
	{
		int[] targetType = EntityData._MORAY_ALL;
		_clawingTag = clawingTag;
		List<IAttackerUnit> affectEntities = InteractiveManager.InteractAllByTags(this, targetType, new int[1] { InteractiveManager.Tag01 });
		_clawingTag = 0;
		PlaySound(ClawState);
	}

	/// <summary>
	/// Any previous pillar is ended first so the field holds at most one live pillar.
	/// </summary>
	private void _DoFireLand()
	{
		_DoEndFireLand();
		// Angle speed and origin x are both mirrored when flipped; flipped gives the centre (-150,
		// -15, 0).
		float num = (!IsFlipped() ? _firePillarAngleSpeed.value : (0f - _firePillarAngleSpeed.value));
		UnityEngine.Vector3 center = FirePillarOrigin;
		center.x *= (float)((!IsFlipped()) ? 1 : (-1));
		_firePillar = MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateNPC370FirePillar(center, _pullTime.value, _minPullScale.value, _maxPullScale.value, _firePillarAttackValue.value, _firePillarMaxAngle.value, num, _firePillarRetreatDistance.value, _firePillarCurrentHPAttackRatio.value, this, _firePillarCenterPower.value, GetFaction());
		PlaySound(FirePillarState);
	}

	private void _DoEndFireLand()
	{
		if (_firePillar != null)
		{
			_firePillar.MarkToBeDestroyed();
			_firePillar = null;
		}
	}

	/// <summary>
	/// Ending first clears old bursts and sets the wave index to -1; resetting it to 0 here is what
	/// lets UpdateEarthBurst start spawning.
	/// </summary>
	private void _DoEarthBurst()
	{
		_DoEndEarthBurst();
		_earthBurstTime = 0f;
		_earthBurstIterate = 0;
		// Random.Range with int arguments excludes the upper bound, so the pick is a valid pattern
		// index from 0 to length - 1.
		_earthBurstIterateType = UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length((System.Array)NPC_370_Fox2_Data.IterateInfos));
		NPC370EarthBurst.ResetActiveSoundCount();
	}

	/// <summary>
	/// Marks every spawned burst for destruction and empties the list; the -1 index stops
	/// UpdateEarthBurst from spawning more.
	/// </summary>
	private void _DoEndEarthBurst()
	{
		_earthBurstTime = 0f;
		_earthBurstIterate = -1;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(_earthBurst);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is NPC370EarthBurst))
			{
				// Entries not already of the burst type are coerced through the Boo runtime before
				// the cast.
				current = RuntimeServices.Coerce(current, typeof(NPC370EarthBurst));
			}
			NPC370EarthBurst nPC370EarthBurst = (NPC370EarthBurst)current;
			if (nPC370EarthBurst != null)
			{
				nPC370EarthBurst.MarkToBeDestroyed();
				UnityRuntimeServices.Update(enumerator, nPC370EarthBurst);
			}
		}
		_earthBurst.Clear();
	}

	/// <summary>
	/// Does nothing while inactive and deactivates once every wave of the chosen pattern has been
	/// consumed.
	/// </summary>
	public virtual void UpdateEarthBurst()
	{
		if (_earthBurstIterate < 0)
		{
			return;
		}
		if (_earthBurstIterate >= NPC_370_Fox2_Data.IterateInfos[_earthBurstIterateType].Count)
		{
			_earthBurstIterate = -1;
			return;
		}
		_earthBurstTime += UnityEngine.Time.deltaTime;
		// Waves are taken in list order until one is not yet due, so a long frame can spawn
		// several; e.g. times 0.2, 0.5, 0.6 with elapsed going from 0.1 to 0.55 spawns waves 0 and
		// 1.
		while (_earthBurstIterate < NPC_370_Fox2_Data.IterateInfos[_earthBurstIterateType].Count && NPC_370_Fox2_Data.IterateInfos[_earthBurstIterateType][_earthBurstIterate].GetCastingTime() <= _earthBurstTime)
		{
			List<UnityEngine.Vector3> position_list = NPC_370_Fox2_Data.IterateInfos[_earthBurstIterateType][_earthBurstIterate].GetPositionList();
			float born_height = NPC_370_Fox2_Data.IterateInfos[_earthBurstIterateType][_earthBurstIterate].GetBornHeight();
			foreach (UnityEngine.Vector3 item in position_list)
			{
				UnityEngine.Vector3 position = item;
				// Each position in a wave is relative to GetClawPosition, which is the boss
				// position here since the claw tag is 0 outside PerformClaw.
				NPC370EarthBurst item2 = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc370EarthBurst(GetClawPosition() + position, _earthBurstAttackValue.value, _earthBurstAttackRange.value, born_height, _earthBurstRetreatDistance.value, GetFaction());
				_earthBurst.Add(item2);
			}
			_earthBurstIterate++;
		}
		// The camera shakes on every active update, including those that spawn nothing.
		MonoBasicLevel.levelManager.GetMainCamera().Shake(EARTH_BURST_CAMERA_SHAKE_TIME, EARTH_BURST_CAMERA_SHAKE_RANGE);
	}

	public virtual void ShakeCamera(float shakeTime)
	{
		// Shake range is fixed at 10 here, unlike the earth burst constants.
		MonoBasicLevel.levelManager.GetMainCamera().Shake(shakeTime, 10f);
	}

	public virtual void StartClaw(int clawingTag)
	{
		PerformClaw(clawingTag);
	}

	public virtual void DoFireBlast()
	{
		// The blast spawns at GetClawPosition and plays the FireAttackState sound.
		NPC370FireBlast nPC370FireBlast = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc370FireBlast(GetClawPosition(), _fireBlastAttackValue.value, _fireBlastAttackRange.value, _fireBlastRetreatDistance.value, this, GetFaction());
		PlaySound(FireAttackState);
	}

	/// <summary>
	/// Each particle is created only when its field is null, so repeat calls do not duplicate
	/// effects; the back fire keeps offset 0 so the others, at 10, draw after it.
	/// </summary>
	public virtual void SpawnAllBodyParticles()
	{
		if (_bodyParticleBack == null)
		{
			_CreateParticle(ref _bodyParticleBack, "Effect/PureParticle/NPC_370BossBodyFireBack", 0f, "BodyRoot/Body/FrontBody", new UnityEngine.Vector3(-24f, 140f, 20f));
		}
		if (_bodyParticleFront == null)
		{
			_CreateParticle(ref _bodyParticleFront, "Effect/PureParticle/NPC_370BossBodyFireFront", 10f, "BodyRoot/Body/FrontBody", new UnityEngine.Vector3(-38f, 93f, 0f));
		}
		if (_bodyParticleHandFire == null)
		{
			_CreateParticle(ref _bodyParticleHandFire, "Effect/PureParticle/NPC_370BossHandFire", 10f, "BodyRoot/FrontBeforeFoot", new UnityEngine.Vector3(0f, 0f, 0f));
		}
		if (_bodyParticleLandFire == null)
		{
			_CreateParticle(ref _bodyParticleLandFire, "Effect/PureParticle/NPC_370BossHandFireLand", 10f, "BodyRoot/FrontBeforeFoot", new UnityEngine.Vector3(0f, 0f, 0f));
		}
	}

	public virtual void CreateImprisonArea()
	{
		// The area is centred on the level bounds; left 0 and right 1000 give x 500.
		float num = (MonoBasicLevel.levelManager.GetRightX() + MonoBasicLevel.levelManager.GetLeftX()) / 2f;
		float num2 = (MonoBasicLevel.levelManager.GetUpperZ() + MonoBasicLevel.levelManager.GetLowerZ()) / 2f;
		NPC370ImprisonArea nPC370ImprisonArea = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc370ImprisonArea(num, num2, _sealMinRadius.value, _sealMaxRadius.value, _sealShrinkSpeed.value, _imprisonTime.value, this, GetFaction());
	}

	public virtual void FireFireBall()
	{
		// The fireball offset is added without regard to facing, so it shifts x by -350 either
		// way.
		NPC370FireBall nPC370FireBall = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc370FireBall(this, GetClawPosition().x + (float)FireBallOffsetX, GetClawPosition().z + (float)FireBallOffsetZ, _fireBallAttackValue.value, _fireBallMaxHPAttackRatio.value, _fireBallSpeed.value, _fireBallAttackRange.value, _fireBallTime.value);
		PlaySound(FireAttackState);
	}

	public virtual void CreateStone()
	{
		// Placed at the level centre with z raised by StoneHeightOffset.
		NPC370Stone nPC370Stone = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc370Stone(this, (MonoBasicLevel.levelManager.GetRightX() + MonoBasicLevel.levelManager.GetLeftX()) / 2f, (MonoBasicLevel.levelManager.GetUpperZ() + MonoBasicLevel.levelManager.GetLowerZ()) / 2f + StoneHeightOffset, _stoneExistTime.value, _stoneBeHitMaxValue.value, _stoneMaxHP.value, _stoneCurrentHPAttackRatio.value, _stoneRetreatDistance.value, _stoneBeHitIntervalTime.value);
	}

	public virtual void Delegate_DoEarthBurst()
	{
		_DoEarthBurst();
	}

	public virtual void StartFirePillarAttack()
	{
		_DoFireLand();
	}

	/// <summary>
	/// Expects four underscore-separated floats, e.g. "1.5_100_0_200": the first is passed as the
	/// shockwave's first argument, the rest as x, y, z; fewer parts or unparsable text throw.
	/// </summary>
	public virtual void SpawnEffectFromString(string param)
	{
		string[] array = param.Split('_');
		MonoBasicLevel.levelManager.GetParticleManager().AddSubNPCShockWave(float.Parse(array[0]), new UnityEngine.Vector3(float.Parse(array[1]), float.Parse(array[2]), float.Parse(array[3])));
	}

	/// <summary>
	/// Plays the sound for the given state id; it does not change _currentState.
	/// </summary>
	public virtual void ChangeState(int stateId)
	{
		PlaySound(stateId);
	}
}
