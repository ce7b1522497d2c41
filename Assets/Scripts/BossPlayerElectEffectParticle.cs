/*
 * Plays a pooled, pre-animated electric effect that owns a looping sound. The constructor sets
 * scale and clip speed, builds a colour Flasher over the first child Renderer, and instantiates a
 * private AudioSource. Activate starts the sound unless it is muted. Each Tick while active
 * freezes or resumes the clip and sound to follow the level manager's action state, then counts
 * _aniLeftTime down and starts the fade at FadeStartTime. Dispose destroys the sound object.
 */
using System;
using UnityEngine;

[Serializable]
public class BossPlayerElectEffectParticle : BasePreAnimatedParticle
{
	protected Flasher _fadeFlasher;

	protected AudioSource _loopSound;

	[NonSerialized]
	private static float FadeStartTime = 0.33f;

	[NonSerialized]
	private static float AnimationSpeed = 1f;

	public BossPlayerElectEffectParticle(Transform particle, int type, int index)
		: base(particle, type, index)
	{
		particle.localScale = Vector3.one;
		_particleAnimation[ParticleData.fgu[GetTypeId()]].speed = AnimationSpeed;
		// Scales the left time by the clip speed. At speed 2, a left time of 1 s would become 0.5
		// s; at speed 1 it is unchanged.
		_aniLeftTime /= AnimationSpeed;
		_fadeFlasher = new Flasher(_particleTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, ParticleData.fjd, ParticleData.fje, ParticleData.fjf, ParticleData.fjg, Flasher.ColorFlag);
		// Each particle instantiates its own copy of the sound prefab, so pausing or stopping one
		// particle's sound leaves the others playing.
		_loopSound = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.ElectGeneralSound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
		_loopSound.loop = true;
	}

	public override void Tick()
	{
		if (IsActive())
		{
			// While the level manager reports its action state, the clip speed is set to 0 and the
			// sound is paused. Otherwise, speed 1 (the same value as AnimationSpeed) is restored.
			if (MonoBasicLevel.levelManager.IsInActionState())
			{
				if (!string.IsNullOrEmpty(ParticleData.fgu[GetTypeId()]))
				{
					_particleAnimation[ParticleData.fgu[GetTypeId()]].speed = 0f;
				}
				if (_loopSound.isPlaying)
				{
					_loopSound.Pause();
				}
			}
			else
			{
				if (!string.IsNullOrEmpty(ParticleData.fgu[GetTypeId()]))
				{
					_particleAnimation[ParticleData.fgu[GetTypeId()]].speed = 1f;
				}
				// Only a source paused part-way, with a non-zero time, is resumed here. Starting
				// the sound from zero is left to Activate.
				if (_loopSound.time != 0f && !AudioGeneralLogicV2.IsSoundMuted() && !_loopSound.isPlaying)
				{
					_loopSound.Play();
				}
			}
			_aniLeftTime -= Time.deltaTime;
			// The fade starts once the left time reaches FadeStartTime or less. The IsFlashing
			// check keeps later frames from restarting it.
			if (!(_aniLeftTime > FadeStartTime) && !_fadeFlasher.IsFlashing())
			{
				_fadeFlasher.Start(ParticleData.fjh);
			}
			_fadeFlasher.Update();
		}
	}

	public override void Activate(Vector3 position, bool facingRight)
	{
		base.Activate(position, facingRight);
		if (!AudioGeneralLogicV2.IsSoundMuted())
		{
			_loopSound.Play();
		}
	}

	public override void Deactivate()
	{
		// Deactivating a particle that is not active throws, so each Deactivate must follow an
		// Activate.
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
		if (_loopSound.isPlaying)
		{
			_loopSound.Stop();
		}
	}

	public override void Dispose()
	{
		// The sound object was instantiated apart from the particle's transform, so it is stopped
		// and destroyed here before base.Dispose.
		if (_loopSound != null)
		{
			_loopSound.Stop();
			UnityEngine.Object.Destroy(_loopSound.gameObject);
		}
		base.Dispose();
	}
}
