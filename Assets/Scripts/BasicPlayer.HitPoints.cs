/*
 * Computes the player's maximum hit points by summing level, costume and role values, scaling the
 * sum by a ratio and a PvP-only factor, and storing it as a new bounded resource.
 */
using UnityEngine;
using Combat;

public partial class BasicPlayer : ITargetListener, IHitInfoProvider, IAttackInfo, IGuardable, IPatrolable, IAttackCaster, IDeflectHandler, IResistHandler, IFlinchHandler, ICooldownHandler, ITimeScaled, IAttackerUnit, Charmer, Fearer, IHitTest, IComboChain, IKnockback, IDefenseModifier, IStaminaCost, IShieldState, ICooldownTimer, IBuffTarget, IStunnable, IAttackHandler, IHitReceiver, IBlockable, IProjectileLauncher, ISpawnable, IPoisonable, IFreezable, IAttackResponder, IBurnable, IAimTarget, IAttackValidator, IFlashable, ISlowable, IPushable, IEffectHost, IPausable, IAimPoint, ISwappable, IImpactHandler
{
	protected virtual void CalculateHitPoints()
	{
		float roleLevelHp = PlayerGeneralLogicV2.GetExpCapByLevel(_EXPLevel.value);
		// Only the first costume counts; its star addition scales its passive value, so 100 with
		// an addition of 0.2 gives 120.
		float costumeHp = CostumeGeneralLogicV2.getPassiveHPV2(_costumeIIDList[0], _costumeLevelList[0]) * ( 1 + CostumeGeneralLogicV2.GetCostumeStarAddition( _costumeIIDList[0], _costumeStarList[0] ) );
		float roleHp = RoleGeneralLogic.rfz(_roleIID);
		// Outside PvP levels this factor is 1, leaving the total unchanged.
		float playerItemHp =  MonoBasicLevel.levelManager.IsPvPLevel() ? PlayerData.fpe(false) : 1f;
		// A HP_RATIO of 0.1 raises the summed value by ten percent.
		HitPoints = new BoundedResource( ( roleLevelHp + costumeHp + roleHp ) * ( 1 + HP_RATIO.value ) * playerItemHp, true );
	}
}
