/*
 * Controls a character armed with a rocket launcher. The constructor turns weapon data and player
 * modifiers into stats, ammo capacity and cooldown, then sets up the animation layers. Each frame,
 * UpdateState holds the character in standby while a post-shot freeze runs. It then calls
 * UpdateShootControl to decide whether to fire, and UpdateAnimation to choose clips. A primary
 * shot costs ammo, or health when ammo is gone, and can queue two follow-up shots. Every shot
 * spawns an RPG arrow and a visual bullet. The flags _onShoot and _onReadyWeapon are set during
 * shooting and read by UpdateAnimation later in the same frame.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Combat;
[Serializable()]
public class PlayerWithRPG : BasePlayerState
{
	//animatin state
	protected bool _onShoot;

	protected Counter _ammo;
	/// <summary>
	/// Seconds until the next primary shot. UpdateShootControl lowers it every frame, even below
	/// zero, and UpdateCooldown lowers it only while it is positive.
	/// </summary>
	protected SafeFloat _CDTimeLeft;
	/// <summary>
	/// While this is positive, and the player is not retreating, UpdateState skips the base logic
	/// and keeps the state at standby.
	/// </summary>
	protected float _shootFreezeTimeLeft;

	#region Animation Name

	//for animation
	protected string STANDBY_ANI;
	protected string RUN_ANI;
	protected string STANDBY_SHOOT;
	protected string STANDBY_LOAD;
	protected string RUN_LOAD;
	protected string STANDBY_DROP;
	protected string STANDBY_HIT;
	protected string RUN_HIT;
	protected string STANDBY_READY_WEAPON;
	protected string RUN_READY_WEAPON;
	protected string DIE_ANI;

	#endregion

	//相机抖动参数 
	protected float CAMERA_SHAKE_TIME;
	protected float CAMERA_SHAKE_RANGE;

	//weapon spec
	protected SafeFloat CD;
	protected SafeFloat SHOOT_FREEZE_TIME;

	protected SafeFloat CRITICAL_RATE;
	protected SafeFloat MAX_MISS_RATE;
	protected SafeInt SHOOT_RAND_ANGLE; //random angle for shoot

	protected int SHOOT_POSITION_OFFSET_X;
	protected int SHOOT_POSITION_OFFSET_Y;

	/// <summary>
	/// SPEED_X is the arrow's horizontal speed. ATTACK_RADIUS is widened by the player's
	/// EPL_RANGE_INC at spawn time.
	/// </summary>
	protected SafeFloat SPEED_X,ATTACK_RADIUS;

	//ret基础撞击数据;
	protected SafeFloat RETREAT_MAX, RETREAT_MIN;
	protected SafeFloat ATTACK_MIN;

	/// <summary>
	/// Set to 110 in the constructor. It is the arrow's spawn offset, the largest xz distance at
	/// which a target counts as hit at once, and, halved, how far behind the player a target may
	/// lie.
	/// </summary>
	protected float RPG_SHIFT;//火箭筒发射移动距离

	/// <summary>
	/// Counts trigger pulls made with no ammo while health cannot pay. At zero the player switches
	/// to fists and the count goes back to DefaultFistDelay.
	/// </summary>
	protected int _changeToFistTimeLeft;
	private float _oldCD;
	/// <summary>
	/// The current CD divided by _oldCD. It scales the post-shot freeze time.
	/// </summary>
	private float _cdRatio;


	public PlayerWithRPG (Animation _pa, Transform _pt,BasicPlayer p,GameObject Hand,int id,int wlv,int pgv, int wid, int[] Precord, int[] Wrecord) : 
		base( _pa,  _pt,  p, id, wlv, pgv,  wid, Precord,  Wrecord)
	{
		STANDBY_ANI = WeaponGeneralLogicV2.getStandby_Ani (wid);
		RUN_ANI = WeaponGeneralLogicV2.getRun_Ani (wid);
		STANDBY_SHOOT = WeaponGeneralLogicV2.getStandby_Shoot (wid);
		STANDBY_LOAD = WeaponGeneralLogicV2.getStandby_Load (wid);
		RUN_LOAD = WeaponGeneralLogicV2.getRun_Load (wid);
		STANDBY_HIT = WeaponGeneralLogicV2.getStandby_Hit (wid);
		RUN_HIT = WeaponGeneralLogicV2.getRun_Hit (wid);
		STANDBY_READY_WEAPON = WeaponGeneralLogicV2.getStandby_ReadyWeapon (wid);
		RUN_READY_WEAPON = WeaponGeneralLogicV2.getRun_ReadyWeapon (wid);
		DIE_ANI = WeaponGeneralLogicV2.getDie_Ani ();

		// The cooldown is the reciprocal of attacks per second; for example, 0.5 attacks per
		// second gives 2 seconds.
		CD = new SafeFloat(1f / WeaponGeneralLogicV2.GetAttackSpeedPerSecond(wid,wlv));
		SHOOT_FREEZE_TIME = new SafeFloat(WeaponGeneralLogicV2.getShoot_Freeze_Time (wid));
		CRITICAL_RATE = new SafeFloat(WeaponGeneralLogicV2.getCriticalRate (wid));
		MAX_MISS_RATE = new SafeFloat(WeaponGeneralLogicV2.getMax_Miss_Rate(wid));
		// Spread shrinks by the player's accuracy ratio and is then cut to an integer; for
		// example, 10 degrees with a ratio of 0.25 gives 7.5, which becomes 7.
		SHOOT_RAND_ANGLE = new  SafeInt((int)(WeaponGeneralLogicV2.getShootRandAngle(wid) * (1-p.ACCURATE_ANGLE_DOWN_RATIO.value)));
		SPEED_X = new SafeFloat(WeaponGeneralLogicV2.getSpeed_X (wid));
		ATTACK_RADIUS =  new SafeFloat(WeaponGeneralLogicV2.getAttack_Radius (wid));
		ATTACK_MIN = new SafeFloat (WeaponGeneralLogicV2.getATTACK_MIN(wid));
		SHOOT_POSITION_OFFSET_X = (int)WeaponGeneralLogicDataV2.GetShootPositionOffset (wid).x;
		SHOOT_POSITION_OFFSET_Y = (int)WeaponGeneralLogicDataV2.GetShootPositionOffset (wid).y;

		CAMERA_SHAKE_TIME =  WeaponGeneralLogicDataV2.GetCameraShakeTime(wid);
		CAMERA_SHAKE_RANGE =  BasicCamera.DefaultSmoothing * WeaponGeneralLogicDataV2.GetCameraShakeRange(wid);
		RPG_SHIFT = 110;

		// RETREAT_MAX is (weapon value + _retreatUp) * (1 + RETREAT_UP); for example, (100 + 20) *
		// 1.5 = 180. RETREAT_MIN is the weapon's value used as a fraction of that, so 0.5 gives
		// 90.
		RETREAT_MAX = new SafeFloat((WeaponGeneralLogicV2.getRETREAT_MAX(wid)+_retreatUp.value) * (1f + _basicPlayer.RETREAT_UP.value));
		RETREAT_MIN = new SafeFloat(WeaponGeneralLogicV2.getRETREAT_MIN(wid) * RETREAT_MAX.value) ;


		_onShoot = false;

		//first , bind RPG
		_gunFirer = new GunFirer(PlayerData.RPG_prefab,Hand,1);


		// Capacity is MAX_AMMO * (1 + AMO_RATIO + RPG master ratio). The added 0.001 keeps a
		// result such as 12.9999 from being cut down to 12 instead of 13.
		_ammo = new Counter((int)(MAX_AMMO.value * (1f + _basicPlayer.AMO_RATIO.value+_basicPlayer.RPG_MASTER_AMMO_UP_RATIO.value) + 0.001f));

		//add a rpg skill ,aotu add cd 
		CD.value = Mathf.Max (0.05f, (1 - _basicPlayer.RPG_MASTER_SPEED_UP_RATIO.value) * CD.value);

		_CDTimeLeft =new SafeFloat(0);
		_shootFreezeTimeLeft = 0;

		// Captures CD after the RPG speed-up, which has a floor of 0.05 s; for example, 2 s with a
		// ratio of 0.3 becomes 1.4 s. SetCooldown later measures every new cooldown against this
		// value.
		_oldCD = CD.value;
		_cdRatio = 1f;

		_changeToFistTimeLeft = DefaultFistDelay;
		// Needs the clip names above, so it must run after they are assigned.
		ConfigureAnimations ();
	}

	[NonSerialized]
	static protected int DefaultFistDelay = 3;
	/// <summary>
	/// Shoot and load clips go additively on layer 2 over the base standby and run clips, and hit
	/// clips on layer 1. The death clip sits on layer 10 and clamps on its last frame. Called again
	/// by ResetState. It also gives the eye-blink timer a random start.
	/// </summary>
	override public void ConfigureAnimations(){
		
		_playerAnimation[STANDBY_SHOOT].layer = 2;
		_playerAnimation[STANDBY_SHOOT].blendMode = AnimationBlendMode.Additive;

		//rpg 专用换弹动画
		_playerAnimation[STANDBY_LOAD].layer = 2;
		_playerAnimation[STANDBY_LOAD].blendMode = AnimationBlendMode.Additive;

		//rpg 专用换弹动画
		_playerAnimation[RUN_LOAD].layer = 2;
		_playerAnimation[RUN_LOAD].blendMode = AnimationBlendMode.Additive;


		//受伤动画
		_playerAnimation[STANDBY_HIT].layer = 1;
		_playerAnimation[STANDBY_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation [STANDBY_HIT].speed = 1.5f;

		_playerAnimation[RUN_HIT].layer = 1;
		_playerAnimation[RUN_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation [RUN_HIT].speed = 2.0f;

		_playerAnimation[STANDBY_READY_WEAPON].layer = 4;
		_playerAnimation[STANDBY_READY_WEAPON].blendMode = AnimationBlendMode.Blend;
		_playerAnimation[RUN_READY_WEAPON].layer = 1;
		_playerAnimation[RUN_READY_WEAPON].blendMode = AnimationBlendMode.Additive;


		//死亡动画 
		_playerAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		_playerAnimation[DIE_ANI].layer = 10;
		_playerAnimation[DIE_ANI].blendMode = AnimationBlendMode.Blend;

		_flapEyeLeftTime = UnityEngine.Random.value* BasePlayerState.MAX_FLAP_EYE_LEFT_TIME;
	}

	/// <summary>
	/// The freeze skips base.UpdateState, so movement input cannot change the state until the
	/// freeze runs out or a retreat begins.
	/// </summary>
	override public void UpdateState(){

		if(_shootFreezeTimeLeft > 0 && !_basicPlayer.IsRetreating()){
			if(_currentState != BasePlayerState.CURRENT_STATE_DIE)_currentState = BasePlayerState.CURRENT_STATE_STANDBY;
		}
		else
			base.UpdateState ();

		// When the level is finished, the method returns before shooting, animation and effect
		// updates, so these stop.
		if(MonoBasicLevel.levelManager.IsFinishedState ()) {
			return;

		}
		if(_shootFreezeTimeLeft > 0) 
			_shootFreezeTimeLeft -= Time.deltaTime;
		
		if(!MonoBasicLevel.levelManager.IsFinishedState() && !_basicPlayer.IsIncapacitated())
			UpdateShootControl ();
		
		// UpdateShootControl may have just started a freeze, so standby is forced again.
		// UpdateAnimation then never sees a walking state together with _onShoot, a combination it
		// throws on.
		if(_shootFreezeTimeLeft > 0) 
			if (_currentState != BasePlayerState.CURRENT_STATE_DIE)
				_currentState = BasePlayerState.CURRENT_STATE_STANDBY;
		UpdateAnimation();
		_gunFirer.UpdateEffects ();
	}

	/// <summary>
	/// These four members pass straight through to the ammo Counter.
	/// </summary>
	override public int GetAmmo(){return _ammo.GetCount();}
	override public int GetMaxAmmo(){return _ammo.GetMax();}
	override public void UpdateCurrentTotalAmmo(int newLeft){ _ammo.Add(newLeft);}
	override public void RegainRatioResource( float a){_ammo.AddRatio(a);}


	/////// 动画/声音相关函数
	private void UpdateAnimation(){
		// When set, no clip changes, face changes or ready-weapon handling happen.
		if (_isStopAnimation) 
			return;

		// Stops every other clip once, then plays the death clip and returns, so no later
		// animation logic runs while dead.
		if (_currentState == BasePlayerState.CURRENT_STATE_DIE) {
			if (!_playerAnimation.IsPlaying (DIE_ANI)) {
				_playerAnimation.Stop ();
				_playerAnimation.Play (DIE_ANI);
				_basicPlayer.GetFaceManager ().SetFace (CharacterFaceData.FaceOptionC6);
			}
			return;
		}

		if(_currentState == BasePlayerState.CURRENT_STATE_STANDBY)
			_playerAnimation.CrossFade (STANDBY_ANI);
		else if(_currentState == BasePlayerState.CURRENT_STATE_WALK){
			// The standby ready-weapon clip sits on higher layer 4, so it is stopped when walking
			// starts.
			if(_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))_playerAnimation.Stop(STANDBY_READY_WEAPON);
			_playerAnimation.CrossFade (RUN_ANI,0f);

		}

		// Counts down, then picks a new random delay and shows face C3 with probability
		// FLAP_EYE_FREQUENCY_LOW, or C2 otherwise.
		if(_flapEyeLeftTime >=0)
			_flapEyeLeftTime -= Time.deltaTime;
		else{
			_flapEyeLeftTime =UnityEngine.Random.value* BasePlayerState.MAX_FLAP_EYE_LEFT_TIME;
			if(UnityEngine.Random.value < BasePlayerState.FLAP_EYE_FREQUENCY_LOW)
				_basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC3);
			else
				_basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC2);
		}
		// Under NPC attack, the run clip plays at 2.5x and the face shows C5. Otherwise the run
		// speed returns to 1.3x and a finished standby hit clip is stopped.
		if(_basicPlayer.HasAttackingNpcs())
		{
			_playerAnimation[RUN_ANI].speed = 2.5f;
			_basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
		}
		else
		{
			_playerAnimation[RUN_ANI].speed = 1.3f;
			if(_playerAnimation.IsPlaying(STANDBY_HIT))
				if(_playerAnimation[STANDBY_HIT].normalizedTime >= 1)
					_playerAnimation.Stop(STANDBY_HIT);

		}

		// Restarts the shoot clip by rewinding it when it is already playing, so rapid shots do
		// not stack.
		if(_onShoot)
			if(_currentState == BasePlayerState.CURRENT_STATE_STANDBY){
				if(_playerAnimation.IsPlaying(STANDBY_SHOOT))
					_playerAnimation[STANDBY_SHOOT].time = 0;
				else
					_playerAnimation.Play(STANDBY_SHOOT);
			}
			else if(_currentState == BasePlayerState.CURRENT_STATE_WALK)
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		//if NotPlaySHOOT  playRolad
		if(_playerAnimation.IsPlaying(STANDBY_SHOOT))
			if(_playerAnimation[STANDBY_SHOOT].normalizedTime > 0.95)
			{
				// Past 95% of the shoot clip, the reload clip follows, starting 0.02 s in.
				_playerAnimation.Stop(STANDBY_SHOOT);
				_playerAnimation.Play(STANDBY_LOAD);
				_playerAnimation [STANDBY_LOAD].time = 0.02f;
			}

		if(_basicPlayer.IsHitPending ()) 
		{
			if(_currentState == BasePlayerState.CURRENT_STATE_STANDBY){
				if(!_playerAnimation.IsPlaying(STANDBY_HIT))_playerAnimation.Play(STANDBY_HIT);
			}
			else if(_currentState == BasePlayerState.CURRENT_STATE_WALK){
				if(!_playerAnimation.IsPlaying(RUN_HIT))
					_playerAnimation.Play(RUN_HIT);
			}
			_basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);

		}
		// Consumed once, so each shot triggers the ready-weapon clip for the current state only
		// one time.
		if (_onReadyWeapon) {
			_onReadyWeapon = false;
			if (_currentState == BasePlayerState.CURRENT_STATE_STANDBY) {
				if (!_playerAnimation.IsPlaying (STANDBY_READY_WEAPON)) {
					bool cool = _playerAnimation.Play (STANDBY_READY_WEAPON);
				}
			} else if (_currentState == BasePlayerState.CURRENT_STATE_WALK) {
				if (!_playerAnimation.IsPlaying (RUN_READY_WEAPON)) {
					bool shit = _playerAnimation.Play (RUN_READY_WEAPON);
				}
			}
		}
	}






	///	对射击产生控制（动画，音效等）
	private void UpdateShootControl(){


		// Firing is blocked while dead or while the player cannot attack.
		if(_currentState == BasePlayerState.CURRENT_STATE_DIE)return;

		if(!_basicPlayer.CanAttack ())return ;

		//前置每每帧加时间
		if(_LeftBulletNum >0)
			_currentBulletTime += Time.deltaTime;

		_CDTimeLeft.value -= Time.deltaTime;
		//float 比较不能使用 == < ，严格比较应该大于等于，相当于设置一个上界，这样就能避免输入连发问题了

		_onShoot = false;
		//判断可以推出的条件 认为发射条件里面枪是否在转换 是一条关键标
		IEnemyCounter it = _basicPlayer.GetController();
		// A follow-up shot is due when any remain queued and TRIPE_FIRE_DELAY has passed since the
		// last shot.
		bool onShoot = (_LeftBulletNum >0 && _currentBulletTime >= TRIPE_FIRE_DELAY );

		// Out of ammo only when ammo is not infinite, the counter is not positive, and health
		// cannot pay for a shot: either the health-to-ammo rate is zero or below, or one shot's
		// health cost (max HP / 100 / max ammo / rate) is at least the current HP. Example: max HP
		// 1000, max ammo 10, rate 1 gives a cost of 1.
		bool ammoEmpty = _ammoInfinite == false && _ammo.IsEmpty() && (_basicPlayer.HP_TO_AMMO_RATE.value <= 0 || _basicPlayer.GetMaxHp() / 100f / _ammo.GetMax() / _basicPlayer.HP_TO_AMMO_RATE.value >= _basicPlayer.GetCurrentHp());

		// The && operators bind before ||. A due follow-up therefore fires without any cooldown
		// check, while a primary shot needs the controller counter to equal
		// GlobalVars.RetryLimitB, the cooldown to have run out and no pending ready-weapon flag.
		if( onShoot || it.GetCounter(_weaponControlID+1) == GlobalVars.RetryLimitB  && _CDTimeLeft.value <=0 && _onReadyWeapon == false) 
		{//先计算实际攻击量
			// A primary shot with no ammo and no health to pay plays the empty sounds and returns
			// before any cooldown is set. Only when health can never pay, because the rate is zero
			// or below, does this count toward the fist switch.
			if (ammoEmpty && onShoot == false) { 
				PlaySound(BasePlayerState.SoundEmpty);
				_basicPlayer.GetCvManager().PlayAmmoEmptySound();
				if (_basicPlayer.HP_TO_AMMO_RATE.value <= 0) {
					if ( --_changeToFistTimeLeft <= 0) {
						_basicPlayer.SwitchToFist();
						_changeToFistTimeLeft =  DefaultFistDelay;
					}
				}
				return;
			}
			
			float ShootDamage =0 ;
			
			if(!onShoot){
				
				// Primary shot: the cooldown includes the reload clip length; for example, 1.4 s +
				// 0.6 s = 2.0 s. The freeze scales with _cdRatio.
				ShootDamage =  ATTACK.value * _basicPlayer.RPG_BLASTWAVE_DAMAGE_RATIO.value; 
				_CDTimeLeft.value = CD.value + _playerAnimation[STANDBY_LOAD].length;
				_shootFreezeTimeLeft = SHOOT_FREEZE_TIME.value * _cdRatio;
				if (_ammo.IsEmpty() && !_ammoInfinite) {
					// With no ammo, health pays the same cost used in the ammoEmpty test; for
					// example, max HP 1000, max ammo 10 and rate 1 cost 1 HP.
					_basicPlayer.ConsumeHp(_basicPlayer.HP_TO_AMMO_RATE.value <= 0 ? 0 : _basicPlayer.GetMaxHp() / 100f / _ammo.GetMax() / _basicPlayer.HP_TO_AMMO_RATE.value);
					_basicPlayer.PlayAmmoEffect(3, 5);
				} else {
					_ammo.Decrease(_ammoInfinite ? 0 : 1);
					OnAmmoConsumed();
				}
				_onShoot = true;
				// A positive triple-bullet ratio queues two follow-ups, which this method fires on
				// later frames.
				if (_tripleBulletDamageRatio.value > 0)
					_LeftBulletNum = 2;
				else
					_LeftBulletNum = 0;
			}
			else 
			{
				// Follow-ups pass zero as the last SpawnRpgShot argument and use up one queued
				// shot.
				ShootDamage = 0;
				_LeftBulletNum  -- ;
			}
			// Resetting here makes each follow-up wait a full TRIPE_FIRE_DELAY after the previous
			// shot.
			_currentBulletTime = 0;


			
			PlaySound(BasePlayerState.SoundShoot);
			
			//First Set Relatived Miss-Rate
			//计算散步
			float angle = UnityEngine.Random.Range(-SHOOT_RAND_ANGLE.value,SHOOT_RAND_ANGLE.value) * Mathf.Deg2Rad ;
			

			float angleInWorld = angle * LevelConstants.FieldOfViewTangent;//子弹路径减少比率 越小表示越深 1是直线

			// For IsPlayer the shot faces -x, so the spread is mirrored around pi; for example,
			// +0.1 rad becomes pi - 0.1, and -0.1 becomes -pi + 0.1.
			if (_basicPlayer.IsPlayer () && angle > 0)
			{
				angle = Mathf.PI - angle;
				angleInWorld = Mathf.PI - angleInWorld;
			}
			else if(_basicPlayer.IsPlayer () &&  angle <= 0)
			{
				angle = -Mathf.PI - angle;
				angleInWorld = -Mathf.PI - angleInWorld;
			}

			IAttackerUnit Tile_shoot_on = CollisionManager.FindNearestAhead (this, angle, EntityData.GetTargetTypes (_basicPlayer.IsSpecialType()));
			//calc Cast Range
			float Range_X = GlobalVars.GetScreenWidthForAspect() *  2f ;
			// The default reach is twice the screen width, and negative for IsPlayer, matching the
			// -x direction.
			if(_basicPlayer.IsPlayer ())Range_X = -Range_X;
			Vector3 poisitionInWorld = new Vector3();
			poisitionInWorld = _playerTransform.position;
			poisitionInWorld.x += Mathf.Abs(Range_X) *  Mathf.Cos(angle) ;
			poisitionInWorld.z += Mathf.Abs(Range_X)*   Mathf.Sin(angle);
			poisitionInWorld.y = poisitionInWorld.z * LevelConstants.FieldOfViewTangent;//推远半径划分判定位置
			
			// The far point along the spread angle becomes an offset from the player, which
			// CreateBullet uses as the bullet target.
			poisitionInWorld -= _playerTransform.position;
			Vector3 HitPoints =  _basicPlayer.GetPosition();

			HitPoints.x +=  Range_X;
			
			// A found target replaces the default hit point only if it does not lie past that
			// point in the firing direction.
			if(!RuntimeServices.EqualityOperator(Tile_shoot_on, null) 
			   && 
			    (
			     (_basicPlayer.IsPlayer () && Tile_shoot_on.GetPosition().x >= HitPoints.x) 
			     ||(!_basicPlayer.IsPlayer () && Tile_shoot_on.GetPosition().x <= HitPoints.x)
			   	)
			   )
				HitPoints= Tile_shoot_on.GetPosition();

			// A target more than RPG_SHIFT away in the xz plane is dropped, and so is one more
			// than half of RPG_SHIFT behind the player; for example, with the player at x = 0, a
			// target at x = 60 is dropped.
			if(Vector2.Distance(new Vector2(_playerTransform.position.x,_playerTransform.position.z),
			                    new Vector2(HitPoints.x,HitPoints.z)) > RPG_SHIFT)
				Tile_shoot_on = null;
			
			if(_basicPlayer.IsPlayer()){
				if(HitPoints.x > _playerTransform.position.x + RPG_SHIFT *  .5f)
					Tile_shoot_on = null;
			}
			else if(HitPoints.x < _playerTransform.position.x - RPG_SHIFT *  .5f)
				Tile_shoot_on = null;


			///=============判断是否触碰物体===============
			bool isTileCast = false;
			// True only when a target survived the range checks above.
			if(Tile_shoot_on != null)isTileCast = true;

			SpawnRpgShot(isTileCast, ShootDamage);	

			//产生粒子效果:)
			MonoBasicLevel.levelManager.GetParticleManager().AddRPGSmokeEffect(_playerTransform.position,_basicPlayer.IsPlayer());
			CreateBullet(poisitionInWorld, _basicPlayer.IsPlayer());
			// Blocks primary shots until UpdateAnimation clears it. It stays set while animation
			// is stopped or the character is dead.
			_onReadyWeapon = true;
		}
	}

	private void CreateBullet(Vector3 pos, bool isRight){
		float x = _playerTransform.position.x;
		float y = _playerTransform.position.y;
		float z = _playerTransform.position.z;
		// The muzzle offset is mirrored in x to follow the facing; the y offset is applied
		// unchanged.
		if(_basicPlayer.IsPlayer ())x -= SHOOT_POSITION_OFFSET_X;
		else x += SHOOT_POSITION_OFFSET_X;
		y += SHOOT_POSITION_OFFSET_Y;
		_gunFirer.Fire(x,y,z,1,0, pos,isRight);

		MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME,CAMERA_SHAKE_RANGE);
	}

	/// <summary>
	/// Clears queued follow-ups, the shot timer and the freeze, then applies the animation setup
	/// again. The remaining cooldown is left as it is.
	/// </summary>
	override public void ResetState(Vector3 pos,bool isRight){
		base.ResetState (pos, isRight);
		_LeftBulletNum = 0;
		_currentBulletTime = 0;
		_shootFreezeTimeLeft = 0;
		ConfigureAnimations ();
		_gunFirer.ResetPositions ();
	}


	override public void RefreshAnimation(){
		base.RefreshAnimation ();
		UpdateAnimation ();
	}
	/// <summary>
	/// Lowers the cooldown only while it is positive, and also advances the gun effects.
	/// </summary>
	override public void UpdateCooldown () {
		if(_CDTimeLeft.value > 0) 
			_CDTimeLeft.value -= Time.deltaTime;
		base.UpdateCooldown ();
		_gunFirer.UpdateEffects ();
	}

	/// <summary>
	/// Damage and minimum retreat damage scale by the triple-bullet ratio when it is positive; for
	/// example, ATTACK 200 with a ratio of 0.6 gives 120. The arrow spawns RPG_SHIFT units ahead in
	/// the facing direction.
	/// </summary>
	virtual public void SpawnRpgShot(bool isTileCast,float damage){

		int E_HP = ATTACK.value;
		float burstDamage = E_HP * (_tripleBulletDamageRatio.value <= 0? 1 : _tripleBulletDamageRatio.value);
		float minRetDamage = ATTACK_MIN.value * (_tripleBulletDamageRatio.value <= 0? 1 : _tripleBulletDamageRatio.value);

		int direct = _basicPlayer.IsPlayer () ? -1 : 1;

		MonoBasicLevel.levelManager.GetDynamicObjectManager ().SpawnRpgArrow (
			_playerTransform.position + new Vector3(RPG_SHIFT * direct,0,0),
			SPEED_X.value * direct,
			burstDamage ,
			CRITICAL_RATE.value , 
			ATTACK_RADIUS.value + _basicPlayer.EPL_RANGE_INC.value,
			RETREAT_MAX.value,
			RETREAT_MIN.value,
			minRetDamage,
			isTileCast,
			_basicPlayer,
			_basicPlayer.GetHitForce(),
			_weaponID.value,
			this,true,
			damage
		);
	}

	/// <summary>
	/// The ratio is always measured against the cooldown from the constructor; for example, old 1.4
	/// s and new 0.7 s give 0.5, which halves the freeze.
	/// </summary>
	override public void SetCooldown(float newCD) {
		CD.value = newCD;
		_cdRatio = newCD / _oldCD;
	}
	override public float GetCooldown(){
		return CD.value;
	}


	override public void StopShooting(){
		// UpdateShootControl also clears this flag at the start of every call.
		_onShoot = false;
	}
}
