/*
 * Runs a delayed fire strike for an NPC. After ShockHintDelay seconds it picks a drop point and
 * shows a hint effect there. The drop point is the player's current position, or the spawn point
 * when no live player exists. When its 2.5 s lifetime ends, it moves to the drop point and runs
 * two interaction passes: one against the player and one against a group of NPC entities. It then
 * spawns an explosion particle, shakes the camera and plays a sound. UpdateState drives all
 * timing. GetReach and GetAttackInfo answer the interaction passes, with GetReach reading the
 * _interactiveType that UpdateState sets just before each pass.
 */
using UnityEngine;
using System.Collections.Generic;
using Combat;

[System.Serializable]
public class NPC370FireBlast : BaseDynamicObject, IAttackInfo, Pinnable
{
	static int s_DynamicObjectDataIndex = DynamicObjectData.ObjectIdEntry49;


	float _fireDamage;

	float _fireRadius;

	float _retreatDistance;

	/// <summary>
	/// _totalTime is the fixed lifetime and _existTimeLeft counts down from it, so their difference
	/// is the elapsed time that UpdateState compares with ShockHintDelay.
	/// </summary>
	float _totalTime;
	float _existTimeLeft;

	Vector3 _bornPosition;

	/// <summary>
	/// Stays Vector3.zero until the hint delay passes; UpdateState treats zero as "not chosen yet",
	/// so the drop point is picked once and then held.
	/// </summary>
	Vector3 _dropPosition;

	bool _isToBeDestroyed;


	#region Fire Shock Hint
	/// <summary>
	/// With a lifetime of BaseLifeTime + LifeTimeBonus = 2 + 0.5 = 2.5 s, the drop point is fixed
	/// at 0.5 s and the strike lands 2 s later.
	/// </summary>
	protected static float ShockHintDelay = 0.5f;
	protected static float HintDurationLimit = 1.5f;
	protected static float BaseLifeTime = 2f;
	protected static float LifeTimeBonus = 0.5f;
	protected GameObject _fireShockHintParticle;

	protected int _interactiveType;
	/// <summary>
	/// Keeps its default of 0, so it differs from UnlimitedInteractiveType (1); GetReach tells the
	/// two passes apart by comparing _interactiveType against these.
	/// </summary>
	protected static int FireRadiusInteractiveType;
	protected static int UnlimitedInteractiveType = 1;
	#endregion


	// Owner
	BaseNPC _owner;


	#region Sound
	protected AudioSource _hitSound;
	protected AudioSource _createSound;
	#endregion


	public NPC370FireBlast(GameObject modelObject, Vector3 initialPosition, int dynamicObjectType, float fireDamage, float fireRadius, float retreatDistance, BaseNPC owner)
	: base(modelObject, s_DynamicObjectDataIndex, (int)initialPosition.x, (int)initialPosition.z, dynamicObjectType, false)
	{
		_fireDamage = fireDamage;
		_fireRadius = fireRadius;
		_retreatDistance = retreatDistance;

		_owner = owner;

		_isToBeDestroyed = false;
		_totalTime = BaseLifeTime + LifeTimeBonus;
		_existTimeLeft = _totalTime;

		_bornPosition = initialPosition;
		_dropPosition = Vector3.zero;

		// Each sound gets its own instantiated object. Release destroys it with a delay equal to
		// the clip length, so a sound started just before release can finish.
		_createSound = (Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxFireShockStartSound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
		_createSound.loop = false;

		_hitSound = (Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxFireShockExplodeSound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
		_hitSound.loop = false;

	}


	protected override void UpdateView()
	{
		// Nothing to drive until the hint exists; it is created only when a live player was found.
		if (_fireShockHintParticle == null)
		{
			return;
		}

		// While the level manager reports the action state, the hint particles are paused;
		// otherwise they resume if stopped.
		if (MonoBasicLevel.levelManager.IsInActionState())
		{
			ShurikenParticleManager.PauseParticles(_fireShockHintParticle.transform);
		}
		else
		{
			ShurikenParticleManager.PlayIfStopped(_fireShockHintParticle.transform);
		}
	}

	protected override void UpdateState()
	{
		_existTimeLeft -= Time.deltaTime;

		// The flag makes this branch run once. Later frames fall to the hint branch, which does
		// nothing because the drop point is already set.
		if (_existTimeLeft < 0 && !_isToBeDestroyed)
		{
			_isToBeDestroyed = true;

			// Moving to the drop point first makes both interaction passes and the angles in
			// GetAttackInfo measure from where the strike lands.
			_dynamicObjTransform.position = _dropPosition;

			// For FireRadiusInteractiveType
			_interactiveType = FireRadiusInteractiveType;
			List<IAttackerUnit> beAttackedList = InteractiveManager.InteractAllByTags(
				this,
				new int[] { EntityData.PLAYER_ENTITY_INDEX },
				new int[] { InteractiveManager.Tag01 });


			// For UnlimitedInteractiveType
			_interactiveType = UnlimitedInteractiveType;
			InteractiveManager.InteractAllByTags(
				this,
				new int[] { EntityData.NPC_371_ENTITY_INDEX, EntityData.NPC_372_ENTITY_INDEX, EntityData.NPC_373_ENTITY_INDEX, EntityData.NPC_374_ENTITY_INDEX, EntityData.NPC_375_ENTITY_INDEX, EntityData.NPC_376_ENTITY_INDEX },
				new int[] { InteractiveManager.Tag49 });


			if (_fireShockHintParticle)
			{
				ShurikenParticleManager.StopParticles(_fireShockHintParticle.transform);
			}

			// The explosion is placed 10 units behind the drop point on z.
			BaseShurikenParticle temp = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnEmittingParticle(ShurikenParticleData.FIRE_SHOCK, _dropPosition + new Vector3((int)0, (int)0, (int)-10), 1);
			MonoBasicLevel.levelManager.GetMainCamera().Shake(0.4f, BasicCamera.DefaultSmoothing * 10);

			if (!AudioGeneralLogicV2.IsSoundMuted())
				_hitSound.Play();

		}
		else if (_totalTime - _existTimeLeft > ShockHintDelay)
		{
			// Runs on the first frame past the delay; the player's position at that moment becomes
			// the target, so later movement does not change where the strike lands.
			if (_dropPosition == Vector3.zero)
			{
				BasicPlayer tempPlayer = MonoBasicLevel.levelManager.GetPlayer();
				if(tempPlayer != null)
				{
					if(tempPlayer.IsAlive())
					{
						_dropPosition = tempPlayer.GetPosition();
						_fireShockHintParticle = CreateFireShockHint(_dropPosition);
					}
					else
					{
						// Without a live player the strike falls back to its spawn point, and no
						// hint is shown.
						_dropPosition = _bornPosition;
					}
				}
				else
				{
					_dropPosition = _bornPosition;
				}

				if (!AudioGeneralLogicV2.IsSoundMuted())
					_createSound.Play();
			}
		}
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	public override void Tick()
	{
		base.Tick();
	}

	public override void Release()
	{
		base.Release();

		if (_fireShockHintParticle)
		{
			Object.Destroy(_fireShockHintParticle);
			_fireShockHintParticle = null;
		}

		Object.Destroy(_hitSound.gameObject, _hitSound.clip.length);
		Object.Destroy(_createSound.gameObject, _createSound.clip.length);
	}


	public override int	GetReach()
	{
		float tempRadius=new float();
		// Any other _interactiveType value leaves the radius at 0. Because the field starts at 0,
		// reach is _fireRadius until UpdateState switches it.
		if (_interactiveType == FireRadiusInteractiveType)
		{
			tempRadius = _fireRadius;
		}
		else if (_interactiveType == UnlimitedInteractiveType)
		{
			tempRadius = 99999;
		}
		return (int)tempRadius;
	}

	public override float GetHeightValue()
	{
		return 1.0f;
	}

	public override IComboChain GetNextCombo()
	{
		return _owner as IComboChain;
	}

	/// <summary>
	/// isAttackerFacingRight is true when the target lies at a smaller x than the blast.
	/// impactAngle is atan2 of the z and x offsets in radians: a target 10 units further in both x
	/// and z gives π/4. The attacker passed on is the owner, via GetNextCombo.
	/// </summary>
	public virtual AttackData GetAttackInfo(IAttackerUnit interActiveObj)
	{
		Vector3 temp = interActiveObj.GetPosition();
		return DataLogicV2.ApplyAttackModifiers(new AttackData(
			attacker: GetNextCombo(),
			damage: _fireDamage,
			isAttackerFacingRight: interActiveObj.GetPosition().x - _dynamicObjTransform.position.x < 0 ? true : false,
			isImpact: true,
			retreatDistance: _retreatDistance,
			impactAngle: Mathf.Atan2(temp.z - _dynamicObjTransform.position.z, temp.x - _dynamicObjTransform.position.x),
			attackAnimationXtx: 0,
			attackAnimationYtx: 0,
			attackAnimationPriority: 3,
			attackCauseType: (int)AttackData.AttackCauseType.BURN,
			attackCameraMilliSec: 0,
			overTimeTxType: (int)AttackData.OverTimeTxType.NONE
			));
	}

	/// <summary>
	/// Builds the ground marker at the drop point and sets the first material of its root and four
	/// named children to the behind-UI render queue.
	/// </summary>
	GameObject CreateFireShockHint(Vector3 position)
	{
		GameObject fireShockHintObj = (GameObject)(Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/NPC_370FireShockHint") as GameObject));
		fireShockHintObj.name = "NPC_370FireShockHint";

		fireShockHintObj.transform.renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;
		fireShockHintObj.transform.Find("AuraCircle2").renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;
		fireShockHintObj.transform.Find("Circle").renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;
		fireShockHintObj.transform.Find("Rays").renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;
		fireShockHintObj.transform.Find("Spot").renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;

		fireShockHintObj.transform.position = position;
	
		return fireShockHintObj;
	}
}
