/*
 * Explosion effect that plays the inherited clip and fades both the blast mesh and a separate
 * ground mesh near the end. Two Flashers built from the same ParticleData parameters run in step:
 * Tick starts both once the remaining time falls to FadeStartTime and updates them every frame,
 * and Deactivate resets them so the next use starts unfaded. HideGround and SetScale adjust the
 * ground and the size between uses.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BombExplodeEffectParticle : BasePreAnimatedParticle
{
	protected Flasher _fadeFlasher;

	protected Flasher _groundFadeFlasher;

	[NonSerialized]
	private static float FadeStartTime = 1.25f;

	[NonSerialized]
	private static float AnimationSpeed = 1f;

	public BombExplodeEffectParticle(Transform particleTransform, int typeId, int particleId)
		: base(particleTransform, typeId, particleId)
	{
		particleTransform.localScale = Vector3.one * 1f;
		_particleAnimation[ParticleData.fgu[GetTypeId()]].speed = AnimationSpeed;
		_aniLeftTime /= AnimationSpeed;
		_fadeFlasher = new Flasher(_particleTransform.GetComponentInChildren<Renderer>(), ParticleData.fhx, ParticleData.fhy, ParticleData.fhz, ParticleData.fia, Flasher.ColorFlag);
		// The ground material's shader is replaced before the ground Flasher is built from that
		// same renderer.
		_particleTransform.Find("Ground").GetComponent<MeshRenderer>().material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
		_groundFadeFlasher = new Flasher(_particleTransform.Find("Ground").GetComponent<MeshRenderer>(), ParticleData.fhx, ParticleData.fhy, ParticleData.fhz, ParticleData.fia, Flasher.ColorFlag);
	}

	public virtual void HideGround()
	{
		_particleTransform.Find("Ground").localScale = Vector3.zero;
	}

	public override void Activate(Vector3 position, bool faceLeft)
	{
		base.Activate(position, faceLeft);
		// Brings the ground back to full size after any HideGround call, using the scale last set
		// by SetScale.
		_particleTransform.Find("Ground").localScale = Vector3.one * _originalLocalScale;
	}

	public override void Tick()
	{
		if (IsActive())
		{
			_aniLeftTime -= Time.deltaTime;
			// With FadeStartTime at 1.25, a remaining time that drops from 1.3 to 1.2 starts both
			// fades; the IsFlashing check keeps them from restarting on later frames.
			if (!(_aniLeftTime > FadeStartTime) && !_fadeFlasher.IsFlashing())
			{
				_fadeFlasher.Start(ParticleData.fib);
				_groundFadeFlasher.Start(ParticleData.fib);
			}
			_fadeFlasher.Update();
			_groundFadeFlasher.Update();
		}
	}

	public override void Deactivate()
	{
		if (!_isActive)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_isActive = false;
		Vector3 position = _particleTransform.position;
		position.z = GlobalVars.MinCameraHeight;
		_particleTransform.position = position;
		_particleAnimation[ParticleData.fgu[GetTypeId()]].time = 0f;
		_particleAnimation.Stop();
		_fadeFlasher.Reset();
		_groundFadeFlasher.Reset();
	}

	public virtual void SetExplodeSkin(int skin)
	{
		// A skin outside 1 to 4 leaves the current material unchanged.
		if (skin >= 1 && skin <= 4)
		{
			_particleTransform.Find("Explode_Skin").renderer.material = AssetBundleDataV2.LoadAsset("Effect/Particle/ExplodeEffect" + skin) as Material;
		}
	}

	public virtual void SetScale(float scale)
	{
		_originalLocalScale = scale;
		_particleTransform.localScale = Vector3.one * _originalLocalScale;
	}
}
