/*
 * Forwards each animation event of the girl boss's clips to the NPC_370_Girl set by InitState;
 * every On method makes exactly one call on that boss and adds no logic of its own.
 */
using System;
using UnityEngine;

/// <summary>
/// Sits on the girl boss's view and passes the animation events of its clips on to the boss.
/// InitState must run before any event arrives.
/// </summary>
[System.Serializable]
public class MonoNPC370GirlScript : MonoBehaviour
{
    /// <summary>
    /// NonSerialized, so the reference is not saved with the object and stays null until InitState
    /// runs.
    /// </summary>
    [NonSerialized]
    private NPC_370_Girl _boss;

    /// <summary>
    /// A later call replaces the boss, so events then go to the new one.
    /// </summary>
    public virtual void InitState(NPC_370_Girl boss)
    {
        _boss = boss;
    }

    /// <summary>
    /// Clip events find these methods by name, so renaming one breaks the events that call it.
    /// </summary>
    public virtual void OnStrike()
    {
        _boss.OnStrike();
    }

    public virtual void OnStrikeEnd()
    {
        _boss.OnStrikeEnd();
    }

    public virtual void OnNormalAttack()
    {
        _boss.OnNormalAttack();
    }

    public virtual void OnNormalAttackHit()
    {
        _boss.OnNormalAttackHit();
    }

    public virtual void OnLaunchWaves()
    {
        _boss.LaunchWaves();
    }

    public virtual void OnCastSeal()
    {
        _boss.CastSeal();
    }

    public virtual void OnShowStrikeLight()
    {
        _boss.ShowStrikeLight();
    }

    public virtual void OnShowChanting()
    {
        _boss.ShowChanting();
    }

    public virtual void OnStopChanting()
    {
        _boss.StopChanting();
    }

    public virtual void OnStopBornEffect()
    {
        _boss.StopBornEffect();
    }

    public virtual void OnShowFaceA()
    {
        _boss.ShowFaceA();
    }

    public virtual void OnShowFaceB()
    {
        _boss.ShowFaceB();
    }

    public virtual void OnShowDefaultFace()
    {
        _boss.ShowDefaultFace();
    }
}
