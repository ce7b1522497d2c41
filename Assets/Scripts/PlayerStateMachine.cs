/*
 * Runs a melee weapon's player state each frame. UpdateState holds the player in standby while a
 * swing's freeze time runs. UpdateAttack counts down the cooldown and trigger timers, then
 * resolves a hit against at most three targets in a ring sector. UpdateAnimation picks layered
 * clips from the current state and from flags the attack sets. Per-weapon tuning is read from
 * tables indexed by weaponIndex, and SetCooldown keeps the shoot clip speed and _cdRatio in step
 * with the cooldown. ConfigureAnimations builds the weapon trailer that UpdateState uses, and
 * ResetState runs it again; a second state without a weapon reports zero ammo and zero cooldown.
 */
using UnityEngine;
using System.Collections.Generic;

using Combat;

[System.Serializable]
public class PlayerWithNear : BasePlayerState, IAttackInfo{
	
	/// <summary>
	/// True only on the frame a swing starts, because UpdateAttack clears it at the top of each
	/// call; UpdateAnimation reads it to restart the shoot clip.
	/// </summary>
	protected bool _onShoot;
	protected SafeFloat _CDTimeLeft;
	protected float _shootFreezeTimeLeft;
	/// <summary>
	/// A negative value means no swing is waiting to land. Both the constructor and ResetState set
	/// it to -0.1.
	/// </summary>
	protected float _attackTriggerTimeLeft;
	
	protected string STANDBY_ANI;
	protected string RUN_ANI;
	protected string STANDBY_SHOOT;
	protected string STANDBY_HIT;
	protected string RUN_HIT;
	protected string STANDBY_READY_WEAPON;
	protected string RUN_READY_WEAPON;
	protected string DIE_ANI;
	
	protected SafeFloat CD;
	protected SafeFloat ATTACK_TRIGGER_TIME;
	/// <summary>
	/// Reference length of the shoot clip; the clip speed is ANIMATION_CD / CD, so a CD of 0.4
	/// plays it at about 0.83.
	/// </summary>
	protected float ANIMATION_CD = 0.333f;
	protected SafeFloat SHOOT_FREEZE_TIME;
	protected SafeFloat CRITICAL_RATE;
	protected SafeFloat MAX_MISS_RATE;
	protected int SHOOT_RAND_ANGLE;
	protected SafeFloat RETREAT_DISTANCE;
	protected SafeFloat ATTACK_RADIUS;
	protected SafeFloat ATTACK_HALF_DEGREE;
	protected SafeFloat ATTACK_INNER_FACTOR;
	protected float CAMERA_SHAKE_TIME;
	protected float CAMERA_SHAKE_RANGE;
	/// <summary>
	/// Range multiplier that ShakeCamera applies when asked for a reduced shake.
	/// </summary>
	public static float CameraShakeScale = 0.25f;

	protected WeaponTrailer _weaponTrailer;
	protected float _weaponTrialDeltaTime = 0.033f;
	protected float _weaponTrialAnimationIncrement = 0.0167f;
	protected float BLADE_HEIGHT;
	protected Color BLADE_COLOR;
	
	protected static int WaveAttackIndex = 3;
	protected static int IdleAttackIndex = 4;
	protected static float WaveOffsetX = 110f;
	protected static float WaveSpeed = 1000f;
	/// <summary>
	/// Only the first this-many entries of the ring query are checked for a hit.
	/// </summary>
	protected static int MaxHitTargets = 3;

	protected bool _isCritical = false;

	/// <summary>
	/// Cooldown as the constructor leaves it; SetCooldown divides by it to get _cdRatio.
	/// </summary>
	private float _oldCD;
	private float _cdRatio;

	public PlayerWithNear(Animation animation, Transform transform, BasicPlayer player, GameObject weaponObject, int slot, int level, int weaponId, int weaponIndex, int[] hitTypes, int[] extraTypes) : base(animation, transform, player, slot, level, weaponId, weaponIndex, hitTypes, extraTypes){
		STANDBY_ANI = WeaponGeneralLogicV2.StandbyAnimations[weaponIndex];
		RUN_ANI = WeaponGeneralLogicV2.RunAnimations[weaponIndex];
		STANDBY_SHOOT = WeaponGeneralLogicV2.StandbyShootAnimations[weaponIndex];
		STANDBY_HIT = WeaponGeneralLogicV2.StandbyHitAnimations[weaponIndex];
		RUN_HIT = WeaponGeneralLogicV2.RunHitAnimations[weaponIndex];
		STANDBY_READY_WEAPON = WeaponGeneralLogicV2.StandbyReadyWeaponAnimations[weaponIndex];
		RUN_READY_WEAPON = WeaponGeneralLogicV2.RunReadyWeaponAnimations[weaponIndex];
		DIE_ANI = "All_Die";
		
		// Seconds per swing. For example, 2 attacks per second with a 0.25 speed bonus gives 1 / 2
		// / 1.25 = 0.4 s. NEAR_CD_RATIO scales this further below.
		CD = new SafeFloat(1f / WeaponGeneralLogicV2.GetAttackSpeedPerSecond(weaponIndex, level) / (1 + player.NEAR_ATTACK_SPEED_UP.value));
		ANIMATION_CD = 0.333f;
		CRITICAL_RATE = new SafeFloat(WeaponGeneralLogicV2.CriticalRates[weaponIndex]);
		MAX_MISS_RATE = new SafeFloat(WeaponGeneralLogicV2.MaxMissRates[weaponIndex]);
		ATTACK_RADIUS = new SafeFloat(WeaponGeneralLogicV2.AttackRadii[weaponIndex]);
		// The freeze time is divided by the same speed bonus as CD, but NEAR_CD_RATIO (applied
		// later to CD) does not touch it.
		SHOOT_FREEZE_TIME = new SafeFloat(WeaponGeneralLogicV2.ShootFreezeTimes[weaponIndex] / (1 + player.NEAR_ATTACK_SPEED_UP.value));
		ATTACK_TRIGGER_TIME = new SafeFloat(WeaponGeneralLogicV2.AttackTriggerTimes[weaponIndex]);
		ATTACK_HALF_DEGREE = new SafeFloat(WeaponGeneralLogicV2.AttackHalfDegrees[weaponIndex]);
		ATTACK_INNER_FACTOR = new SafeFloat(WeaponGeneralLogicV2.AttackInnerFactors[weaponIndex]);
		CAMERA_SHAKE_TIME = WeaponGeneralLogicDataV2.GetCameraShakeTime(weaponIndex);
		CAMERA_SHAKE_RANGE = BasicCamera.DefaultSmoothing * WeaponGeneralLogicDataV2.GetCameraShakeRange(weaponIndex);
		SHOOT_RAND_ANGLE = 0;
		// Example: a table value of 10 plus a _retreatUp of 2, times (1 + 0.5), gives a retreat
		// distance of 18.
		RETREAT_DISTANCE = new SafeFloat((WeaponGeneralLogicV2.RetreatDistances[weaponIndex] + _retreatUp.value) * (1 + _basicPlayer.RETREAT_UP.value));
		
		_interactiveType.Add(InteractiveManager.Tag01);
		// With the level's design flag set, a swing may interact with five more tag types besides
		// Tag01.
		if(MonoBasicLevel.levelManager.HasDesignFlag()) _interactiveType.AddRange(new int[]{InteractiveManager.Tag12,
																					  InteractiveManager.Tag29,
																					  InteractiveManager.Tag31,
																					  InteractiveManager.Tag33,
																					  InteractiveManager.Tag41});
		
		// The first underscore-separated part picks the hit sound, and the rest picks the trail
		// colour; for example, "blade_red_2" gives the kind "blade" and the colour "red_2".
		string[] nameParts = WeaponGeneralLogicV2.WeaponModelNames[weaponIndex].Split('_');
		string weaponKind = nameParts[0];
		string colorName = nameParts[1] + (nameParts.Length <= 2 ? string.Empty : ("_" + nameParts[2]));
		BLADE_HEIGHT = WeaponGeneralLogicV2.BladeHeights[weaponIndex];
		switch(colorName){
			case "white": BLADE_COLOR = Color.white; break;
			case "gold": BLADE_COLOR = Color.yellow; break;
			case "red": BLADE_COLOR = Color.red; break;
			case "green": BLADE_COLOR = new Color(163f / 255f, 1f, 42f / 255f); break;
			case "blue": BLADE_COLOR = new Color(82f / 255f, 163f / 255f, 226f / 255f); break;
			case "pupple": BLADE_COLOR = new Color(1f, 100f / 255f, 1f); break;
			case "yellow": BLADE_COLOR = new Color(1f, 233f / 255f, 102f / 255f); break;
			case "red_2": BLADE_COLOR = new Color(1f, 102f / 255f, 102f / 255f); break;
			case "blue_2": BLADE_COLOR = new Color(138f / 255f, 102f / 255f, 1f); break;
			case "red_3": BLADE_COLOR = new Color(138f / 255f, 102f / 255f, 1f); break;
			case "pink": BLADE_COLOR = new Color(138f / 255f, 102f / 255f, 1f); break;
			default: BLADE_COLOR = Color.white; break;
		}
		
		// The hit sound goes into _soundList first and the wave sound second, so the two keep that
		// order in the list.
		AudioSource hitSound = null;
		if(weaponKind == "stick") hitSound = (Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.StickHit2Sound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
		else if(weaponKind == "blade") hitSound = (Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.BladeHit2Sound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
		hitSound.loop = false;
		_soundList.Add(hitSound);
		AudioSource waveSound = (Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.NearWeaponWaveSound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
		waveSound.loop = false;
		_soundList.Add(waveSound);
		
		_onShoot = false;
		// This runs after SHOOT_FREEZE_TIME is set, so the ratio changes only CD. _oldCD is taken
		// afterwards, so _cdRatio starts at 1 for this scaled value.
		CD.value *= _basicPlayer.NEAR_CD_RATIO.value;
		_oldCD = CD.value;
		_cdRatio = 1;
		_CDTimeLeft = new SafeFloat(0);
		_shootFreezeTimeLeft = 0;
		_attackTriggerTimeLeft = -0.1f;
		
		ConfigureAnimations();
	}
	
	public override void ConfigureAnimations(){
		// The shoot clip sits on layer 5 and is additive, so it plays over the run and standby
		// clips. Its speed tracks CD so that one swing fits one cooldown.
		_playerAnimation[STANDBY_SHOOT].layer = 5;
		_playerAnimation[STANDBY_SHOOT].speed = ANIMATION_CD / CD.value;
		_playerAnimation[STANDBY_SHOOT].blendMode = AnimationBlendMode.Additive;
		
		_playerAnimation[STANDBY_HIT].layer = 1;
		_playerAnimation[STANDBY_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[STANDBY_HIT].speed = 1.5f;
		_playerAnimation[RUN_HIT].layer = 1;
		_playerAnimation[RUN_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[RUN_HIT].speed = 2f;
		
		_playerAnimation[STANDBY_READY_WEAPON].layer = 2;
		_playerAnimation[STANDBY_READY_WEAPON].blendMode = AnimationBlendMode.Blend;
		_playerAnimation[RUN_READY_WEAPON].layer = 1;
		_playerAnimation[RUN_READY_WEAPON].blendMode = AnimationBlendMode.Additive;
		
		// Death uses the top layer and ClampForever, so the last frame of the death clip holds.
		_playerAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		_playerAnimation[DIE_ANI].layer = 10;
		_playerAnimation[DIE_ANI].blendMode = AnimationBlendMode.Blend;
		
		_flapEyeLeftTime = Random.value * MAX_FLAP_EYE_LEFT_TIME;
		
		// A new trailer is made on each call, including the one from ResetState, bound to the
		// WeaponTrail under the active player view.
		_weaponTrailer = new WeaponTrailer(_basicPlayer.GetActivePlayerView().GetComponentInChildren(typeof(WeaponTrail)) as WeaponTrail, _weaponTrialDeltaTime, _weaponTrialAnimationIncrement);
	}
	
	public override void UpdateState(){
		PlayerWithNear self = this;
		_weaponTrailer.UpdateTrail();
		// While a swing's freeze time runs and the player is not retreating, the base movement
		// update is skipped and the state is pinned to standby, unless the player is dead.
		if(_shootFreezeTimeLeft > 0 && !_basicPlayer.IsRetreating()){
			if(_currentState != CURRENT_STATE_DIE) _currentState = CURRENT_STATE_STANDBY;
		}else{
			base.UpdateState();
		}
		
		// In the level's action state, timers, attacks and animation all pause for the frame.
		if(MonoBasicLevel.levelManager.IsInActionState()){
			return;
		}else{
			if(_shootFreezeTimeLeft > 0) _shootFreezeTimeLeft -= Time.deltaTime;
			if(!MonoBasicLevel.levelManager.IsFinishedState()&&!_basicPlayer.IsIncapacitated()) self.UpdateAttack();
			// The state is pinned again because UpdateAttack may have just started a swing and set
			// a new freeze time.
			if(_shootFreezeTimeLeft > 0 && _currentState != CURRENT_STATE_DIE) _currentState = CURRENT_STATE_STANDBY;
			self.UpdateAnimation();
		}
	}
	
	/// <summary>
	/// Melee uses no ammo: it always reports one of one, and the resource calls do nothing.
	/// </summary>
	public override int GetAmmo() {return 1;}
	public override int GetMaxAmmo() {return 1;}
	public override void UpdateCurrentTotalAmmo(int a){}
	public override void RegainRatioResource(float a){}

	private void UpdateAnimation(){
		// While _isStopAnimation is set, no clip or face is changed.
		if(_isStopAnimation){
		}else if(_currentState == CURRENT_STATE_DIE){
			// The death clip and face are started only once; later frames see the clip playing and
			// leave it.
			if( !_playerAnimation.IsPlaying(DIE_ANI) ){
				_playerAnimation.Stop();
				bool played = _playerAnimation.Play(DIE_ANI);
				_basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC6);
			}
		}else{
			if(_currentState == CURRENT_STATE_STANDBY) _playerAnimation.CrossFade(STANDBY_ANI);
			else if(_currentState == CURRENT_STATE_WALK){
				if(_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))_playerAnimation.Stop(STANDBY_READY_WEAPON);
				_playerAnimation.CrossFade(RUN_ANI, 0f);
			}
			// Counts down to a random blink moment, then picks one of two faces; the low-frequency
			// chance chooses FaceOptionC3.
			if(_flapEyeLeftTime >= 0){
				_flapEyeLeftTime -= Time.deltaTime;
			}else{//眨眼
				_flapEyeLeftTime = Random.value * MAX_FLAP_EYE_LEFT_TIME;
				if(Random.value < FLAP_EYE_FREQUENCY_LOW) _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC3);
				else _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC2);
			}

			// While NPCs are attacking the player, the run clip plays at 2.5 and the face
			// switches; otherwise the run speed is 1.3 and a finished standby hit clip is stopped.
			if(_basicPlayer.HasAttackingNpcs()){		//determine RUN SPEED
				_playerAnimation[RUN_ANI].speed = 2.5f;
				_basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
			}else{
				_playerAnimation[RUN_ANI].speed = 1.3f;
				if(_playerAnimation.IsPlaying(STANDBY_HIT)) if(_playerAnimation[STANDBY_HIT].normalizedTime >= 1) _playerAnimation.Stop(STANDBY_HIT);
			}

			// Each new swing restarts the shoot clip at 0.02 s. UpdateState pins the state to
			// standby whenever the freeze time is positive, so the walk branch throws only if a
			// swing starts with no freeze time.
			if(_onShoot){
				if(_currentState == CURRENT_STATE_STANDBY){
					if(_playerAnimation.IsPlaying(STANDBY_SHOOT)) _playerAnimation[STANDBY_SHOOT].time = 0.02f;
					else{
						bool played = _playerAnimation.Play(STANDBY_SHOOT);
						_playerAnimation[STANDBY_SHOOT].time = 0.02f;
					}
				}else if(_currentState == CURRENT_STATE_WALK) throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
			// The clip keeps its cooldown-matched speed for the first 70% and then plays the rest
			// at normal speed.
			if(_playerAnimation.IsPlaying(STANDBY_SHOOT)){
				if(_playerAnimation[STANDBY_SHOOT].normalizedTime > 0.7f) _playerAnimation[STANDBY_SHOOT].speed = 1;
				else _playerAnimation[STANDBY_SHOOT].speed = ANIMATION_CD / CD.value;
			}
			
			if(_basicPlayer.IsHitPending()){
				if(_currentState == CURRENT_STATE_STANDBY){
					if( !_playerAnimation.IsPlaying(STANDBY_HIT) )
					{
						bool played = _playerAnimation.Play(STANDBY_HIT);
					}
					
				}else if(_currentState == CURRENT_STATE_WALK) 
				{
					if( !_playerAnimation.IsPlaying(RUN_HIT) )
					{
						bool played = _playerAnimation.Play(RUN_HIT);
					}
				}
				_basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
			}
			// The ready-weapon request is used up here whether or not a clip is started for it.
			if(_onReadyWeapon){
				_onReadyWeapon = false;
				if(_currentState == CURRENT_STATE_STANDBY){
					if( !_playerAnimation.IsPlaying(STANDBY_READY_WEAPON) )
					{
						bool played = _playerAnimation.Play(STANDBY_READY_WEAPON);
					}
				}else if(_currentState == CURRENT_STATE_WALK) 
				{
					if( !_playerAnimation.IsPlaying(RUN_READY_WEAPON) )
					{
						bool played = _playerAnimation.Play(RUN_READY_WEAPON);
						_playerAnimation[RUN_READY_WEAPON].time = 0.02f;
					}
				}
			}

		}
	}
	
	private void UpdateAttack(){
		PlayerWithNear self = this;
		// The cooldown does not count down while the player is dead or cannot attack.
		if(_currentState == CURRENT_STATE_DIE || !_basicPlayer.CanAttack()) return;
		_CDTimeLeft.value -= Time.deltaTime;
		_onShoot = false;

		IEnemyCounter controller = _basicPlayer.GetController();
		// A swing starts only when this controller counter equals GlobalVars.RetryLimitB, no
		// weapon-ready clip is pending, and the cooldown has run out. The freeze and trigger times
		// scale with _cdRatio.
		if(controller.GetCounter(_weaponControlID + 1) == GlobalVars.RetryLimitB 
		   && !_onReadyWeapon 
		   && _CDTimeLeft.value <= 0
		){
			_CDTimeLeft.value = CD.value;
			_shootFreezeTimeLeft = SHOOT_FREEZE_TIME.value*_cdRatio;
			_attackTriggerTimeLeft = ATTACK_TRIGGER_TIME.value*_cdRatio;
			_onShoot = true;
			_basicPlayer.ResetNearWeaponTime();
		}
		if(_attackTriggerTimeLeft >= 0){
			_attackTriggerTimeLeft -= Time.deltaTime;

			// The trail appears once 20% of the full trigger time has passed, and only when the
			// cooldown has not been shortened (_cdRatio at least 1). For example, with _oldCD 0.5
			// and SetCooldown(0.25), the ratio is 0.5 and no trail is drawn.
			if(_attackTriggerTimeLeft < ATTACK_TRIGGER_TIME.value*0.8f){
				if(!_weaponTrailer.IsShowing()) if(_cdRatio >= 1) _weaponTrailer.StartTrail(0.35f, 0.2f, BLADE_HEIGHT, BLADE_COLOR);
			}
			// The frame the trigger timer crosses zero is the moment the swing lands; everything
			// below runs once per swing.
			if(_attackTriggerTimeLeft < 0){
				_weaponTrailer.StopTrail();
				OnAttackTriggered();
				RefreshEffect();
				float randAngle = Random.Range(-SHOOT_RAND_ANGLE, SHOOT_RAND_ANGLE) * 0.017453292f;
				float viewAngle = randAngle*LevelConstants.FieldOfViewTangent;
				if(_basicPlayer.IsPlayer()){
					if(randAngle > 0){
						randAngle = Mathf.PI-randAngle;
						viewAngle = Mathf.PI-viewAngle;
					}else{
						randAngle = -Mathf.PI-randAngle;
						viewAngle = -Mathf.PI-viewAngle;
					}
				}
				// Queries a ring sector whose half-angle is converted from degrees to radians. Its
				// inner radius is ATTACK_INNER_FACTOR times ATTACK_RADIUS, and its outer radius is
				// ATTACK_RADIUS.
				List<IAttackerUnit> targets = CollisionManager.GetEntitiesInRing((IAttackerUnit)this, (ATTACK_HALF_DEGREE.value * 0.017453292f), ATTACK_INNER_FACTOR.value*ATTACK_RADIUS.value, ATTACK_RADIUS.value, EntityData.GetTargetTypes(_basicPlayer.IsSpecialType()));
				bool hitOwner = false;
				float dx = default(float);
				bool hitAny = false;
				// The critical hit is rolled once per swing and kept in _isCritical, which
				// GetAttackInfo reads, so every target of this swing shares the result.
				if(RollChance(CRITICAL_RATE.value))_isCritical = true;
				else _isCritical = false;
				bool hitNpc = false;
				for(int index=0; index<targets.Count; index++) if(index<MaxHitTargets){
					dx = targets[index].GetPosition().x-_playerTransform.position.x;
					// A target exactly level in x gets a side by default (-1 for the player, 1
					// otherwise), so IsMissed always receives a signed offset.
					if(dx == 0){
						if(_basicPlayer.IsPlayer()) dx = -1;
						else dx = 1;
					}
					if(IsMissed(dx, MAX_MISS_RATE.value) == false){
						hitAny = true;
						IAttackerUnit interacted = InteractiveManager.TryInteract((IAttackerUnit)this, targets[index], _interactiveType.ToArray());
						// A hit NPC whose hit force matches the eye NPC's counts as hitting the
						// owner, and that refills the eye HP once per swing.
						if(hitOwner == false && targets[index] is BaseNPC) if(_basicPlayer.GetEyeNPC() != null && (targets[index] as BaseNPC).GetHitForce() == _basicPlayer.GetEyeNPC().GetHitForce()) hitOwner = true;
						if(targets[index] is BaseNPC) hitNpc = true;
					}
				}
				if(hitNpc == true){
					OnHitNpc();
				}
				if(hitOwner == true) _basicPlayer.RegainEyeHPR();
				if(hitAny == true) _basicPlayer.OnHitSuccess();
				// The sword wave spawns 110 units ahead along x and travels at 1000, facing -x for
				// the player and +x otherwise. Its damage uses the same damage multiplier as
				// GetAttackInfo.
				if (Random.value < _bladeWaveRatio.value){
					float order = _basicPlayer.IsPlayer() ? -1 : 1;
					SwordWave sw = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnSwordWave(_playerTransform.position + new Vector3(WaveOffsetX * order, 0, 0), 
																									 WaveSpeed * order, 
																									_bladeWaveAddAtk.value * GetDamageMultiplier(),
																									_bladeWaveRange.value + _basicPlayer.EPL_RANGE_INC.value,
																									_hasMoreComboMoreAtk == true ? MonoBasicLevel.levelManager.GetUiPrimaryValue() : 0,//_hasMoreComboMoreAtk为真时剑波攻击力需要加连击伤害加成
																									 _basicPlayer,
	                                                                                                 _basicPlayer.GetHitForce(),
																									 _weaponID.value,
																									 this);
				}
				// A strike sound and a camera shake play whenever the query found any target, even
				// if every target was missed; an empty query plays the idle sound instead.
				if(targets.Count >0){//若打到物體，插入新hurt動作
					if(Random.value < 0.5f) PlaySound(SoundShoot); else PlaySound(WaveAttackIndex);
					self.ShakeCamera(false);
				}else PlaySound(IdleAttackIndex);

			}
		}
	}

	/// <summary>
	/// A reduced shake keeps the duration and scales the range by CameraShakeScale.
	/// </summary>
	private void ShakeCamera(bool reduced){
		if(reduced == false) MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
		else MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE*CameraShakeScale);
	}
	
	/// <summary>
	/// Clears all swing timers and the trail, then rebuilds the clip settings and the trailer
	/// through ConfigureAnimations.
	/// </summary>
	public override void ResetState(Vector3 birthPos, bool onGround){
		base.ResetState(birthPos, onGround);
		
		_CDTimeLeft.value = 0;
		_shootFreezeTimeLeft = 0;
		_attackTriggerTimeLeft = -0.1f;
		_weaponTrailer.StopTrail();
		ConfigureAnimations();
	}
	
	public override void RefreshAnimation(){
		PlayerWithNear self = this;
		base.RefreshAnimation();
		self.UpdateAnimation();
	}
	
	/// <summary>
	/// A reach that covers everything, shared by every instance of this state.
	/// </summary>
	public override int GetReach(){return 999999;}
	/// <summary>
	/// The damage starts from ATTACK. On a critical hit it is multiplied by 2 plus
	/// CRITICAL_DAMAGE_UP, and then by GetDamageMultiplier; for example, 100 with a 0.5 bonus gives
	/// 250 before the multiplier. The direction angle is measured in the x–z plane from the player
	/// to the target, and 2 or 1 marks whether the hit was critical.
	/// </summary>
	public override AttackData GetAttackInfo(IAttackerUnit attackTarget){
		Vector3 pox = attackTarget.GetPosition();
		float baseATK=ATTACK.value;
		int tempInt;
		if (_isCritical) {
			baseATK *= 2 + _basicPlayer.CRITICAL_DAMAGE_UP.value;
			tempInt=2;
		}else{
			tempInt=1;
		}

		baseATK *= GetDamageMultiplier();
		
		AttackData ad = new AttackData(GetNextCombo(), baseATK, GetHitDirection(attackTarget), true, 
		                               RETREAT_DISTANCE.value, Mathf.Atan2(pox.z-_playerTransform.position.z, pox.x-_playerTransform.position.x), 
		                               DataLogicV2.GetElementGroup(_weaponID.value), DataLogicV2.GetElementIndex(_weaponID.value), DataLogicV2.GetWeaponTypeIndex(_weaponID.value),0,0,tempInt
		                               );

		return DataLogicV2.ApplyAttackModifiers(ad);
	}

	public virtual int GetHitForce(){return 0;}

	/// <summary>
	/// _cdRatio compares the new cooldown with _oldCD, so later swings scale their freeze and
	/// trigger times by it. The shoot clip speed is updated right away to match.
	/// </summary>
	public override void SetCooldown(float v){
		CD.value = v;
		_playerAnimation[STANDBY_SHOOT].speed = ANIMATION_CD/CD.value;
		_cdRatio = v/_oldCD;
	}
	
	public override float GetCooldown(){
		return CD.value;
	}

	/// <summary>
	/// Clears only the swing-start flag; a swing whose trigger timer is already running still
	/// lands.
	/// </summary>
	public override void StopShooting(){
		_onShoot = false;
	}
}

/// <summary>
/// A weaponless state: level and weapon id are zero, there are no hit types, and ammo, cooldown and
/// resource calls are all no-ops or zero.
/// </summary>
[System.Serializable]	
public class PlayerWithNull : BasePlayerState{
	public PlayerWithNull(Animation animation, Transform transform, BasicPlayer player, int slot, int weaponIndex) : base(animation, transform, player, slot, 0, 0, weaponIndex, new int[0], new int[]{0}){
	}
	
	public override int GetAmmo(){return 0;}
	public override int GetMaxAmmo(){return 0;}
	public override void UpdateCurrentTotalAmmo(int a){}
	public override void RegainRatioResource(float v){}
	public override float GetCooldown(){return 0;}
	public override void SetCooldown(float v){}
}
