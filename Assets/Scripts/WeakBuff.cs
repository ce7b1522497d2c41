/*
 * Applies a timed weakness debuff to a player. On add it attaches a particle and may play a
 * one-shot sound, each tick writes the weak ratio and orients the particle, and removal clears the
 * ratio and the sound object.
 */
using System;
using UnityEngine;


[Serializable]
public class WeakBuff : BasePlayerBuff
{
    private SafeFloat _weakRatio;

    protected GameObject _weakParticle;

    protected AudioSource _audioSource;

    public WeakBuff(BasicPlayer player, float mWeakRatio, float mBuffLifeTime)
        : base(mBuffLifeTime, player, BuffData.BuffTypeId10) => _weakRatio = new SafeFloat(mWeakRatio);

    public override void OnAdded()
    {
        _weakParticle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/WeakParticle") as GameObject);
        _weakParticle.transform.parent = _player.GetTransform();
        _weakParticle.renderer.materials[0].renderQueue = ParticleData.PARTICLE_RENDERQUEUE_BLACK;
        // The particle is raised 200 units above the player's origin.
        _weakParticle.transform.localPosition = new Vector3(0, 200, 5);
        // The debuff sound object is created only when sound is not muted. Removal handles a null
        // source.
        if (!AudioGeneralLogicV2.IsSoundMuted())
        {
            _audioSource = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.DebuffSound) as GameObject)).GetComponent(typeof(AudioSource));
            _audioSource.loop = false;
            _audioSource.Play();
        }
    }

    protected override void ApplyEffect()
    {
        // A dead player expires the buff at once instead of applying weakness.
        if (_player.IsDead2())
            ExpireNow();
        else
        {
            // The ratio is overwritten on each tick rather than maximised, so when weak buffs
            // overlap the one ticked most recently wins.
            _player.WEAK_RATIO.value = _weakRatio.value;
            if (_weakParticle != null)
            {
                // Local z is -5 for the player and 5 for any other character.
                float faceDir = !_player.IsPlayer() ? 5 : -5;
                Vector3 pos = _weakParticle.transform.localPosition;
                pos.z = faceDir;
                _weakParticle.transform.localPosition = pos;
            }
        }
    }

    public override void Release()
    {
        // Removal writes 0 even if another weak buff is still active, and it only stops the
        // particle's emission without destroying it.
        _player.WEAK_RATIO.value = 0;
        if (_weakParticle != null)
            _weakParticle.particleEmitter.emit = false;
        if (_audioSource != null)
            UnityEngine.Object.Destroy(_audioSource.gameObject);
    }
}
