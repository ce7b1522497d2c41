/*
 * Shared base for projectile-like objects: the constructor clones or adopts a view object, and
 * Tick runs the subclass's UpdateState and then its UpdateView. With forceZY set, world y is
 * recomputed from z after every Tick, which ties on-screen height to depth. Subclasses must
 * override UpdateState, UpdateView, IsMarkedForDestroy and Kill, and any geometry getter they use,
 * because the base versions throw.
 */
using System;
using Combat;
using UnityEngine;

[Serializable]
public class BaseDynamicObject : IAttackerUnit, IComboChain
{
	protected int _runtimeID;

	protected GameObject _dynamicObjView;

	protected Animation _dynamicObjAnimation;

	protected Transform _dynamicObjTransform;

	protected int _typeID;

	protected int _currentState;

	protected float _currentStateTimeLeft;

	protected int _ownerID;

	protected bool _forceZY;

	protected bool _isMatched;

	protected int _matchedID;

	/// <summary>
	/// The chained constructors default forceZY to true and isPreView to false.
	/// </summary>
	public BaseDynamicObject(GameObject objView, int typeFlags, int x, int z, int runtimeID) : this(objView, typeFlags, x, z, runtimeID, true)
	{
	}

	public BaseDynamicObject(GameObject objView, int typeFlags, int x, int z, int runtimeID, bool forceZY) : this(objView, typeFlags, x, z, runtimeID, forceZY, false)
	{
	}

	public BaseDynamicObject(GameObject objView, int typeFlags, int x, int z, int runtimeID, bool forceZY, bool isPreView)
	{
		this._runtimeID = runtimeID;
		// A preview reuses the passed object and the other path instantiates a copy; Release
		// destroys whichever object is held.
		this._dynamicObjView = ((!isPreView) ? ((GameObject)UnityEngine.Object.Instantiate(objView)) : objView);
		this._dynamicObjAnimation = this._dynamicObjView.animation;
		this._dynamicObjTransform = this._dynamicObjView.transform;
		this._forceZY = forceZY;
		if (this._forceZY)
		{
			// Without forceZY, x and z are not applied and the view keeps its own position; with
			// it, z = 200 places y at 200 * FieldOfViewTangent.
			this._dynamicObjTransform.position = new Vector3((float)x, (float)z * LevelConstants.FieldOfViewTangent, (float)z);
		}
		this._typeID = typeFlags;
		this._ownerID = -1;
		this._isMatched = false;
	}

	public virtual void Tick()
	{
		this.UpdateState();
		this.UpdateView();
		// Runs after UpdateState, so any z change made this frame is reflected in y.
		if (this._forceZY)
		{
			Vector3 position = this._dynamicObjTransform.position;
			position.y = this._dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent;
			this._dynamicObjTransform.position = position;
		}
	}

	protected virtual void UpdateView()
	{
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}

	protected virtual void UpdateState()
	{
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}

	public virtual int GetClass()
	{
		return this._typeID;
	}

	public virtual Vector3 GetPosition()
	{
		return this._dynamicObjTransform.position;
	}

	public virtual bool IsMarkedForDestroy()
	{
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}

	public virtual void Release()
	{
		UnityEngine.Object.Destroy(this._dynamicObjView);
		// Resets to -1, the same unowned value the constructor sets.
		this._ownerID = -1;
	}

	public virtual int GetHitForce()
	{
		return this._runtimeID;
	}

	public virtual void Kill()
	{
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}

	public virtual int GetLevel()
	{
		return this._ownerID;
	}

	public virtual void SetOwnerID(int ownerID)
	{
		this._ownerID = ownerID;
	}

	public virtual bool IsMatched()
	{
		return this._isMatched;
	}

	public virtual void SetMatched(int matchedPlayerID)
	{
		this._isMatched = true;
		this._matchedID = matchedPlayerID;
	}

	public virtual bool IsMatchedWith(int playerID)
	{
		// Compares against the stored ID only; _isMatched is reported separately by IsMatched.
		return this._matchedID == playerID;
	}

	public virtual int GetTouchRadius()
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public virtual int GetRadius()
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public virtual int GetFaction()
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public virtual int GetReach()
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public virtual bool IsAlive()
	{
		return true;
	}

	public virtual bool IsPlayer()
	{
		// The player side is read from the sign of the x scale, so mirroring a view by negating x
		// flips this result.
		return this._dynamicObjTransform.localScale.x > 0f;
	}

	public virtual float GetHeightValue()
	{
		return 1f;
	}

	public virtual IComboChain GetNextCombo()
	{
		return null;
	}

	public virtual int GetBlockRadius()
	{
		return 0;
	}

	public virtual int GetDefaultID()
	{
		return -1;
	}
}
