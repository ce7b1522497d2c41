using System;
using UnityEngine;

/// <summary>
/// An elite modifier on one NPC. ApplyEffect changes the NPC's ratios and RemoveEffect undoes it;
/// Update runs each frame while the NPC lives.
/// </summary>
[Serializable]
public class BaseElite
{
    protected BaseNPC _npc;

    protected int ELITE_TYPE_ID;

    public BaseElite(BaseNPC npc)
    {
        _npc = npc;
    }

    public virtual int GetEliteTypeId()
    {
        return ELITE_TYPE_ID;
    }

    public virtual void ApplyEffect()
    {
        _npc.STRONG_RETREAT_RATIO *= NPCData.AnimationSpeed;
    }

    public virtual void RemoveEffect()
    {
        _npc.STRONG_RETREAT_RATIO /= NPCData.AnimationSpeed;
    }

    public virtual void Update()
    {
        if (_npc.IsKilled()) RemoveEffect();
    }

    /// <summary>A shield elite flashes its shield on the side that was hit.</summary>
    public virtual void ShowShieldHit(bool fromLeft)
    {
        MonoBasicLevel.levelManager.GetParticleManager().ShowBlockEffect(_npc.GetPosition() + new Vector3(fromLeft ? -40 : 40, 0, -1));
    }
}
