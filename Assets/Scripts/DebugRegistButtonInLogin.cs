/*
 * Register button on the login panel that uses the same "RegistButtonUp"/"RegistButtonDown"
 * children and 300 by 140 size, but whose click does nothing.
 */
using System;

using Boo.Lang;

using UnityEngine;



[System.Serializable]
public class DebugRegistButtonInLogin : SimpleRectButtonBase
{
    [System.NonSerialized]
    private static int BUTTON_WIDTH = 300;
    [System.NonSerialized]
    private static int BUTTON_HEIGHT = 140;
    
    public DebugRegistButtonInLogin ( Transform xf ) : base( xf.Find ( "RegistButtonUp" ), xf.Find ( "RegistButtonDown" ), BUTTON_WIDTH, BUTTON_HEIGHT ) {}
    
    public override void OnClick() {}
    
}
