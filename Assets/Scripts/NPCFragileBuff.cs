/*
 * Makes an NPC take a set fragility ratio while the buff lasts and shows a particle 200 units
 * above the NPC. A debuff sound plays when the buff is added. ApplyEffect rewrites the ratio every
 * frame, and Release sets it back to zero and stops the particle.
 */
using System;
using UnityEngine;
using Combat;
[Serializable]
public class NPCFragileBuff : BaseNPCBuff
{
    private float _fragileRatio;
    protected Transform _fragileParticle;
    protected AudioSource _audioSource;
    public NPCFragileBuff(BaseNPC npc, float fragileRatio, float persistTime)
        : base(persistTime, npc, BuffData.BuffTypeId11)
    {
        _fragileRatio = fragileRatio;
    }

    public override void OnAdded()
    {
        GameObject tmpParticle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/FragileParticle"));
        tmpParticle.renderer.materials[0].renderQueue = ParticleData.ParticleRenderQueue;
        _fragileParticle = tmpParticle.transform;

        // The sound is created only when sound is not muted and IsReplacement returns false.
        // Otherwise _audioSource stays null and Release skips destroying it.
        if (!AudioGeneralLogicV2.IsSoundMuted() && !IsReplacement())
        {
            _audioSource = ((GameObject)(UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.DebuffSound) as GameObject))).GetComponent(typeof(AudioSource)) as AudioSource;
            _audioSource.loop = false;
            _audioSource.Play();
        }
    }

    protected override void ApplyEffect()
    {
        if (_npc.IsKilled()){ExpireNow();return;}
        // The ratio is assigned, not added, so while the buff is active the NPC's fragility equals
        // this buff's value.
        _npc.FRAGILE_RATIO = _fragileRatio;
        if (_fragileParticle)
        {
            _fragileParticle.position = _npc.GetTransform().position + new Vector3(0, 200, -5);
        }
    }

    public override void Release()
    {
        // Resets to zero, not to whatever value the NPC had before the buff.
        _npc.FRAGILE_RATIO = 0.0f;
        if (_fragileParticle)
            _fragileParticle.gameObject.particleEmitter.emit = false;
        if (_audioSource)
        {
            UnityEngine.Object.Destroy(_audioSource.gameObject);
        }
    }
}
