/*
 * Base for reusable particle objects. The constructor instantiates the prefab and parks it at z =
 * MinCameraHeight. Activate places it and marks it in use, and Deactivate parks it again. Tick and
 * IsFinished are per-frame hooks that do nothing here. The active flag enforces strict
 * alternation: activating twice or deactivating twice throws.
 */
using System;
using UnityEngine;
[Serializable]
public class BaseParticle
{
	/// <summary>
	/// Type and runtime ids are stored only to be returned by the getters.
	/// </summary>
	private int _typeID;
	private int _runtimeID;
	protected bool _isActive;
	/// <summary>
	/// Instance created from the prefab and owned by this object until Dispose destroys it.
	/// </summary>
	protected Transform _particleTransform;
	public BaseParticle(Transform prefab, int typeId, int runtimeId)
	{
		this._particleTransform = (Transform)UnityEngine.Object.Instantiate(prefab);
		this._typeID = typeId;
		this._runtimeID = runtimeId;
		this._isActive = false;
		int num = (int)GlobalVars.MinCameraHeight;
		Vector3 position = this._particleTransform.position;
		position.z = (float)num;
		this._particleTransform.position = position;
	}
	public virtual void Dispose()
	{
		UnityEngine.Object.Destroy(this._particleTransform.gameObject);
		this._particleTransform = null;
	}
	public virtual bool IsActive()
	{
		return this._isActive;
	}
	public virtual void Activate(Vector3 position)
	{
		// Stops a particle that is still in use from being activated again.
		if (this._isActive)
		{
			throw new Exception(MoleExceptions.MORE_THAN_ONE_REFERENCE_EXCEPTION);
		}
		this._isActive = true;
		this._particleTransform.position = position;
		// After placing, z is moved one unit lower than requested; a requested z of 10 ends at 9.
		float num = this._particleTransform.position.z - 1f;
		Vector3 newPosition = this._particleTransform.position;
		newPosition.z = num;
		this._particleTransform.position = newPosition;
	}
	/// <summary>
	/// The forms below are implemented by the particle kinds that take them (shadow, pre-animated,
	/// born, smoke, laser, solid); a kind that does not take a form throws.
	/// </summary>
	public virtual void Activate(Transform ownerTransform, float ratio, bool needFixed)
	{
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	public virtual void Activate(Vector3 position, bool faceLeft)
	{
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	public virtual void Activate(Vector3 position, bool faceLeft, bool useDarkTint)
	{
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	public virtual void Activate(Vector3 position, bool faceLeft, Vector3 vector)
	{
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	public virtual void Activate(Vector3 position, bool faceLeft, float width, Color color)
	{
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	public virtual void Launch(Vector3 pos, bool isLeft, int moveDirX, int moveDirY)
	{
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	public virtual void Launch(Vector3 pos, bool isLeft, Vector2 moveRangeX, Vector2 moveRangeY, Vector2 moveRangeZ, Vector2 scaleRange, int rotateAngleSpeed, int hitGroundTotalCount)
	{
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	public virtual void Deactivate()
	{
		// Deactivating an idle particle throws, so each Deactivate must follow an Activate.
		if (!this._isActive)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		this._isActive = false;
		int num = (int)GlobalVars.MinCameraHeight;
		Vector3 position = this._particleTransform.position;
		position.z = (float)num;
		this._particleTransform.position = position;
	}
	public virtual int GetTypeId()
	{
		return this._typeID;
	}
	public virtual int GetRuntimeId()
	{
		return this._runtimeID;
	}
	/// <summary>
	/// Default: no per-frame behaviour.
	/// </summary>
	public virtual void Tick()
	{
	}
	/// <summary>
	/// Default: a base particle never reports itself finished.
	/// </summary>
	public virtual bool IsFinished()
	{
		return false;
	}
	public virtual Transform GetTransform()
	{
		return this._particleTransform;
	}
}
