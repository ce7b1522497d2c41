/*
 * A third crate type that just passes its own type ID from StaticObjectData to BaseContainer.
 * BaseContainer supplies its HP, bouncing drop, explosion, drops and shadow.
 */
using System;
using System.Collections.Generic;
using Combat;
using UnityEngine;

// ***************************************************************************************************
// Container_03
// ***************************************************************************************************

[Serializable]
public class Container_03 : BaseContainer
{
    [NonSerialized] private static int ObjectTypeID = StaticObjectData.Container03Type;

    public Container_03( Transform objTransform,
                         int x,
                         int z,
                         List<int> dropList,
                         int runtimeID,
                         bool drop )
        : base( objTransform, ObjectTypeID, x, z, dropList, runtimeID, drop )
    {
    }
}
