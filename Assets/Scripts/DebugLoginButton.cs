/*
 * Login button built from the "LoginButtonUp" and "LoginButtonDown" children at 300 by 140. A
 * click finds the scene object "DebugLoginPanel" and logs its e-mail field without reading the
 * password.
 */
using System;

using Boo.Lang;

using UnityEngine;



[System.Serializable]
public class DebugLoginButton : SimpleRectButtonBase
{
    [System.NonSerialized]
    private static int BUTTON_WIDTH = 300;
    [System.NonSerialized]
    private static int BUTTON_HEIGHT = 140;
    
    public DebugLoginButton ( Transform xf ) : base( xf.Find ( "LoginButtonUp" ), xf.Find ( "LoginButtonDown" ), BUTTON_WIDTH, BUTTON_HEIGHT ) {}
    
    public override void OnClick()
    {
        SuperDebug . Log ( 0, "Login: " + ( (DebugLoginPanelScript) UnityEngine . GameObject . Find ( "DebugLoginPanel" ) .GetComponent (typeof ( DebugLoginPanelScript ))).GetEMail () + ":" + "****" );
    }
    
}
