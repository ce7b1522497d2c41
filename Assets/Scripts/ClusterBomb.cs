/*
 * A lobbed bomb that flies from its start point to a target point on a ballistic arc while
 * spinning. The flight time is drawn at random between 0.4 and 0.8 s. The constructor derives
 * constant ground speeds and an initial vertical speed so the height returns to 0 exactly when
 * that time ends. When the timer runs out, Explode applies the tag-01 interaction, snaps to the
 * ground, spawns a particle, plays the sound and flags removal. Release then frees the sound after
 * its clip and removes the shadow.
 */
using UnityEngine;
using System.Collections.Generic;
using Combat;

[System.Serializable]
public class ClusterBomb : BaseDynamicObject, IAttackInfo
{
	private static int ENTER_LAYER = DynamicObjectData.ObjectIdEntry34;
	public static string ExplosionEffectPath = "Effect/PureParticle/ExplosionSmall";
	
	private bool _isToBeDestroyed;
	
	protected float CAMERA_SHAKE_TIME = 0.2f;
	protected float CAMERA_SHAKE_RANGE = 3;
	public static int BaseDamage = 50;
	public static float ExplosionSize = 300;
	public float _throwDropTime;
	/// <summary>
	/// Extra height added to the ground-level y at spawn.
	/// </summary>
	private static float CLUSTER_BOMB_SAFE_Z = 160f;
	/// <summary>
	/// Vertical acceleration in units per second squared.
	/// </summary>
	private static float CLUSTER_BOMD_GRAVITY = -2500;
	/// <summary>
	/// Returned as the bomb's reach.
	/// </summary>
	private static float CLUSTER_BOMB_SHAKE_RANGE = 150;
	
	protected AudioSource _explodeSound;
	
	protected float _targetX;
	protected float _targetZ;
	
	protected ShadowParticle _shadow;
	
	protected float _speedX;
	protected float _speedZ;
	protected float _speedY;
	
	protected float _currentHeight;
	
	protected float _leftTime;
	
	protected int _rotateSpeed = 720;
	
	protected BasicPlayer _playerOwner;
	
	protected bool _isCritical;
	protected float _attackValue;
	
	public ClusterBomb(GameObject unit,
								int startX,
								int startY,
								int targetX,
								int targetY,
								int limitedHeight,
								float attackValue,
								bool isCritical,
								BasicPlayer playerOwner) : base(unit, ENTER_LAYER, startX, startY, limitedHeight, false)
	{
		_isToBeDestroyed = false;
		
		_targetX = targetX;
		_targetZ = targetY;
		_explodeSound = (GameObject.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.NpcThrowExplodeSound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
		_explodeSound.loop = false;
		
		Vector3 startPosition = _dynamicObjTransform.position;
		startPosition.x = startX;
		_dynamicObjTransform.position = startPosition;
		startPosition = _dynamicObjTransform.position;
		startPosition.z = startY;
		_dynamicObjTransform.position = startPosition;
		startPosition = _dynamicObjTransform.position;
		// Ground-level y is z times the field-of-view tangent, and the spawn sits
		// CLUSTER_BOMB_SAFE_Z above it.
		startPosition.y = _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent + CLUSTER_BOMB_SAFE_Z;
		_dynamicObjTransform.position = startPosition;
		
		_shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow(_dynamicObjTransform, NPCData.ScaleV06);
		
		_throwDropTime = Random.Range(0.4f, 0.8f);
		// Constant ground speeds cover the whole distance in _throwDropTime.
		_speedX = (targetX - _dynamicObjTransform.position.x) / _throwDropTime;
		_speedZ = (targetY - _dynamicObjTransform.position.z) / _throwDropTime;
		// A starting vertical speed of -g*t/2 brings the height back to 0 at time t. With t = 0.5
		// this gives 625, so the height is 625*0.5 - 1250*0.25 = 0.
		_speedY = -0.5f * CLUSTER_BOMD_GRAVITY * _throwDropTime;
		_currentHeight = 0;
		
		_leftTime = _throwDropTime;
		
		_playerOwner = playerOwner;
		
		_attackValue = attackValue;
		_isCritical = isCritical;
	}
	
	#region BaseDynamicObject implemtation
	
	protected override void UpdateView()
	{
		// Spins 720 degrees per second around z.
		float newZ = _dynamicObjTransform.localEulerAngles.z + _rotateSpeed * Time.deltaTime;
		Vector3 eulerAnglesNew = _dynamicObjTransform.localEulerAngles;
		eulerAnglesNew.z = newZ;
		_dynamicObjTransform.localEulerAngles = eulerAnglesNew;
	}
	
	protected virtual bool CheckTargetsAround(BasicPlayer attacker)
	{
		// Applies the tag-01 interaction to every target type chosen by the owner's special flag.
		List<IAttackerUnit> attackedObjs = InteractiveManager.InteractAllByTags(this, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), new int[]{InteractiveManager.Tag01});
		
		return false;
	}
	
	protected virtual void Explode()
	{
		bool isTargetAttacked = CheckTargetsAround(MonoBasicLevel.levelManager.GetPlayer());
		
		// Snaps the bomb to ground level before the particle is placed.
		float yNew = _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent;
		Vector3 positionNew = _dynamicObjTransform.position;
		positionNew.y = yNew;
		_dynamicObjTransform.position = positionNew;
		
		Vector3 particleCenter = _dynamicObjTransform.position;
		// The particle is centred 40 units above the ground point.
		particleCenter.y = particleCenter.y + 40;
		BaseShurikenParticle particle = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnEmittingParticle(ShurikenParticleData.EFFECT_NORMAL_BULLET_STUCK, particleCenter, 1);
		
		if(AudioGeneralLogicV2.IsSoundMuted() == false)
			_explodeSound.Play();
			
		// Only sets the flag; the audio block below still runs this tick.
		_isToBeDestroyed = true;
	}
	
	protected override void UpdateState()
	{
		_leftTime -= Time.deltaTime;
		if(_leftTime < 0)
			Explode();
		else
		{
			float xNew = _dynamicObjTransform.position.x + _speedX * Time.deltaTime;
			Vector3 positionNew = _dynamicObjTransform.position;
			positionNew.x = xNew;
			_dynamicObjTransform.position = positionNew;
			
			float zNew = _dynamicObjTransform.position.z + _speedZ * Time.deltaTime;
			positionNew = _dynamicObjTransform.position;
			positionNew.z = zNew;
			_dynamicObjTransform.position = positionNew;
			
			// Height is stepped before speed, a simple Euler step, so the landing height is only
			// approximately 0.
			_currentHeight += _speedY * Time.deltaTime;
			_speedY += CLUSTER_BOMD_GRAVITY * Time.deltaTime;
			
			// Screen y combines the depth-based ground height with the arc height.
			float yNew = _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent + _currentHeight;
			positionNew = _dynamicObjTransform.position;
			positionNew.y = yNew;
			_dynamicObjTransform.position = positionNew;
		}
		
		// Pauses the explosion sound while the level is in its action state. Afterwards it resumes
		// only if the sound had already started and sound is not muted.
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
	
	public override void Release()
	{
		// The sound object outlives the bomb by its clip length, so the explosion is not cut off.
		GameObject.Destroy(_explodeSound.gameObject, _explodeSound.clip.length);
		
		// Removes the shadow along with the bomb.
		if(_shadow != null)
		{
			_shadow.MarkForDestruction();
			_shadow = null;
		}
		
		base.Release();
	}
	
	public override int GetReach()
	{
		return (int)CLUSTER_BOMB_SHAKE_RANGE;
	}
	
	public override float GetHeightValue()
	{
		return 1;
	}
	
	public override IComboChain GetNextCombo()
	{
		return _playerOwner;
	}
	
	#endregion
	
	#region IAttackInfo implementation
	
	public virtual AttackData GetAttackInfo(IAttackerUnit target)
	{
		float attackValue = _attackValue;
		int attackFactor;
		// A critical hit multiplies by 2 plus the owner's bonus, so 100 with a bonus of 0.5
		// becomes 250. The factor passed as the last argument is 2.
		if(_isCritical == true)
		{
			attackValue *= 2 + _playerOwner.CRITICAL_DAMAGE_UP.value;
			attackFactor = 2;
		}
		else
			attackFactor = 1;
		
		Vector3 targetPosition = target.GetPosition();
		
		float CHARGED_INCREMENT = 0;
		int AFFECT_COUNT = 0;
		return DataLogicV2.ApplyAttackModifiers( new AttackData(GetNextCombo(),
													attackValue,
													targetPosition.x - _dynamicObjTransform.position.x < 0,
													true,
													0,
													CHARGED_INCREMENT,
													0,
													0,
													15,
													2,
													AFFECT_COUNT,
													attackFactor) );
	}
	
	#endregion
}
