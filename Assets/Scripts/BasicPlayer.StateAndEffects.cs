/*
 * Runs the player's per-frame state and feedback. On the host it picks up nearby goods and items.
 * It takes damage with capping, shield absorption, leech and reflection, grants kill rewards that
 * restore HP or ammo, and slides the player through a timed retreat. Particles, flashers and
 * sounds report each of these. ApplyDamage feeds ApplyLeech on the attacking player, then HP or
 * the buff manager, then possibly a reflected interaction guarded by IsInitialized. ApplyLeech,
 * Killer_ContinuesHP and the random HP branch of ApplyKillRegen each add a particle to one leech
 * emitter, which UpdateEffectTimers removes again one at a time, so it must run every frame.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using UnityScript.Lang;
using Combat;


public partial class BasicPlayer : ITargetListener, IHitInfoProvider, IAttackInfo, IGuardable, IPatrolable, IAttackCaster, IDeflectHandler, IResistHandler, IFlinchHandler, ICooldownHandler, ITimeScaled, IAttackerUnit, Charmer, Fearer, IHitTest, IComboChain, IKnockback, IDefenseModifier, IStaminaCost, IShieldState, ICooldownTimer, IBuffTarget, IStunnable, IAttackHandler, IHitReceiver, IBlockable, IProjectileLauncher, ISpawnable, IPoisonable, IFreezable, IAttackResponder, IBurnable, IAimTarget, IAttackValidator, IFlashable, ISlowable, IPushable, IEffectHost, IPausable, IAimPoint, ISwappable, IImpactHandler{
	
	/// <summary>
	/// Collects the goods and then the items that CollisionManager reports along the player's
	/// width. A dead player or a network client collects nothing, so pickups are decided only on
	/// the host or in a local game.
	/// </summary>
	private void ProcessNearbyGoods(){

		if (IsDead2()){
			return;
		}
		
		//如果是客户端，电脑，不执行
		if(Network.isClient){
			return;
		}

		//碰撞插件检测结果
		int[] entityTypeArray = new int[]{EntityData.GOOD_TYPE_ID};
		List<IAttackerUnit> collisionEntityList = CollisionManager.GetBlockersAlong(this,entityTypeArray,CollisionManager.WidthCheck);
		
		for (int i = 0; i < collisionEntityList.Count; i++){
			
			BaseGood good = collisionEntityList[i] as BaseGood;
			
			// OnCollectedBy runs before the class check. An unknown class therefore throws after
			// the good is already collected, and that stops both the rest of the goods loop and
			// the item pass below.
			good.OnCollectedBy(this);
			int type = good.GetClass();
			
			// Every known class flashes a colour. HP bottles add an ammo-style burst of 10 to 15
			// particles, coins play a sound and a money burst, revive pots use the medic flasher
			// and effect, and the remaining drugs mostly share the special-item particle.
			if (type == StaticObjectData.HP_BOTTLE){
				_goodFlasher.Flash(PlayerData.HEALTH_FLASHER_COLOR);
				PlayAmmoEffect(10,15);
			}
			else if(type == StaticObjectData.GOLD_COIN || type == StaticObjectData.LIMIT_GOLD_COIN){
				_goodFlasher.Flash(PlayerData.HEALTH_FLASHER_COLOR);
				_CVManager.PlayPickMoneySound();
				GetMoneyEffect();
			}
			else if(type == StaticObjectData.REVIVE_POT){
				_medicFlasher.Flash(PlayerData.MEDIC_FLASHER_COLOR);
				PlayMedicEffect();
			}
			else if(type == StaticObjectData.AD_DRUG){
				_goodFlasher.Flash(PlayerData.HEALTH_FLASHER_COLOR);
			}
			else if(type == StaticObjectData.BORN_DRUG){
				_goodFlasher.Flash(PlayerData.HEALTH_FLASHER_COLOR);
				PlaySpecialItemEffect();
			}
			else if(type == StaticObjectData.DELAY_DRUG){
				_goodFlasher.Flash(PlayerData.HEALTH_FLASHER_COLOR);
				PlaySpecialItemEffect();
			}
			else if(type == StaticObjectData.INVISIBLE_DRUG){
				_goodFlasher.Flash(PlayerData.HEALTH_FLASHER_COLOR);
				PlaySpecialItemEffect();
			}
			else if(type == StaticObjectData.SLOW_DRUG){
				_goodFlasher.Flash(PlayerData.HEALTH_FLASHER_COLOR);
				PlaySpecialItemEffect();
			}
			else{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}	
		}
		
		// Items go through a second query. Unlike goods, an item is taken only when CanPick allows
		// it, and the item itself does the pickup work.
		entityTypeArray = new int[]{EntityData.ITEM_TYPE_ID};
		List<IAttackerUnit> collisionItemList = CollisionManager.GetBlockersAlong(this,entityTypeArray,CollisionManager.WidthCheck);
		
		for (int i = 0; i < collisionItemList.Count; i++){

			BaseItem item = collisionItemList[i] as BaseItem;
			
			if (item.CanPick()){
				item.PickupItem(this);
			}
		}
	}
	
	/// <summary>
	/// Sets the state's ammo to an absolute value by passing the difference as a delta. For
	/// example, 12 rounds with a target of 30 passes +18, and a target of 5 passes -7.
	/// </summary>
	public virtual void AdjustWeaponAmmo(int weaponStateIndex,int ammo){
		BasePlayerState weaponState = _weaponStateList[weaponStateIndex];
		weaponState.UpdateCurrentTotalAmmo(ammo - weaponState.GetAmmo());
	}
	
	/// <summary>
	/// Per-frame tick for the five flashers, the decaying leech emitter, the timed black-sacrifice
	/// emitter and the subclass hook.
	/// </summary>
	void UpdateEffectTimers(){
		
		bool unUsable = true;
		
		_hitFlasher.Update();
		_goodFlasher.Update();
		_medicFlasher.Update();
		_reviveFlasher.Update();
		_furyFlasher.Update();
		
		// Leech decay: whenever the timer runs out, one particle is removed and the next wait
		// becomes BaseMultiplier divided by the new count. Starting at 4 particles, the waits are
		// BaseMultiplier/3, /2 and then /1, so a large burst thins quickly at first. min and max
		// are kept equal so the emission rate is exact.
		if (_leechParticle){
			if (_leechEffectReduceTimeLeft > 0){
				_leechEffectReduceTimeLeft -= Time.deltaTime;
				if (_leechEffectReduceTimeLeft <= 0){
					_leechEffectReduceTimeLeft = PossiveGeneralLogicDataV2.BaseMultiplier;
					if (_leechParticleEmitter){
						if (_leechParticleEmitter.minEmission > 0){
							_leechParticleEmitter.minEmission = _leechParticleEmitter.minEmission - 1;
							_leechParticleEmitter.maxEmission = _leechParticleEmitter.minEmission;
							_leechEffectReduceTimeLeft = (_leechEffectReduceTimeLeft/_leechParticleEmitter.minEmission);
						}
					}
				}
			}
		}
		
		// SetBlackSacrificeEffect turns emission on and starts this timer. When it expires,
		// emission is switched off here, but only if the emitter is still emitting.
		if (_blackSacrificeParticle){
			
			if (_blackSacrificeEffectEmitTimeLeft > 0){
				_blackSacrificeEffectEmitTimeLeft -= Time.deltaTime;
				if (_blackSacrificeEffectEmitTimeLeft <= 0){
					_blackSacrificeEffectEmitTimeLeft = 0;
					if (_blackSacrificeParticleEmitter){
						if (_blackSacrificeParticleEmitter.emit == unUsable){
							_blackSacrificeParticleEmitter.emit = false;
						}
					}
				}
			}
		}
		
		UpdateBuffChild();
	}
	
	/// <summary>
	/// Empty hook that subclasses override to tick their own buff effects at the end of
	/// UpdateEffectTimers.
	/// </summary>
	protected virtual void UpdateBuffChild(){
		
	}
	
	/// <summary>
	/// Heals the player by a share of the damage it dealt. ApplyDamage calls it on the attacking
	/// player's role before the victim's damage cap, so the uncapped value is used. It returns at
	/// once while IsInitialized is set, so no leech is applied during a reflected interaction.
	/// </summary>
	public virtual void ApplyLeech(float value,int damageType){
		
		if (IsInitialized){
			return;
		}
		
		// The share adds the global ratio, the current weapon's ratio and, for damage type 0, the
		// melee ratio. For example, 0.05 + 0.05 + 0.1 gives 0.2, so 100 damage heals 20 HP, and
		// the float text shows the truncated integer.
		float sumRatio = LEECH_RATIO.value + _currentWeaponState.GetLeechRatio();
		//汉尼拔
		if (damageType == 0){
			sumRatio += MELEE_LEECH_RATIO.value;
		}
		
		// A non-positive ratio or damage does nothing at all: no particle, no heal, no float text.
		if (sumRatio <= 0 || value <= 0){

		}
		else{
			
			if (IsDead2()){
				return;
			}
			
			if (_leechParticleEmitter){
				_leechParticleEmitter.minEmission = _leechParticleEmitter.minEmission + 1;
				_leechParticleEmitter.maxEmission = _leechParticleEmitter.minEmission;
				// Each gain adds one leech particle and restarts the decay timer at BaseMultiplier
				// divided by the new particle count.
				_leechEffectReduceTimeLeft = (PossiveGeneralLogicDataV2.BaseMultiplier/_leechParticleEmitter.minEmission);
				
			}
			
			HitPoints.Gain(value * sumRatio);
			MonoBasicLevel.levelManager.GetInLevelUI().ShowHpGain((int)(value * sumRatio),_playerTransform.position);
		}
	}
	
	/// <summary>
	/// On a kill, restores ammo by the current weapon's killer value used as a ratio. It also adds
	/// a leech particle and plays a small ammo burst. It is skipped when the value is not positive
	/// or the player is dead.
	/// </summary>
	public virtual void Killer_ContinuesHP(){
		
		float value = _currentWeaponState.GetKillerHPValue();
		if (value <= 0){
			return;
		}
		
		if (IsDead2()){
			return;
		}
		
		if (_leechParticleEmitter){
			_leechParticleEmitter.minEmission = _leechParticleEmitter.minEmission + 1;
			_leechParticleEmitter.maxEmission = _leechParticleEmitter.minEmission;
			_leechEffectReduceTimeLeft = (PossiveGeneralLogicDataV2.BaseMultiplier/_leechParticleEmitter.minEmission);
			
		}
			
		this.RestoreAmmoRatio(value);
		PlayAmmoEffect(5,10);
	}
	
	/// <summary>
	/// Kill rewards for HP. A random roll under ratio × enhance grants a flat HP gain shown as
	/// float text. Two ratio-based restores follow, each with a medic effect, and they can all fire
	/// on the same kill.
	/// </summary>
	public virtual void ApplyKillRegen(){
		
		if (IsDead2()){
			return;
		}
		
		float killerProAddHPProb = KILL_REGEN_RATIO.value * KILL_REGEN_ENHANCE_TIMES.value;
		if (UnityEngine.Random.value < killerProAddHPProb){
		
			float value = KILL_REGEN_HPR_VALUE.value;
			if (value > 0){
			
				if (_leechParticleEmitter){
					_leechParticleEmitter.minEmission = _leechParticleEmitter.minEmission + 1;
					_leechParticleEmitter.maxEmission = _leechParticleEmitter.minEmission;
					_leechEffectReduceTimeLeft = (PossiveGeneralLogicDataV2.BaseMultiplier/_leechParticleEmitter.minEmission);
					
				}
					
				HitPoints.Gain(value);
				MonoBasicLevel.levelManager.GetInLevelUI().ShowHpGain((int)value,_playerTransform.position);
			}
		}

		// The role bonus is added only when the base revive ratio is positive. A base of 0 with a
		// role bonus of 0.1 restores nothing.
		if (!(KILLER_REVIVE_HP_RATIO.value <= 0)){
			RestoreHpRatio(KILLER_REVIVE_HP_RATIO.value + KILLER_REVIVE_HP_RATIO_ROLE_ADD.value);
			PlayMedicEffect();
		}
		
		if(KILL_REGEN_HP_VALUE_2.value > 0){
			RestoreHpRatio(KILL_REGEN_HP_VALUE_2.value);
			PlayMedicEffect();
		}
	}
	
	/// <summary>
	/// Ammo counterpart of ApplyKillRegen, with no random roll: each positive ratio restores ammo
	/// and plays its own small ammo burst.
	/// </summary>
	public virtual void ApplyKillRegenAmmo(){
		
		if (IsDead2()){
			return;
		}
		
		if (!(KILLER_REVIVE_AMMO_RATIO.value <= 0)){
			RestoreAmmoRatio(KILLER_REVIVE_AMMO_RATIO.value + KILLER_REVIVE_AMMO_RATIO_ROLE_ADD.value);
			PlayAmmoEffect(5,10);	
		}

		if(KILL_REGEN_AMMO_VALUE_2.value > 0){
			RestoreAmmoRatio(KILL_REGEN_AMMO_VALUE_2.value);
			PlayAmmoEffect(5,10);	
		}
	}

	/// <summary>
	/// The damage-colour flash always plays. With hitEffect set, it also spawns a hit particle at a
	/// random offset inside the face limits, plays the hurt sound and sets the flag that
	/// IsHitPending reports.
	/// </summary>
	public virtual void PlayHitFeedback(bool hitEffect){
		_hitFlasher.Flash(PlayerData.DAMAGE_FLASHER_COLOR);
		if (hitEffect){

			float xOffset = UnityEngine.Random.Range(PlayerData.FACE_OFFSET_X_LIMIT.x,PlayerData.FACE_OFFSET_X_LIMIT.y);
			float yOffset = UnityEngine.Random.Range(PlayerData.FACE_OFFSET_Y_LIMIT.x,PlayerData.FACE_OFFSET_Y_LIMIT.y);

			Vector2 pos = new Vector2(xOffset,yOffset);
			
			Vector3 spawnPosV2 = new Vector3(_playerTransform.position.x + pos.x,_playerTransform.position.y + pos.y,_playerTransform.position.z); 
			
			MonoBasicLevel.levelManager.GetParticleManager().AddNPCDamageToPlayerEffect(spawnPosV2);
			
			MonoBasicLevel.levelManager.GetPlayer().PlayHurtAudio(PlayerData.PLAYER_HURT_AU_INDX,PlayerData.PLAYER_HURT_AU_RATIO);
			
			_onHit = true;
		}
	}
	
	/// <summary>
	/// Applies one hit to this player. The steps run in order: attacker leech and float text while
	/// the level is running, then shield absorption or capped HP loss, then a chance to reflect
	/// damage back, then an optional debug popup.
	/// </summary>
	void ApplyDamage(bool playerHitEffect,float damageValue,int numDelta,int damageType,int flyTextType,IAttackerUnit damageOperator){
		
		if (MonoBasicLevel.levelManager.IsRunningState()){
			if (damageOperator is BasePlayerState){
				(((damageOperator as BasePlayerState).GetPlayerRole()) as BasicPlayer).ApplyLeech(damageValue,damageType);
			}
			
			// Float text of type 1 is stacked. If the newest text sits less than
			// CONTINUES_FLY_TEXT_DISTANCE above the player (measured with a 90-unit offset), every
			// earlier text is pushed up by the shortfall. For example, a distance of 40 with a gap
			// of 10 moves each text up 30.
			if (flyTextType == 1){
				GameObject flyText = MonoBasicLevel.levelManager.GetInLevelUI().ShowNumber(numDelta,(int)damageValue,_playerTransform.position,true);
				if (_continuesHurtFlyText.Count <= 0){

				}
				else{
					// A destroyed newest text counts as a full gap, so nothing is pushed.
					float currentDist = (_continuesHurtFlyText[_continuesHurtFlyText.Count-1]==null) ?  CONTINUES_FLY_TEXT_DISTANCE : _continuesHurtFlyText[_continuesHurtFlyText.Count-1].transform.position.y - GetPosition().y - 90;
					if (currentDist < CONTINUES_FLY_TEXT_DISTANCE){
						for (int i = 0;i < _continuesHurtFlyText.Count;i++){
							if (_continuesHurtFlyText[i]){
								float targetYpos = _continuesHurtFlyText[i].transform.position.y + (CONTINUES_FLY_TEXT_DISTANCE - currentDist);
								Vector3 deltaPos = _continuesHurtFlyText[i].transform.position;
								deltaPos.y = targetYpos;
								_continuesHurtFlyText[i].transform.position = deltaPos;
							}
						}
					}
				}

				_continuesHurtFlyText.Add(flyText);
			}
			else{
				GameObject flyTextV2 = MonoBasicLevel.levelManager.GetInLevelUI().ShowNumber(numDelta,(int)damageValue,_playerTransform.position,false);
			}
		}

		
		// When playerHitEffect differs from IsPlayer() and a protecting buff is on, the buff absorbs
		// the damage and HP is left alone. Otherwise the cap and ConsumeHp below apply.
		if (playerHitEffect != IsPlayer() && HasProtectBuff()){
			_buffManager.AbsorbDamage(damageValue);
		}
		else{
			// The cap applies only when DAMAGE_LIMIT_RATIO is below 1, and only to hits between
			// the two limits. With a max HP of 1000, a ratio of 0.3 and a max ratio of 0.8: a hit
			// of 500 becomes 300, while hits of 200 and 900 pass unchanged.
			if (!(DAMAGE_LIMIT_RATIO.value >= 1)){
				float maxLimiter = HitPoints.GetMax() * DAMAGE_LIMIT_RATIO.value;
				float maxLimiter2 = HitPoints.GetMax() * DAMAGE_LIMIT_MAX_RATIO.value;
				if (damageValue > maxLimiter){
					if (damageValue <= maxLimiter2){
						damageValue = maxLimiter;
					}
				}
			}
			
			// A navmesh NPC attacker is credited with the damage as dealt after the cap.
			if (damageOperator is BaseNPC){
				if ((damageOperator as BaseNPC).IsNavMeshRole()){
					((damageOperator as BaseNPC)).AddContinuesHP(damageValue,0);
				}
			}
			
			ConsumeHp(damageValue);
		}
		
		
		IComboChain bulInterface = (damageOperator as IComboChain);
		if (bulInterface != null){
			// The reflection source is the attacker's next combo unit if there is one, otherwise
			// the attacker itself. The stored damage is damage × ratio, capped at the limit. For
			// example, 200 × 0.5 with a limit of 60 gives 60.
			if (UnityEngine.Random.value < DAMAGE_REFLEX_CHANCE.value){
				IAttackerUnit bulGenerator = ((bulInterface.GetNextCombo()) as IAttackerUnit);
				IAttackerUnit generatorRole = ((bulGenerator == null) ?  damageOperator : bulGenerator);
				_reflexDamage = Mathf.Min((damageValue * DAMAGE_REFLEX_RATIO.value),DAMAGE_REFLEX_LIMIT.value);
				_currentInteractiveType = ComboStepFive;
				// IsInitialized blocks re-entry while the interaction runs, and ApplyLeech also
				// reads it. Remote-class sources that are alive get a hit particle at their
				// position before the interaction.
				if (!IsInitialized){
					IsInitialized = true;
					if (generatorRole != null && generatorRole.IsAlive() && EntityClassifier.IsOfClass(generatorRole.GetClass(),new int[]{EntityData.SIMPLE_REMOTE_ID,EntityData.ENHANCE_REMOTE_ID})){
						MonoBasicLevel.levelManager.GetParticleManager().AddNPCDamageToPlayerEffect(generatorRole.GetPosition());
					}
					
					InteractiveManager.ApplyInteraction(this,generatorRole,new int[]{InteractiveManager.Tag01});
					// Only the call that set the flag clears it, so a nested call leaves the
					// outer one guarded.
					IsInitialized = false;
				}
			}
		}
		
		// With the global flag on, the final damage pops up above the player with two decimals.
		if (GlobalVars.IsShadowEnabled){
			MonoGizmoManager.GetInstance().PopupTextAtWorld(_playerTransform.position,"-" + damageValue.ToString("F2"));
		}
		
	}
	
	/// <summary>
	/// Refreshes the weapon's blood state and each passive child effect the player currently has,
	/// then destroys the shadow. The reference is cleared so the shadow is marked only once.
	/// </summary>
	public virtual void ResetCombatState(){
		_currentWeaponState.UpdateBlood();
		
		if (HasSwordAuraChild()){
			UpdateSwordAura();
		}
		
		if (HasSwordSwirlProtect()){
			UpdateSwordSwirlProtect();
		}
		
		if (HasUnPossiveContinuesHP()){
			UpdateUnPossiveContinuesHP();
		}
		
		if (HasPossiveKnife()){
			UpdatePossiveKnife();
		}
		
		if (_shadow != null){
			_shadow.MarkForDestruction();
			_shadow = null;
		}
	}
	
	/// <summary>
	/// Slides the player over the retreat distance while the freeze timer runs. The passive knife
	/// cancels any retreat outright.
	/// </summary>
	protected virtual void UpdateRetreat(){
		
		if (HasPossiveKnife()){
			_retreatDistanceX = 0;
			_retreatDistanceZ = 0;
			_retreatFreezeTimeLeft = 0;
			return;
		}
		
		
		if (!((_retreatDistanceX == 0) && (_retreatDistanceZ == 0))){
			int[] badEntityArray;
			
			// Setup runs only on the call where the timer still equals its full value exactly. It
			// shortens the distance so the slide stops at level traps, and it records the start X
			// and Z.
			if (_retreatFreezeTimeLeft == RETREAT_FREEZE_TIME){
				badEntityArray = new int[]{EntityData.LEVEL_TRAP_TYPE_ID};
				Vector3 delta = CollisionManager.ClampToBlocker(this,new Vector3(_retreatDistanceX,0,_retreatDistanceZ),badEntityArray);
				_retreatDistanceX = delta.x;
				_retreatDistanceZ = delta.z;
				_beforeRetreatX = _playerTransform.position.x;
				_beforeRetreatZ = _playerTransform.position.z;
			}
			
			if (_retreatFreezeTimeLeft > 0){
			
				// progress falls from 1 to 0 as the timer runs out, and the offset lerps from 0 at
				// the start to the full distance at the end. The exponent shapes the easing.
				float retreatProgress = Mathf.Pow((_retreatFreezeTimeLeft)/RETREAT_FREEZE_TIME, NPCData.TimeA12);
				float distX = Mathf.Lerp(_retreatDistanceX,0,retreatProgress);
				float distZ = Mathf.Lerp(_retreatDistanceZ,0,retreatProgress);
				
				float retreatXPos = _beforeRetreatX + distX;
				float retreatZPos = _beforeRetreatZ + distZ;
				// Z is kept inside the map bounds. The upper limit is the larger Z value.
				if (retreatZPos > MonoBasicLevel.levelManager.GetUpperZ()){
					retreatZPos = MonoBasicLevel.levelManager.GetUpperZ();
				}
				else if(retreatZPos < MonoBasicLevel.levelManager.GetLowerZ()){
					retreatZPos = MonoBasicLevel.levelManager.GetLowerZ();
				}
			
				// Height is derived from Z through the field-of-view tangent, so the player stays
				// on the ground plane.
				_playerTransform.position = new Vector3(retreatXPos, retreatZPos * LevelConstants.FieldOfViewTangent ,retreatZPos);

			}
			else{
				// Once time is up, the distances are zeroed so later calls skip the slide.
				_retreatDistanceX = 0;
				_retreatDistanceZ = 0;
			}
			
		}
		
		// The timer counts down on every call, even with no retreat, so IsRetreating turns false
		// by itself.
		_retreatFreezeTimeLeft = _retreatFreezeTimeLeft - Time.deltaTime;
	}
	
	public virtual int GetMagazineLeft(){
		
		return _currentWeaponState.GetAmmo();
		
	}
	
	public virtual int GetWeaponAmmo(){
		
		return _currentWeaponState.GetAmmo();
	}
	
	/// <summary>
	/// Returns the current weapon state's CanDash result.
	/// </summary>
	public virtual bool IsCurrentWeaponEmpty(){
		return _currentWeaponState.CanDash();
	}
	
	public virtual Vector3 GetPosition(){
		return _playerTransform.position;
	}
	
	public virtual void SetPosition(Vector3 pos){
		_playerTransform.position = pos;
	}
	
	public virtual Transform GetTransform(){
		return _playerTransform;
	}
	
	/// <summary>
	/// True when the Y rotation parses to 0, which SetFacingDirection(true) sets and 180 clears.
	/// </summary>
	public virtual bool IsPlayer(){
		return UnityBuiltins.parseInt(_playerTransform.localEulerAngles.y) == 0;
	}
	
	/// <summary>
	/// Records the attacker even when the player is dead. A living player hears the first-hit sound
	/// for the first attacker and the normal hit sound after that.
	/// </summary>
	public virtual void OnTargetAcquired(IAttackInfo e){
		_attackNPCList.Add(e as BaseNPC);
		
		if (HitPoints.IsEmpty()){
			return;
		}
		
		if (_attackNPCList.Count == 1){
			_CVManager.PlayFirstHitSound();	
		}
		else{
			_CVManager.PlayHitSound();
		}
	}
	
	/// <summary>
	/// Removes only the first entry whose GetHitForce matches. For this class that value is the
	/// runtime ID.
	/// </summary>
	public virtual void OnTargetLost(IAttackInfo e){
		for (int i = 0; i < _attackNPCList.Count; i++){
			if (_attackNPCList[i].GetHitForce() == e.GetHitForce()){
				_attackNPCList.RemoveAt(i);
				break;
			}
		}
		
	}
	
	

	/// <summary>
	/// An invulnerable player reports no attackers, even when the list is not empty.
	/// </summary>
	public virtual bool HasAttackingNpcs(){
		bool hasNPC = !IsInvulnerable();
		
		if (hasNPC){
			hasNPC = (_attackNPCList.Count > 0);
		}
		return hasNPC;
	}

	public virtual float GetCurrentHp(){
		return HitPoints.GetCurrent();
	}
	
	public virtual float GetMaxHp(){
		return HitPoints.GetMax();
	}
	
	public virtual float GetHpFraction(){
		return HitPoints.GetFillRatio();
	}
	
	/// <summary>
	/// val is a fraction of max HP. For example, 0.5 with a max of 200 sets HP to 100.
	/// </summary>
	public virtual void SetHp(float val){
		HitPoints.SetCurrent(val * HitPoints.GetMax());
	}
	
	public virtual float GetHpRate(){
		return HitPoints.GetFillRatio();
	}
	
	public virtual bool IsDead2(){
		return HitPoints.IsEmpty();
	}
	
	/// <summary>
	/// Invulnerability comes from the revive flasher while it flashes, or from the flag set by
	/// SetInvincible.
	/// </summary>
	public virtual bool IsInvulnerable(){
		bool invincible = _reviveFlasher.IsFlashing();
		if (!invincible){
			invincible = _isInvincible;
		}
		return invincible;
	}

	public virtual bool IsHitPending(){
		return _onHit;
	}

	public virtual CVManager GetCvManager(){
		return _CVManager;
	}
	
	public virtual void ResetFlashers(){
		_goodFlasher.Reset();
		_medicFlasher.Reset();
		_hitFlasher.Reset();
		_reviveFlasher.Reset();
		_furyFlasher.Reset();
	}
	
	public virtual void SetExternalWalkSpeedRatio(float ratio){
		_speedRatio = ratio;
	}
	
	public virtual float GetSpeedRatio(){
		return _speedRatio;
	}

	public virtual bool IsRetreating(){
		return _retreatFreezeTimeLeft > 0;
	}

	public virtual bool IsFromLocal(){
		return _isLocal;
	}

	public virtual IEnemyCounter GetController(){
		return _controller;
	}	

	
	/* V2 */
	
	public virtual int GetHitForce(){
		return _runtimeID;
	}
	
	public virtual int GetClass(){
		return _typeID;
	}
	
	public virtual bool IsSpecialType(){
		return _typeID == EntityData.TEST_PLAYER;
	}
	
	public virtual void SetEntityRuntimeID(int _id){
		_runtimeID = _id;
	}
	
	public virtual BasePlayerState[] GetWeaponStates(){
		return _weaponStateList;
	}
	
	public virtual BasePlayerState GetFistState(){
		return _fistState;
	}
	
	public virtual int GetFaction(){
		return PlayerData.PLAYER_ID;
	}
	
	public virtual int GetBlockRadius(){
		return 0;
	}
	
	public virtual int GetRadius(){
		return 0;
	}
	
	public virtual CharacterFaceManager GetFaceManager(){
		return _faceMgr;
	}
	
	/// <summary>
	/// Each effect spawner parents its particle to the player. The local Z is flipped to follow the
	/// 0 or 180 facing, so the particle stays on the same world Z side of the player either way.
	/// </summary>
	public virtual void PlayMedicEffect(){

		GameObject particleObjectV2 = (GameObject)(UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/MedicPlayerParticle") as GameObject));
		particleObjectV2.transform.position = _playerTransform.position + PlayerData.PARTICLE_Y_OFFSET;
		particleObjectV2.renderer.materials[0].renderQueue = ParticleData.DROP_PARTICLE_QUEUE;
		particleObjectV2.transform.parent = _playerTransform;
		Vector3 localPos = particleObjectV2.transform.localPosition;
		localPos.z = (IsPlayer()) ? -10:10;
		particleObjectV2.transform.localPosition = localPos;
	}
	
	public virtual void GetMoneyEffect(){
		GameObject particleObjectV2 = (GameObject)(UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/MoneyPlayerParticle") as GameObject));
		particleObjectV2.transform.position = _playerTransform.position + PlayerData.PARTICLE_Y_OFFSET;
		particleObjectV2.renderer.materials[0].renderQueue = ParticleData.DROP_PARTICLE_QUEUE;
		particleObjectV2.transform.parent = _playerTransform;
		Vector3 localPos = particleObjectV2.transform.localPosition;
		localPos.z = (IsPlayer()) ? -10:10;
		particleObjectV2.transform.localPosition = localPos;
	}
	
	public virtual void PlayAmmoEffect(int minParticle,int maxParticle){
		
		GameObject particleObjectV2 = (GameObject)(UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/AmmoPlayerParticle") as GameObject));
		particleObjectV2.transform.position = _playerTransform.position + PlayerData.PARTICLE_Y_OFFSET;
		particleObjectV2.renderer.materials[0].renderQueue = ParticleData.DROP_PARTICLE_QUEUE;
		particleObjectV2.transform.parent = _playerTransform;
		Vector3 localPos = particleObjectV2.transform.localPosition;
		localPos.z = (IsPlayer()) ? -10:10;
		particleObjectV2.transform.localPosition = localPos;
		// min and max come from the caller, so pickups and kill rewards can use bursts of
		// different sizes.
		particleObjectV2.particleEmitter.minEmission = minParticle;
		particleObjectV2.particleEmitter.maxEmission = maxParticle;
	}
	
	public virtual void PlayInfiniteEffect(){
		GameObject particleObjectV2 = (GameObject)(UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/InfinitePlayerParticle") as GameObject));
		particleObjectV2.transform.position = _playerTransform.position + PlayerData.PARTICLE_Y_OFFSET;
		particleObjectV2.renderer.materials[0].renderQueue = ParticleData.DROP_PARTICLE_QUEUE;
		particleObjectV2.transform.parent = _playerTransform;
		Vector3 localPos = particleObjectV2.transform.localPosition;
		localPos.z = (IsPlayer()) ? -10:10;
		particleObjectV2.transform.localPosition = localPos;
	}
	
	public virtual void PlaySpecialItemEffect(){

		GameObject particleObjectV2 = (GameObject)(UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/SpecialItemPlayerParticle") as GameObject));
		particleObjectV2.transform.position = _playerTransform.position + PlayerData.PARTICLE_Y_OFFSET;
		particleObjectV2.renderer.materials[0].renderQueue = ParticleData.DROP_PARTICLE_QUEUE;
		particleObjectV2.transform.parent = _playerTransform;
		Vector3 localPos = particleObjectV2.transform.localPosition;
		localPos.z = (IsPlayer()) ? -10:10;
		particleObjectV2.transform.localPosition = localPos;
	}
	
	
	/// <summary>
	/// Reference-counted: only the first activation turns the three emitters on. Every call retints
	/// them with the colour set chosen by indx.
	/// </summary>
	public virtual void ActivateBlessedEffect(int indx){
		if(_activateCount++ == 0){
			_blessedEmitter1.emit = true;
			_blessedEmitter2.emit = true;
			_blessedEmitter3.emit = true;
		}
		
		_blessedEmitter1.renderer.material.SetColor("_TintColor",FlyTextColorsBright[indx]);
		_blessedEmitter2.renderer.material.SetColor("_TintColor",FlyTextColorsSoft[indx]);
		_blessedEmitter3.renderer.material.SetColor("_TintColor",FlyTextColorsDeep[indx]);

	}
	
	/// <summary>
	/// The emitters switch off only when the last activation is released.
	/// </summary>
	public virtual void DeactivateBlessedEffect(){
		if(--_activateCount == 0){
			_blessedEmitter1.emit = false;
			_blessedEmitter2.emit = false;
			_blessedEmitter3.emit = false;
		}
	}
	
	public virtual void SetBlackSacrificeEffect(){
		if (_blackSacrificeParticleEmitter){
			_blackSacrificeParticleEmitter.emit = true;
			_blackSacrificeEffectEmitTimeLeft = BaseSpeedScale;
		}
	}
	
	public virtual bool IsReviveSkipped(){
		return _reviveSkipped;
	}
	
	public virtual void ClearReviveSkipped(){
		_reviveSkipped = false;
	}
	
	public virtual void SetReviveSkipped(){
		_reviveSkipped = true;
	}
	
	/// <summary>
	/// Starts the revive animation timer. A covering revive does not increase the count that
	/// GetReviveTime returns.
	/// </summary>
	public virtual void StartRevive(bool isCoverRev){
		
		_revivePlay = true;
		_reviveActLeftTime = HalfThreshold;

		if (!isCoverRev){
			_reviveTime.value = _reviveTime.value + 1;
		}
	}
	
	public virtual int GetReviveTime(){
		return _reviveTime.value;
	}
	
	/// <summary>
	/// A missing passive skill is reported as a warning instead of throwing. The two triggers below
	/// do the same.
	/// </summary>
	public virtual void TriggerUntouchSkill(){
		
		if (_unTouchPossiveSkill != null){
			_unTouchPossiveSkill.Trigger();
		}
		else{
			TheTalkingDataPlugin.ReportWarning(MoleExceptions.NULL_REFERENCE_WARNING);
		}
	}
	
	public virtual void TriggerSwordSwirlSkill(){
		
		if (_swordSwirlPossiveSkill != null){
			_swordSwirlPossiveSkill.Trigger();
		}
		else{
			TheTalkingDataPlugin.ReportWarning(MoleExceptions.NULL_REFERENCE_WARNING);
		}
	}
	
	public virtual void ActivateMassTeleportPossiveSkill(){
		
		if (_MTPossiveSkill != null){
			_MTPossiveSkill.ActivateMT();
		}
		else{
			TheTalkingDataPlugin.ReportWarning(MoleExceptions.NULL_REFERENCE_WARNING);
		}
	}
	
	/// <summary>
	/// The revive flasher makes IsInvulnerable true while it flashes. The effect is not parented,
	/// sits 10 units lower on world Z, and has its two child parts moved to the drop-particle
	/// render queue.
	/// </summary>
	public virtual void PlayReviveEffect(int medicTypeID){
		_reviveFlasher.Start(medicTypeID);
		
		GameObject effect = (GameObject)(UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/RevivePlayerParticle") as GameObject)); 
		effect.transform.position = _playerTransform.position;
		
		Vector3 revivePos = effect.transform.position;
		revivePos.z = effect.transform.position.z - 10;
		effect.transform.position = revivePos; 
				
		((effect.transform.Find("ReviveExplodeParticle")).renderer.materials[0]).renderQueue = ParticleData.DROP_PARTICLE_QUEUE;
		((effect.transform.Find("ReviveLightParticle")).renderer.materials[0]).renderQueue = ParticleData.DROP_PARTICLE_QUEUE;
		
		MonoBasicLevel.levelManager.GetPlayer().PlayHurtAudio(LowAlphaFactor,MaxStackCount);
	}
	
	public virtual void PlayReviveEffect(){
		PlayReviveEffect(PlayerData.NORMAL_REVIVE_FLASHER_VALUE);
	}

	public virtual void SetInvincible(bool isInvincible){
		_isInvincible = isInvincible;
	}
	
	/// <summary>
	/// Returns 1 unless HP is at or above the threshold. In that case it returns the lowest max
	/// danger ratio among attackers, but never more than 1. For example, ratios of 1.5, 0.7 and 0.9
	/// give 0.7, and no attackers gives 1.
	/// </summary>
	public virtual float GetDragonBornMultiplier(){
		float sumDangerRatio = 1.0f;
		if (GetHpRate() >= DRAGON_BORN_HP_THRESHOLD.value){
			for (int i = 0;i < _attackNPCList.Count;i++){
				if (sumDangerRatio > _attackNPCList[i].GetMaxDangerRatio()){
					sumDangerRatio = _attackNPCList[i].GetMaxDangerRatio();
				}
			}
		}
		
		return sumDangerRatio;
	}

	public virtual float GetMoveSpeed(){
		return _moveSpeed;
	}

	/// <summary>
	/// Stores the speed and always returns 0.
	/// </summary>
	public virtual float SetMoveSpeed(float x){
		_moveSpeed = x;
		
		return 0;
	}

	public virtual void ResetMoveSpeedToDefault(){
		_moveSpeed = PlayerData.DEFAULT_PLAYER_MOVE_SPEED;
	}

	/// <summary>
	/// Writes the Y rotation only when it changes, using 0 for right and 180 for left.
	/// </summary>
	public virtual void SetFacingDirection(bool facingRight){
		if (facingRight){
			if (_playerTransform.localEulerAngles.y != 0){
				int newYEular = 0;
				Vector3 temp = _playerTransform.localEulerAngles;
				temp.y = newYEular;
				_playerTransform.localEulerAngles = temp;
			}
		}
		else{
			if (_playerTransform.localEulerAngles.y != 180){
				int newYEular = 180;
				Vector3 temp = _playerTransform.localEulerAngles;
				temp.y = newYEular;
				_playerTransform.localEulerAngles = temp;
			}
		}
	}
}
