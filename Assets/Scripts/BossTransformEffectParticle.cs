/*
 * Plays a pre-animated effect with one colour Flasher over its first child Renderer. Tick counts
 * _aniLeftTime down and starts the fade once half a second of left time remains. Deactivate throws
 * unless the particle is active; it then parks the particle, rewinds it and resets it.
 */
using System;
using UnityEngine;

[Serializable]
public class BossTransformEffectParticle : BasePreAnimatedParticle
{
	protected Flasher _fadeFlasher;

	[NonSerialized]
	private static float FadeStartTime = 0.5f;

	[NonSerialized]
	private static float AnimationSpeed = 1f;

	public BossTransformEffectParticle(Transform particle, int type, int index)
		: base(particle, type, index)
	{
		particle.localScale = Vector3.one;
		_particleAnimation[ParticleData.fgu[GetTypeId()]].speed = AnimationSpeed;
		// Dividing by a speed of 1 leaves the left time as the base set it.
		_aniLeftTime /= AnimationSpeed;
		_fadeFlasher = new Flasher(_particleTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, ParticleData.fjs, ParticleData.fjt, ParticleData.fju, ParticleData.fjv, Flasher.ColorFlag);
	}

	public override void Tick()
	{
		if (IsActive())
		{
			_aniLeftTime -= Time.deltaTime;
			// The IsFlashing check keeps the fade from restarting on every frame after the
			// threshold.
			if (!(_aniLeftTime > FadeStartTime) && !_fadeFlasher.IsFlashing())
			{
				_fadeFlasher.Start(ParticleData.fjw);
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
		int height = GlobalVars.MinCameraHeight;
		Vector3 position = _particleTransform.position;
		// Only z is changed, to GlobalVars.MinCameraHeight; x and y stay where they were.
		position.z = height;
		_particleTransform.position = position;
		_particleAnimation[ParticleData.fgu[GetTypeId()]].time = 0f;
		_particleAnimation.Stop();
		_fadeFlasher.Reset();
	}
}
