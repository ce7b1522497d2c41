/*
 * Runs a pre-animated effect whose ring skin and back mesh fade together, using one colour Flasher
 * for each renderer with shared settings. Tick counts _aniLeftTime down and starts both flashers
 * once it reaches FadeStartTime. Deactivate parks the particle, rewinds it and resets it for
 * reuse.
 */
using System;
using UnityEngine;

[Serializable]
public class BossSealEffectParticle : BasePreAnimatedParticle
{
	protected Flasher[] _fadeFlasher;

	[NonSerialized]
	private static float FadeStartTime = 0.5f;

	[NonSerialized]
	private static float AnimationSpeed = 1f;

	public BossSealEffectParticle(Transform particle, int type, int index)
		: base(particle, type, index)
	{
		particle.localScale = Vector3.one;
		_particleAnimation[ParticleData.fgu[GetTypeId()]].speed = AnimationSpeed;
		_aniLeftTime /= AnimationSpeed;
		_fadeFlasher = new Flasher[2];
		// The particle needs children named RingSkin and BossBackTag. Transform.Find returns null
		// when a child is missing, and the GetComponent call then throws.
		_fadeFlasher[0] = new Flasher((_particleTransform.Find("RingSkin").GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer) as Renderer, ParticleData.fjn, ParticleData.fjo, ParticleData.fjp, ParticleData.fjq, Flasher.ColorFlag);
		_fadeFlasher[1] = new Flasher((_particleTransform.Find("BossBackTag").GetComponent(typeof(MeshRenderer)) as MeshRenderer) as Renderer, ParticleData.fjn, ParticleData.fjo, ParticleData.fjp, ParticleData.fjq, Flasher.ColorFlag);
	}

	public override void Tick()
	{
		if (IsActive())
		{
			_aniLeftTime -= Time.deltaTime;
			// Each flasher is checked on its own, so it is started only when it is not already
			// flashing; both flashers use fjr.
			if (!(_aniLeftTime > FadeStartTime) && !_fadeFlasher[0].IsFlashing())
			{
				_fadeFlasher[0].Start(ParticleData.fjr);
			}
			if (!(_aniLeftTime > FadeStartTime) && !_fadeFlasher[1].IsFlashing())
			{
				_fadeFlasher[1].Start(ParticleData.fjr);
			}
			_fadeFlasher[0].Update();
			_fadeFlasher[1].Update();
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
		// Only z is moved, to GlobalVars.MinCameraHeight; x and y stay where the effect last was.
		position.z = height;
		_particleTransform.position = position;
		// The clip is left at its start rather than at the frame it had reached.
		_particleAnimation[ParticleData.fgu[GetTypeId()]].time = 0f;
		_particleAnimation.Stop();
		_fadeFlasher[0].Reset();
		_fadeFlasher[1].Reset();
	}
}
