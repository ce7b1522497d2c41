/*
 * Plays a pooled, pre-animated electric effect with its own looping AudioSource. Activate starts
 * the sound unless it is muted. Each Tick pauses or resumes the clip and sound to follow the level
 * manager's action state, counts _aniLeftTime down, and starts the colour fade at FadeStartTime.
 * SetLeftTime lets a caller move the point where the fade begins. Deactivate stops the sound and
 * the clip, and Dispose destroys the instantiated sound object.
 */
using System;
using UnityEngine;

[Serializable]
public class BossSelfElectEffectParticle : BasePreAnimatedParticle
{
	protected Flasher _fadeFlasher;

	protected AudioSource _loopSound;

	[NonSerialized]
	private static float FadeStartTime = 0.33f;

	[NonSerialized]
	private static float AnimationSpeed = 1f;

	public BossSelfElectEffectParticle(Transform particle, int type, int index)
		: base(particle, type, index)
	{
		particle.localScale = Vector3.one;
		_particleAnimation[ParticleData.fgu[GetTypeId()]].speed = AnimationSpeed;
		// The left time is divided by the clip speed; at speed 1 this leaves it as it was.
		_aniLeftTime /= AnimationSpeed;
		_fadeFlasher = new Flasher(_particleTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, ParticleData.fiy, ParticleData.fiz, ParticleData.fja, ParticleData.fjb, Flasher.ColorFlag);
		_loopSound = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.ElectGeneralSound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
		// Looping is switched on here, so the sound plays until Pause, Stop or Dispose ends it.
		_loopSound.loop = true;
	}

	public override void Tick()
	{
		if (IsActive())
		{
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
				// A non-zero time marks a source that was paused part-way. A source at time zero
				// is not started here.
				if (_loopSound.time != 0f && !AudioGeneralLogicV2.IsSoundMuted() && !_loopSound.isPlaying)
				{
					_loopSound.Play();
				}
			}
			// The countdown runs in both branches above, so fade timing keeps going while the clip
			// is frozen.
			_aniLeftTime -= Time.deltaTime;
			if (!(_aniLeftTime > FadeStartTime) && !_fadeFlasher.IsFlashing())
			{
				_fadeFlasher.Start(ParticleData.fjc);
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
		// A second Deactivate without an Activate in between throws.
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

	/// <summary>
	/// Overwrites the countdown. For example, SetLeftTime(1) starts the fade about 0.67 s later,
	/// once 1 minus the elapsed time reaches FadeStartTime, 0.33.
	/// </summary>
	public virtual void SetLeftTime(float leftTime)
	{
		_aniLeftTime = leftTime;
	}

	public override void Dispose()
	{
		// The sound object lives outside the particle's hierarchy, so it is destroyed separately
		// before base.Dispose.
		if (_loopSound != null)
		{
			_loopSound.Stop();
			UnityEngine.Object.Destroy(_loopSound.gameObject);
		}
		base.Dispose();
	}
}
