/*
 * Overrides FindTargets so the thunder strike collects all objects of the EntityData.hfx types,
 * queried with tags Tag01 and Tag04, through InteractAllByTags.
 */
using System;

[Serializable]
public class AllAttackElectThunder : BossElectThunder
{
	public AllAttackElectThunder(UnityEngine.GameObject objView, int typeID, int x, int z, float speedX, float dirX, float attackValue) : 
		base(objView, typeID, x, z, speedX, dirX, attackValue)
	{
	}
	protected override void FindTargets()
	{
		InteractiveManager.InteractAllByTags(this, EntityData.hfx, new int[]
		{
			InteractiveManager.Tag01, 
			InteractiveManager.Tag04
		});
	}
}
