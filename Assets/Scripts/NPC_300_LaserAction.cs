using System;
using UnityEngine;

/// <summary>
/// The mech boss's laser attack: when its moment comes the boss fires the laser, which then hangs for the rest of the action. Update arms the timer when the attack starts; Start runs each frame
/// of the attack and fires once the timer runs out. CancelLaser or Finish stop it.
/// </summary>
[System.Serializable]
public class NPC_300_LaserAction : BaseBossAction
{
  float _triggerTimeLeft;
  public NPC_300_LaserAction(NPC_300 boss) : base(boss) {
  }
  public override void Update() {
    _triggerTimeLeft = (NPC_300_Data.LASER_TRIGGER_TIME);
  }
  public override void Start() {
    // Zero means idle or cancelled.
    if ((_triggerTimeLeft) > (0)) {
      _triggerTimeLeft -= UnityEngine.Time.deltaTime;
      if ((_triggerTimeLeft) <= (0)) Trigger();
    }
  }
  void Trigger() {
    (_boss as NPC_300).FireLaser();
  }
  public override void Finish() {
    _triggerTimeLeft = (0);
  }
  public virtual void CancelLaser() {
    _triggerTimeLeft = (0);
  }
}
