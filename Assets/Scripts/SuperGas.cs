/*
 * Maintains a gas cloud that FollowPosition keeps next to an entity and that hands itself to
 * InteractiveManager for normal-state players each time its cooldown lapses. It lasts practically
 * forever until ResetGas gives it a finite lifetime and starts its fade flash. UpdateState then
 * marks it for removal when that time runs out.
 */
using System;
using System.Collections.Generic;
using Combat;
using UnityEngine;

[Serializable]
public class SuperGas : BaseDynamicObject, IAttackInfo
{
	[NonSerialized]
	private static int _dynamicObjectType;

	private bool _isToBeDestroyed;

	private float _existTimeLeft;

	private float _attackValue;

	private float _attackCD;

	private Flasher _fadeOutFlasher;

	public SuperGas(GameObject dynamicObjCarrier, int instantiatePosX, int instantiatePosZ, int direction, float attackValue)
		: base(dynamicObjCarrier, _dynamicObjectType, instantiatePosX, instantiatePosZ, direction)
	{
		_attackValue = attackValue;
		// A zero cooldown means the first UpdateState attacks at once, since 0 minus the frame
		// time is negative.
		_attackCD = 0f;
		_isToBeDestroyed = false;
		// Effectively unlimited until ResetGas replaces it.
		_existTimeLeft = 99999999f;
		_fadeOutFlasher = new Flasher((Renderer)(_dynamicObjTransform.Find("Gas/Gas_Skin").renderer as SkinnedMeshRenderer), NPCData.FadeColor, NPCData.ReachAdjusted, NPCData.ScaleD10, NPCData.SpawnChanceRate, Flasher.ColorFlag);
		// Doubles the model's size in all three axes.
		_dynamicObjTransform.localScale = Vector3.one * 2f;
	}

	static SuperGas()
	{
		_dynamicObjectType = DynamicObjectData.ObjectIdEntry03;
	}

	protected override void UpdateView()
	{
	}

	protected override void UpdateState()
	{
		// After each attack, the cooldown restarts from NPCData.KnockbackResist seconds.
		_attackCD -= Time.deltaTime;
		if (_attackCD < 0f)
		{
			_attackCD = NPCData.KnockbackResist;
			List<IAttackerUnit> list = InteractiveManager.InteractAllByTags(this, new int[1] { EntityData._PlayerStateNormal }, new int[1] { InteractiveManager.Tag01 });
		}
		_existTimeLeft -= Time.deltaTime;
		if (_existTimeLeft < 0f)
		{
			_isToBeDestroyed = true;
		}
	}

	public virtual void ResetGas()
	{
		// Swaps the huge lifetime for NPCData.ReachBase and starts the fade flash for the
		// remaining life.
		_existTimeLeft = NPCData.ReachBase;
		_fadeOutFlasher.Start(NPCData.CountA);
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	public override void Tick()
	{
		base.Tick();
		// Lowers the local y by 60 after the base tick on each call.
		float num = _dynamicObjTransform.localPosition.y - 60f;
		Vector3 localPosition = _dynamicObjTransform.localPosition;
		float num2 = (localPosition.y = num);
		Vector3 vector2 = (_dynamicObjTransform.localPosition = localPosition);
		_fadeOutFlasher.Update();
	}

	public virtual void FollowPosition(Vector3 living_pos)
	{
		float x = living_pos.x;
		Vector3 position = _dynamicObjTransform.position;
		float num = (position.x = x);
		Vector3 vector2 = (_dynamicObjTransform.position = position);
		// Copies x and places the gas one unit lower in z than the followed position; y is left to
		// Tick.
		float num2 = living_pos.z - 1f;
		Vector3 position2 = _dynamicObjTransform.position;
		float num3 = (position2.z = num2);
		Vector3 vector4 = (_dynamicObjTransform.position = position2);
	}

	public override int GetReach()
	{
		return (int)NPCData.MaxHeight;
	}

	public override float GetHeightValue()
	{
		return 1.6666666f;
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit a_entityAttackTarget)
	{
		// The direction flag is true for targets that are not players, and the fourth argument is
		// false here, unlike in the other attacks.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue, !a_entityAttackTarget.IsPlayer(), false, 0f, 0f, 0, 0, 2, 2, 0, 1));
	}

	public override IComboChain GetNextCombo()
	{
		return MonoBasicLevel.levelManager.GetNpcManager().FindNpc(_ownerID);
	}
}
