/*
 * Simulates a thrown projectile that flies in a ballistic arc toward a fixed ground point and
 * explodes where it lands. The constructor solves the flight time and launch velocities from the
 * start height, the ground distance and a launch angle. Each UpdateState then steps the position
 * under gravity NPC_300_Data.g and tilts the sprite to its current slope, while UpdateView
 * alternates UV frames on the child Fire mesh. When the flight time runs out, Explode hits the
 * opposing group, spawns a bomb effect, shakes the camera and flags the object for removal, and
 * Release later frees the sound object and the shadow.
 */
using UnityEngine;
using System;
using Combat;

[Serializable]
public class NPC300Bullet : BaseDynamicObject, IAttackInfo
{
	protected float CAMERA_SHAKE_TIME = 0.2f;

	protected float CAMERA_SHAKE_RANGE = 3f;

	private static int dynamicObjectDataID = DynamicObjectData.ObjectIdEntry31;

	/// <summary>
	/// Two animation frames of four UV corners each, written as pixel positions divided by 1024;
	/// UpdateView reads them in groups of four.
	/// </summary>
	private static Vector2[] explodeUVs = new Vector2[] {
			new Vector2(0.000000f/1024f, 148.000000f/1024f),
			new Vector2(376.000000f/1024f, 532.000000f/1024f),
			new Vector2(376.000000f/1024f, 148.000000f/1024f),
			new Vector2(0.000000f/1024f, 532.000000f/1024f),
			new Vector2(0.000000f/1024f, 536.000000f/1024f),
			new Vector2(408.000000f/1024f, 1024.000000f/1024f),
			new Vector2(408.000000f/1024f, 536.000000f/1024f),
			new Vector2(0.000000f/1024f, 1024.000000f/1024f)
		};

	private static float ANIMATION_TIME = 0.01f;

	private bool _isToBeDestroyed = false;

	protected float _targetX;

	protected float _targetZ;

	protected float _speedX;

	protected float _speedZ;

	protected float _speedY;

	/// <summary>
	/// Logical height above the ground, kept apart from the rendered y, which also carries a depth
	/// offset taken from z.
	/// </summary>
	protected float _currentHeight;

	/// <summary>
	/// Seconds until impact; UpdateState calls Explode once this drops below zero.
	/// </summary>
	protected float _leftTime;

	private float _attackValue;

	private float _retreatDistance;

	private BaseNPC _owner;

	private Mesh _fireEffectMesh;

	private float _playedTime;

	private int _currentAniID;

	protected ShadowParticle _shadow;

	protected AudioSource _explodeSound;

	public NPC300Bullet(GameObject dynamicObj, float positionX, float height, float positionZ, float playerHeight, int initMapID, int targetX, int targetZ, float attackValue, float retreatDistance, BaseNPC owner)
		: base(dynamicObj, dynamicObjectDataID, (int)positionX, (int)positionZ, initMapID, false)
	{
		_targetX = targetX;
		_targetZ = targetZ;
		_attackValue = attackValue;
		_retreatDistance = retreatDistance;

		// y is written last because it is derived from the z just set: rendered y is z times
		// LevelConstants.FieldOfViewTangent plus the height above ground.
		Vector3 position = _dynamicObjTransform.position;
		position.x = positionX;
		_dynamicObjTransform.position = position;
		position = _dynamicObjTransform.position;
		position.z = positionZ;
		_dynamicObjTransform.position = position;
		position = _dynamicObjTransform.position;
		position.y = _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent + height;
		_dynamicObjTransform.position = position;
		_currentHeight = height;

		// Horizontal distance to the target in the x/z plane; height is handled separately.
		float distance = Mathf.Sqrt( (_dynamicObjTransform.position.x - _targetX) * (_dynamicObjTransform.position.x - _targetX) +
			(_dynamicObjTransform.position.z - _targetZ) * (_dynamicObjTransform.position.z - _targetZ) );
		// Flight time chosen so the arc ends at height zero: with t² = (2h + 2·tanθ·d)/(-g), the
		// vertical speed below works out to tanθ·d/t against a horizontal speed of d/t, so
		// playerHeight acts as the launch angle in degrees. g must be negative for the root to be
		// real. Example: h = 100, d = 0 and g = -200 give t = 1 and a vertical speed of 0, a
		// straight drop.
		_leftTime = Mathf.Sqrt( (2 * _currentHeight + 2 * Mathf.Tan(playerHeight * Mathf.Deg2Rad) * (distance)) / (-NPC_300_Data.g) );
		_speedX = (_targetX - _dynamicObjTransform.position.x) / _leftTime;
		_speedZ = (_targetZ - _dynamicObjTransform.position.z) / _leftTime;
		// Solves h + vY·t + ½·g·t² = 0 for vY, so the height reaches zero just as _leftTime does.
		_speedY = (-_currentHeight)/_leftTime - 0.5f * NPC_300_Data.g * _leftTime;

		// Sets the x scale to the negated z scale, mirroring the sprite when the target lies at
		// larger x.
		if( targetX > positionX )
		{
			Vector3 scale = _dynamicObjTransform.localScale;
			scale.x = -_dynamicObjTransform.localScale.z;
			_dynamicObjTransform.localScale = scale;
		}
		Vector3 angles = _dynamicObjTransform.localEulerAngles;
		// The starting tilt matches the launch angle; UpdateState then follows the actual slope.
		angles.z = -playerHeight;
		_dynamicObjTransform.localEulerAngles = angles;

		_owner = owner;

		_fireEffectMesh = ((MeshFilter) _dynamicObjTransform.Find("Fire").GetComponent(typeof(MeshFilter))).mesh;
		_playedTime = 0;
		_currentAniID = 0;

		_shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow(_dynamicObjTransform, NPC_300_Data.shadowParticleID);

		// The sound lives on its own instantiated object so it can keep playing after the bullet
		// is gone.
		_explodeSound = (AudioSource) ((GameObject) GameObject.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.NpcThrowExplodeSound) as GameObject)).GetComponent(typeof(AudioSource));
		_explodeSound.loop = false;
	}

	protected override void UpdateView()
	{
		// Advances the fire animation once per ANIMATION_TIME; with eight UV entries the frame
		// index alternates 0, 1, 0, 1.
		_playedTime += Time.deltaTime;
		if( _playedTime >= ANIMATION_TIME )
		{
			_playedTime = 0;
			_currentAniID = (_currentAniID + 1) % (explodeUVs.Length / 4);
			// Mesh.uv hands back a copy, so the array is edited and assigned back; only the first
			// four vertices change.
			Vector2[] iniUVs = _fireEffectMesh.uv;
			for( int j = 0; j < 4; ++ j )
			{
				iniUVs[j] = explodeUVs[_currentAniID * 4 + j];
			}
			_fireEffectMesh.uv = iniUVs;
		}
	}

	protected virtual void Explode()
	{
		// Hits players when the owner is hostile and monsters when it is friendly.
		int[] target = !_owner.GetIsFriendly() ? EntityData.entityGroupPlayers : EntityData.entityGroupMonsters;
		InteractiveManager.InteractAllByTags(this, target, new int[]  { InteractiveManager.Tag01 });
		
		// Drops the sprite to ground level at its current depth before the bomb effect is placed
		// there.
		float iniZ = _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent;
		Vector3 position = _dynamicObjTransform.position;
		position.y = iniZ;
		_dynamicObjTransform.position = position;
		MonoBasicLevel.levelManager.GetParticleManager().AddBombEffect(_dynamicObjTransform.position);
		MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
		if( !AudioGeneralLogicV2.IsSoundMuted() )
			_explodeSound.Play();

		_isToBeDestroyed = true;
	}

	protected override void UpdateState()
	{
		_leftTime -= Time.deltaTime;
		if( _leftTime < 0 )
		{
			Explode();
		}
		else
		{
			float iniX = _dynamicObjTransform.position.x;
			float iniY = _dynamicObjTransform.position.y;
			float iniZ = _dynamicObjTransform.position.z;

			Vector3 position = _dynamicObjTransform.position;
			// x and z move at constant speed; the height follows the parabola, with the vertical
			// speed updated after the position each step.
			position.x = _dynamicObjTransform.position.x + _speedX * Time.deltaTime;
			_dynamicObjTransform.position = position;
			position = _dynamicObjTransform.position;
			position.z = _dynamicObjTransform.position.z + _speedZ * Time.deltaTime;
			_dynamicObjTransform.position = position;
			_currentHeight += _speedY * Time.deltaTime;
			_speedY += NPC_300_Data.g * Time.deltaTime;
			position = _dynamicObjTransform.position;
			position.y = _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent + _currentHeight;
			_dynamicObjTransform.position = position;

			// The tilt comes from this frame's on-screen movement in x and y, so the sprite points
			// along its path.
			float deltaX = _dynamicObjTransform.position.x - iniX;
			float deltaY = _dynamicObjTransform.position.y - iniY;
			float deltaZ = _dynamicObjTransform.position.z - iniZ;
			float pitch = Mathf.Atan(deltaY / deltaX) * Mathf.Rad2Deg;
			Vector3 angles = _dynamicObjTransform.localEulerAngles;
			angles.z = -pitch;
			_dynamicObjTransform.localEulerAngles = angles;
		}

		// While the level is in its action state the explosion sound is paused; afterwards, a
		// sound stopped partway (time not zero) resumes unless muted.
		if (MonoBasicLevel.levelManager.IsInActionState ())
		{
			if (_explodeSound.isPlaying)
				_explodeSound.Pause ();
		}
		else
		{
			if(_explodeSound.time != 0)
				if( !AudioGeneralLogicV2.IsSoundMuted() )
					_explodeSound.Play();
		}
	}

	public virtual void MarkToBeDestroyed()
	{
		_isToBeDestroyed = true;
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	public override void Release()
	{
		// Destruction waits one clip length so an explosion sound already playing can finish; the
		// shadow reference is cleared so a repeated Release skips it.
		GameObject.Destroy(_explodeSound.gameObject, _explodeSound.clip.length);
		if (_shadow != null)
		{
			_shadow.MarkForDestruction();
			_shadow = null;
		}
		base.Release();
	}

	public override void Tick()
	{
		base.Tick();
	}

	public override void Kill()
	{
		// Only flags the bullet; the actual removal goes through IsMarkedForDestroy.
		MarkToBeDestroyed();
	}

	public override int GetReach()
	{
		return (int) NPC_300_Data.collisionRange;
	}

	public override float GetHeightValue()
	{
		return NPC_300_Data.height;
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit target)
	{
		Vector3 targetPos = target.GetPosition();
		// Atan2(0, dx) gives π when the target lies at smaller x and 0 otherwise, so the knockback
		// direction runs only along x.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue, IsPlayer(), true, _retreatDistance, Mathf.Atan2(0, targetPos.x - _dynamicObjTransform.position.x), 0, 0, 3, 2, 0, 1));
	}

	public override IComboChain GetNextCombo()
	{
		// Null when the owner does not implement IComboChain.
		return _owner as IComboChain;
	}
}
