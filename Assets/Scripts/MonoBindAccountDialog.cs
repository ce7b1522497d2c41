/*
 * Runs a dialog that collects a user name and a password in one of three modes set by Init: bind,
 * login or pay login. Awake sets the fixed labels, wraps the three buttons, picks the screen
 * rectangles of the two input fields by aspect category and sets the length limits from
 * GlobalVars.DefaultRetryCount. Each Update maps a touch to a field and opens a
 * TouchScreenKeyboard for it. It copies the finished text back cut to the maximum length, redraws
 * both fields with the password masked, and passes button input on only when no blocking dialog or
 * keyboard is open. ConfirmCallBack checks the lengths and sends the credentials to
 * TheBaseAccountManager in login or bind mode before closing.
 */
using UnityEngine;
using CompilerGenerated;

[System.Serializable]
public class MonoBindAccountDialog : MonoDialogBase
{
    /// <summary>
    /// Holds BIND_TYPE, LOGIN_TYPE or PAY_LOGIN_TYPE once Init has run. Before that it is 0, and no
    /// mode branch matches it.
    /// </summary>
    private int _scanior;

    private GeneralShortFunctionButton _confirmButton;

    private GeneralShortFunctionButton _cancelButton;

    private GeneralShortFunctionButton _functionButton;

    public static int BIND_TYPE = 1;
    public static int LOGIN_TYPE = 2;
    public static int PAY_LOGIN_TYPE = 3;

    /// <summary>
    /// These limits are static, set in Awake and shared by all instances. When the mode matches
    /// neither branch in Awake, they keep their earlier values, which start at 0.
    /// </summary>
    private static int nameMinLength;
    private static int nameInputLength;

    /// <summary>
    /// GetUserNameTextID and GetConfirmText run once, when the type is initialized, so these labels
    /// follow the StateIndex2 check made at that time.
    /// </summary>
    private static int userNameTextID = GetUserNameTextID();
    private static int passwordTextID = 10202;
    private static int confirmLogInTextID = 10215;
    private static int cancelTextID = 10012;
    private static int remindPasswordTextID = 10214;
    private static int confirmLoginTipTextID = 10778;
    private static int registerTextID = GetConfirmText();

    private static int confirmBindTextID = 10212;
    private static int payLoginTextID = 10070;

    private static int changeServerTextID = 10384;

    private static int nameInstructionTextID = 10204;
    private static int passwordInstructionTextID = 10205;

    private static int defaultNameMinLength = 1;
    private static int defaultNameMaxLength = 15;
    private static int altNameMinLength = 4;
    private static int altNameMaxLength = 30;

    /// <summary>
    /// Each field rectangle is given as screen fractions: x is left, z is right, and y and w are
    /// top and bottom measured from the top edge. Example: the CN user-name field on a 1000×2000
    /// screen spans x 360–640 px and, measured from the bottom, y 1280–1540 px.
    /// </summary>
    private static Vector4 userNameStrRatioCn = new Vector4(0.36f, 0.23f, 0.64f, 0.36f);
    private static Vector4 userNameStrRatioTw = new Vector4(0.32f, 0.23f, 0.67f, 0.36f);
    private static Vector4 userNameStrRatioKor = new Vector4(0.32f, 0.27f, 0.67f, 0.37f);

    private static int defaultPwdMinLength = 6;
    private static int defaultPwdMaxLength = 15;
    private static int altPwdMinLength = 6;
    private static int altPwdMaxLength = 16;

    private static int pwdMinLength;
    private static int pwdMaxLength;

    private static Vector4 passwordStrRatioCn = new Vector4(0.36f, 0.41f, 0.64f, 0.54f);
    private static Vector4 passwordStrRatioTw = new Vector4(0.32f, 0.41f, 0.67f, 0.54f);
    private static Vector4 passwordStrRatioKor = new Vector4(0.32f, 0.42f, 0.67f, 0.52f);
    
    /// <summary>
    /// _touchType records which field the open keyboard is editing: 0 for none, 1 for the user
    /// name, 2 for the password.
    /// </summary>
    private static int usernameInputType = 1;
    private static int passwordInputType = 2;

    private TouchScreenKeyboard _keyboard;
    private static int noInputType = 0;
    private int _touchType;

    private string _userNameStr;
    private Vector4 _userNameStrRatio;
    private string _passwordStr;
    private Vector4 _passwordStrRatio;

    /// <summary>
    /// Both strings start empty, so the length checks and the masking loop have a string to work on
    /// before any input.
    /// </summary>
    public MonoBindAccountDialog() {
        _userNameStr = string.Empty;
        _passwordStr = string.Empty;

        _touchType = noInputType;
    }

    private static int GetUserNameTextID() {
        var textID = 0;
        var stateType = GlobalVars.DefaultRetryCount;
        if(stateType == GlobalVars.StateIndex2) {
            textID = 10353;
        }
        else {
            textID = 10201;
        }

        return textID;
    }

    private static int GetConfirmText() {
        var textID = 0;
        var stateType = GlobalVars.DefaultRetryCount;
        if(stateType == GlobalVars.StateIndex2) {
            textID = 10354;
        }
        else {
            textID = 10203;
        }

        return textID;
    }

    public override void Awake() {
	base.Awake();

	CommonMenuUIData.SetTextById(transform.Find("UserNameText"), userNameTextID, CommonMenuUIData.ColorGrayMedium, true);
	CommonMenuUIData.SetTextById(transform.Find("PasswordText"), passwordTextID, CommonMenuUIData.ColorGrayMedium, true);

	CommonMenuUIData.SetTextById(transform.Find("CancelButton/ButtonText"), cancelTextID, CommonMenuUIData.ColorWhite, true);

	_confirmButton = new GeneralShortFunctionButton(transform.Find("ConfirmButton"), new ButtonCallback(ConfirmCallBack));
	_cancelButton = new GeneralShortFunctionButton(transform.Find("CancelButton"), new ButtonCallback(CancelCallBack));

	_functionButton = new GeneralShortFunctionButton(transform.Find("FunctionButton"), new ButtonCallback(FunctionCallBack));

	// ErrorText stays hidden by zero scale until ConfirmCallBack or SetErrorText scales it to 6.
	transform.Find("ErrorText").localScale = Vector3.zero;

	if(GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard){
	    _userNameStrRatio = userNameStrRatioKor;
	    _passwordStrRatio = passwordStrRatioKor;
	}
	else if(GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide){
	    _userNameStrRatio = userNameStrRatioTw;
	    _passwordStrRatio = passwordStrRatioTw;
	}
	else{
	    _userNameStrRatio = userNameStrRatioCn;
	    _passwordStrRatio = passwordStrRatioCn;
	}

	// StateIndex2 uses a name range of 4–30 and a password range of 6–16. Three other modes use
	// 1–15 and 6–15.
	var stateType = GlobalVars.DefaultRetryCount;
	if(stateType == GlobalVars.StateIndex2) {
	    nameMinLength = altNameMinLength;
	    nameInputLength = altNameMaxLength;
	
	    pwdMinLength = altPwdMinLength;
	    pwdMaxLength = altPwdMaxLength;
	}
	else if(stateType == GlobalVars.StateIndexReserved || stateType == GlobalVars.StateIndex25 || stateType == GlobalVars.StateIndex1 ) {
	    nameMinLength = defaultNameMinLength;
	    nameInputLength = defaultNameMaxLength;

	    pwdMinLength = defaultPwdMinLength;
	    pwdMaxLength = defaultPwdMaxLength;
	}
    }

    public override void Start() {
	base.Start();
    }

    /// <summary>
    /// Only LOGIN_TYPE sets the tip text. PAY_LOGIN_TYPE reuses the register label for the function
    /// button.
    /// </summary>
    public virtual void Init(int scanior) {
	_scanior = scanior;

	var scaniorType = _scanior;
	if(scaniorType == LOGIN_TYPE) {
	    CommonMenuUIData.SetTextById(transform.Find("FunctionButton/ButtonText"), remindPasswordTextID, CommonMenuUIData.ColorOrange, true);
	    CommonMenuUIData.SetTextById(transform.Find("ConfirmButton/ButtonText"), confirmLogInTextID, CommonMenuUIData.ColorWhite, true);
	    CommonMenuUIData.SetTextById(transform.Find("TipText"), confirmLoginTipTextID, CommonMenuUIData.ColorGrayMedium, true);
	}
	else if(scaniorType == BIND_TYPE) {
	    CommonMenuUIData.SetTextById(transform.Find("FunctionButton/ButtonText"), registerTextID, CommonMenuUIData.ColorOrange, true);
	    CommonMenuUIData.SetTextById(transform.Find("ConfirmButton/ButtonText"), confirmBindTextID, CommonMenuUIData.ColorWhite, true);
	}
	else if(scaniorType == PAY_LOGIN_TYPE) {
	    CommonMenuUIData.SetTextById(transform.Find("FunctionButton/ButtonText"), registerTextID, CommonMenuUIData.ColorOrange, true);
	    CommonMenuUIData.SetTextById(transform.Find("ConfirmButton/ButtonText"), payLoginTextID, CommonMenuUIData.ColorWhite, true);
	}
    }

    public override void Update() {
	base.Update();

	// This runs on every frame while a finger is down, so a held touch keeps clearing ErrorText. A
	// keyboard opens only when none is open or the open one belongs to the other field.
	if(Input.touchCount !=0) {
	    var touchPosition = TutorialManager.GetValidTouchPosition();
	    // Touch y grows upward, which is why the tests below compare it against 1 minus the
	    // top-down y and w.
	    var touchPositionRatioX = touchPosition.x / Screen.width ;
	    var touchPositionRatioY = touchPosition.y / Screen.height;
	   
	    if(!(touchPositionRatioX > _userNameStrRatio.z) 
		    && !(touchPositionRatioX < _userNameStrRatio.x) 
		    && !(touchPositionRatioY > (1 - _userNameStrRatio.y))
		    && !(touchPositionRatioY < (1 - _userNameStrRatio.w))){
		//rising a userName input keyboard
		if(_keyboard == null || (_touchType != usernameInputType)) {
		     _touchType = usernameInputType;
		     // The keyboard starts with the stored text. Its fifth argument, secure, is false here
		     // and true for the password keyboard, which masks typed characters.
		     _keyboard = TouchScreenKeyboard.Open(_userNameStr, TouchScreenKeyboardType.Default, false, false, false, false);
		}

		CommonMenuUIData.SetTextWithFont(transform.Find("ErrorText"), string.Empty, CommonMenuUIData.ColorOrange, true);
	    }
	    else if(!(touchPositionRatioX > _passwordStrRatio.z)
		    && !(touchPositionRatioX < _passwordStrRatio.x)
		    && !(touchPositionRatioY > (1 - _passwordStrRatio.y))
		    && !(touchPositionRatioY < (1 - _passwordStrRatio.w))){
		//rising a password input keyboard
		if(_keyboard == null || (_touchType != passwordInputType)) {
		     _touchType = passwordInputType;
		     _keyboard = TouchScreenKeyboard.Open(_passwordStr, TouchScreenKeyboardType.Default, false, false, true, false);
		}

		CommonMenuUIData.SetTextWithFont(transform.Find("ErrorText"), string.Empty, CommonMenuUIData.ColorOrange, true);
	    }
	    else {
		// A tap outside both fields closes the keyboard; the hidden branch below then stores
		// the typed text, cut to the maximum length.
		if(_keyboard != null) {
		    _keyboard.active = false;
		}
	    }
	}

	// The text is taken once the keyboard is done, cancelled or no longer visible, so cancelling
	// still keeps what was typed.
	if(_keyboard != null && (_keyboard.done || _keyboard.wasCanceled || !TouchScreenKeyboard.visible)) {
	    if(_touchType == usernameInputType) {
		_userNameStr = _keyboard.text;
		// Example: 20 typed characters with a limit of 15 keep the first 15. Writing the cut text
		// back keeps the keyboard in step with the stored text.
		if(_userNameStr.Length > nameInputLength) _userNameStr = _userNameStr.Substring(0, nameInputLength);
		
		_keyboard.text = _userNameStr;
	    }
	    else if(_touchType == passwordInputType) {
		_passwordStr = _keyboard.text;
		if(_passwordStr.Length > pwdMaxLength) _passwordStr = _passwordStr.Substring(0, pwdMaxLength);

		_keyboard.text = _passwordStr;
	    }

	    // Clearing _keyboard lets the next touch open a fresh keyboard and allows button input
	    // below again.
	    _keyboard = null;
	    _touchType = noInputType;
	}

	// The mask is rebuilt every frame with one asterisk per character, so an 8-character password
	// shows as eight asterisks.
	var pwdStr = string.Empty;
	for(var i = 0; i < _passwordStr.Length; i ++) {
	    pwdStr += "*";
	}

	CommonMenuUIData.SetTextWithFont(transform.Find("UserNameInput/InputIDText"), _userNameStr, CommonMenuUIData.ColorGrayMedium, true);
	CommonMenuUIData.SetTextWithFont(transform.Find("PasswordInput/InputIDText"), pwdStr, CommonMenuUIData.ColorGrayMedium, true);

	// The fields above are still redrawn while these dialogs block the buttons.
	if(GameObject.FindWithTag("ConnectionDialog") != null ||
	   GameObject.FindWithTag("ErrorDialog") != null ||
	   GameObject.FindWithTag("ExceptionAlertDialog") != null ||
	   GameObject.FindWithTag("GeneralSingleButtonDialog") != null ||
	   GameObject.FindWithTag("WebViewNotice") != null)return;

	if(_keyboard != null) return;

	_confirmButton.ProcessInput();
	_cancelButton.ProcessInput();
	_functionButton.ProcessInput();
    }

    /// <summary>
    /// The name is checked first, so only one message is shown, and the name message wins when both
    /// checks fail. Valid input always closes the dialog, but the manager is called only in login
    /// and bind modes.
    /// </summary>
    public virtual void ConfirmCallBack() {
	var isUserNameValid = TestUserName(_userNameStr);
	var isPasswordValid = TestPassword(_passwordStr);

	if(isUserNameValid && isPasswordValid) {
	    transform.Find("ErrorText").localScale = Vector3.zero;

	    var scaniorType = _scanior;
	    if(scaniorType == LOGIN_TYPE) {
		TheBaseAccountManager.GetInstance().Authenticate(_userNameStr, _passwordStr);
	    }
	    else if(scaniorType == BIND_TYPE) {
		TheBaseAccountManager.GetInstance().SendInvite(_userNameStr, _passwordStr);
	    }

	    Destroy();
	    return;
	}
	else if(!isUserNameValid) {
	    // Scale 6 shows ErrorText again after the zero scale set in Awake.
	    transform.Find("ErrorText").localScale = Vector3.one * 6; 
	    CommonMenuUIData.SetTextById(transform.Find("ErrorText"), nameInstructionTextID, CommonMenuUIData.ColorVermilion, true);
	}
	else if(!isPasswordValid){
	    transform.Find("ErrorText").localScale = Vector3.one * 6; 
	    CommonMenuUIData.SetTextById(transform.Find("ErrorText"), passwordInstructionTextID, CommonMenuUIData.ColorVermilion, true);
	}
    }

    /// <summary>
    /// In StateIndex2 mode the page opens in the external browser. In other modes it opens in an
    /// in-game web view whose name prevents duplicates. Pay login mode acts only in StateIndex2.
    /// </summary>
    public virtual void FunctionCallBack() {
	var scaniorType = _scanior;
	if(scaniorType == LOGIN_TYPE) {
	    if(GlobalVars.DefaultRetryCount == GlobalVars.StateIndex2) {
		Application.OpenURL(AccountGeneralLogicData.ResetPasswordUrl());
	    }
	    else {
		if(GameObject.Find("RemindPwdWebView") == null) {
		    var webViewObj = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/WebViewNotice")) as GameObject;
		    webViewObj.name = "RemindPwdWebView";

		    var webView = GameObject.Find("RemindPwdWebView").GetComponent(typeof(MonoWebViewNotice)) as MonoWebViewNotice;
		    webView.Url = AccountGeneralLogicData.ForgotPasswordUrl();
		}
	    }
	}
	else if(scaniorType == BIND_TYPE) {
	    if(GlobalVars.DefaultRetryCount == GlobalVars.StateIndex2) {
		Application.OpenURL(AccountGeneralLogicData.RegisterUrl());
	    }
	    else {
		if(GameObject.Find("RegisterWebView") == null) {
		    var webViewObj = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/WebViewNotice")) as GameObject;
		    webViewObj.name = "RegisterWebView";

		    var webView = GameObject.Find("RegisterWebView").GetComponent(typeof(MonoWebViewNotice)) as MonoWebViewNotice;
		    webView.Url = AccountGeneralLogicData.ForumRegisterUrl();
		}
	    }
	}
	else if(scaniorType == PAY_LOGIN_TYPE) {
	    if(GlobalVars.DefaultRetryCount == GlobalVars.StateIndex2) {
		Application.OpenURL(AccountGeneralLogicData.RegisterUrl());
	    }
	}
    }

    public virtual void CancelCallBack() {
	// The dialog is destroyed first in every mode. Pay login mode also clears the pending
	// purchase.
	Destroy();

	var scaniorType = _scanior;
	if(scaniorType == LOGIN_TYPE) {
	    return;
	}
	else if(scaniorType == BIND_TYPE) {
	    return;
	}
	else if(scaniorType == PAY_LOGIN_TYPE) {
	    StoreItemFrame.ClearPurchasePending();
	}
    }

    //only used for art debug
    public virtual void OnDrawGizmos() {
	// Maps each rectangle's ratios to coordinates centred on the screen with y upward, then draws
	// the diagonal from the (x, y) corner to the (z, w) corner. Example: x 0.36 on a 1000 px wide
	// screen becomes 360 − 500 = −140.
	Gizmos.color = Color.green;

	Gizmos.DrawLine(new Vector3(_userNameStrRatio.x * Screen.width - Screen.width / 2, Screen.height / 2 - _userNameStrRatio.y * Screen.height),
		new Vector3(_userNameStrRatio.z * Screen.width - Screen.width / 2, Screen.height / 2 - _userNameStrRatio.w * Screen.height));

	Gizmos.DrawLine(new Vector3(_passwordStrRatio.x * Screen.width - Screen.width / 2, Screen.height / 2 - _passwordStrRatio.y * Screen.height),
		new Vector3(_passwordStrRatio.z * Screen.width - Screen.width / 2, Screen.height / 2 - _passwordStrRatio.w * Screen.height));
    }

    public override void Destroy() {
	base.Destroy();
    }

    /// <summary>
    /// In StateIndex2 mode only the minimum is checked. Example in the 1–15 modes: an empty name
    /// and a 16-character name both fail.
    /// </summary>
    public virtual bool TestUserName(string name) {
	var stateType = GlobalVars.DefaultRetryCount;
	if(stateType == GlobalVars.StateIndex2) {
	    if(name.Length < nameMinLength ) return false;
	}
	else {
	    if(name.Length < nameMinLength || name.Length > nameInputLength) return false;
	}

	return true;
    }

    /// <summary>
    /// Example: "12345" fails the minimum of 6 in every mode that Awake configures.
    /// </summary>
    public virtual bool TestPassword(string pwd) {
	var stateType = GlobalVars.DefaultRetryCount;
	if(stateType == GlobalVars.StateIndex2) {
	    if(pwd.Length < pwdMinLength) return false;
	}
	else {
	    if(pwd.Length < pwdMinLength || pwd.Length > pwdMaxLength) return false;
	}

	return true;
    }

    /// <summary>
    /// The values are stored without cutting them to the length limits. They appear, with the
    /// password masked, on the next Update.
    /// </summary>
    public virtual void SetAccountInfo(string usr, string pwd) {
	_userNameStr = usr;
	_passwordStr = pwd;
    }

    /// <summary>
    /// Uses orange text, where the validation messages in ConfirmCallBack use vermilion.
    /// </summary>
    public virtual void SetErrorText(int textID) {
	transform.Find("ErrorText").localScale = Vector3.one * 6; 
	CommonMenuUIData.SetTextById(transform.Find("ErrorText"), textID, CommonMenuUIData.ColorOrange, true);
    }

    /// <summary>
    /// Changes only the label. FunctionCallBack still acts on _scanior.
    /// </summary>
    public virtual void SetChangeServerHint() {
	CommonMenuUIData.SetTextById(transform.Find("FunctionButton/ButtonText"), changeServerTextID, CommonMenuUIData.ColorOrange, true);
    }
}
