/*
 * Scene entry that creates a LevelManagerV2 in Awake and stores it in a static field with a back
 * reference to itself. Start initializes the manager, and Update advances it every frame unless an
 * exception alert dialog exists.
 */
using System;

using Boo.Lang;

using UnityEngine;



[System.Serializable]
public class MonoBasicLevel : MonoBaseState
{
    [System.NonSerialized]
    public static LevelManagerV2 levelManager=null;
    
    public MonoBasicLevel () {}
    
    public virtual void Awake ()
    {
        Application.targetFrameRate = GlobalVars.TargetFrameRate;
        levelManager = new LevelManagerV2 ();
        levelManager.basicLevel = this;
        PAUSE_RELOAD_TIME = 7200;
    }
    
    public virtual void Start ()
    {
        levelManager.InitializeLevel ();
    }
    
    public virtual void Update ()
    {
        if ( GameObject . FindWithTag ( "ExceptionAlertDialog" ) != null )
        { return; }
        levelManager.UpdateLevel ();
    }
    
    public virtual void OnDrawGizmos ()
    {
        // Refreshes level objects during gizmo drawing, but only when signature logging is
        // enabled.
        if ( levelManager != null )
        { if ( GlobalVars.IsSignatureLogEnabled )
        { levelManager.RefreshObjects (); } }
    }
    
}
