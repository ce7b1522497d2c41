/*
 * Plays a pre-animated effect scaled to 1.5 times its size, with one colour Flasher over its first
 * child Renderer. Tick counts _aniLeftTime down and starts the fade once it reaches FadeStartTime.
 * Deactivate parks the particle, rewinds it and resets it for reuse.
 */
using System;
using UnityEngine;

[Serializable]
public class BossSwirlEffectParticle : BasePreAnimatedParticle
{
	protected Flasher _fadeFlasher;

	[NonSerialized]
	private static float FadeStartTime = 0.33f;

	[NonSerialized]
	private static float AnimationSpeed = 1f;

	public BossSwirlEffectParticle(Transform particle, int type, int index)
		: base(particle, type, index)
	{
		particle.localScale = Vector3.one * 1.5f;
		_particleAnimation[ParticleData.fgu[GetTypeId()]].speed = AnimationSpeed;
		// Dividing by a speed of 1 leaves the left time unchanged.
		_aniLeftTime /= AnimationSpeed;
		_fadeFlasher = new Flasher(_particleTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, ParticleData.fit, ParticleData.fiu, ParticleData.fiv, ParticleData.fiw, Flasher.ColorFlag);
	}

	public override void Tick()
	{
		if (IsActive())
		{
			_aniLeftTime -= Time.deltaTime;
			// The fade starts once the left time is at or below 0.33, and only if it is not
			// already running.
			if (!(_aniLeftTime > FadeStartTime) && !_fadeFlasher.IsFlashing())
			{
				_fadeFlasher.Start(ParticleData.fix);
			}
			_fadeFlasher.Update();
		}
	}

	public override void Deactivate()
	{
		// Calling Deactivate on an inactive particle throws.
		if (!_isActive)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_isActive = false;
		int height = GlobalVars.MinCameraHeight;
		Vector3 position = _particleTransform.position;
		position.z = height;
		_particleTransform.position = position;
		// The clip is left at its start rather than where it stopped.
		_particleAnimation[ParticleData.fgu[GetTypeId()]].time = 0f;
		_particleAnimation.Stop();
		_fadeFlasher.Reset();
	}
}
