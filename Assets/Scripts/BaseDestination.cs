/*
 * A level exit area. The constructor finds two ground-ring children, switches both to a platform
 * shader and places the object on the ground line. Each frame the first ring spins, and the birth
 * clip plays while in the born state. Marking it finished ends the level with true.
 */
using System;
using Combat;
using UnityEngine;

// ***************************************************************************************************
// BaseDestination
// ***************************************************************************************************

[Serializable]
public class BaseDestination : BaseArea
{
    [NonSerialized] private static String BornAnimationName = "DestinationBorn";
    [NonSerialized] private static float CircleRotateSpeed = 90f;

    private Transform _circleTransform1;
    private Transform _circleTransform2;

    public BaseDestination(Transform objTransform,
                           int typeID,
                           int x,
                           int z,
                           int runtimeID)
        : base( objTransform, typeID, x, z, runtimeID )
    {
        _circleTransform1 = _staticObjTransform.Find( "Destination_Ani/Ground_1" );
        _circleTransform2 = _staticObjTransform.Find( "Destination_Ani/Ground_2" );

        _circleTransform1.renderer.material.shader = Shader.Find( "lanraRa/Both Side Vertex Lit With Color Effect For Platform Object" );
        _circleTransform2.renderer.material.shader = Shader.Find( "lanraRa/Both Side Vertex Lit With Color Effect For Platform Object" );

        _staticObjTransform.position = new Vector3( x, z*LevelConstants.FieldOfViewTangent, z );
    }

    protected override void UpdateAnimation()
    {
        // Turns only the first ring, 90 degrees per second around its local z axis; at 0.02 s per
        // frame that is 1.8 degrees.
        float tmpZ = _circleTransform1.localEulerAngles.z + Time.deltaTime * CircleRotateSpeed;

        Vector3 tmpPosV = _circleTransform1.localEulerAngles;
        tmpPosV.z = tmpZ;
        _circleTransform1.localEulerAngles = tmpPosV;

        // Waiting does nothing, Born calls Play on the birth clip every frame, and Finished is
        // left alone; any other state throws.
        if ( _currentState == BaseArea.StateWaitingForPlayer )
        {
        }
        else if ( _currentState == BaseArea.StateBorn )
        {
            bool isSuccess = _staticObjAnimation.Play( BornAnimationName );
        }
        else if ( _currentState != BaseArea.StateFinished )
        {
            throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
        }
    }

    public override void MarkFinished()
    {
        base.MarkFinished();
        // Called after the base has marked the area finished, and passes true to EndLevel.
        MonoBasicLevel.levelManager.EndLevel(true);
    }
}
