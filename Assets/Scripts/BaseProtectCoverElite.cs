using System;
using UnityEngine;

/// <summary>
/// Elite wrapped in a protective cover that cuts the damage of one kind: physical for the white
/// cover, elemental for the others. DataLogicV2 shows the cover when it reduced a hit.
/// </summary>
[Serializable]
public class BaseProtectCoverElite : BaseElite
{
    [NonSerialized]
    public static int PROTECT_COVER_WHITE = 0;
    [NonSerialized]
    public static int PROTECT_COVER_COLOR = 1;
    [NonSerialized]
    private static float COVER_DAMAGE_REDUCE = 0.5f;

    protected int _coverType;

    public BaseProtectCoverElite(BaseNPC npc) : base(npc)
    {
        ELITE_TYPE_ID = NPCData.KindIndex26;
        _coverType = PROTECT_COVER_COLOR;
    }

    public override void ApplyEffect()
    {
        _npc.coverElite = this;
        if (_coverType == PROTECT_COVER_WHITE) _npc.COVER_PHYSICAL_DAMAGE_REDUCE = COVER_DAMAGE_REDUCE;
        else _npc.COVER_ELEMENTAL_DAMAGE_REDUCE = COVER_DAMAGE_REDUCE;
    }

    public override void RemoveEffect()
    {
        _npc.coverElite = null;
        _npc.COVER_PHYSICAL_DAMAGE_REDUCE = 0;
        _npc.COVER_ELEMENTAL_DAMAGE_REDUCE = 0;
    }

    public virtual void ShowCoverEffect(bool fromLeft)
    {
        MonoBasicLevel.levelManager.GetParticleManager().ShowBlockEffect(_npc.GetPosition() + new Vector3(fromLeft ? -40 : 40, 0, -1));
    }

    public virtual void ShowCoverMissEffect(bool fromLeft)
    {
        MonoBasicLevel.levelManager.GetParticleManager().ShowBlockEffect(_npc.GetPosition() + new Vector3(fromLeft ? -60 : 60, 0, -1));
    }
}
