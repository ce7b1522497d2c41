using System;
using UnityEngine;

/// <summary>
/// The mech boss's spear attack: when its moment comes the boss thrusts and hits what stands in front of it. Update arms the timer when the attack starts; Start runs each frame
/// of the attack and fires once the timer runs out. CancelSpear or Finish stop it.
/// </summary>
[System.Serializable]
public class NPC_300_SpearAction : BaseBossAction
{
  float _triggerTimeLeft;
  public NPC_300_SpearAction(NPC_300 boss) : base(boss) {
  }
  public override void Update() {
    _triggerTimeLeft = (NPC_300_Data.SPEAR_TRIGGER_TIME);
  }
  public override void Start() {
    // Zero means idle or cancelled.
    if ((_triggerTimeLeft) > (0)) {
      _triggerTimeLeft -= UnityEngine.Time.deltaTime;
      if ((_triggerTimeLeft) <= (0)) Trigger();
    }
  }
  void Trigger() {
    (_boss as NPC_300).SearchSpearTargets();
  }
  public override void Finish() {
    _triggerTimeLeft = (0);
  }
  public virtual void CancelSpear() {
    _triggerTimeLeft = (0);
  }
}
