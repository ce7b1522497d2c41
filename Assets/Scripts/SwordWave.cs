/*
 * Implements a player-launched wave that slides along x at a fixed speed for the time it needs to
 * cover attackRange, striking targets it passes. The constructor derives a tier from bladeLevel,
 * which picks both the mesh's UV quad and the trail colour, then builds the fade flasher and
 * sounds and plays the launch sound. Each frame, UpdateState moves the wave; every AttackInterval
 * seconds it also collects blockers along its path and applies the interaction to each entity ID
 * not hit before. UpdateView widens the trail, then fades its tint, then runs the closing flash as
 * _time counts down. GetAttackInfo gives a fixed attack value with knockback pointing from the
 * wave to the receiver, credited to the owning player.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Combat;

[Serializable]
public class SwordWave : BaseDynamicObject, IAttackInfo {
	protected static int SwordWaveKind = DynamicObjectData.ObjectIdEntry41;
	
	static protected float AttackInterval = 0.05f;
	static protected float MaxRange = 100.0f;
	static protected float KnockbackForce = 10.0f;
	
	protected Vector3 _startPos;
	
	protected bool _isToBeDestroyed;

	protected float _speedX;
	protected float _time;
	
	protected float _attackCD;
	
	protected float _attackValue;
	protected float _attackRange;

	protected BasicPlayer _playerOwner;
	protected int _weaponID;
	
	protected BasePlayerState _playerState;
	
	/// <summary>
	/// IDs of entities already struck; each ID is hit at most once per wave.
	/// </summary>
	protected HashSet<int> _hittedList;
	
	/// <summary>
	/// Static, so every wave shares it; it is filled on first construction, and only slot 0 is set.
	/// </summary>
	protected static Material[] SkinMaterials;

	static private Vector2[] TEXTURE_LIST = new Vector2[] {	new Vector2 (0.66796875f, 0.5703125f),	new Vector2 (1.0f, 1.0f),	new Vector2 (1.0f, 0.5703125f),	new Vector2 (0.66796875f, 1.0f),
															new Vector2 (0.33398438f, 0.5703125f),	new Vector2 (0.6660156f, 1.0f),	new Vector2 (0.6660156f, 0.5703125f),	new Vector2 (0.33398438f, 1.0f),
															new Vector2 (0.0f, 0.13867188f), 	new Vector2 (0.33203125f , 0.5683594f), 	new Vector2 (0.33203125f, 0.13867188f), 	new Vector2 (0.0f , 0.5683594f),
															new Vector2 (0.0f, 0.5703125f),	new Vector2 (0.33203125f, 1.0f), 	new Vector2 (0.33203125f, 0.5703125f), 	new Vector2 (0.0f , 1.0f) };

	static private Color[] SWORD_WAVE_COLOR = new Color[] {	new Color (24.0f / 255.0f, 128.0f / 255.0f, 253.0f / 255.0f, 1.0f), new Color (254.0f / 255.0f, 212.0f / 255.0f, 59.0f / 255.0f, 1.0f), 
															new Color (254.0f / 255.0f, 63.0f / 255.0f, 23.0f / 255.0f, 1.0f), 	new Color (75.0f / 255.0f, 48.0f / 255.0f, 131.0f / 255.0f, 1.0f)};

	protected Flasher _fadeOutFlasher; 
	static protected Color FadeOutColor = new Color(1.0f, 1.0f, 1.0f, 0.1f);
	static protected float FadeOutTime = 0.04f;
	static protected float FadeOutHoldTime = 1.0f;
	static protected float FadeOutSpeed;

	static protected int FadeOutCount = 1;

	protected AudioSource _createSound;
	protected AudioSource _hitSound;

	private BladeTrail _bladeTrail;
	private float _lastingTime;
	static protected float BLADE_TRAIL_START_WIDTH = 20.0f;
	static protected float BLADE_TRAIL_END_WIDTH = 140.0f;

	static protected float INCREASE_TIME_PERCENT = 0.7f;
	private float _increaseTrailTime;

	static protected float FADE_START_TIME = 0.6f;
	private float _trailFadeTime;

	static protected Color MAX_TRAIL_COLOR = new Color(1.0f, 1.0f, 1.0f, 0.52156866f);
	static protected Color MIN_TRAIL_COLOR = new Color(1.0f, 1.0f, 1.0f, 0.00f);

	public SwordWave (GameObject thisObj, Vector3 startPos,
	              int posiY, float speedX, float attackValue, float attackRange, float bladeLevel, BasicPlayer playerOwner, int weaponID, BasePlayerState playerState)
			: base(thisObj, SwordWaveKind, (int)startPos.x, (int)startPos.z, posiY, false) {

		_startPos = startPos;
		
		_speedX = speedX;
		// Lifetime is the time needed to cover attackRange at |speedX|. For example, 300 units at
		// -600 per second gives 0.5 s. The trail thresholds below are fractions of this lifetime.
		_lastingTime = Mathf.Abs (attackRange / speedX);
		_time = _lastingTime;
		// With a 0.5 s life, the trail widens while more than 0.15 s remain and fades once 0.2 s
		// or less remain.
		_increaseTrailTime = _lastingTime * (1.0f - INCREASE_TIME_PERCENT);
		_trailFadeTime = _lastingTime * (1.0f - FADE_START_TIME);

		_attackValue = attackValue;
		_attackRange = attackRange;
		_playerOwner = playerOwner;
		_weaponID = weaponID;
		_playerState = playerState;
		
		_dynamicObjTransform.position = startPos;
		
		_isToBeDestroyed = false;
		
		// Mirrors the mesh on z for waves moving toward negative x or standing still.
		if (_speedX <= 0) {
			_dynamicObjTransform.localScale = new Vector3 (_dynamicObjTransform.localScale.x, _dynamicObjTransform.localScale.y, -_dynamicObjTransform.localScale.z);
		}
		
		_hittedList = new HashSet<int>();

		if (SkinMaterials == null) {
			SkinMaterials = new Material[BasePlayerState.WEAPON_LIST.Length];
			SkinMaterials[0] = _dynamicObjTransform.Find ("SwordWaveSkin").renderer.material as Material;
		}

		// The tier (0 to 3) selects four consecutive entries of TEXTURE_LIST and the matching
		// SWORD_WAVE_COLOR entry; tier 1, for example, uses entries 4 to 7.
		int blade_texture_id = GetFrameIndex ((int)bladeLevel);
		Mesh swordMesh = ((MeshFilter)_dynamicObjTransform.Find ("SwordWaveSkin").GetComponent (typeof(MeshFilter))).mesh; 
		Vector2[] uv = new Vector2[4];
		for (int count = 0; count < 4; count++) {
			uv [count] = TEXTURE_LIST [blade_texture_id * 4 + count];
		}
		swordMesh.uv = uv;

		_attackCD = 0.0f;
		
		_fadeOutFlasher = new Flasher (_dynamicObjTransform.Find ("SwordWaveSkin").renderer, 
		                               FadeOutColor, 
		                               FadeOutTime, 
		                               FadeOutHoldTime, 
		                               FadeOutSpeed, 
		                               Flasher.ColorFlag);

		_createSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate (AssetBundleDataV2.LoadAsset (AudioData.FlySwordNearAttackSound) as GameObject)).GetComponent(typeof(AudioSource));
		_createSound.loop = false;

		_hitSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate (AssetBundleDataV2.LoadAsset (AudioData.FlySwordFarAttackElectSound) as GameObject)).GetComponent(typeof(AudioSource));
		_hitSound.loop = false;

		_bladeTrail = (BladeTrail)_dynamicObjTransform.Find ("SwordWaveSkin/BladeTrail").gameObject.GetComponent(typeof(BladeTrail));
		
		_bladeTrail.TrailWidth = BLADE_TRAIL_START_WIDTH;
		_bladeTrail.TrailColor = SWORD_WAVE_COLOR [blade_texture_id];
		_bladeTrail.renderer.materials[0].renderQueue = ParticleData.PARTICLE_RENDER_QUEUE;

		if (! AudioGeneralLogicV2.IsSoundMuted ()) {
			_createSound.Play ();
		}
	}

	/// <summary>
	/// Compares the value against WEAPON_LIST[1], [2] and [3] in turn: up to [1] gives 0, up to [2]
	/// gives 1, up to [3] gives 2, and anything larger gives 3.
	/// </summary>
	protected virtual int GetFrameIndex (int weaponID) {
		if (weaponID <= BasePlayerState.WEAPON_LIST[3]) {
			if (weaponID <= BasePlayerState.WEAPON_LIST[2]) {
				if (weaponID <= BasePlayerState.WEAPON_LIST[1]) {
					return 0;
				} else {
					return 1;
				}
			} else {
				return 2;
			}
		} else {
			return 3;
		}
	}

	protected override void UpdateView() {
		if (_time > _increaseTrailTime) {
			// Over the first 70% of the lifetime, the width grows from 20 to 140. The blend factor
			// runs from 0 at launch to 1 when _time reaches _increaseTrailTime.
			_bladeTrail.TrailWidth = Mathf.Lerp (BLADE_TRAIL_START_WIDTH, BLADE_TRAIL_END_WIDTH, (_lastingTime - _time) / (_lastingTime - _increaseTrailTime));
		}
		if (_time <= _trailFadeTime) {
			// Over the last 40% of the lifetime, the tint alpha drops from about 0.52 to 0,
			// reaching 0 as _time hits 0.
			_bladeTrail.renderer.material.SetColor ("_TintColor", Color.Lerp (MAX_TRAIL_COLOR, MIN_TRAIL_COLOR, (_trailFadeTime - _time) / _trailFadeTime));
		}

		// In the final FadeOutTime seconds, the flasher is started on the first such frame and
		// advanced on the frames after.
		if (_time <= FadeOutTime) {
			if (_fadeOutFlasher.IsFlashing ()) {
				_fadeOutFlasher.Update ();
			} else {
				_fadeOutFlasher.Start (FadeOutCount);
			}
		}

	}
	
	protected override void UpdateState () {
		// While the level is in its action state, both sounds are paused. Outside it, any sound
		// that has a nonzero position and is not playing is resumed, unless sound is muted.
		if (MonoBasicLevel.levelManager.IsInActionState ()) {
			if (_createSound.isPlaying) {
				_createSound.Pause ();
			}
			if (_hitSound.isPlaying) {
				_hitSound.Pause ();
			}
		} else {
			if (_createSound.time != 0) {
				if (!_createSound.isPlaying) {
					if (! AudioGeneralLogicV2.IsSoundMuted ()) {
						_createSound.Play ();
					}
				}
			}
			if (_hitSound.time != 0) {
				if (!_hitSound.isPlaying) {
					if (! AudioGeneralLogicV2.IsSoundMuted ()) {
						_hitSound.Play ();
					}
				}
			}
		}

		_dynamicObjTransform.position = new Vector3 (_dynamicObjTransform.position.x + _speedX * Time.deltaTime, _dynamicObjTransform.position.y, _dynamicObjTransform.position.z);
		
		_attackCD -= Time.deltaTime;
		_time -= Time.deltaTime;
		
		// An expired wave is flagged and skips the hit check for this frame.
		if (_time <= 0) {
			
			_isToBeDestroyed = true;
			
			return;
			
		} else if (_attackCD <= 0) {
			
			// Hit checks run at most once every AttackInterval (0.05 s), not on every frame.
			_attackCD = AttackInterval;
			
			List<IAttackerUnit> hitEntity = CollisionManager.GetBlockersAlong (this, EntityData.GetTargetTypes(_playerOwner.IsSpecialType ()), CollisionManager.ReachCheck);
			
			bool attackNPC = false;
			
			foreach (IAttackerUnit tmpEntity in hitEntity) {
				// Key for the once-only rule: the NPC ID for NPCs, and GetHitForce for dynamic
				// objects and containers. Any other type keeps 0, so such entities share one
				// entry.
				int entityID = 0;
				
				if (tmpEntity is BaseNPC) {
					entityID = (tmpEntity as BaseNPC).GetNPCID ();
				} else if (tmpEntity is BaseDynamicObject) {
					entityID = (tmpEntity as BaseDynamicObject).GetHitForce ();
				} else if (tmpEntity is BaseContainer) {
					entityID = (tmpEntity as BaseContainer).GetHitForce ();
				}
				
				// Only the first contact with an ID plays the hit sound and applies the Tag01
				// interaction; later checks skip that ID for the rest of the wave's life.
				if (! _hittedList.Contains (entityID)) {
					if (! AudioGeneralLogicV2.IsSoundMuted ()) {
						_hitSound.Play();
					}
					bool result = _hittedList.Add (entityID);
					
					InteractiveManager.ApplyInteraction (this, tmpEntity, new int[] { InteractiveManager.Tag01 });
					
					// Striking an NPC other than the owner's recorded sword-wave owner clears that
					// record.
					if (tmpEntity is BaseNPC) {
						attackNPC = true;
						
						if (_playerOwner.GetSwordWaveOwner () != null) {
							if ((tmpEntity as BaseNPC).GetNPCID () != _playerOwner.GetSwordWaveOwner ().GetNPCID ()) {
								_playerOwner.ClearSwordWaveOwner ();
							}
						}
					}
				}
			}
			
			// The player state's Hit runs once per check in which at least one new NPC was struck,
			// however many were hit.
			if (attackNPC) {
				_playerState.Hit ();
			}
		}
	}

	public virtual void MarkToDestroy () {
		_isToBeDestroyed = true;
	}

	public override bool IsMarkedForDestroy () {
		return _isToBeDestroyed;
	}
	
	public override void Tick () {
		base.Tick ();
	}
	
	public override void Release () {
		// The flasher is reset before being dropped.
		_fadeOutFlasher.Reset ();
		_fadeOutFlasher = null;

		// Each sound object outlives the wave by its clip length, so sounds still playing can
		// finish.
		UnityEngine.Object.Destroy (_createSound.gameObject, _createSound.clip.length);
		UnityEngine.Object.Destroy (_hitSound.gameObject, _hitSound.clip.length);

		base.Release ();
	}
	
	public override int GetReach () {
		return (int)MaxRange;
	}
	
	public override float GetHeightValue () {
		return 1.0f;
	}

	public virtual AttackData GetAttackInfo (IAttackerUnit receiver) {
		
		Vector3 direction = receiver.GetPosition ();
		
		return DataLogicV2.ApplyAttackModifiers ( new AttackData (GetNextCombo (), 
		                                          _attackValue,
												  IsPlayer (),
												  true,
		                                          KnockbackForce,
		                                          Mathf.Atan2 (direction.z - _dynamicObjTransform.position.z,
					direction.x - _dynamicObjTransform.position.x),
												  0, 0, 15));
	}


	public override IComboChain GetNextCombo () {
		// Combo credit goes to the player who launched the wave.
		return _playerOwner;
	}
	
	public override int GetLevel () { 
		return _playerOwner.GetHitForce ();
	}

	public override int GetDefaultID () {
		return _weaponID;
	}

	public override int GetRadius () {
		return (int) MaxRange;
	}

}
