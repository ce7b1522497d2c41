/*
 * A burn over time on an NPC. The constructor looks up the owning player and builds a flasher
 * sized to the duration. OnAdded spawns a free-standing burn particle and starts the flash. Each
 * ApplyEffect call advances the flash, counts down the damage cooldown, sends one attack through
 * the NPC's hit check whenever that cooldown drops below zero, and moves the particle with the
 * NPC. Release only stops the particle emitting, so particles already spawned can play out.
 */
using System;
using UnityEngine;
using Combat;
/// <summary>
/// Burns the NPC every 0.5s and flashes it orange for the whole duration.
/// </summary>
[Serializable]
public class NPCFireBuff : BaseNPCBuff
{
    //火伤CD
    [NonSerialized]
    protected static float DamageInterval = 0.5f;
    //着火闪变颜色
    [NonSerialized]
    protected static Color FlashColor = new Color(1f, 80.0f/255.0f, 0f, 1f)*5;
    //着火闪烁间隔
    [NonSerialized]
    protected static float FlashUpTime = 0.2f;
    [NonSerialized]
    protected static float FlashDownTime = 0.2f;
    //着火闪烁次数
    [NonSerialized]
    protected static int FlashTimes = 1;

    ///伤害值
    protected float _damage;
    ///Buff的释放者
    protected BasicPlayer _owner;
    ///造成伤害的间隔时间
    protected float _damageCD;

    protected Transform _fireParticle;
    protected Flasher _npcFlasher;
    
    public NPCFireBuff(BaseNPC npc, float damage, float persistTime, int buffAttackerID)
        : base(persistTime, npc, BuffData.BuffTypeId08)
    {
        _damage = damage;
        // The owner is looked up once, so every tick credits the same player.
        _owner=(BasicPlayer)MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerById(buffAttackerID);
        // Hold time fills the duration between fade-up and fade-down, e.g. 3s duration holds for
        // 2.6s. Durations under 0.4s give a negative hold.
        _npcFlasher = new Flasher(_npc.GetRenderer(),
                                                         FlashColor,
                                                         FlashUpTime,
                                                         persistTime - FlashUpTime - FlashDownTime,
                                                         FlashDownTime,
                                                         Flasher.ColorFlag);
    }

    public override void OnAdded()
    {
        // Zero makes the first damage tick land on the first ApplyEffect call.
        _damageCD = 0;
        GameObject tmpParticle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/BurnParticle"));
        tmpParticle.renderer.materials[0].renderQueue = ParticleData.ParticleRenderQueue;
        _fireParticle = tmpParticle.transform;

        // FlashTimes is 1, so the single flash spans the whole duration.
        _npcFlasher.Start(FlashTimes);
    }

    protected override void ApplyEffect()
    {
        if (_npc.IsKilled())
        {
            ExpireNow();
            // Resets the flash so a dead NPC doesn't stay tinted.
            _npcFlasher.Reset();
            return;
        }

        _npcFlasher.Update();

        _damageCD -= Time.deltaTime;

        if (_damageCD < 0)
        {
            // Resetting to the interval instead of adding to it drops leftover frame time, so
            // ticks can come slightly later than every 0.5s.
            _damageCD = DamageInterval;
            AttackData atk = DataLogicV2.ApplyAttackModifiers(new AttackData( 
                                                        _owner, //火焰伤害
                                                        _damage,
                                                        !_npc.IsPlayer() ? true : false,  //攻击方向为自身方向的反方向（因为只是火焰对象受伤效果，不需要算出真实攻击方向）
                                                        false,
                                                        0,
                                                        0,
                                                        1,
                                                        3,
                                                        15,
                                                        2,
                                                        0,
                                                        1
                                                    )
            );
            // Damage is delivered through the NPC's hit check, with the owner as the attacker.
            bool hitResult = _npc.IsValid(_owner, atk);
        }

        if (_fireParticle)
        {
            // The particle is not parented to the NPC, so it is placed 120 units above the NPC and
            // 5 toward negative z every frame.
            _fireParticle.position = _npc.GetTransform().position + new Vector3(0, 120, -5);
        }
    }

    public override void Release()
    {
        if (_fireParticle)
            _fireParticle.gameObject.particleEmitter.emit = false;
    }
}
