/*
 * A plain barrier that only supplies its type ID from StaticObjectData; BaseBarrier does the rest,
 * keeping it grounded and in place until Kill marks it destroyed.
 */
using System;
using Combat;
using UnityEngine;

// ***************************************************************************************************
// Barrier_01
// ***************************************************************************************************

[Serializable]
public class Barrier_01 : BaseBarrier
{
    [NonSerialized] private static int ObjectTypeID = StaticObjectData.Barrier01Type;

    public Barrier_01( Transform objTransform,
                       int x,
                       int z,
                       int runtimeID )
        : base( objTransform, ObjectTypeID, x, z, runtimeID )
    {

    }
}
