/*
 * Chooses and casts the fox boss's skills on each AI update. The constructor fills a dictionary
 * keyed by NPC_370_Fox0_Data state ids with skill objects whose cooldowns come from the design
 * level index. OnUpdateStart advances every skill's timers, counts down a shared general cooldown,
 * checks number keys, then runs ChooseSkill. Every cast goes through TryCastSkill, which needs a
 * negative general cooldown and a ready skill, then adds the skill's action time to that cooldown.
 * OnAttack starts the skill matching the boss's current action id.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class NPC_370_Fox0_AI : BaseBossAI
{
    private Dictionary<int, BaseBossSkill> _skills;
    private SafeFloat _generalCD;
    [NonSerialized]
    public static float CloseRangeDistance = 300;

    public NPC_370_Fox0_AI(BaseBoss a)
        : base(a)
    {
        int mapDifficulty = MonoBasicLevel.levelManager.GetDesignLevelIndex();
        _skills = new Dictionary<int, BaseBossSkill>();
        _skills.Add(NPC_370_Fox0_Data.ClawStateId, new NPC_370_Fox_Claw(a, NPC_370_Fox0_Data.ClawStateId, NPC_370_Fox0_Data.GetSkillClaw1Cd(mapDifficulty), NPC_370_Fox0_Data.GetSkillClaw1StartCd(mapDifficulty), 1.2f));
        _skills.Add(NPC_370_Fox0_Data.FireBallStateId, new NPC_370_Fox_Claw(a, NPC_370_Fox0_Data.FireBallStateId, NPC_370_Fox0_Data.GetSkillClaw2Cd(mapDifficulty), NPC_370_Fox0_Data.GetSkillClaw2StartCd(mapDifficulty), 1.2f));
        _skills.Add(NPC_370_Fox0_Data.FireBlastStateId, new NPC_370_Fox_Stone(a, NPC_370_Fox0_Data.FireBlastStateId, NPC_370_Fox0_Data.GetSkillStoneCd(mapDifficulty), NPC_370_Fox0_Data.GetSkillStoneStartCd(mapDifficulty), 3));
        _skills.Add(NPC_370_Fox0_Data.StoneStateId, new NPC_370_Fox_FireShock(a, NPC_370_Fox0_Data.StoneStateId, NPC_370_Fox0_Data.GetSkillFireShockCd(mapDifficulty), NPC_370_Fox0_Data.GetSkillFireShockStartCd(mapDifficulty), 2.5f));
        _skills.Add(NPC_370_Fox0_Data.FirePillarStateId, new NPC_370_Fox_FireBall(a, NPC_370_Fox0_Data.FirePillarStateId, NPC_370_Fox0_Data.GetSkillFireBallCd(mapDifficulty), NPC_370_Fox0_Data.GetSkillFireBallStartCd(mapDifficulty), 1.4f));
        _skills.Add(NPC_370_Fox0_Data.PullStateId, new NPC_370_Fox_Flame(a, NPC_370_Fox0_Data.PullStateId, NPC_370_Fox0_Data.GetSkillFlameCd(mapDifficulty), NPC_370_Fox0_Data.GetSkillFlameStartCd(mapDifficulty), 6.6f));
        // Starting at 0 lets casting begin on the first update, since OnUpdateStart subtracts
        // deltaTime before any cast and makes the value negative.
        _generalCD = new SafeFloat((float)0);
    }

    protected override void OnUpdateStart()
    {
        NPC_370_Fox0_AI npc370Fox0Ai = this;
        // Each value is coerced to BaseBossSkill if it is not one already, then its timers
        // advance.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(_skills.Values);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is BaseBossSkill))
            {
                current = RuntimeServices.Coerce(current, typeof(BaseBossSkill));
            }
            BaseBossSkill item = (BaseBossSkill)current;
            item.UpdateTimers();
            UnityRuntimeServices.Update(enumerator, item);
        }
        // The general cooldown only decreases while non-negative, so it settles just below zero.
        // Example: 0.01 with deltaTime 0.02 becomes -0.01 and stays there until the next cast adds
        // time.
        if ((double)_generalCD.value >= 0.0)
            _generalCD.value = _generalCD.value - UnityEngine.Time.deltaTime;
        npc370Fox0Ai.HandleDebugKeys();
        npc370Fox0Ai.ChooseSkill();
        npc370Fox0Ai.UpdateExtra();
    }

    /// <summary>
    /// Checks keys in a fixed order and casts at most one skill per update; Keypad7, 8 and 9 pair
    /// with Alpha3, 2 and 1.
    /// </summary>
    private void HandleDebugKeys()
    {
        if (Input.GetKey(KeyCode.Alpha4) || Input.GetKey(KeyCode.Keypad4))
        {
            TryCastSkill(NPC_370_Fox0_Data.ClawStateId);
        }
        else if (Input.GetKey(KeyCode.Alpha5) || Input.GetKey(KeyCode.Keypad5))
        {
            TryCastSkill(NPC_370_Fox0_Data.FireBallStateId);
        }
        else if (Input.GetKey(KeyCode.Alpha3) || Input.GetKey(KeyCode.Keypad7))
        {
            TryCastSkill(NPC_370_Fox0_Data.StoneStateId);
        }
        else if (Input.GetKey(KeyCode.Alpha2) || Input.GetKey(KeyCode.Keypad8))
        {
            TryCastSkill(NPC_370_Fox0_Data.FireBlastStateId);
        }
        else if (Input.GetKey(KeyCode.Alpha1) || Input.GetKey(KeyCode.Keypad9))
        {
            TryCastSkill(NPC_370_Fox0_Data.FirePillarStateId);
        }
        else
        {
            if (!Input.GetKey(KeyCode.Alpha6) && !Input.GetKey(KeyCode.Keypad6))
                return;
            TryCastSkill(NPC_370_Fox0_Data.PullStateId);
        }
    }

    /// <summary>
    /// Unknown ids are ignored. Example: at -0.01, a ready skill with action time 1.2 raises the
    /// cooldown to 1.19, which blocks every other cast until it falls below zero again.
    /// </summary>
    protected virtual void TryCastSkill(int a)
    {
        if ((double)_generalCD.value >= 0.0)
            return;
        if (_skills.ContainsKey(a))
        {
            if (!_skills[a].IsReady())
                return;
            _generalCD.value += _skills[a].GetActionTime();
            _boss.AddSkill(_skills[a]);
        }
    }

    private void UpdateExtra()
    {
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException if the current action id is not one of
    /// the registered ids.
    /// </summary>
    protected override void OnAttack()
    {
        ((BaseBossAction)_skills[_boss.GetCurrentActionId()]).Start();
    }

    public virtual BaseBossSkill GetSkill(int a)
    {
        return _skills[a];
    }

    /// <summary>
    /// Returns early when GlobalVars.IsVsyncEnabled is true or the boss check returns false.
    /// FireBlastStateId, then PullStateId, win whenever ready, and this ends the choice even if the
    /// general cooldown blocks the cast. Otherwise, a target within CloseRangeDistance in x gets
    /// ClawStateId when at or below the boss in z, or FireBallStateId when above. A farther target
    /// tries StoneStateId, then FirePillarStateId. Example: a target 250 away in x and 40 higher in
    /// z chooses FireBallStateId.
    /// </summary>
    private void ChooseSkill()
    {
        if (GlobalVars.IsVsyncEnabled || !_boss.__n38b8bc5c86db41a80615b2f4())
            return;
        Vector3 position = _boss.GetAttackTarget().GetPosition();
        float num4 = position.x - _boss.GetPosition().x;
        float num5 = position.z - _boss.GetPosition().z;
        float num7 = Mathf.Abs(num4);
        bool flag = false;
        if (_skills[NPC_370_Fox0_Data.FireBlastStateId].IsReady())
        {
            TryCastSkill(NPC_370_Fox0_Data.FireBlastStateId);
            flag = true;
        }
        else if (_skills[NPC_370_Fox0_Data.PullStateId].IsReady())
        {
            TryCastSkill(NPC_370_Fox0_Data.PullStateId);
            flag = true;
        }
        if (flag)
            return;
        if ((double)num7 <= (double)NPC_370_Fox0_AI.CloseRangeDistance)
        {
            if ((double)position.z <= (double)_boss.GetPosition().z)
            {
                if (!_skills[NPC_370_Fox0_Data.ClawStateId].IsReady())
                    return;
                TryCastSkill(NPC_370_Fox0_Data.ClawStateId);
            }
            else
            {
                if (!_skills[NPC_370_Fox0_Data.FireBallStateId].IsReady())
                    return;
                TryCastSkill(NPC_370_Fox0_Data.FireBallStateId);
            }
        }
        else if (_skills[NPC_370_Fox0_Data.StoneStateId].IsReady())
            TryCastSkill(NPC_370_Fox0_Data.StoneStateId);
        else
        {
            if (!_skills[NPC_370_Fox0_Data.FirePillarStateId].IsReady())
                return;
            TryCastSkill(NPC_370_Fox0_Data.FirePillarStateId);
        }
    }
}
