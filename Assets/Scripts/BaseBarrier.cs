/*
 * Base for barriers. A barrier stays until Kill sets a flag, which IsDestroyed then reports. Its
 * movement and animation hooks do nothing, so the base Tick only pauses animations and keeps it
 * snapped to the ground line.
 */
using System;
using Combat;
using UnityEngine;

// ***************************************************************************************************
// BaseBarrier
// ***************************************************************************************************

[Serializable]
public class BaseBarrier : BaseStaticObject
{
    private bool _isToBeDestroyed;

    public BaseBarrier( Transform objTransform,
                        int typeID,
                        int x,
                        int z,
                        int runtimeID )
        : base( objTransform, typeID, x, z, runtimeID )
    {
        _isToBeDestroyed = false;
    }

    protected override void UpdateAnimation()
    {
    }

    protected override void UpdateMovement()
    {
    }

    /// <summary>
    /// Barrier_Iceberg calls this when its lifetime ends; nothing in this code clears the flag
    /// again.
    /// </summary>
    public virtual void Kill()
    {
        _isToBeDestroyed = true;
    }

    public override bool IsDestroyed()
    {
        return _isToBeDestroyed;
    }

    public override void Tick()
    {
        base.Tick();
    }
}
