/*
 * Debug registration panel. OnGUI draws four named fields (e-mail, name, password, retype) and
 * stores their text. Update polls the register button, then validates the fields and shows the
 * first problem in the child "Message" TextMesh. Awake must run first, to build the button and
 * find that TextMesh. Validation compares against the control names that OnGUI sets, so a field is
 * judged only once focus has left it, and empty fields are skipped.
 */
using System;
using System.Text.RegularExpressions;

using Boo.Lang;

using UnityEngine;



[System.Serializable]
public class DebugRegistPanelScript : MonoBehaviour
{
    public GUIStyle debugRegistGUIStyle=null;
    
    /// <summary>
    /// The local part is dotted word labels, a single letter, or two or more word characters. It is
    /// followed by @ and then either a dotted quad of numbers up to 255 or dotted alphanumeric
    /// labels ending in a 2 to 5 letter suffix.
    /// </summary>
    [System.NonSerialized]
    public static string MatchEmailPattern = "^(([\\w-]+\\.)+[\\w-]+|([a-zA-Z]{1}|[\\w-]{2,}))@" + "((([0-1]?[0-9]{1,2}|25[0-5]|2[0-4][0-9])\\.([0-1]?[0-9]{1,2}|25[0-5]|2[0-4][0-9])\\." + "([0-1]?[0-9]{1,2}|25[0-5]|2[0-4][0-9])\\.([0-1]?[0-9]{1,2}|25[0-5]|2[0-4][0-9])){1}|" + "([a-zA-Z0-9]+\\.)+[a-zA-Z]{2,5})$";
    /// <summary>
    /// Six to eighteen lowercase letters, digits, underscores or hyphens. The name field's
    /// 18-character cap in OnGUI matches the upper bound.
    /// </summary>
    [System.NonSerialized]
    public static string UserNamePattern = "^[a-z0-9_-]{6,18}$";
    
    private DebugRegistButton _registButton=null;
    private TextMesh _messageText=null;
    private string _emailText=string . Empty;
    private string _passwordText=string . Empty;
    private string _retypeText=string . Empty;
    private string _nameText=string . Empty;
    private Rect _emailTextNomalizedRect=new Rect ( 0.425f, 0.25f, 0.375f, 0.1f );
    private Rect _nameTextNomalizedRect=new Rect ( 0.425f, 0.375f, 0.375f, 0.1f );
    private Rect _passwordTextNomalizedRect=new Rect ( 0.425f, 0.5f, 0.375f, 0.1f );
    private Rect _retypeTextNomalizedRect=new Rect ( 0.425f, 0.625f, 0.375f, 0.1f );
    private bool _locking=false;
    
    public DebugRegistPanelScript () {}
    
    public virtual void Awake ()
    {
        _registButton = new DebugRegistButton ( transform.Find( "RegistButton" ) );
        _messageText = (TextMesh) transform.Find ( "Message" ).GetComponent ( "TextMesh" );
    }
    
    public virtual void Start ()
    {
        _locking = false;
    }
    
    public virtual void Update ()
    {
        if ( !_locking )
        { _registButton.ProcessInput(); }
        // Checks run in the order e-mail, name, password, retype, and each failure returns at
        // once, so only the first message shows. For example, with a valid e-mail, an unfocused
        // name "abc" shows the name message even if the password is also short, until the name is
        // fixed.
        if ( GUI.GetNameOfFocusedControl () != "Email" )
        {
            if ( _emailText != string . Empty )
            {
                if ( !Regex . IsMatch ( _emailText, MatchEmailPattern ) )
                {
                    _messageText.text = "Invalid E-mail\nAddress!";
                    return;
                }
            }
        }
        if ( GUI.GetNameOfFocusedControl () != "Name" )
        {
            if ( _nameText != string . Empty )
            {
                if ( !Regex . IsMatch ( _nameText, UserNamePattern ) )
                {
                    _messageText.text = "Name can only contains\n digits chars and _ -\nbetween 6-18!";
                    return;
                }
            }
        }
        if ( GUI.GetNameOfFocusedControl () != "Password" )
        {
            if ( _passwordText != string . Empty )
            {
                // Only the minimum is tested here; the 18 in the message comes from the password
                // field's length cap in OnGUI.
                if ( _passwordText.Length < 6 )
                {
                    _messageText.text = "Passwords between 6-18!";
                    return;
                }
            }
        }
        // A mismatch is reported only while neither password field has focus, so typing the retype
        // text does not flash the message.
        if ( _passwordText != string . Empty && _retypeText != string . Empty )
        {
            if ( _passwordText != _retypeText )
            {
                if ( GUI.GetNameOfFocusedControl () != "Password" )
                {
                    if ( GUI.GetNameOfFocusedControl () != "Retype" )
                    {
                        _messageText.text = "password not\nthe same!";
                        return;
                    }
                }
            }
        }
        // Reached only when every check passes or is skipped, which clears any earlier message.
        _messageText.text = string . Empty;
    }
    
    public virtual void OnGUI ()
    {
        // SetNextControlName tags the following control with the name that Update compares
        // against.
        GUI.SetNextControlName ( "Email" );
        _emailText = GUI.TextField ( new Rect ( _emailTextNomalizedRect.xMin * Screen.width, _emailTextNomalizedRect.yMin * Screen.height, _emailTextNomalizedRect.width * Screen.width, _emailTextNomalizedRect.height * Screen.height ), _emailText, 20, debugRegistGUIStyle );
        GUI.SetNextControlName ( "Name" );
        _nameText = GUI.TextField ( new Rect ( _nameTextNomalizedRect.xMin * Screen.width, _nameTextNomalizedRect.yMin * Screen.height, _nameTextNomalizedRect.width * Screen.width, _nameTextNomalizedRect.height * Screen.height ), _nameText, 18, debugRegistGUIStyle );
        GUI.SetNextControlName ( "Password" );
        _passwordText = GUI.PasswordField ( new Rect ( _passwordTextNomalizedRect.xMin * Screen.width, _passwordTextNomalizedRect.yMin * Screen.height, _passwordTextNomalizedRect.width * Screen.width, _passwordTextNomalizedRect.height * Screen.height ), _passwordText, "*"[0], 18, debugRegistGUIStyle );
        GUI.SetNextControlName ( "Retype" );
        _retypeText = GUI.PasswordField ( new Rect ( _retypeTextNomalizedRect.xMin * Screen.width, _retypeTextNomalizedRect.yMin * Screen.height, _retypeTextNomalizedRect.width * Screen.width, _retypeTextNomalizedRect.height * Screen.height ), _retypeText, "*"[0], 18, debugRegistGUIStyle );
    }
    
    public virtual string GetEMail ()
    {
        return _emailText;
    }
    
    public virtual string GetPassword ()
    {
        return _passwordText;
    }
    
    public virtual string GetName ()
    {
        return _nameText;
    }
    
}
