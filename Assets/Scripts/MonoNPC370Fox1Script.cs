using System;
using UnityEngine;

/// <summary>
/// Sits on the second fox boss's view and passes the animation events of its clips on to the boss.
/// InitState must run before any event arrives.
/// </summary>
[System.Serializable]
public class MonoNPC370Fox1Script : MonoBehaviour
{
    [NonSerialized]
    private NPC_370_Fox1 _boss;

    public virtual void InitState(NPC_370_Fox1 boss)
    {
        _boss = boss;
    }

    public virtual void OnClaw(int tag)
    {
        _boss.ClawAttackAt(tag);
    }

    public virtual void OnFireBlast()
    {
        _boss.OnSkill1Cast();
    }

    public virtual void OnFireBall()
    {
        _boss.FireBall();
    }

    public virtual void OnBodyParticles()
    {
        _boss.SpawnBodyParticles();
    }

    public virtual void OnShake(float value)
    {
        _boss.ShakeScreen(value);
    }

    public virtual void OnSetState(int tag)
    {
        _boss.SetState(tag);
    }

    public virtual void OnSpawnEffect(string param)
    {
        _boss.ParseAndSpawn(param);
    }
}
