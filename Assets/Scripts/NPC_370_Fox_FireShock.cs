using System;
using UnityEngine;

/// <summary>
/// Fire shock skill of the fox bosses: the boss slams the ground where it stands; the animation
/// event sends the blast out.
/// While the boss is in its attack state, Start runs every frame until the action time is over.
/// </summary>
[Serializable]
public class NPC_370_Fox_FireShock : BaseBossSkill
{
    public NPC_370_Fox_FireShock(BaseBoss boss, int skillId, float cooldown, float startCooldown, float actionTime)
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
