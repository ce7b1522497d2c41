/*
 * Slows the player by writing its slow ratio on every apply, and shows a particle attached to the
 * player at local z -5 while the buff lasts.
 */
using System;
using UnityEngine;


[Serializable]
public class SlowBuff : BasePlayerBuff
{
    private float _slowValue;

    protected GameObject _slowParticle;

    protected ParticleEmitter _slowParticleEmitter;

    public SlowBuff(BasicPlayer player, float mSlowValue, float mBuffLifeTime)
        : base(mBuffLifeTime, player, BuffData.BuffTypeId02) => _slowValue = mSlowValue;

    public override void OnAdded()
    {
        _slowParticle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/SlowNPCParticle") as GameObject);
        _slowParticleEmitter = _slowParticle.particleEmitter;
        _slowParticle.renderer.materials[0].renderQueue = ParticleData.PARTICLE_RENDERQUEUE_BLACK;
        _slowParticle.transform.parent = _player.GetTransform();
        _slowParticle.transform.localPosition = new Vector3(0, 0, -5);
    }

    /// <summary>
    /// The ratio is overwritten rather than merged, so the latest write wins.
    /// </summary>
    protected override void ApplyEffect() => _player.BUFF_SLOW_RATIO.value = _slowValue;

    public override void Release()
    {
        // Release writes 1.0, not 0 as the sheep slow ratio does, and stops emission without
        // destroying the particle.
        _player.BUFF_SLOW_RATIO.value = 1.0f;
        _slowParticleEmitter.emit = false;
    }
}
