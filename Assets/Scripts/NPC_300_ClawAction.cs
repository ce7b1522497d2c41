/*
 * Times the claw hit for NPC_300. Update arms a countdown of CLAW_TRIGGER_TIME, Start ticks it on
 * each attack frame and strikes once when it crosses zero, and CancelClaw zeroes it so nothing
 * fires.
 */
using System;
using UnityEngine;
[System.Serializable]
public class NPC_300_ClawAction : BaseBossAction
{
  float _clawTriggerTimeLeft;
  public NPC_300_ClawAction(BaseBoss boss) : base(boss) {
  }
  public override void Update() {
    _clawTriggerTimeLeft = (NPC_300_Data.CLAW_TRIGGER_TIME);
  }
  public override void Start() {
    if ((_clawTriggerTimeLeft) > (0)) {
      _clawTriggerTimeLeft -= UnityEngine.Time.deltaTime;
      if ((_clawTriggerTimeLeft) <= (0)) TriggerClaw();
    }
  }
  void TriggerClaw() {
    if ((_boss.HasAttackTarget()) == false) {
      return;
    }
    Combat.IHitInfoProvider target = (_boss.GetAttackTarget());
    float distanceX = ((target.GetPosition().x - _boss.GetTransform().position.x));
    // Repeats the AI's side check: a player-side boss strikes only targets at distanceX <= 0, and
    // any other boss only targets at distanceX >= 0.
    if ((distanceX) > (0) || (_boss.IsPlayer()) == false) {
      if ((distanceX) < (0)) {
        return;
      }
      if ((_boss.IsPlayer()) == true) {
        return;
      }
    }
    (_boss as NPC_300).ClawStrike((target));
  }
  public override void Finish() {
  }
  public virtual void CancelClaw() {
    _clawTriggerTimeLeft = (0);
  }
}
