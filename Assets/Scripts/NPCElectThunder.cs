/*
 * Shortens a BossElectThunder for NPC use. After the base constructor runs, the body overwrites
 * the active, exist and fade-out timers with 1, 2 and 1.5 seconds, and sets _existTime to the
 * exist duration.
 */
using System;
using UnityEngine;
using Combat;

[Serializable]
public class NPCElectThunder : BossElectThunder
{
    [NonSerialized] private static float ActiveDuration = 1f;
    [NonSerialized] private static float ExistDuration = 2f;
    [NonSerialized] private static float FadeOutDuration = 1.5f;


    public NPCElectThunder(GameObject Obj, int MMID, int SCppID, int EnemyType, float AccumulateTime, float EraseTime, float AttackValue) : base(Obj, MMID, SCppID, EnemyType, AccumulateTime, EraseTime, AttackValue)
    {
        _activeTimeLeft = NPCElectThunder.ActiveDuration;
        _existTimeLeft = NPCElectThunder.ExistDuration;
        _fadeOutTimeLeft = NPCElectThunder.FadeOutDuration;
        _existTime = NPCElectThunder.ExistDuration;
    }
}
