/*
 * Deals damage to an NPC at fixed intervals until the buff expires or the NPC is killed. Each tick
 * builds an attack credited to the player who applied the bleed, passes it through the attack
 * modifiers and applies it through IsValid.
 */
using System;
using UnityEngine;
using Combat;
[Serializable]
public class NPCBleedBuff : BaseNPCBuff
{
    [NonSerialized]
    protected static float DamageInterval = 0.5f;

    ///伤害值
    protected float _damage;
    ///Buff的释放者
    protected BasicPlayer _owner;
    ///造成伤害的间隔时间
    protected float _damageCD;


    public NPCBleedBuff(BaseNPC npc, float damage, float persistTime, int buffAttackerID)
        : base(persistTime, npc, BuffData.BuffTypeId09)
    {
        _damage = damage;
        _owner = (BasicPlayer)MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerById(buffAttackerID);
    }

    public override void OnAdded()
    {
        // Starting the cooldown at zero makes the first tick land on the first update, followed by
        // one every half second.
        _damageCD = 0;
    }

    protected override void ApplyEffect()
    {
        // A killed NPC ends the buff at once, so no damage is applied after death.
        if (_npc.IsKilled())
        {
            ExpireNow();
            return;
        }

        _damageCD -= Time.deltaTime;

        if (_damageCD < 0)
        {
            // The cooldown restarts at the full interval instead of carrying over the overshoot,
            // so ticks fall at least 0.5 seconds apart.
            _damageCD = DamageInterval;
            AttackData atk = DataLogicV2.ApplyAttackModifiers(new AttackData(
                                                        _owner, //流血角色造成的攻击力的
                                                        _damage,
                                                        !_npc.IsPlayer() ? true : false,  //攻击方向为自身方向的反方向（因为只是流血对象受伤效果，不需要算出真实攻击方向）
                                                        true,
                                                        0,
                                                        0,
                                                        0, //流/淤血形式的Buff大部分都是真伤
                                                        1,
                                                        15,
                                                        2,
                                                        0,
                                                        1
                                                    )
            );

            bool hitResult = _npc.IsValid(_owner, atk);
        }
    }

    public override void Release()
    {
    }
}
