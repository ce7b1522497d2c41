/*
 * Shows a particle effect on the player while the buff lasts, switching it on in OnAdded and off
 * in Release; ApplyEffect does nothing.
 */
using System;


[Serializable]
public class PurifyBuff : BasePlayerBuff
{
    private UnityEngine.Transform _purifyParticleTrans;

    public PurifyBuff(float mBuffLifetime, BasicPlayer player)
        : base(mBuffLifetime, player, BuffData.BuffTypeId37)
    {
    }

    public override void OnAdded() => _player.ShowEffectParticle("Effect/PureParticle/PurifyParticle", true, null);

    protected override void ApplyEffect()
    {
    }

    public override void Release() => _player.ShowEffectParticle("Effect/PureParticle/PurifyParticle", false, null);
}
