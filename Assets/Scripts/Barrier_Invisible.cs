/*
 * A barrier with no behaviour of its own: it passes its type ID from StaticObjectData to
 * BaseBarrier, which holds it in place without movement or animation until Kill marks it
 * destroyed.
 */
using System;
using Combat;
using UnityEngine;

// ***************************************************************************************************
// Barrier_Invisible
// ***************************************************************************************************

[Serializable]
public class Barrier_Invisible : BaseBarrier
{
    [NonSerialized] private static int ObjectTypeID = StaticObjectData.BarrierInvisibleType;

    public Barrier_Invisible( Transform objTransform,
                              int x,
                              int z,
                              int runtimeID )
        : base( objTransform, ObjectTypeID, x, z, runtimeID )
    {

    }
}
