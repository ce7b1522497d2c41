/*
 * Weakens an NPC while marking it with a particle and a debuff sound. OnAdded creates the particle
 * and, unless sound is muted, plays the sound; ApplyEffect keeps the weakness ratio and the
 * particle position up to date and expires the buff once the NPC is killed; Release zeroes the
 * ratio, stops the particle's emission and destroys the sound object.
 */
using UnityEngine;
using System;

[Serializable]
public class NPCWeakBuff : BaseNPCBuff
{
	private float _weakRatio = 0f;
	protected Transform _weakParticle;
	protected AudioSource _audioSource;

	public NPCWeakBuff(BaseNPC npc, float weakRatio, float time) : base(time, npc, BuffData.BuffTypeId10)
	{
		this._weakRatio = weakRatio;
	}

	public override void OnAdded()
	{
		// The particle is never parented to the NPC, so ApplyEffect moves it to 200 units above
		// the NPC every frame.
		GameObject _particle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/WeakParticle"));
		_particle.renderer.materials[0].renderQueue = ParticleData.playerFrontLayer;
		this._weakParticle = _particle.transform;
		// When muted, _audioSource stays null, so Release skips destroying it.
		if (!AudioGeneralLogicV2.IsSoundMuted())
		{
			_audioSource = ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.DebuffSound))).GetComponent(typeof(AudioSource)) as AudioSource;
			_audioSource.loop = false;
			_audioSource.Play();
		}
	}

	protected override void ApplyEffect()
	{
		if (_npc.IsKilled())
		{
			ExpireNow();
		}
		else
		{
			// Reapplied every frame while alive; Release resets it to 0.
			_npc.WEAK_RATIO = _weakRatio;
			if (_weakParticle)
				_weakParticle.position = _npc.GetTransform().position + new Vector3(0, 200, -5);
		}
	}
	public override void Release()
	{
		// Zero is the neutral weakness value, undoing what ApplyEffect set.
		_npc.WEAK_RATIO = 0;
		if (_weakParticle)
			((Component)_weakParticle).gameObject.particleEmitter.emit = false;
		if (_audioSource)
			UnityEngine.Object.Destroy(_audioSource.gameObject);
	}
}
