/*
 * Pre-animated smoke puff drawn at 0.75 scale. Each tick counts down the remaining animation time,
 * and once one second or less is left it starts a color fade on its renderer. Deactivation moves
 * it to the minimum camera height on z, rewinds and stops the animation, and resets the fade.
 */
using System;
using UnityEngine;

[Serializable]
public class RPGSmokeEffectParticle : BasePreAnimatedParticle
{
	private static float _generalLeftTime = 1f;

	private static float RATIO = 1f;

	protected Flasher _fadeFlasher;

	public RPGSmokeEffectParticle(Transform transform, int particleID, int globalIndex)
		: base(transform, particleID, globalIndex)
	{
		transform.localScale = Vector3.one * 0.75f;
		(_particleAnimation[ParticleData.fgu[GetTypeId()]] as AnimationState).speed = RATIO;
		// Keeps the countdown in real seconds when the playback speed changes; with RATIO at 1 it
		// is unchanged, while a RATIO of 2 would turn 2 seconds into 1.
		_aniLeftTime /= RATIO;
		_fadeFlasher = new Flasher((Renderer)_particleTransform.GetComponentInChildren(typeof(Renderer)), ParticleData.fic, ParticleData.fid, ParticleData.fie, ParticleData.fif, Flasher.ColorFlag);
	}

	public override void Tick()
	{
		if (IsActive())
		{
			_aniLeftTime -= Time.deltaTime;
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
