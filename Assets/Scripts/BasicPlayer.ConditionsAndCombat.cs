/*
 * Handles the player's status conditions, incoming hits, passive-skill interactions, healing,
 * supply and buffs for BasicPlayer. The chaos, halt, immobilize and pull conditions each keep a
 * float timer: any value of zero or more is the seconds left, and -1 means inactive. The private
 * _Update methods count these timers down by Time.deltaTime. An incoming attack goes through
 * IsValid, which ignores it, dodges it, or applies retreat, damage, a level HP floor and hit
 * feedback. Outgoing skills set _currentInteractiveType before calling InteractiveManager, and
 * GetReach and GetAttackInfo read that field to choose range and damage.
 */
using Combat;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class BasicPlayer : ITargetListener, IHitInfoProvider, IAttackInfo, IGuardable, IPatrolable, IAttackCaster, IDeflectHandler, IResistHandler, IFlinchHandler, ICooldownHandler, ITimeScaled, IAttackerUnit, Charmer, Fearer, IHitTest, IComboChain, IKnockback, IDefenseModifier, IStaminaCost, IShieldState, ICooldownTimer, IBuffTarget, IStunnable, IAttackHandler, IHitReceiver, IBlockable, IProjectileLauncher, ISpawnable, IPoisonable, IFreezable, IAttackResponder, IBurnable, IAimTarget, IAttackValidator, IFlashable, ISlowable, IPushable, IEffectHost, IPausable, IAimPoint, ISwappable, IImpactHandler
{
	/// <summary>
	/// Height is tied to depth: y is invZ times FieldOfViewTangent, so with invZ 2 and a tangent of
	/// 0.5 the player sits at y 1.
	/// </summary>
	public virtual void SetPosition(float invX,float invZ)
	{
		 _playerTransform.position = new UnityEngine.Vector3(invX, invZ * LevelConstants.FieldOfViewTangent, invZ);
	}

	/// <summary>
	/// Picks the flash colour and effect from the retrieved type. An unrecognised type throws
	/// before any lookup, so the object at iid is left uncollected.
	/// </summary>
	public virtual void ApplyStateEffect(int type,int iid)
	{
		if(type == StaticObjectData.RETRIEVED_GEM)
		{
			_goodFlasher.Flash(PlayerData.goodFlashCol);
			PlayAmmoEffect(10,15);
		}
		else if(type == StaticObjectData.RETRIEVED_EQUIPMENT || type == StaticObjectData.RETRIEVED_UNTREASURED_EQUIPMENT)
		{
			_goodFlasher.Flash(PlayerData.goodFlashCol);
			_CVManager.PlayAmmoChargeSound();
			RefreshWeaponStates();
		}
		else if(type == StaticObjectData.RETRIEVED_HEART)
		{
			_medicFlasher.Flash(PlayerData.medicFlashCol);
			PlayMedicEffect();
		}
		else if(type == StaticObjectData.RETRIEVED_SPECIAL_ITEM1 || type == StaticObjectData.RETRIEVED_SPECIAL_ITEM2
			|| type == StaticObjectData.RETRIEVED_SPECIAL_ITEM3 || type == StaticObjectData.RETRIEVED_SPECIAL_ITEM4)
		{
			_goodFlasher.Flash(PlayerData.goodFlashCol);
			PlaySpecialItemEffect();
		}
		else throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		// Reached only for a recognised type, since unknown types throw first. A retrieved object
		// that is not a BaseGood is not collected.
		BaseGood good = MonoBasicLevel.levelManager.GetStaticObjectManager().RetrieveStaticObjectFromEntityIndex(iid) as BaseGood;
		if(good != null)
		{
			good.OnCollectedBy(this);
		}
	}

	/// <summary>
	/// Starts a push only when HP is not empty and no push is already running, meaning both
	/// distances are zero. It returns at once whenever DRAGON_BORN_HP_THRESHOLD.value is nonzero.
	/// dir is in radians, so dis 10 with dir 0 gives X 10 and Z 0.
	/// </summary>
	public virtual void ApplyRetreat(int dis,float dir)
	{
		if(DRAGON_BORN_HP_THRESHOLD.value != 0) return;
		if(!HitPoints.IsEmpty() && _retreatDistanceX==0 && _retreatDistanceZ==0)
		{
			_retreatDistanceX = dis * Mathf.Cos(dir);
			_retreatDistanceZ = dis * Mathf.Sin(dir);
			_retreatFreezeTimeLeft=RETREAT_FREEZE_TIME;
			_currentWeaponState.RetreatSelf();
			// A positive X push faces the model to yaw 0. Any X of zero or less faces it to yaw
			// 180.
			if(_retreatDistanceX > 0)
			{
				if(_playerTransform.localEulerAngles.y!=0)
				{
					Vector3 newEuler;newEuler = _playerTransform.localEulerAngles;newEuler.y = 0;_playerTransform.localEulerAngles = newEuler;
				}
			}
			else
			{
				if(_playerTransform.localEulerAngles.y!=180) 
				{
					Vector3 newEuler;newEuler = _playerTransform.localEulerAngles;newEuler.y = 180;_playerTransform.localEulerAngles = newEuler;
				}
			}
		}
	}
	/// <summary>
	/// The early return makes a second call on an already empty HP bar do nothing, so
	/// ResetCombatState runs once per death.
	/// </summary>
	public virtual void Die()
	{
		if(HitPoints.IsEmpty())return;
		HitPoints.SetCurrent(0);
		ResetCombatState();
	}
	public virtual bool CanSeparateAttack()
	{
		return true;
	}
	/// <summary>
	/// Starts chaos, not a time scale. It is skipped when dead, invulnerable, below the HP-rate
	/// threshold, under IMMUNITY_1 or holding an exclusive buff. The length is shortened by
	/// CNT_DOWN_RATIO: time 4 with a ratio of 0.25 gives 3 seconds. The particle is built on first
	/// use and reused after that.
	/// </summary>
	public virtual void SetTimeScale(float time)
	{
		if(IsDead2() || IsInvulnerable() || GetHpRate() < DRAGON_BORN_HP_THRESHOLD.value || IMMUNITY_1.value>0 || _buffManager.HasAnyExclusiveBuff()) return;
		_chaosLeftTime = time*(1-CNT_DOWN_RATIO.value);
		if(_chaosParticle == null)_chaosParticle = new ChaosParticle(_playerTransform);
		_chaosParticle.Activate();
	}
	public virtual void ClearChaos()
	{
		_chaosLeftTime = -1;
		if(_chaosParticle!=null)_chaosParticle.Deactivate();
	}
	public virtual bool IsChaos()
	{
		return _chaosLeftTime >= 0;
	}
	/// <summary>
	/// The countdown runs only while CanSeparateAttack() returns true. When the timer drops below
	/// zero, ClearChaos sets it to -1, so the particle stops updating on that same frame.
	/// </summary>
	private void _UpdateParalize()
	{
		if(CanSeparateAttack())
		{
			if(_chaosLeftTime >=0)
			{
				_chaosLeftTime-=UnityEngine.Time.deltaTime;
				if(_chaosLeftTime<0)ClearChaos();
			}
		}
		if(_chaosLeftTime >= 0)if(_chaosParticle != null) _chaosParticle.UpdateEffect();
	}
	public virtual void AddBuff(float time)
	{
		ApplyHalt(time,true);
	}
	/// <summary>
	/// On a PvP level the PvP ratio replaces the CNT_DOWN_RATIO result rather than stacking with
	/// it. The particle gets the duration of the first halt that creates it; later halts only call
	/// Play on it.
	/// </summary>
	public virtual void ApplyHalt(float time,bool show)
	{
		if(IsDead2() || IsInvulnerable() || GetHpRate() < DRAGON_BORN_HP_THRESHOLD.value || _buffManager.HasAnyExclusiveBuff()) return;
		_haltLeftTime = time*(1-CNT_DOWN_RATIO.value);
		// process multiple PvP Pvp halt time
		if(MonoBasicLevel.levelManager.IsPvPLevel()) _haltLeftTime = time * (1-PVP_PARALYZE_TIME_DOWN_RATIO.value);
		if(show)
		{
			if(_haltParticle == null)_haltParticle = new HaltParticle(_playerTransform, _haltLeftTime);
			_haltParticle.Play();
		}
	}
	public virtual float Halt(bool show)
	{
		return 0;
	}

	public virtual void ClearHalt()
	{
		_haltLeftTime = -1;
		if(_haltParticle!=null)_haltParticle.Stop();
	}
	public virtual bool IsHalted()
	{
		return _haltLeftTime >= 0;
	}
	/// <summary>
	/// Once the halt particle exists, it is updated every frame, whether or not a halt is active.
	/// </summary>
	private void _UpdateHalt()
	{
		if(CanSeparateAttack())
		{
			if(_haltLeftTime >=0)
			{
				_haltLeftTime-=UnityEngine.Time.deltaTime;
				if(_haltLeftTime<0)ClearHalt();
			}
		}
		if(_haltParticle!=null) _haltParticle.UpdateEffect();
	}
	// Other status the Player might get
	public virtual void Freeze(float time,float rate)
	{
		// Clears any earlier immobilize first, which releases its electric particle before a new
		// one is added. The duration is written into the shared particleRates slot for
		// PLAYER_ELECT_ARRAY_IID before AddBossPlayerElectEffect is called.
		if(IsDead2() || IsInvulnerable() || _buffManager.HasAnyExclusiveBuff()) return;
		ClearImmobilize();
		UpdateCurrentWeapon();
		_immobilizedLeftTime = time*(1f-CNT_DOWN_RATIO.value);
        // process multiple PvP Pvp halt time
        if(MonoBasicLevel.levelManager.IsPvPLevel()) _immobilizedLeftTime = time * (1f-PVP_IMMOBILIZE_TIME_DOWN_RATIO.value);	
        ParticleData.particleRates[ParticleData.PLAYER_ELECT_ARRAY_IID] = _immobilizedLeftTime;
		_playerElect = MonoBasicLevel.levelManager.GetParticleManager().AddBossPlayerElectEffect(_playerTransform);
	}
	public virtual void ClearImmobilize()
	{
		_immobilizedLeftTime = -1;
		if(_playerElect!=null)
		{
			MonoBasicLevel.levelManager.GetParticleManager().ReleaseParticle(ParticleData.PLAYER_ELECT_ARRAY_IID,_playerElect);
			_playerElect=null;
		}
	}
	public virtual bool IsImmobilized()
	{
		return _immobilizedLeftTime >= 0;
	}
	/// <summary>
	/// On expiry this only pins the timer to -1, which makes IsImmobilized return false.
	/// </summary>
	private void _UpdateImmobilize()
	{
		if(CanSeparateAttack())
		{
			if(_immobilizedLeftTime >=0)
			{
				_immobilizedLeftTime-=UnityEngine.Time.deltaTime;
				if(_immobilizedLeftTime < 0)_immobilizedLeftTime = -1f;
			}
		}
	}

	/// <summary>
	/// A pull has two phases, throw and back, set from separate times. IsPulled stays true while
	/// either one is zero or more. Callers drain the phases through ReducePullThrowTime and
	/// ReducePullBackTime.
	/// </summary>
	public virtual void ApplyPull(float pullTime, float handleTime, UnityEngine.Vector3 position)
	{
		if(IsDead2() || IsInvulnerable() || IsFrostyDamageReduced()) return;
		_pulledThrowLeftTime = pullTime;
		_pulledBackLeftTime = handleTime;
		_pulledPosition = position;
	}
	public virtual void ClearPull()
	{
		_pulledThrowLeftTime = -1;
		_pulledBackLeftTime = -1;
	}
	public virtual bool IsPulled()
	{
		bool result = _pulledThrowLeftTime >= 0;
		if(!result)
		{
			result = _pulledBackLeftTime >= 0;
		}
		return result;
	}
	public virtual float GetPullThrowTime()
	{
		return _pulledThrowLeftTime;
	}
	public virtual void ReducePullThrowTime(float timeDelta)
	{
		_pulledThrowLeftTime -= timeDelta;
	}
	public virtual float GetPullBackTime()
	{
		return _pulledBackLeftTime;
	}
	public virtual void ReducePullBackTime(float timeDelta)
	{
		_pulledBackLeftTime -= timeDelta;
	}
	public virtual UnityEngine.Vector3 GetPullPosition()
	{
		return _pulledPosition;
	}
	public virtual bool IsReviving()
	{
		return _isReviving;
	}
	public virtual bool IsReviveActive()
	{
		bool result = _revivePlay;
		if(!result)
		{
			result = _isReviving;
		}
		return result;
	}
	public virtual UnityEngine.GameObject GetActivePlayerView()
	{
		return _playerView;
	}
	/// <summary>
	/// Sums the primary stats of equipped items into _totlaCost. The sum is recomputed only while
	/// it is zero, and otherwise the cached value is returned. Slots holding zero or less count as
	/// empty. Only the first costume slot is read. Costume ids are offset by 1000 and
	/// _possiveIIDList ids by 2000, so id 5 becomes 5, 1005 or 2005 depending on its list.
	/// </summary>
	private float _GetEquipment()
	{
		if(_totlaCost == 0)
		{
			int i;
			for(i = 0; i < _weaponIIDList.Length; ++i)
			{
				if(_weaponIIDList[i]>0)
				{
					EquipmentMetaBase metaBase = new EquipmentMetaBase(_weaponIIDList[i],_weaponLevelList[i]);
					_totlaCost += metaBase.GetPrimaryStat();
				}
			}
			for(i = 0; i < UnityEngine.Mathf.Min(_costumeIIDList.Length,1); ++i)
			{
				if(_costumeIIDList[i]>0)
				{
					EquipmentMetaBase metaBase = new EquipmentMetaBase(_costumeIIDList[i] + 1000,_costumeLevelList[i]);
					_totlaCost += metaBase.GetPrimaryStat();
				}
			}
			for(i = 0; i < _possiveIIDList.Length; ++i)
			{
				if(_possiveIIDList[i]>0)
				{
					EquipmentMetaBase metaBase = new EquipmentMetaBase(_possiveIIDList[i]+ 2000,_possiveLevelList[i]);
					_totlaCost += metaBase.GetPrimaryStat();
				}
			}
		}
		return _totlaCost;
	}

	/// <summary>
	/// Divides the equipment total by the role power at the current level, so 300 over 600 gives
	/// 0.5. IsValid compares this value to decide the dodge bonus.
	/// </summary>
	public virtual float GetWeightRatio()
	{
		return _GetEquipment() / PlayerGeneralLogicV2.CalculateRolePower(_roleIID, _EXPLevel.value);
	}
	public virtual int GetTouchRadius()
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	public virtual bool IsAlive()
	{
		return !IsDead2();
	}
	public virtual float GetHeightValue()
	{
		return 1;
	}
	/// <summary>
	/// Returns false only for a dodge, in which case no retreat, damage or feedback is applied. An
	/// invulnerable player, or one with IMMUNITY_1 hit by an attacker of the listed classes,
	/// returns true without taking anything.
	/// </summary>
	public virtual bool IsValid(IAttackerUnit attacker, AttackData attackData)
	{
		float finalDamage = DataLogicV2.CalculateIncomingDamage(this,attackData);
		bool noRetreat = attackData.EffectNoRetreat();
		bool noHurt = attackData.EffectNoHurt();
		float ratio = attackData.RetreatRatio();
		float ratio2 = attackData.RetreatRatio2();
		int type = attackData.WeaponType();
		int hitType = attackData.HitType();
		int hurtType = attackData.HurtType();
		int triggerPower = attackData.TriggerPower();
		
		if(IsInvulnerable() || (EntityClassifier.IsOfClass(attacker.GetClass(), new int[]{EntityData.HOP,EntityData.FLY,EntityData.TRACK,EntityData.GHOST,EntityData.BLINK,EntityData.TSCDOLL}) && IMMUNITY_1.value>0))
		{
			return true;
		}

		// The dodge chance is DODGE_RATIO plus a bonus when the weight ratio is under
		// LESS_WEIGHT_MORE_SPD_THRESHOLD. It applies only to weapon types 0 to 4, or to any attack
		// on a PvP level. For example, 0.1 plus a 0.05 bonus gives a 15% chance.
		bool evilDodge =  
			UnityEngine.Random.value < DODGE_RATIO.value + (GetWeightRatio() >= LESS_WEIGHT_MORE_SPD_THRESHOLD.value ? 
				0 : LESS_WEIGHT_MORE_SPD_DODGE_ADD_RATIO.value
			) && ((type >= 0 && type <= 4) || MonoBasicLevel.levelManager.IsPvPLevel());

		
		if(evilDodge)
		{
			MonoBasicLevel.levelManager.GetInLevelUI().ShowDodge(_playerTransform.position);
			return false;
		}
		
		// RetreatRatio is truncated to an int distance, and RetreatRatio2 is used as the angle in
		// radians.
		if(ratio!=0)ApplyRetreat((int)ratio,ratio2);		
		
		ApplyDamage(noRetreat,finalDamage,triggerPower,hitType,hurtType,attacker);
		// Raises HP back up to the level's minimum fill ratio after damage. With a minimum of 0.2
		// and a fill of 0.05, 0.15 is restored.
		if(HitPoints.GetFillRatio() < MonoBasicLevel.levelManager.GetLevelDesign().GetMinHpRatio())
			HitPoints.RestoreFraction(MonoBasicLevel.levelManager.GetLevelDesign().GetMinHpRatio() - HitPoints.GetFillRatio());
		PlayHitFeedback(noHurt);
		// After a boss hit, the voice leaves boss mode when _attackNPCList is empty and switches
		// to boss battle otherwise.
		if(EntityClassifier.IsOfClass(attacker.GetClass(),EntityData.BOSS))if(_attackNPCList.Count==0)_CVManager.QuitBoss();else _CVManager.BattleBoss();//switch character voice
		// Only a nonzero trigger power counts as a real hit. It puts the weapon state into hurt,
		// resets the sneak skill while the player can move, and raises the hit counter.
		if(triggerPower != 0)
		{
			_currentWeaponState.GetHurt();
			if(_sneakPossiveSkill != null && _canMove)_sneakPossiveSkill.ResetState();
			_hasBeenHit = true;
			_beHitTimes++;
		}
		if(HitPoints.IsEmpty()) ResetCombatState();
		return true;
	}
	public virtual bool HasBeenHit()
	{
		return _hasBeenHit;
	}
	public virtual int GetBeHits()
	{
		return _beHitTimes;
	}	
	public virtual IComboChain GetNextCombo()
	{
		return this;
	}

	public virtual float GetMinRange()
	{
		return GetHpFraction();
	}
	public virtual void Swap()
	{
		// Set before interacting, since GetReach and GetAttackInfo pick range and damage from
		// _currentInteractiveType.
		_currentInteractiveType = ComboStepTwo;
		// Each PLAYER-class entity hit adds to two achievement counters, and each hit BasicPlayer
		// refreshes its current weapon.
		System.Collections.Generic.List<IAttackerUnit> list = InteractiveManager.InteractAllByTags(this,EntityData.GetTargetTypes(IsSpecialType()),new int[]{InteractiveManager.Tag01});
		foreach(IAttackerUnit entity in list)
		{
			if(EntityClassifier.IsOfClass(entity.GetClass(),EntityData.PLAYER))
			{
				AchievementGeneralLogic.AddToCounter(1,AchievementGeneralLogicData.AchievementId120);
				AchievementGeneralLogic.AddToCounter(1,AchievementGeneralLogicData.AchievementId139);
			}
			BasicPlayer player = entity as BasicPlayer;
			if(player!=null)player.UpdateCurrentWeapon();
		}
		TriggerUntouchSkill();
	}
	public virtual void Pause()
	{
		// Set before the interaction so that GetReach and GetAttackInfo use the sword-swirl range
		// and damage. The returned list is not used.
		_currentInteractiveType = ComboStepThree;
		InteractiveManager.InteractAllByTags(this,EntityData.GetTargetTypes(IsSpecialType()),new int[]{InteractiveManager.Tag01});
		TriggerSwordSwirlSkill();
	}

	public virtual float GetSwapCooldown()
	{
		return UNTOUCH_RATIO.value;
	}
	public virtual float GetPauseTime()
	{
		return (SWORD_SWIRL_RATIO.value * SWORD_SWIRL_ENHANCE_TIMES.value);
	}
	public virtual float GetResponseDelay()
	{
		return (LIGHTNING_BLOCK_RATIO.value + LIGHTNING_BLOCK_RATIO_ROLE_ADD.value);
	}
	public virtual void OnAttacked(IAttackerUnit target)
	{
		// A weapon state is redirected to its player role, so the Tag04 interaction lands on the
		// unit rather than on its state object.
		if(target is BasePlayerState)InteractiveManager.ApplyInteraction(this,(target as BasePlayerState).GetPlayerRole() as IAttackerUnit,new int[]{InteractiveManager.Tag04});
		else InteractiveManager.ApplyInteraction(this,target,new int[]{InteractiveManager.Tag04});
	}
	public virtual float GetFireRate()
	{
		return (LIGHTNING_BLOCK_TIME.value * (1.0f+IMMOB_CNT_TIME_UP.value));
	}
	public virtual float GetProjectileSpeed()
	{
		return 0;
	}
	public virtual bool CanLaunch(float newLockTime)
	{
		// The success chance is ExitScale plus IMMOB_ADD_RATIO minus newLockTime, capped on PvP
		// levels. Random.value falls in 0 to 1 inclusive, so a ratio of 1 or more always passes,
		// and one below 0 never does.
		float ratio = PossiveGeneralLogicDataV2.ExitScale + IMMOB_ADD_RATIO.value - newLockTime;
		float randomValue = UnityEngine.Random.value;
		if(MonoBasicLevel.levelManager.IsPvPLevel())ratio = UnityEngine.Mathf.Min(ratio,PvPGeneralLogic.HARDEST_IMMOB_LOCK_RATIO);
		return randomValue <= ratio;
	}
	public virtual void Patrol()
	{
		// Heals on being hit, gated by _behitRegenCD. The cooldown is set before healing, and the
		// false flag means no voice plays.
		if(IsDead2())return;
		if(BEHIT_HPR_VALUE.value<=0 || _behitRegenCD > 0)return;
		
		_behitRegenCD = BEHIT_HPR_CD.value;
		AddHp(BEHIT_HPR_VALUE.value,false);
	}
	public virtual float GetPatrolRadius()
	{
		return BEHIT_HPR_RATIO.value;
	}
	public virtual float GetInstantKillRatio()
	{
		return INSTANT_KILL_RATIO.value * INSTANT_KILL_ENHANCE_TIMES.value;
	}
	/// <summary>
	/// Maps _currentInteractiveType to a range, truncating it to int. ComboStepFive and any unknown
	/// type give 0.
	/// </summary>
	public virtual int GetReach()
	{
		int range;
		int type = _currentInteractiveType;
		if (type == ComboStepOne)
		{
			range = (int)PossiveGeneralLogicDataV2.SessionTimeoutSeconds;
		}		
		else if (type == ComboStepTwo)
		{
			range = (int)PossiveGeneralLogicDataV2.PanelMaxHeight;
		}
		else if (type == ComboStepThree)
		{
			range = (int)PossiveGeneralLogicDataV2.ScrollAreaHeight;
		}
		else if (type == ComboStepFour)
		{
			range = (int)PushBackPossiveSkill.PushBackRange;
		}
		else if (type == ComboStepFive)
		{
			range = 0;
		}
		else
		{
			range = 0;
		}
		return range;
	}
	public virtual AttackData GetAttackInfo(IAttackerUnit target)
	{
		UnityEngine.Vector3 targetPosition = target.GetPosition();
		float atk;
		atk = default(float);
		float retratio;
		retratio = default(float);
		bool reflex = false;
		int type = _currentInteractiveType;
		// For ComboStepOne, damage and retreat fall off linearly with flat XZ distance. countDown
		// is 1 at the player and 0 at SessionTimeoutSeconds or beyond. At half that distance, atk
		// is midway between the low and high tier bonuses.
		if(type==ComboStepOne)
		{
			float xSeg = targetPosition.x - _playerTransform.position.x;
			float zSeg = targetPosition.z - _playerTransform.position.z;
			float distance = UnityEngine.Mathf.Sqrt(xSeg * xSeg + zSeg * zSeg);
			float countDown = 1 - distance/PossiveGeneralLogicDataV2.SessionTimeoutSeconds;
			countDown = countDown >= 0 ? countDown : 0;
			atk = (PossiveGeneralLogicDataV2.ComputeHighTierBonus() - PossiveGeneralLogicDataV2.ComputeLowTierBonus()) * countDown + PossiveGeneralLogicDataV2.ComputeLowTierBonus();
			retratio = (PossiveGeneralLogicDataV2.WarningTimeoutSeconds - PossiveGeneralLogicDataV2.ReconnectBatchSize ) * countDown + PossiveGeneralLogicDataV2.ReconnectBatchSize;			
			
		}
		else if(type == ComboStepTwo)
		{
			atk = UNTOUCH_HURT.value;
			retratio = UNTOUCH_RETREAT.value;
		}
		else if(type == ComboStepThree)
		{
			atk = SWORD_SWIRL_HURT.value;
			retratio = SWORD_SWIRL_RETREAT.value;
		}
		else if(type == ComboStepFour)
		{
			atk = PushBackPossiveSkill.PushBackDistance;
			retratio = PushBackPossiveSkill.PushBackRange;
		}
		else if(type == ComboStepFive)
		{
			// Reflex damage uses _reflexDamage with a retreat of 0 and skips ApplyAttackModifiers
			// at the end.
			atk = _reflexDamage;
			reflex = true;
		}
		else
		{
			atk = 0;
			retratio = 0;
		}
		// The direction flag is true when the target is left of the player. The angle is Atan2 in
		// radians on the XZ plane, the same form ApplyRetreat reads with Cos and Sin.
		AttackData result = new AttackData(GetNextCombo(),atk,
		(target.GetPosition().x - _playerTransform.position.x < 0),
		true,retratio,UnityEngine.Mathf.Atan2(targetPosition.z - _playerTransform.position.z,targetPosition.x - _playerTransform.position.x),
		0,0,15,0,0,1);
		return reflex ? result : DataLogicV2.ApplyAttackModifiers(result);
	}
	public virtual void OnHit(IAttackerUnit target)
	{
		if(target is BasePlayerState)InteractiveManager.ApplyInteraction(this,(target as BasePlayerState).GetPlayerRole() as IAttackerUnit,new int[]{InteractiveManager.Tag05});
		else 
		{
			InteractiveManager.ApplyInteraction(this,target,new int[]{InteractiveManager.Tag05});
			// A non-player target that is a BaseNPC also gets the summon passive effect after the
			// Tag05 interaction.
			if(target as BaseNPC!=null)(target as BaseNPC).ApplySummonPossiveEffect();
		}
	}
	public virtual float GetHitStrength()
	{
		return ICE_SHIELD_RATIO.value;
	}
	public virtual void Cast(IAttackerUnit target)
	{
		InteractiveManager.ApplyInteraction(this,target,new int[]{InteractiveManager.Tag03});
	}
	public virtual float GetCastTime()
	{
		return BEHIT_SUMMON_RATIO.value;
	}
	public virtual float GetCooldown()
	{
		return (ICE_SHIELD_TIME.value + FREEZE_CNT_TIME_UP.value);
	}
	public virtual float GetRemaining()
	{
		return PossiveGeneralLogicDataV2.ZoomStep;
	}
	public virtual bool IsInRange(float newLockTime)
	{
		// Uses the same roll as CanLaunch, HudScale minus newLockTime, but with no PvP cap.
		float ratio = PossiveGeneralLogicDataV2.HudScale - newLockTime;
		float randomValue = UnityEngine.Random.value;
		return randomValue <= ratio;
	}
	public virtual bool IsActive()
	{
		return false;
	}
	public virtual int GetLevel()
	{
		return _runtimeID;
	}
	public virtual float GetPower()
	{
		return BEHIT_SUMMON_HP_RATIO.value + SUMMON_HP_UP_RATIO.value;
	}
	public virtual float GetDuration()
	{
		return 1f + SUMMON_ATTACK_UP_RATIO.value;
	}
	public virtual void AddEffect(IEffectEvaluator summonee)
	{
		// The first call only creates the list. Later calls first drop null, non-unit and dead
		// entries, stepping i back after each removal so no entry is skipped.
		if(_summoneeList == null)_summoneeList = new System.Collections.Generic.List<IEffectEvaluator>();
		else for(int i=0;i<_summoneeList.Count;++i)
		{
			// Keeps only entries that are IAttackerUnit and whose IsAlive() returns true; this runs
			// only when the list already exists.
			if(_summoneeList[i]==null || (_summoneeList[i] as IAttackerUnit)==null || !(_summoneeList[i] as IAttackerUnit).IsAlive())
			{_summoneeList.RemoveAt(i);i--;}
		}
		// Only a living IAttackerUnit is added.
		if(summonee!=null)if((summonee as IAttackerUnit)!=null)if((summonee as IAttackerUnit).IsAlive())_summoneeList.Add(summonee);
		// Over the cap, the oldest summonee at index 0 is sent an attack from this player through
		// its IsValid and then removed. With a cap of 2 and three entries, the first one goes.
		while(_summoneeList.Count>BEHIT_SUMMON_MAX_NUM.value)
		{
			AttackData attackData = new AttackData(GetNextCombo(),1,!(_summoneeList[0] as IAttackerUnit).IsPlayer(),false,0,0,0,0,15,2,0,4);
			(_summoneeList[0] as IHitInfoProvider).IsValid(this,attackData);
			_summoneeList.RemoveAt(0);
		}
	}
	public virtual void Block(float hp,float time)
	{
		// Does nothing when dead. Otherwise it heals through RestoreHp, which plays a voice, and
		// adds a ReduceDmgBuff lasting time.
		if(IsDead2())return;
		RestoreHp(hp);
		_buffManager.TryAddBuff(new ReduceDmgBuff(this,time,1f));
	}
	public virtual void ReceiveSupply(float v)
	{
		// Unlike RestoreAmmoRatio, the fraction v is not scaled by BIG_SUPPLY_RATIO. A player on
		// fists is switched back to a weapon.
		HitPoints.RestoreFraction(v);
		for(int i = 0;i < WeaponGeneralLogicDataV2.DefaultSlotCount; i++)_weaponStateList[i].RegainRatioResource(v);
		if(_currentWeaponState == _fistState)RestoreWeapon();
	}
	public virtual void RestoreAmmoRatio(float ratio)
	{	
		// Scales by BIG_SUPPLY_RATIO, so 0.2 with 0.5 becomes 0.3.
		ratio = ratio * (1f+BIG_SUPPLY_RATIO.value);
		bool noWpLeft = false;
		for(int i=0;i<WeaponGeneralLogicDataV2.DefaultSlotCount;i++)
		{
			// Each slot is checked for empty ammo before it is refilled, so the charge sound plays
			// when any slot was empty.
			if(_weaponStateList[i].GetAmmo()==0)noWpLeft = true;
			_weaponStateList[i].RegainRatioResource(ratio);
		}
		if(noWpLeft)_CVManager.PlayAmmoChargeSound();
		if(_currentWeaponState == _fistState)RestoreWeapon();
	}
	public virtual void RestoreHpRatio(float ratio)
	{
		ratio = ratio * (1f+BIG_SUPPLY_RATIO.value);
		// The voice is chosen from the fill before the heal. The UI shows ratio times max as an
		// int, so 0.3 of 200 shows 60.
		if(HitPoints.GetFillRatio()<=0.5f)_CVManager.PlayHPChargeSound(false);else _CVManager.PlayHPChargeSound(true);
		HitPoints.RestoreFraction(ratio);
		MonoBasicLevel.levelManager.GetInLevelUI().ShowHpGain((int)(ratio * HitPoints.GetMax()),_playerTransform.position);
	}
	public virtual void RestoreHp(float hp)
	{
		AddHp(hp,true);
	}
	public virtual void AddHp(float ratio,bool fullScreenEffect)
	{
		// The scaled value goes straight to Gain and to the display as an amount. For example, 50
		// with a 0.2 ratio becomes 60.
		ratio = ratio * (1f+BIG_SUPPLY_RATIO.value);
		if(fullScreenEffect)if(HitPoints.GetFillRatio()<=0.5f)_CVManager.PlayHPChargeSound(false);else _CVManager.PlayHPChargeSound(true);
		HitPoints.Gain(ratio);
		MonoBasicLevel.levelManager.GetInLevelUI().ShowHpGain((int)ratio,_playerTransform.position);
	}
	public virtual void UpdateMinHp(float value)
	{
		// Raises the max HP and keeps the lowest fill ratio seen in _minHPRatio.
		HitPoints.AddMaxValue(value);
		if(HitPoints.GetFillRatio() < _minHPRatio)
			_minHPRatio = HitPoints.GetFillRatio();
	}
	public virtual void Push(float v,float n)
	{
		// Adds a StimulateBuff only when v is above the current stimulate value.
		if(_buffManager.GetStimulateValue()>= v)return;
		_buffManager.TryAddBuff(new StimulateBuff(this,v,n));
	}
	public virtual void ApplyKnockback(float atk,float spd,float time)
	{
		_buffManager.TryAddBuff(new FightingBuff(this,atk,spd,time));
	}
	public virtual bool IsKnockedBack()
	{
		return _buffManager.HasBuffTypeId15();
	}
	public virtual void Ignite(float v, float time)
	{
		_buffManager.TryAddBuff(new ProtectingBuff(_playerTransform,v,time));
	}
	public virtual bool HasProtectBuff()
	{
		return _buffManager.HasBuffTypeId16();
	}
	public virtual void AddBuffTime(float time)
	{
		_buffManager.AddBuffTime(time);
	}
	public virtual int[] GetArmorList()
	{
		// The array itself is returned, so a caller changing it changes this player's list.
		return _costumeIIDList;
	}
	public virtual int[] GetWeaponIds()
	{
		return _weaponIIDList;
	}
	public virtual BasePlayerState GetCurrentPlayerState()
	{
		return _currentWeaponState;
	}
	/// <summary>
	/// The weapon in hand, which a frost armour tells when it starts and ends.
	/// </summary>
	public virtual BasePlayerState GetEquipmentLogic() { return GetCurrentPlayerState(); }
	public virtual BaseNPC GetEyeNPC()
	{
		// A value of 99999 for EVIL_KING_EYE_CD turns off the eye: this returns null, and
		// ApplyEvilKingEye and RegainEyeHPR do nothing.
		return EVIL_KING_EYE_CD.value == 99999 ? null : _buffManager.GetEvilKingEyeBuffNpc();
	}
	public virtual void ApplyEvilKingEye()
	{
		if(EVIL_KING_EYE_CD.value != 99999)_buffManager.ActivateEvilKingEyeBuff();
	}
	public virtual void RegainEyeHPR()
	{
		if(EVIL_KING_EYE_CD.value != 99999)_buffManager.RefreshEvilKingEyeBuff();
	}	
}
