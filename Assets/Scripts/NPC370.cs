/*
 * NPC370EarthBurst is a timed ground burst whose lifetime is split into a reaction phase, a wait
 * and a burst phase. UpdateView sets the particle playback per phase from the elapsed time, and
 * UpdateState hits players every ATTACK_CD seconds during the burst, while a static counter limits
 * how many instances play their sound at once. NPC370FireBall is a homing projectile that chases
 * its target (by default the player) across the x/z plane. It explodes on the first player within
 * reach, or fizzles with only an effect when its time runs out. Both types report removal through
 * IsMarkedForDestroy and resolve their combo chain by looking up _ownerID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Combat;

[Serializable]
public class NPC370EarthBurst : BaseDynamicObject, IAttackInfo
{
	private static int dynamicObjectDataID = DynamicObjectData.ObjectIdEntry50;

	private static float REACTION_TIME = 0.5f;

	private static float BURST_TIME = 3f;

	private static float ATTACK_CD = 0.5f;

	private static float START_ALPHA = 2f;

	private static float END_ALPHA = 3f;

	private bool _isToBeDestroyed = false;

	private float _burstDamage;

	private float _burstRadius;

	private float _burstWaitTime;

	private float _retreatDistance;

	private float _totalTimeLeft;

	private float _existTimeLeft;

	private float _attackCD;

	private float CAMERA_SHAKE_TIME = 0.2f;

	private float CAMERA_SHAKE_RANGE = 3f;

	protected AudioSource _explodeSound;

	/// <summary>
	/// Shared by every earth burst: the number of instances that currently count as playing their
	/// sound.
	/// </summary>
	private static int currentSound = 0;
	
	private Transform _earthBurstParticle;

	/// <summary>
	/// Per-instance sound states. None means not yet tried, Running means playing and holding a
	/// slot in currentSound, and Fading is final: the slot was released or never taken.
	/// </summary>
	private static int explodeSoundStateNone = 0;
	private static int explodeSoundStateRunning = 1;
	private static int explodeSoundStateFading = 2;
	private int _explodeSoundState;

	private const int MAX_SOUNDS = 3;

	public static void ResetActiveSoundCount()
	{
		currentSound = 0;
	}

	public NPC370EarthBurst(GameObject dynamicObj, Vector3 position, int initMapID, float burstDamage, float burstRadius, float burstWaitTime, float retreatDistance)
		: base(dynamicObj, dynamicObjectDataID, (int)position.x, (int)position.z, initMapID)
	{
		_burstDamage = burstDamage;
		_burstRadius = burstRadius;
		_burstWaitTime = burstWaitTime;
		_retreatDistance = retreatDistance;
		// Timeline example: with _burstWaitTime = 1 the total is 4.5 s; elapsed 0–0.5 is the
		// reaction phase, 0.5–1.5 the wait, and the last 3 s, where _existTimeLeft ≤ BURST_TIME,
		// the burst.
		_totalTimeLeft = REACTION_TIME + _burstWaitTime + BURST_TIME;
		_existTimeLeft = _totalTimeLeft;
		// Starting at zero makes the first hit land on the first burst frame.
		_attackCD = 0;

		_earthBurstParticle = _dynamicObjTransform.Find("NPC_370EarthBurst");
		// Moves the root and three named children onto ParticleData.particleRenderQueue; each
		// named child must exist, or Find returns null and the renderer access throws.
		_earthBurstParticle.renderer.materials[0].renderQueue = ParticleData.particleRenderQueue;
		_earthBurstParticle.Find("smoke").renderer.materials[0].renderQueue = ParticleData.particleRenderQueue;
		_earthBurstParticle.Find("Star").renderer.materials[0].renderQueue = ParticleData.particleRenderQueue;
		_earthBurstParticle.Find("BottomShimmer").renderer.materials[0].renderQueue = ParticleData.particleRenderQueue;

		_explodeSound = (AudioSource) ((GameObject) GameObject.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxEarthSingleSound) as GameObject)).GetComponent(typeof(AudioSource));
		_explodeSound.loop = false;

		_explodeSoundState = explodeSoundStateNone;
	}

	protected override void UpdateView()
	{
		// Release nulls the particle reference, so view updates stop after release.
		if (_earthBurstParticle == null)
			return;

		if (MonoBasicLevel.levelManager.IsInActionState ())
			ShurikenParticleManager.PauseParticles(_earthBurstParticle);
		else
		{
			// Elapsed time is total minus remaining. The reaction phase plays at
			// START_ALPHA/REACTION_TIME = 4× speed, the wait pauses, and the burst plays at
			// END_ALPHA/BURST_TIME = 1×.
			if (_totalTimeLeft - _existTimeLeft < REACTION_TIME)
			{
				ShurikenParticleManager.PlayIfStopped(_earthBurstParticle);
				ShurikenParticleManager.SetPlaybackSpeed(_earthBurstParticle, START_ALPHA/REACTION_TIME);
			}
			else
			{
				if (_totalTimeLeft - _existTimeLeft < REACTION_TIME + _burstWaitTime)
					ShurikenParticleManager.PauseParticles(_earthBurstParticle);
				else
				{
					if (_existTimeLeft <= BURST_TIME)
					{
						ShurikenParticleManager.PlayIfStopped(_earthBurstParticle);
						ShurikenParticleManager.SetPlaybackSpeed(_earthBurstParticle, END_ALPHA/BURST_TIME);
					}
				}
			}
		}
	}

	protected override void UpdateState()
	{
		_existTimeLeft -= Time.deltaTime;
		// Damage, camera shake and sound happen only within the last BURST_TIME seconds of the
		// lifetime.
		if (_existTimeLeft <= 0)
			_isToBeDestroyed = true;
		else
		{
			if (_existTimeLeft <= BURST_TIME)
			{
				// With a 0.5 s cooldown over a 3 s burst this gives roughly six hits, depending on
				// frame timing.
				_attackCD -= Time.deltaTime;
				if (_attackCD <= 0)
				{
					_attackCD = ATTACK_CD;
					// Always targets the player group, whatever the owner's side.
					InteractiveManager.InteractAllByTags(this, EntityData.entityGroupPlayers, new int[]  { InteractiveManager.Tag01 });
					MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
				}
				// When muted the state stays None, so the sound can still start later in the burst
				// if sound is unmuted.
				if (!AudioGeneralLogicV2.IsSoundMuted())
				{
					if (_explodeSoundState == explodeSoundStateNone)
					{
						// Starts only while the shared count is at most MAX_SOUNDS; otherwise this
						// instance goes straight to Fading and stays silent.
						if (currentSound <= MAX_SOUNDS)
						{
							currentSound++;
							_explodeSound.Play();
							_explodeSoundState = explodeSoundStateRunning;
						}
						else
						{
							_explodeSoundState = explodeSoundStateFading;
						}
					}
					else if (_explodeSoundState == explodeSoundStateRunning)
					{
						// When the clip ends, this instance gives its slot back so another burst
						// can play.
						if (!_explodeSound.isPlaying)
						{
							currentSound --;
							_explodeSoundState = explodeSoundStateFading;
						}
					}
				}
			}
		}
	}
	
	public virtual void MarkToBeDestroyed()
	{
		_isToBeDestroyed = true;
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	public override void Tick()
	{
		base.Tick();
	}

	public override void Release()
	{
		base.Release();

		// Destruction of the sound object is delayed by one clip length so a playing sound can
		// finish.
		GameObject.Destroy(_explodeSound.gameObject, _explodeSound.clip.length);
		
		_earthBurstParticle = null;
	}

	public override int GetReach()
	{
		// The burst radius serves as the reach used for the collision range.
		return (int) _burstRadius;
	}

	public override float GetHeightValue()
	{
		return 1;
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit target)
	{
		Vector3 targetPos = target.GetPosition();
		// The third argument is true when the target lies at smaller x; the angle is taken from
		// the burst centre to the target in the x/z plane.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _burstDamage, (target.GetPosition().x - _dynamicObjTransform.position.x < 0), true, _retreatDistance, Mathf.Atan2(targetPos.z - _dynamicObjTransform.position.z, targetPos.x - _dynamicObjTransform.position.x), 0, 0, 3, 2, 0, 1));
	}

	public override IComboChain GetNextCombo()
	{
		// Resolves the owner through the dynamic object manager by _ownerID, taking the last match
		// for that id.
		return MonoBasicLevel.levelManager.GetDynamicObjectManager().FindLastById(_ownerID);
	}
}

[Serializable]
public class NPC370FireBall : BaseDynamicObject, IAttackInfo, ITargetable
{
	private static int dynamicObjectDataID = DynamicObjectData.ObjectIdEntry44;

	private static float PARTICLE_BIG_TO_SMALL_TIME = 0.5f;

	private bool _isToBeDestroyed = false;

	private Vector2 _direction;
	
	/// <summary>
	/// Units per second along the x/z plane toward the target.
	/// </summary>
	private float _maxSpeed;

	private int _attackRange;

	/// <summary>
	/// Current homing target; starts as the player and falls back to the player in
	/// CheckAttackTarget.
	/// </summary>
	private IHitInfoProvider _attackTarget;

	private float _totalTime;

	private float _timeLeft;
	
	protected float _attackValue;

	/// <summary>
	/// Read only by GetHeight.
	/// </summary>
	protected float _maxHPAttackRatio;
	
	protected AudioSource _hitSound;

	private BaseShurikenParticle _particleEffect;
	
	public NPC370FireBall(GameObject dynamicObj, int initMapID, float positionX, float positionZ, float attackValue, float maxHPAttackRatio, float maxSpeed, float attackRange, float totalTime)
		: base(dynamicObj, dynamicObjectDataID, (int)positionX, (int)positionZ, initMapID)
	{
		_attackValue = attackValue;
		_maxHPAttackRatio = maxHPAttackRatio;
		_maxSpeed = maxSpeed;
		_attackRange = (int)attackRange;
		_totalTime = totalTime;
		_timeLeft = _totalTime;
		
		Vector3 effectPos = _dynamicObjTransform.position;
		// The effect sits 120 units above the object and is parented to it so it follows the
		// movement.
		effectPos.y += 120;
		_particleEffect = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnParticle(ShurikenParticleData.fireBall2ID, effectPos);
		if (_particleEffect != null)
			if (_particleEffect.GetTransform() != null)
				_particleEffect.GetTransform().parent = _dynamicObjTransform;

		_hitSound = (AudioSource) ((GameObject) GameObject.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxFireBallExplodeSound) as GameObject)).GetComponent(typeof(AudioSource));
		if (_hitSound != null)
			_hitSound.loop = false;

		_attackTarget = MonoBasicLevel.levelManager.GetPlayer();
	}

	protected override void UpdateView()
	{
		if (_particleEffect == null)
			return;

		// During the final PARTICLE_BIG_TO_SMALL_TIME seconds, emission stops so the existing
		// particles die out.
		if (_timeLeft < PARTICLE_BIG_TO_SMALL_TIME)
		{
			ShurikenParticleManager.StopParticles(_particleEffect.GetTransform());
		}
	}

	protected override void UpdateState()
	{
		_timeLeft -= Time.deltaTime;
		// On timeout the fireball only spawns the explosion effect: no damage and no sound.
		if (_timeLeft < 0)
		{
			MarkToBeDestroyed();
			Vector3 explodePos = _dynamicObjTransform.position;
			explodePos.y += 120;
			BaseShurikenParticle _fireBallExplodeParticle = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnEmittingParticle(ShurikenParticleData.fireBall2ExplodeID, explodePos, 1);
			return;
		}
		else
		{
			// Contact comes first; after an explosion the object is flagged, so retargeting and
			// movement are skipped.
			if (HasNearbyEnemies())
				Explode();
			if (_isToBeDestroyed)
				return;

			CheckAttackTarget();
			MoveTowardTarget();
		}
	}

	public override void Tick()
	{
		base.Tick();
	}

	public virtual void MarkToBeDestroyed()
	{
		_isToBeDestroyed = true;
		// The hit sound is destroyed after one clip length, so a sound started in Explode can
		// finish.
		if (_hitSound != null)
			GameObject.Destroy(_hitSound.gameObject, _hitSound.clip.length);

		if (_particleEffect != null)
		{
			// The effect is unparented before going back to the pool so it no longer follows this
			// transform; nulling it makes UpdateView return early.
			_particleEffect.GetTransform().parent = null;
			_particleEffect.ReturnToPool();
			_particleEffect = null;
		}
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	private void CheckAttackTarget()
	{
		// The current target is kept only if it is alive and its class is not in
		// entityGroupNonSneakyMonsters; otherwise it reverts to the player, which may be null, in
		// which case MoveTowardTarget flags the fireball.
		if (_attackTarget != null)
			if ((_attackTarget as IAttackerUnit).IsAlive())
				if (!EntityClassifier.IsOfClass((_attackTarget as IAttackerUnit).GetClass(), EntityData.entityGroupNonSneakyMonsters))
					return;

		_attackTarget = MonoBasicLevel.levelManager.GetPlayer();
	}

	public virtual void MoveTowardTarget()
	{
		if (_attackTarget != null)
		{
			Vector2 _targetVector = new Vector2(_attackTarget.GetPosition().x - _dynamicObjTransform.position.x, _attackTarget.GetPosition().z - _dynamicObjTransform.position.z);
			// Unity returns a zero vector when normalizing a near-zero vector, so a fireball
			// sitting on its target does not move.
			_targetVector = _targetVector.normalized;

			Vector3 position = _dynamicObjTransform.position;
			position.x = _dynamicObjTransform.position.x + _targetVector.x * _maxSpeed * Time.deltaTime;
			_dynamicObjTransform.position = position;
			position = _dynamicObjTransform.position;
			position.z = _dynamicObjTransform.position.z + _targetVector.y * _maxSpeed * Time.deltaTime;
			_dynamicObjTransform.position = position;
		}
		else
			MarkToBeDestroyed();
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit target)
	{
		// Unlike the earth burst, the retreat distance and the angle are both zero here.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue, (target.GetPosition().x - _dynamicObjTransform.position.x < 0), true, 0, 0, 0, 0, 3, 2, 0, 1));
	}

	public override IComboChain GetNextCombo()
	{
		return MonoBasicLevel.levelManager.GetDynamicObjectManager().FindLastById(_ownerID);
	}

	protected virtual bool HasNearbyEnemies()
	{
		// Uses the reach check, which reads GetReach, the _attackRange passed in.
		List<IAttackerUnit> list = CollisionManager.GetBlockersAlong(this, EntityData.entityGroupPlayers, CollisionManager.ReachCheck);

		if (list.Count > 0)
		{
			return true;
		}
		return false;
	}

	protected virtual void Explode()
	{
		// Every player in range is hit with Tag01 and Tag45, followed by the effect, the sound and
		// destruction.
		List<IAttackerUnit> list = InteractiveManager.InteractAllByTags(this, EntityData.entityGroupPlayers, new int[] { InteractiveManager.Tag01, InteractiveManager.Tag45 });
		Vector3 pos = _dynamicObjTransform.position;
		pos.y += 120;
		BaseShurikenParticle _fireBallExplodeParticle = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnEmittingParticle(ShurikenParticleData.fireBall2ExplodeID, pos, 1);
		if (_hitSound != null)
			if (!AudioGeneralLogicV2.IsSoundMuted())
				_hitSound.Play();
		MarkToBeDestroyed();
	}

	public override int GetReach()
	{
		return _attackRange;
	}

	public override float GetHeightValue()
	{
		return 1;
	}

	public virtual bool IsTargetVisible (IAttackerUnit entity)
	{
		// True when the entity lies at smaller x than the fireball.
		return (entity.GetPosition().x - _dynamicObjTransform.position.x < 0);
	}

	public virtual float GetDistance ()
	{
		return 0;
	}

	public virtual float GetHeight ()
	{
		// Returns _maxHPAttackRatio through this interface method.
		return _maxHPAttackRatio;
	}
}
