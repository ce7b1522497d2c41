/*
 * A spirit enemy that homes in on a target, animates by swapping mesh UVs, takes damage with
 * floating numbers, and fades out before it is removed. Each tick UpdateState prunes destroyed
 * damage texts, refreshes the target, steers toward it, checks for player contact, and then counts
 * down two timers. When the flash timer runs out, the shadow is removed, one fade flash starts and
 * the shared loop sound stops. Removal follows FlashTime - 0.1 seconds later. Running out of HP or
 * touching the player sets both timers so that this fade starts at once.
 */
using UnityEngine;
using System.Collections.Generic;
using Combat;

[System.Serializable]
public class BossSpirit : BaseDynamicObject, IHitInfoProvider, IAttackInfo, IAttackTrigger, IAttackValidator {
	
	protected bool _isToBeDestroyed;
	
	protected ShadowParticle _shadow;
	
	protected Mesh _mesh;
	protected IHitInfoProvider _attackTarget;
	protected float _speedX;
	protected float _speedZ;
	
	protected float _attackValue;
	
	protected float _playedTime;
	protected int _currentAniID;
	
	protected static int DefaultObjectId = DynamicObjectData.ObjectIdEntry19;
	/// <summary>
	/// Three frames of four UV corners each. Frame i uses entries i*4 to i*4+3, which UpdateView
	/// copies into mesh UVs 0 to 3.
	/// </summary>
	protected static Vector2[] UvFrames = new Vector2[]{new Vector2(0.4921875f, 0), new Vector2(0.73046875f, 1), new Vector2(0.73046875f, 0), new Vector2(0.4921875f, 1),
															new Vector2(0.24609375f, 0), new Vector2(0.484375f, 1), new Vector2(0.484375f, 0), new Vector2(0.24609375f, 1),
															new Vector2(0, 0), new Vector2(0.23828125f, 1), new Vector2(0.23828125f, 0), new Vector2(0, 1)};
	/// <summary>
	/// Seconds each animation frame stays on screen.
	/// </summary>
	protected static float AnimationFrameInterval = 0.05f;
	
	protected Flasher _hitFlasher;
	
	protected BoundedResource _HP;
	
	/// <summary>
	/// Damage texts shown for damage type 1, oldest first, kept so that a new text can push the
	/// older ones upward. Entries become null once Unity destroys their objects.
	/// </summary>
	protected List<GameObject> _continuesHurtFlyText;
	/// <summary>
	/// Minimum vertical spacing between stacked damage texts.
	/// </summary>
	protected int CONTINUES_FLY_TEXT_DISTANCE = 20;
	
	public static Color FlashColor = new Color(1,1,1,0.1f);
	public static float FlashTime = 0.3f;
	public static float FlashFadeInTime;
	public static float FlashFadeOutTime;
	protected Flasher _flasher;
	/// <summary>
	/// Seconds until MarkForDestruction is called.
	/// </summary>
	protected float _existTimeLeft;
	/// <summary>
	/// Seconds until the fade flash starts and the shadow is removed. It runs FlashTime - 0.1 ahead
	/// of the existence timer.
	/// </summary>
	protected float _flashTimeLeft;
	/// <summary>
	/// Static, so every spirit shares one loop sound; each new spirit stops the previous sound and replaces the reference, and
	/// the first one to start fading stops and destroys whichever sound is current.
	/// </summary>
	protected static AudioSource LoopSound;
	
	/// <summary>
	/// Needs a child named "P001" with a MeshFilter, because UpdateView rewrites that mesh's UVs
	/// each frame.
	/// </summary>
	public BossSpirit(GameObject unit, int initX, int initY, int direction) : base(unit, DefaultObjectId, initX, initY, direction)
	{
		_isToBeDestroyed = false;
		
		_mesh = (_dynamicObjTransform.Find("P001").GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
		_currentAniID = 0;
		_playedTime = 0;
		
		_shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow(_dynamicObjTransform, NPC_90_Data.BOSS_SPIRIT_SHADOW_SIZE);
		
		// The player is the default target; Trigger can replace it, and RefreshAttackTarget
		// restores it.
		_attackTarget = MonoBasicLevel.levelManager.GetPlayer();
		
		_speedX = 0;
		_speedZ = 0;
		
		// Damage and HP both scale with the level's design index.
		_attackValue = NPC_90_Data.getBossSpiritAttackDamage(MonoBasicLevel.levelManager.GetDesignLevelIndex());
		_HP = new BoundedResource(NPC_90_Data.getBossSpiritHP(MonoBasicLevel.levelManager.GetDesignLevelIndex()), false);
		
		// Short emissive flash started by IsValid on every accepted hit.
		_hitFlasher = new Flasher(_dynamicObjView.GetComponentInChildren(typeof(Renderer)) as Renderer,
									NPCData.AlertColor,
									NPCData.ShadowFadeA,
                                   NPCData.ShadowFadeB,
									NPCData.ShadowFadeC,
									Flasher.EmissionFlag);
		
        // Colour flash used as the fade-out. While it runs, movement and contact checks are
        // skipped.
        _flasher = new Flasher(_dynamicObjView.GetComponentInChildren(typeof(Renderer)) as Renderer,
									FlashColor,
									FlashTime,
                                   FlashFadeInTime,
									FlashFadeOutTime,
									Flasher.ColorFlag);
	
		_continuesHurtFlyText = new List<GameObject>();
	
		InitLifetimeAndSound();
	}
	
	/// <summary>
	/// Initialises none of this class's fields. A subclass using it must set up _mesh, _flasher,
	/// _hitFlasher, _HP, _attackTarget and the text list itself, because the update methods
	/// dereference them.
	/// </summary>
	protected BossSpirit(GameObject unit, int ENTER_LAYER, int INIT_X, int INIT_Y, int DIRECTION) : base (unit, ENTER_LAYER, INIT_X, INIT_Y, DIRECTION) {}
	
	/// <summary>
	/// With FlashTime 0.3, the flash timer starts 0.2 s below the existence timer. An existence
	/// time of 5 s therefore starts the fade at 4.8 s and removes the spirit at 5 s.
	/// </summary>
	protected virtual void InitLifetimeAndSound()
	{
		_existTimeLeft = NPC_90_Data.BOSS_SPIRIT_EXIST_TIME;
		_flashTimeLeft = _existTimeLeft - (FlashTime - 0.1f);
	
		// The sound is static, so a newly created spirit stops and destroys the previous spirit's
		// sound before starting its own.
		if(LoopSound != null)
		{
			LoopSound.Stop();
			GameObject.Destroy(LoopSound.gameObject);
		}
		LoopSound = ((GameObject)(GameObject.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.BossGhostSound) as GameObject))).GetComponent<AudioSource>();
		LoopSound.loop = true;
		if (AudioGeneralLogicV2.IsSoundMuted() == false)
			LoopSound.Play();
	}
	
	#region BaseDynamicObject implemtation
	
	/// <summary>
	/// Resets _playedTime to 0 instead of subtracting the interval, so at most one frame advances
	/// per tick and leftover time is dropped.
	/// </summary>
	protected override void UpdateView()
	{
		_playedTime += Time.deltaTime;
		if(_playedTime >= AnimationFrameInterval)
		{
			_playedTime = 0;
			_currentAniID ++;
			
			// Three frames, so the sequence wraps 0, 1, 2, 0.
			if(_currentAniID == UvFrames.Length / 4)
				_currentAniID = 0;
			
			// Mesh.uv returns a copy, so the edited array has to be assigned back for the change
			// to show.
			Vector2[] newUVs = _mesh.uv;
			newUVs[0] = UvFrames[_currentAniID * 4 + 0];
			newUVs[1] = UvFrames[_currentAniID * 4 + 1];
			newUVs[2] = UvFrames[_currentAniID * 4 + 2];
			newUVs[3] = UvFrames[_currentAniID * 4 + 3];
			_mesh.uv = newUVs;
		}
	}
	
	protected override void UpdateState()
	{
		//to clear the destroyed floaties first
		for(int k = 0; k < _continuesHurtFlyText.Count; k ++)
		{
			// Destroyed Unity objects compare equal to null. Decrementing k keeps the element that
			// shifts into this slot from being skipped.
			if(_continuesHurtFlyText[k] == null)
			{
				_continuesHurtFlyText.RemoveAt(k);
				k --;
			}
		}
		
		// The target is refreshed before MoveTowardTarget reads its position, so a dead or cleared
		// target is replaced first.
		RefreshAttackTarget();
		MoveTowardTarget();
		CheckPlayerContact();
		
		// While dying and not yet flashing, the timers are pinned so the fade starts this tick.
		// Once flashing begins, the else branch counts down the remaining FlashTime - 0.1 seconds.
		if(IsDead3() && _flasher.IsFlashing() == false)
		{
			_existTimeLeft = FlashTime - 0.1f;
			_flashTimeLeft = 0;
		}
		else
		{
			_existTimeLeft -= Time.deltaTime;
			_flashTimeLeft -= Time.deltaTime;
		}
		
		// This only sets the flag; the rest of this tick still runs.
		if(_existTimeLeft <= 0)
			MarkForDestruction();
		
		// The flash timer stays at or below zero from here on, so this block runs every later
		// tick. The null shadow and the IsFlashing check keep the removal and the flash start from
		// repeating.
		if(_flashTimeLeft <= 0)
		{
			if(_shadow != null)
			{
				_shadow.MarkForDestruction();
				_shadow = null;
			}
		
			if(_flasher.IsFlashing() == false)
			{
				_flasher.Start(1);
				
				// Stops whichever spirit's sound is current, since the reference is shared by all
				// spirits.
				if(LoopSound != null)
				{
					LoopSound.Stop();
					GameObject.Destroy(LoopSound.gameObject);
				}
			}
		}
		
		if(_flasher != null)
			_flasher.Update();
		
		if(_hitFlasher != null)
			_hitFlasher.Update();
		
		// Pauses while the level is in its action state. Afterwards it resumes only a sound that
		// has already played (time not 0) and only when sound is not muted.
		if(LoopSound)
		{
			if(MonoBasicLevel.levelManager.IsInActionState() == true)
			{
				if(LoopSound.isPlaying == true)
					LoopSound.Pause();
			}
			else
			{
				if(LoopSound.time != 0)
					if(LoopSound.isPlaying == false)
						if(AudioGeneralLogicV2.IsSoundMuted() == false)
							LoopSound.Play();
			}
		}
	}
	
	/// <summary>
	/// Keeps a target set through Trigger only while that target is a living non-player unit;
	/// in every other case the player becomes the target again. The cast assumes every target is
	/// also an IAttackerUnit.
	/// </summary>
	protected virtual void RefreshAttackTarget()
	{
		if(_attackTarget != null)
		{
			IAttackerUnit attackTargetAsUnit = _attackTarget as IAttackerUnit;
			if(attackTargetAsUnit.IsAlive())
			{
				if(EntityClassifier.IsOfClass(attackTargetAsUnit.GetClass(), EntityData.ENTITY_TYPE_PLAYER) == false)
					return;
			}
		}
		
		_attackTarget = MonoBasicLevel.levelManager.GetPlayer();
	}
	
	/// <summary>
	/// Steering: each tick adds NPC_SPEED * deltaTime along the unit vector to the target, then
	/// clamps the total speed to MAX_NPC_SPEED. Velocity (300, 400) with a maximum of 250 scales by
	/// 0.5 to (150, 200), which keeps the heading. No movement happens during the fade flash.
	/// </summary>
	protected virtual void MoveTowardTarget()
	{
		if(_flasher.IsFlashing() == true)
			return;
		
		float xGapToTarget = _attackTarget.GetPosition().x - _dynamicObjTransform.position.x;
		float zGapToTarget = _attackTarget.GetPosition().z - _dynamicObjTransform.position.z;
		float distance = Mathf.Sqrt(xGapToTarget * xGapToTarget + zGapToTarget * zGapToTarget);
		
		float speedScale = NPC_90_Data.NPC_SPEED * Time.deltaTime;
		
		float xSpeedNew = speedScale * xGapToTarget / distance;
		float zSpeedNew = speedScale * zGapToTarget / distance;
		
		_speedX += xSpeedNew;
		_speedZ += zSpeedNew;
		
		float speedTotal = Mathf.Sqrt(_speedX * _speedX + _speedZ * _speedZ);
		if(speedTotal > NPC_90_Data.MAX_NPC_SPEED)
		{
			_speedX *= NPC_90_Data.MAX_NPC_SPEED / speedTotal;
			_speedZ *= NPC_90_Data.MAX_NPC_SPEED / speedTotal;
		}
		
		float xNew = _dynamicObjTransform.position.x + _speedX * Time.deltaTime;
		Vector3 positionNew = _dynamicObjTransform.position;
		positionNew.x = xNew;
		_dynamicObjTransform.position = positionNew;
		
		float zNew = _dynamicObjTransform.position.z + _speedZ * Time.deltaTime;
		positionNew = _dynamicObjTransform.position;
		positionNew.z = zNew;
		_dynamicObjTransform.position = positionNew;
		
		// Mirrors the sprite to face the target, using the z scale as the unsigned size so the x
		// sign is the only thing that changes.
		Vector3 scaleNew = _dynamicObjTransform.localScale;
		if(_dynamicObjTransform.position.x < _attackTarget.GetPosition().x)
		{	
			scaleNew.x = -_dynamicObjTransform.localScale.z;
		}
		else
		{	
			scaleNew.x = _dynamicObjTransform.localScale.z;
		}
		_dynamicObjTransform.localScale = scaleNew;
		
		// Keeps z inside the level's walkable band after moving.
		if(_dynamicObjTransform.position.z > MonoBasicLevel.levelManager.GetUpperZ())
		{
			positionNew = _dynamicObjTransform.position;
			positionNew.z = MonoBasicLevel.levelManager.GetUpperZ();
			_dynamicObjTransform.position = positionNew;
		}
		else if(_dynamicObjTransform.position.z < MonoBasicLevel.levelManager.GetLowerZ())
		{
			positionNew = _dynamicObjTransform.position;
			positionNew.z = MonoBasicLevel.levelManager.GetLowerZ();
			_dynamicObjTransform.position = positionNew;
		}
	}
	
	/// <summary>
	/// Contact with the player ends the spirit: the timers are set as on death, so the fade starts
	/// this tick.
	/// </summary>
	protected virtual void CheckPlayerContact()
	{
		if(_flasher.IsFlashing() == true)
			return;
		
		IAttackerUnit attackedObj = InteractiveManager.InteractFirst(this, EntityData.ENTITY_TYPES_PLAYER, new int[]{InteractiveManager.Tag01});
		if(attackedObj != null)
		{
			_existTimeLeft = FlashTime - 0.1f;
			_flashTimeLeft = 0;
		}
	}
	
	public virtual void MarkForDestruction()
	{
		_isToBeDestroyed = true;
	}
	
	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}
	
	public override int GetFaction()
	{
		// Returns 0 instead of BOSSES_TYPE once HP is empty.
		return (IsDead3() ? 0 : NPC_90_Data.BOSSES_TYPE);
	}
	
	public override int GetReach()
	{
		// The collision radius is truncated to an int.
		return (int)NPC_90_Data.BOSS_SPIRIT_COLLSION_RADIUS;
	}
	
	public override float GetHeightValue()
	{
		return 1;
	}
	
	public override Vector3 GetPosition()
	{
		return _dynamicObjTransform.position;
	}
	
	public override IComboChain GetNextCombo()
	{
		// The NPC found by _ownerID becomes the combo source in GetAttackInfo.
		return MonoBasicLevel.levelManager.GetNpcManager().FindNPCById(_ownerID);
	}
	
	#endregion
	
	#region IAttackInfo implementation
	
	/// <summary>
	/// Builds the spirit's attack from _attackValue with fixed parameters, run through
	/// ApplyAttackModifiers.
	/// </summary>
	public virtual AttackData GetAttackInfo(IAttackerUnit target)
	{
		float FACTOR = 0;
		float CHARGED_INCREMENT = 0;
		int AFFECT_COUNT = 0;
		Vector3 targetPosition = target.GetPosition();
		return DataLogicV2.ApplyAttackModifiers( new AttackData(GetNextCombo(),
													_attackValue,
													IsPlayer(),
													true,
													FACTOR,
													CHARGED_INCREMENT,
													0,
													0,
													3,
													2,
													AFFECT_COUNT,
													1) );
	}
	
	#endregion
	
	#region IAttackValidator implementation
	
	public virtual bool IsDead3()
	{
		return _HP.IsEmpty();
	}
	
		/// <summary>
		/// Effects the damage to the NPC.
		/// </summary>
		/// <returns>
		/// Return false if the NPC is already dead; then this damage is canceled.
		/// </returns>
	public virtual bool IsValid(IAttackerUnit fromTarget, AttackData attackData)
	{
		// Damage is computed before the HP check but only applied when HP is not yet empty.
		float damageValue = DataLogicV2.CalculateIncomingDamage(this, attackData);
		int effectID = attackData.getAttackEntityID();
		int damageType = attackData.getDamageType();
		
		if(_HP.IsEmpty() == true)
			return false;
		
		_HP.Consume(damageValue);
		_hitFlasher.Start(NPCData.ActiveStateA);
		if(damageType == 1)
		{
			GameObject currentFlyText = MonoBasicLevel.levelManager.GetInLevelUI().ShowNumber(
																										effectID,
																										(int)damageValue,
																										_dynamicObjTransform.position, true);
			
			// Stacking: gap is the newest text's height above the spirit minus 90. If the gap is
			// below 20, every live text moves up by 20 - gap, so a gap of 5 lifts each by 15. A
			// destroyed newest text counts as a gap of 20, so nothing moves.
			if(_continuesHurtFlyText.Count > 0)
			{
				float currentHeightGap;
				if(_continuesHurtFlyText[_continuesHurtFlyText.Count - 1] == null)
					currentHeightGap = CONTINUES_FLY_TEXT_DISTANCE;
				else
					currentHeightGap = _continuesHurtFlyText[_continuesHurtFlyText.Count - 1].transform.position.y - GetPosition().y - 90;
				
				if(currentHeightGap < CONTINUES_FLY_TEXT_DISTANCE)
				{
					for(int j = 0; j < _continuesHurtFlyText.Count; j ++)
					{
						if(_continuesHurtFlyText[j])
						{
							float yNew = _continuesHurtFlyText[j].transform.position.y + (CONTINUES_FLY_TEXT_DISTANCE - currentHeightGap);
							Vector3 flyTextPosition = _continuesHurtFlyText[j].transform.position;
							flyTextPosition.y = yNew;
							_continuesHurtFlyText[j].transform.position = flyTextPosition;
						}
					}
				}
			}
			
			// Appending keeps the newest text last, which the gap check relies on.
			_continuesHurtFlyText.Add(currentFlyText);
		}
		else
		{
			// Other damage types show their number with the last flag false and are not stacked.
			GameObject currentCriticalText = MonoBasicLevel.levelManager.GetInLevelUI().ShowNumber(
																										effectID,
																										(int)damageValue,
																										_dynamicObjTransform.position, false);
		}
		
		return true;
	}
	
	public virtual float GetMinRange()
	{
		// Reports current HP.
		return _HP.GetCurrent();
	}
	
	public virtual int GetHitLimit()
	{
		return 9999;
	}
	
	public virtual float GetMaxRange()
	{
		// Reports HP as a fill ratio.
		return _HP.GetFillRatio();
	}
	
	#endregion
	
	#region IAttackTrigger implementation
	
	public virtual void Trigger(IAttackerUnit newTarget)
	{
		// A target that is not an IHitInfoProvider becomes null here, and RefreshAttackTarget then
		// falls back to the player.
		_attackTarget = (newTarget as IHitInfoProvider);
	}
	
	#endregion
}
