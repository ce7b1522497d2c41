/*
 * Plays a pre-animated effect whose skin and summon circle fade together, while the circle also
 * spins. The constructor swaps the shader on two ground meshes, caches the circle's transform, and
 * builds two colour Flashers with the same settings. Each Tick counts _aniLeftTime down, starts
 * both flashers at FadeStartTime, and turns the circle about z. Deactivate parks the particle,
 * rewinds it and resets it.
 */
using System;
using UnityEngine;

[Serializable]
public class BossSummonEffectParticle : BasePreAnimatedParticle
{
	protected Flasher[] _fadeFlasher;

	private Transform _summonCircleTransform;

	[NonSerialized]
	private static float FadeStartTime = 0.5f;

	[NonSerialized]
	private static float AnimationSpeed = 1f;

	[NonSerialized]
	private static float RotationSpeed = 90f;

	public BossSummonEffectParticle(Transform particle, int type, int index)
		: base(particle, type, index)
	{
		particle.localScale = Vector3.one;
		_particleAnimation[ParticleData.fgu[GetTypeId()]].speed = AnimationSpeed;
		_aniLeftTime /= AnimationSpeed;
		(_particleTransform.Find("SummonGround").transform.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
		(_particleTransform.Find("LightGround").transform.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
		// The circle's transform is cached so Tick does not search the hierarchy every frame.
		_summonCircleTransform = _particleTransform.Find("SummonGround").transform;
		_fadeFlasher = new Flasher[2];
		_fadeFlasher[0] = new Flasher((_particleTransform.Find("BossSummonSkin").GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer) as Renderer, ParticleData.fji, ParticleData.fjj, ParticleData.fjk, ParticleData.fjl, Flasher.ColorFlag);
		// This flasher works on the same SummonGround renderer whose material shader was swapped
		// above.
		_fadeFlasher[1] = new Flasher((_particleTransform.Find("SummonGround").GetComponent(typeof(MeshRenderer)) as MeshRenderer) as Renderer, ParticleData.fji, ParticleData.fjj, ParticleData.fjk, ParticleData.fjl, Flasher.ColorFlag);
	}

	public override void Tick()
	{
		if (IsActive())
		{
			_aniLeftTime -= Time.deltaTime;
			// Each flasher is started only while it is not already flashing, and both use fjm.
			if (!(_aniLeftTime > FadeStartTime) && !_fadeFlasher[0].IsFlashing())
			{
				_fadeFlasher[0].Start(ParticleData.fjm);
			}
			if (!(_aniLeftTime > FadeStartTime) && !_fadeFlasher[1].IsFlashing())
			{
				_fadeFlasher[1].Start(ParticleData.fjm);
			}
			_fadeFlasher[0].Update();
			_fadeFlasher[1].Update();
			// The circle turns RotationSpeed degrees per second. At 60 frames per second, each
			// Tick adds about 1.5 degrees. localEulerAngles reads back within 0 to 360, so the
			// stored angle stays bounded.
			float angle = _summonCircleTransform.localEulerAngles.z + Time.deltaTime * RotationSpeed;
			Vector3 angles = _summonCircleTransform.localEulerAngles;
			angles.z = angle;
			_summonCircleTransform.localEulerAngles = angles;
		}
	}

	public override void Deactivate()
	{
		// Deactivating a particle that is not active throws.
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
		_fadeFlasher[0].Reset();
		_fadeFlasher[1].Reset();
	}
}
