using System;
using UnityEngine;

/// <summary>
/// Flame skill of the fox bosses: a long cast that raises the fire pillar; the boss holds still
/// while it burns.
/// While the boss is in its attack state, Start runs every frame until the action time is over.
/// </summary>
[Serializable]
public class NPC_370_Fox_Flame : BaseBossSkill
{
    public NPC_370_Fox_Flame(BaseBoss boss, int skillId, float cooldown, float startCooldown, float actionTime)
        : base(boss, skillId, cooldown, startCooldown, actionTime)
    {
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
}
