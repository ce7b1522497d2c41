/*
 * Straight horizontal projectile fired by a BaseNPC owner: each Tick moves it along x, slows its
 * speed toward a minimum magnitude, and then checks for a hit. A hit, or enough distance
 * travelled, only sets a flag that IsMarkedForDestroy reports, and Kill and Reload set the same
 * flag. When a struck target asks GetAttackInfo, the damage names the owner as its combo source
 * and carries an angle taken from the target's side relative to the arrow.
 */
using System;
using Boo.Lang.Runtime;
using Combat;
using UnityEngine;

[Serializable]
public class Arrow : BaseDynamicObject, IAttackInfo, IReloadable
{
	[NonSerialized]
	private static int ArrowTypeFlags = DynamicObjectData.ObjectIdEntry02;

	private bool _isToBeDestroyed;

	private float _speedX;

	private float _distanceX;

	private float _attackValue;

	private float _retreatDistance;

	private BaseNPC _owner;

	public Arrow(GameObject objView, int typeID, int x, int z, float speedX, float attackValue, float retreatDistance, BaseNPC owner) : base(objView, Arrow.ArrowTypeFlags, typeID, x, z)
	{
		if (owner.__n5ced918db4058273981bf7ae())
		{
			this._dynamicObjTransform.localScale = this._dynamicObjTransform.localScale * BaseNPC.hjq;
		}
		this._speedX = speedX;
		this._attackValue = attackValue;
		this._isToBeDestroyed = false;
		this._distanceX = 0f;
		this._retreatDistance = retreatDistance;
		// Mirrors arrows that move right: with a positive z scale the x scale turns negative, and
		// that sign is what the inherited IsPlayer reads.
		if (speedX > 0f)
		{
			Vector3 localScale = this._dynamicObjTransform.localScale;
			localScale.x = -this._dynamicObjTransform.localScale.z;
			this._dynamicObjTransform.localScale = localScale;
		}
		this._owner = owner;
	}

	protected override void UpdateView()
	{
	}

	protected override void UpdateState()
	{
		this._distanceX += this._speedX * Time.deltaTime;
		Vector3 position = this._dynamicObjTransform.position;
		position.x = this._dynamicObjTransform.position.x + this._speedX * Time.deltaTime;
		this._dynamicObjTransform.position = position;
		// Exponential drag: each frame the speed is multiplied by 1 - Jitter*dt and then clamped
		// so a moving arrow's magnitude stays at least CachedValue, keeping its sign; for example,
		// a factor of 0.98 turns 500 into 490.
		this._speedX *= 1f - NPC_10_Data.Jitter * Time.deltaTime;
		if (this._speedX > 0f && this._speedX < NPC_10_Data.CachedValue)
		{
			this._speedX = NPC_10_Data.CachedValue;
		}
		else
		{
			if (this._speedX < 0f && this._speedX > -NPC_10_Data.CachedValue)
			{
				this._speedX = -NPC_10_Data.CachedValue;
			}
		}
		this.CheckHit();
	}

	private void CheckHit()
	{
		int[] target = !this._owner.__n653b3bb3e18ef84d5b1e8ff9() ? EntityData.hfz : EntityData.hfr;
		IAttackerUnit interactableObject = InteractiveManager.InteractFirst(this, target, new int[]
		{
			InteractiveManager.Tag01, 
			InteractiveManager.Tag48
		});
		// _distanceX is signed, so the range test uses its absolute value for arrows flying either
		// way.
		if (!RuntimeServices.EqualityOperator(interactableObject, null) || Mathf.Abs(this._distanceX) >= NPC_10_Data.ThreatRange)
		{
			this.MarkForDestroy();
		}
	}

	public virtual void MarkForDestroy()
	{
		this._isToBeDestroyed = true;
	}

	public override bool IsMarkedForDestroy()
	{
		return this._isToBeDestroyed;
	}

	public override void Tick()
	{
		base.Tick();
	}

	public override void Kill()
	{
		this.MarkForDestroy();
	}

	public override int GetReach()
	{
		return DynamicObjectData.ArrowReach;
	}

	public override float GetHeightValue()
	{
		return NPC_10_Data.Morale;
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit interactedObj)
	{
		Vector3 targetPosition = interactedObj.GetPosition();
		// Atan2(0, dx) gives 0 when the target lies to the right and pi when it lies to the left,
		// so the angle is always purely horizontal.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(this.GetNextCombo(), this._attackValue, base.IsPlayer(), true, this._retreatDistance, Mathf.Atan2(0f, targetPosition.x - this._dynamicObjTransform.position.x), 0, 0, 0, 2, 0, 1));
	}

	public override IComboChain GetNextCombo()
	{
		// The as-cast yields null when the owner does not implement IComboChain.
		return this._owner as IComboChain;
	}

	public virtual bool IsReloadReady()
	{
		return true;
	}

	public virtual float GetReloadTime()
	{
		return DynamicObjectData.DragFactor;
	}

	public virtual void Reload()
	{
		this.MarkForDestroy();
	}
}
