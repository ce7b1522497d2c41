/*
 * Chooses the fox boss's skills each frame. It keeps one skill object per state id, each with its
 * own cooldown timers, plus a general cooldown shared by all skills. OnUpdateStart ticks the
 * timers, then checks the held number keys, then makes a distance-based choice. Both choices go
 * through TryUseSkill, which hands a ready skill to the boss's AddSkill.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class NPC_370_Fox1_AI : BaseBossAI {

  // Skills group.
  private Dictionary<int, BaseBossSkill> _skills;
  
  // General CD.
  private SafeFloat _generalCD;
  
  // Constructor.
  public NPC_370_Fox1_AI(BaseBoss boss) : base(boss) {
    int level = MonoBasicLevel.levelManager.GetDesignLevelIndex();
    _skills = new Dictionary<int, BaseBossSkill>();
    // Each skill gets a cooldown and a start cooldown scaled by the design level index, plus a
    // fixed trailing value of 1.2, 2.5 or 1.4.
    _skills.Add(NPC_370_Fox1_Data.ClawStateId, new NPC_370_Fox_Claw(boss, NPC_370_Fox1_Data.ClawStateId, NPC_370_Fox1_Data.GetSkillClaw1Cd(level), NPC_370_Fox1_Data.GetSkillClaw1StartCd(level), 1.2f));
    _skills.Add(NPC_370_Fox1_Data.FireBallStateId, new NPC_370_Fox_Claw(boss, NPC_370_Fox1_Data.FireBallStateId, NPC_370_Fox1_Data.GetSkillClaw2Cd(level), NPC_370_Fox1_Data.GetSkillClaw2StartCd(level), 1.2f));
    _skills.Add(NPC_370_Fox1_Data.StoneStateId, new NPC_370_Fox_FireShock(boss, NPC_370_Fox1_Data.StoneStateId, NPC_370_Fox1_Data.GetSkillFireShockCd(level), NPC_370_Fox1_Data.GetSkillFireShockStartCd(level), 2.5f));
    _skills.Add(NPC_370_Fox1_Data.FireBlastStateId, new NPC_370_Fox_FireBall(boss, NPC_370_Fox1_Data.FireBlastStateId, NPC_370_Fox1_Data.GetSkillFireBallCd(level), NPC_370_Fox1_Data.GetSkillFireBallStartCd(level), 1.4f));
    _generalCD = new SafeFloat(0);
  }

  // Constant parameters.
  [System.NonSerialized] public static float MaxZRange = 400;
  [System.NonSerialized] public static float MaxXRange = 300;

  // Update
  protected override void OnUpdateStart() {
    foreach (BaseBossSkill skill in _skills.Values) {
      skill.UpdateTimers();
    }
    // Counts down only while the cooldown is not negative. Once it passes below zero it stays
    // there until a skill is used, so a long idle time does not bank any extra delay.
    if (!(_generalCD.value < 0)) _generalCD.value -= Time.deltaTime;

    // The key check runs before the automatic choice, so a held key can use up the general
    // cooldown before the automatic choice runs in the same frame.
    DebugSkillDecision();
    UpdateGuardFirstBranchDecision();
    UpdateCheck();
  }

  private void UpdateCheck() {
  }
  
  private void DebugSkillDecision() {
    NPC_370_Fox1 fox = (_boss as NPC_370_Fox1);
    if (Input.GetKey(KeyCode.Alpha5) || Input.GetKey(KeyCode.Keypad5)) {
      TryUseSkill(NPC_370_Fox1_Data.ClawStateId);
      return;
    }
    if (Input.GetKey(KeyCode.Alpha6) || Input.GetKey(KeyCode.Keypad6)) {
      TryUseSkill(NPC_370_Fox1_Data.FireBallStateId);
      return;
    }
    if (Input.GetKey(KeyCode.Alpha7) || Input.GetKey(KeyCode.Keypad7)) {
      TryUseSkill(NPC_370_Fox1_Data.StoneStateId);
      return;
    }
    if (Input.GetKey(KeyCode.Alpha8) || Input.GetKey(KeyCode.Keypad8)) {
      TryUseSkill(NPC_370_Fox1_Data.FireBlastStateId);
      return;
    }
  }

  /// <summary>
  /// For example, a cooldown of -0.016 plus a skill action time of 1.2 gives 1.184. That blocks
  /// every skill for about 1.2 s. Ids missing from the dictionary, and skills that are not ready,
  /// are ignored.
  /// </summary>
  protected virtual void TryUseSkill(int skillType) {
    if (!(_generalCD.value < 0)) return;
    if (_skills.ContainsKey(skillType)) {
      if ((_skills[skillType] as BaseBossSkill).IsReady()) {
        _generalCD.value += (_skills[skillType] as BaseBossSkill).GetActionTime();
        _boss.AddSkill(_skills[skillType] as BaseBossSkill);
      }
    }
  }

  // Action in attack state.
  protected override void OnAttack() => ((BaseBossAction)_skills[_boss.GetCurrentActionId()]).Start();

  // Get skill.
  public virtual BaseBossSkill GetSkill(int type) => _skills[type];

  /// <summary>
  /// Fire blast takes priority over stone. If neither is ready, a target within 300 in x and 400 in
  /// z gets fireball when it is ahead in z and claw otherwise. For example, dx 250 and dz -100 lead
  /// to claw.
  /// </summary>
  private void UpdateGuardFirstBranchDecision() {
    if (GlobalVars.IsVsyncEnabled) return;
    if (!((((BaseNPC) _boss)).HasAttackTarget())) return;
    Vector3 guardTargetPosition = (((((BaseNPC) _boss))).GetAttackTarget()).GetPosition();
    float guardDeltaX;
    float guardDeltaZ;
    float guardDistance;
    guardDeltaX = guardTargetPosition.x - (((BaseNPC) _boss)).GetPosition().x;
    guardDeltaZ = guardTargetPosition.z - (((BaseNPC) _boss)).GetPosition().z;
    guardDistance = Mathf.Sqrt(guardDeltaX * guardDeltaX + guardDeltaZ * guardDeltaZ);
    float xDistance = Mathf.Abs(guardDeltaX);
    bool flag = false;
    if (_skills[NPC_370_Fox1_Data.FireBlastStateId].IsReady()) {
      TryUseSkill(NPC_370_Fox1_Data.FireBlastStateId);
      // The flag is set even when the general cooldown blocked the attempt, so a ready blast or
      // stone stops the close-range skills from being tried that frame.
      flag = true;
    }
    else if (_skills[NPC_370_Fox1_Data.StoneStateId].IsReady()) {
      TryUseSkill(NPC_370_Fox1_Data.StoneStateId);
      flag = true;
    }
    if (!flag && !(xDistance >= MaxXRange)) {
      if (!(Mathf.Abs(guardDeltaZ) >= MaxZRange)) {
        if (!(guardTargetPosition.z <= (((BaseNPC) _boss)).GetPosition().z)) {
          if (_skills[NPC_370_Fox1_Data.FireBallStateId].IsReady()) TryUseSkill(NPC_370_Fox1_Data.FireBallStateId);
        }
        else if (_skills[NPC_370_Fox1_Data.ClawStateId].IsReady()) TryUseSkill(NPC_370_Fox1_Data.ClawStateId);
      }
    }
  }
}
