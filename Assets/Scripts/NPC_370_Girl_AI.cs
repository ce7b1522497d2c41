using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AI of the girl boss. Skills are keyed by the NPC_370_Girl_Data state ids: normal attack,
/// strike, dark seal and dark wave. The strike, the wave and the seal are cast as soon as they
/// are ready; the normal attack only when the target is close. FinishSkill ends a skill early
/// when the boss has played it out.
/// </summary>
[Serializable]
public class NPC_370_Girl_AI : BaseBossAI
{
    private Dictionary<int, BaseBossSkill> _skills;

    private SafeFloat _generalCD;

    [NonSerialized]
    public static float WalkSpeed = 90;

    public NPC_370_Girl_AI(NPC_370_Girl boss)
        : base(boss)
    {
        int lv = MonoBasicLevel.levelManager.GetDesignLevelIndex();
        _skills = new Dictionary<int, BaseBossSkill>();
        _skills.Add(NPC_370_Girl_Data.State4, new NPC_370_Fox_Claw(boss, NPC_370_Girl_Data.State4, NPC_370_Girl_Data.GetSkillNormalCd(lv), NPC_370_Girl_Data.GetSkillNormalStartCd(lv), 1.0f));
        _skills.Add(NPC_370_Girl_Data.State5, new NPC_370_Girl_Strike(boss, NPC_370_Girl_Data.State5, NPC_370_Girl_Data.GetSkillStrikeCd(lv), NPC_370_Girl_Data.GetSkillStrikeStartCd(lv), 1.5f));
        _skills.Add(NPC_370_Girl_Data.State6, new NPC_370_Fox_Flame(boss, NPC_370_Girl_Data.State6, NPC_370_Girl_Data.GetSkillDarkSealCd(lv), NPC_370_Girl_Data.GetSkillDarkSealStartCd(lv), 3.0f));
        _skills.Add(NPC_370_Girl_Data.State7, new NPC_370_Fox_FireBall(boss, NPC_370_Girl_Data.State7, NPC_370_Girl_Data.GetSkillDarkWaveCd(lv), NPC_370_Girl_Data.GetSkillDarkWaveStartCd(lv), 2.0f));
        _generalCD = new SafeFloat(0f);
    }

    public virtual BaseBossSkill GetSkill(int skillId)
    {
        return _skills[skillId];
    }

    public virtual void FinishSkill(int skillId)
    {
        _skills[skillId].Finish();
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
        if (TryCastSkill(NPC_370_Girl_Data.State5) || TryCastSkill(NPC_370_Girl_Data.State7) || TryCastSkill(NPC_370_Girl_Data.State6))
            return;
        Vector3 target = _boss.GetAttackTarget().GetPosition();
        if (Mathf.Abs(target.x - _boss.GetPosition().x) <= NPC_370_Girl_Data.ConfigValueA)
            TryCastSkill(NPC_370_Girl_Data.State4);
    }

    protected virtual bool TryCastSkill(int skillId)
    {
        if (_generalCD.value >= 0f || !_skills[skillId].IsReady())
            return false;
        _generalCD.value += _skills[skillId].GetActionTime();
        _boss.AddSkill(_skills[skillId]);
        return true;
    }
}
