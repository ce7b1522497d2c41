/*
 * Simulates a bomb that an NPC throws. The constructor places it at the spawn cell, raised by a
 * start height, and picks horizontal and vertical speeds so that it lands on the target just as
 * its flight timer runs out. Each UpdateState step moves it along x and z, applies gravity to the
 * height, and redraws y as z times the field-of-view tangent plus that height, while UpdateView
 * spins it. When the timer goes negative, Explode hands the bomb to InteractiveManager, shows a
 * bomb effect, shakes the camera, plays its sound and marks the object for removal. Release later
 * frees the sound and the shadow.
 */
using System;
using Combat;
using UnityEngine;

[Serializable]
public class NPCThrow : BaseDynamicObject, IAttackInfo, IReloadable
{
	/// <summary>
	/// Set by Explode or Reload. Once it is true, Explode does nothing more and IsMarkedForDestroy
	/// reports it.
	/// </summary>
	private bool _isToBeDestroyed;

	protected float CAMERA_SHAKE_TIME;

	protected float CAMERA_SHAKE_RANGE;

	protected AudioSource _explodeSound;

	/// <summary>
	/// Assigned in the static constructor, which runs before the first instance constructor, so the
	/// base call already receives this id.
	/// </summary>
	[NonSerialized]
	private static int _dynamicObjectType;

	protected float _targetX;

	protected float _targetZ;

	protected ShadowParticle _shadow;

	protected float _speedX;

	protected float _speedZ;

	protected float _speedY;

	/// <summary>
	/// Height above the ground plane. It is kept apart from the transform's y because that y also
	/// carries the z-based perspective offset.
	/// </summary>
	protected float _currentHeight;

	/// <summary>
	/// Seconds of flight left. It starts at NPCData.ScaleW1 and triggers Explode once it drops
	/// below zero.
	/// </summary>
	protected float _leftTime;

	/// <summary>
	/// Degrees per second about the local z axis; 720 gives two full turns each second.
	/// </summary>
	protected int _rotateSpeed;

	public NPCThrow(GameObject dynamicObjCarrier, int instantiatePosX, int instantiatePosZ, int targetX, int targetZ, int ownerID)
		: base(dynamicObjCarrier, _dynamicObjectType, instantiatePosX, instantiatePosZ, ownerID, false)
	{
		CAMERA_SHAKE_TIME = 0.2f;
		CAMERA_SHAKE_RANGE = 3f;
		_rotateSpeed = 720;
		_isToBeDestroyed = false;
		_targetX = targetX;
		_targetZ = targetZ;
		// The explosion sound lives on its own instantiated object, so Release can let it finish
		// after the bomb itself is gone.
		_explodeSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.NpcThrowExplodeSound) as GameObject)).GetComponent(typeof(AudioSource));
		_explodeSound.loop = false;
		int num = instantiatePosX;
		Vector3 position = _dynamicObjTransform.position;
		float num2 = (position.x = num);
		Vector3 vector5 = (_dynamicObjTransform.position = position);
		int num3 = instantiatePosZ;
		Vector3 position2 = _dynamicObjTransform.position;
		float num4 = (position2.z = num3);
		Vector3 vector2 = (_dynamicObjTransform.position = position2);
		// Screen y is z times the field-of-view tangent plus the height. The bomb starts
		// NPCData.RangeM240 above the ground, which matches the starting _currentHeight.
		float num5 = _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent + NPCData.RangeM240;
		Vector3 position3 = _dynamicObjTransform.position;
		float num6 = (position3.y = num5);
		Vector3 vector4 = (_dynamicObjTransform.position = position3);
		_shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow(_dynamicObjTransform, NPCData.ScaleV06);
		// The horizontal speeds cover the whole distance to the target in exactly the flight time,
		// so x and z reach the target when _leftTime reaches zero.
		_speedX = (_targetX - _dynamicObjTransform.position.x) / NPCData.ScaleW1;
		_speedZ = (_targetZ - _dynamicObjTransform.position.z) / NPCData.ScaleW1;
		// Solves h0 + vy*T + g*T*T/2 = 0 for vy, where h0 is the start height, T the flight time
		// and g the negative gravity, so the arc lands at zero height on time. For example, h0 =
		// 100, T = 2 and g = -50 give vy = -50 + 50 = 0, and h(2) = 100 - 100 = 0.
		_speedY = (0f - NPCData.RangeM240) / NPCData.ScaleW1 - 0.5f * NPCData.HeightNeg2500 * NPCData.ScaleW1;
		_currentHeight = NPCData.RangeM240;
		_leftTime = NPCData.ScaleW1;
	}

	static NPCThrow()
	{
		_dynamicObjectType = DynamicObjectData.ObjectIdEntry12;
	}

	protected override void UpdateView()
	{
		// Adds this frame's share of _rotateSpeed to the z angle. The Vector3 copy is needed
		// because localEulerAngles is a struct property.
		float num = _dynamicObjTransform.localEulerAngles.z + (float)_rotateSpeed * Time.deltaTime;
		Vector3 localEulerAngles = _dynamicObjTransform.localEulerAngles;
		float num2 = (localEulerAngles.z = num);
		Vector3 vector2 = (_dynamicObjTransform.localEulerAngles = localEulerAngles);
	}

	protected virtual bool TryInteract(BasicPlayer aimedPlayer)
	{
		// Passes this bomb to InteractiveManager with the normal-player target type and the two
		// listed tags.
		InteractiveManager.InteractAllByTags(this, new int[1] { EntityData._PlayerStateNormal }, new int[2] { InteractiveManager.Tag01, InteractiveManager.Tag48 });
		return false;
	}

	protected virtual void Explode()
	{
		bool result = TryInteract(MonoBasicLevel.levelManager.GetPlayer());
		// The guard makes the explosion happen once. UpdateState keeps calling Explode on every
		// frame after the timer expires, until the object is removed, and a bomb already marked by
		// Reload skips the effects.
		if (!IsMarkedForDestroy())
		{
			// Puts the bomb on the ground plane (zero height) so the bomb effect spawns at ground
			// level.
			float num = _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent;
			Vector3 position = _dynamicObjTransform.position;
			float num2 = (position.y = num);
			Vector3 vector2 = (_dynamicObjTransform.position = position);
			MonoBasicLevel.levelManager.GetParticleManager().AddBombEffect(_dynamicObjTransform.position);
			MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
			if (!AudioGeneralLogicV2.IsSoundMuted())
			{
				_explodeSound.Play();
			}
			_isToBeDestroyed = true;
		}
	}

	protected override void UpdateState()
	{
		_leftTime -= Time.deltaTime;
		if (_leftTime < 0f)
		{
			Explode();
		}
		else
		{
			float num = _dynamicObjTransform.position.x + _speedX * Time.deltaTime;
			Vector3 position = _dynamicObjTransform.position;
			float num2 = (position.x = num);
			Vector3 vector2 = (_dynamicObjTransform.position = position);
			float num3 = _dynamicObjTransform.position.z + _speedZ * Time.deltaTime;
			Vector3 position2 = _dynamicObjTransform.position;
			float num4 = (position2.z = num3);
			Vector3 vector4 = (_dynamicObjTransform.position = position2);
			// Height advances with the previous vertical speed, and then gravity updates that
			// speed for the next frame.
			_currentHeight += _speedY * Time.deltaTime;
			_speedY += NPCData.HeightNeg2500 * Time.deltaTime;
			// Redraws y from the new z and height with the same perspective formula the
			// constructor uses.
			float num5 = _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent + _currentHeight;
			Vector3 position3 = _dynamicObjTransform.position;
			float num6 = (position3.y = num5);
			Vector3 vector5 = (_dynamicObjTransform.position = position3);
		}
		// While the level is in action state, the explosion sound is paused. Afterwards, a sound
		// with a nonzero playback position resumes unless audio is muted.
		if (MonoBasicLevel.levelManager.IsInActionState())
		{
			if (_explodeSound.isPlaying)
			{
				_explodeSound.Pause();
			}
		}
		else if (_explodeSound.time != 0f && !AudioGeneralLogicV2.IsSoundMuted())
		{
			_explodeSound.Play();
		}
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	public override void Release()
	{
		// Destroying the sound object is delayed by the clip length so that an explosion sound
		// already playing is not cut off.
		UnityEngine.Object.Destroy(_explodeSound.gameObject, _explodeSound.clip.length);
		if (_shadow != null)
		{
			_shadow.MarkForDestruction();
			// Nulling the shadow stops a second Release from marking it again.
			_shadow = null;
		}
		base.Release();
	}

	public override int GetReach()
	{
		return (int)NPCData.RangeL100;
	}

	public override float GetHeightValue()
	{
		return 1f;
	}

	/// <summary>
	/// Damage falls off linearly with x-z distance. The factor f = 1 - d / NPCData.RangeL100,
	/// floored at 0, blends from GetSightValue (f = 0) to GetHpOffsetValue (f = 1) for the design
	/// level, so a target at half that range gets f = 0.5 and the midpoint value. The direction
	/// flag is true when the target lies at a smaller x than the bomb.
	/// </summary>
	public virtual AttackData GetAttackInfo(IAttackerUnit a_entityAttackTarget)
	{
		Vector3 position = a_entityAttackTarget.GetPosition();
		float num = position.x - _dynamicObjTransform.position.x;
		float num2 = position.z - _dynamicObjTransform.position.z;
		float num3 = Mathf.Sqrt(num * num + num2 * num2);
		float num4 = 1f - num3 / NPCData.RangeL100;
		num4 = ((!(num4 >= 0f)) ? 0f : num4);
		int attackLevel = MonoBasicLevel.levelManager.GetDesignLevelIndex();
		float num5 = NPCData.GetSightValue(attackLevel) + num4 * (NPCData.GetHpOffsetValue(attackLevel) - NPCData.GetSightValue(attackLevel));
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), num5, position.x - _dynamicObjTransform.position.x < 0f, true, 0f, 0f, 0, 0, 2, 2, 0, 1));
	}

	public virtual bool IsReloadReady()
	{
		return true;
	}

	public virtual float GetReloadTime()
	{
		return DynamicObjectData.DragFactor;
	}

	/// <summary>
	/// Reload only marks the bomb for removal, so a later Explode call skips its effects.
	/// </summary>
	public virtual void Reload()
	{
		_isToBeDestroyed = true;
	}

	public override IComboChain GetNextCombo()
	{
		// The owning NPC is looked up by _ownerID on each call.
		return MonoBasicLevel.levelManager.GetNpcManager().FindNPCById(_ownerID);
	}
}
