/*
 * Extends the base boss with a flat per-hit damage reduction and counterattacks that depend on
 * hard level. ApplyHit drops hits on a boss with empty HP and zero-damage hits. On the local side
 * it reduces the damage, shows stacked damage numbers, may return life to the attacker and call
 * one thunder on them, applies leech, spawns a hit particle and counts achievements. It then
 * flashes the boss and checks for death. The claw accessors pass attack info through overridable
 * methods.
 */
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class BaseWorldBoss : BaseBoss
{
	/// <summary>
	/// All fourteen arguments go to the base unchanged; the last one also sets the flat reduction.
	/// </summary>
	public BaseWorldBoss(GameObject objInput, int intArg1, int intArg2, bool intArg3, int intArg4, List<int> listArg1, List<int> listArg2, List<int> listArg3, List<int> listArg4, List<int> listArg5, bool flagArg1, bool flagArg2, int intArg5, int intArg6)
		: base(objInput, intArg1, intArg2, intArg3, intArg4, listArg1, listArg2, listArg3, listArg4, listArg5, flagArg1, flagArg2, intArg5, intArg6)
	{
		// Each hard level takes one point off every hit.
		_allDamageMinusCount = intArg6;
	}

	// Hard levels from which the boss strikes back at a player who drains it: two life returns,
	// and one thunder called onto the attacker once per fight.
	[System.NonSerialized]
	protected static int LifeReturnALevel = 2;
	[System.NonSerialized]
	protected static int LifeReturnBLevel = 3;
	[System.NonSerialized]
	protected static int ThunderLevel = 4;

	/// <summary>
	/// Subtracted from each hit on the local side; any result at or below zero becomes 1.
	/// </summary>
	protected int _allDamageMinusCount;

	protected bool _thunderCalled;

	protected bool _killRegenGiven;

	public virtual bool __n4bf0d03ca8f23a8fe59baa01() { return GetHardLevel() >= LifeReturnALevel; }

	public virtual bool __n0bd232eeba591149df623af4() { return GetHardLevel() >= LifeReturnBLevel; }

	public virtual bool __ncd3d0eba4b4b2f92d3505cb5() { return GetHardLevel() >= ThunderLevel; }

	public virtual bool __n97203c850a13dee500082b8a() { return _thunderCalled; }

	public virtual void __nfe1c811e922813a94675d5a8(bool called) { _thunderCalled = called; }

	public virtual bool __n1b9182302d3fd5a06d908f10() { return _killRegenGiven; }

	/// <summary>The claw hook of the fox bosses: its reach, its hit and where it lands.</summary>
	public virtual int GetClawAttackRange() { return GetCreateCollisionRadius(); }

	public virtual AttackData CreateClawAttack(Combat.IAttackerUnit target) { return BuildAttackData(target); }

	public virtual Vector3 GetClawPosition() { return GetPosition(); }

	/// <summary>
	/// Attack info goes through CreateClawAttack, so a subclass that overrides the claw methods
	/// changes what this returns.
	/// </summary>
	public override AttackData GetAttackInfo(Combat.IAttackerUnit target) { return CreateClawAttack(target); }

	protected override void ApplyHit(bool fromPlayer, float damage, int attackType, int hitType, int textType, int leechType, int flyTextMode, BasicPlayer attacker)
	{
		// Hits dropped here also skip the popup and SetDesignValue at the end.
		if (_HP.IsEmpty() || damage == 0f)
		{
			return;
		}
		_onHit = true;
		if (fromPlayer == IsPlayer() || !__n2ddedf015e6c0e0dd7763db9() || __n07589b8f4ca8f3637634d614())
		{
			if (_isLocal)
			{
				float num = _HP.GetCurrent();
				float num2 = damage - (float)_allDamageMinusCount;
				// With a reduction of 4, a hit of 10 becomes 6, while a hit of 3 gives -1 and is
				// raised to 1.
				damage = ((!(num2 <= 0f)) ? num2 : 1f);
				if (!RuntimeServices.EqualityOperator(attacker, null))
				{
					GameObject gameObject;
					if (flyTextMode == 1)
					{
						gameObject = MonoBasicLevel.levelManager.GetInLevelUI().ShowNumber(textType, (int)damage, _npcTransform.position, true);
						if (_continuesHurtFlyText.Count > 0)
						{
							// Gap between the newest stacked number and a point 90 units above the
							// boss; a destroyed newest entry counts as a full gap, so nothing
							// moves.
							float num3 = ((!(_continuesHurtFlyText[_continuesHurtFlyText.Count - 1] == null)) ? (_continuesHurtFlyText[_continuesHurtFlyText.Count - 1].transform.position.y - GetPosition().y - 90f) : CONTINUES_FLY_TEXT_DISTANCE);
							// When the gap is short, every live number is lifted by the shortfall:
							// with a spacing of 40 and a gap of 25, each rises 15.
							if (!(num3 >= CONTINUES_FLY_TEXT_DISTANCE))
							{
								for (int i = 0; i < _continuesHurtFlyText.Count; i++)
								{
									if (_continuesHurtFlyText[i] != null)
									{
										float y = _continuesHurtFlyText[i].transform.position.y + (CONTINUES_FLY_TEXT_DISTANCE - num3);
										Vector3 position = _continuesHurtFlyText[i].transform.position;
										_continuesHurtFlyText[i].transform.position = new Vector3(position.x, y, position.z);
									}
								}
							}
						}
						_continuesHurtFlyText.Add(gameObject);
					}
					else
					{
						gameObject = MonoBasicLevel.levelManager.GetInLevelUI().ShowNumber(textType, (int)damage, _npcTransform.position, false);
					}
					if (!attacker.__nad007c5c39db8f02734805c4())
					{
						// Returned amounts use the lesser of the damage and the HP before the hit,
						// so a hit of 50 on a boss at 20 HP counts as 20.
						float num4 = Mathf.Min(damage, num);
						// From hard level 3 both life returns can fire on the same hit, each only
						// while the attacker's HP rate is at or above the threshold.
						if (__n4bf0d03ca8f23a8fe59baa01() && attacker.GetHpRate() >= attacker.DRAGON_BORN_HP_THRESHOLD.value)
						{
							attacker.IsValid(this, DataLogicV2.ApplyAttackModifiers(new AttackData(this, num4 * NPCData.ScaleP015, !attacker.IsPlayer(), true, 0, 0, 0, 0, 3, 2, 0, 1)));
						}
						if (__n0bd232eeba591149df623af4() && attacker.GetHpRate() >= attacker.DRAGON_BORN_HP_THRESHOLD.value)
						{
							attacker.IsValid(this, DataLogicV2.ApplyAttackModifiers(new AttackData(this, num4 * NPCData.ScaleBa02, !attacker.IsPlayer(), true, 0, 0, 0, 0, 3, 2, 0, 1)));
						}
						if (__ncd3d0eba4b4b2f92d3505cb5() && !__n97203c850a13dee500082b8a())
						{
							Vector3 vector2 = attacker.GetPosition();
							// Thunder strength scales with the current design level's entry in
							// NPCData.bnf; the thunder lands at the attacker's x and z, truncated
							// to integers.
							float num5 = NPCData.ScaleAi20 * NPCData.bnf[MonoBasicLevel.levelManager.GetDesignLevelIndex()];
							NPCElectThunder thunder = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpcElectThunder((int)vector2.x, (int)vector2.z, num5, NPCData.bmr, NPCData.TimeC120);
							__nfe1c811e922813a94675d5a8(true);
						}
						attacker.ApplyLeech(num4, leechType);
						if (__n1e41fa5a397c649fafed65ef() && !__n1b9182302d3fd5a06d908f10())
						{
							attacker.ApplyKillRegen();
							attacker.ApplyKillRegenAmmo();
						}
					}
					// The particle lands at a random offset from the boss: horizontal within
					// GetHitboxOffset's x to y, vertical within GetHitboxSize's x to y, with the
					// boss's z kept.
					float x = Random.Range(NPCData.GetHitboxOffset(_typeID).x, NPCData.GetHitboxOffset(_typeID).y);
					float y2 = Random.Range(NPCData.GetHitboxSize(_typeID).x, NPCData.GetHitboxSize(_typeID).y);
					Vector2 vector3 = new Vector2(x, y2);
					float x2 = _npcTransform.position.x + vector3.x;
					float y3 = _npcTransform.position.y + vector3.y;
					Vector3 position2 = _npcTransform.position;
					Vector3 npcPosAfterHit = new Vector3(x2, y3, position2.z);
					MonoBasicLevel.levelManager.GetParticleManager().AddHit(npcPosAfterHit, fromPlayer);
					switch (hitType)
					{
					case 3:
						AchievementGeneralLogic.AddToCounter(1, AchievementGeneralLogicData.AchievementId117);
						AchievementGeneralLogic.AddToCounter(1, AchievementGeneralLogicData.AchievementId136);
						break;
					}
				}
			}
			// The flash and the death check run for every hit that passes the outer test, whether
			// local or not.
			_hitFlasher.Start(NPCData.ActiveStateA);
			if (_HP.IsEmpty())
			{
				HandleDeath(fromPlayer, true);
			}
		}
		// The popup shows the reduced damage only if the local branch ran; otherwise it shows the
		// raw value.
		if (GlobalVars.IsShadowEnabled)
		{
			MonoGizmoManager.GetInstance().PopupTextAtWorld(_npcTransform.position, "-" + damage.ToString("F2"));
		}
		MonoBasicLevel.levelManager.SetDesignValue(damage);
	}

	/// <summary>
	/// Empty override: calls to TakeDamage have no effect on this boss.
	/// </summary>
	public override void TakeDamage(int a, float b)
	{
	}
}
