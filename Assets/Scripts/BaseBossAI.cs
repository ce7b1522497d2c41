/*
 * Per-frame AI hook for a boss. BaseBoss.UpdateStateMachine calls UpdateByState, which runs
 * OnUpdateStart and then the hook for the boss's current state (Idle, Move, Dying or Attack); any
 * other state throws. Every hook is empty here, so subclasses supply the behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseBossAI
{
    protected BaseBoss _boss;

    public BaseBossAI(BaseBoss boss)
    {
        _boss = boss;
    }

    public virtual void UpdateByState()
    {
        OnUpdateStart();
        int currentState = _boss.GetCurrentState();
        if (currentState == BaseBoss.IdleState)
            OnIdle();
        else {
            if (currentState == BaseBoss.MoveState)
                OnMove();
            else {
                if (currentState == BaseBoss.DyingState)
                    OnDying();
                else {
                    if (currentState == BaseBoss.AttackState)
                        OnAttack();
                    else
                        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
                }
            }
        }
    }

    protected virtual void OnUpdateStart() 
    {
    }

    protected virtual void OnIdle()
    {
    }

    protected virtual void OnMove()
    {
    }

    protected virtual void OnDying()
    {
    }

    protected virtual void OnAttack()
    {
    }
}
