using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AI of the third fox boss. Skills are keyed by the NPC_370_Fox2_Data state ids; each frame the
/// skill timers run, and when the shared cooldown is over the first ready skill that suits the
/// target's distance is cast. Between skills the fox walks toward its target.
/// </summary>
[Serializable]
public class NPC_370_Fox2_AI : BaseBossAI
{
    private Dictionary<int, BaseBossSkill> _skills;

    private SafeFloat _generalCD;

    [NonSerialized]
    public static float CloseRangeDistance = 300;

    [NonSerialized]
    public static float WalkSpeed = 80;

    public NPC_370_Fox2_AI(NPC_370_Fox2 boss)
        : base(boss)
    {
        int lv = MonoBasicLevel.levelManager.GetDesignLevelIndex();
        _skills = new Dictionary<int, BaseBossSkill>();
        // The last argument is the action time in seconds, added to the shared cooldown on a cast.
        _skills.Add(NPC_370_Fox2_Data.State4, new NPC_370_Fox_Claw(boss, NPC_370_Fox2_Data.State4, NPC_370_Fox2_Data.GetSkillClaw1Cd(lv), NPC_370_Fox2_Data.GetSkillClaw1StartCd(lv), 1.2f));
        _skills.Add(NPC_370_Fox2_Data.State5, new NPC_370_Fox_FireBall(boss, NPC_370_Fox2_Data.State5, NPC_370_Fox2_Data.GetSkillFireBallCd(lv), NPC_370_Fox2_Data.GetSkillFireBallStartCd(lv), 1.4f));
        _skills.Add(NPC_370_Fox2_Data.State6, new NPC_370_Fox_Flame(boss, NPC_370_Fox2_Data.State6, NPC_370_Fox2_Data.GetSkillFlameCd(lv), NPC_370_Fox2_Data.GetSkillFlameStartCd(lv), 6.6f));
        _skills.Add(NPC_370_Fox2_Data.State7, new NPC_370_Fox_FireShock(boss, NPC_370_Fox2_Data.State7, NPC_370_Fox2_Data.GetSkillEarthBurstCd(lv), NPC_370_Fox2_Data.GetSkillEarthBurstStartCd(lv), 2.5f));
        _skills.Add(NPC_370_Fox2_Data.State8, new NPC_370_Fox_Stone(boss, NPC_370_Fox2_Data.State8, NPC_370_Fox2_Data.GetSkillSealCd(lv), NPC_370_Fox2_Data.GetSkillSealStartCd(lv), 3f));
        _generalCD = new SafeFloat(0f);
    }

    public virtual BaseBossSkill GetSkill(int skillId)
    {
        return _skills[skillId];
    }

    protected override void OnUpdateStart()
    {
        foreach (BaseBossSkill skill in _skills.Values)
            skill.UpdateTimers();
        if (_generalCD.value >= 0f)
            _generalCD.value = _generalCD.value - Time.deltaTime;
        ChooseSkill();
    }

    protected override void OnMove()
    {
        Vector3 target = _boss.HasAttackTarget() ? _boss.GetAttackTarget().GetPosition() : _boss.GetPosition();
        _boss.SetMoveTarget(target);
        _boss.SetBossAGMoveSpeed(WalkSpeed);
    }

    protected override void OnAttack()
    {
        _skills[_boss.GetCurrentActionId()].Start();
    }

    private void ChooseSkill()
    {
        if (!_boss.HasAttackTarget() || _boss.HasSheepBuff() || _boss.IsDisabled())
            return;
        // The seal and the earth burst come first whenever they are ready; near targets get the
        // claw or the fire ball, far ones the flame.
        if (TryCastSkill(NPC_370_Fox2_Data.State8) || TryCastSkill(NPC_370_Fox2_Data.State7))
            return;
        float distanceX = Mathf.Abs(_boss.GetAttackTarget().GetPosition().x - _boss.GetPosition().x);
        if (distanceX <= CloseRangeDistance)
        {
            if (!TryCastSkill(NPC_370_Fox2_Data.State4))
                TryCastSkill(NPC_370_Fox2_Data.State5);
        }
        else
            TryCastSkill(NPC_370_Fox2_Data.State6);
    }

    protected virtual bool TryCastSkill(int skillId)
    {
        if (_generalCD.value >= 0f || !_skills.ContainsKey(skillId) || !_skills[skillId].IsReady())
            return false;
        _generalCD.value += _skills[skillId].GetActionTime();
        _boss.AddSkill(_skills[skillId]);
        return true;
    }
}
