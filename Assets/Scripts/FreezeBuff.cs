/*
 * Freezes a player for the buff's duration. OnAdded refreshes the current weapon and resets
 * flashers, then each tick rewrites the skin's emission colour with a fixed tint, or expires the
 * buff at once if the player is dead. Release spawns a freeze-ground particle at the player's
 * position, resets the flashers again and writes a second fixed emission colour.
 */
using System;
using UnityEngine;

[Serializable]
public class FreezeBuff : BasePlayerBuff
{
	[NonSerialized]protected static float FreezeThreshold = 1.0f;
	[NonSerialized]protected static float FreezeDuration = 10;
	[NonSerialized]private static float DEFENCE_REDUCE_RATIO = 0.96f;
	
	//Init预备数据
	protected Transform _freezeShape;
	private int _status;
	
	public FreezeBuff(BasicPlayer player, float time, int status) : base(time, player, BuffData.BuffTypeId03)
	{
		_status = status;
	}
	
	//逻辑
	public override void OnAdded()
	{
		_player.UpdateCurrentWeapon();
		_player.ResetFlashers();
	}
	
	protected override void ApplyEffect()
	{
		if(_player.IsDead2())
		{
			ExpireNow();
			// Returning here keeps the tint from being written onto a dead player.
			return;
		}
		
		((SkinnedMeshRenderer)_player.GetSkin().transform.Find("Player_Skin").GetComponentInChildren(typeof(SkinnedMeshRenderer))).material.SetColor("_Emission" , new Color(0.15294118f,0.29411766f,0.36862746f,1));
	}
	
	public override void Release()
	{
		// The breaking particle spawns at the player's position when the freeze ends.
		MonoBasicLevel.levelManager.GetParticleManager().AddFreezeGround (_player.GetPosition());

		_player.ResetFlashers();
		((SkinnedMeshRenderer)_player.GetSkin().transform.Find("Player_Skin").GetComponentInChildren(typeof(SkinnedMeshRenderer))).material.SetColor("_Emission" , new Color(0.39215687f,0.39215687f,0.39215687f,1));
	}
}
