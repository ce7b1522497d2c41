/*
 * Holds a boss reference and offers empty Start, Update and Finish hooks for subclasses.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseBossAction
{
    protected BaseBoss _boss;

    public BaseBossAction(BaseBoss boss)
    {
        _boss = boss;
    }

    public virtual void Update()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Finish()
    {
    }
}
