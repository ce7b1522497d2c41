/*
 * Plays an explosion effect at 0.65 scale whose clip runs 1.6 times faster. Its left time is
 * rescaled to match, and one colour Flasher fades it out from FadeStartTime on. Deactivate throws
 * unless the particle is active; it then parks the particle, rewinds it and resets it.
 */
using System;
using UnityEngine;

[Serializable]
public class ContainerExplodeEffectParticle : BasePreAnimatedParticle
{
	protected Flasher _fadeFlasher;

	[NonSerialized]
	private static float FadeStartTime = 1.25f;

	[NonSerialized]
	private static float AnimationSpeed = 1.6f;

	public ContainerExplodeEffectParticle(Transform particle, int type, int index)
		: base(particle, type, index)
	{
		particle.localScale = Vector3.one * 0.65f;
		_particleAnimation[ParticleData.fgu[GetTypeId()]].speed = AnimationSpeed;
		// The left time is converted to the faster clip. For example, 2 s becomes 1.25 s, which
		// already equals FadeStartTime, so the fade would start on the first Tick.
		_aniLeftTime /= AnimationSpeed;
		_fadeFlasher = new Flasher(_particleTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, ParticleData.fhs, ParticleData.fht, ParticleData.fhu, ParticleData.fhv, Flasher.ColorFlag);
	}

	public override void Tick()
	{
		if (IsActive())
		{
			_aniLeftTime -= Time.deltaTime;
			// The check allows at most one start while the fade is running.
			if (!(_aniLeftTime > FadeStartTime) && !_fadeFlasher.IsFlashing())
			{
				_fadeFlasher.Start(ParticleData.fhw);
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
		_particleAnimation[ParticleData.fgu[GetTypeId()]].time = 0f;
		_particleAnimation.Stop();
		_fadeFlasher.Reset();
	}
}
