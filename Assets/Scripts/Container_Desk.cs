/*
 * A desk crate that fixes only its type ID from StaticObjectData. Its breaking, item drops,
 * optional fall from above and ground shadow all come from the BaseContainer constructor it calls.
 */
using System;
using System.Collections.Generic;
using Combat;
using UnityEngine;

// ***************************************************************************************************
// Container_Desk
// ***************************************************************************************************

[Serializable]
public class Container_Desk : BaseContainer
{
    [NonSerialized] private static int ObjectTypeID = StaticObjectData.ContainerDeskType;

    public Container_Desk( Transform objTransform,
                           int x,
                           int z,
                           List<int> dropList,
                           int runtimeID,
                           bool drop )
        : base( objTransform, ObjectTypeID, x, z, dropList, runtimeID, drop )
    {
    }
}
