/*
 * Pre-animated explosion effect. On activation it turns to face the given direction and bounces
 * from zero to 0.45 scale over half a second. Each tick counts down the animation and starts a
 * renderer color fade once 0.33 seconds or less remain. Deactivation moves it to the minimum
 * camera height on z and resets the fade, without rewinding the animation.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponDieExplodeEffectParticle : BasePreAnimatedParticle
{
	protected Flasher _fadeFlasher;

	private static float TIME_LIMIT_FOR_FADE = 0.33f;

	protected Bounce _bounce;

	protected static float BounceDuration = 0.5f;

	protected static Vector3 BounceScale = new Vector3(0.45f, 0.45f, 0.45f);

	protected static float BounceIntensity = 5f;

	public WeaponDieExplodeEffectParticle(Transform transform, int particleID, int globalIndex)
		: base(transform, particleID, globalIndex)
	{
		_fadeFlasher = new Flasher((Renderer)_particleTransform.GetComponentInChildren(typeof(Renderer)), ParticleData.fkw, ParticleData.fkx, ParticleData.fky, ParticleData.fkz, Flasher.ColorFlag);
		_bounce = new Bounce();
	}

	public override void Tick()
	{
		if (IsActive())
		{
			_aniLeftTime -= Time.deltaTime;
			_fadeFlasher.Update();
			// The flasher is updated before this check, so a fade started here first advances on
			// the next tick.
			if (_aniLeftTime <= TIME_LIMIT_FOR_FADE && !_fadeFlasher.IsFlashing())
			{
				_fadeFlasher.Start(ParticleData.fla);
			}
			_bounce.Tick();
		}
	}

	public override void Activate(Vector3 startPosition, bool isFaceRight)
	{
		base.Activate(startPosition, isFaceRight);
		// Facing right turns the effect 180 degrees around y; facing left keeps it at 0.
		int newEulerAngleY = (!isFaceRight) ? 0 : 180;
		Vector3 localEulerAngles;
		Vector3 vector = localEulerAngles = _particleTransform.localEulerAngles;
		float num3 = localEulerAngles.y = newEulerAngleY;
		Vector3 vector3 = _particleTransform.localEulerAngles = localEulerAngles;
		_bounce.Begin(GetTransform().gameObject, BounceDuration, Vector3.zero, BounceScale, BounceIntensity);
	}

	public override void Deactivate()
	{
		if (!_isActive)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_isActive = false;
		int globalZ = GlobalVars.MinCameraHeight;
		Vector3 position;
		Vector3 vector = position = _particleTransform.position;
		float num3 = position.z = globalZ;
		Vector3 vector3 = _particleTransform.position = position;
		_fadeFlasher.Reset();
	}
}
