/*
 * Each frame, UpdateState counts down an attack cooldown. Once it drops below zero, the cooldown
 * resets to half a second and InteractiveManager is asked to interact, with this object as the
 * source, with entities matching the given state and tag. A separate lifetime countdown starts the
 * fade once less than a second is left, and marks the object for destroy once it goes below zero.
 * UpdateView only advances the fade.
 */
using System;
using System.Collections.Generic;
using Combat;
using UnityEngine;

/// <summary>
/// Poison cloud an NPC leaves behind: it hurts players inside it every attack interval and fades
/// out over its last second.
/// </summary>
[Serializable]
public class Gas : BaseDynamicObject, IAttackInfo
{
	[NonSerialized]
	private static int _dynamicObjectType = DynamicObjectData.ObjectIdEntry03;

	[NonSerialized]
	private static float GasAttackValue = 15f;

	[NonSerialized]
	private static float GasAttackCD = 0.5f;

	[NonSerialized]
	private static float GasFadeTime = 1f;

	private bool _isToBeDestroyed;

	private float _existTimeLeft;

	private float _attackCD;

	private Flasher _fadeOutFlasher;

	public Gas(GameObject dynamicObjCarrier, int instantiatePosX, int instantiatePosZ, int direction, float lifetimeMax)
		: base(dynamicObjCarrier, _dynamicObjectType, instantiatePosX, instantiatePosZ, direction)
	{
		// Because the cooldown starts at zero, the first update attacks at once.
		_attackCD = 0f;
		_isToBeDestroyed = false;
		_existTimeLeft = lifetimeMax;
		// Fades the skin's colour towards transparent over GasFadeTime.
		_fadeOutFlasher = new Flasher((Renderer)(_dynamicObjTransform.Find("Gas/Gas_Skin").renderer as SkinnedMeshRenderer), new Color(1f, 1f, 1f, 0f), GasFadeTime, 0.1f, 0f, Flasher.ColorFlag);
	}

	protected override void UpdateView()
	{
		_fadeOutFlasher.Update();
	}

	protected override void UpdateState()
	{
		_attackCD -= Time.deltaTime;
		if (_attackCD < 0f)
		{
			_attackCD = GasAttackCD;
			List<IAttackerUnit> list = InteractiveManager.InteractAllByTags(this, new int[1] { EntityData._PlayerStateNormal }, new int[1] { InteractiveManager.Tag01 });
		}
		_existTimeLeft -= Time.deltaTime;
		// The fade starts once when the last second begins.
		if (_existTimeLeft < GasFadeTime && !_fadeOutFlasher.IsFlashing())
		{
			_fadeOutFlasher.Start(1);
		}
		if (_existTimeLeft < 0f)
		{
			// The flag is only read through IsMarkedForDestroy; this object never removes itself.
			_isToBeDestroyed = true;
		}
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	public override float GetHeightValue()
	{
		return 1.6666666f;
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit a_entityAttackTarget)
	{
		// Built fresh for each target from the owner's combo and GasAttackValue, then passed
		// through ApplyAttackModifiers.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), GasAttackValue, !a_entityAttackTarget.IsPlayer(), false, 0f, 0f, 0, 0, 2, 2, 0, 1));
	}

	public override IComboChain GetNextCombo()
	{
		// The combo chain is the NPC that owns the cloud, found by _ownerID.
		return MonoBasicLevel.levelManager.GetNpcManager().FindNpc(_ownerID);
	}
}
