using System;
using UnityEngine;

/// <summary>
/// Fire ball skill of the fox bosses: the animator plays the throw and its event spawns the ball.
/// While the boss is in its attack state, Start runs every frame until the action time is over.
/// </summary>
[Serializable]
public class NPC_370_Fox_FireBall : BaseBossSkill
{
    public NPC_370_Fox_FireBall(BaseBoss boss, int skillId, float cooldown, float startCooldown, float actionTime)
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
        // The boss faces its target before the skill plays.
        if (_boss.HasAttackTarget())
        {
            Transform t = _boss.GetTransform();
            bool targetRight = _boss.GetAttackTarget().GetPosition().x > t.position.x;
            if (targetRight != t.localScale.x < 0)
                t.localScale = new Vector3(-t.localScale.x, t.localScale.y, t.localScale.z);
        }
        _boss.AddSkillByName("State", _skillID);
    }

    public override void Finish()
    {
        _boss.AddSkillByName("State", BaseBoss.MoveState);
        OnSkillFinished();
    }
}
