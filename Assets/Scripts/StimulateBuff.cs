/*
 * Raises a player's attack and speed ratios while the buff lasts, with an attached particle. Each
 * apply keeps the higher of this buff's values and the player's current ones, so overlapping buffs
 * hold the strongest. Release sets both ratios to 0 and stops emission.
 */
using System;
using UnityEngine;


[Serializable]
public class StimulateBuff : BasePlayerBuff
{
    private SafeFloat _attackUp;

    [NonSerialized]
    private static float DefaultLifetime = 1f;

    private SafeFloat _speedUp;

    protected GameObject _stimulateParticle;

    /// <summary>
    /// The second argument becomes the attack bonus and the third the speed bonus. The lifetime
    /// passed to the base is always DefaultLifetime, which is 1.
    /// </summary>
    public StimulateBuff(BasicPlayer player, float mReduceDmgRatio, float mBuffLifeTime)
        : base(DefaultLifetime, player, BuffData.StimulateBuffTypeId)
    {
        _attackUp = new SafeFloat(mReduceDmgRatio);
        _speedUp = new SafeFloat(mBuffLifeTime);
    }

    public override void OnAdded()
    {
        _stimulateParticle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/ViolentPlayerParticle") as GameObject);
        _stimulateParticle.transform.parent = _player.GetTransform();
        _stimulateParticle.renderer.materials[0].renderQueue = ParticleData.PARTICLE_RENDERQUEUE_BLACK;
        _stimulateParticle.transform.localPosition = new Vector3(0, 0, 5);
    }

    protected override void ApplyEffect()
    {
        // Example: a player attack ratio of 0.5 with this buff at 0.3 stays at 0.5.
        _player.STIMULATE_ATTACK_UP_RATIO.value = _attackUp.value > _player.STIMULATE_ATTACK_UP_RATIO.value
            ? _attackUp.value : _player.STIMULATE_ATTACK_UP_RATIO.value;
        _player.STIMULATE_SPEED_UP_RATIO.value = _speedUp.value > _player.STIMULATE_SPEED_UP_RATIO.value
            ? _speedUp.value : _player.STIMULATE_SPEED_UP_RATIO.value;
        if (_stimulateParticle != null)
        {
            // As in SacrificeBuff, players put the particle at local z -5 and other characters at
            // 5.
            float faceDir = !_player.IsPlayer() ? 5 : -5;
            Vector3 pos = _stimulateParticle.transform.localPosition;
            pos.z = faceDir;
            _stimulateParticle.transform.localPosition = pos;
        }
    }

    public override void Release()
    {
        _player.STIMULATE_ATTACK_UP_RATIO.value = 0;
        _player.STIMULATE_SPEED_UP_RATIO.value = 0;
        if (_stimulateParticle != null)
            _stimulateParticle.particleEmitter.emit = false;
    }

    public virtual float GetAttackUpRatio() => _attackUp.value;
}
