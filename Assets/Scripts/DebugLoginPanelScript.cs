/*
 * Debug login panel that draws an e-mail box and a masked password box with immediate-mode GUI and
 * feeds input to its two buttons. Awake builds the buttons from child transforms, and Update polls
 * them each frame. OnGUI writes the typed text back into the fields that GetEMail and GetPassword
 * return.
 */
using System;

using Boo.Lang;

using UnityEngine;



[System.Serializable]
public class DebugLoginPanelScript : MonoBehaviour
{
    public GUIStyle debugLoginGUIStyle=null;
    
    private DebugLoginButton _loginButton=null;
    private DebugRegistButtonInLogin _registButton=null;
    private string _emailText=string . Empty;
    private string _passwordText=string . Empty;
    /// <summary>
    /// Rects are screen fractions (x, y, width, height), and OnGUI scales them on every call. On a
    /// 1000 by 800 screen the e-mail box sits at (425, 200) and is 375 by 80.
    /// </summary>
    private Rect _emailTextNomalizedRect=new Rect ( 0.425f, 0.25f, 0.375f, 0.1f );
    private Rect _passwordTextNomalizedRect=new Rect ( 0.425f, 0.375f, 0.375f, 0.1f );
    private bool _locking=false;
    
    public DebugLoginPanelScript () {}
    
    public virtual void Awake ()
    {
        _loginButton = new DebugLoginButton ( transform.Find( "LoginButton" ) );
        _registButton = new DebugRegistButtonInLogin ( transform.Find( "RegistButton" ) );
    }
    
    public virtual void Start ()
    {
        _locking = false;
    }
    
    public virtual void Update ()
    {
        if ( !_locking )
        {
            _loginButton.ProcessInput();
            _registButton.ProcessInput();
        }
    }
    
    public virtual void OnGUI ()
    {
        // TextField returns the edited string, and assigning it back is what keeps the typing.
        // E-mail input is capped at 20 characters and the password at 18.
        _emailText = GUI.TextField ( new Rect ( _emailTextNomalizedRect.xMin * Screen.width, _emailTextNomalizedRect.yMin * Screen.height, _emailTextNomalizedRect.width * Screen.width, _emailTextNomalizedRect.height * Screen.height ), _emailText, 20, debugLoginGUIStyle );
        _passwordText = GUI.PasswordField ( new Rect ( _passwordTextNomalizedRect.xMin * Screen.width, _passwordTextNomalizedRect.yMin * Screen.height, _passwordTextNomalizedRect.width * Screen.width, _passwordTextNomalizedRect.height * Screen.height ), _passwordText, "*"[0], 18, debugLoginGUIStyle );
    }
    
    public virtual string GetEMail ()
    {
        return _emailText;
    }
    
    public virtual string GetPassword ()
    {
        return _passwordText;
    }
    
}
