/*
 * A short-lived lightning segment between two points that can pass itself on once. The constructor
 * places it along the start-to-target line and plays a one-shot sound. After THUNDER_LIGHT_DELAY,
 * and only if jumps remain, it asks the dynamic object manager to spawn the next segment from its
 * end point. That segment goes to the first nearby unit whose hit-force id is not in the exclusion
 * list. The same list object is handed on, so exclusions build up along the chain. The segment is
 * flagged for removal after THUNDER_LIGHT_TIME.
 */
using UnityEngine;
using System.Collections.Generic;
using Combat;

[System.Serializable]
public class ChainLightning : BaseDynamicObject, IAttackInfo
{
	private static int ENTER_LAYER = DynamicObjectData.ObjectIdEntry43;
	
	private bool _isToBeDestroyed;
	private float _attackValue;
	private float _jumpRange;
	
	/// <summary>
	/// The jump happens once 0.1 s of the 0.5 s lifetime has passed.
	/// </summary>
	private static float THUNDER_LIGHT_DELAY = 0.1f;
	private static float THUNDER_LIGHT_TIME = 0.5f;
	private bool _isJumped;
	private int _jumpTimesLeft;
	private float _existTimeLeft;
	
	protected BasicPlayer _playerOwner;
	private GameObject _particleEffect;
	
	/// <summary>
	/// Hit-force ids of units already struck. The list received here is stored and passed on as is,
	/// not copied.
	/// </summary>
	private List<int> _exceptList;
	
	private static int INIT_X = 100;
	private static int INIT_Y = -10;
	
	private Vector3 _endPosition;
	
	protected AudioSource _explodeSound;
	
	public ChainLightning(GameObject unit,
							string bulletName,
							int startX,
							int startY,
							int targetX,
							int targetY,
							float attackValue,
							float jumpRange,
							int jumpTimes,
							List<int> existedList,
							BasicPlayer playerOwner) : base(unit, ENTER_LAYER, startX, startY, S.DIRECTION_RIGHT, false)
	{
		_isToBeDestroyed = false;
		_attackValue = attackValue;
		_jumpRange = jumpRange;
		
		_isJumped = false;
		_jumpTimesLeft = jumpTimes;
		_existTimeLeft = THUNDER_LIGHT_TIME;
		
		_playerOwner = playerOwner;
		
		_exceptList = existedList;
		
		// INIT_X is used as the starting height (y), and startY becomes z.
		Vector3 originalStartPosition = new Vector3(startX, INIT_X, startY);
		_dynamicObjTransform.position = originalStartPosition;
		
		// The end point keeps the start's height, so the line runs flat in x and z.
		_endPosition = new Vector3(targetX, _dynamicObjTransform.position.y, targetY);
		
		Vector3 lineVector = _endPosition - _dynamicObjTransform.position;
		// Moves the segment along the line by range / 100 / z scale. A range of 200 with a z scale
		// of 4 gives 0.5, placing it halfway to the target.
		float overSize = AttackRangeLogicV2.getBulletAttackRange(bulletName) / 100 / _dynamicObjTransform.localScale.z;
		_dynamicObjTransform.position = _dynamicObjTransform.position + lineVector * overSize;
		
		_explodeSound = (GameObject.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.WEAPON_THUNDER_EXPLOSION) as GameObject) as GameObject).GetComponent<AudioSource>();
		_explodeSound.loop = false;
		if(AudioGeneralLogicV2.IsSoundMuted() == false)
			_explodeSound.Play();
	}
	
	#region BaseDynamicObject implemtation
	
	protected override void UpdateView() {}
	
	/// <summary>
	/// Adds the struck unit's hit-force id to the exclusion list and applies the tag-01
	/// interaction. If the unit is the owner's linked NPC, the owner recovers one force.
	/// </summary>
	private void applyDamage(IAttackerUnit entity)
	{
		IHitInfoProvider colidedEntityAsProvider = entity as IHitInfoProvider;
		if(colidedEntityAsProvider != null)
			_exceptList.Add(colidedEntityAsProvider.GetHitForce());
		
		InteractiveManager.ApplyInteraction(this, entity, new int[]{InteractiveManager.Tag01});
		
		BaseNPC colidedNPC = entity as BaseNPC;
		if(colidedNPC != null)
		{
			if(_playerOwner.getLinkedNPC() != null)
			{
				if(colidedNPC.GetHitForce() == _playerOwner.getLinkedNPC().GetHitForce())
					_playerOwner.recoverOneForce();
			}
		}
	}
	
	/// <summary>
	/// Takes the first blocker that is an IHitInfoProvider and not already excluded, then spawns
	/// the next segment from this segment's end point to that blocker. Returns null and spawns
	/// nothing when no blocker is eligible.
	/// </summary>
	private IAttackerUnit getNextJumpTarget()
	{
		IAttackerUnit jumpResult = null;
		
		List<IAttackerUnit> entityList = CollisionManager.GetBlockersAlong(this, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), CollisionManager.ReachCheck);
		foreach(IAttackerUnit otherEntity in entityList)
		{
			IHitInfoProvider otherEntityAsProvider = otherEntity as IHitInfoProvider;
			
			if(otherEntityAsProvider != null)
			{
				if(_exceptList.Contains(otherEntityAsProvider.GetHitForce()))
					continue;
				
				jumpResult = otherEntity;
				break;
			}
		}
		
		if(jumpResult != null)
		{
			MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnChainLightning(
																								_endPosition,
																								jumpResult.GetPosition(),
																								jumpResult,
																								_attackValue,
																								(int)_jumpRange,
																								_jumpTimesLeft,
																								_exceptList,
																								_playerOwner);
		}
		
		return jumpResult;
	}
	
	protected override void UpdateState()
	{
		_existTimeLeft -= Time.deltaTime;
		
		// _isJumped makes the jump check succeed at most once. With no jumps left, the segment
		// only waits out its lifetime.
		if(_isJumped == false)
		{
			if(_existTimeLeft < THUNDER_LIGHT_TIME - THUNDER_LIGHT_DELAY)
			{
				if(_jumpTimesLeft > 0)
				{
					_isJumped = true;
					
					IAttackerUnit jumpResult = getNextJumpTarget();
				}
			}
		}
		
		if (_existTimeLeft < 0)
			_isToBeDestroyed = true;
		
		// Same pause and resume rule as the other effects: paused during the action state, resumed
		// only if already started and not muted.
		if(MonoBasicLevel.levelManager.IsInActionState() == true)
		{
			if(_explodeSound.isPlaying == true)
				_explodeSound.Pause();
		}
		else
		{
			if(_explodeSound.time != 0)
				if(_explodeSound.isPlaying == false)
					if(AudioGeneralLogicV2.IsSoundMuted() == false)
						_explodeSound.Play();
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
	
	public override int GetReach()
	{
		return (int)_jumpRange;
	}
	
	public override int GetHitForce()
	{
		return _playerOwner.GetHitForce();
	}
	
	public override IComboChain GetNextCombo()
	{
		return _playerOwner;
	}
	
	/// <summary>
	/// The sound object is destroyed after its clip length, so the explosion sound finishes after
	/// the segment is gone.
	/// </summary>
	public override void Release()
	{
		GameObject.Destroy(_explodeSound.gameObject, _explodeSound.clip.length);
		
		if(_particleEffect != null)
		{
			_particleEffect.particleSystem.Stop();
			GameObject.Destroy(_particleEffect);
			_particleEffect = null;
		}
		
		base.Release();
	}
	
	#endregion
	
	#region IAttackInfo implementation
	
	public virtual AttackData GetAttackInfo(IAttackerUnit target)
	{
		float FACTOR = 0;
		float CHARGED_INCREMENT = 0;
		int AFFECT_COUNT = 0;
		// The third flag is true when the target is not the player.
		return DataLogicV2.ApplyAttackModifiers( new AttackData(GetNextCombo(),
													_attackValue,
													!target.IsPlayer(),
													false,
													FACTOR,
													CHARGED_INCREMENT,
													1,
													4,
													15,
													2,
													AFFECT_COUNT,
													1) );
	}
	
	#endregion
}
