/*
 * Plays a baked animation clip on a pooled particle and times it, with the clip name and duration
 * looked up in ParticleData.fgu and fgv by type id. Activate sets facing, starts the clip and
 * loads the timer, and Tick counts the timer down only while active. IsFinished turns true once an
 * active particle's time reaches zero, so its pool can call Deactivate, which moves the particle
 * to z = GlobalVars.MinCameraHeight and rewinds the clip. The effect subclasses reuse this flow
 * and add fades.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BasePreAnimatedParticle : BaseParticle
{
	protected Animation _particleAnimation;

	protected float _aniLeftTime;

	protected float _originalLocalScale;

	public BasePreAnimatedParticle(Transform particleTransform, int typeId, int particleId)
		: base(particleTransform, typeId, particleId)
	{
		// When all three checks pass, a particle whose instance name matches one of the six blood
		// prefab clones gets its child skin's main texture replaced by a loaded asset; any other
		// name leaves skinName null and is skipped.
		if (SPGeneralLogic.rga() && !AudioGeneralLogicV2.IsBloodOff() && GlobalVars.DefaultRetryCount != GlobalVars.StateIndex10)
		{
			string particleName = _particleTransform.name;
			string skinName = null;
			if (particleName == "CenterBlood_01(Clone)")
			{
				skinName = "CenterBlood_01_Skin";
			}
			else if (particleName == "CenterBlood_02(Clone)")
			{
				skinName = "CenterBlood_02_Skin";
			}
			else if (particleName == "CenterBlood_03(Clone)")
			{
				skinName = "CenterBlood_03_Skin";
			}
			else if (particleName == "ShootBlood_01(Clone)")
			{
				skinName = "ShootBlood_01_Skin";
			}
			else if (particleName == "ShootBlood_02(Clone)")
			{
				skinName = "ShootBlood_02_Skin";
			}
			else if (particleName == "ShootBlood_03(Clone)")
			{
				skinName = "ShootBlood_03_Skin";
			}
			if (skinName != null)
			{
				_particleTransform.Find(skinName).renderer.material.mainTexture = AssetBundleDataV2.LoadAsset(ParticleData.fes) as Texture2D;
			}
		}
		_particleAnimation = _particleTransform.animation;
		_aniLeftTime = 0;
		// Kept for Activate, which uses this x scale as is for faceLeft and negated otherwise.
		_originalLocalScale = _particleTransform.localScale.x;
	}

	public override void Activate(Vector3 position, bool faceLeft)
	{
		base.Activate(position);
		Vector3 scale = _particleTransform.localScale;
		scale.x = faceLeft ? _originalLocalScale : -_originalLocalScale;
		_particleTransform.localScale = scale;
		string animationName = ParticleData.fgu[GetTypeId()];
		if (!string.IsNullOrEmpty(animationName))
		{
			_particleAnimation.Play(animationName);
		}
		_aniLeftTime = ParticleData.fgv[GetTypeId()];
	}

	public override void Tick()
	{
		if (IsActive())
		{
			_aniLeftTime -= Time.deltaTime;
		}
	}

	public override bool IsFinished()
	{
		return IsActive() && !(_aniLeftTime > 0f);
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
	}

	public override void Dispose()
	{
		string animationName = ParticleData.fgu[GetTypeId()];
		if (!string.IsNullOrEmpty(animationName))
		{
			_particleAnimation[animationName].time = 0f;
			_particleAnimation.Stop();
		}
		base.Dispose();
	}
}
