/*
 * Account dialog with a name field and a password field, serving three modes set by Init: login,
 * bind and register (values 1, 2, 3). Init sets labels, buttons and screen hit areas for the mode.
 * Update turns touches on those areas into a native touch keyboard, copies its text back when it
 * closes, and redraws both fields; if no keyboard is open, it also polls the confirm, cancel and
 * function buttons. Confirm checks lengths and hands the strings on, cancel destroys the dialog,
 * and function switches between bind and register by calling Init again. Both fields show hint
 * text until touched or confirmed.
 */
using System;
using System.Text.RegularExpressions;
using CompilerGenerated;

using Boo.Lang;

using UnityEngine;



[System.Serializable]
public class Mono2144BindAccountDialog : MonoBindAccountDialog
{
    /// <summary>
    /// Values of _scanior. Init and the callbacks switch on the literals 1, 2 and 3, and
    /// FunctionCallBack passes these constants to Init, so they must stay equal to those literals.
    /// </summary>
    [System.NonSerialized]
    public static int LOGIN_TYPE=1;
    [System.NonSerialized]
    public static int BIND_TYPE=2;
    [System.NonSerialized]
    public static int REGISTER_TYPE=3;
    
    /// <summary>
    /// These ids are passed to SetTextById and LocalizationGeneralLogicData.GetText; which id a
    /// label gets depends on the mode chosen in Init.
    /// </summary>
    [System.NonSerialized]
    private static int TITLE_TEXT_ID1=10422;
    [System.NonSerialized]
    private static int TITLE_TEXT_ID2=10424;
    [System.NonSerialized]
    private static int TITLE_TEXT_ID3=10423;
    [System.NonSerialized]
    private static int INPUT_TEXT_ID1=10201;
    [System.NonSerialized]
    private static int INPUT_TEXT_ID2=10202;
    [System.NonSerialized]
    private static int REGISTER_BUTTON_ID1=10426;
    [System.NonSerialized]
    private static int REGISTER_BUTTON_ID2=10427;
    [System.NonSerialized]
    private static int CONFIRM_BUTTON_ID1=10215;
    [System.NonSerialized]
    private static int CONFIRM_BUTTON_ID2=10421;
    [System.NonSerialized]
    private static int CANCEL_BUTTON_ID=10012;
    [System.NonSerialized]
    private static int FUNCTION_BUTTON_ID1=10433;
    [System.NonSerialized]
    private static int FUNCTION_BUTTON_ID2=10425;
    [System.NonSerialized]
    private static int FUNCTION_BUTTON_ID3=10424;
    [System.NonSerialized]
    private static int ANNOUNCEMENT_BUTTON_ID=10384;
    [System.NonSerialized]
    private static int WRONG_USERNAME_ID=10437;
    [System.NonSerialized]
    private static int WRONG_PASSWORD_ID=10205;
    /// <summary>
    /// Confirm accepts names of 6 to 14 characters, and longer keyboard text is cut to 14 when the
    /// keyboard closes.
    /// </summary>
    [System.NonSerialized]
    private static int USER_NAME_MIN_LENGTH=6;
    [System.NonSerialized]
    private static int USER_NAME_MAX_LENGTH=14;
    /// <summary>
    /// Hit area as screen fractions measured from the top left: x is left, y top, z right, w
    /// bottom. All three aspect variants hold the same numbers.
    /// </summary>
    [System.NonSerialized]
    private static Vector4 _UserNameInputRatioVector1=new Vector4 ( 0.33f, 0.3f, 0.67f, 0.42f );
    [System.NonSerialized]
    private static Vector4 _UserNameInputRatioVector2=new Vector4 ( 0.33f, 0.3f, 0.67f, 0.42f );
    [System.NonSerialized]
    private static Vector4 _UserNameInputRatioVector3=new Vector4 ( 0.33f, 0.3f, 0.67f, 0.42f );
    /// <summary>
    /// Passwords pass at 6 to 100 characters, and keyboard text beyond 100 is cut.
    /// </summary>
    [System.NonSerialized]
    private static int PASSWORD_MIN_LENGTH=6;
    [System.NonSerialized]
    private static int PASSWORD_MAX_LENGTH=100;
    [System.NonSerialized]
    private static Vector4 _PasswordInputRatioVector1=new Vector4 ( 0.33f, 0.42f, 0.67f, 0.54f );
    [System.NonSerialized]
    private static Vector4 _PasswordInputRatioVector2=new Vector4 ( 0.33f, 0.42f, 0.67f, 0.54f );
    [System.NonSerialized]
    private static Vector4 _PasswordInputRatioVector3=new Vector4 ( 0.33f, 0.42f, 0.67f, 0.54f );
    /// <summary>
    /// Records which field the open keyboard edits; closing the keyboard resets it to NO_TOUCH.
    /// </summary>
    [System.NonSerialized]
    private static int NO_TOUCH=0;
    [System.NonSerialized]
    private static int USERNAME_TOUCH=1;
    [System.NonSerialized]
    private static int PASSWORD_TOUCH=2;
    
    /// <summary>
    /// Current mode, 1 to 3, assigned only by Init.
    /// </summary>
    private int _scanior=0;
    private GeneralShortFunctionButton _confirmButton=null;
    private GeneralShortFunctionButton _cancelButton=null;
    private GeneralShortFunctionButton _functionButton=null;
    private string _userNameStr=string . Empty;
    private Vector4 _userNameStrRatio;
    /// <summary>
    /// True while the field shows hint text rather than user input. The first touch on the field, a
    /// confirm, or SetAccountInfo clears the flag; the first two also clear the text.
    /// </summary>
    private bool _userNameDefault=true;
    private string _passwordStr=string . Empty;
    private Vector4 _passwordStrRatio;
    private bool _passwordDefault=true;
    /// <summary>
    /// Non-null while a keyboard opened by this dialog is in use; button input waits until it is
    /// released.
    /// </summary>
    private TouchScreenKeyboard _keyboard=null;
    private int _touchType;
    
    public Mono2144BindAccountDialog ()
    {
        _touchType = NO_TOUCH;
    }
    
    public override void Init ( int scanior )
    {
        _scanior = scanior;
        int titleId = default(int);
        int inputId1 = default(int);
        int inputId2 = default(int);
        int buttonId1 = default(int);
        int buttonId2 = default(int);
        
        // Mode 3 labels its fields with the REGISTER ids, and modes 2 and 3 share a confirm label.
        // Any other mode throws before any label is set.
        switch ( _scanior )
        {
            case 1:
              titleId = TITLE_TEXT_ID1;
              inputId1 = INPUT_TEXT_ID1;
              inputId2 = INPUT_TEXT_ID2;
              buttonId1 = CONFIRM_BUTTON_ID1;
              buttonId2 = FUNCTION_BUTTON_ID1;
              break;
            
            case 2:
              titleId = TITLE_TEXT_ID2;
              inputId1 = INPUT_TEXT_ID1;
              inputId2 = INPUT_TEXT_ID2;
              buttonId1 = CONFIRM_BUTTON_ID2;
              buttonId2 = FUNCTION_BUTTON_ID2;
              break;
            
            case 3:
              titleId = TITLE_TEXT_ID3;
              inputId1 = REGISTER_BUTTON_ID1;
              inputId2 = REGISTER_BUTTON_ID2;
              buttonId1 = CONFIRM_BUTTON_ID2;
              buttonId2 = FUNCTION_BUTTON_ID3;
              break;
            
            default:
              throw new Exception ( MoleExceptions.INVALID_STATE_EXCEPTION );
        }
        CommonMenuUIData.SetTextById ( transform.Find ( "TitleText" ), titleId, CommonMenuUIData.ColorGrayMedium, true );
        CommonMenuUIData.SetTextById ( transform.Find ( "UserNameInput/InputIDText" ), inputId1, CommonMenuUIData.ColorGrayMedium, true );
        CommonMenuUIData.SetTextById ( transform.Find ( "PasswordInput/InputIDText" ), inputId2, CommonMenuUIData.ColorGrayMedium, true );
        CommonMenuUIData.SetTextById ( transform.Find ( "ConfirmButton/ButtonText" ), buttonId1, CommonMenuUIData.ColorWhite, true );
        CommonMenuUIData.SetTextById ( transform.Find ( "CancelButton/ButtonText" ), CANCEL_BUTTON_ID, CommonMenuUIData.ColorWhite, true );
        CommonMenuUIData.SetTextById ( transform.Find ( "FunctionButton/ButtonText" ), buttonId2, CommonMenuUIData.ColorOrange, true );
        // Each Init call builds new button objects, so a mode switch through FunctionCallBack
        // replaces the previous ones.
        _confirmButton = new GeneralShortFunctionButton ( transform.Find( "ConfirmButton" ), new ButtonCallback ( ConfirmCallBack ) );
        _cancelButton = new GeneralShortFunctionButton ( transform.Find( "CancelButton" ), new ButtonCallback ( CancelCallBack ) );
        _functionButton = new GeneralShortFunctionButton ( transform.Find( "FunctionButton" ), new ButtonCallback ( FunctionCallBack ) );
        // ErrorText is hidden by zero scale and shown elsewhere by scale 6.
        transform.Find ( "ErrorText" ).localScale = Vector3 . zero;
        // Chooses hit areas by aspect category: standard uses set 3, wide uses set 2, and any
        // other category uses set 1.
        if ( GlobalVars.GetAspectCategory () == GlobalVars.ScreenCategoryStandard )
        {
            _userNameStrRatio = _UserNameInputRatioVector3;
            _passwordStrRatio = _PasswordInputRatioVector3;
        }
        else
        {
            if ( GlobalVars.GetAspectCategory () == GlobalVars.ScreenCategoryWide )
            {
                _userNameStrRatio = _UserNameInputRatioVector2;
                _passwordStrRatio = _PasswordInputRatioVector2;
            }
            else
            {
                _userNameStrRatio = _UserNameInputRatioVector1;
                _passwordStrRatio = _PasswordInputRatioVector1;
            }
        }
        // Hint text is reloaded only for a field that is still untouched, so switching mode keeps
        // anything already typed.
        if ( _userNameDefault )
        { _userNameStr = LocalizationGeneralLogicData.GetText ( inputId1 ); }
        if ( _passwordDefault )
        { _passwordStr = LocalizationGeneralLogicData.GetText ( inputId2 ); }
    }
    
    public override void Update ()
    {
        base.Update();
        // While any of these tagged dialogs is open, the whole dialog freezes, keyboard handling
        // included, so taps meant for the other dialog are not read as field touches.
        if ( GameObject . FindWithTag ( "ConnectionDialog" ) != null || GameObject . FindWithTag ( "ErrorDialog" ) != null || GameObject . FindWithTag ( "ExceptionAlertDialog" ) != null || GameObject . FindWithTag ( "GeneralSingleButtonDialog" ) != null || GameObject . FindWithTag ( "GeneralDoubleButtonDialog" ) != null || GameObject . FindWithTag ( "WebViewNotice" ) != null )
        { return; }
        Vector2 touchScreenPos = default(Vector2);
        float nomalizedTouchX = default(float);
        float nomalizedTouchY = default(float);
        string passWord = default(string);
        if ( Input.touchCount != 0 )
        {
            touchScreenPos = TutorialManager.GetValidTouchPosition ();
            // Touch y counts from the bottom of the screen while the ratios count from the top,
            // hence the 1 - y bounds. On 1000 by 800, a touch at (500, 400) gives (0.5, 0.5). The
            // name area needs y between 0.58 and 0.70 and the password area between 0.46 and 0.58,
            // so this touch selects the password field.
            nomalizedTouchX = touchScreenPos.x / Screen.width;
            nomalizedTouchY = touchScreenPos.y / Screen.height;
            if ( nomalizedTouchX <= _userNameStrRatio.z && nomalizedTouchX >= _userNameStrRatio.x && nomalizedTouchY <= 1 - _userNameStrRatio.y && nomalizedTouchY >= 1 - _userNameStrRatio.w )
            {
				// Opens a keyboard only when none is open or the other field was in use, so
				// holding a finger on the same field does not reopen it every frame.
				if ( _keyboard == null || _touchType != USERNAME_TOUCH )
                {
                    _touchType = USERNAME_TOUCH;
                    if ( _userNameDefault )
                    {
                        _userNameStr = string . Empty;
                        _userNameDefault = false;
                    }
                    // After the text and type, the Open arguments are autocorrection, multiline,
                    // secure and alert, all off here.
                    _keyboard = TouchScreenKeyboard.Open ( _userNameStr, TouchScreenKeyboardType.Default, false, false, false, false );
                }
                // A touch on a field blanks any error text left by a failed confirm.
                CommonMenuUIData.SetTextWithFont ( transform.Find ( "ErrorText" ), string . Empty, CommonMenuUIData.ColorOrange, true );
            }
            else
            {
                if ( nomalizedTouchX <= _passwordStrRatio.z && nomalizedTouchX >= _passwordStrRatio.x && nomalizedTouchY <= 1 - _passwordStrRatio.y && nomalizedTouchY >= 1 - _passwordStrRatio.w )
                {
                    if ( _keyboard == null || _touchType != PASSWORD_TOUCH )
                    {
                        _touchType = PASSWORD_TOUCH;
                        if ( _passwordDefault )
                        {
                            _passwordStr = string . Empty;
                            _passwordDefault = false;
                        }
                        // The secure flag is on only in login mode; in register mode the password
                        // is also drawn in clear below.
                        _keyboard = TouchScreenKeyboard.Open ( _passwordStr, TouchScreenKeyboardType.Default, false, false, _scanior == 1, false );
                    }
                    CommonMenuUIData.SetTextWithFont ( transform.Find ( "ErrorText" ), string . Empty, CommonMenuUIData.ColorOrange, true );
                }
                else
                {
                    // A touch outside both fields closes the open keyboard; the hidden branch
                    // below then keeps the typed text, cut to the maximum length.
                    if ( _keyboard != null )
                    {
                        _keyboard.active = false;
                    }
                }
            }
        }
        if ( _keyboard != null )
        {
            // However the keyboard ends (done, cancelled or hidden), its text is kept. The capped
            // text is written back into the keyboard too; for example, 20 typed name characters
            // keep the first 14.
            if ( _keyboard.done || _keyboard.wasCanceled || !TouchScreenKeyboard.visible )
            {
                if ( _touchType == USERNAME_TOUCH )
                {
                    _userNameStr = _keyboard.text;
                    if ( _userNameStr.Length > USER_NAME_MAX_LENGTH )
                    { _userNameStr = _userNameStr.Substring ( 0, USER_NAME_MAX_LENGTH ); }
                    _keyboard.text = _userNameStr;
                }
                else
                {
                    if ( _touchType == PASSWORD_TOUCH )
                    {
                        _passwordStr = _keyboard.text;
                        if ( _passwordStr.Length > PASSWORD_MAX_LENGTH )
                        { _passwordStr = _passwordStr.Substring ( 0, PASSWORD_MAX_LENGTH ); }
                        _keyboard.text = _passwordStr;
                    }
                }
                _keyboard = null;
                _touchType = NO_TOUCH;
            }
        }
        // Rebuilt every frame with one asterisk per character, except in register mode or while
        // the hint shows, where the text appears as is. For example, "secret" in login mode
        // displays as six asterisks.
        passWord = string . Empty;
        for ( int i = 0; i < _passwordStr.Length; i++ )
        {
            passWord += ( _scanior == REGISTER_TYPE || _passwordDefault ) ? _passwordStr[i].ToString () : "*";
        }
        CommonMenuUIData.SetTextWithFont ( transform.Find ( "UserNameInput/InputIDText" ), _userNameStr, CommonMenuUIData.ColorGrayMedium, true );
        CommonMenuUIData.SetTextWithFont ( transform.Find ( "PasswordInput/InputIDText" ), passWord, CommonMenuUIData.ColorGrayMedium, true );
        // Buttons are ignored while a keyboard is open, so a confirm cannot act on half-typed
        // text.
        if ( _keyboard != null )
        { return; }
        _confirmButton . ProcessInput ();
        _cancelButton . ProcessInput ();
        _functionButton . ProcessInput ();
    }
    
    public override void ConfirmCallBack ()
    {
        // Hint text is dropped first so it is never validated or submitted; an untouched field
        // then fails as empty.
        if ( _userNameDefault )
        {
            _userNameStr = string . Empty;
            _userNameDefault = false;
        }
        if ( _passwordDefault )
        {
            _passwordStr = string . Empty;
            _passwordDefault = false;
        }
        bool userNameTest = TestUserName ( _userNameStr );
        bool passwordTest = TestPassword ( _passwordStr );
        // Modes 1 and 2 send the strings to the account manager at once, while mode 3 first opens
        // a confirmation dialog. The dialog is destroyed in all three cases.
        if ( userNameTest && passwordTest )
        {
            transform.Find ( "ErrorText" ).localScale = Vector3 . zero;
            switch ( _scanior )
            {
                case 1:
                  TheBaseAccountManager.GetInstance().Authenticate ( _userNameStr, _passwordStr );
                  break;
                
                case 2:
                  TheBaseAccountManager.GetInstance().SendInvite ( _userNameStr, _passwordStr );
                  break;
                
                case 3:
                  ShowDoubleCheckDialog ();
                  break;
                
                default:
                  throw new Exception ( MoleExceptions.INVALID_STATE_EXCEPTION );
            }
            Destroy ();
        }
        else
        {
            // Only one error shows at a time: a bad name hides any password error until the name
            // passes.
            if ( !userNameTest )
            {
                transform.Find ( "ErrorText" ).localScale = Vector3 . one * 6;
                CommonMenuUIData.SetTextById ( transform.Find ( "ErrorText" ), WRONG_USERNAME_ID, CommonMenuUIData.ColorVermilion, true );
            }
            else
            {
                if ( !passwordTest )
                {
                    transform.Find ( "ErrorText" ).localScale = Vector3 . one * 6;
                    CommonMenuUIData.SetTextById ( transform.Find ( "ErrorText" ), WRONG_PASSWORD_ID, CommonMenuUIData.ColorVermilion, true );
                }
            }
        }
    }
    
    /// <summary>
    /// Mode 1 does nothing here. Modes 2 and 3 swap into each other by rerunning Init, which keeps
    /// typed values.
    /// </summary>
    public override void FunctionCallBack ()
    {
        switch ( _scanior )
        {
            case 1:
              break;
            
            case 2:
              Init ( REGISTER_TYPE );
              break;
            
            case 3:
              Init ( BIND_TYPE );
              break;
            
            default:
              throw new Exception ( MoleExceptions.INVALID_STATE_EXCEPTION );
        }
    }
    
    public override void CancelCallBack ()
    {
        Destroy ();
    }
    
    public virtual void ShowDoubleCheckDialog ()
    {
        GameObject doubleCheckDialog = null;
        string titleText = null;
        string messageText = null;
        string button1Text = null;
        string button2Text = null;
        Regex regex1 = null;
        Regex regex2 = null;
        // Does nothing if a two-button dialog already exists, so repeated confirms do not stack
        // copies.
        if ( GameObject . FindWithTag ( "GeneralDoubleButtonDialog" ) == null )
        {
            titleText = LocalizationGeneralLogicData.GetText ( 10438 );
            messageText = LocalizationGeneralLogicData.GetText ( 10428 );
            button1Text = LocalizationGeneralLogicData.GetText ( 10006 );
            button2Text = LocalizationGeneralLogicData.GetText ( 10429 );
            // Replace swaps every "#1" in the message for the name and every "#2" for the
            // password.
            regex1 = new Regex ( "#1" );
            regex2 = new Regex ( "#2" );
            if ( regex1.IsMatch ( messageText ) )
            { messageText = regex1.Replace ( messageText, _userNameStr ); }
            if ( regex2.IsMatch ( messageText ) )
            { messageText = regex2.Replace ( messageText, _passwordStr ); }
            doubleCheckDialog = (GameObject) Instantiate ( AssetBundleDataV2.LoadAsset( "MenusV2/General/GeneralDoubleButtonDialog" ) );
            ((MonoGeneralDoubleButtonDialog)doubleCheckDialog.GetComponent(typeof(MonoGeneralDoubleButtonDialog))).Init( titleText, messageText, string . Empty, string . Empty, button1Text, button2Text, new ButtonCallback ( DoubleCheckCallBack ), null );
            // Only z is changed, to -0.93; the instantiated dialog's x and y are kept.
            float z = -0.93f;
            Vector3 pos = doubleCheckDialog.transform.position;
            pos.z = z;
            doubleCheckDialog.transform.position = pos;
            doubleCheckDialog.name = "DoubleCheckDialog";
        }
    }
    
    /// <summary>
    /// Called back from the confirmation dialog; it submits the name and password as they stand at
    /// that moment.
    /// </summary>
    public virtual void DoubleCheckCallBack ()
    {
        TheBaseAccountManager.GetInstance().SubmitPayment ( _userNameStr, _passwordStr, _passwordStr, "dump@mail.example" );
    }
    
    /// <summary>
    /// Draws each hit area's diagonal, top left to bottom right, in coordinates centred on the
    /// screen with y up. On 1000 by 800, the name line runs from (-170, 160) to (170, 64).
    /// </summary>
    public override void OnDrawGizmos ()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawLine ( new Vector3 ( _userNameStrRatio.x * Screen.width - Screen.width / 2, Screen.height / 2 - _userNameStrRatio.y * Screen.height, 0 ), new Vector3 ( _userNameStrRatio.z * Screen.width - Screen.width / 2, Screen.height / 2 - _userNameStrRatio.w * Screen.height, 0 ) );
        Gizmos.DrawLine ( new Vector3 ( _passwordStrRatio.x * Screen.width - Screen.width / 2, Screen.height / 2 - _passwordStrRatio.y * Screen.height, 0 ), new Vector3 ( _passwordStrRatio.z * Screen.width - Screen.width / 2, Screen.height / 2 - _passwordStrRatio.w * Screen.height, 0 ) );
    }

	public override void Destroy ()
	{
		base.Destroy() ;
	}
	
	/// <summary>
	/// Length test only, inclusive at both ends: 6 to 14 characters pass, with any content allowed.
	/// </summary>
	public override bool TestUserName ( string name )
	{
		return ( name.Length >= USER_NAME_MIN_LENGTH && name.Length <= USER_NAME_MAX_LENGTH ) ? true : false;
	}

	/// <summary>
	/// Length test only, inclusive: 6 to 100 characters pass.
	/// </summary>
	public override bool TestPassword ( string pwd )
	{
		return ( pwd.Length >= PASSWORD_MIN_LENGTH && pwd.Length <= PASSWORD_MAX_LENGTH ) ? true : false;
	}
	
	/// <summary>
	/// Writes the fields and clears the hint flags, so Init and ConfirmCallBack keep the values.
	/// </summary>
	public override void SetAccountInfo ( string usr, string pwd )
	{
		_userNameStr = usr;
		_userNameDefault = false;
		_passwordStr = pwd;
		_passwordDefault = false;
	}
	
	/// <summary>
	/// Shows a caller-chosen message in orange, unlike the vermilion that confirm failures use.
	/// </summary>
	public override void SetErrorText ( int textID )
	{
		transform.Find ( "ErrorText" ).localScale = Vector3.one * 6 ;
		CommonMenuUIData.SetTextById ( transform.Find ( "ErrorText" ), textID, CommonMenuUIData.ColorOrange, true );
	}
	
	/// <summary>
	/// Only the function button's label changes; its callback still follows the current mode.
	/// </summary>
	public override void SetChangeServerHint ()
	{
		CommonMenuUIData.SetTextById ( transform.Find ( "FunctionButton/ButtonText" ), ANNOUNCEMENT_BUTTON_ID, CommonMenuUIData.ColorOrange, true );
	}
	
}
