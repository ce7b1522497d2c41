/*
 * Each elite type id becomes one elite object bound to the NPC, and ApplyAll, Update and RemoveAll
 * forward to every elite in list order.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The elites of one NPC: made from its elite type list, applied together, updated each frame and
/// removed together.
/// </summary>
[Serializable]
public class EliteManager
{
    private List<BaseElite> _elites;

    public EliteManager(BaseNPC npc, List<int> eliteTypeList)
    {
        _elites = new List<BaseElite>();
        // A null list leaves the manager empty, so each later call does nothing and Count returns
        // 0.
        if (eliteTypeList == null) return;
        for (int i = 0; i < eliteTypeList.Count; i++)
            _elites.Add(CreateElite(npc, eliteTypeList[i]));
    }

    private static BaseElite CreateElite(BaseNPC npc, int eliteType)
    {
        if (eliteType == NPCData.KindIndex37) return new WeakLightElite(npc);
        if (eliteType == NPCData.KindIndex38) return new WeakPowerElite(npc);
        if (eliteType == NPCData.KindIndex26) return new WhiteProtectCoverElite(npc);
        // Any type other than these three becomes a UniqueElite carrying its type id, and
        // duplicate ids make duplicate elites.
        return new UniqueElite(npc, eliteType);
    }

    public virtual void ApplyAll()
    {
        for (int i = 0; i < _elites.Count; i++) _elites[i].ApplyEffect();
    }

    public virtual void RemoveAll()
    {
        for (int i = 0; i < _elites.Count; i++) _elites[i].RemoveEffect();
    }

    public virtual void Update()
    {
        for (int i = 0; i < _elites.Count; i++) _elites[i].Update();
    }

    public virtual int Count()
    {
        return _elites.Count;
    }
}
