/*
 * Stuns an NPC while showing a halt particle. The constructor builds the particle and sizes it
 * from the NPC's class. OnAdded halts the NPC and plays the particle, ApplyEffect updates it each
 * frame, and Release stops and destroys it.
 */
using System;
using UnityEngine;
using Combat;
/// <summary>
/// Stuns the NPC and plays a halt effect sized and placed for its class.
/// </summary>
[Serializable]
public class NPCHaltBuff : BaseNPCBuff
{
    protected HaltParticle _npcHalt;
    private float _time;
    public NPCHaltBuff(BaseNPC npc, float persistTime)
        : base(persistTime, npc, BuffData.BuffTypeId24)
    {
        _time = persistTime;
        _npcHalt = new HaltParticle(npc.GetTransform(),_time);
        _npcHalt.SetScaleAndOffset(NPCData.GetModelScale(npc.GetClass()),(float)NPCData.GetStateIndex(npc.GetClass()), npc.IsPlayer());  
    }

    public override void OnAdded()
    {
        _npc.Halt();
        _npcHalt.Play();
    }

    protected override void ApplyEffect()
    {
        if (_npc.IsKilled()){ExpireNow();return;}
        _npcHalt.UpdateEffect();
    }

    public override void Release()
    {
        _npcHalt.Stop();
        _npcHalt.DestroyEffect();
        _npcHalt = null;
    }
}
