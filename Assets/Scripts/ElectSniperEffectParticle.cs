/*
 * Plays a pre-animated effect with one colour Flasher over its first child Renderer. Tick counts
 * _aniLeftTime down and starts the fade once it reaches FadeStartTime. Deactivate throws unless
 * the particle is active; it then parks the particle, rewinds it and resets it.
 */
using System;
using UnityEngine;

[Serializable]
public class ElectSniperEffectParticle : BasePreAnimatedParticle
{
	protected Flasher _fadeFlasher;

	[NonSerialized]
	private static float FadeStartTime = 1f;

	[NonSerialized]
	private static float AnimationSpeed = 1f;

	public ElectSniperEffectParticle(Transform particle, int type, int index)
		: base(particle, type, index)
	{
		_particleAnimation[ParticleData.fgu[GetTypeId()]].speed = AnimationSpeed;
		// At speed 1, this division leaves the left time unchanged.
		_aniLeftTime /= AnimationSpeed;
		_fadeFlasher = new Flasher(_particleTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, ParticleData.fjx, ParticleData.fjy, ParticleData.fjz, ParticleData.fka, Flasher.ColorFlag);
	}

	public override void Tick()
	{
		if (IsActive())
		{
			_aniLeftTime -= Time.deltaTime;
			// The fade starts once at most one second of left time remains, and is never restarted
			// while flashing.
			if (!(_aniLeftTime > FadeStartTime) && !_fadeFlasher.IsFlashing())
			{
				_fadeFlasher.Start(ParticleData.fkb);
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
		position.z = height;
		// Only z is moved, to GlobalVars.MinCameraHeight.
		_particleTransform.position = position;
		_particleAnimation[ParticleData.fgu[GetTypeId()]].time = 0f;
		_particleAnimation.Stop();
		_fadeFlasher.Reset();
	}
}
