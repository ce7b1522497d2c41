/*
 * Counts down a cooldown for its NPC each frame, after the base elite update. When the cooldown
 * runs out it restarts, and the level's player is struck if they stand within range of the NPC. A
 * killed NPC stops the countdown.
 */
using System;
using UnityEngine;

/// <summary>
/// Elite that sends out a power wave every _powerCD seconds: targets within _maxRange take
/// _attackValue; the wave lasts _existTime seconds.
/// </summary>
[Serializable]
public class PowerElite : BaseElite
{
    [NonSerialized]
    private static float POWER_CD = 6;
    [NonSerialized]
    private static float ATTACK_VALUE = 10;
    [NonSerialized]
    private static float EXIST_TIME = 3;
    [NonSerialized]
    private static int MAX_RANGE = 300;

    protected float _powerCD;

    protected float _attackValue;

    protected float _existTime;

    protected int _maxRange;

    protected float _powerTimeLeft;

    public PowerElite(BaseNPC npc) : base(npc)
    {
        ELITE_TYPE_ID = NPCData.KindIndex15;
        _powerCD = POWER_CD;
        // Damage scales with the design level: 10 times that level's HP multiple, so a multiple of
        // 2 gives 20.
        _attackValue = ATTACK_VALUE * NPCData.HP_MULTIPLES[MonoBasicLevel.levelManager.GetDesignLevelIndex()];
        _existTime = EXIST_TIME;
        _maxRange = MAX_RANGE;
        _powerTimeLeft = _powerCD;
    }

    public override void Update()
    {
        base.Update();
        if (_npc.IsKilled()) return;
        _powerTimeLeft -= Time.deltaTime;
        if (_powerTimeLeft <= 0)
        {
            // The cooldown resets before the range check, so a pulse that misses still waits a
            // full cooldown.
            _powerTimeLeft = _powerCD;
            BasicPlayer player = MonoBasicLevel.levelManager.GetPlayer();
            if (player != null && Vector3.Distance(player.GetPosition(), _npc.GetPosition()) <= _maxRange)
                player.IsValid(_npc, new AttackData(_npc, _attackValue, _npc.IsPlayer(), false));
        }
    }
}
