/*
 * Runs the settings page, built from named child transforms of this object. Awake wraps them in
 * checkbox and button helpers, and hides some of them by scaling to zero according to
 * GlobalVars.DefaultRetryCount and whether platform login is allowed. A hidden control's field
 * stays null, so Update passes input only to controls that were built, and it passes none while a
 * blocking dialog is open. The nickname, CV switch and back callbacks close this page first, then
 * find or create the next page manager by name or tag and hand control to it.
 */
using UnityEngine;

[System.Serializable]
public class MonoSetupPageManager : MonoBehaviour {
	/// <summary>
	/// Built from a separately instantiated prefab rather than a child, so Destroy must release it
	/// explicitly; Update calls it without a null check and relies on Awake having run.
	/// </summary>
	private BackButton _backButton;
	private SoundCheckBox _soundCheckBox;
	private MusicCheckBox _musicCheckBox;
	private EffectCheckBox _effectCheckBox;
	private GraphicCheckBox _graphicCheckBox;
	private CVSetupBox _cvSetupBox;
	private StaminaFullNotifySetupBox _stFullNotifySetupBox;
	private GeneralLongFunctionButton _nicknameButton;
	private GeneralLongFunctionButton _accountButton;
	private GeneralLongFunctionButton _userTermsButton;
	private GeneralLongFunctionButton _cvSwitchButton;
	
	/// <summary>
	/// Text ids passed to CommonMenuUIData.SetTextById in Awake to fill the labels.
	/// </summary>
	private static int SOUND_TEXT = 10129;
	private static int MUSIC_TEXT = 10130;
	private static int CV_TEXT = 10131;
	private static int EFFECT_TEXT = 10132;
	private static int GRAPHIC_TEXT = 10335;
	private static int NICKNAME_TEXT = 10127;
	private static int ACCOUNT_TEXT = 10198;
	private static int USER_TERMS_TEXT = 10592;
	private static int CV_SWITCH_TEXT = 10785;
	private static int GAMEPAUSE_NEED_GCTRYOUTBAG_TEXT = 10797;
	
	/// <summary>
	/// Insets of the user terms button from the screen's right and bottom edges; with a 640x960
	/// aspect size it lands at x = 320 - 90 = 230, y = -480 + 45 = -435.
	/// </summary>
	private static Vector2 USER_TERM_GAP = new Vector2(90f, 45f);
	
	public virtual void Awake() {
		GameObject go = (GameObject)(Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")));
		_backButton = new BackButton(go.transform, new CompilerGenerated.ButtonCallback(BackCallBack));
		
		_soundCheckBox = new SoundCheckBox(this.transform.Find("SoundCheckBox"));
		_musicCheckBox = new MusicCheckBox(this.transform.Find("MusicCheckBox"));
		
		// When DefaultRetryCount equals StateIndex10 the effect option is hidden and its field
		// left null so Update skips it, and the graphic checkbox and label are moved into the
		// effect slot to close the gap.
		if (GlobalVars.DefaultRetryCount != GlobalVars.StateIndex10) {
			_effectCheckBox = new EffectCheckBox(this.transform.Find("EffectCheckBox"));
			_graphicCheckBox = new GraphicCheckBox(this.transform.Find("GraphicCheckBox"));	
		} else {
			_effectCheckBox = null;
			this.transform.Find("EffectCheckBox").localScale = Vector3.zero;
			this.transform.Find("EffectText").localScale = Vector3.zero;
			_graphicCheckBox = new GraphicCheckBox(this.transform.Find("GraphicCheckBox"));
			// The hidden EffectCheckBox is still found here because scaling to zero does not
			// remove the transform; its world position is copied.
			this.transform.Find("GraphicCheckBox").position = this.transform.Find("EffectCheckBox").position;
			this.transform.Find("GraphicText").position = this.transform.Find("EffectText").position;
		}
		
		_cvSetupBox = new CVSetupBox(this.transform.Find("CVBox"));
		
		_nicknameButton = new GeneralLongFunctionButton(this.transform.Find("ModifyNicknameButton"), new CompilerGenerated.ButtonCallback(NicknameCallBack));
		
		
		// Without platform login the account button is hidden, _accountButton stays null, and the
		// nickname button is moved to local x 0 of its parent.
		if(!TheBaseAccountManager.GetInstance().IsPlatformLoginAllowed()) {
			this.transform.Find("AccountButton").localScale = Vector3.zero;
			
			int offset = 0;
			Vector3 tmpVec = this.transform.Find("ModifyNicknameButton").localPosition;
			tmpVec.x = offset;
			this.transform.Find("ModifyNicknameButton").localPosition = tmpVec;
		} else {
			_accountButton = new GeneralLongFunctionButton(this.transform.Find("AccountButton"), new CompilerGenerated.ButtonCallback(AccountCallBack));
		}
		
		// The user terms button is built and pinned to the bottom-right corner unless
		// DefaultRetryCount equals StateIndex12 or StateIndex21; in those cases it is only scaled
		// to zero.
		if (GlobalVars.DefaultRetryCount != GlobalVars.StateIndex12 && GlobalVars.DefaultRetryCount != GlobalVars.StateIndex21) {
			_userTermsButton = new GeneralLongFunctionButton(this.transform.Find("UserTermsButton"), new CompilerGenerated.ButtonCallback(UserTermsCallBack));
			
			//Adjust user terms button position
			float tmpX = GlobalVars.GetScreenWidthForAspect()/2 - USER_TERM_GAP.x;
			// x and y are written in two separate read-modify-write passes on the world position,
			// and each pass keeps the other axes.
			Vector3 tmpVec = this.transform.Find("UserTermsButton").position;
			tmpVec.x = tmpX;
			this.transform.Find("UserTermsButton").position = tmpVec;
			
			float tmpY = -GlobalVars.GetScreenHeightForAspect()/2 + USER_TERM_GAP.y;
			tmpVec = this.transform.Find("UserTermsButton").position;
			tmpVec.y = tmpY;
			this.transform.Find("UserTermsButton").position = tmpVec;
		} else {
			this.transform.Find("UserTermsButton").localScale = Vector3.zero;	
		}
		_cvSwitchButton = new GeneralLongFunctionButton(this.transform.Find("CVSwitchButton"), new CompilerGenerated.ButtonCallback(CVSwitchCallBack));
		
		// Labels are filled for every element, including hidden ones, because hiding only scales
		// the transforms and they can still be found.
		CommonMenuUIData.SetTextById(this.transform.Find("SoundText"), SOUND_TEXT, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(this.transform.Find("MusicText"), MUSIC_TEXT, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(this.transform.Find("EffectText"), EFFECT_TEXT, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(this.transform.Find("GraphicText"), GRAPHIC_TEXT, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(this.transform.Find("CVText"), CV_TEXT, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(this.transform.Find("ModifyNicknameButton/ButtonText"), NICKNAME_TEXT, CommonMenuUIData.ColorWhite, true);
		CommonMenuUIData.SetTextById(this.transform.Find("AccountButton/ButtonText"), ACCOUNT_TEXT, CommonMenuUIData.ColorWhite, true);
			
		CommonMenuUIData.SetTextById(this.transform.Find("UserTermsButton/ButtonText"), USER_TERMS_TEXT, CommonMenuUIData.ColorOrange, true);
		CommonMenuUIData.SetTextById(this.transform.Find("CVSwitchButton/ButtonText"), CV_SWITCH_TEXT, CommonMenuUIData.ColorOrange, true);
	
		// The stamina notify controls are always hidden; _stFullNotifySetupBox is not built in
		// Awake, so Update skips it.
		this.transform.Find("StaminaFullNotifyBox").localScale = Vector3.zero;
		this.transform.Find("StaminaFullNotifyText").localScale = Vector3.zero;
	}
	
	public virtual void Start() {
	}
	
	public virtual void Update() {
		// While any of these tagged objects exists, no control on the page gets input; this
		// includes the user terms window opened by UserTermsCallBack.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null 
			|| GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("GeneralSingleButtonDialog") != null || GameObject.FindWithTag("UserTermsWindow") != null)
		{
			return;
			
		}
		
		_backButton.ProcessInput();
		
		if (_soundCheckBox != null)
			_soundCheckBox.ProcessInput();
		if (_musicCheckBox != null)
			_musicCheckBox.ProcessInput();
		if (_effectCheckBox != null)
			_effectCheckBox.ProcessInput();
		if (_graphicCheckBox != null)
			_graphicCheckBox.ProcessInput();
		if (_cvSetupBox != null)
			_cvSetupBox.ProcessInput();
		
		if (_stFullNotifySetupBox != null)
			_stFullNotifySetupBox.ProcessInput();
		
		if (_nicknameButton != null)
			_nicknameButton.ProcessInput();
		
		if (_accountButton != null)
			_accountButton.ProcessInput();
		
		if (_userTermsButton != null)
			_userTermsButton.ProcessInput();
		
		if (_cvSwitchButton != null)
			_cvSwitchButton.ProcessInput();
	}
	
	/// <summary>
	/// The parameterless Destroy releases the back button and then this page; the call with an
	/// argument resolves to Unity's Object.Destroy, not to this method.
	/// </summary>
	public virtual void Destroy() {
		_backButton.DestroyButton();
		
		Destroy(this.gameObject);
	}
	/// <summary>
	/// Unity defers destruction to the end of the frame, so the rest of this method still runs
	/// after Destroy. The new object is named so that the Find below locates it, whether it was
	/// just created or already existed.
	/// </summary>
	public virtual void NicknameCallBack() {
		Destroy();
		
		if (GameObject.Find("ModifyNickNamePageManager") == null) {
			GameObject go =  (GameObject)(Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Other/ModifyNickNamePageManager") ) );
			go.name = "ModifyNickNamePageManager";
		}
		
		((MonoModifyNickNamePageManager)((GameObject.Find("ModifyNickNamePageManager")).GetComponent(typeof(MonoModifyNickNamePageManager)))).Init(MonoModifyNickNamePageManager.FROM_SETUP_TO_MODIFY_NICKNAME);
	}
	
	/// <summary>
	/// The account bind view is shown on top and this page stays open.
	/// </summary>
	public virtual void AccountCallBack() {		
		TheBaseAccountManager.GetInstance().ShowBindView();
	}
	
	/// <summary>
	/// The tag check stops a second window from opening. The lookup after Instantiate works by tag,
	/// so it expects the prefab to carry the UserTermsWindow tag.
	/// </summary>
	public virtual void UserTermsCallBack() {
		if (GameObject.FindWithTag("UserTermsWindow") == null)			
		{
			GameObject go = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/UserTermsWindow") as GameObject) as GameObject;
			
			go.name = "UserTermsWindow";
			((MonoUserTermsWindow)((GameObject.FindWithTag("UserTermsWindow")).GetComponent(typeof(MonoUserTermsWindow)))).Init(MonoUserTermsWindow.FROM_SETUP_PAGE, null);
		}
	}
	
	/// <summary>
	/// Same steps as NicknameCallBack, but the role box page is found by tag and told it came from
	/// the setup page.
	/// </summary>
	public virtual void CVSwitchCallBack() {
		Destroy();
		
		if (GameObject.FindWithTag("RoleBoxPageManager") == null) {
			GameObject go =  (GameObject)(Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Equipment/RoleBoxPageManager") ) );
			go.name = "RoleBoxPageManager";
		}
				
		((MonoRoleBoxPageManager)((GameObject.FindWithTag("RoleBoxPageManager")).GetComponent(typeof(MonoRoleBoxPageManager)))).Init(MonoRoleBoxPageManager.FROM_SETUP_PAGE);
		
	}
	/// <summary>
	/// Returns to the top button menu, reusing an existing one found by name; it is not given an
	/// Init call.
	/// </summary>
	public virtual void BackCallBack() {
		Destroy();
		
		if (GameObject.Find("OtherTopBtnManager") == null) {
			GameObject go =  (GameObject)(Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Other/OtherTopBtnManager") ) );
			go.name = "OtherTopBtnManager";
		}
	}
}
