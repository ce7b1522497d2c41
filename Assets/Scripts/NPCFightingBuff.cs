/*
 * Boosts an NPC's speed and fight power for the buff's duration and keeps a particle effect 90
 * units above the NPC. OnAdded applies both changes, and Release undoes the speed change by
 * dividing by the same factor and zeroes the power ratio.
 */
using System;
using UnityEngine;
using Combat;
[Serializable]
public class NPCFightingBuff : BaseNPCBuff
{
    private float _speedUpRatio;
    private float _powerUpRatio;
    protected Transform _fightingParticle;
    public NPCFightingBuff(BaseNPC npc, float speedUpRatio, float powerUpRatio, float persistTime) 
        : base(persistTime, npc, BuffData.BuffTypeId15)
    {
        _speedUpRatio = speedUpRatio;
        _powerUpRatio = powerUpRatio;
    }

    public override void OnAdded()
    {
        // Speed is multiplied, so Release must divide by the same factor to undo it.
        _npc.SPEED_UP_RATIO *= 1 + _speedUpRatio;
        // Power is added here, but Release resets it to zero rather than subtracting.
        _npc.FIGHT_POWER_UP_RATIO += _powerUpRatio;

        GameObject tmpParticle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/NPC120BuffParticle"));
        tmpParticle.renderer.materials[0].renderQueue = ParticleData.ParticleRenderQueue;
        _fightingParticle = tmpParticle.transform;
    }

    protected override void ApplyEffect()
    {
        if (_npc.IsKilled()){ExpireNow();return;}
        if (_fightingParticle)
            _fightingParticle.position = _npc.GetTransform().position + new Vector3(0, 90, -5);
    }

    public override void Release()
    {
        _npc.SPEED_UP_RATIO /= (1 + _speedUpRatio);
        _npc.FIGHT_POWER_UP_RATIO = 0;
        // Release turns off emission on the particle.
        if (_fightingParticle) 
            _fightingParticle.gameObject.particleEmitter.emit = false;
    }
}
