/*
 * Pre-animated damage effect scaled to half size. Each tick counts down the remaining animation
 * time, and once 0.3 seconds or less remain it starts a color fade on its renderer. Deactivation
 * moves it to the minimum camera height on z, rewinds the animation to time zero, stops it and
 * resets the fade.
 */
using System;
using UnityEngine;

[Serializable]
public class ReflexDamageEffectParticle : BasePreAnimatedParticle
{
	protected Flasher _fadeFlasher;

	private static float _generalLeftTime = 0.3f;

	private static float RATIO = 1f;

	private static float DAMAGE_RATIO = 0.5f;

	public ReflexDamageEffectParticle(Transform transform, int particleID, int globalIndex)
		: base(transform, particleID, globalIndex)
	{
		transform.localScale = Vector3.one * DAMAGE_RATIO;
		(_particleAnimation[ParticleData.fgu[GetTypeId()]] as AnimationState).speed = RATIO;
		// Dividing by the speed ratio keeps the countdown in seconds; at RATIO 1 the value is
		// unchanged.
		_aniLeftTime /= RATIO;
		_fadeFlasher = new Flasher((Renderer)_particleTransform.GetComponentInChildren(typeof(Renderer)), ParticleData.fmk, ParticleData.fml, ParticleData.fmm, ParticleData.fmn, Flasher.ColorFlag);
	}

	public override void Tick()
	{
		if (IsActive())
		{
			_aniLeftTime -= Time.deltaTime;
			if (_aniLeftTime <= _generalLeftTime && !_fadeFlasher.IsFlashing())
			{
				_fadeFlasher.Start(ParticleData.fig);
			}
			_fadeFlasher.Update();
		}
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
		(_particleAnimation[ParticleData.fgu[GetTypeId()]] as AnimationState).time = 0f;
		_particleAnimation.Stop();
		_fadeFlasher.Reset();
	}
}
