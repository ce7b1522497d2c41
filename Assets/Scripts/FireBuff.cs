/*
 * Burns a player for a set time. Every half second it deals the stored damage to the player as an
 * attack credited to an owner found by number, while a flasher tints the renderer and a burn
 * particle follows the player. The buff expires at once when the player is dead.
 */
using System;
using UnityEngine;

[Serializable]
public class FireBuff : BasePlayerBuff
{
	//静态数据
	[NonSerialized]protected static float DamageInterval = 0.5f;
	[NonSerialized]protected static Color FlameColor = new Color(255.0f/255.0f, 80.0f/255.0f, 0, 1) * 5;
	[NonSerialized]protected static float FlashFadeIn = 0.2f;
	[NonSerialized]protected static float FlashFadeOut = 0.2f;
	[NonSerialized]protected static int FlashCount = 1;
	
	//Init预备数据
	protected float _damage;
	protected BasicPlayer _owner;
	//数据
	protected float _damageCD;
	protected Transform _fireParticle;
	protected Flasher _fireFlasher;
	public FireBuff(BasicPlayer player, float damage, float time, int no) : base(time, player, BuffData.BuffTypeId08)
	{
		_damage = damage;
		// The owner comes from the enemy players when the burned player is a special type, and
		// from the own players otherwise.
		_owner = player.IsSpecialType() ? MonoBasicLevel.levelManager.GetPlayerManager().GetBasicPlayerFromEnemy(no) : MonoBasicLevel.levelManager.GetPlayerManager().GetBasicPlayerFromOwn(no);
		// The tint holds for the duration minus both fades, so a 3-second burn fades in over 0.2
		// s, holds for 2.6 s and fades out over 0.2 s.
		_fireFlasher = new Flasher(_player.GetPlayerRenderer(), FlameColor,  FlashFadeIn , time - FlashFadeIn - FlashFadeOut, FlashFadeOut, Flasher.ColorFlag); 
	}
	
	//逻辑
	public override void OnAdded()
	{
		// Starting at zero makes the first tick deal damage at once.
		_damageCD = 0;
		GameObject fireGameObject  = (GameObject) GameObject.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/BurnParticle") as GameObject);
		fireGameObject.renderer.materials[0].renderQueue = ParticleData.MATERIAL_ATTACK;
		_fireParticle = fireGameObject.transform;
		
		_fireFlasher.Start(FlashCount);
	}
	
	protected override void ApplyEffect()
	{
		if(_player.IsDead2())
		{
			ExpireNow();
			_fireFlasher.Reset();
			return;
		}
		
		_fireFlasher.Update();
		
		_damageCD -= Time.deltaTime;
		if(_damageCD < 0)
		{
			_damageCD = DamageInterval;
			_player.IsValid(_owner, DataLogicV2.ApplyAttackModifiers(new AttackData(_owner, _damage, !_player.IsPlayer(), false,0,0,1,3,0, 2, 0, 1)));
		}
		
		if(_fireParticle)
			_fireParticle.position = _player.GetTransform().position + new Vector3(0,120,-5);
	}
	
	public override void Release()
	{
		if(_fireParticle) ((GameObject) _fireParticle.gameObject).particleEmitter.emit= false;
	}
}
