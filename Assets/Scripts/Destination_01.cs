/*
 * The concrete level exit: it only supplies its type ID from StaticObjectData, while
 * BaseDestination spins the ring, plays the birth clip and ends the level once finished.
 */
using System;
using Combat;
using UnityEngine;

// ***************************************************************************************************
// Destination_01
// ***************************************************************************************************

[Serializable]
public class Destination_01 : BaseDestination
{
    [NonSerialized] private static int ObjectTypeID = StaticObjectData.Destination01Type;

    public Destination_01( Transform objTransform,
                           int x,
                           int z,
                           int runtimeID )
        : base( objTransform, ObjectTypeID, x, z, runtimeID )
    {

    }
}
