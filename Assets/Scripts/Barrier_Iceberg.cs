/*
 * A barrier that lasts for a given lifetime. The constructor attaches one of three iceberg models
 * to the spawned object. Each Tick counts the lifetime down, starts a fade flash and hides the
 * particles in the last 0.6 seconds, and calls Kill when the time runs out.
 */
using System;
using Combat;
using UnityEngine;
using Object = UnityEngine.Object;

// ***************************************************************************************************
// Barrier_Iceberg
// ***************************************************************************************************

[Serializable]
public class Barrier_Iceberg : BaseBarrier
{
    [NonSerialized] private static int ObjectTypeID = StaticObjectData.BarrierIcebergType;
    /// <summary>
    /// Shared by all icebergs and read before it advances, so the first iceberg loads variant 2 and
    /// later ones cycle through the three variants.
    /// </summary>
    [NonSerialized] private static int NextIcebergIndex = 2;

    private Flasher _dieFlasher;
    private Transform _icebergTrans;
    private float _leftTime;

    public Barrier_Iceberg( Transform objTransform,
                            int x,
                            int z,
                            float lifeTime,
                            int runtimeID )
        :base( objTransform, ObjectTypeID, x, z, runtimeID )
    {
        GameObject icebergObj =
            (GameObject)Object.Instantiate( AssetBundleDataV2.LoadAsset( "StaticObject/IcebergFreeze" + NextIcebergIndex ) as GameObject );
        // Cycles 2, 3, 1, 2: index 2 gives 2%3+1 = 3, index 3 gives 0+1 = 1, and index 1 gives 1+1
        // = 2.
        NextIcebergIndex = NextIcebergIndex%3 + 1;
        _icebergTrans = icebergObj.transform;

        _icebergTrans.parent = _staticObjTransform;
        _icebergTrans.localPosition = Vector3.zero;

        MonoBasicLevel.levelManager.GetParticleManager().SetRenderQueue( _icebergTrans.gameObject, ParticleData.ParticleRenderQueue );

        _leftTime = lifeTime;
        _dieFlasher = new Flasher( _icebergTrans.Find("Iceberg").renderer,
                                   NPCData.GhostColor,
                                   NPCData.ShadowBlurX,
                                   NPCData.ShadowBlurY,
                                   NPCData.ShadowBlurZ,
                                   Flasher.ColorFlag );
    }

    protected override void UpdateMovement()
    {
        _leftTime -= Time.deltaTime;

        // The IsFlashing check keeps the flash from restarting every frame during the final 0.6
        // seconds, so the particles are hidden only when it starts.
        if ( _leftTime < 0.6f && !_dieFlasher.IsFlashing() )
        {
            _dieFlasher.Start( NPCData.ShadowSampleCount );
            MonoBasicLevel.levelManager.GetParticleManager().SetParticleVisible( _icebergTrans.gameObject, false );
        }

        if ( _leftTime <= 0 )
        {
            Kill();
        }
    }

    protected override void UpdateAnimation()
    {
        _dieFlasher.Update();
    }
}
