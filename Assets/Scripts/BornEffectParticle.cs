/*
 * Spawn effect built from a ground mesh and a skinned cloud mesh, both faded out by Flashers as
 * the clip's remaining time runs low. Activate tints the _Emission color of both materials, then
 * collapses the x scale to zero. The first active Tick restores that scale with the facing sign
 * kept in _attackFaceLeft.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BornEffectParticle : BasePreAnimatedParticle
{
	protected Flasher _groundFadeFlasher;

	protected Flasher _cloudFadeFlasher;

	protected bool _attackFaceLeft;

	[NonSerialized]
	private static float FadeStartTime = 0.7f;

	public BornEffectParticle(Transform particleTransform, int typeId, int particleId)
		: base(particleTransform, typeId, particleId)
	{
		_groundFadeFlasher = new Flasher(_particleTransform.GetComponentInChildren<MeshRenderer>(), ParticleData.fhn, ParticleData.fho, ParticleData.fhp, ParticleData.fhq, Flasher.ColorFlag);
		_cloudFadeFlasher = new Flasher(_particleTransform.GetComponentInChildren<SkinnedMeshRenderer>(), ParticleData.fhn, ParticleData.fho, ParticleData.fhp, ParticleData.fhq, Flasher.ColorFlag);
	}

	public override void Activate(Vector3 position, bool faceLeft, bool useDarkTint)
	{
		base.Activate(position, faceLeft);
		_attackFaceLeft = faceLeft;
		// useDarkTint picks two darker emission colors; otherwise both meshes get the same grey,
		// with alpha 0.392 in all four colors.
		if (useDarkTint)
		{
			_particleTransform.GetComponentInChildren<SkinnedMeshRenderer>().material.SetColor("_Emission", new Color(0.12f, 0f, 0.2f, 0.392f));
			_particleTransform.GetComponentInChildren<MeshRenderer>().material.SetColor("_Emission", new Color(0.255f, 0.015f, 0.172f, 0.392f));
		}
		else
		{
			_particleTransform.GetComponentInChildren<SkinnedMeshRenderer>().material.SetColor("_Emission", new Color(0.392f, 0.392f, 0.392f, 0.392f));
			_particleTransform.GetComponentInChildren<MeshRenderer>().material.SetColor("_Emission", new Color(0.392f, 0.392f, 0.392f, 0.392f));
		}
		Vector3 scale = _particleTransform.localScale;
		// x is zeroed after base.Activate has already set the facing scale, so the particle has no
		// width until Tick runs.
		scale.x = 0f;
		_particleTransform.localScale = scale;
	}

	public override void Tick()
	{
		if (IsActive())
		{
			_aniLeftTime -= Time.deltaTime;
			// Only the ground flasher's state gates the start, so both fades begin together at 0.7
			// seconds left and start just once.
			if (!(_aniLeftTime > FadeStartTime) && !_groundFadeFlasher.IsFlashing())
			{
				_groundFadeFlasher.Start(ParticleData.fhr);
				_cloudFadeFlasher.Start(ParticleData.fhr);
			}
			_groundFadeFlasher.Update();
			_cloudFadeFlasher.Update();
			// A zero x means Activate has run since the last Tick; the sign then follows faceLeft,
			// as in the base Activate.
			if (_particleTransform.localScale.x == 0f)
			{
				Vector3 scale = _particleTransform.localScale;
				scale.x = _attackFaceLeft ? _originalLocalScale : -_originalLocalScale;
				_particleTransform.localScale = scale;
			}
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
		_groundFadeFlasher.Reset();
		_cloudFadeFlasher.Reset();
	}
}
