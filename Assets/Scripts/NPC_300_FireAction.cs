using System;
using UnityEngine;

/// <summary>
/// The mech boss's fire attack: when its moment comes the boss blows the fire wave and shoots a bullet at its target. Update arms the timer when the attack starts; Start runs each frame
/// of the attack and fires once the timer runs out. CancelFire or Finish stop it.
/// </summary>
[System.Serializable]
public class NPC_300_FireAction : BaseBossAction
{
  float _triggerTimeLeft;
  public NPC_300_FireAction(NPC_300 boss) : base(boss) {
  }
  public override void Update() {
    _triggerTimeLeft = (NPC_300_Data.FIRE_TRIGGER_TIME);
  }
  public override void Start() {
    // Zero means idle or cancelled.
    if ((_triggerTimeLeft) > (0)) {
      _triggerTimeLeft -= UnityEngine.Time.deltaTime;
      if ((_triggerTimeLeft) <= (0)) Trigger();
    }
  }
  void Trigger() {
    (_boss as NPC_300).ShootWave();
    (_boss as NPC_300).FireBullet(NPC_300_Data.FIRE_DAMAGE, NPC_300_Data.FIRE_STUN);
  }
  public override void Finish() {
    _triggerTimeLeft = (0);
  }
  public virtual void CancelFire() {
    _triggerTimeLeft = (0);
  }
}
