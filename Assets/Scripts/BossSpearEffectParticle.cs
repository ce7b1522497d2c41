/*
 * Plays a pre-animated effect shrunk to a fifth of its size. A single colour Flasher on its
 * skinned child starts fading once _aniLeftTime falls to FadeStartTime. Deactivate parks the
 * particle, rewinds it and resets it so it can be activated again.
 */
using System;
using UnityEngine;

[Serializable]
public class BossSpearEffectParticle : BasePreAnimatedParticle
{
	protected Flasher _fadeFlasher;

	[NonSerialized]
	private static float FadeStartTime = 0.1f;

	[NonSerialized]
	private static float AnimationSpeed = 1f;

	public BossSpearEffectParticle(Transform particle, int type, int index)
		: base(particle, type, index)
	{
		particle.localScale = Vector3.one * 0.2f;
		_particleAnimation[ParticleData.fgu[GetTypeId()]].speed = AnimationSpeed;
		_aniLeftTime /= AnimationSpeed;
		// The prefab must have a child named BossStabEffect_Skin. Otherwise Find returns null and
		// the GetComponent call throws.
		_fadeFlasher = new Flasher((_particleTransform.Find("BossStabEffect_Skin").GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer) as Renderer, ParticleData.flq, ParticleData.flr, ParticleData.fls, ParticleData.flt, Flasher.ColorFlag);
	}

	public override void Tick()
	{
		if (IsActive())
		{
			_aniLeftTime -= Time.deltaTime;
			// With a threshold of 0.1, the fade begins only in the last tenth of a second of left
			// time.
			if (!(_aniLeftTime > FadeStartTime) && !_fadeFlasher.IsFlashing())
			{
				_fadeFlasher.Start(ParticleData.flu);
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
