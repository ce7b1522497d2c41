/*
 * Plays an explosion effect at unit scale with one colour Flasher over its first child Renderer.
 * Tick counts _aniLeftTime down and starts the fade once one second of left time remains.
 * Deactivate throws unless the particle is active; it then parks the particle, rewinds it and
 * resets it.
 */
using System;
using UnityEngine;

[Serializable]
public class DummyExplodeEffectParticle : BasePreAnimatedParticle
{
	protected Flasher _fadeFlasher;

	[NonSerialized]
	private static float FadeStartTime = 1f;

	[NonSerialized]
	private static float AnimationSpeed = 1f;

	public DummyExplodeEffectParticle(Transform particle, int type, int index)
		: base(particle, type, index)
	{
		particle.localScale = Vector3.one;
		_particleAnimation[ParticleData.fgu[GetTypeId()]].speed = AnimationSpeed;
		// Dividing by a speed of 1 leaves the left time unchanged.
		_aniLeftTime /= AnimationSpeed;
		_fadeFlasher = new Flasher(_particleTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, ParticleData.fic, ParticleData.fid, ParticleData.fie, ParticleData.fif, Flasher.ColorFlag);
	}

	public override void Tick()
	{
		if (IsActive())
		{
			_aniLeftTime -= Time.deltaTime;
			// The fade starts at or below 1 s of left time, and only when no fade is already
			// running.
			if (!(_aniLeftTime > FadeStartTime) && !_fadeFlasher.IsFlashing())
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
		int height = GlobalVars.MinCameraHeight;
		Vector3 position = _particleTransform.position;
		position.z = height;
		_particleTransform.position = position;
		// The clip is left at its start for the next activation.
		_particleAnimation[ParticleData.fgu[GetTypeId()]].time = 0f;
		_particleAnimation.Stop();
		_fadeFlasher.Reset();
	}
}
