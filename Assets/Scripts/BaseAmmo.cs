/*
 * Base for ammo pickups. It gives every ammo item the shared pickup particle path and adds the
 * IArmorSource ratio. Each subclass must override that ratio, because the base version throws.
 */
using System;
using Combat;
using UnityEngine;

// ***************************************************************************************************
// BaseAmmo
// ***************************************************************************************************

[Serializable]
public class BaseAmmo : BaseGood, IArmorSource
{
    public BaseAmmo( Transform  objTransform,
                     int        typeID,
                     int        x,
                     int        z,
                     int        runtimeID )
        :base( objTransform, typeID, x, z, runtimeID, "Effect/" + "PureParticle/" + "GoodItemParticle" )
    {
    }

    public override void OnCollectedBy( BasicPlayer basicPlayer )
    {
        base.OnCollectedBy( basicPlayer );
    }

    public virtual float GetAmmoRatio()
    {
        // Reached whenever a subclass leaves GetAmmoRatio unoverridden; Ammo_01 overrides it.
        throw ( new Exception( MoleExceptions.INVALID_STATE_EXCEPTION ) );
    }
}
