/*
 * Gives the player an attack bonus and an attached particle for the buff's lifetime. OnAdded
 * parents the particle to the player, and ApplyEffect writes the bonus and places the particle by
 * character side. Release and OnActivated both clear the bonus and stop emission.
 */
using System;
using UnityEngine;


[Serializable]
public class SacrificeBuff : BasePlayerBuff
{
    // 攻击力加成
    private float _attackUpRatio;

    // 当前剩余时间
    protected float _time;

    protected GameObject _stimulateParticle;

    public SacrificeBuff(BasicPlayer player, float mBuffLifeTime, float attackUpRatio)
        : base(mBuffLifeTime, player, BuffData.BuffTypeId22)
    {
        _attackUpRatio = attackUpRatio;
        _time = mBuffLifeTime;
    }

    public override void OnAdded()
    {
        _stimulateParticle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/AttackUp1Particle") as GameObject);
        _stimulateParticle.transform.parent = _player.GetTransform();
        _stimulateParticle.renderer.materials[0].renderQueue = ParticleData.PARTICLE_RENDERQUEUE_BLACK;
        _stimulateParticle.transform.localPosition = new Vector3(0, 0, 5);
    }

    protected override void ApplyEffect()
    {
        // The bonus is written outright, not merged with any larger current value as StimulateBuff
        // does.
        _player.SACRIFICE_ALL_ATTACK_UP.value = _attackUpRatio;
        if (_stimulateParticle != null)
        {
            // Players put the particle at local z -5, and other characters put it at 5.
            float faceDir = !_player.IsPlayer() ? 5 : -5;
            Vector3 pos = _stimulateParticle.transform.localPosition;
            pos.z = faceDir;
            _stimulateParticle.transform.localPosition = pos;
        }
    }

    public override void Release()
    {
        _player.SACRIFICE_ALL_ATTACK_UP.value = 0;
        // The particle object stays in the scene with emission switched off.
        if (_stimulateParticle != null)
            _stimulateParticle.particleEmitter.emit = false;
    }

    public override void OnActivated()
    {
        _player.SACRIFICE_ALL_ATTACK_UP.value = 0;
        if (_stimulateParticle != null)
            _stimulateParticle.particleEmitter.emit = false;
    }

    public virtual float GetAttackUpRatio() => _attackUpRatio;
}
