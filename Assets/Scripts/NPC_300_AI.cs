/*
 * Chooses NPC_300's attacks and movement on each update. Per-skill cooldowns and a shared general
 * cooldown count down in OnUpdateStart. Once the general cooldown is spent, ChooseSkill starts the
 * first ready skill in the order spear, laser, fire, claw; the claw also needs the target inside a
 * scaled rectangle and on the side the boss faces. OnMove and OnAttack set the move target and
 * speed.
 */
using UnityEngine;
using System;
[System.Serializable]
public class NPC_300_AI : BaseBossAI
{
  float _clawSkillCD;
  float _fireSkillCD;
  float _laserSkillCD;
  float _spearSkillCD;
  /// <summary>
  /// Blocks every skill while non-negative; after a skill, it is set to that skill's duration plus
  /// GeneralCooldown.
  /// </summary>
  float _generalCD;
  protected float _wanderTimeLeft = (0);
  protected UnityEngine.Vector3 _wanderTargetPos = new UnityEngine.Vector3();
  /// <summary>
  /// Cooldowns start full, so no skill can start until its first cooldown for the hard level has
  /// passed.
  /// </summary>
  public NPC_300_AI(BaseBoss boss) : base(boss) {
    _clawSkillCD = NPC_300_Data.GetClawCooldown(_boss.GetHardLevel());
    _fireSkillCD = NPC_300_Data.GetFireCooldown(_boss.GetHardLevel());
    _laserSkillCD = NPC_300_Data.GetLaserCooldown(_boss.GetHardLevel());
    _spearSkillCD = NPC_300_Data.GetSpearCooldown(_boss.GetHardLevel());
    _generalCD = GeneralCooldown;
  }
  [NonSerialized]
  public static float GeneralCooldown = 0.5f;
  protected override void OnMove() {
    UnityEngine.Vector3 targetPosition;
    // Without a target, the boss aims at its own position.
    if ((_boss.HasAttackTarget()) == false) {
      targetPosition = (_boss.GetPosition());
    } else {
      targetPosition = (_boss.GetAttackTarget().GetPosition());
    }
    _boss.SetMoveTarget((targetPosition));
    _boss.SetBossAGMoveSpeed((NPC_300_Data.MASTER_MG_NORMAL_WANDER_VELOCITY));
  }
  protected override void OnAttack() {
    // Only the laser moves during an attack, chasing the target at LASER_MOVE_VELOCITY.
    if (((_boss.GetCurrentActionId()) == (NPC_300_Data.LASER_ACTION))) {
      UnityEngine.Vector3 targetPosition;
      if ((_boss.HasAttackTarget()) == false) {
        targetPosition = (_boss.GetPosition());
      } else {
        targetPosition = (_boss.GetAttackTarget().GetPosition());
      }
      _boss.SetMoveTarget((targetPosition));
      _boss.SetBossAGMoveSpeed((NPC_300_Data.LASER_MOVE_VELOCITY));
    }
  }
  protected override void OnUpdateStart() {
    // Each timer stops just below zero, and a negative value means ready.
    if ((_clawSkillCD) >= (0)) _clawSkillCD -= UnityEngine.Time.deltaTime;
    if ((_fireSkillCD) >= (0)) _fireSkillCD -= UnityEngine.Time.deltaTime;
    if ((_laserSkillCD) >= (0)) _laserSkillCD -= UnityEngine.Time.deltaTime;
    if ((_spearSkillCD) >= (0)) _spearSkillCD -= UnityEngine.Time.deltaTime;
    if ((_generalCD) >= (0)) _generalCD -= UnityEngine.Time.deltaTime;
    HandleDebugKeys();
    ChooseSkill();
  }
  /// <summary>
  /// Held number keys 6 to 9 request claw, fire, laser and spear on every frame; TryStartAction
  /// still decides whether the attack starts.
  /// </summary>
  void HandleDebugKeys() {
    NPC_300 boss = ((_boss as NPC_300));
    if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Alpha6)) boss.StartClawAttack();
    else if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Alpha7)) boss.StartFireAttack();
    else if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Alpha8)) boss.StartLaserAttack();
    else if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Alpha9)) boss.StartSpearAttack();
  }
  void ChooseSkill() {
    NPC_300 boss = ((_boss as NPC_300));
    if ((boss.HasSheepBuff()) || (boss.IsDisabled()) || (boss.HasAttackTarget() == false)) return;
    float distanceX;
    float distanceZ;
    if ((_generalCD) >= (0)) {
    } else {
      Combat.IHitInfoProvider target = (boss.GetAttackTarget());
      // The cooldowns are reset whether or not the Start call got past TryStartAction.
      if ((_spearSkillCD) < (0)) {
        boss.StartSpearAttack();
        _spearSkillCD = (NPC_300_Data.GetSpearCooldown(_boss.GetHardLevel()));
        _generalCD = ((NPC_300_Data.SPEAR_ANIMATION_INTERVAL) + (GeneralCooldown));
      } else if ((_laserSkillCD) < (0)) {
        boss.StartLaserAttack();
        _laserSkillCD = (NPC_300_Data.GetLaserCooldown(_boss.GetHardLevel()));
        _generalCD = (((NPC_300_Data.LASER_TOTAL_HANG_TIME) + (NPC_300_Data.GetLaserExtraTime())) + (GeneralCooldown));
      } else if ((_fireSkillCD) < (0)) {
        boss.StartFireAttack();
        _fireSkillCD = (NPC_300_Data.GetFireCooldown(_boss.GetHardLevel()));
        _generalCD = ((NPC_300_Data.FIRE_ANIMATION_INTERVAL) + (GeneralCooldown));
      } else if ((_clawSkillCD) < ((float)(0))) {
        distanceX = ((target.GetPosition().x - boss.GetTransform().position.x));
        // The Z distance is scaled by SCENE_SCALE_Y_RATIO_TO_X before the rectangle test.
        distanceZ = ((target.GetPosition().z - boss.GetTransform().position.z) * (NPC_300_Data.SCENE_SCALE_Y_RATIO_TO_X));
        if (((UnityEngine.Mathf.Abs((distanceX))) <= ((NPC_300_Data.AI_RECTANGLE_WIDTH))))
          if (((UnityEngine.Mathf.Abs((distanceZ))) <= ((NPC_300_Data.AI_RECTANGLE_HEIGHT)))) {
            // Returns when the target is behind the boss: a player-side boss only claws at
            // distanceX <= 0 and any other boss at distanceX >= 0. Example: a non-player boss with
            // distanceX -2 returns without clawing.
            if ((distanceX) > (0) || (boss.IsPlayer()) == false)
              if ((distanceX) < (0) || (boss.IsPlayer()) == true) {
                return;
              }
            boss.StartClawAttack();
            _clawSkillCD = (NPC_300_Data.GetClawCooldown(_boss.GetHardLevel()));
            _generalCD = ((NPC_300_Data.CLAW_ANIMATION_INTERVAL) + (GeneralCooldown));
          }
      }
    }
  }
}
