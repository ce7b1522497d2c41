/*
 * Pooled summon effect that bounces from zero to the caller's scale when activated. After
 * StartFadeOut, it fades its renderer's color and releases itself to the particle manager once the
 * fade has ended. Deactivation moves it to the minimum camera height on z and resets the fade.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class NPCSummonedEffectParticle : BasePreAnimatedParticle
{
	protected Flasher _fadeFlasher;

	private static float TIME_LIMIT_FOR_FADE = 0.33f;

	protected bool _faded;

	protected static float BounceDuration = 0.5f;

	protected static float BounceIntensity = 3f;

	protected Bounce _bounce;
	public virtual void StartFadeOut()
	{
		_fadeFlasher.Start(ParticleData.fkg);
		_faded = true;
	}

	public NPCSummonedEffectParticle(Transform transform, int particleID, int globalIndex)
		: base(transform, particleID, globalIndex)
	{
		_fadeFlasher = new Flasher((Renderer)_particleTransform.GetComponentInChildren(typeof(Renderer)), ParticleData.fkc, ParticleData.fkd, ParticleData.fke, ParticleData.fkf, Flasher.ColorFlag);
		_bounce = new Bounce();
	}

	public override void Tick()
	{
		if (IsActive())
		{
			_fadeFlasher.Update();
			// Release needs both conditions: a flasher that simply is not running does nothing
			// here, because _faded stays false until StartFadeOut sets it.
			if (!_fadeFlasher.IsFlashing() && _faded)
			{
				MonoBasicLevel.levelManager.GetParticleManager().ReleaseParticle(ParticleData.ffx, this);
			}
			_bounce.Tick();
		}
	}

	public override void Activate(Vector3 startPosition, bool isFaceRight, Vector3 originalScale)
	{
		// The caller's original scale is the end point of the bounce, which starts from zero.
		base.Activate(startPosition, isFaceRight);
		_bounce.Begin(GetTransform().gameObject, BounceDuration, Vector3.zero, originalScale, BounceIntensity);
		_faded = false;
	}

	public override void Deactivate()
	{
		if (!_isActive)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_isActive = false;
		// Only z changes, to the minimum camera height; x and y keep their last values.
		int globalZ = GlobalVars.MinCameraHeight;
		Vector3 position;
		Vector3 vector = position = _particleTransform.position;
		float num3 = position.z = globalZ;
		Vector3 vector3 = _particleTransform.position = position;
		_fadeFlasher.Reset();
	}
}
