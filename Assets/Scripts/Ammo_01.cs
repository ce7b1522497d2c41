/*
 * Defines one ammo pickup. It fixes its type ID and ammo ratio from StaticObjectData. When
 * collected, it runs the base pickup handling and then applies an interaction from itself to the
 * collecting player.
 */
using System;
using Combat;
using UnityEngine;

// ***************************************************************************************************
// Ammo_01
// ***************************************************************************************************

[Serializable]
public class Ammo_01 : BaseAmmo
{
    [NonSerialized] private static int ObjectTypeID = StaticObjectData.Ammo01Type;

    public Ammo_01( Transform   objTransform, 
                    int         x, 
                    int         z,
                    int         runtimeID )
        :base( objTransform, ObjectTypeID, x, z, runtimeID )
    {
    }

    public override void OnCollectedBy( BasicPlayer basicPlayer ) 
    {
        base.OnCollectedBy( basicPlayer );

        // The ammo is passed as the source and the player as the target, with the single tag
        // InteractiveManager.Tag10.
        InteractiveManager.ApplyInteraction( (IAttackerUnit)this, (IAttackerUnit)basicPlayer,
                                             new[]{ InteractiveManager.Tag10 } );
    }

    /// <summary>
    /// Supplies the ammo ratio read through IArmorSource, which the base class leaves
    /// unimplemented.
    /// </summary>
    public override float GetAmmoRatio() 
    {
        return StaticObjectData.Ammo01Ratio;
    }
}
