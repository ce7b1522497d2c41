/*
 * Laser effect that loops part of its clip a limited number of times, can follow an owning unit,
 * and fades its gun skin at the end. Tick does nothing while inactive. While the level manager is
 * in its action state, Tick pauses the clip and returns before looping, following or counting
 * down. SetOwner records the offset to the owner, so it has to come after Activate, which zeroes
 * the offset.
 */
using System;
using Combat;
using UnityEngine;

[System.Serializable]
public class BossLaserEffectParticle : BasePreAnimatedParticle
{
	protected IAttackerUnit _owner;

	protected Vector3 _offset;

	protected int _repeatedTimes;

	protected AnimationState _animation;

	protected Flasher _fadeFlasher;

	[NonSerialized]
	private static float FadeStartTime = 0.1f;

	[NonSerialized]
	private static float AnimationSpeed = 1f;

	public BossLaserEffectParticle(Transform particleTransform, int typeId, int particleId)
		: base(particleTransform, typeId, particleId)
	{
		particleTransform.localScale = Vector3.one * 0.5f;
		_animation = _particleAnimation[ParticleData.fgu[GetTypeId()]];
		_animation.speed = AnimationSpeed;
		_aniLeftTime /= AnimationSpeed;
		_fadeFlasher = new Flasher(_particleTransform.Find("BossLaserGun_Skin").GetComponent<SkinnedMeshRenderer>(), ParticleData.fll, ParticleData.flm, ParticleData.fln, ParticleData.flo, Flasher.ColorFlag);
	}

	public override void Tick()
	{
		if (!IsActive())
		{
			return;
		}
		string animationName = ParticleData.fgu[GetTypeId()];
		if (MonoBasicLevel.levelManager.IsInActionState())
		{
			if (!string.IsNullOrEmpty(animationName))
			{
				_particleAnimation[animationName].speed = 0f;
			}
			return;
		}
		if (!string.IsNullOrEmpty(animationName))
		{
			_particleAnimation[animationName].speed = 1f;
		}
		// Once the clip passes the dlx mark, it jumps back to dlw plus the overshoot, so time
		// stays continuous: a time 0.02 past dlx resumes 0.02 past dlw. Because Activate sets the
		// count to 1, this jump happens at most dlv minus 1 times per use.
		if (!(_animation.time <= NPC_300_Data.dlx) && _repeatedTimes < NPC_300_Data.dlv)
		{
			_repeatedTimes++;
			_animation.time = NPC_300_Data.dlw + (_animation.time - NPC_300_Data.dlx);
		}
		// The owner position is followed here only while the owner is alive, keeping the offset
		// taken in SetOwner.
		if (_owner != null && _owner.IsAlive())
		{
			_particleTransform.position = _owner.GetPosition() + _offset;
		}
		_aniLeftTime -= Time.deltaTime;
		if (!(_aniLeftTime > FadeStartTime) && !_fadeFlasher.IsFlashing())
		{
			_fadeFlasher.Start(ParticleData.flp);
		}
		_fadeFlasher.Update();
	}

	public override void Activate(Vector3 position, bool faceLeft)
	{
		base.Activate(position, faceLeft);
		_repeatedTimes = 1;
		_offset = Vector3.zero;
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
	}

	public virtual void SetOwner(IAttackerUnit owner)
	{
		// A null owner is ignored, which leaves any earlier owner and offset in place.
		if (owner != null)
		{
			_owner = owner;
			_offset = _particleTransform.position - _owner.GetPosition();
		}
	}
}
