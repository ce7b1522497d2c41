/*
 * Register button built from the "RegistButtonUp" and "RegistButtonDown" children at 300 by 140. A
 * click looks up "DebugRegistPanel" once per getter and logs its e-mail and name joined by colons,
 * without reading the password.
 */
using System;

using Boo.Lang;

using UnityEngine;



[System.Serializable]
public class DebugRegistButton : SimpleRectButtonBase
{
    [System.NonSerialized]
    private static int BUTTON_WIDTH = 300;
    [System.NonSerialized]
    private static int BUTTON_HEIGHT = 140;
    
    public DebugRegistButton ( Transform xf ) : base( xf.Find ( "RegistButtonUp" ), xf.Find ( "RegistButtonDown" ), BUTTON_WIDTH, BUTTON_HEIGHT ) {}
    
    public override void OnClick()
    {
        SuperDebug . Log ( 0, "Regist: " + ( (DebugRegistPanelScript) UnityEngine . GameObject . Find ( "DebugRegistPanel" ) .GetComponent (typeof ( DebugRegistPanelScript ))).GetEMail () + ":" + ( (DebugRegistPanelScript) UnityEngine . GameObject . Find ( "DebugRegistPanel" ) .GetComponent (typeof ( DebugRegistPanelScript ))).GetName () + ":" + "****" );
    }
    
}
