/*
 * Plays a pre-animated effect that faces left or right and bounces, fading through one colour
 * Flasher. Activate sets the facing and starts the Bounce helper. Each Tick counts _aniLeftTime
 * down, updates the flasher, starts the fade at FadeStartTime, and advances the bounce. Unlike its
 * siblings, the constructor leaves scale and clip speed as they are.
 */
using System;
using UnityEngine;

[Serializable]
public class DecapitateEffectParticle : BasePreAnimatedParticle
{
	protected Flasher _fadeFlasher;

	protected Bounce _bounce;

	[NonSerialized]
	private static float FadeStartTime = 0.33f;

	[NonSerialized]
	protected static float BounceAmplitude = 0.5f;

	[NonSerialized]
	protected static Vector3 BounceScale = new Vector3(0.45f, 0.45f, 0.45f);

	[NonSerialized]
	protected static float BounceSpeed = 5f;

	public DecapitateEffectParticle(Transform particle, int type, int index)
		: base(particle, type, index)
	{
		_fadeFlasher = new Flasher(_particleTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, ParticleData.fkm, ParticleData.fkn, ParticleData.fko, ParticleData.fkp, Flasher.ColorFlag);
		_bounce = new Bounce();
	}

	public override void Tick()
	{
		if (IsActive())
		{
			_aniLeftTime -= Time.deltaTime;
			_fadeFlasher.Update();
			// The flasher is updated before this check, so a fade started here is first updated on
			// the next Tick.
			if (!(_aniLeftTime > FadeStartTime) && !_fadeFlasher.IsFlashing())
			{
				_fadeFlasher.Start(ParticleData.fkq);
			}
			_bounce.Tick();
		}
	}

	public override void Activate(Vector3 position, bool facingRight)
	{
		base.Activate(position, facingRight);
		// Facing left turns the particle 180 degrees about y; facing right leaves the y angle at
		// 0.
		int angle = ((!facingRight) ? 180 : 0);
		Vector3 angles = _particleTransform.localEulerAngles;
		angles.y = angle;
		_particleTransform.localEulerAngles = angles;
		// The bounce is started on the particle's own GameObject, using the static amplitude,
		// scale and speed.
		_bounce.Begin(GetTransform().gameObject, BounceAmplitude, new Vector3(0f, 0f, 0f), BounceScale, BounceSpeed);
	}

	public override void Deactivate()
	{
		// Calling Deactivate on an inactive particle throws. Only the position and the flasher are
		// reset here.
		if (!_isActive)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_isActive = false;
		int height = GlobalVars.MinCameraHeight;
		Vector3 position = _particleTransform.position;
		position.z = height;
		_particleTransform.position = position;
		_fadeFlasher.Reset();
	}
}
