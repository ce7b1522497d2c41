/*
 * Merges the passive skills of the equipped costumes and accessories into the player's stat
 * fields, then builds the particles, skill objects and buffs those stats call for.
 * ApplyEquipmentEffects first walks the costume slots using the CostumeGeneralLogicV2 tables, then
 * the accessory slots using the PossiveGeneralLogicV2 tables. For each skill it gets a name from
 * EquipmentGeneralLogicData.GetSkillName and merges the looked-up value into a shared field by
 * adding, keeping the larger or smaller value, multiplying into a local product, setting a marker,
 * or appending to a list. Reduction-type skills are written to their fields only after both
 * passes, as one minus the product. Local flags record which skills appeared, and the setup phase
 * that follows reads both the flags and the merged fields, so it has to run after both passes.
 */
using Combat;
using Mole;
using System;
using UnityEngine;

public partial class BasicPlayer : ITargetListener, IHitInfoProvider, IAttackInfo, IGuardable, IPatrolable, IAttackCaster, IDeflectHandler, IResistHandler, IFlinchHandler, ICooldownHandler, ITimeScaled, IAttackerUnit, Charmer, Fearer, IHitTest, IComboChain, IKnockback, IDefenseModifier, IStaminaCost, IShieldState, ICooldownTimer, IBuffTarget, IStunnable, IAttackHandler, IHitReceiver, IBlockable, IProjectileLauncher, ISpawnable, IPoisonable, IFreezable, IAttackResponder, IBurnable, IAimTarget, IAttackValidator, IFlashable, ISlowable, IPushable, IEffectHost, IPausable, IAimPoint, ISwappable, IImpactHandler {
	/// <summary>
	/// Takes parallel arrays for each equipment kind: ids, levels, and a two-dimensional table of
	/// stored skill values indexed [slot, skill index]. Row i of tempIids, tempLvls and
	/// tempIidsPossive describes one costume slot, and the access arrays do the same for
	/// accessories. The table needs at least as many columns as that slot's skill count. Fields are
	/// merged into whatever they already hold, and this method never resets them, so a second call
	/// without a reset would stack additive bonuses a second time.
	/// </summary>
	private void ApplyEquipmentEffects(int[] accessIids, int[] accessLvls, int[,] accessIidsPossive, int[] tempIids, int[] tempLvls, int[,] tempIidsPossive) {
		// Each flag turns true when at least one skill of its kind appears in either pass. After
		// the passes it decides whether the matching skill object, buff or particle is built, so a
		// kind found in several slots still produces only one of them.
		bool cgBUntouchable = false;
		bool cgBSwordSwirl = false;
		bool cgBKillFury = false;
		bool cgBEvilKingEye = false;
		bool cgBFireAura = false;
		bool cgBLowHPFury = false;
		bool cgBLessEnemyFury = false;
		bool cgBSneak = false;
		bool cgBTurret = false;
		bool cgBLightningShield = false;
		bool cgBBlackHoleStack = false;
		bool cgBDragonBorn = false;
		bool cgBIceBlessing = false;
		bool cgBFireBlessing = false;
		bool cgBLiveMusic = false;
		bool cgBMoreHPStrongerSniper = false;
		bool cgBLessHPFasterAutogun = false;
		bool cgBChristmasSnow = false;
		bool cgBHalloweenPumpkin = false;
		// Each product starts at 1 and is multiplied by (1 - value) for every matching skill.
		// product1 collects all_damage_reduce, product2 melee, product3 ranged, product4
		// control_time_reduce and product5 evade. product7 and product8 take the two accurate
		// parameters, and product9 takes less_enemy_less_dmg. Stacking by multiplication means
		// reductions below 1 never add up past 100%: 0.2 and 0.3 give 0.8 * 0.7 = 0.56, so the
		// final reduction is 0.44 rather than 0.5.
		float product1 = 1f;
		float product2 = 1f;
		float product3 = 1f;
		float product4 = 1f;
		float product5 = 1f;
		float product6 = 1f;
		// Unlike the others, product6 is multiplied by (1 + value) and is later folded into the
		// ranged reduction together with product3.
		float product7 = 1f;
		float product8 = 1f;
		float product9 = 1f;
		// First pass covers costume slots. An id of zero or less counts as an empty slot and is
		// skipped before it can be used as an index into the costume tables.
		for (int i = 0; i < tempIids.Length; i++) {
			if (tempIids[i] <= 0) continue;
			// SkillCounts and SkillIds are indexed by the costume id itself, so any positive id
			// must be a valid index into both. j walks that costume's skill list and also selects
			// the column of tempIidsPossive.
			for (int j = 0; j < CostumeGeneralLogicV2.SkillCounts[tempIids[i]]; j++) {
				int cIId = tempIids[i];
				int cn = tempLvls[i];
				// dy is the skill id. Its name, fetched on the next line, picks the branch below,
				// and dy is passed on again to GetPossiveValue.
				int dy = CostumeGeneralLogicV2.SkillIds[tempIids[i]][j];
				string str = EquipmentGeneralLogicData.GetSkillName(dy);
				// This is the stored per-slot value for this skill. GetPossiveValue receives it
				// together with the costume id, the level and the skill id, and its last argument
				// (0, 1 or 2) chooses which parameter of a multi-parameter skill is returned.
				int value = tempIidsPossive[i, j];
				string pStr = str;
				// Branches merge in one of a few ways. += sums bonuses that stack across slots,
				// Mathf.Max keeps the strongest chance, range or duration, and Mathf.Min keeps the
				// shortest cooldown or wait. Example: pistol_attack_increase values of 0.1 and
				// 0.15 add 0.25 to PISTOL_ATTACK_UP, while two untouchable ratios of 0.2 and 0.3
				// leave UNTOUCH_RATIO at 0.3 if it held no more before.
				if (pStr == "pistol_attack_increase") {
					PISTOL_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "shotgun_attack_increase") {
					SHOTGUN_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "near_attack_increase") {
					NEAR_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "autogun_attack_increase") {
					AUTOGUN_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "sniper_attack_increase") {
					SNIPER_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "rpg_attack_increase") {
					RPG_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "thrower_attack_increase") {
					THROWER_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "place_attack_increase") {
					PLACE_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "all_attack_increase") {
					ALL_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "elite_attack_increase") {
					ELITE_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "spd_increase") {
					// Speed gains and speed losses go into separate fields, so they do not cancel
					// each other here.
					SPD_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "spd_reduce") {
					SPD_DOWN.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "ammo_increase") {
					AMO_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "hp_increase") {
					HP_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "all_damage_reduce") {
					// Only the product is updated here. ALL_DAMAGE_DOWN itself is written once,
					// after both passes.
					product1 *= 1f - CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "all_damage_increase") {
					ALL_DAMAGE_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "melee_damage_reduce") {
					product2 *= 1f - CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "ranged_damage_reduce") {
					product3 *= 1f - CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "control_time_reduce") {
					// Control-time reductions also stack by multiplication, so two 0.5 entries
					// give a product of 0.25, which becomes a 0.75 reduction in CNT_DOWN_RATIO.
					product4 *= 1f - CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "supply_increase") {
					BIG_SUPPLY_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "hatred_increase") {
					// A costume entry with this name changes no field; continue moves straight on
					// to the costume's next skill.
					continue;
				} else if (pStr == "evade") {
					// Evade is gathered as the chance of not dodging. 1 minus the final product
					// becomes DODGE_RATIO.
					product5 *= 1f - CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "gold_increase") {
					MNY_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "hp_regen") {
					HPR_VALUE.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "behit_hp_regen") {
					// This skill has three parameters. The trigger chance keeps the highest, the
					// heal amount adds up, and the cooldown keeps the lowest. shengmingzhanwei
					// feeds the same three fields in the same way.
					BEHIT_HPR_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), BEHIT_HPR_RATIO.value);
					BEHIT_HPR_VALUE.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					BEHIT_HPR_CD.value = Mathf.Min(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), BEHIT_HPR_CD.value);
				} else if (pStr == "pick_range_increase") {
					// The radius field is an int, and each addition is truncated before the next
					// one. Adding 2.6 and then 1.7 to 0 gives 2 and then (int)3.7 = 3, not the 4
					// that summing first would give.
					RAG_PICKER_ADD_RADIUS.value = (int)(RAG_PICKER_ADD_RADIUS.value + CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0));
				} else if (pStr == "general_leech") {
					LEECH_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "melee_leech") {
					MELEE_LEECH_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "ice_mastery") {
					FREEZE_CNT_TIME_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "fire_mastery") {
					FIRE_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "untouchable") {
					UNTOUCH_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), UNTOUCH_RATIO.value);
					UNTOUCH_HURT.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					UNTOUCH_RETREAT.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), UNTOUCH_RETREAT.value);
					cgBUntouchable = true;
				} else if (pStr == "ice_shield") {
					// Both the proc ratio and the duration keep the maximum, so a second
					// ice_shield entry only helps if it beats an existing value.
					ICE_SHIELD_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), ICE_SHIELD_RATIO.value);
					ICE_SHIELD_TIME.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), ICE_SHIELD_TIME.value);
				} else if (pStr == "behit_summon") {
					BEHIT_SUMMON_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), BEHIT_SUMMON_RATIO.value);
					BEHIT_SUMMON_HP_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), BEHIT_SUMMON_HP_RATIO.value);
					// The cap on summons is an int field. The float maximum is truncated toward
					// zero, so a parameter of 2.9 gives a cap of 2.
					BEHIT_SUMMON_MAX_NUM.value = (int)Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), BEHIT_SUMMON_MAX_NUM.value);
				} else if (pStr == "kill_fury") {
					// The two sums gathered here are later handed to FuryPossiveSkill as
					// constructor arguments, after which both fields are set back to 0.
					FUR_ATK_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					FUR_SPD_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					cgBKillFury = true;
				} else if (pStr == "lowhp_fury") {
					// Attack and speed bonuses stack, but the HP threshold takes the highest
					// value. A single higher threshold therefore widens the low-HP window for
					// every lowhp_fury entry.
					LOWHP_ATTACK_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					LOWHP_SPEED_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					LOWHP_THRESHOLD.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), LOWHP_THRESHOLD.value);
					cgBLowHPFury = true;
				} else if (pStr == "immobilize_mastery") {
					// Duration keeps the maximum while extra damage adds. The separate
					// immobilize_mastery2 name adds to IMMOB_ADD_RATIO on its own.
					IMMOB_CNT_TIME_UP.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), IMMOB_CNT_TIME_UP.value);
					IMMOB_DAMAGE_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "immobilize_mastery2") {
					IMMOB_ADD_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "summon_mastery") {
					SUMMON_HP_UP_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					SUMMON_ATTACK_UP_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "fire_aura") {
					// Aura damage stacks and range keeps the largest. The order of arguments in
					// Mathf.Max here does not change the result. The merged pair is passed to
					// FireAuraBuff during setup.
					FIRE_AURA_DAMAGE.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					FIRE_AURA_RANGE.value = Mathf.Max(FIRE_AURA_RANGE.value, CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1));
					cgBFireAura = true;
				} else if (pStr == "evil_kings_eye") {
					if (LevelGeneralLogicV2.GetVibrationEnabled()) {
						EVIL_KING_EYE_CD.value = Mathf.Min(EVIL_KING_EYE_CD.value, CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0));
						cgBEvilKingEye = true;
					}
				} else if (pStr == "knockback_increase") {
					RETREAT_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "critical_chance_increase") {
					CRITICAL_CHANCE_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "critical_damage_increase") {
					CRITICAL_DAMAGE_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "hp_to_ammo") {
					HP_TO_AMMO_RATE.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "near_attack_speed") {
					NEAR_ATTACK_SPEED_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "xianxuejifeng") {
					// This one skill adds three parameters to three separate fields: DE_HPR_RATIO,
					// NEAR_ATTACK_SPEED_UP and SPD_UP. A positive DE_HPR_RATIO later adds a
					// PlayerBleedBuff.
					DE_HPR_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					NEAR_ATTACK_SPEED_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					SPD_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2);
				} else if (pStr == "zhanweisangshi") {
					KILL_REGEN_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), KILL_REGEN_RATIO.value);
					KILL_REGEN_HPR_VALUE.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "renyiyadao") {
					// Multiplying by (1 + value) and later multiplying into product3 shrinks the
					// ranged reduction. With product3 = 0.8 and product6 = 1.1, RANGED_DAMAGE_DOWN
					// is 1 - 0.88 = 0.12. Parameter 1 adds to SPD_UP as well.
					product6 *= 1f + CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					SPD_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "xuanfengzhanjian") {
					// Ratio and knockback keep the maximum while damage adds. The flag later
					// creates SwordSwirlPossiveSkill.
					SWORD_SWIRL_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), SWORD_SWIRL_RATIO.value);
					SWORD_SWIRL_RETREAT.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), SWORD_SWIRL_RETREAT.value);
					SWORD_SWIRL_HURT.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2);
					cgBSwordSwirl = true;
				} else if (pStr == "bansizhanduo") {
					if (LevelGeneralLogicV2.GetSoundEnabled()) {
						INSTANT_KILL_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), INSTANT_KILL_RATIO.value);
					}
				} else if (pStr == "shengmingzhanwei") {
					BEHIT_HPR_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), BEHIT_HPR_RATIO.value);
					BEHIT_HPR_VALUE.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					BEHIT_HPR_CD.value = Mathf.Min(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), BEHIT_HPR_CD.value);
				} else if (pStr == "blackhole_energy_increase") {
					// Both blackhole parameters add, so several entries lengthen time and range
					// together.
					BLACKHOLE_TIME_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					BLACKHOLE_RANGE_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "blackhole_damage_increase") {
					BLACKHOLE_DAMAGE_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "blackhole_stack") {
					// The stack ratio adds while the stack time keeps the maximum. The flag builds
					// BlackHoleStackPossiveSkill.
					BLACKHOLE_STACK_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					BLACKHOLE_STACK_TIME.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), BLACKHOLE_STACK_TIME.value);
					cgBBlackHoleStack = true;
				} else if (pStr == "damage_protect") {
					// The first parameter keeps the lowest limit ratio and the second keeps the
					// highest maximum. This is the only protective pair here that mixes Min and
					// Max.
					DAMAGE_LIMIT_RATIO.value = Mathf.Min(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), DAMAGE_LIMIT_RATIO.value);
					DAMAGE_LIMIT_MAX_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), DAMAGE_LIMIT_MAX_RATIO.value);
				} else if (pStr == "lightning_shield") {
					// Damage stacks; ratio and duration keep the maximum. All three are passed to
					// LightningShieldBuff once both passes are done.
					LIGHTNING_SHIELD_DAMAGE.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					LIGHTNING_SHIELD_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), LIGHTNING_SHIELD_RATIO.value);
					LIGHTNING_SHIELD_TIME.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), LIGHTNING_SHIELD_TIME.value);
					cgBLightningShield = true;
				} else if (pStr == "sneak") {
					// The wait before sneaking keeps the shortest value, the sneak duration keeps
					// the longest, and the HP bonus stacks.
					SNEAK_WAIT_TIME.value = Mathf.Min(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), SNEAK_WAIT_TIME.value);
					SNEAK_KEEP_TIME.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), SNEAK_KEEP_TIME.value);
					SNEAK_HP_UP_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2);
					cgBSneak = true;
				} else if (pStr == "accurate") {
					// The two accurate parameters feed two separate products, which become
					// ACCURATE_MISS_DOWN_RATIO and ACCURATE_ANGLE_DOWN_RATIO.
					product7 *= 1f - CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					product8 *= 1f - CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "auto_missle") {
					// These values are appended to lists instead of merged, so each auto_missle
					// entry from either pass adds one cooldown and one damage entry. The list
					// length later sets how many wingmen are added.
					AUTO_MISSLE_CD.Add(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0));
					AUTO_MISSLE_DAMAGE.Add(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1));
					cgBTurret = true;
				} else if (pStr == "qiangnu_up") {
					// The same parameter 0 is added to three weapon families at once. Each call to
					// GetPossiveValue uses identical arguments.
					PISTOL_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					AUTOGUN_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					SNIPER_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "qishi_up") {
					SHOTGUN_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					NEAR_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "gongbing_up") {
					RPG_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					THROWER_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					PLACE_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "knight_of_owner") {
					// FIST_ATTACK_UP is written only by this branch in both passes.
					FIST_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "hit_chance_up") {
					// The three hit_* names each add to one part of the attack-up buff. The setup
					// phase builds AttackUpBuffPossiveSkill whether or not any of them appear.
					BUFF_ATTACK_UP_POSSIBILITY.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "hit_time_up") {
					BUFF_ATTACK_UP_LAST_TIME.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "hit_effect_up") {
					BUFF_ATTACK_UP_EFFECT.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "less_weight_more_atk") {
					// The weight threshold keeps the maximum while the attack bonus stacks. The
					// critical and speed variants below merge the same way, and the speed variant
					// adds a third stacking dodge parameter.
					LESS_WEIGHT_MORE_ATK_THRESHOLD.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), LESS_WEIGHT_MORE_ATK_THRESHOLD.value);
					LESS_WEIGHT_MORE_ATK_ADD_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "less_enemy_less_dmg") {
					// The enemy-count threshold keeps the maximum and is truncated to int. The
					// damage part goes into product9, and the attack bonus stacks.
					LESS_ENEMY_FURY_THRESHOLD.value = (int)Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), LESS_ENEMY_FURY_THRESHOLD.value);
					product9 *= 1f - CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					LESS_ENEMY_FURY_ATK_ADD_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2);
					cgBLessEnemyFury = true;
				} else if (pStr == "dragon_born") {
					// Only the HP threshold is stored. The flag later creates the dragon-born
					// shield particle.
					DRAGON_BORN_HP_THRESHOLD.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), DRAGON_BORN_HP_THRESHOLD.value);
					cgBDragonBorn = true;
				} else if (pStr == "ammo_regen_with_cd") {
					// The regen cooldown keeps the shortest value while the amount stacks. A
					// positive AMMO_REGEN_RATIO later adds an AmmoBuff.
					AMMO_REGEN_CD.value = Mathf.Min(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), AMMO_REGEN_CD.value);
					AMMO_REGEN_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "less_weight_more_critical") {
					LESS_WEIGHT_MORE_CRI_THRESHOLD.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), LESS_WEIGHT_MORE_CRI_THRESHOLD.value);
					LESS_WEIGHT_MORE_CRI_ADD_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "less_weight_more_speed") {
					LESS_WEIGHT_MORE_SPD_THRESHOLD.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), LESS_WEIGHT_MORE_SPD_THRESHOLD.value);
					LESS_WEIGHT_MORE_SPD_ADD_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					LESS_WEIGHT_MORE_SPD_DODGE_ADD_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2);
				} else if (pStr == "fire_blessing") {
					// Time bonuses stack, and the flag adds one FireBlessingBuff carrying the
					// summed time. ice_blessing below works the same way with IceBlessingBuff.
					FIRE_BLESSING_TIME_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					cgBFireBlessing = true;
				} else if (pStr == "fire_explosion") {
					// Chance and range keep the maximum while damage stacks.
					FIRE_AREA_EXPLOSION_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), FIRE_AREA_EXPLOSION_RATIO.value);
					FIRE_AREA_EXPLOSION_DAMAGE.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					FIRE_AREA_EXPLOSION_RANGE.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), FIRE_AREA_EXPLOSION_RANGE.value);
				} else if (pStr == "ice_blessing") {
					ICE_BLESSING_TIME_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					cgBIceBlessing = true;
				} else if (pStr == "ice_explosion") {
					ICE_EXPLOSION_DAMAGE.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "lightning_block") {
					// Both lightning_block parameters keep the maximum.
					LIGHTNING_BLOCK_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), LIGHTNING_BLOCK_RATIO.value);
					LIGHTNING_BLOCK_TIME.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), LIGHTNING_BLOCK_TIME.value);
				} else if (pStr == "ranged_block") {
					// Block chance and the most that can be blocked both keep the maximum.
					RANGED_BLOCK_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), RANGED_BLOCK_RATIO.value);
					RANGED_BLOCK_MAX_VALUE.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), RANGED_BLOCK_MAX_VALUE.value);
				} else if (pStr == "killer_revive") {
					// HP and ammo restored on revive each keep the maximum.
					KILLER_REVIVE_HP_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), KILLER_REVIVE_HP_RATIO.value);
					KILLER_REVIVE_AMMO_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), KILLER_REVIVE_AMMO_RATIO.value);
				} else if (pStr == "live_music") {
					// A presence marker: the field becomes 1 no matter how many entries appear,
					// and the flag adds a LiveMusicBuff.
					LIVE_MUSIC_NOTE.value = 1;
					cgBLiveMusic = true;
				} else if (pStr == "lightning_block_mei") {
					// This is one of three role-gated branches. The bonus applies only when
					// RoleSkillSetGeneralLogicV2.HasRoleSkill accepts the current _roleIID for
					// this skill name; otherwise the entry is ignored without an exception.
					if (RoleSkillSetGeneralLogicV2.HasRoleSkill(_roleIID, str)) {
						LIGHTNING_BLOCK_RATIO_ROLE_ADD.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), LIGHTNING_BLOCK_RATIO_ROLE_ADD.value);
					}
				} else if (pStr == "ranged_block_bronya") {
					if (RoleSkillSetGeneralLogicV2.HasRoleSkill(_roleIID, str)) {
						RANGED_BLOCK_RATIO_ROLE_ADD.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), RANGED_BLOCK_RATIO_ROLE_ADD.value);
					}
				} else if (pStr == "killer_revive_kiana") {
					if (RoleSkillSetGeneralLogicV2.HasRoleSkill(_roleIID, str)) {
						KILLER_REVIVE_HP_RATIO_ROLE_ADD.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), KILLER_REVIVE_HP_RATIO_ROLE_ADD.value);
						KILLER_REVIVE_AMMO_RATIO_ROLE_ADD.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), KILLER_REVIVE_AMMO_RATIO_ROLE_ADD.value);
					}
				} else if (pStr == "kill_regen") {
					// Both kill-regen values keep the maximum, separate from the KILL_REGEN_*
					// fields that zhanweisangshi writes.
					KILL_REGEN_HP_VALUE_2.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), KILL_REGEN_HP_VALUE_2.value);
					KILL_REGEN_AMMO_VALUE_2.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), KILL_REGEN_AMMO_VALUE_2.value);
				} else if (pStr == "less_hp_more_defence_black_fire_enhance") {
					// The HP unit keeps the smallest value, and the damage-down unit and
					// enhancement ratio keep the largest. The enhancement is added to the unit
					// only after both passes, and only when HasBlackFireBlade returns true.
					LESS_HP_MORE_DEFENCE_HP_UNIT.value = Mathf.Min(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), LESS_HP_MORE_DEFENCE_HP_UNIT.value);
					LESS_HP_MORE_DEFENCE_ALL_DAMAGE_DOWN_UNIT.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), LESS_HP_MORE_DEFENCE_ALL_DAMAGE_DOWN_UNIT.value);
					LESS_HP_MORE_DEFENCE_BLACK_FIRE_ENHANCE_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), LESS_HP_MORE_DEFENCE_BLACK_FIRE_ENHANCE_RATIO.value);
				} else if (pStr == "hp_increase_black_fire_enhance") {
					// HP_RATIO grows exactly as with hp_increase. The enhancement ratio is held
					// back and added to HP_RATIO after both passes, when HasBlackFireBlade returns
					// true.
					HP_RATIO.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					HP_RATIO_BLACK_FIRE_ENHANCE_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), HP_RATIO_BLACK_FIRE_ENHANCE_RATIO.value);
				} else if (pStr == "sniper_critical_attack_increase") {
					SNIPER_CRITICAL_ATTACK_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "more_hp_stronger_sniper") {
					// The HP threshold keeps the lowest value; the critical bonus and aim-time
					// reduction keep the highest.
					MORE_HP_STRONG_SNIPER_HP_THRESHOLD.value = Mathf.Min(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), MORE_HP_STRONG_SNIPER_HP_THRESHOLD.value);
					MORE_HP_STRONG_SNIPER_CRITICAL_ATTACK_UP_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), MORE_HP_STRONG_SNIPER_CRITICAL_ATTACK_UP_RATIO.value);
					MORE_HP_STRONG_SNIPER_AIM_TIME_DECREASE_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), MORE_HP_STRONG_SNIPER_AIM_TIME_DECREASE_RATIO.value);
					cgBMoreHPStrongerSniper = true;
				} else if (pStr == "less_hp_faster_autogun_shot") {
					// The autogun variant keeps the highest HP threshold as well as the highest
					// speed ratio.
					LESS_HP_FASTER_AUTOGUN_HP_THRESHOLD.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), LESS_HP_FASTER_AUTOGUN_HP_THRESHOLD.value);
					LESS_HP_FASTER_AUTOGUN_FASTER_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), LESS_HP_FASTER_AUTOGUN_FASTER_RATIO.value);
					cgBLessHPFasterAutogun = true;
				} else if (pStr == "immunity_1") {
					SPD_UP.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					// A speed bonus stacks, and IMMUNITY_1 is a presence marker set to 1.
					IMMUNITY_1.value = 1;
				} else if (pStr == "autogun_critical_range_damage") {
					AUTOGUN_CRITICAL_EXPLODE_RANGE.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), AUTOGUN_CRITICAL_EXPLODE_RANGE.value);
					AUTOGUN_CRITICAL_EXPLODE_DAMAGE_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), AUTOGUN_CRITICAL_EXPLODE_DAMAGE_RATIO.value);
				} else if (pStr == "black_fire_explode") {
					// The base buff count keeps the lowest value, truncated to int. Both damage
					// values keep the maximum, and the enhancement damage is added to
					// BLACK_FIRE_EXPLODE_DAMAGE after both passes when HasBlackFireBlade returns
					// true.
					BLACK_FIRE_EXPLODE_BUFF_BASE_NUM.value = (int)Mathf.Min(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), BLACK_FIRE_EXPLODE_BUFF_BASE_NUM.value);
					BLACK_FIRE_EXPLODE_DAMAGE.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), BLACK_FIRE_EXPLODE_DAMAGE.value);
					BLACK_FIRE_EXPLODE_BLACK_FIRE_ENHANCE_DAMAGE.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), BLACK_FIRE_EXPLODE_BLACK_FIRE_ENHANCE_DAMAGE.value);
				} else if (pStr == "christmas_snow") {
					// These two presence markers each set a field to 1 and raise a flag that adds
					// one matching buff.
					CHRISTMAS_SNOW.value = 1;
					cgBChristmasSnow = true;
				} else if (pStr == "halloween_pumpkin") {
					HALLOWEEN_PUMKIN.value = 1;
					cgBHalloweenPumpkin = true;
				} else if (pStr == "cane_astrict") {
					// Range keeps the largest value and the slow ratio keeps the smallest.
					// AstrictBuff is added after both passes only when ASTRICT_SLOW_RATIO is not
					// exactly 1.
					ASTRICT_SLOW_RANGE.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), ASTRICT_SLOW_RANGE.value);
					ASTRICT_SLOW_RATIO.value = Mathf.Min(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), ASTRICT_SLOW_RATIO.value);
				} else if (pStr == "damage_reflex") {
					// Chance, ratio and limit each keep the maximum across entries.
					DAMAGE_REFLEX_CHANCE.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), DAMAGE_REFLEX_CHANCE.value);
					DAMAGE_REFLEX_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), DAMAGE_REFLEX_RATIO.value);
					DAMAGE_REFLEX_LIMIT.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), DAMAGE_REFLEX_LIMIT.value);
				} else if (pStr == "near_block") {
					// A plain bool switch: no parameter is read, and any entry turns it on.
					NEAR_BLOCK = true;
				} else if (pStr == "block_counter") {
					// All three block_counter parameters keep the maximum.
					BLOCK_COUNTER_TIME.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), BLOCK_COUNTER_TIME.value);
					BLOCK_COUNTER_ATTACK_UP_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), BLOCK_COUNTER_ATTACK_UP_RATIO.value);
					BLOCK_COUNTER_DAMAGE_REDUCE_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), BLOCK_COUNTER_DAMAGE_REDUCE_RATIO.value);
				} else if (pStr == "turret_master") {
					// The extra turret count is truncated to int after taking the maximum.
					// Extension time and damage ratio also keep the maximum.
					TURRET_MASTER_ADD_COUNT.value = (int)Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), TURRET_MASTER_ADD_COUNT.value);
					TURRET_MASTER_EXTEND_TIME.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), TURRET_MASTER_EXTEND_TIME.value);
					TURRET_MASTER_ADD_DAMAGE_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), TURRET_MASTER_ADD_DAMAGE_RATIO.value);
				} else if (pStr == "rpg_master") {
					// Both rpg_master ratios keep the maximum.
					RPG_MASTER_AMMO_UP_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), RPG_MASTER_AMMO_UP_RATIO.value);
					RPG_MASTER_SPEED_UP_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), RPG_MASTER_SPEED_UP_RATIO.value);
				} else if (pStr == "rpg_blastwave") {
					// The blastwave chance and damage ratio each keep the maximum.
					RPG_BLASTWAVE_CHANCE.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), RPG_BLASTWAVE_CHANCE.value);
					RPG_BLASTWAVE_DAMAGE_RATIO.value = Mathf.Max(CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), RPG_BLASTWAVE_DAMAGE_RATIO.value);
				} else if (pStr == "all_attack_reduce") {
					// This sum is kept in its own field, separate from the attack-up fields.
					ALL_ATTACK_REDUCE.value += CostumeGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else {
					// Any name not matched above throws and abandons the rest of the method.
					// Fields merged so far stay changed, and none of the particles, skill objects
					// or buffs below get created. A new skill name therefore has to be added to
					// this chain and to the accessory chain alike.
					throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
				}
			}
		}
		// Second pass covers accessory slots. The merge rules match the costume pass, so a skill
		// found on both kinds of equipment stacks across them. For sums, maxima, minima and
		// products, the order of the two passes and of the slots does not change the merged
		// result.
		for (int i = 0; i < accessIids.Length; i++) {
			if (accessIids[i] <= 0) continue;
			// Counts, skill ids and values come from PossiveGeneralLogicV2, indexed by the
			// accessory id, so a positive accessory id must be a valid index into its tables.
			for (int j = 0; j < PossiveGeneralLogicV2.SkillCounts[accessIids[i]]; j++) {
				int cIId = accessIids[i];
				int cn = accessLvls[i];
				int dy = PossiveGeneralLogicV2.SkillIds[accessIids[i]][j];
				string str = EquipmentGeneralLogicData.GetSkillName(dy);
				// Column j of accessIidsPossive lines up with skill j of the accessory, as the
				// costume table does.
				int value = accessIidsPossive[i, j];
				string pStr = str;
				// The rest of the chain mirrors the costume chain, except that GetPossiveValue and
				// the skill tables come from PossiveGeneralLogicV2.
				if (pStr == "pistol_attack_increase") {
					PISTOL_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "shotgun_attack_increase") {
					SHOTGUN_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "near_attack_increase") {
					NEAR_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "autogun_attack_increase") {
					AUTOGUN_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "sniper_attack_increase") {
					SNIPER_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "rpg_attack_increase") {
					RPG_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "thrower_attack_increase") {
					THROWER_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "place_attack_increase") {
					PLACE_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "all_attack_increase") {
					ALL_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "elite_attack_increase") {
					ELITE_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "spd_increase") {
					SPD_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "spd_reduce") {
					SPD_DOWN.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "ammo_increase") {
					AMO_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "hp_increase") {
					HP_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "all_damage_reduce") {
					// Accessory reductions multiply into the same product1 as costume ones. A
					// costume at 0.2 and an accessory at 0.2 give 0.64, which is a 0.36 reduction.
					product1 *= 1f - PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "all_damage_increase") {
					ALL_DAMAGE_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "melee_damage_reduce") {
					product2 *= 1f - PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "ranged_damage_reduce") {
					product3 *= 1f - PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "control_time_reduce") {
					product4 *= 1f - PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "supply_increase") {
					BIG_SUPPLY_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "hatred_increase") {
					// In this pass, hatred_increase adds its value to IMT_RATIO.
					IMT_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "evade") {
					product5 *= 1f - PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "gold_increase") {
					MNY_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "hp_regen") {
					HPR_VALUE.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "behit_hp_regen") {
					BEHIT_HPR_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), BEHIT_HPR_RATIO.value);
					BEHIT_HPR_VALUE.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					BEHIT_HPR_CD.value = Mathf.Min(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), BEHIT_HPR_CD.value);
				} else if (pStr == "pick_range_increase") {
					// The same int truncation as in the costume pass applies, one addition at a
					// time, continuing from whatever the costume pass left.
					RAG_PICKER_ADD_RADIUS.value = (int)(RAG_PICKER_ADD_RADIUS.value + PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0));
				} else if (pStr == "general_leech") {
					LEECH_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "melee_leech") {
					MELEE_LEECH_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "ice_mastery") {
					FREEZE_CNT_TIME_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "fire_mastery") {
					FIRE_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "untouchable") {
					UNTOUCH_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), UNTOUCH_RATIO.value);
					UNTOUCH_HURT.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					UNTOUCH_RETREAT.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), UNTOUCH_RETREAT.value);
					// Setting the flag again here is harmless; the skill object is still created
					// only once.
					cgBUntouchable = true;
				} else if (pStr == "ice_shield") {
					ICE_SHIELD_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), ICE_SHIELD_RATIO.value);
					ICE_SHIELD_TIME.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), ICE_SHIELD_TIME.value);
				} else if (pStr == "behit_summon") {
					BEHIT_SUMMON_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), BEHIT_SUMMON_RATIO.value);
					BEHIT_SUMMON_HP_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), BEHIT_SUMMON_HP_RATIO.value);
					BEHIT_SUMMON_MAX_NUM.value = (int)Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), BEHIT_SUMMON_MAX_NUM.value);
				} else if (pStr == "kill_fury") {
					FUR_ATK_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					FUR_SPD_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					// Accessory fury bonuses join the costume sums before the total is handed to
					// FuryPossiveSkill.
					cgBKillFury = true;
				} else if (pStr == "lowhp_fury") {
					LOWHP_ATTACK_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					LOWHP_SPEED_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					LOWHP_THRESHOLD.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), LOWHP_THRESHOLD.value);
					cgBLowHPFury = true;
				} else if (pStr == "immobilize_mastery") {
					IMMOB_CNT_TIME_UP.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), IMMOB_CNT_TIME_UP.value);
					IMMOB_DAMAGE_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "immobilize_mastery2") {
					IMMOB_ADD_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "summon_mastery") {
					SUMMON_HP_UP_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					SUMMON_ATTACK_UP_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "fire_aura") {
					FIRE_AURA_DAMAGE.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					FIRE_AURA_RANGE.value = Mathf.Max(FIRE_AURA_RANGE.value, PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1));
					cgBFireAura = true;
				} else if (pStr == "evil_kings_eye") {
					if (LevelGeneralLogicV2.GetVibrationEnabled()) {
						EVIL_KING_EYE_CD.value = Mathf.Min(EVIL_KING_EYE_CD.value, PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0));
						cgBEvilKingEye = true;
					}
				} else if (pStr == "knockback_increase") {
					RETREAT_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "critical_chance_increase") {
					CRITICAL_CHANCE_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "critical_damage_increase") {
					CRITICAL_DAMAGE_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "hp_to_ammo") {
					HP_TO_AMMO_RATE.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "near_attack_speed") {
					NEAR_ATTACK_SPEED_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "xianxuejifeng") {
					DE_HPR_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					NEAR_ATTACK_SPEED_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					SPD_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2);
				} else if (pStr == "zhanweisangshi") {
					KILL_REGEN_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), KILL_REGEN_RATIO.value);
					KILL_REGEN_HPR_VALUE.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "renyiyadao") {
					// This multiplies into the same product6 as the costume pass. A costume and an
					// accessory at 0.1 each give 1.1 * 1.1 = 1.21.
					product6 *= 1f + PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					SPD_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "xuanfengzhanjian") {
					SWORD_SWIRL_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), SWORD_SWIRL_RATIO.value);
					SWORD_SWIRL_RETREAT.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), SWORD_SWIRL_RETREAT.value);
					SWORD_SWIRL_HURT.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2);
					cgBSwordSwirl = true;
				} else if (pStr == "bansizhanduo") {
					if (LevelGeneralLogicV2.GetSoundEnabled()) {
						INSTANT_KILL_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), INSTANT_KILL_RATIO.value);
					}
				} else if (pStr == "shengmingzhanwei") {
					BEHIT_HPR_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), BEHIT_HPR_RATIO.value);
					BEHIT_HPR_VALUE.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					BEHIT_HPR_CD.value = Mathf.Min(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), BEHIT_HPR_CD.value);
				} else if (pStr == "blackhole_energy_increase") {
					BLACKHOLE_TIME_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					BLACKHOLE_RANGE_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "blackhole_damage_increase") {
					BLACKHOLE_DAMAGE_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "blackhole_stack") {
					BLACKHOLE_STACK_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					BLACKHOLE_STACK_TIME.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), BLACKHOLE_STACK_TIME.value);
					cgBBlackHoleStack = true;
				} else if (pStr == "damage_protect") {
					DAMAGE_LIMIT_RATIO.value = Mathf.Min(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), DAMAGE_LIMIT_RATIO.value);
					DAMAGE_LIMIT_MAX_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), DAMAGE_LIMIT_MAX_RATIO.value);
				} else if (pStr == "lightning_shield") {
					LIGHTNING_SHIELD_DAMAGE.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					LIGHTNING_SHIELD_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), LIGHTNING_SHIELD_RATIO.value);
					LIGHTNING_SHIELD_TIME.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), LIGHTNING_SHIELD_TIME.value);
					cgBLightningShield = true;
				} else if (pStr == "sneak") {
					SNEAK_WAIT_TIME.value = Mathf.Min(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), SNEAK_WAIT_TIME.value);
					SNEAK_KEEP_TIME.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), SNEAK_KEEP_TIME.value);
					SNEAK_HP_UP_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2);
					cgBSneak = true;
				} else if (pStr == "accurate") {
					product7 *= 1f - PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					product8 *= 1f - PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "auto_missle") {
					// Entries from both passes share one list. Two costume and one accessory
					// auto_missle entries give three cooldowns, in costume-then-accessory order.
					AUTO_MISSLE_CD.Add(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0));
					AUTO_MISSLE_DAMAGE.Add(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1));
					cgBTurret = true;
				} else if (pStr == "qiangnu_up") {
					PISTOL_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					AUTOGUN_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					SNIPER_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "qishi_up") {
					SHOTGUN_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					NEAR_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "gongbing_up") {
					RPG_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					THROWER_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					PLACE_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "knight_of_owner") {
					FIST_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "hit_chance_up") {
					BUFF_ATTACK_UP_POSSIBILITY.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "hit_time_up") {
					BUFF_ATTACK_UP_LAST_TIME.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "hit_effect_up") {
					BUFF_ATTACK_UP_EFFECT.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "less_weight_more_atk") {
					LESS_WEIGHT_MORE_ATK_THRESHOLD.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), LESS_WEIGHT_MORE_ATK_THRESHOLD.value);
					LESS_WEIGHT_MORE_ATK_ADD_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "less_enemy_less_dmg") {
					LESS_ENEMY_FURY_THRESHOLD.value = (int)Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), LESS_ENEMY_FURY_THRESHOLD.value);
					product9 *= 1f - PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					LESS_ENEMY_FURY_ATK_ADD_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2);
					cgBLessEnemyFury = true;
				} else if (pStr == "dragon_born") {
					DRAGON_BORN_HP_THRESHOLD.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), DRAGON_BORN_HP_THRESHOLD.value);
					cgBDragonBorn = true;
				} else if (pStr == "ammo_regen_with_cd") {
					AMMO_REGEN_CD.value = Mathf.Min(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), AMMO_REGEN_CD.value);
					AMMO_REGEN_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "less_weight_more_critical") {
					LESS_WEIGHT_MORE_CRI_THRESHOLD.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), LESS_WEIGHT_MORE_CRI_THRESHOLD.value);
					LESS_WEIGHT_MORE_CRI_ADD_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
				} else if (pStr == "less_weight_more_speed") {
					LESS_WEIGHT_MORE_SPD_THRESHOLD.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), LESS_WEIGHT_MORE_SPD_THRESHOLD.value);
					LESS_WEIGHT_MORE_SPD_ADD_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					LESS_WEIGHT_MORE_SPD_DODGE_ADD_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2);
				} else if (pStr == "fire_blessing") {
					FIRE_BLESSING_TIME_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					cgBFireBlessing = true;
				} else if (pStr == "fire_explosion") {
					FIRE_AREA_EXPLOSION_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), FIRE_AREA_EXPLOSION_RATIO.value);
					FIRE_AREA_EXPLOSION_DAMAGE.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1);
					FIRE_AREA_EXPLOSION_RANGE.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), FIRE_AREA_EXPLOSION_RANGE.value);
				} else if (pStr == "ice_blessing") {
					ICE_BLESSING_TIME_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					cgBIceBlessing = true;
				} else if (pStr == "ice_explosion") {
					ICE_EXPLOSION_DAMAGE.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "lightning_block") {
					LIGHTNING_BLOCK_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), LIGHTNING_BLOCK_RATIO.value);
					LIGHTNING_BLOCK_TIME.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), LIGHTNING_BLOCK_TIME.value);
				} else if (pStr == "ranged_block") {
					RANGED_BLOCK_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), RANGED_BLOCK_RATIO.value);
					RANGED_BLOCK_MAX_VALUE.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), RANGED_BLOCK_MAX_VALUE.value);
				} else if (pStr == "killer_revive") {
					KILLER_REVIVE_HP_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), KILLER_REVIVE_HP_RATIO.value);
					KILLER_REVIVE_AMMO_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), KILLER_REVIVE_AMMO_RATIO.value);
				} else if (pStr == "live_music") {
					LIVE_MUSIC_NOTE.value = 1;
					cgBLiveMusic = true;
				} else if (pStr == "lightning_block_mei") {
					// The same role check as in the costume pass: without the role skill, the
					// entry changes nothing.
					if (RoleSkillSetGeneralLogicV2.HasRoleSkill(_roleIID, str)) {
						LIGHTNING_BLOCK_RATIO_ROLE_ADD.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), LIGHTNING_BLOCK_RATIO_ROLE_ADD.value);
					}
				} else if (pStr == "ranged_block_bronya") {
					if (RoleSkillSetGeneralLogicV2.HasRoleSkill(_roleIID, str)) {
						RANGED_BLOCK_RATIO_ROLE_ADD.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), RANGED_BLOCK_RATIO_ROLE_ADD.value);
					}
				} else if (pStr == "killer_revive_kiana") {
					if (RoleSkillSetGeneralLogicV2.HasRoleSkill(_roleIID, str)) {
						KILLER_REVIVE_HP_RATIO_ROLE_ADD.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), KILLER_REVIVE_HP_RATIO_ROLE_ADD.value);
						KILLER_REVIVE_AMMO_RATIO_ROLE_ADD.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), KILLER_REVIVE_AMMO_RATIO_ROLE_ADD.value);
					}
				} else if (pStr == "kill_regen") {
					KILL_REGEN_HP_VALUE_2.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), KILL_REGEN_HP_VALUE_2.value);
					KILL_REGEN_AMMO_VALUE_2.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), KILL_REGEN_AMMO_VALUE_2.value);
				} else if (pStr == "less_hp_more_defence_black_fire_enhance") {
					LESS_HP_MORE_DEFENCE_HP_UNIT.value = Mathf.Min(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), LESS_HP_MORE_DEFENCE_HP_UNIT.value);
					LESS_HP_MORE_DEFENCE_ALL_DAMAGE_DOWN_UNIT.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), LESS_HP_MORE_DEFENCE_ALL_DAMAGE_DOWN_UNIT.value);
					LESS_HP_MORE_DEFENCE_BLACK_FIRE_ENHANCE_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), LESS_HP_MORE_DEFENCE_BLACK_FIRE_ENHANCE_RATIO.value);
				} else if (pStr == "hp_increase_black_fire_enhance") {
					HP_RATIO.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					HP_RATIO_BLACK_FIRE_ENHANCE_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), HP_RATIO_BLACK_FIRE_ENHANCE_RATIO.value);
				} else if (pStr == "sniper_critical_attack_increase") {
					SNIPER_CRITICAL_ATTACK_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else if (pStr == "more_hp_stronger_sniper") {
					MORE_HP_STRONG_SNIPER_HP_THRESHOLD.value = Mathf.Min(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), MORE_HP_STRONG_SNIPER_HP_THRESHOLD.value);
					MORE_HP_STRONG_SNIPER_CRITICAL_ATTACK_UP_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), MORE_HP_STRONG_SNIPER_CRITICAL_ATTACK_UP_RATIO.value);
					MORE_HP_STRONG_SNIPER_AIM_TIME_DECREASE_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), MORE_HP_STRONG_SNIPER_AIM_TIME_DECREASE_RATIO.value);
					cgBMoreHPStrongerSniper = true;
				} else if (pStr == "less_hp_faster_autogun_shot") {
					LESS_HP_FASTER_AUTOGUN_HP_THRESHOLD.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), LESS_HP_FASTER_AUTOGUN_HP_THRESHOLD.value);
					LESS_HP_FASTER_AUTOGUN_FASTER_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), LESS_HP_FASTER_AUTOGUN_FASTER_RATIO.value);
					cgBLessHPFasterAutogun = true;
				} else if (pStr == "immunity_1") {
					SPD_UP.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
					IMMUNITY_1.value = 1;
				} else if (pStr == "autogun_critical_range_damage") {
					AUTOGUN_CRITICAL_EXPLODE_RANGE.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), AUTOGUN_CRITICAL_EXPLODE_RANGE.value);
					AUTOGUN_CRITICAL_EXPLODE_DAMAGE_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), AUTOGUN_CRITICAL_EXPLODE_DAMAGE_RATIO.value);
				} else if (pStr == "black_fire_explode") {
					BLACK_FIRE_EXPLODE_BUFF_BASE_NUM.value = (int)Mathf.Min(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), BLACK_FIRE_EXPLODE_BUFF_BASE_NUM.value);
					BLACK_FIRE_EXPLODE_DAMAGE.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), BLACK_FIRE_EXPLODE_DAMAGE.value);
					BLACK_FIRE_EXPLODE_BLACK_FIRE_ENHANCE_DAMAGE.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), BLACK_FIRE_EXPLODE_BLACK_FIRE_ENHANCE_DAMAGE.value);
				} else if (pStr == "christmas_snow") {
					CHRISTMAS_SNOW.value = 1;
					cgBChristmasSnow = true;
				} else if (pStr == "halloween_pumpkin") {
					HALLOWEEN_PUMKIN.value = 1;
					cgBHalloweenPumpkin = true;
				} else if (pStr == "cane_astrict") {
					ASTRICT_SLOW_RANGE.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), ASTRICT_SLOW_RANGE.value);
					ASTRICT_SLOW_RATIO.value = Mathf.Min(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), ASTRICT_SLOW_RATIO.value);
				} else if (pStr == "damage_reflex") {
					DAMAGE_REFLEX_CHANCE.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), DAMAGE_REFLEX_CHANCE.value);
					DAMAGE_REFLEX_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), DAMAGE_REFLEX_RATIO.value);
					DAMAGE_REFLEX_LIMIT.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), DAMAGE_REFLEX_LIMIT.value);
				} else if (pStr == "near_block") {
					NEAR_BLOCK = true;
				} else if (pStr == "block_counter") {
					BLOCK_COUNTER_TIME.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), BLOCK_COUNTER_TIME.value);
					BLOCK_COUNTER_ATTACK_UP_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), BLOCK_COUNTER_ATTACK_UP_RATIO.value);
					BLOCK_COUNTER_DAMAGE_REDUCE_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), BLOCK_COUNTER_DAMAGE_REDUCE_RATIO.value);
				} else if (pStr == "turret_master") {
					TURRET_MASTER_ADD_COUNT.value = (int)Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), TURRET_MASTER_ADD_COUNT.value);
					TURRET_MASTER_EXTEND_TIME.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), TURRET_MASTER_EXTEND_TIME.value);
					TURRET_MASTER_ADD_DAMAGE_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 2), TURRET_MASTER_ADD_DAMAGE_RATIO.value);
				} else if (pStr == "rpg_master") {
					RPG_MASTER_AMMO_UP_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), RPG_MASTER_AMMO_UP_RATIO.value);
					RPG_MASTER_SPEED_UP_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), RPG_MASTER_SPEED_UP_RATIO.value);
				} else if (pStr == "rpg_blastwave") {
					RPG_BLASTWAVE_CHANCE.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0), RPG_BLASTWAVE_CHANCE.value);
					RPG_BLASTWAVE_DAMAGE_RATIO.value = Mathf.Max(PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 1), RPG_BLASTWAVE_DAMAGE_RATIO.value);
				} else if (pStr == "all_attack_reduce") {
					ALL_ATTACK_REDUCE.value += PossiveGeneralLogicV2.GetPossiveValue(cIId, cn, dy, value, 0);
				} else {
					// An unknown accessory skill name aborts the method the same way, after the
					// whole costume pass has already been merged.
					throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
				}
			}
		}
		// Each product becomes a reduction of 1 - product. Two evade entries of 0.1 give product5
		// = 0.81 and DODGE_RATIO = 0.19. If no skill touched a product it stays 1 and the field
		// becomes 0. These fields are overwritten rather than merged with their earlier value.
		DODGE_RATIO.value = 1f - product5;
		ALL_DAMAGE_DOWN.value = 1f - product1;
		MELEE_DAMAGE_DOWN.value = 1f - product2;
		// The ranged reduction combines both ranged products. With no ranged_damage_reduce entry
		// and a single renyiyadao of 0.2, the result is 1 - 1.2 = -0.2.
		RANGED_DAMAGE_DOWN.value = 1f - product3 * product6;
		CNT_DOWN_RATIO.value = 1f - product4;
		ACCURATE_MISS_DOWN_RATIO.value = 1f - product7;
		ACCURATE_ANGLE_DOWN_RATIO.value = 1f - product8;
		LESS_ENEMY_FURY_DMG_REDUCE_RATIO.value = 1f - product9;
		// The PvP control ratios and blackhole resistance depend only on the current level type,
		// not on equipment. MonoBasicLevel.levelManager has to be set up before this method runs.
		PVP_IMMOBILIZE_TIME_DOWN_RATIO.value = PlayerData.GetPvpImmobilizeTimeDownRatio(MonoBasicLevel.levelManager.GetLevelType());
		PVP_FREEZE_TIME_DOWN_RATIO.value = PlayerData.GetPvpFreezeTimeDownRatio(MonoBasicLevel.levelManager.GetLevelType());
		PVP_BLIND_TIME_DOWN_RATIO.value = PlayerData.GetPvpBlindTimeDownRatio(MonoBasicLevel.levelManager.GetLevelType());
		PVP_SHEEP_TIME_DOWN_RATIO.value = PlayerData.GetPvpSheepTimeDownRatio(MonoBasicLevel.levelManager.GetLevelType());
		PVP_PARALYZE_TIME_DOWN_RATIO.value = PlayerData.GetPvpParalyzeTimeDownRatio(MonoBasicLevel.levelManager.GetLevelType());
		BLACKHOLE_RESISTANCE.value = PlayerData.GetBlackholeResistance(MonoBasicLevel.levelManager.GetLevelType());
		// This has to follow both passes, because the three enhancement values are merged there.
		// When HasBlackFireBlade returns true, each one is added once onto its base field.
		if (HasBlackFireBlade()) {
			LESS_HP_MORE_DEFENCE_ALL_DAMAGE_DOWN_UNIT.value += LESS_HP_MORE_DEFENCE_BLACK_FIRE_ENHANCE_RATIO.value;
			HP_RATIO.value += HP_RATIO_BLACK_FIRE_ENHANCE_RATIO.value;
			BLACK_FIRE_EXPLODE_DAMAGE.value += BLACK_FIRE_EXPLODE_BLACK_FIRE_ENHANCE_DAMAGE.value;
		}
		// Each effect below is instantiated from an asset-bundle prefab and cast to GameObject.
		// The prefab path has to load as a GameObject for the rest of the setup to work.
		_leechParticle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/LeechPlayerParticle") as GameObject);
		_leechParticleEmitter = _leechParticle.particleEmitter;
		// Setting minimum and maximum emission to 0 keeps the leech effect in the scene but
		// emitting nothing until they are raised.
		_leechParticleEmitter.minEmission = _leechParticleEmitter.maxEmission = 0;
		_leechEffectReduceTimeLeft = PossiveGeneralLogicDataV2.BaseMultiplier;
		// Parenting to _playerTransform makes the effect follow the player. The offset is set in
		// local space after parenting, so it is relative to the player.
		_leechParticle.transform.parent = _playerTransform;
		_leechParticle.transform.localPosition = PlayerData.LeechParticleOffset;
		// Every particle set up here is given ParticleData.PlayerRenderQueue, so they all share
		// one render-queue value.
		_leechParticle.renderer.materials[0].renderQueue = ParticleData.PlayerRenderQueue;
		// Only the three child emitters of the glyph are kept in fields. The prefab has to contain
		// children with these exact names, because Transform.Find returns null for a missing child
		// and reading gameObject from it would throw.
		GameObject blessedEffect = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/BlessedGlyph") as GameObject);
		_blessedEmitter1 = blessedEffect.transform.Find("LightbeamsUp").gameObject.particleEmitter;
		_blessedEmitter2 = blessedEffect.transform.Find("Shimmer").gameObject.particleEmitter;
		_blessedEmitter3 = blessedEffect.transform.Find("Uplights").gameObject.particleEmitter;
		// All three glyph emitters start switched off, so the glyph is invisible until emit is
		// turned on again.
		_blessedEmitter1.emit = false;
		_blessedEmitter1.renderer.materials[0].renderQueue = ParticleData.PlayerRenderQueue;
		_blessedEmitter2.emit = false;
		_blessedEmitter2.renderer.materials[0].renderQueue = ParticleData.PlayerRenderQueue;
		_blessedEmitter3.emit = false;
		_blessedEmitter3.renderer.materials[0].renderQueue = ParticleData.PlayerRenderQueue;
		// The glyph is parented at the player's origin, with no offset.
		blessedEffect.transform.parent = _playerTransform;
		blessedEffect.transform.localPosition = Vector3.zero;
		// The smoke effect sits 20 units above the player's origin. It starts with emission off
		// and its emit timer at 0.
		_blackSacrificeParticle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/BlackSmokeParticle") as GameObject);
		_blackSacrificeParticleEmitter = _blackSacrificeParticle.particleEmitter;
		_blackSacrificeParticleEmitter.emit = false;
		_blackSacrificeEffectEmitTimeLeft = 0;
		_blackSacrificeParticle.transform.parent = _playerTransform;
		_blackSacrificeParticle.transform.localPosition = new Vector3(0, 20, 0);
		_blackSacrificeParticle.transform.renderer.materials[0].renderQueue = ParticleData.PlayerRenderQueue;
		// These two skill objects are created for every player, whatever is equipped. The ones
		// that follow are created only when their flag is set; otherwise this method leaves their
		// fields untouched.
		_revivePossiveSkill = new RevivePossiveSkill(_playerTransform);
		_attackUpBuffPossiveSkill = new AttackUpBuffPossiveSkill(this);
		if (cgBUntouchable) _unTouchPossiveSkill = new UnTouchPossiveSkill(_playerTransform);
		if (cgBSwordSwirl) _swordSwirlPossiveSkill = new SwordSwirlPossiveSkill(_playerTransform);
		// FuryPossiveSkill receives the summed speed and attack ratios, and then both fields are
		// set to 0. From here on only the skill object holds those values, and reading FUR_*
		// returns 0.
		if (cgBKillFury) {
			_furyPossiveSkill = new FuryPossiveSkill(FUR_SPD_RATIO.value, FUR_ATK_RATIO.value, this);
			FUR_SPD_RATIO.value = 0;
			FUR_ATK_RATIO.value = 0;
		}
		if (cgBSneak) _sneakPossiveSkill = new SneakPossiveSkill(this);
		// One wingman is added per auto_missle entry, by index, up to
		// BaseWingman.WingmanTierCount. With three entries and a tier count of 2, only wingmen 0
		// and 1 are added. SetFriend runs after the wingmen are added.
		if (cgBTurret) {
			_wingmanPossiveSkill = new WingmanPossiveSkill(this);
			for (int i = 0; i < AUTO_MISSLE_CD.Count; i++) {
				if (i >= BaseWingman.WingmanTierCount) break;
				_wingmanPossiveSkill.AddWingman(i);
			}
			if (_isFriend) _wingmanPossiveSkill.SetFriend();
		}
		if (cgBBlackHoleStack) _blackHoleStackPossiveSkill = new BlackHoleStackPossiveSkill(this);
		// Buffs go through _buffManager.TryAddBuff, and the result is discarded, so a refused buff
		// goes unnoticed here. EvilKingEyeBuff gets the lowest cooldown merged across entries.
		if (cgBEvilKingEye) {
			bool __ = _buffManager.TryAddBuff(new EvilKingEyeBuff(this, EVIL_KING_EYE_CD.value));
		}
		// FireAuraBuff gets the summed damage and the widest range.
		if (cgBFireAura) {
			bool __ = _buffManager.TryAddBuff(new FireAuraBuff(this, FIRE_AURA_DAMAGE.value, FIRE_AURA_RANGE.value));
		}
		// LightningShieldBuff takes the summed damage plus the largest ratio and the longest time.
		if (cgBLightningShield) {
			bool __ = _buffManager.TryAddBuff(new LightningShieldBuff(this, LIGHTNING_SHIELD_DAMAGE.value, LIGHTNING_SHIELD_RATIO.value, LIGHTNING_SHIELD_TIME.value));
		}
		// Each blessing buff gets the time bonus summed from all of its entries.
		if (cgBIceBlessing) {
			bool __ = _buffManager.TryAddBuff(new IceBlessingBuff(this, ICE_BLESSING_TIME_UP.value));
		}
		if (cgBFireBlessing) {
			bool __ = _buffManager.TryAddBuff(new FireBlessingBuff(this, FIRE_BLESSING_TIME_UP.value));
		}
		// No particle or field setup accompanies this buff; the LIVE_MUSIC_NOTE marker was already
		// set during the passes.
		if (cgBLiveMusic) _buffManager.TryAddBuff(new LiveMusicBuff(this));
		if (cgBChristmasSnow) {
			bool __ = _buffManager.TryAddBuff(new ChristmasSnowBuff(this));
		}
		if (cgBHalloweenPumpkin) {
			bool __ = _buffManager.TryAddBuff(new HalloweenPumpkinBuff(this));
		}
		// The low-HP fury effect is created only when lowhp_fury appears. It sits 5 units forward
		// on z from the player's origin and starts with emit off.
		if (cgBLowHPFury) {
			_lowHPFuryParticle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/LowHPFuryParticle") as GameObject);
			_lowHPFuryParticle.renderer.materials[0].renderQueue = ParticleData.PlayerRenderQueue;
			_lowHPFuryParticle.transform.parent = _playerTransform;
			_lowHPFuryParticle.transform.localPosition = new Vector3(0, 0, 5);
			_lowHPFuryParticle.particleEmitter.emit = false;
		}
		// The less-enemy effect is hidden and given its render queue through the level's particle
		// manager rather than through its emitter. Its refresh timer starts at HalfRatio.
		if (cgBLessEnemyFury) {
			_lessEnemyFuryParticle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/AttackUpParticle02") as GameObject);
			MonoBasicLevel.levelManager.GetParticleManager().SetRenderQueue(_lessEnemyFuryParticle, ParticleData.PlayerRenderQueue);
			MonoBasicLevel.levelManager.GetParticleManager().SetParticleVisible(_lessEnemyFuryParticle, false);
			_lessEnemyFuryParticle.transform.parent = _playerTransform;
			_lessEnemyFuryParticle.transform.localPosition = new Vector3(0, 0, 0);
			_lessEnemyFuryRefreshTimeLeft = HalfRatio;
		}
		// The sniper effect is set up like the low-HP fury one: same render queue, same offset,
		// and emit off.
		if (cgBMoreHPStrongerSniper) {
			_moreHPStrongerSniperParticle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/AttackUp3Particle") as GameObject);
			_moreHPStrongerSniperParticle.renderer.materials[0].renderQueue = ParticleData.PlayerRenderQueue;
			_moreHPStrongerSniperParticle.transform.parent = _playerTransform;
			_moreHPStrongerSniperParticle.transform.localPosition = new Vector3(0, 0, 5);
			_moreHPStrongerSniperParticle.particleEmitter.emit = false;
		}
		// The autogun effect uses its own prefab but otherwise the same hidden setup.
		if (cgBLessHPFasterAutogun) {
			_lessHPFasterAutogunParticle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/AttackUp2Particle") as GameObject);
			_lessHPFasterAutogunParticle.renderer.materials[0].renderQueue = ParticleData.PlayerRenderQueue;
			_lessHPFasterAutogunParticle.transform.parent = _playerTransform;
			_lessHPFasterAutogunParticle.transform.localPosition = new Vector3(0, 0, 5);
			_lessHPFasterAutogunParticle.particleEmitter.emit = false;
		}
		// The shield effect sits at (8, 120, 5) relative to the player. It is switched off through
		// its ParticleSystem's enableEmission rather than through particleEmitter.
		if (cgBDragonBorn) {
			_dragonBornShieldParticle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/DragonBornShield") as GameObject);
			_dragonBornShieldParticle.renderer.materials[0].renderQueue = ParticleData.PlayerRenderQueue;
			_dragonBornShieldParticle.transform.parent = _playerTransform;
			_dragonBornShieldParticle.transform.localPosition = new Vector3(8, 120, 5);
			_dragonBornShieldParticle.transform.particleSystem.enableEmission = false;
		}
		// From here, buffs are chosen by merged values instead of flags. MedicBuff is added only
		// if the hp_regen sum across both passes is above 0.
		if (HPR_VALUE.value > 0) {
			bool __ = _buffManager.TryAddBuff(new MedicBuff(this));
		}
		// A positive DE_HPR_RATIO, which only xianxuejifeng raises, adds one PlayerBleedBuff.
		if (DE_HPR_RATIO.value > 0) {
			bool __ = _buffManager.TryAddBuff(new PlayerBleedBuff(this));
		}
		// AmmoBuff is added when the summed ammo_regen_with_cd ratio is above 0.
		if (AMMO_REGEN_RATIO.value > 0) _buffManager.TryAddBuff(new AmmoBuff(this));
		// A slow ratio of exactly 1 adds no buff. Any other value, such as 0.7 from a cane_astrict
		// entry, adds an AstrictBuff with the merged range and ratio.
		if (ASTRICT_SLOW_RATIO.value != 1) {
			bool __ = _buffManager.TryAddBuff(new AstrictBuff(ASTRICT_SLOW_RANGE.value, ASTRICT_SLOW_RATIO.value, this));
		}
	}
}
