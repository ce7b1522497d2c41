using System;
using UnityEngine;

/// <summary>
/// Sits on the third fox boss's view and passes the animation events of its clips on to the boss.
/// InitState must run before any event arrives.
/// </summary>
[System.Serializable]
public class MonoNPC370Fox2Script : MonoBehaviour
{
    [NonSerialized]
    private NPC_370_Fox2 _boss;

    public virtual void InitState(NPC_370_Fox2 boss)
    {
        _boss = boss;
    }

    public virtual void OnClaw(int tag)
    {
        _boss.StartClaw(tag);
    }

    public virtual void OnFireBlast()
    {
        _boss.DoFireBlast();
    }

    public virtual void OnFireBall()
    {
        _boss.FireFireBall();
    }

    public virtual void OnStone()
    {
        _boss.CreateStone();
    }

    public virtual void OnEarthBurst()
    {
        _boss.Delegate_DoEarthBurst();
    }

    public virtual void OnFirePillar()
    {
        _boss.StartFirePillarAttack();
    }

    public virtual void OnImprison()
    {
        _boss.CreateImprisonArea();
    }

    public virtual void OnBodyParticles()
    {
        _boss.SpawnAllBodyParticles();
    }

    public virtual void OnShake(float value)
    {
        _boss.ShakeCamera(value);
    }

    public virtual void OnChangeState(int tag)
    {
        _boss.ChangeState(tag);
    }

    public virtual void OnSpawnEffect(string param)
    {
        _boss.SpawnEffectFromString(param);
    }
}
