using System;
using Boo.Lang.Runtime;
using Combat;
using UnityEngine;

/// <summary>
/// A trap thrown like a grenade: instead of bursting where it lands it lies armed on the ground
/// and gives the grenade blast once an enemy steps on it. maxCount is the owner's mine cap,
/// applied by the spawner.
/// </summary>
[Serializable]
public class Thrower_Mine : Thrower_Grenade
{
	[NonSerialized]
	private static float ArmDelay = 0.5f;

	private bool _armed;

	private float _armTimeLeft;

	public Thrower_Mine(GameObject monoRef, int runtimeID, Vector3 pos, bool inverted, Vector2 speedX, Vector2 speedY, Vector2 speedZ, int rotateAngleSpeed, int hitGroundNum, BasicPlayer basicPlayer, float attackValue, float criticalRate, float attackRadius, float retreatMax, float retreatMin, float attackMinValue, int maxCount, int weaponID, BasePlayerState playerState)
		: base(monoRef, runtimeID, pos, inverted, speedX, speedY, speedZ, rotateAngleSpeed, hitGroundNum, basicPlayer, attackValue, criticalRate, attackRadius, retreatMax, retreatMin, attackMinValue, weaponID, playerState)
	{
		// Mines answer their own class, so the spawner counts them apart from grenades.
		_typeID = DynamicObjectData.ObjectIdEntry09;
		_armed = false;
		_armTimeLeft = ArmDelay;
	}

	/// <summary>
	/// Landing only arms the mine; it goes off after the short arming delay, when stepped on.
	/// </summary>
	protected override void OnLanded()
	{
		_armed = true;
		_armTimeLeft = ArmDelay;
	}

	protected override void UpdateState()
	{
		base.UpdateState();
		if (!_armed || IsMarkedForDestroy() || _isMatched) return;
		if (_armTimeLeft > 0)
		{
			_armTimeLeft -= Time.deltaTime;
			return;
		}
		IAttackerUnit trigger = CollisionManager.FindFirstHit(this, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), CollisionManager.FrontCheck);
		if (!RuntimeServices.EqualityOperator(trigger, null))
		{
			_armed = false;
			base.OnLanded();
		}
	}

	/// <summary>
	/// A mine pushed out by the owner's cap bursts where it lies.
	/// </summary>
	public override void __nf25a3ecbac0116fdbb747757()
	{
		_armed = false;
		Kill();
	}
}
