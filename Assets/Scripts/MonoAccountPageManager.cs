/*
 * Builds an account page whose single function button and tip text depend on whether a user name
 * is stored and on GlobalVars.DefaultRetryCount. Awake loads a back button from the asset bundle
 * and then calls Init. Init chooses the button's callback, its label ID and the tip text, and
 * replaces the tip's "#1" marker with the user name. Update passes input to the buttons only while
 * none of the tagged dialogs exists and the network is idle. BindSuccessCallBack reruns Init to
 * refresh the page, and BackCallBack destroys the page and opens the setup page.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using CompilerGenerated;

[System.Serializable]
public class MonoAccountPageManager : MonoBehaviour
{
    private BackButton _backButton;

    private GeneralLongFunctionButton _functionButton;

    /// <summary>
    /// Static initializers run once, when the type is initialized, so this flag and the two IDs
    /// below keep the mode value from that moment. Init compares the live values again on every
    /// call.
    /// </summary>
    private static bool useAlternateTexts = GlobalVars.DefaultRetryCount == GlobalVars.StateIndex3;

    public static int BIND_ACCOUNT_TEXT_ID = !useAlternateTexts ? 10199 : 10419 ;
    public static int BIND_ACCOUNT_TIP_TEXT_ID = !useAlternateTexts ? 10227 : 10430 ;
    public static int MODIFY_ACCOUNT_TEXT_ID = 10211 ;
    public static int BIND_PHONE_NUM_TEXT_ID = 10405 ;
    public static int YOUR_ACCOUNT_TIP_TEXT_ID = 10210 ;
    public static int YOUR_ACCOUNT_NEED_PHONE_TIP_TEXT_ID = 10602 ;
    public static int YOUR_ACCOUNT_WITH_PHONE_TIP_TEXT_ID = 10603 ;

    /// <summary>
    /// Update and Destroy call _backButton without a null check, so it must be created here before
    /// any frame runs.
    /// </summary>
    public virtual void Awake() {
	var newButtonObj = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
	_backButton = new BackButton(newButtonObj.transform, new ButtonCallback(BackCallBack));

	Init();
    }

    /// <summary>
    /// Init can run more than once through BindSuccessCallBack. Each run builds a new wrapper
    /// around the same FunctionButton child, or sets it to null.
    /// </summary>
    public virtual void Init() {
	var confirmText = 0;
	string tipText = null;

	// With no user name the page offers binding. Otherwise the mode decides: StateIndex3 offers
	// phone binding until a phone number exists, three other modes offer account modification, and
	// any other mode hides the button.
	if(!AccountGeneralLogic.HasUserName()) {
	    _functionButton = new GeneralLongFunctionButton(transform.Find("FunctionButton"), new ButtonCallback(BindAccountCallBack));
	    confirmText = BIND_ACCOUNT_TEXT_ID;
	    tipText = LocalizationGeneralLogicData.GetText(BIND_ACCOUNT_TIP_TEXT_ID);
	}
	else {
	    if(GlobalVars.DefaultRetryCount == GlobalVars.StateIndex3) {
		if(!AccountGeneralLogic.HasPhoneNum()) {
		    _functionButton = new GeneralLongFunctionButton(transform.Find("FunctionButton"), new ButtonCallback(BindPhoneNumCallBack));
		    confirmText = BIND_PHONE_NUM_TEXT_ID ;
		    tipText = LocalizationGeneralLogicData.GetText(YOUR_ACCOUNT_NEED_PHONE_TIP_TEXT_ID);
		}
		else {
		    // The button is hidden by zero scale, so the label lookup below still finds its child.
		    // Setting the wrapper to null stops Update from forwarding input to it. confirmText
		    // stays 0 in this branch.
		    _functionButton = null;
		    transform.Find("FunctionButton").localScale = Vector3.zero;
		    tipText = LocalizationGeneralLogicData.GetText(YOUR_ACCOUNT_WITH_PHONE_TIP_TEXT_ID);
		}
	    }
	    else if(GlobalVars.DefaultRetryCount == GlobalVars.StateIndexReserved ||
		    GlobalVars.DefaultRetryCount == GlobalVars.StateIndex25 ||
		    GlobalVars.DefaultRetryCount == GlobalVars.StateIndex1){
		_functionButton = new GeneralLongFunctionButton(transform.Find("FunctionButton"), new ButtonCallback(ModifyAccountCallBack));
		confirmText = MODIFY_ACCOUNT_TEXT_ID;
		tipText = LocalizationGeneralLogicData.GetText(YOUR_ACCOUNT_TIP_TEXT_ID);
	    }
	    else {
		_functionButton = null;
		transform.Find("FunctionButton").localScale = Vector3.zero;
		tipText = LocalizationGeneralLogicData.GetText(YOUR_ACCOUNT_TIP_TEXT_ID);
	    }
	}

	// Example: with the tip "Hello #1" and the user name "abc", the result is "Hello abc"; every
	// "#1" is replaced.
	var nameReplaceReg = new Regex("#1");
	if(nameReplaceReg.IsMatch(tipText)) tipText = nameReplaceReg.Replace(tipText, AccountGeneralLogic.GetUserName());

	CommonMenuUIData.SetTextById(transform.Find("FunctionButton/ButtonText"), confirmText, CommonMenuUIData.ColorWhite, true);
	CommonMenuUIData.SetTextWithFont(transform.Find("WebViewBG/Tip"), tipText, CommonMenuUIData.ColorGrayMedium, true);
    }

    public virtual void Update() {
	// Buttons do not react while any of these dialogs is open or while IsNetworkBusy returns
	// true.
	if(GameObject.FindWithTag("ConnectionDialog") != null ||
	   GameObject.FindWithTag("ErrorDialog") != null ||
	   GameObject.FindWithTag("ExceptionAlertDialog") != null ||
	   GameObject.FindWithTag("GeneralSingleButtonDialog") != null ||
	   GameObject.FindWithTag("GeneralDoubleButtonDialog") != null ||
	   GameObject.FindWithTag("BindAccountDialog") != null ||
	   GameObject.FindWithTag("WebViewNotice") != null ||
	   GameObject.FindWithTag("2144BindAccountDialog") != null ||
	   GameObject.FindWithTag("BindPhoneNumDialog") != null ||
	   RequestStatusManager.IsNetworkBusy()) return;

	_backButton.ProcessInput();
	if(_functionButton != null) _functionButton.ProcessInput();
    }

    public virtual void NullButtonCallBack() {}

    public virtual void BindAccountCallBack() {
	TheBaseAccountManager.GetInstance().ShowCommunity();
    }

    public virtual void ModifyAccountCallBack() {
	// The name lookup stops repeated taps from opening a second web view while one exists.
	if(GameObject.Find("ModifyWebView") == null) {
	    var webViewNotice = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/WebViewNotice")) as GameObject;
	    webViewNotice.name = "ModifyWebView";

	    // The new object is found again by the name just given to it. The change-password URL gets
	    // the user name appended as a username parameter.
	    var webView = GameObject.Find("ModifyWebView").GetComponent(typeof(MonoWebViewNotice)) as MonoWebViewNotice;
	    webView.Url = AccountGeneralLogicData.ChangePasswordUrl() + "&username=" + AccountGeneralLogic.GetUserName();
	}
    }

    public virtual void BindPhoneNumCallBack() {
	// The same tag also blocks this page's Update input while the dialog is open.
	if(GameObject.FindWithTag("BindPhoneNumDialog") == null) {
	    var DialogObj = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Account/BindPhoneNumDialog")) as GameObject;
	    DialogObj.name = "BindPhoneNumDialog";
	}
    }

    public virtual void BackCallBack() {
	// Destroy(gameObject) inside Destroy resolves to UnityEngine.Object.Destroy, not to this
	// parameterless method. The setup page is created only when no object with its name exists.
	Destroy();

	if(GameObject.Find("SetupPageManager") == null) {
	    var newButtonObj = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/SetupPageManager")) as GameObject;
	    newButtonObj.name = "SetupPageManager";
	}
    }

    public virtual void BindSuccessCallBack() {
	Init();
    }

    public virtual void BindFailCallBack() {

    }

    public virtual void Destroy() {
	// Releases the back button first, then removes this page's GameObject at the end of the frame.
	_backButton.DestroyButton();

	Destroy(gameObject);
    }
}
