/*
 * Homing missile launched for a player, optionally from a wingman, that lives at most three
 * seconds. Each Tick it pauses or resumes its detached hit sound to follow the level's action
 * state, counts down its lifetime, and tests for a collision; while still alive it refreshes its
 * target and steers toward it. A collision hits every gathered enemy-type object and marks the
 * missile for destruction. Running out of lifetime calls Release instead, which frees the sound
 * object and returns the trail particle to its pool.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Combat;
using UnityEngine;

[Serializable]
public class BaseAutomissle : BaseDynamicObject, IAttackInfo
{
	[NonSerialized]
	private static int AutomissleTypeFlags = DynamicObjectData.ObjectIdEntry36;

	[NonSerialized]
	private static float MoveSpeed = 1800f;

	[NonSerialized]
	private static int AutomissleUnitId = 100;

	private bool _isToBeDestroyed;

	private float ACTIVE_TIME;

	private float _timeLeft;

	private Vector2 _direction;

	private IAttackerUnit _targetNPC;

	private float REFIND_TARGETNPC_CD;

	private float _findTargetTimeLeft;

	protected bool _isCritical;

	protected float _attackValue;

	protected BasicPlayer _playerOwner;

	private int _fromWingmanID;

	protected AudioSource _hitSound;

	private BaseShurikenParticle _particleEffect;

	public BaseAutomissle(GameObject objView, IAttackerUnit targetNPC, int typeID, float x, float z, bool isFlippedX, float speed, BasicPlayer playerOwner, int fromWingmanID) : base(objView, BaseAutomissle.AutomissleTypeFlags, (int)x, (int)z, typeID)
	{
		this.ACTIVE_TIME = 3f;
		this.REFIND_TARGETNPC_CD = 0.25f;
		this._timeLeft = this.ACTIVE_TIME;
		this._attackValue = speed;
		int directionX;
		if (isFlippedX)
		{
			directionX = -1;
		}
		else
		{
			directionX = 1;
		}
		// Starts flying straight along x, to the left when flipped; Steer bends this only once a
		// target exists.
		this._direction = new Vector2((float)directionX, 0f);
		Vector3 effectPosition = this._dynamicObjTransform.position;
		effectPosition.y += 120f;
		this._particleEffect = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnParticle(ShurikenParticleData.frd, effectPosition);
		// Parenting makes the trail follow the missile; Release unparents it before the view is
		// destroyed, so the pooled particle is not destroyed along with the view.
		this._particleEffect.GetTransform().parent = this._dynamicObjTransform;
		this._fromWingmanID = fromWingmanID;
		// In the show sequence the trail is cleared, tinted with the wingman's glow colour, and
		// prewarmed by 0.8 s of simulation; fromWingmanID must be a valid index into GlowColors.
		if (BaseWingman.UseShowSequence)
		{
			this._particleEffect.GetTransform().particleSystem.Clear();
			this._particleEffect.GetTransform().particleSystem.startColor = BaseWingman.GlowColors[this._fromWingmanID];
			this._particleEffect.GetTransform().transform.particleSystem.Simulate(0.8f);
		}
		this._playerOwner = playerOwner;
		this._targetNPC = targetNPC;
		this._findTargetTimeLeft = 0f;
		// The hit sound lives on its own instantiated object rather than under the missile, so it
		// can keep playing after the view is gone; Release destroys it once the clip length has
		// passed.
		this._hitSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.AutoMissleExplodeSound) as GameObject)).GetComponent(typeof(AudioSource));
		this._hitSound.loop = false;
	}

	protected override void UpdateView()
	{
	}

	protected override void UpdateState()
	{
		if (MonoBasicLevel.levelManager.IsInActionState())
		{
			if (this._hitSound.isPlaying)
			{
				this._hitSound.Pause();
			}
		}
		else
		{
			// A nonzero playback time means the sound was started and then paused, so it is
			// resumed only in that case and only while sound is unmuted.
			if (this._hitSound.time != 0f && !AudioGeneralLogicV2.IsSoundMuted() && !this._hitSound.isPlaying)
			{
				this._hitSound.Play();
			}
		}
		this._timeLeft -= Time.deltaTime;
		if (this._timeLeft < 0f)
		{
			this.Release();
			return;
		}
		// The hit test runs before steering, so a missile that hits this frame returns below
		// without moving.
		IAttackerUnit interactableObject = this.FindHitTarget();
		if (!RuntimeServices.EqualityOperator(interactableObject, null))
		{
			this.OnHit(interactableObject);
		}
		if (this._isToBeDestroyed)
		{
			return;
		}
		this.UpdateTarget();
		this.Steer();
	}

	public override void Tick()
	{
		base.Tick();
	}

	public override void Release()
	{
		this._isToBeDestroyed = true;
		if (this._hitSound != null)
		{
			UnityEngine.Object.Destroy(this._hitSound.gameObject, this._hitSound.clip.length);
		}
		if (!RuntimeServices.EqualityOperator(this._particleEffect, null))
		{
			this._particleEffect.GetTransform().parent = null;
			this._particleEffect.ReturnToPool();
		}
		base.Release();
	}

	public override bool IsMarkedForDestroy()
	{
		return this._isToBeDestroyed;
	}

	private void UpdateTarget()
	{
		if (RuntimeServices.EqualityOperator(null, this._targetNPC))
		{
			// _findTargetTimeLeft starts at 0, so the first frame without a target searches at
			// once; after that, searches repeat every 0.25 s for as long as the query returns
			// null.
			this._findTargetTimeLeft -= Time.deltaTime;
			if (this._findTargetTimeLeft < 0f)
			{
				this._findTargetTimeLeft = this.REFIND_TARGETNPC_CD;
				// Which query is used depends on whether the level is PvP and, in PvP, on the
				// owner's IsSpecialType.
				if (MonoBasicLevel.levelManager.IsPvPLevel())
				{
					if (this._playerOwner.IsSpecialType())
					{
						this._targetNPC = MonoBasicLevel.levelManager.GetPlayerManager().__n77adfc95029e73b173f60e55();
					}
					else
					{
						this._targetNPC = MonoBasicLevel.levelManager.GetPlayerManager().__nf299791cddd3d6664f667084();
					}
				}
				else
				{
					this._targetNPC = MonoBasicLevel.levelManager.GetPlayerManager().__n4bf5122f344554c53bde2ebb();
				}
			}
		}
		else
		{
			// The cooldown keeps counting down while a target is held, so after losing one the
			// next search waits only for the time that remains.
			if (this._findTargetTimeLeft > 0f)
			{
				this._findTargetTimeLeft -= Time.deltaTime;
			}
			// Drops the current target when IsAlive returns false, or when a BaseNPC target reports
			// that state, which makes the next frame search again.
			if (!this._targetNPC.IsAlive() || (this._targetNPC is BaseNPC && ((BaseNPC)this._targetNPC).__n653b3bb3e18ef84d5b1e8ff9()))
			{
				this._targetNPC = null;
			}
		}
	}

	public virtual void Steer()
	{
		if (!RuntimeServices.EqualityOperator(this._targetNPC, null))
		{
			float deltaX = this._targetNPC.GetPosition().x - this._dynamicObjTransform.position.x;
			float targetZ = this._targetNPC.GetPosition().z;
			Vector3 currentPosition = this._dynamicObjTransform.position;
			Vector2 toTarget = new Vector2(deltaX, targetZ - currentPosition.z);
			toTarget = toTarget.normalized;
			float alignment = Vector2.Dot(this._direction, toTarget);
			float num;
			// 0.95 is the cosine of about 18 degrees. Beyond that angle the heading turns
			// gradually with a lerp factor of 3*dt, about 0.05 at 60 fps; within it the heading
			// snaps onto the target.
			if (alignment <= 0.95f)
			{
				num = 3f * Time.deltaTime;
			}
			else
			{
				num = 1f;
			}
			// Lerp does not renormalize, so during a turn the heading can be shorter than unit
			// length and the missile moves slower; for example, (1,0) turning toward (-1,0) with
			// factor 0.05 gives (0.9,0).
			this._direction = Vector2.Lerp(this._direction, toTarget, num);
		}
		Vector3 positionX = this._dynamicObjTransform.position;
		// The heading's y component drives world z, and movement is 1800 units per second scaled
		// by the heading's length.
		positionX.x = this._dynamicObjTransform.position.x + this._direction.x * BaseAutomissle.MoveSpeed * Time.deltaTime;
		this._dynamicObjTransform.position = positionX;
		Vector3 positionZ = this._dynamicObjTransform.position;
		positionZ.z = this._dynamicObjTransform.position.z + this._direction.y * BaseAutomissle.MoveSpeed * Time.deltaTime;
		this._dynamicObjTransform.position = positionZ;
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit interactedObj)
	{
		return DataLogicV2.ApplyAttackModifiers(new AttackData(this.GetNextCombo(), this._attackValue, base.IsPlayer(), true, 0f, 0f, 1, 5, 15, 2, 0, 1));
	}

	public override IComboChain GetNextCombo()
	{
		return this._playerOwner;
	}

	protected virtual IAttackerUnit FindHitTarget()
	{
		IAttackerUnit interactableObject = CollisionManager.FindFirstHit(this, EntityData.GetTargetTypes(this._playerOwner.IsSpecialType()), CollisionManager.FrontCheck);
		if (!RuntimeServices.EqualityOperator(interactableObject, null))
		{
			// Snaps onto the struck object so the hit effect spawns at its position.
			this._dynamicObjTransform.position = interactableObject.GetPosition();
			return interactableObject;
		}
		return null;
	}

	protected virtual void OnHit(IAttackerUnit hittedObj)
	{
		// Area hit: it gathers every object that InteractAllByTags returns for the owner's target
		// types with Tag01, not only the one FindHitTarget found.
		List<IAttackerUnit> list = InteractiveManager.InteractAllByTags(this, EntityData.GetTargetTypes(this._playerOwner.IsSpecialType()), new int[]
		{
			InteractiveManager.Tag01
		});
		for (int i = 0; i < list.Count; i++)
		{
			IAttackerUnit interactableObject = list[i];
			// The owner method runs once for each gathered BaseNPC whose value matches the
			// owner's, so several matches call it several times.
			if (interactableObject is BaseNPC && !RuntimeServices.EqualityOperator(this._playerOwner.__n32d601c70a69e1bafea7da46(), null) && ((BaseNPC)interactableObject).__nf9535535516e208e35e9c0e7() == this._playerOwner.__n32d601c70a69e1bafea7da46().__nf9535535516e208e35e9c0e7())
			{
				this._playerOwner.__n4e354948009000152409650b();
			}
		}
		Vector3 hitEffectPosition = this._dynamicObjTransform.position;
		hitEffectPosition.y += 120f;
		MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnEmittingParticle(ShurikenParticleData.frc, hitEffectPosition, 1);
		if (!AudioGeneralLogicV2.IsSoundMuted())
		{
			this._hitSound.Play();
		}
		// Only marks the missile; this path does not call Release itself.
		this._isToBeDestroyed = true;
	}

	public override int GetRadius()
	{
		return 40;
	}

	public override int GetReach()
	{
		return BaseAutomissle.AutomissleUnitId;
	}

	public override float GetHeightValue()
	{
		return 1f;
	}
}
