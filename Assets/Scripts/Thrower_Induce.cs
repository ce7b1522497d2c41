using System;
using Combat;
using UnityEngine;

/// <summary>
/// A lure thrown like a grenade: once it lies on the ground and has been activated, enemies are
/// drawn to it for its lure time, and then it bursts, hitting every enemy within the induce
/// explode range. maxCount is the owner's lure cap, applied by the spawner.
/// </summary>
[Serializable]
public class Thrower_Induce : BaseThrower, IHitInfoProvider, IAttackInfo
{
	[NonSerialized]
	private static int ObjectTypeId = DynamicObjectData.ObjectIdEntry07;

	[NonSerialized]
	private static float ShadowScale = 0.6f;

	private bool _activated;

	private bool _landed;

	private int _lureLevel;

	private float _lureTimeLeft;

	private float _lureRange;

	private float _armDelay;

	public Thrower_Induce(GameObject monoRef, int runtimeID, Vector3 pos, bool inverted, Vector2 speedX, Vector2 speedY, Vector2 speedZ, int rotateAngleSpeed, int hitGroundNum, BasicPlayer basicPlayer, int lureLevel, float lureTime, float lureRange, int maxCount, float armDelay, int weaponID, BasePlayerState playerState)
		: base(monoRef, ObjectTypeId, runtimeID, pos, inverted, speedX, speedY, speedZ, rotateAngleSpeed, hitGroundNum, basicPlayer, true, -1, ShadowScale, AudioData.ThrowAExplodeSound, weaponID, playerState, false)
	{
		_activated = false;
		_landed = false;
		_lureLevel = lureLevel;
		_lureTimeLeft = lureTime;
		_lureRange = lureRange;
		_armDelay = armDelay;
	}

	/// <summary>
	/// The spawner activates the lure once the owner's older lures have been capped; the lure time
	/// then counts from the moment it lies on the ground, after the arming delay.
	/// </summary>
	public virtual void Activate()
	{
		_activated = true;
		_lureTimeLeft += _armDelay;
	}

	protected override void OnLanded()
	{
		_landed = true;
	}

	protected override void UpdateState()
	{
		base.UpdateState();
		if (!_activated || !_landed || IsMarkedForDestroy()) return;
		if (MonoBasicLevel.levelManager.IsInActionState()) return;
		_lureTimeLeft -= Time.deltaTime;
		if (_lureTimeLeft < 0)
		{
			Burst();
		}
	}

	/// <summary>
	/// The burst effect of the weapon's induce kind, a hit on every enemy around, then removal.
	/// </summary>
	public virtual void Burst()
	{
		MonoBasicLevel.levelManager.GetParticleManager().AddInduceEffect(_dynamicObjTransform.position, WeaponGeneralLogicV2.attackMethod[_weaponID]);
		InteractiveManager.InteractAllAround(this, _induceExplodeRange, _induceExplodeRange, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), new int[1] { InteractiveManager.Tag01 });
		if (!AudioGeneralLogicV2.IsSoundMuted()) _explodeSound.Play();
		MarkToDestroy();
	}

	/// <summary>
	/// A lure pushed out by the owner's cap bursts at once.
	/// </summary>
	public override void __nf25a3ecbac0116fdbb747757()
	{
		Burst();
	}

	/// <summary>
	/// Enemies drawn to the lure can strike it only while it lies active on the ground.
	/// </summary>
	public virtual bool IsValid(IAttackerUnit attacker, AttackData data)
	{
		return _activated && _landed && !IsMarkedForDestroy();
	}

	public override int GetBlockRadius()
	{
		return _lureLevel;
	}

	public override int GetReach()
	{
		return (int)_lureRange;
	}

	public override AttackData GetAttackInfo(IAttackerUnit atkTarget)
	{
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _induceExplodeDamage, (atkTarget.GetPosition().x - _dynamicObjTransform.position.x < 0), true, _induceExplodeRetreat, 0, DataLogicV2.GetElementGroup(_weaponID), DataLogicV2.GetElementIndex(_weaponID), DataLogicV2.GetWeaponTypeIndex(_weaponID), 2, 0, 1));
	}
}
