using System;
using UnityEngine;

/// <summary>
/// Sits on the first fox boss's view and passes the animation events of its clips on to the boss.
/// InitState must run before any event arrives.
/// </summary>
[System.Serializable]
public class MonoNPC370Fox0Script : MonoBehaviour
{
    [NonSerialized]
    private NPC_370_Fox0 _boss;

    public virtual void InitState(NPC_370_Fox0 boss)
    {
        _boss = boss;
    }

    public virtual void OnClaw(int tag)
    {
        _boss.StartClawAttack(tag);
    }

    public virtual void OnThrowStone()
    {
        _boss.ThrowStone();
    }

    public virtual void OnFireBlast()
    {
        _boss.FireBlastAttack();
    }

    public virtual void OnFireBall()
    {
        _boss.FireBallAttack();
    }

    public virtual void OnFirePillar()
    {
        _boss.StartFirePillar();
    }

    public virtual void OnLandFire()
    {
        _boss.PlayLandFireEffect();
    }

    public virtual void OnSetState(int tag)
    {
        _boss.SetState(tag);
    }

    public virtual void OnSpawnEffect(string param)
    {
        _boss.SpawnAtPosition(param);
    }
}
