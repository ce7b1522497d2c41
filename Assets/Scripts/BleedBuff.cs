/*
 * Player buff that, while its player lives, deals _damage every 0.5 seconds as an attack from an
 * owner looked up by instance id. The owner comes from the player list or the enemy list,
 * depending on the affected player's type.
 */
using UnityEngine;
using System;

[Serializable]
public class BleedBuff : BasePlayerBuff
{
	//每0.5秒一次的伤害
	protected float _damage;
	//释放出流血技能的玩家
	protected BasicPlayer _owner;
	protected float _damageCD;
	[NonSerialized]
	protected static float BleedTickInterval = 0.5f;
	
	public BleedBuff(BasicPlayer player, float damage, float time, int ownerNumber) : base(time, player, BuffData.BuffTypeId09)
	{
		this._damage = damage;
		this._owner = _player.IsSpecialType() ? MonoBasicLevel.levelManager.GetPlayerManager().getPlayerByInstantId(ownerNumber)
			: MonoBasicLevel.levelManager.GetPlayerManager().getEnemyByInstantId(ownerNumber);
	}
	
	public override void OnAdded()
	{
		// Starting at zero makes the first tick land on the first ApplyEffect call with a positive
		// deltaTime.
		_damageCD = 0;
	}
	
	protected override void ApplyEffect()
	{
		if (_player.IsDead2())
		{
			ExpireNow();
		}
		else
		{
			_damageCD -= UnityEngine.Time.deltaTime;
			if (_damageCD < 0)
			{
				_damageCD = BleedTickInterval;
				//每次伤害造成后都需要计算，免得出现问题。
				_player.IsValid(_owner, DataLogicV2.ApplyAttackModifiers(
					new AttackData(_owner, _damage, !_player.IsPlayer(), false, 0, 0, 0, 1, 0, 2, 0, 1)));
			}
		}
	}
	
	public override void Release()
	{

	}
}
