/*
 * Shadow that follows an owner transform. It takes the owner's x, a y computed from the owner's z,
 * and a z pushed further out by a set offset. When not fixed, it shrinks as the owner rises above
 * that y. Activate binds the owner and Deactivate unbinds it; losing the owner marks the shadow
 * finished so its pool can reclaim it.
 */
using System;
using UnityEngine;

[Serializable]
public class ShadowParticle : BaseParticle
{
	protected Transform _particleOwnerTransform;

	private bool _toBeDestory;

	private float _originalY;

	private float _originalRatio;

	private bool _fixed;

	private float _particle_Z_Move;

	public ShadowParticle(Transform transform, int particleID, int globalIndex)
		: base(transform, particleID, globalIndex)
	{
		_toBeDestory = false;
		_particleTransform.localScale = Vector3.zero;
		_originalRatio = 1f;
		_particle_Z_Move = 2f;
	}

	public override void Dispose()
	{
		_particleOwnerTransform = null;
		base.Dispose();
	}

	public override void Activate(Transform ownerTransform, float radio, bool needFixed)
	{
		if (_isActive)
		{
			throw new Exception(MoleExceptions.MORE_THAN_ONE_REFERENCE_EXCEPTION);
		}
		_fixed = needFixed;
		_originalRatio = radio;
		_particleTransform.localScale = Vector3.zero;
		_isActive = true;
		_toBeDestory = false;
		// An owner still bound from an earlier use means Deactivate was not called in between.
		if (_particleOwnerTransform != null)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_particleOwnerTransform = ownerTransform;
		_originalY = _particleOwnerTransform.position.y;
		_particleTransform.position = _particleOwnerTransform.position;
		// The shadow's y is the owner's z times the field-of-view tangent, not the owner's own y;
		// z is then moved out by _particle_Z_Move, which defaults to 2.
		float num = _particleOwnerTransform.position.z * LevelConstants.FieldOfViewTangent;
		Vector3 position;
		Vector3 vector = position = _particleTransform.position;
		float num3;
		float num4 = position.y = (num3 = num);
		Vector3 vector3 = _particleTransform.position = position;
		float num6 = _particleTransform.position.z + _particle_Z_Move;
		Vector3 position2;
		Vector3 vector5 = position2 = _particleTransform.position;
		float num8 = position2.z = num6;
		Vector3 vector7 = _particleTransform.position = position2;
		// A non-fixed shadow whose owner is off the computed y starts hidden at scale zero and
		// only gets a size in Tick. A fixed one takes the full ratio and keeps it, because Tick
		// never rescales a fixed shadow.
		if (!_fixed && _particleTransform.position.y != _particleOwnerTransform.position.y)
		{
			_particleTransform.localScale = Vector3.zero;
		}
		else
		{
			_particleTransform.localScale = Vector3.one * _originalRatio;
		}
	}

	public override void Deactivate()
	{
		if (!_isActive)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_isActive = false;
		_particleOwnerTransform = null;
		int globalZ = GlobalVars.MinCameraHeight;
		Vector3 position;
		Vector3 vector = position = _particleTransform.position;
		float num3 = position.z = globalZ;
		Vector3 vector3 = _particleTransform.position = position;
		_toBeDestory = false;
	}

	public override void Tick()
	{
		if (!IsActive())
		{
			return;
		}
		// Unity's object test is also false for an owner that has been destroyed, not only for a
		// null reference.
		if (!_particleOwnerTransform)
		{
			MarkForDestruction();
			return;
		}
		_particleTransform.position = _particleOwnerTransform.position;
		float num = _particleOwnerTransform.position.z * LevelConstants.FieldOfViewTangent;
		Vector3 vector4;
		Vector3 vector = vector4 = _particleTransform.position;
		float num3;
		float num4 = vector4.y = (num3 = num);
		Vector3 vector5 = _particleTransform.position = vector4;
		float num6 = _particleTransform.position.z + _particle_Z_Move;
		Vector3 position;
		Vector3 vector7 = position = _particleTransform.position;
		float num8 = position.z = num6;
		Vector3 vector9 = _particleTransform.position = position;
		if (!_fixed && _particleTransform.position.y != _particleOwnerTransform.position.y && _originalY != 0.0)
		{
			// Scale shrinks linearly with the owner's height above the shadow, relative to its y
			// at activation. With _originalY 10, owner y 6 and shadow y 2, the scale is (1 - 4/10)
			// = 0.6 times the ratio. The zero check avoids dividing by zero.
			_particleTransform.localScale = Vector3.one * (1f - (_particleOwnerTransform.position.y - _particleTransform.position.y) / _originalY) * _originalRatio;
		}
	}

	public virtual void MarkForDestruction()
	{
		_toBeDestory = true;
		_particle_Z_Move = 2f;
	}

	public override bool IsFinished()
	{
		return _toBeDestory;
	}

	public virtual void SetParticleZMove(float upZ)
	{
		// The new z offset applies from the next Tick; MarkForDestruction sets it back to 2.
		_particle_Z_Move = upZ;
	}
}
