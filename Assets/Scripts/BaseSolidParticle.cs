/*
 * Animates a pooled solid particle as a tumbling, bouncing body. Launch activates the particle and
 * gives it a random velocity, a random starting scale and a target scale, plus a random z
 * rotation. Tick then moves it once per frame under gravity and bounces it off a sloped ground
 * line. It also spins the particle in the direction of travel and grows its x and y scale toward
 * the target. IsFinished reports true once the number of bounces reaches the count set at launch.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseSolidParticle : BaseParticle
{
	protected Vector3 _speed;
	protected float _finalScale;
	protected int _hitGroundCount;
	protected int _rotateAngleSpeed;
	protected int _hitGroundTotalCount;
	
	public BaseSolidParticle(Transform particleTransform, int particleTypeID, int gameObjectID) : base(particleTransform, particleTypeID, gameObjectID)
	{
		_speed = new Vector3(0,0,0);
		_finalScale = 1.0f;
		_hitGroundCount = 0;
		_rotateAngleSpeed = 360;
		_hitGroundTotalCount = 0;
	}
	
	public override void Launch(Vector3 pos, bool is_left, int move_dir_x, int move_dir_y)
	{
		// The move_dir values index ParticleData's range arrays. An all-zero scale range selects
		// the ParticleData scale defaults.
		Launch(pos, is_left, ParticleData.moveRangeX[move_dir_x], ParticleData.moveRangeY[move_dir_y], ParticleData.moveRangeZ, new Vector2(), ParticleData.rotateAngleSpeed, ParticleData.hitGroundTotalCount);
	}
	
	public override void Launch(Vector3 pos, bool is_left, Vector2 moveRangeX, Vector2 moveRangeY, Vector2 moveRangeZ, Vector2 scaleRange, int rotateAngleSpeed, int hitGroundTotalCount)
	{
		base.Activate(pos);
		
		_rotateAngleSpeed = rotateAngleSpeed;
		_hitGroundTotalCount = hitGroundTotalCount;
		_speed = new Vector3(UnityEngine.Random.Range(moveRangeX.x, moveRangeX.y), 
		UnityEngine.Random.Range(moveRangeY.x, moveRangeY.y), 
		UnityEngine.Random.Range(moveRangeZ.x, moveRangeZ.y));
		if (is_left)
		{
			// Mirroring only the sign lets one set of ranges serve both directions.
			_speed.x = -_speed.x;
		}
		
		float scale;
		// With the default ranges, the particle starts at a size from scaleRangeY and grows toward
		// a separate size from scaleRange. With an explicit range, the start size and the final
		// size are the same, so Tick never grows it.
		if (scaleRange == Vector2.zero)
		{
			scale = UnityEngine.Random.Range(ParticleData.scaleRangeY.x, ParticleData.scaleRangeY.y);
			var scaleVec = _particleTransform.localScale;
			scaleVec.y = scale;
			_particleTransform.localScale = scaleVec;
			scaleVec.x = scale;
			_particleTransform.localScale = scaleVec;
				
			_finalScale = UnityEngine.Random.Range(ParticleData.scaleRange.x, ParticleData.scaleRange.y);
		}
		else
		{
			scale = UnityEngine.Random.Range(scaleRange.x, scaleRange.y);
			var scaleVec = _particleTransform.localScale;
			scaleVec.y = scale;
			_particleTransform.localScale = scaleVec;
			scaleVec.x = scale;
			_particleTransform.localScale = scaleVec;
				
			_finalScale = scale;
		}
			
		// The integer overload returns 0 to 359, so the angle is always a whole number of degrees.
		var rotateZ = UnityEngine.Random.Range(0, 360);
		var rotateVec = _particleTransform.localEulerAngles;
		rotateVec.z = rotateZ;
		_particleTransform.localEulerAngles = rotateVec;
		 
		_hitGroundCount = 0;
	}
	
	public override void Deactivate()
	{
		base.Deactivate();
	}
	
	public override void Tick()
	{
		if (!IsActive())
			return;
		
		//move
		if (_particleTransform.position.y < _particleTransform.position.z * LevelConstants.FieldOfViewTangent) //hit ground
		{
			_hitGroundCount++;
			
			// All three axes are damped before y flips. The particle is then snapped onto the
			// ground line so the next step starts from the surface and does not stay below it.
			_speed *= ParticleData.bounceSlow;
			_speed.y = -_speed.y;
			
			var posVec = _particleTransform.position;
			posVec.y = _particleTransform.position.z * LevelConstants.FieldOfViewTangent;
			_particleTransform.position = posVec;
		}
		_particleTransform.position = _particleTransform.position + _speed * Time.deltaTime;
		
		//set speed
		_speed.y = _speed.y + ParticleData.gravityAccelY * Time.deltaTime;
		
		//rotate
		if (_speed.x <= 0.0f)
		{
			var rotateZ = _particleTransform.localEulerAngles.z + _rotateAngleSpeed * Time.deltaTime;		
			var rotateVec = _particleTransform.localEulerAngles;
			rotateVec.z = rotateZ;
			_particleTransform.localEulerAngles = rotateVec;
		}
		else
		{
			var rotateZ = _particleTransform.localEulerAngles.z - _rotateAngleSpeed * Time.deltaTime;		
			var rotateVec = _particleTransform.localEulerAngles;
			rotateVec.z = rotateZ;
			_particleTransform.localEulerAngles = rotateVec;
		}
		
		//scale	
		if (_particleTransform.localScale.x < _finalScale)
		{
			// Both axes grow at scaleIncreaseSpeedY per second and only x is compared. With x =
			// 0.5, a target of 0.6, a speed of 1 and a deltaTime of 0.2, the scale would reach
			// 0.7, so the check below clamps both axes to 0.6.
			var scaleY = _particleTransform.localScale.y + ParticleData.scaleIncreaseSpeedY * Time.deltaTime;
			var scaleVec = _particleTransform.localScale;
			scaleVec.y = scaleY;
			_particleTransform.localScale = scaleVec;
			
			var scaleX = scaleY;
			scaleVec = _particleTransform.localScale;
			scaleVec.x = scaleX;
			_particleTransform.localScale = scaleVec;
		
			if (_particleTransform.localScale.x >= _finalScale)
			{
				scaleY = _finalScale;
				scaleVec = _particleTransform.localScale;
				scaleVec.y = scaleY;
				_particleTransform.localScale = scaleVec;
				
				scaleX = scaleY;
				scaleVec = _particleTransform.localScale;
				scaleVec.x = scaleX;
				_particleTransform.localScale = scaleVec;
			}
		}
	}
	
	public override Boolean IsFinished()
    {
        // An inactive particle never reports finished. An active particle with a total of 0
        // reports finished straight away.
        return (IsActive() && _hitGroundCount >= _hitGroundTotalCount);
    }
}
