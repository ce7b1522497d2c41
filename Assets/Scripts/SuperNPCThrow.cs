/*
 * Implements a thrown projectile that travels from its start point to a target in NPCData.ScaleBh1
 * seconds along a gravity arc, spinning as it flies, and then explodes where it lands. Height is
 * kept apart in _currentHeight and folded into y each frame as z times
 * LevelConstants.FieldOfViewTangent plus the height, so depth and height share the vertical axis.
 * UpdateState moves the body and counts down the flight. On landing, ExplodeOnLanding runs the
 * interaction, effects and sound and sets the flag that IsMarkedForDestroy returns. Release also
 * hands back the shadow created in the constructor.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Combat;

[Serializable]
public class SuperNPCThrow : BaseDynamicObject, IAttackInfo {
	private bool _isToBeDestroyed;
	
	protected float CAMERA_SHAKE_TIME = 0.2f;
	protected float CAMERA_SHAKE_RANGE = 3.0f;
	
	protected AudioSource _explodeSound;
	
	protected float _targetX;
	protected float _targetZ;
	
	protected ShadowParticle _shadow;

	protected float _speedX;
	protected float _speedZ;
	protected float _speedY;
	
	protected float _currentHeight;
	
	protected float _leftTime;

	protected int _rotateSpeed;

	static private int STRUCT_ID = DynamicObjectData.ObjectIdEntry12;

	public SuperNPCThrow (GameObject thisObj,
	              int posiX, int posiZ, int targetX, int targetZ, int posiY)
			: base(thisObj, STRUCT_ID, posiX, posiZ, posiY, false) {
		_isToBeDestroyed = false;
		
		_targetX = targetX;
		_targetZ = targetZ;

		// Spin rate in degrees per second (two full turns each second), which UpdateView applies
		// about z.
		_rotateSpeed = 360 * 2;
		
		_explodeSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate (AssetBundleDataV2.LoadAsset (AudioData.NpcThrowExplodeSound) as GameObject)).GetComponent(typeof(AudioSource));
		_explodeSound.loop = false;
		
		_dynamicObjTransform.position = new Vector3 (posiX, _dynamicObjTransform.position.y, posiZ);
		// Starts RangeU300 above the ground line for its depth.
		_dynamicObjTransform.position = new Vector3 (_dynamicObjTransform.position.x, _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent + NPCData.RangeU300, _dynamicObjTransform.position.z);
		
		_shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow (_dynamicObjTransform, NPCData.ScaleBg06); 
		
		// Horizontal speeds that cover the distance to the target in exactly ScaleBh1 seconds.
		_speedX = (_targetX - _dynamicObjTransform.position.x) / NPCData.ScaleBh1;
		_speedZ = (_targetZ - _dynamicObjTransform.position.z) / NPCData.ScaleBh1;
		// Initial vertical speed that solves H + v t + g t²/2 = 0 for landing at t = ScaleBh1,
		// where H = RangeU300 and g = HeightNeg2500B. For example, H = 100, t = 1 and g = -400
		// give v = -100 + 200 = 100, and then 100 + 100 - 200 = 0.
		_speedY = - NPCData.RangeU300 / NPCData.ScaleBh1 - 0.5f * NPCData.HeightNeg2500B * NPCData.ScaleBh1;
		_currentHeight = NPCData.RangeU300;
		
		_leftTime = NPCData.ScaleBh1;
		 
	}

	protected override void UpdateView () {
		_dynamicObjTransform.localEulerAngles = new Vector3 (_dynamicObjTransform.localEulerAngles.x,
			                                     				_dynamicObjTransform.localEulerAngles.y,
			                                              		_dynamicObjTransform.localEulerAngles.z + _rotateSpeed * Time.deltaTime);
	}
	
	protected virtual bool CheckPlayerInteract (BasicPlayer rPlayer) {
		List<IAttackerUnit> hitResult = InteractiveManager.InteractAllByTags (this, 
		                                                new int[] { EntityData.ENTITY_TYPE_NPC }, 
		                                                new int[] { InteractiveManager.Tag01 });

		return false;
	}
	
	protected virtual void ExplodeOnLanding () {
		bool hitResult = CheckPlayerInteract (MonoBasicLevel.levelManager.GetPlayer());
		
		// Snaps to ground level for its depth (height zero) before the burst is spawned there.
		_dynamicObjTransform.position = new Vector3 (_dynamicObjTransform.position.x, _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent, _dynamicObjTransform.position.z);
		MonoBasicLevel.levelManager.GetParticleManager().PlayParticleSetV2 (GameParticleData.PARTICLE_SET_ID_ENEMY_BOMB, _dynamicObjTransform.position, 0.5f);
		MonoBasicLevel.levelManager.GetMainCamera().Shake (CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
		
		if (! AudioGeneralLogicV2.IsSoundMuted ()) {
			_explodeSound.Play ();
		}
		_isToBeDestroyed = true;
		
	}

	protected override void UpdateState () {
		_leftTime -= Time.deltaTime;
		// Once the flight time runs out, the projectile explodes instead of moving that frame.
		if (_leftTime < 0) {
			ExplodeOnLanding();
		} else {
			_dynamicObjTransform.position = new Vector3 (_dynamicObjTransform.position.x + _speedX * Time.deltaTime, 
			                                             _dynamicObjTransform.position.y,
			                                             _dynamicObjTransform.position.z + _speedZ * Time.deltaTime);
			
			// Height advances with the current speed before gravity changes that speed, so the
			// height when the timer expires is close to zero but not exact.
			_currentHeight += _speedY * Time.deltaTime;
			_speedY += NPCData.HeightNeg2500B * Time.deltaTime;
			
			_dynamicObjTransform.position = new Vector3 (_dynamicObjTransform.position.x,
			                                             _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent + _currentHeight,
			                                             _dynamicObjTransform.position.z);
			
		}

		// Pauses a playing sound while the level is in its action state; otherwise it replays a
		// sound whose position is nonzero, unless sound is muted.
		if (MonoBasicLevel.levelManager.IsInActionState ()) {
			if (_explodeSound.isPlaying) {
				_explodeSound.Pause ();
			}
		} else {
			if (_explodeSound.time != 0) {
				if (! AudioGeneralLogicV2.IsSoundMuted ()) {
					_explodeSound.Play ();
				}
			}
		}

	}

	public override bool IsMarkedForDestroy () {
		return _isToBeDestroyed;
	}
	
	public override void Release () {
		// The sound object lives one clip length past release. The shadow is marked for
		// destruction and then cleared, so a repeat call skips it.
		UnityEngine.Object.Destroy (_explodeSound.gameObject, _explodeSound.clip.length);
		
		if (_shadow != null) {
			_shadow.MarkForDestruction();
			_shadow = null;
		}
		
		base.Release ();
	}
	
	public override int GetReach () {
		return (int)NPCData.RangeT100;
	}
	
	public override float GetHeightValue () {
		return 1.0f;
	}
	
	public virtual AttackData GetAttackInfo (IAttackerUnit receiver) {
		
		
		Vector3 targetPosi = receiver.GetPosition ();
		float xDiff = targetPosi.x - _dynamicObjTransform.position.x;
		float zDiff = targetPosi.z - _dynamicObjTransform.position.z;
		
		float hitDist = Mathf.Sqrt (xDiff * xDiff + zDiff * zDiff);
		// Falloff over the x-z distance: 1 at the centre and 0 at RangeT100 or beyond.
		float hitIntPro = (1 - hitDist / NPCData.RangeT100);
		hitIntPro = hitIntPro >= 0 ? hitIntPro : 0;

		int level = MonoBasicLevel.levelManager.GetPlayer().GetPlayerLevel(); 
		// Blends from GetMoneyValue(level) at the edge to GetExpValue(level) at the centre.
		float attackValue = NPCData.GetMoneyValue(level) + hitIntPro * (NPCData.GetExpValue(level) - NPCData.GetMoneyValue(level));

		return DataLogicV2.ApplyAttackModifiers ( new AttackData (GetNextCombo (),
								                                	attackValue,
								                                	(receiver.GetPosition().x - _dynamicObjTransform.position.x < 0),
								                                	true));
	}

	public override IComboChain GetNextCombo () {

		return MonoBasicLevel.levelManager.GetNpcManager().FindNPCById(_ownerID);
	}
}
