/*
 * Implements a timed bomb that sits in place for NPCData.ScaleBd3 seconds while its mesh and
 * ground marker fade out. When the timer runs out it bursts into particles, shakes the camera,
 * plays a sound and sets the flag that IsMarkedForDestroy returns. UpdateState runs the countdown
 * and the sound each frame, and UpdateView advances the fades. The explosion passes the bomb
 * itself to InteractAllByTags, and GetAttackInfo supplies damage that scales with each target's
 * distance and is credited to the owning NPC.
 */
using System;
using UnityEngine;
using Combat;

[Serializable]
public class SuperNPCBomb : BaseDynamicObject, IAttackInfo {
	private bool _isToBeDestroyed;
	private float _existTimeLeft;
	
	protected float CAMERA_SHAKE_TIME = 0.2f;
	protected float CAMERA_SHAKE_RANGE = 3.0f;

	protected AudioSource _explodeSound;
	
	protected Flasher _fadeFlasher;
	protected Flasher _groundFadeFlasher;

	static protected float FlashDuration = 0.5f;
	static protected float FlashHoldTime = 1000000000.0f;
	static protected float FlashDelay;

	static protected Color FlashColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	static protected Color FlashEndColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	
	static protected int FlashCount = 1;

	static private int STRUCT_ID = DynamicObjectData.ObjectIdEntry11;

	public SuperNPCBomb (GameObject thisObj,
	              int posiX, int posiY, int posiZ)
			: base(thisObj, STRUCT_ID, posiX, posiY, posiZ) {
		_isToBeDestroyed = false;
		// Fuse time; UpdateState counts it down, and Explode runs once it drops below zero.
		_existTimeLeft = NPCData.ScaleBd3;

		_explodeSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate (AssetBundleDataV2.LoadAsset (AudioData.NpcBombExplodeSound) as GameObject)).GetComponent(typeof(AudioSource));
		_explodeSound.loop = false;

		// Sets the playback speed so one pass of the clip spans the fuse; for example, a 2 s clip
		// with a 4 s fuse plays at speed 0.5.
		_dynamicObjAnimation ["NPCBombAni"].speed = _dynamicObjAnimation ["NPCBombAni"].length / NPCData.ScaleBd3; 
		_dynamicObjAnimation.Play ("NPCBombAni");

		// The skin and the ground marker get Flashers with the same colours and timing, fading
		// from opaque white to transparent white over FlashDuration.
		_fadeFlasher = new Flasher (_dynamicObjTransform.Find ("NPCBomb_Skin").renderer as SkinnedMeshRenderer, 
						                   FlashColor, 
						                   FlashDuration, 
						                   FlashHoldTime, 
						                   FlashDelay, 
										   Flasher.ColorFlag, 
										   FlashEndColor);
		
		((_dynamicObjTransform.Find ("BombGround").GetComponent (typeof(MeshRenderer)) as MeshRenderer)).material.shader = Shader.Find ("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
		_groundFadeFlasher = new Flasher (_dynamicObjTransform.Find ("BombGround").GetComponent(typeof(MeshRenderer)) as MeshRenderer, 
		                                  FlashColor, 
		                                  FlashDuration, 
		                                  FlashHoldTime, 
		                                  FlashDelay, 
										  Flasher.ColorFlag, 
										  FlashEndColor);
		
		_fadeFlasher.Start (FlashCount);
		_groundFadeFlasher.Start (FlashCount);
	}

	protected override void UpdateView () {
		// Only the skin flasher is checked here; the ground flasher advances alongside it because
		// both were started together with the same settings.
		if (_fadeFlasher.IsFlashing ()) {
			_fadeFlasher.Update ();
			_groundFadeFlasher.Update ();
		}
	}

	protected virtual bool CheckPlayerInteract (BasicPlayer rPlayer) {

		// Applies the Tag01 interaction to NPC-type entities, with this bomb as the source.
		InteractiveManager.InteractAllByTags (this, 
		                                                new int[] { EntityData.ENTITY_TYPE_NPC }, 
		                                                new int[] { InteractiveManager.Tag01 });

		return false;
	}
	
	protected virtual void Explode () {
		bool hitResult = CheckPlayerInteract (MonoBasicLevel.levelManager.GetPlayer());
		MonoBasicLevel.levelManager.GetParticleManager().PlayParticleSetWithoutDirection (GameParticleData.PARTICLE_SET_ID_ENEMY_BOMB, _dynamicObjTransform.position);
		MonoBasicLevel.levelManager.GetMainCamera().Shake (CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
		
		if (! AudioGeneralLogicV2.IsSoundMuted ()) {
			_explodeSound.Play ();
		}
		_isToBeDestroyed = true;
	}

	protected override void UpdateState () {
		_existTimeLeft -= Time.deltaTime;
		if (_existTimeLeft < 0) {
			Explode();
		}
		// While the level is in its action state, a playing sound is paused. Outside that state, a
		// sound with a nonzero play position is played again unless sound is muted.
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
		// The sound object outlives the bomb by one clip length, so an explosion that is still
		// playing can finish.
		UnityEngine.Object.Destroy (_explodeSound.gameObject, _explodeSound.clip.length);

		base.Release ();
	}
	
	public override int GetReach () {
		return (int)NPCData.RangeP160;
	}
	
	public override float GetHeightValue () {
		return 1.0f;
	}
	
	public virtual AttackData GetAttackInfo (IAttackerUnit receiver) {
		Vector3 targetPosi = receiver.GetPosition ();
		float xDiff = targetPosi.x - _dynamicObjTransform.position.x;
		float zDiff = targetPosi.z - _dynamicObjTransform.position.z;
		
		float hitDist = Mathf.Sqrt (xDiff * xDiff + zDiff * zDiff);
		// Falloff over the x-z distance: 1 at the bomb's centre, 0 at RangeP160, and clamped to 0
		// beyond that. At half the range it is 0.5.
		float hitIntPro = (1 - hitDist / NPCData.RangeP160);
		hitIntPro = hitIntPro >= 0 ? hitIntPro : 0;
		
		int level = MonoBasicLevel.levelManager.GetPlayer().GetPlayerLevel(); 
		// Linear blend from GetRangeValue(level) at the edge to GetSpeedValue(level) at the
		// centre; halfway out, the value is the average of the two.
		float attackValue = NPCData.GetRangeValue(level) + hitIntPro * (NPCData.GetSpeedValue(level) - NPCData.GetRangeValue(level));

		return DataLogicV2.ApplyAttackModifiers ( new AttackData (GetNextCombo (),
								                                	attackValue,
								                                	(receiver.GetPosition().x - _dynamicObjTransform.position.x < 0),
								                                	true));
	}

	public override IComboChain GetNextCombo () {
		return MonoBasicLevel.levelManager.GetNpcManager().FindNPCById(_ownerID);
	}
}
