/*
 * Computes combat damage in two stages, both driven by AttackData. ApplyAttackModifiers scales a
 * hit's damage by the attacker's stats and writes the result back with SetDamage.
 * CalculateIncomingDamage starts from GetDamage, so when it runs after the first stage it builds
 * on that scaled value, then applies the target's defences, resistances, block chances and buffs.
 * Both stages read level-wide state: LevelGeneralLogicV2 gauges and the live NPC count from
 * MonoBasicLevel.levelManager. The three lookup helpers turn entries in WeaponGeneralLogicV2's
 * name tables into the integer codes those damage branches test.
 */
using System;
using UnityEngine;
using Object = System.Object;

/// <summary>
/// Holds no fields; every method is static, so each result depends only on its arguments and on the
/// level-wide managers and gauges read during the call.
/// </summary>
[System.Serializable]
public class DataLogicV2
{
    public DataLogicV2()
    {
    }

    /// <summary>
    /// Multiplies the hit's damage by a chain of attacker factors. Players use stat ratios, and
    /// NPCs use their weakness, power, buff and difficulty values. The same AttackData instance
    /// comes back with its damage replaced.
    /// </summary>
    public static AttackData ApplyAttackModifiers(AttackData attackData)
    {
        Combat.IComboChain attacker = attackData.GetAttacker();
        float baseDamage = attackData.GetDamage();
        int weaponType = attackData.GetWeaponType();
        int elementType = attackData.GetElementType();
        BasicPlayer player = attacker as BasicPlayer;
        BaseNPC npc = attacker as BaseNPC;
        float damage = baseDamage;
        // If the attacker is classed as a player but is not a BasicPlayer, this branch is still
        // taken, the inner check fails, and the damage stays unchanged.
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(attacker, null) && EntityClassifier.IsOfClass(attacker.GetClass(), EntityData.PlayerCategory))
        {
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(player, null))
            {
                // Every factor multiplies, so modifiers stack multiplicatively. With stimulate 0.2
                // and weak 0.1 and the rest at 0, 100 damage becomes 100 × 1.2 × 0.9 = 108.
                damage *= (1f + player.STIMULATE_ATTACK_UP_RATIO.value) * (1f + player.FIGHTING_ATTACK_UP_RATIO.value) * (1f - player.WEAK_RATIO.value) * (1f + player.CURRENT_BLOCK_COUNTER_ATTACK_UP_RATIO.value);
                damage *= 1f + player.FUR_ATK_RATIO.value;
                // The comparison is inclusive, so with a threshold of 0.3 the bonus applies at
                // exactly 30% HP.
                if (player.GetHpRate() <= player.LOWHP_THRESHOLD.value)
                {
                    damage *= 1f + player.LOWHP_ATTACK_RATIO.value;
                }
                damage *= 1f + player.BLACKHOLE_ALL_ATTACK_UP.value;
                damage *= 1f + player.SACRIFICE_ALL_ATTACK_UP.value;
                // The all-attack bonus and reduction are combined inside one factor before
                // multiplying. With up 0.3 and reduce 0.1, the factor is 1.2.
                damage *= 1f + player.ALL_ATTACK_UP.value - player.ALL_ATTACK_REDUCE.value;
                // Needs a positive ratio and a current weight strictly below the threshold. Equal
                // weight gets no bonus.
                if (player.LESS_WEIGHT_MORE_ATK_ADD_RATIO.value > 0 &&
                    player.GetCurrentWeight() < player.LESS_WEIGHT_MORE_ATK_THRESHOLD.value)
                {
                    damage *= 1f + player.LESS_WEIGHT_MORE_ATK_ADD_RATIO.value;
                }
                // The NPC count is read live at the moment of the hit, so the bonus turns on or
                // off as enemies spawn or die.
                if (player.LESS_ENEMY_FURY_ATK_ADD_RATIO.value > 0 &&
                    MonoBasicLevel.levelManager.GetNpcManager().CountNPCs() < player.LESS_ENEMY_FURY_THRESHOLD.value)
                {
                    damage *= 1f + player.LESS_ENEMY_FURY_ATK_ADD_RATIO.value;
                }
                // This gauge scales every player hit, whatever its weapon or element.
                damage *= LevelGeneralLogicV2.GetPrimaryGauge();
                // These weapon codes match GetWeaponTypeIndex: 5 is pistol through 12 is thrower.
                // Codes 0 to 4, 13, 14 and the fallback 15 get no weapon-specific bonus.
                if (weaponType == 5)
                {
                    // The base, I_ and BUFF_ bonuses multiply together. Three bonuses of 0.1 give
                    // 1.1³ ≈ 1.331.
                    damage *= (1 + player.PISTOL_ATTACK_UP.value) * (1f + player.I_PISTOL_ATTACK_UP.value) *
                            (1f + player.BUFF_PISTOL_ATTACK_UP.value);
                }
                else if (weaponType == 6)
                {
                    damage *= (1 + player.SHOTGUN_ATTACK_UP.value) * (1f + player.I_SHOTGUN_ATTACK_UP.value) *
                            (1f + player.BUFF_SHOTGUN_ATTACK_UP.value);
                }
                else if (weaponType == 7)
                {
                    damage *= (1 + player.AUTOGUN_ATTACK_UP.value) * (1f + player.I_AUTOGUN_ATTACK_UP.value) *
                            (1f + player.BUFF_AUTOGUN_ATTACK_UP.value);
                }
                else if (weaponType == 8)
                {
                    damage *= (1 + player.SNIPER_ATTACK_UP.value) * (1f + player.I_SNIPER_ATTACK_UP.value) *
                            (1f + player.BUFF_SNIPER_ATTACK_UP.value);
                }
                else if (weaponType == 9)
                {
                    damage *= (1 + player.NEAR_ATTACK_UP.value) * (1f + player.I_NEAR_ATTACK_UP.value) *
                            (1f + player.BUFF_NEAR_ATTACK_UP.value);
                }
                else if (weaponType == 10)
                {
                    damage *= (1 + player.RPG_ATTACK_UP.value) * (1f + player.I_RPG_ATTACK_UP.value) * (1f + player.BUFF_RPG_ATTACK_UP.value);
                }
                else if (weaponType == 11)
                {
                    damage *= (1 + player.PLACE_ATTACK_UP.value) * (1f + player.I_PLACE_ATTACK_UP.value) * (1f + player.BUFF_PLACE_ATTACK_UP.value);
                }
                else if (weaponType == 12)
                {
                    damage *= (1 + player.THROWER_ATTACK_UP.value) * (1f + player.I_THROWER_ATTACK_UP.value) * (1f + player.BUFF_THROWER_ATTACK_UP.value);
                }
                // Element code 3 is "fire" in GetElementIndex, so only fire hits get
                // FIRE_ATTACK_UP.
                if (elementType == 3)
                {
                    damage *= 1 + player.FIRE_ATTACK_UP.value;
                }
                else if (elementType == 6)
                {
                    // Element code 6 throws away every player multiplier applied above, including
                    // the gauge, and restores the unmodified base damage.
                    damage = baseDamage;
                }
            }
        }
        else if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(attacker, null) &&
                 EntityClassifier.IsOfClass(attacker.GetClass(), EntityData.NpcCategory) &&
                 !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(npc, null))
        {
            // These NPC values are plain floats, not .value wrappers. With WEAK_RATIO 0.2 and
            // FIGHT_POWER_UP_RATIO 0.5, the factor is 0.8 × 1.5 = 1.2.
            damage *= (1f - npc.WEAK_RATIO) * (1f + npc.FIGHT_POWER_UP_RATIO);
            damage *= 1f + npc.GetAttackUpRatio();
            damage *= 1f + npc.GetBuffAttackUpRatio();
            // The difficulty scale is a direct multiplier, not 1 + ratio, so a scale of 1 leaves
            // damage unchanged.
            damage *= npc.GetDifficultyAttackScale();
        }
        // The damage is written back into attackData, and CalculateIncomingDamage later reads it
        // through GetDamage.
        attackData.SetDamage(damage);
        return attackData;
    }

    /// <summary>
    /// Returns the damage the target actually takes and does not write it back into attackData.
    /// Targets that are neither a player nor an NPC receive the incoming value unchanged.
    /// </summary>
    public static float CalculateIncomingDamage(Combat.IAttackerUnit target, AttackData attackData)
    {
        BasicPlayer attackerPlayer = attackData.GetAttacker() as BasicPlayer;
        BasicPlayer player = target as BasicPlayer;
        BaseNPC npc = target as BaseNPC;
        float damage = attackData.GetDamage();
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(target, null) && EntityClassifier.IsOfClass(target.GetClass(), EntityData.PlayerCategory))
        {
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(player, null))
            {
                // The damage-taken bonuses and reductions are added together into one multiplier
                // before any floor or product is applied.
                float damageMultiplier = 1f + player.ALL_DAMAGE_UP.value - player.ALL_DAMAGE_DOWN.value +
                            player.GetBuffController().GetDamageTakenModifier();
                int weaponType = attackData.GetWeaponType();
                // The low-enemy reduction only covers weapon codes 0 to 4, and only while fewer
                // NPCs are alive than the threshold.
                if (weaponType >= 0 && weaponType <= 4 &&
                    player.LESS_ENEMY_FURY_DMG_REDUCE_RATIO.value > 0 &&
                    MonoBasicLevel.levelManager.GetNpcManager().CountNPCs() <
                    player.LESS_ENEMY_FURY_THRESHOLD.value)
                {
                    damageMultiplier *= 1f - player.LESS_ENEMY_FURY_DMG_REDUCE_RATIO.value;
                }
                // The floor of 0.25 covers the additive multiplier and the fury reduction
                // together. With DOWN 0.9 and the others at 0, 0.1 is raised to 0.25, so the
                // target still takes at least a quarter before the remaining factors.
                damage *= UnityEngine.Mathf.Max(damageMultiplier, 0.25f) * (1f + player.FRAGILE_RATIO.value) *
                       (1f - player.REDUCE_DMG_RATIO.value) * (1f - player.FROSTY_REDUCE_DMG_BUFF_TYPE.value) *
                       (1f - player.CURRENT_BLOCK_COUNTER_DAMAGE_REDUCE_RATIO.value) * LevelGeneralLogicV2.GetSecondaryGauge();
                // The unit must lie in (0, 1]. That keeps the division below away from zero and
                // the unit count finite.
                if (player.LESS_HP_MORE_DEFENCE_HP_UNIT.value > 0 &&
                    player.LESS_HP_MORE_DEFENCE_HP_UNIT.value <= 1)
                {
                    // The cast truncates toward zero, so only whole lost-HP units count. With unit
                    // 0.25 at 40% HP, 0.6 / 0.25 = 2.4, which gives 2 units. A unit value of 0
                    // fails the range check above, so this step is skipped.
                    int lostHpUnits = (int) ((1f - player.GetHpRate()) / player.LESS_HP_MORE_DEFENCE_HP_UNIT.value);
                    // With 2 lost units and a per-unit reduction of 0.15, damage is multiplied by
                    // 0.7. Enough units drive the factor to the floor of 0, not below it.
                    damage *= UnityEngine.Mathf.Max(1f - lostHpUnits * player.LESS_HP_MORE_DEFENCE_ALL_DAMAGE_DOWN_UNIT.value,
                        (float) 0);
                }
                // Categories 0 and 1 use the melee reduction and block stats, and 2 and 3 use the
                // ranged ones. Any other category skips both.
                int attackCategory = attackData.GetAttackCategory();
                if (attackCategory == 0 || attackCategory == 1)
                {
                    damage *= 1f - player.MELEE_DAMAGE_DOWN.value;
                    // Random.value lies in [0, 1], so a block ratio of 0.3 blocks about 30% of
                    // qualifying hits. A ratio of 0 never blocks.
                    if (UnityEngine.Random.value < player.MELEE_BLOCK_RATIO.value)
                    {
                        // A block subtracts a flat amount and never goes below zero. 50 damage
                        // with a block value of 20 leaves 30, and with 60 it leaves 0.
                        damage = damage - player.MELEE_BLOCK_VALUE.value <= 0 ? 0 : damage - player.MELEE_BLOCK_VALUE.value;
                        MonoBasicLevel.levelManager.GetParticleManager()
                            .ShowBlockEffect(player.GetPosition());
                    }
                }
                else if (attackCategory == 2 || attackCategory == 3)
                {
                    damage *= 1f - player.RANGED_DAMAGE_DOWN.value;
                    // The ranged block chance comes from a method rather than a stat field, but it
                    // blocks the same way as the melee path, using RANGED_BLOCK_MAX_VALUE as the
                    // flat amount.
                    if (UnityEngine.Random.value < player.GetRangedBlockRatio())
                    {
                        damage = damage - player.RANGED_BLOCK_MAX_VALUE.value <= 0 ? 0 : damage - player.RANGED_BLOCK_MAX_VALUE.value;
                        MonoBasicLevel.levelManager.GetParticleManager()
                            .ShowBlockEffect(player.GetPosition());
                    }
                }
                int damageMode = attackData.GetDamageMode();
                // Damage mode 4 replaces everything computed above, including blocks, with a fixed
                // huge value.
                if (damageMode == 4)
                {
                    damage = 99999999f;
                }
            }
        }
        else if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(target, null) &&
                 EntityClassifier.IsOfClass(target.GetClass(), EntityData.NpcCategory) &&
                 !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(npc, null))
        {
            // Clamping to [-1, 1] keeps each factor between 0 and 2. A ratio of 1 removes all
            // damage, and -1 doubles it.
            damage *= 1 - UnityEngine.Mathf.Clamp(npc.GetAllDamageReduceRatio(), -1f, 1f);
            // The elite bonus needs the attacker to be a BasicPlayer. NPC attackers never get it.
            if (npc.IsElite()
                && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(attackerPlayer, null))
            {
                damage *= (1f + attackerPlayer.ELITE_ATTACK_UP.value);
            }
			// Damage kind 0 is checked against physical defence and kind 1 against elemental
			// defence. Any other kind skips both defence steps.
			int cons = attackData.GetDamageKind();
			if (cons == 0)
            {
                // The defence and gauge are added before clamping. 0.7 + 0.5 = 1.2 clamps to 1,
                // which zeroes the damage. The cover reduction then multiplies separately.
                damage *= (1 - UnityEngine.Mathf.Clamp(npc.GetPhysicalDefence() + LevelGeneralLogicV2.GetHealthGauge(), -1f, 1f)) * (1f - npc.COVER_PHYSICAL_DAMAGE_REDUCE);
                // A physical hit on a physical cover shows the cover effect. If only elemental
                // cover is present, the miss effect shows instead, because that cover did not
                // apply.
                if (npc.COVER_PHYSICAL_DAMAGE_REDUCE > 0 && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(npc.coverElite, null))
                {
                    npc.coverElite.ShowCoverEffect(attackData.IsSecondaryHit());
                }
                else if (npc.COVER_ELEMENTAL_DAMAGE_REDUCE > 0)
                {
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(npc.coverElite, null))
					{
						npc.coverElite.ShowCoverMissEffect(attackData.IsSecondaryHit());
					}
                }
            }
            else if (cons == 1)
            {
                // Mirrors the physical branch, with elemental defence, the mana gauge and
                // elemental cover swapped in.
                damage *= (1 - UnityEngine.Mathf.Clamp(npc.GetElementalDefence() + LevelGeneralLogicV2.GetManaGauge(), -1f, 1f)) * (1f - npc.COVER_ELEMENTAL_DAMAGE_REDUCE);
                if (npc.COVER_ELEMENTAL_DAMAGE_REDUCE > 0 && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(npc.coverElite, null))
                {
                    npc.coverElite.ShowCoverEffect(attackData.IsSecondaryHit());
                }
                else if (npc.COVER_PHYSICAL_DAMAGE_REDUCE > 0)
                {
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(npc.coverElite, null))
					{
						npc.coverElite.ShowCoverMissEffect(attackData.IsSecondaryHit());
					}
                }
            }
			// Element codes 0 to 5 follow GetElementIndex: pure, bleed, ice, fire, light and
			// power. Each code pairs its resistance with a different gauge.
			int deal = attackData.GetElementType();
			if (deal == 0)
            {
                // Both vulnerability factors are left unclamped and multiply after the clamped
                // resistance, so they can raise damage without limit.
                damage *= (1 - UnityEngine.Mathf.Clamp(npc.GetPureResist() + LevelGeneralLogicV2.GetStaminaGauge(), -1f, 1f)) * (1f + npc.GetElementVulnerability()) * (1f + npc.GetBuffElementVulnerability());
            }
            else if (deal == 1)
            {
                damage *= (1 - UnityEngine.Mathf.Clamp(npc.GetBleedResist() + LevelGeneralLogicV2.GetShieldGauge(), -1f, 1f)) * (1f + npc.GetElementVulnerability()) * (1f + npc.GetBuffElementVulnerability());
            }
            else if (deal == 2)
            {
                damage *= (1 - UnityEngine.Mathf.Clamp(npc.GetIceResist() + LevelGeneralLogicV2.GetArmorGauge(), -1f, 1f)) * (1f + npc.GetElementVulnerability()) * (1f + npc.GetBuffElementVulnerability());
            }
            else if (deal == 3)
            {
                damage *= (1 - UnityEngine.Mathf.Clamp(npc.GetFireResist() + LevelGeneralLogicV2.GetLuckGauge(), -1f, 1f)) * (1f + npc.GetElementVulnerability()) * (1f + npc.GetBuffElementVulnerability());
            }
            else if (deal == 4)
            {
                damage *= (1 - UnityEngine.Mathf.Clamp(npc.GetLightResist() + LevelGeneralLogicV2.GetSpeedGauge(), -1f, 1f)) * (1f + npc.GetElementVulnerability()) * (1f + npc.GetBuffElementVulnerability());
            }
            else if (deal == 5)
            {
                damage *= (1 - UnityEngine.Mathf.Clamp(npc.GetPowerResist() + LevelGeneralLogicV2.GetCritGauge(), -1f, 1f)) * (1f + npc.GetElementVulnerability()) * (1f + npc.GetBuffElementVulnerability());
            }
            else if (deal == 6)
            {
                // Element 6 uses a single clamped resistance, with no gauge and no vulnerability
                // factors.
                damage *= 1 - UnityEngine.Mathf.Clamp(npc.GetOtherElementResist(), -1f, 1f);
            }
			// Weapon codes with no branch, such as 13 or the fallback 15 from GetWeaponTypeIndex,
			// take no weapon resistance.
			int attack = attackData.GetWeaponType();
			if (attack == 0)
            {
                damage *= 1 - UnityEngine.Mathf.Clamp(npc.GetWeaponResist0(), -1f, 1f);
            }
            else if (attack == 1)
            {
                damage *= 1 - UnityEngine.Mathf.Clamp(npc.GetWeaponResist1(), -1f, 1f);
            }
            else if (attack == 2)
            {
                damage *= 1 - UnityEngine.Mathf.Clamp(npc.GetWeaponResist2(), -1f, 1f);
            }
            else if (attack == 3)
            {
                damage *= 1 - UnityEngine.Mathf.Clamp(npc.GetWeaponResist3(), -1f, 1f);
            }
            else if (attack == 4)
            {
                damage *= 1 - UnityEngine.Mathf.Clamp(npc.GetWeaponResist4(), -1f, 1f);
            }
            else if (attack == 5)
            {
                damage *= 1 - UnityEngine.Mathf.Clamp(npc.GetPistolResist(), -1f, 1f);
            }
            else if (attack == 6)
            {
                damage *= 1 - UnityEngine.Mathf.Clamp(npc.GetShotgunResist(), -1f, 1f);
            }
            else if (attack == 7)
            {
                damage *= 1 - UnityEngine.Mathf.Clamp(npc.GetAutogunResist(), -1f, 1f);
            }
            else if (attack == 8)
            {
                damage *= 1 - UnityEngine.Mathf.Clamp(npc.GetSniperResist(), -1f, 1f);
            }
            else if (attack == 9)
            {
                damage *= 1 - UnityEngine.Mathf.Clamp(npc.GetNearResist(), -1f, 1f);
            }
            else if (attack == 10)
            {
                damage *= 1 - UnityEngine.Mathf.Clamp(npc.GetRpgResist(), -1f, 1f);
            }
            else if (attack == 11)
            {
                damage *= 1 - UnityEngine.Mathf.Clamp(npc.GetPlaceResist(), -1f, 1f);
            }
            else if (attack == 12)
            {
                damage *= 1 - UnityEngine.Mathf.Clamp(npc.GetThrowerResist(), -1f, 1f);
            }
            else if (attack == 14)
            {
                damage *= 1 - UnityEngine.Mathf.Clamp(npc.GetSpecialResist(), -1f, 1f);
            }
            // The reduce and taken-up buffs are each clamped separately. Reduce 0.5 and taken-up
            // 0.5 give 0.5 × 1.5 = 0.75.
            damage *= 1f - UnityEngine.Mathf.Clamp(npc.GetDamageReduceBuff(), -1f, 1f);
            damage *= 1f + UnityEngine.Mathf.Clamp(npc.GetDamageTakenUpBuff(), -1f, 1f);
			// The shield ratio applies only while IsShielded returns false.
			if (!npc.IsShielded())
            {
                damage *= 1f + npc.SHIELD_DAMAGE_ADD_RATIO;
                // The shield-hit effect shows only when damage is positive and the ratio is
                // non-zero. It receives the inverse of IsSecondaryHit.
                if (damage > 0)
                {
                    if (npc.SHIELD_DAMAGE_ADD_RATIO != 0)
                    {
						if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(npc.shieldElite, null))
						{
							npc.shieldElite.ShowShieldHit(!attackData.IsSecondaryHit());
						}
                    }
                }
            }
			int appoint = attackData.GetDamageMode();
			// As in the player branch, mode 4 is checked last and overrides every resistance and
			// buff.
			if (appoint == 4)
			{
				damage = 99999999f;
			}
        }
        return damage;
    }

    /// <summary>
    /// Maps an element name to group 0 (pure, bleed) or group 1 (ice, fire, light, power). Any
    /// other name also returns 0.
    /// </summary>
    public static int GetElementGroup(int index)
    {
        int result = 0;
        string elementName = WeaponGeneralLogicV2.ElementTypeNames[index];

        if (elementName == "pure" || elementName == "bleed")
        {
            result = 0;
        }
        else if (elementName == "ice" || elementName == "fire" || elementName == "light" || elementName == "power")
        {
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Returns the element code that CalculateIncomingDamage's resistance branches test. An
    /// unrecognised name returns 0, the same as "pure".
    /// </summary>
    public static int GetElementIndex(int index)
    {
        int result = 0;
        string elementName = WeaponGeneralLogicV2.ElementTypeNames[index];

        if (elementName == "pure")
        {
            result = 0;
        }
        else if (elementName == "bleed")
        {
            result = 1;
        }
        else if (elementName == "ice")
        {
            result = 2;
        }
        else if (elementName == "fire")
        {
            result = 3;
        }
        else if (elementName == "light")
        {
            result = 4;
        }
        else if (elementName == "power")
        {
            result = 5;
        }
        return result;
    }

    /// <summary>
    /// Returns the weapon code tested in both damage methods. Unrecognised names fall back to 15,
    /// which matches no bonus or resistance branch.
    /// </summary>
    public static int GetWeaponTypeIndex(int index)
    {
        int result = 15;
        string weaponName = WeaponGeneralLogicV2.WeaponKinds[index];

        // The table name "throw" maps to 12, the code that uses the THROWER stats and
        // GetThrowerResist.
        if (weaponName == "pistol")
            result = 5;
        else if (weaponName == "shotgun")
            result = 6;
        else if (weaponName == "autogun")
            result = 7;
        else if (weaponName == "sniper")
            result = 8;
        else if (weaponName == "near")
            result = 9;
        else if (weaponName == "rpg")
            result = 10;
        else if (weaponName == "place")
            result = 11;
        else if (weaponName == "throw")
            result = 12;
        else if (weaponName == "special")
            result = 14;
        return result;
    }
}
