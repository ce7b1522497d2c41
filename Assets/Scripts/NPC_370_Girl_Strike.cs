using System;
using UnityEngine;

/// <summary>
/// Strike skill of the girl boss: when it is cast it remembers where its target stands, and the
/// strike animation dashes the girl to that point (NPC_370_Girl.OnStrike).
/// </summary>
[Serializable]
public class NPC_370_Girl_Strike : BaseBossSkill
{
    private Vector3 _targetPosition;

    public NPC_370_Girl_Strike(BaseBoss boss, int skillId, float cooldown, float startCooldown, float actionTime)
        : base(boss, skillId, cooldown, startCooldown, actionTime)
    {
    }

    public override void Update()
    {
        base.Update();
        _targetPosition = _boss.HasAttackTarget() ? _boss.GetAttackTarget().GetPosition() : _boss.GetPosition();
    }

    public override void Start()
    {
        if (_actionTimeLeft <= 0)
        {
            Finish();
            return;
        }
        _boss.AddSkillByName("State", _skillID);
    }

    public override void Finish()
    {
        _boss.AddSkillByName("State", BaseBoss.MoveState);
        OnSkillFinished();
    }

    public virtual Vector3 GetTargetPosition()
    {
        return _targetPosition;
    }
}
