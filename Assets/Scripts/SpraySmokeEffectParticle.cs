/*
 * Pre-animated smoke effect drawn at twice its size. Each tick counts down the remaining animation
 * time and starts a renderer color fade once one second or less is left. Deactivation moves it to
 * the minimum camera height on z, rewinds and stops its animation, and resets the fade so the
 * instance can be activated again.
 */
using System;
using UnityEngine;

[Serializable]
public class SpraySmokeEffectParticle : BasePreAnimatedParticle
{
	private static float _generalLeftTime = 1f;

	private static float RATIO = 1f;

	protected Flasher _fadeFlasher;

	public SpraySmokeEffectParticle(Transform transform, int particleID, int globalIndex)
		: base(transform, particleID, globalIndex)
	{
		transform.localScale = Vector3.one * 2f;
		(_particleAnimation[ParticleData.fgu[GetTypeId()]] as AnimationState).speed = RATIO;
		_aniLeftTime /= RATIO;
		_fadeFlasher = new Flasher((Renderer)_particleTransform.GetComponentInChildren(typeof(Renderer)), ParticleData.fic, ParticleData.fid, ParticleData.fie, ParticleData.fif, Flasher.ColorFlag);
	}

	public override void Tick()
	{
		if (IsActive())
		{
			_aniLeftTime -= Time.deltaTime;
			// The fade starts only when it is not already running, so the flasher is not restarted
			// on every tick of the last second.
			if (_aniLeftTime <= _generalLeftTime && !_fadeFlasher.IsFlashing())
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
		int globalZ = GlobalVars.MinCameraHeight;
		Vector3 position;
		Vector3 vector = position = _particleTransform.position;
		float num3 = position.z = globalZ;
		Vector3 vector3 = _particleTransform.position = position;
		(_particleAnimation[ParticleData.fgu[GetTypeId()]] as AnimationState).time = 0f;
		_particleAnimation.Stop();
		_fadeFlasher.Reset();
	}
}
