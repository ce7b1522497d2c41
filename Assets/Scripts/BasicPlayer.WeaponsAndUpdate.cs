/*
 * This part of BasicPlayer turns level, badge, VIP and passive data into stat fields and builds
 * per-slot weapon states. It also runs the per-frame update that switches weapons, counts down
 * revival, drives buffs and passive skills, and keeps the player inside the level bounds. The
 * weapon methods share _currentWeaponState and _weaponStateList. Each switch runs OnStateExit,
 * Deactivate, the swap, ResetState at the current position and then Activate. Stat fields written
 * here feed later methods: HPR_VALUE, summed from passives, is what Revive checks before adding a
 * MedicBuff.
 */
using System;
using System.Collections.Generic;

using Boo.Lang.Runtime;
using Combat;
using UnityEngine;

public partial class BasicPlayer : ITargetListener, IHitInfoProvider, IAttackInfo, IGuardable, IPatrolable, IAttackCaster, IDeflectHandler, IResistHandler, IFlinchHandler, ICooldownHandler, ITimeScaled, IAttackerUnit, Charmer, Fearer, IHitTest, IComboChain, IKnockback, IDefenseModifier, IStaminaCost, IShieldState, ICooldownTimer, IBuffTarget, IStunnable, IAttackHandler, IHitReceiver, IBlockable, IProjectileLauncher, ISpawnable, IPoisonable, IFreezable, IAttackResponder, IBurnable, IAimTarget, IAttackValidator, IFlashable, ISlowable, IPushable, IEffectHost, IPausable, IAimPoint, ISwappable, IImpactHandler
{
    /// <summary>
    /// Sets the attack-up ratio of exactly one weapon category, picked by comparing the level buff
    /// id with the eight rank constants in order. The ratio is assigned, not added, so it replaces
    /// any earlier value. An id matching no rank changes nothing.
    /// </summary>
    private void ApplyWeaponAttackUp()
    {
        int type___ = LevelGeneralLogicV2.GetLevelBuffId();
        float ratio = LevelGeneralLogicV2.GetLevelBuffRatio();

        if (type___ == PossiveGeneralLogicDataV2.RankOne)
        {
            I_PISTOL_ATTACK_UP.value = ratio;
        }
        else if (type___ == PossiveGeneralLogicDataV2.RankTwo)
        {
            I_SHOTGUN_ATTACK_UP.value = ratio;
        }
        else if (type___ == PossiveGeneralLogicDataV2.RankThree)
        {
            I_NEAR_ATTACK_UP.value = ratio;
        }
        else if (type___ == PossiveGeneralLogicDataV2.RankFour)
        {
            I_AUTOGUN_ATTACK_UP.value = ratio;
        }
        else if (type___ == PossiveGeneralLogicDataV2.RankFive)
        {
            I_SNIPER_ATTACK_UP.value = ratio;
        }
        else if (type___ == PossiveGeneralLogicDataV2.RankSix)
        {
            I_RPG_ATTACK_UP.value = ratio;
        }
        else if (type___ == PossiveGeneralLogicDataV2.RankSeven)
        {
            I_THROWER_ATTACK_UP.value = ratio;
        }
        else if (type___ == PossiveGeneralLogicDataV2.RankEight)
        {
            I_PLACE_ATTACK_UP.value = ratio;
        }

    }


    /// <summary>
    /// A badge id of 0 means no badge, so every bonus is skipped. Otherwise each effect name listed
    /// for the badge adds its level-scaled bonus. Names not tested here are ignored.
    /// </summary>
    private void ApplyBadgeBonuses()
    {
        if (this._badgeIID.value == 0) return;

        // Damage and CNT reductions are held as remaining fractions so several control-decrease
        // effects multiply instead of adding. For example, a base ALL_DAMAGE_DOWN of 0.2 and one
        // effect of 0.5 give 0.8 × 0.5 = 0.4, stored back as 0.6. With each reduction between 0
        // and 1 the result stays between 0 and 1.
        float curControlRatio = (1 - ALL_DAMAGE_DOWN.value);
        float curCNTControlRatio = (1 - CNT_DOWN_RATIO.value);

        // The effect count and the effect names are both indexed by the badge id, so the name
        // table for that badge must hold at least SkillEffectCounts entries.
        for (int i = 0; i < CommunityGeneralLogicData.SkillEffectCounts[this._badgeIID.value]; i++) {

            string type_ = CommunityGeneralLogicData.SkillEffectNames[this._badgeIID.value][i];

            if (type_ == "guild_atk_increase") {
                this.ALL_ATTACK_UP.value += CommunityGeneralLogicData.GetAttackIncrease(this._badgeIID.value, this._badgeLevel.value);
            } else if (type_ == "guild_ammo_increase") {
                this.AMO_RATIO.value += CommunityGeneralLogicData.GetAmmoIncrease(this._badgeIID.value, this._badgeLevel.value);
            } else if (type_ == "guild_hp_increase") {
                this.HP_RATIO.value += CommunityGeneralLogicData.GetHpIncrease(this._badgeIID.value, this._badgeLevel.value);
            } else if (type_ == "guild_gold_increase") {
                this.MNY_RATIO.value += CommunityGeneralLogicData.GetGoldIncrease(this._badgeIID.value, this._badgeLevel.value);
            } else if (type_ == "guild_control_decrease") {
                curControlRatio *= (1 - CommunityGeneralLogicData.GetControlDecrease(this._badgeIID.value, this._badgeLevel.value));
                curCNTControlRatio *= (1 - CommunityGeneralLogicData.GetControlDecreaseRate(this._badgeIID.value, this._badgeLevel.value));
            } else if (type_ == "guild_move_pick_increase") {
                SPD_UP.value += CommunityGeneralLogicData.GetMovePickIncrease(this._badgeIID.value, this._badgeLevel.value);
                // The sum is cast back to int, which truncates toward zero: a radius of 3 plus a
                // rate of 1.7 stores 4.
                RAG_PICKER_ADD_RADIUS.value = (int)(RAG_PICKER_ADD_RADIUS.value + CommunityGeneralLogicData.GetMovePickRate(this._badgeIID.value, this._badgeLevel.value));

            }

        }

        // Converts the accumulated remaining fractions back into reduction values, once after the
        // loop, so multiple effects compound correctly.
        ALL_DAMAGE_DOWN.value = (1 - curControlRatio);
        CNT_DOWN_RATIO.value = (1 - curCNTControlRatio);

    }



    private void ApplyVipRagPickerRadius()
    {

        // The player's own VIP level is used for the player; a friend uses the level seed instead.
        // The chosen value both gates the bonus and indexes Bonus2Values, so it must be a valid
        // index there.
        int levelLength = !this._isFriend ? VIPGeneralLogic.GetVipLevel() : LevelGeneralLogicV2.GetSeed();


        if (VIPGeneralLogic.HasBonus(VIPGeneralLogicData.BonusTypeTwo, levelLength)) {
            VIP_RAG_PICKER_ADD_RADIUS.value += VIPGeneralLogicData.Bonus2Values[levelLength];
        }

    }


    /// <summary>
    /// Adds each passive's HPR contribution, pairing entries by index. possiveLevelList must be at
    /// least as long as possiveIIDList. Only the passive lists are read.
    /// </summary>
    private void AccumulateHprValues(int[] weaponIID_list, int[] weaponLevel_list, int[] possiveIIDList, int[] possiveLevelList)
    {
        for (int i = 0; i < possiveIIDList.Length; i++) {
            this.HPR_VALUE.value += PossiveGeneralLogicV2.GetHprValue(possiveIIDList[i], possiveLevelList[i]);
        }

    }

    /// <summary>
    /// Builds the state object for one weapon slot from the weapon's base-type string. Any unknown
    /// base type falls through to a PlayerWithNull, which gets neither the fire view nor the weapon
    /// config.
    /// </summary>
    private BasePlayerState CreateWeaponState(int joyTex_, int roleIID_, int roleLevel_, int weaponIndex_, int[ , ] weaponLevelArray)
    {
        BasePlayerState state_ = null;

        // The lookup converts the numeric weapon id into a base-type string such as "pistol_1",
        // and the switch below keys on that string.
        string IID = WeaponGeneralLogicV2.weaponIdToBaseType[joyTex_];

        // Copies the three level values for this slot out of the 2D array's row weaponIndex_. The
        // array's second dimension needs at least three columns.
        int[] levelArray = new int[3];
        for (int i=0; i<3; i++)
            levelArray[i] = weaponLevelArray[weaponIndex_, i];

        switch (IID) {
            case "pistol_1":
                state_ = new PlayerWithPistol(this._playerAnimation, this._playerTransform, this, this._gunFireView, weaponIndex_, roleIID_, roleLevel_, joyTex_, WeaponGeneralLogicV2.GetWeaponConfig(joyTex_), levelArray);
                break;

            case "pistol_2":
                state_ = new PlayerWithPistol_2(this._playerAnimation, this._playerTransform, this, this._gunFireView, weaponIndex_, roleIID_, roleLevel_, joyTex_, WeaponGeneralLogicV2.GetWeaponConfig(joyTex_), levelArray);
                break;

            case "shotgun_1":
                state_ = new PlayerWithShotgun(this._playerAnimation, this._playerTransform, this, this._gunFireView, weaponIndex_, roleIID_, roleLevel_, joyTex_, WeaponGeneralLogicV2.GetWeaponConfig(joyTex_), levelArray);
                break;

            case "autogun_1":
                state_ = new PlayerWithAutogun(this._playerAnimation, this._playerTransform, this, this._gunFireView, weaponIndex_, roleIID_, roleLevel_, joyTex_, WeaponGeneralLogicV2.GetWeaponConfig(joyTex_), levelArray);
                break;

            case "autogun_2":
                // autogun_2 and near_2 are the only states that also receive the role texture.
                state_ = new PlayerWithAutogun_2(this._playerAnimation, this._playerTransform, this, this._gunFireView, weaponIndex_, roleIID_, roleLevel_, joyTex_, this._roleTexture, WeaponGeneralLogicV2.GetWeaponConfig(joyTex_), levelArray);
                break;

            case "sniper_1":
                state_ = new PlayerWithSniper(this._playerAnimation, this._playerTransform, this, this._gunFireView, weaponIndex_, roleIID_, roleLevel_, joyTex_, WeaponGeneralLogicV2.GetWeaponConfig(joyTex_), levelArray);
                break;

            case "rpg_1":
                state_ = new PlayerWithRPG(this._playerAnimation, this._playerTransform, this, this._gunFireView, weaponIndex_, roleIID_, roleLevel_, joyTex_, WeaponGeneralLogicV2.GetWeaponConfig(joyTex_), levelArray);
                break;

            case "near_1":
                state_ = new PlayerWithNear(this._playerAnimation, this._playerTransform, this, this._gunFireView, weaponIndex_, roleIID_, roleLevel_, joyTex_, WeaponGeneralLogicV2.GetWeaponConfig(joyTex_), levelArray);
                break;

            case "near_2":
                state_ = new PlayerWithZigZaw(this._playerAnimation, this._playerTransform, this, this._gunFireView, weaponIndex_, roleIID_, roleLevel_, joyTex_, this._roleTexture, WeaponGeneralLogicV2.GetWeaponConfig(joyTex_), levelArray);
                break;

            case "spray_1":
                state_ = new PlayerWithSpray(this._playerAnimation, this._playerTransform, this, this._gunFireView, weaponIndex_, roleIID_, roleLevel_, joyTex_, WeaponGeneralLogicV2.GetWeaponConfig(joyTex_), levelArray);
                break;

            case "throw_1":
                state_ = new PlayerWithThrow(this._playerAnimation, this._playerTransform, this, this._gunFireView, weaponIndex_, roleIID_, roleLevel_, joyTex_, WeaponGeneralLogicV2.GetWeaponConfig(joyTex_), levelArray);
                break;

            default:
                state_ = new PlayerWithNull(this._playerAnimation, this._playerTransform, this, weaponIndex_, 0);
                break;

        }

        return state_;

    }


	/// <summary>
	/// Scans every equipped weapon, skipping empty slots with id 0, and returns true at the first
	/// skill named "black_fire_blade". The result is false if no equipped weapon lists it.
	/// </summary>
	protected virtual bool HasBlackFireBlade()
	{
		int num = 0;
		while (num < this._weaponIIDList.Length)
		{
			if (this._weaponIIDList[num] != 0)
			{
				string[] skillNames = WeaponGeneralLogicV2.GetSkillNames(this._weaponIIDList[num]);
				int num2 = 0;
				while (num2 < skillNames.Length)
				{
					if (skillNames[num2] == "black_fire_blade")
					{
						return true;
					}
					num2++;
				}
			}
			num++;
		}
		return false;
	}
	/// <summary>
	/// Creates the push-back skill only when none exists, so repeated calls keep a single instance.
	/// </summary>
	public virtual void CreatePushBackSkill()
	{
		if (RuntimeServices.EqualityOperator(this._pushBackPossiveSkill, null))
		{
			this._pushBackPossiveSkill = new PushBackPossiveSkill(this);
		}
	}
	/// <summary>
	/// Stops and cleans up the skill, then clears the field so the per-frame update skips it and
	/// CreatePushBackSkill can build a fresh one.
	/// </summary>
	public virtual void ReleasePushBackSkill()
	{
		if (!RuntimeServices.EqualityOperator(this._pushBackPossiveSkill, null))
		{
			this._pushBackPossiveSkill.Stop();
			this._pushBackPossiveSkill.Cleanup();
			this._pushBackPossiveSkill = null;
		}
	}
	/// <summary>
	/// Does nothing until CreatePushBackSkill has run.
	/// </summary>
	public virtual void ActivatePushBackSkill()
	{
		if (!RuntimeServices.EqualityOperator(this._pushBackPossiveSkill, null))
		{
			// The interactive type is set before the skill triggers and before the interaction
			// query runs.
			this._currentInteractiveType = ComboStepFour;
			this._pushBackPossiveSkill.Trigger();
			// Runs interactions tagged Tag01 against the target types chosen by IsSpecialType.
			List<IAttackerUnit> list = InteractiveManager.InteractAllByTags(this, EntityData.GetTargetTypes(this.IsSpecialType()), new int[]
			{
				InteractiveManager.Tag01
			});
		}
	}
	/// <summary>
	/// Initial setup runs the same flasher reset and interactive refresh as Revive, but plays the
	/// revive effect with Flasher.InfiniteTimes instead of the default.
	/// </summary>
	public virtual void InitializeRuntimeState()
	{
		this.ResetFlashers();
		this.RefreshInteractives();
		this.PlayReviveEffect(Flasher.InfiniteTimes);
	}
	/// <summary>
	/// Acts as a counter, not a flag. false adds a block and true removes one. For example, two
	/// false calls and one true call leave the count at 1, so CanAttack stays false until another
	/// true call.
	/// </summary>
	public virtual void AdjustCanNotAttackCount(bool flag)
	{
		if (flag)
		{
			this._canNotAttackCount--;
			return;
		}
		this._canNotAttackCount++;
	}
	/// <summary>
	/// Attack is allowed once every block has been released, including when extra releases push the
	/// count below zero.
	/// </summary>
	public virtual bool CanAttack()
	{
		return this._canNotAttackCount <= 0;
	}
	public virtual void SetCanMove(bool flag)
	{
		this._canMove = flag;
	}
	public virtual bool IsMovable()
	{
		return this._canMove;
	}
	/// <summary>
	/// _isReviving stays true while HP, weapon state and effects are restored and is cleared before
	/// the buffs are re-added.
	/// </summary>
	public virtual void Revive()
	{
		this._isReviving = true;
		// HP is restored before the weapon state resets.
		this.RestoreHpRatio(1f);
		Vector3 position = this._playerTransform.position;
		bool flag = this.IsPlayer();
		// The current weapon leaves and re-enters its state at the current position, so a revived
		// player keeps the same weapon slot.
		this._currentWeaponState.OnStateExit();
		this._currentWeaponState.ResetState(position, flag);
		this._currentWeaponState.OnRevive();
		this.RestoreAmmoRatio(1f);
		this._faceMgr.Reset();
		this.ResetFlashers();
		this.RefreshInteractives();
		this.PlayReviveEffect();
		// A new shadow is attached to the player transform on each revive.
		this._shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow(this._playerTransform);
		this._isReviving = false;
		if (GlobalVars.IsShadowEnabled)
		{
			MonoGizmoManager.GetInstance().StickPlayerHealth(this);
		}
		// Each buff below is added only when its driving stat is set, so stats computed earlier
		// decide which persistent effects come back after a revive.
		if (this.HPR_VALUE.value > 0)
		{
			this._buffManager.TryAddBuff(new MedicBuff(this));
		}
		if (this.DE_HPR_RATIO.value > 0)
		{
			this._buffManager.TryAddBuff(new PlayerBleedBuff(this));
		}
		if (this.AMMO_REGEN_RATIO.value > 0)
		{
			this._buffManager.TryAddBuff(new AmmoBuff(this));
		}
		if (this.ASTRICT_SLOW_RATIO.value != 1f)
		{
			this._buffManager.TryAddBuff(new AstrictBuff(this.ASTRICT_SLOW_RANGE.value, this.ASTRICT_SLOW_RATIO.value, this));
		}
		if (this.EVIL_KING_EYE_CD.value != 99999)
		{
			this._buffManager.TryAddBuff(new EvilKingEyeBuff(this, this.EVIL_KING_EYE_CD.value));
		}
		if (this.FIRE_AURA_DAMAGE.value > 0)
		{
			this._buffManager.TryAddBuff(new FireAuraBuff(this, this.FIRE_AURA_DAMAGE.value, this.FIRE_AURA_RANGE.value));
		}
		if (this.LIGHTNING_SHIELD_DAMAGE.value > 0)
		{
			this._buffManager.TryAddBuff(new LightningShieldBuff(this, this.LIGHTNING_SHIELD_DAMAGE.value, this.LIGHTNING_SHIELD_RATIO.value, this.LIGHTNING_SHIELD_TIME.value));
		}
		if (this.ICE_BLESSING_TIME_UP.value > 0)
		{
			this._buffManager.TryAddBuff(new IceBlessingBuff(this, this.ICE_BLESSING_TIME_UP.value));
		}
		if (this.FIRE_BLESSING_TIME_UP.value > 0)
		{
			this._buffManager.TryAddBuff(new FireBlessingBuff(this, this.FIRE_BLESSING_TIME_UP.value));
		}
		if (this.LIVE_MUSIC_NOTE.value > 0)
		{
			this._buffManager.TryAddBuff(new LiveMusicBuff(this));
		}
		if (this.CHRISTMAS_SNOW.value > 0)
		{
			this._buffManager.TryAddBuff(new ChristmasSnowBuff(this));
		}
		if (this.HALLOWEEN_PUMKIN.value > 0)
		{
			this._buffManager.TryAddBuff(new HalloweenPumpkinBuff(this));
		}
	}
	/// <summary>
	/// Resets the interactive type to ComboStepOne and reruns Tag01 interactions using the player
	/// interactive tags.
	/// </summary>
	public virtual void RefreshInteractives()
	{
		this._currentInteractiveType = ComboStepOne;
		List<IAttackerUnit> list = InteractiveManager.InteractAllByTags(this, EntityData.PlayerInteractiveTags, new int[]
		{
			InteractiveManager.Tag01
		});
	}
	/// <summary>
	/// Runs once per frame. In the level's action state only the current weapon updates; otherwise
	/// the full update runs: death and revive handling, passive skills, buffs, position and bounds.
	/// </summary>
	public virtual void UpdatePlayer()
	{
		if (this._leechParticle)
		{
			// The two particles' local z offset flips sign between the player and a non-player
			// unit.
			int num = (!this.IsPlayer()) ? 10 : -10;
			Vector3 localPosition = this._leechParticle.transform.localPosition;
			localPosition.z = (float)num;
			this._leechParticle.transform.localPosition = localPosition;
		}
		if (this._blackSacrificeParticle)
		{
			int num2 = (!this.IsPlayer()) ? 10 : -10;
			Vector3 localPosition2 = this._blackSacrificeParticle.transform.localPosition;
			localPosition2.z = (float)num2;
			this._blackSacrificeParticle.transform.localPosition = localPosition2;
		}
		// During the action state, sounds and buffs are paused at most once, guarded by IsPaused.
		// The early return skips every later update, including revive timers and bounds clamping.
		if (MonoBasicLevel.levelManager.IsInActionState())
		{
			this._currentWeaponState.UpdateState();
			if (!this._CVManager.IsPaused())
			{
				this._CVManager.PauseAllSounds();
			}
			if (!this._buffManager.IsPaused())
			{
				this._buffManager.PauseBuffs();
			}
			return;
		}
		// Leaving the action state resumes whatever was paused above before any other update runs.
		if (this._CVManager.IsPaused())
		{
			this._CVManager.ResumeAllSounds();
		}
		if (this._buffManager.IsPaused())
		{
			this._buffManager.ResumeBuffs();
		}
		if (this.IsDead2())
		{
			// In PvP, death ends the level at once. A PlayerTypeA death passes true and a
			// PlayerTypeB death passes false. Any other type id throws.
			if (MonoBasicLevel.levelManager.IsPvPLevel())
			{
				if (this._typeID == EntityData.PlayerTypeA)
				{
					MonoBasicLevel.levelManager.EndLevelSimple(true);
				}
				else if (this._typeID == EntityData.PlayerTypeB)
				{
					MonoBasicLevel.levelManager.EndLevelSimple(false);
				}
				else
				{
					throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
				}
			}
			else
			{
				if (!this._revivePlay)
				{
					if (!this.IsReviveSkipped())
					{
						// The save-me countdown only runs while the level is unfinished and time
						// is left. When it reaches zero, a challenge or world-boss map whose
						// revive limit has been reached ends the level as a loss; any other case
						// shows the save-me prompt. The timer is then reset to DefaultTimeLeft.
						if (!MonoBasicLevel.levelManager.IsFinishedState() && this._toLevelSaveMeTimeLeft > 0)
						{
							this._toLevelSaveMeTimeLeft -= Time.deltaTime;
							if (this._toLevelSaveMeTimeLeft <= 0)
							{
								if ((MonoBasicLevel.levelManager.GetLevelType() == MapGeneralLogicDataV2.ChallengeMapType && this.GetReviveTime() >= MapGeneralLogicDataV2.ChallengeReviveLimit) || (MonoBasicLevel.levelManager.GetLevelType() == MapGeneralLogicDataV2.WorldBossMapType && this.GetReviveTime() >= WorldBossGeneralLogicData.ReviveLimit))
								{
									MonoBasicLevel.levelManager.EndLevel(false);
								}
								else
								{
									MonoBasicLevel.levelManager.ShowSaveMe();
								}
								this._toLevelSaveMeTimeLeft = DefaultTimeLeft;
							}
						}
					}
				}
				// While a revive animation plays, the revive skill fires once when the time left
				// drops to HalfThreshold; IsActed stops it from firing again. At zero the acted
				// flag is cleared, the revive animation ends and Revive runs.
				if (this._revivePlay && this._reviveActLeftTime > 0)
				{
					this._reviveActLeftTime -= Time.deltaTime;
					if (this._reviveActLeftTime <= HalfThreshold && !RuntimeServices.EqualityOperator(this._revivePossiveSkill, null) && !this._revivePossiveSkill.IsActed())
					{
						this._revivePossiveSkill.ActivateRevive();
					}
					if (this._reviveActLeftTime <= 0 && !RuntimeServices.EqualityOperator(this._revivePossiveSkill, null))
					{
						this._revivePossiveSkill.ResetActed();
						this._revivePlay = false;
						this.Revive();
					}
				}
			}
		}
		this._UpdateParalize();
		this._UpdateHalt();
		this.UpdateLowHPFuryParticle();
		this.UpdateLessEnemyFuryParticle();
		this.UpdateDragonBornShieldParticle();
		this.UpdateMoreHPStrongerSniperParticle();
		this.UpdateLessHPFasterAutogunParticle();
		this._UpdateImmobilize();
		// The auto switch runs before the current weapon's UpdateState, so a weapon chosen this
		// frame is updated in the same frame.
		this.AutoSwitchWeapon();
		if (MonoBasicLevel.levelManager.IsFinishedState())
		{
			this._faceMgr.SetFace(CharacterFaceData.FaceOptionC1);
		}
		this._faceMgr.Update();
		this._CVManager.TickPlaybackTimer();
		this.UpdateRetreat();
		this._currentWeaponState.UpdateState();
		// The current weapon is updated above, while UpdateWeaponStates only advances cooldowns of
		// the other slots.
		this.UpdateWeaponStates();
		this.ProcessNearbyGoods();
		this._buffManager.UpdateBuffs();
		if (!RuntimeServices.EqualityOperator(this._furyPossiveSkill, null))
		{
			this._furyPossiveSkill.UpdateFury();
		}
		if (!RuntimeServices.EqualityOperator(this._unTouchPossiveSkill, null))
		{
			this._unTouchPossiveSkill.Update();
		}
		if (!RuntimeServices.EqualityOperator(this._pushBackPossiveSkill, null))
		{
			this._pushBackPossiveSkill.Update();
		}
		if (!RuntimeServices.EqualityOperator(this._swordSwirlPossiveSkill, null))
		{
			this._swordSwirlPossiveSkill.Update();
		}
		if (!RuntimeServices.EqualityOperator(this._MTPossiveSkill, null))
		{
			this._MTPossiveSkill.UpdateMT();
		}
		// The MT skill is released once it reports inactive, but never during a cutscene.
		if (!RuntimeServices.EqualityOperator(this._MTPossiveSkill, null) && !MonoBasicLevel.levelManager.IsCutsceneState() && !this._MTPossiveSkill.IsActive())
		{
			this.ReleaseMTPossiveSkill();
		}
		if (!RuntimeServices.EqualityOperator(this._sneakPossiveSkill, null))
		{
			this._sneakPossiveSkill.Update();
		}
		if (!RuntimeServices.EqualityOperator(this._revivePossiveSkill, null))
		{
			this._revivePossiveSkill.UpdateRevive();
		}
		if (!RuntimeServices.EqualityOperator(this._wingmanPossiveSkill, null))
		{
			this._wingmanPossiveSkill.Update();
		}
		if (!RuntimeServices.EqualityOperator(this._blackHoleStackPossiveSkill, null))
		{
			this._blackHoleStackPossiveSkill.UpdateBuff();
		}
		if (!RuntimeServices.EqualityOperator(this._attackUpBuffPossiveSkill, null))
		{
			this._attackUpBuffPossiveSkill.UpdateBuffs();
		}
		// The be-hit regen cooldown only counts down while the BEHIT_HPR stat is positive and the
		// cooldown has not yet reached zero.
		if (this.BEHIT_HPR_VALUE.value > 0 && this._behitRegenCD > 0)
		{
			this._behitRegenCD -= Time.deltaTime;
		}
		// A negative value means the timer is stopped. Once past 99 seconds it is set to -1, so it
		// stops counting until something sets it to 0 or above again.
		if (this._useNearWeaponTimeElapse.value >= 0)
		{
			this._useNearWeaponTimeElapse.value += Time.deltaTime;
			if (this._useNearWeaponTimeElapse.value > 99)
			{
				this._useNearWeaponTimeElapse.value = -1;
			}
		}
		this.UpdateEffectTimers();
		// Height is derived from depth for the projected view. For example, z = 4 with a tangent
		// of 0.5 gives y = 2. ClampPlayerToBounds repeats this after it may move z.
		float y = this._playerTransform.position.z * LevelConstants.FieldOfViewTangent;
		Vector3 position = this._playerTransform.position;
		position.y = y;
		this._playerTransform.position = position;
		this._onHit = false;
		// The ammo hint check stops for good once the hint flag is set.
		if (!this._showAmmoHint)
		{
			this.UpdateAmmoHint();
		}
		this.ClampPlayerToBounds();
		// The speed ratio returns to 1 at the end of every frame, so a slowing effect has to
		// reapply it each frame to last.
		this.ResetSpeedRatio();
		// Entries that have become null are removed in place. The index steps back after each
		// removal so the element shifted into slot i is not skipped.
		for (int i = 0; i < this._continuesHurtFlyText.Count; i++)
		{
			if (this._continuesHurtFlyText[i] == null)
			{
				this._continuesHurtFlyText.RemoveAt(i);
				i--;
			}
		}
	}
	/// <summary>
	/// Swaps back from the current state to the list entry at its weapon index. SwitchToFist stores
	/// the left slot's index in the fist state, which lets this method return to that slot and
	/// refresh the role view.
	/// </summary>
	public virtual void RestoreWeapon()
	{
		Vector3 position = this._playerTransform.position;
		bool flag = this.IsPlayer();
		this._currentWeaponState.OnStateExit();
		this._currentWeaponState.Deactivate();
		this._currentWeaponState = this._weaponStateList[this._currentWeaponState.GetWeaponIndex()];
		this._currentWeaponState.ResetState(position, flag);
		this._currentWeaponState.Activate();
		this.UpdateRoleView(this._currentWeaponState.GetWeaponTex());
		this._CVManager.PlaySwitchWeaponSound();
	}
	/// <summary>
	/// The fist state receives the left weapon's slot index and its current and maximum ammo before
	/// becoming current.
	/// </summary>
	public virtual void SwitchToFist()
	{
		Vector3 position = this._playerTransform.position;
		bool flag = this.IsPlayer();
		this._currentWeaponState.OnStateExit();
		this._currentWeaponState.Deactivate();
		(this._fistState as PlayerWithFist).SetWeaponControlId(this._currentWeaponState.GetWeaponIndex());
		(this._fistState as PlayerWithFist).SetAmmo(this._currentWeaponState.GetAmmo(), this._currentWeaponState.GetMaxAmmo());
		this._currentWeaponState = this._fistState;
		this._currentWeaponState.ResetState(position, flag);
		this._currentWeaponState.Activate();
		this._CVManager.PlaySwitchWeaponSound();
	}
	/// <summary>
	/// The hint flag is set only for experience levels 2 to 4, and only when every slot is below a
	/// quarter of its maximum ammo. For example, with a maximum of 40, an ammo count of 9 is below
	/// 10 and counts as low; a single slot at or above its quarter stops the check.
	/// </summary>
	private void UpdateAmmoHint()
	{
		if (this._EXPLevel.value <= 4 && this._EXPLevel.value >= 2)
		{
			bool flag = true;
			for (int i = 0; i < WeaponGeneralLogicDataV2.DefaultSlotCount; i++)
			{
				if (this._weaponStateList[i].GetAmmo() >= this._weaponStateList[i].GetMaxAmmo() * 0.25f)
				{
					flag = false;
					break;
				}
			}
			if (flag)
			{
				this._showAmmoHint = true;
			}
		}
	}
	private void ResetSpeedRatio()
	{
		this._speedRatio = 1f;
	}
	/// <summary>
	/// Horizontal clamping is skipped during cutscenes. Depth is clamped between the level's lower
	/// and upper z in every case, and y is then recomputed from the clamped z.
	/// </summary>
	protected virtual void ClampPlayerToBounds()
	{
		if (!MonoBasicLevel.levelManager.IsCutsceneState())
		{
			if (this.UsesAreaBounds())
			{
				// When both level-design values are non-negative, x is clamped between them: x =
				// -3 with a first value of 0 becomes 0. If either value is negative, camera bounds
				// are used instead, and only while the player is alive.
				if (MonoBasicLevel.levelManager.GetLevelDesign().__na55d69c8253f3bee6326d2ea() >= 0 && MonoBasicLevel.levelManager.GetLevelDesign().__nb733dd90414d2265835f29ce() >= 0 && !MonoBasicLevel.levelManager.IsCutsceneState())
				{
					if (this._playerTransform.position.x < MonoBasicLevel.levelManager.GetLevelDesign().__na55d69c8253f3bee6326d2ea())
					{
						int num = MonoBasicLevel.levelManager.GetLevelDesign().__na55d69c8253f3bee6326d2ea();
						Vector3 position = this._playerTransform.position;
						position.x = (float)num;
						this._playerTransform.position = position;
					}
					else
					{
						if (this._playerTransform.position.x > MonoBasicLevel.levelManager.GetLevelDesign().__nb733dd90414d2265835f29ce())
						{
							int num2 = MonoBasicLevel.levelManager.GetLevelDesign().__nb733dd90414d2265835f29ce();
							Vector3 position2 = this._playerTransform.position;
							position2.x = (float)num2;
							this._playerTransform.position = position2;
						}
					}
				}
				else
				{
					if (!this.IsDead2())
					{
						// The camera bounds hold the lower x limit in range.x and the upper x
						// limit in range.y.
						Vector2 range = MonoBasicLevel.levelManager.GetCameraBounds(this._playerTransform.position);
						if (this._playerTransform.position.x < range.x)
						{
							Vector3 position3 = this._playerTransform.position;
							position3.x = range.x;
							this._playerTransform.position = position3;
						}
						else if (this._playerTransform.position.x > range.y)
						{
							Vector3 position4 = this._playerTransform.position;
							position4.x = range.y;
							this._playerTransform.position = position4;
						}
					}
				}
			}
			else
			{
				// Units that do not use area bounds are clamped to the level's left and right x.
				if (this._playerTransform.position.x < MonoBasicLevel.levelManager.GetLeftX())
				{
					int num3 = MonoBasicLevel.levelManager.GetLeftX();
					Vector3 position5 = this._playerTransform.position;
					position5.x = (float)num3;
					this._playerTransform.position = position5;
				}
				else
				{
					if (this._playerTransform.position.x > MonoBasicLevel.levelManager.GetRightX())
					{
						int num4 = MonoBasicLevel.levelManager.GetRightX();
						Vector3 position6 = this._playerTransform.position;
						position6.x = (float)num4;
						this._playerTransform.position = position6;
					}
				}
			}
		}
		if (this._playerTransform.position.z < MonoBasicLevel.levelManager.GetLowerZ())
		{
			int num5 = MonoBasicLevel.levelManager.GetLowerZ();
			Vector3 position7 = this._playerTransform.position;
			position7.z = (float)num5;
			this._playerTransform.position = position7;
		}
		else
		{
			if (this._playerTransform.position.z > MonoBasicLevel.levelManager.GetUpperZ())
			{
				int num7 = MonoBasicLevel.levelManager.GetUpperZ();
				Vector3 position8 = this._playerTransform.position;
				position8.z = (float)num7;
				this._playerTransform.position = position8;
			}
		}
		float y2 = this._playerTransform.position.z * LevelConstants.FieldOfViewTangent;
		Vector3 position9 = this._playerTransform.position;
		position9.y = y2;
		this._playerTransform.position = position9;
	}
	/// <summary>
	/// Skipped while dead or incapacitated. Controller counters are read with i + 1 for slot i. If
	/// several slots match in one frame, each match switches in turn, so the last matching slot
	/// ends up current.
	/// </summary>
	private void AutoSwitchWeapon()
	{
		if (!this.IsDead2() && !this.IsIncapacitated())
		{
			IEnemyCounter controller = this.GetController();
			for (int i = 0; i < WeaponGeneralLogicDataV2.DefaultSlotCount; i++)
			{
				// A slot whose counter equals RetryLimitB forces a switch to that slot, unless it
				// is already the current weapon or holds none (the friend shares the player's
				// buttons, and may carry fewer weapons).
				if (controller.GetCounter(i + 1) == GlobalVars.RetryLimitB && this._weaponIIDList[i] > 0)
				{
					// The current state's slot entry is compared with slot i, so no switch or
					// sound happens when slot i is already in use.
					if (!RuntimeServices.EqualityOperator(this._weaponStateList[this._currentWeaponState.GetWeaponIndex()], this._weaponStateList[i]))
					{
						Vector3 position = this._playerTransform.position;
						bool flag = this.IsPlayer();
						this._currentWeaponState.OnStateExit();
						this._currentWeaponState.Deactivate();
						this._currentWeaponState = this._weaponStateList[i];
						this._currentWeaponState.ResetState(position, flag);
						this._currentWeaponState.Activate();
						this.UpdateRoleView(this._currentWeaponState.GetWeaponTex());
						this._CVManager.PlaySwitchWeaponSound();
					}
				}
			}
		}
	}
	/// <summary>
	/// Advances cooldowns for every slot except the current one, and only while alive.
	/// </summary>
	public virtual void UpdateWeaponStates()
	{
		if (!this.IsDead2())
		{
			for (int i = 0; i < WeaponGeneralLogicDataV2.DefaultSlotCount; i++)
			{
				if (!RuntimeServices.EqualityOperator(this._currentWeaponState, this._weaponStateList[i]))
				{
					this._weaponStateList[i].UpdateCooldown();
				}
			}
		}
	}
	/// <summary>
	/// Applies the weapon's UV to the role view, using the role id, the weapon texture index, the
	/// player view and the role texture.
	/// </summary>
	private void UpdateRoleView(int tex)
	{
		RoleUVGeneralLogic.ApplyWeaponUV(this._roleIID, tex, this._playerView, this._roleTexture);
	}

}
