using System;
using UnityEngine;

/// <summary>
/// Elite that leaves burning light behind it: a fire area is dropped under the NPC at most every
/// _minCreateTime seconds while it moves.
/// </summary>
[Serializable]
public class LightElite : BaseElite
{
    [NonSerialized]
    private static float MIN_CREATE_TIME = 0.3f;

    [NonSerialized]
    private static float FIRE_AREA_SIZE = 60f;

    protected float _minCreateTime;

    protected float _createTimeLeft;

    public LightElite(BaseNPC npc) : base(npc)
    {
        ELITE_TYPE_ID = NPCData.KindIndex15;
        _minCreateTime = MIN_CREATE_TIME;
    }

    public override void Update()
    {
        base.Update();
        if (_npc.IsKilled()) return;
        _createTimeLeft -= Time.deltaTime;
        if (_createTimeLeft <= 0)
        {
            _createTimeLeft = _minCreateTime;
            Vector3 pos = _npc.GetPosition();
            MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnEliteNpcFireArea((int)pos.x, (int)pos.z, FIRE_AREA_SIZE, FIRE_AREA_SIZE, FIRE_AREA_SIZE, _npc);
        }
    }
}
