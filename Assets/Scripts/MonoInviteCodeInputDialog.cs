/*
 * Shows a dialog where the player types a nickname and, depending on
 * SPGeneralLogic.IsOldInviteCode, either an invite code or a second copy of the nickname, then
 * sends what is valid to the server. Awake sets the labels, picks the OK callback and chooses two
 * touch rectangles for the screen's aspect category. Each Update maps a touch to one of those
 * rectangles and opens a TouchScreenKeyboard for that field. When the keyboard closes, Update
 * filters its text into _nickNameStr or _inviteStr. The OK button is only polled while no keyboard
 * and no tagged overlay dialog is open; its callback validates both strings and either sends and
 * destroys the dialog or shows an error.
 */
using System;

using UnityEngine;

[System.Serializable]
public class MonoInviteCodeInputDialog : MonoDialogBase {
	private GeneralLongFunctionButton _okButton;
	private string _nickNameStr = string.Empty;
	/// <summary>
	/// Touch rectangle for the nickname field as screen fractions: x is left, y is top, z is right
	/// and w is bottom, with y and w counted down from the top edge.
	/// </summary>
	private Vector4 _nickNameStrRatio;
	private string _inviteStr = string.Empty;
	/// <summary>
	/// Same layout for the second input field; both rectangles are set once in Awake.
	/// </summary>
	private Vector4 _inviteStrRatio;
	private TouchScreenKeyboard _keyboard;
	
	/// <summary>
	/// Records which field the open keyboard belongs to, so the close branch in Update knows where
	/// to store the text; it is reset to TOUCH_TYPE_NONE when the keyboard closes.
	/// </summary>
	private int _touchType = TOUCH_TYPE_NONE;
	
	[System.NonSerialized] private static int NICKNAME_TEXT_ID = 10164;
	[System.NonSerialized] private static int INVITE_CODE_TEXT_ID = 10165;
	[System.NonSerialized] private static int NEW_DESP_TEXT_ID = 10643;
	[System.NonSerialized] private static int OLD_DESP_TEXT_ID = 10167;
	[System.NonSerialized] private static int OK_TEXT_ID = 10006;
	
	[System.NonSerialized] private static int INVAILD_DESP_TEXT_ID = 10251;
	[System.NonSerialized] private static int INVAILD_DESP2_TEXT_ID = 10252;
	
	
	/// <summary>
	/// Length bounds used by TestNickName; the maximum also drives the truncation in
	/// InputNotValidString.
	/// </summary>
	[System.NonSerialized] private static int NICKNAME_MINIMUM_LENGTH = 1;
	[System.NonSerialized] private static int NICKNAME_MAXIMUM_LENGTH = 8;
	
	[System.NonSerialized] private static Vector4 OLD_TOUCH_NAME_FUNC_BUTTON = new Vector4(0.36f, 0.3f, 0.64f, 0.43f); // this.x, this.y, this.z, this.w
	[System.NonSerialized] private static Vector4 OLD_TOUCH_NAME_FUNC_BUTTON_IPAD = new Vector4(0.32f, 0.3f, 0.67f, 0.43f);
	[System.NonSerialized] private static Vector4 OLD_TOUCH_NAME_FUNC_BUTTON_IPHONEX = new Vector4(0.32f, 0.33f, 0.67f, 0.44f); // this.x, this.y, this.z, this.w
	
	
	/// <summary>
	/// Bounds checked by TestInviteCode; the maximum also caps InputNewInviteString.
	/// </summary>
	[System.NonSerialized] private static int NEW_INVITE_CODE_MINIMUM_LENGTH = 1;
	[System.NonSerialized] private static int NEW_INVITE_CODE_MAXIMUM_LENGTH = 8;
	
	
	[System.NonSerialized] private static Vector4 NEW_TOUCH_INVITE_FUNC_BUTTON = new Vector4(0.36f, 0.49f, 0.64f, 0.61f); // this.x, this.y, this.z, this.w
	[System.NonSerialized] private static Vector4 NEW_TOUCH_INVITE_FUNC_BUTTON_IPAD = new Vector4(0.32f, 0.49f, 0.67f, 0.61f);
	[System.NonSerialized] private static Vector4 NEW_TOUCH_INVITE_FUNC_BUTTON_IPHONEX = new Vector4(0.32f, 0.49f, 0.67f, 0.6f); // this.x, this.y, this.z, this.w
	
	[System.NonSerialized] private static int TOUCH_TYPE_NONE = 0;
	[System.NonSerialized] private static int TOUCH_TYPE_INVITE_CODE = 1;
	[System.NonSerialized] private static int TOUCH_TYPE_NEW_INVITE_CODE = 2;
	
	/// <summary>
	/// The OK callback and the description text both depend on IsOldInviteCode. The old package
	/// gets the invite label and Ok1CallBack; the new one relabels the second field, clears
	/// DespText and uses Ok2CallBack.
	/// </summary>
	public override void Awake() {
		base.Awake();
		
		CommonMenuUIData.SetTextById(this.transform.Find("NicknameText"), NICKNAME_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(this.transform.Find("OkButton/ButtonText"), OK_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		
		if (SPGeneralLogic.IsOldInviteCode() == true) { // Old Textpackage
			CommonMenuUIData.SetTextById(this.transform.Find("InviteCodeText"), INVITE_CODE_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
			CommonMenuUIData.SetTextById(this.transform.Find("DespText"), OLD_DESP_TEXT_ID, CommonMenuUIData.ColorOrange, true);
			
			_okButton = new GeneralLongFunctionButton(this.transform.Find("OkButton"), new CompilerGenerated.ButtonCallback(Ok1CallBack));
		} else { // New Textpackage
			CommonMenuUIData.SetTextById(this.transform.Find("InviteCodeText"), NEW_DESP_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
			CommonMenuUIData.SetTextWithFont(this.transform.Find("DespText"), string.Empty, CommonMenuUIData.ColorOrange, true); // 비워둔다.
			
			_okButton = new GeneralLongFunctionButton(this.transform.Find("OkButton"), new CompilerGenerated.ButtonCallback(Ok2CallBack));
			
		}
		
		// The aspect category picks the rectangle pair that matches the layout; any category other
		// than wide or standard falls back to the base values.
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide) {
			_nickNameStrRatio = OLD_TOUCH_NAME_FUNC_BUTTON_IPAD;
			_inviteStrRatio = NEW_TOUCH_INVITE_FUNC_BUTTON_IPAD;
		} else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard) {
			_nickNameStrRatio = OLD_TOUCH_NAME_FUNC_BUTTON_IPHONEX;
			_inviteStrRatio = NEW_TOUCH_INVITE_FUNC_BUTTON_IPHONEX;

		} else {
			_nickNameStrRatio = OLD_TOUCH_NAME_FUNC_BUTTON;
			_inviteStrRatio = NEW_TOUCH_INVITE_FUNC_BUTTON;
		}
		
	}
	
	
	public override void Update() {
		base.Update();
		
		if (Input.touchCount > 0) {
			Vector2 TapPosition = Vector2.zero;
			TapPosition = TutorialManager.GetValidTouchPosition();
			
			
			// Normalising to 0..1 lets the fraction rectangles work at any resolution. Touch y
			// grows upward, so the tests use 1 - y and 1 - w. With the default nickname rectangle
			// (0.36, 0.3, 0.64, 0.43), a touch counts when x is 0.36..0.64 and y is 0.57..0.70.
			float x = (TapPosition.x / Screen.width);
			float y = (TapPosition.y / Screen.height);
			
			
			// NICKNAME
			if ((x <= _nickNameStrRatio.z) && (x >= _nickNameStrRatio.x) && (y <= 1 - _nickNameStrRatio.y) && (y >= 1 - _nickNameStrRatio.w)) {
				// Reopening is skipped while this field's keyboard is already open, so a finger
				// held on the field does not reopen the keyboard every frame.
				if ((_keyboard == null) || (_touchType != TOUCH_TYPE_INVITE_CODE)) { // 처음 들어오는 곳 || 다른 텍스트박스를 터치해서 들어온 곳
					_touchType = TOUCH_TYPE_INVITE_CODE;
					_keyboard = TouchScreenKeyboard.Open (_nickNameStr, TouchScreenKeyboardType.Default, false, false, false, false);
				}
				CommonMenuUIData.SetTextWithFont(this.transform.Find("DespText"), string.Empty, CommonMenuUIData.ColorOrange, true); // 비워둔다.
				
			} else if ((x <= _inviteStrRatio.z) && (x >= _inviteStrRatio.x) && (y <= 1 - _inviteStrRatio.y) && (y >= 1 - _inviteStrRatio.w)) {
				if ((_keyboard == null) || (_touchType != TOUCH_TYPE_NEW_INVITE_CODE)) {
					_touchType = TOUCH_TYPE_NEW_INVITE_CODE;
					// The second field opens a NamePhonePad layout, while the nickname field uses
					// the default keyboard.
					_keyboard = TouchScreenKeyboard.Open (_inviteStr, TouchScreenKeyboardType.NamePhonePad, false, false, false, false);
				}
				CommonMenuUIData.SetTextWithFont(this.transform.Find("DespText"), string.Empty, CommonMenuUIData.ColorOrange, true); // 비워둔다.
			} else {
				// A touch outside both fields closes the keyboard; the hidden branch below then
				// copies its text back.
				if (_keyboard != null) {
					_keyboard.active = false;
				}
			}
		}
		
		if (_keyboard != null) { // null 이면 하단에서 문구대로
			// The stored text is written back to the keyboard before the keyboard is dropped.
			// Setting _keyboard to null here is what lets the OK button be polled again further
			// down.
			if (_keyboard.done == true || (_keyboard.wasCanceled == true) || (TouchScreenKeyboard.visible == false)) { // 완료를 누르거나 창을 벗어났거나 보이지 않을 때
				if (_touchType == TOUCH_TYPE_INVITE_CODE) { // 창에서 닉네임으로 연 키보드, 전부 제한됨.
					_nickNameStr = InputNotValidString(_keyboard.text);
					_keyboard.text = _nickNameStr;
				} else if (_touchType == TOUCH_TYPE_NEW_INVITE_CODE) { // 창에서 초대로 연 키보드, 전부 제한됨.
					// Only the old package forces the text to uppercase alphanumerics; the new
					// package treats the second field like a nickname.
					if (SPGeneralLogic.IsOldInviteCode() == true)
						_inviteStr = InputNewInviteString(_keyboard.text);
					else
						_inviteStr = InputNotValidString(_keyboard.text);
					_keyboard.text = _inviteStr;
				}
				
				_keyboard = null;
				_touchType = TOUCH_TYPE_NONE;
			}
		}
		
		// The labels are refreshed every frame from the stored strings, not from the live keyboard
		// text, so typed input appears only after the keyboard closes.
		CommonMenuUIData.SetTextWithFont(this.transform.Find("NicknameInputBG/InputIDText"), _nickNameStr, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextWithFont(this.transform.Find("InviteCodeInputBG/InputIDText"), _inviteStr, CommonMenuUIData.ColorGrayMedium, false);
		
		// While any of these tagged dialogs exists, OK input is ignored, so a tap meant for an
		// overlay does not also confirm this dialog.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("QuitConfirmDialog") != null
			|| GameObject.FindWithTag("GeneralSingleButtonDialog") != null)
			return;
		
		if (_keyboard != null) { // 키보드가 떠있는 경우의 처리.
			return;
		}
		
		_okButton.ProcessInput();
	}
	
	/// <summary>
	/// Only truncates to NICKNAME_MAXIMUM_LENGTH and filters no characters. Example: "ABCDEFGHIJ"
	/// becomes "ABCDEFGH".
	/// </summary>
	private string InputNotValidString(string text) {
		string result = text;
		if (result.Length > NICKNAME_MAXIMUM_LENGTH)
			result = result.Substring(0, NICKNAME_MAXIMUM_LENGTH);
		
		return result;
		
	}
	
	/// <summary>
	/// Uppercases the text, keeps ASCII digits and letters, then truncates to the invite maximum.
	/// Example: "ab-12 cd" becomes "AB12CD", and "abcdefghij" becomes "ABCDEFGH".
	/// </summary>
	private string InputNewInviteString(string text) {
		string result = string.Empty;
		
		text = text.ToUpper();
		
		for (int i = 0; i < text.Length; ++i) { // 숫자/알파벳만 받도록
			if ((text[i] >= '0' && text[i] <= '9') || (text[i] >= 'a' && text[i] <= 'z') || (text[i] >= 'A' && text[i] <= 'Z')) {
				result += text[i];
			}
		}
		
		if (result.Length > NEW_INVITE_CODE_MAXIMUM_LENGTH) {
			result = result.Substring(0, NEW_INVITE_CODE_MAXIMUM_LENGTH);
		}
		
		return result;
	}
	
	/// <summary>
	/// In the editor, draws one green diagonal from the (x, y) corner to the (z, w) corner of each
	/// touch rectangle. The points are shifted so the screen centre is the origin, and y is flipped
	/// to match the top-down fractions.
	/// </summary>
	public virtual void OnDrawGizmos() {
		Gizmos.color = Color.green;
		
		Gizmos.DrawLine(new Vector3((_nickNameStrRatio.x) * Screen.width - (Screen.width/2), Screen.height/2 - (_nickNameStrRatio.y) * Screen.height, 0f),
		                new Vector3((_nickNameStrRatio.z) * Screen.width - (Screen.width/2), Screen.height/2- (_nickNameStrRatio.w) * Screen.height, 0f));
		
		Gizmos.DrawLine(new Vector3((_inviteStrRatio.x) * Screen.width - (Screen.width/2), Screen.height/2 - (_inviteStrRatio.y) * Screen.height, 0f),
		                new Vector3((_inviteStrRatio.z) * Screen.width - (Screen.width/2), Screen.height/2- (_inviteStrRatio.w) * Screen.height, 0f));
	}
	
	/// <summary>
	/// Each non-empty field is checked on its own; an empty field is skipped and not sent. If both
	/// checks fail, the invite message wins because it is assigned second. With no error, the
	/// nickname packet and the invite request go out and the dialog is destroyed. If both fields
	/// are empty, the dialog is destroyed without sending anything.
	/// </summary>
	public virtual void Ok1CallBack() { // after Server Authorization(with player did), user can input nickname and invite code
		string consoleText = null;
		
		if (string.IsNullOrEmpty(_nickNameStr) == false) { // nickname
			if (TestNickName(_nickNameStr) == false) {
				consoleText = LocalizationGeneralLogicData.GetText(INVAILD_DESP_TEXT_ID);
			}
		} 
	
		// 예전 텍스트 패키지.
		if (string.IsNullOrEmpty(_inviteStr) == false) { //invite code
			if (TestInviteCode(_inviteStr) == false) {
				consoleText = LocalizationGeneralLogicData.GetText(INVAILD_DESP2_TEXT_ID);
			}
		}
		
		if (consoleText == null) { // 둘 다 오케이
			if (string.IsNullOrEmpty(_nickNameStr) == false) { // nickname
				ModifyNicknameWritePacket ReqPacket = new ModifyNicknameWritePacket(_nickNameStr);
				bool result = MonoNetworkManagerV2.GetInstance().SendPack( ReqPacket );
			}
			
			if (string.IsNullOrEmpty(_inviteStr) == false) { // invite code
				RequestStatusManager.SendInvite(_inviteStr);
			}
			
			Destroy();
		} else {
			CommonMenuUIData.SetTextWithFont(this.transform.Find("DespText"), consoleText, CommonMenuUIData.ColorVermilion, true);
		}
		
	}
	
	/// <summary>
	/// The two fields must match exactly, and each non-empty one must be 1..8 characters long;
	/// every failure shows the same message. On success only the nickname is sent. Two empty fields
	/// match and pass, so the dialog closes without sending anything.
	/// </summary>
	public virtual void Ok2CallBack() { // after Server Authorization(with player did), user can input nickname
		string consoleText = null;
		
		if (_nickNameStr != _inviteStr) {
			consoleText = LocalizationGeneralLogicData.GetText(INVAILD_DESP_TEXT_ID);
		}
		
		if (string.IsNullOrEmpty(_nickNameStr) == false) { // nickname
			if (TestNickName(_nickNameStr) == false) {
				consoleText = LocalizationGeneralLogicData.GetText(INVAILD_DESP_TEXT_ID);
			}
		} 
		
		if (string.IsNullOrEmpty(_inviteStr) == false) { // nickname
			if (TestNickName(_inviteStr) == false) {
				consoleText = LocalizationGeneralLogicData.GetText(INVAILD_DESP_TEXT_ID);
			}
		} 
		
		if (consoleText == null) {
			if (string.IsNullOrEmpty(_nickNameStr) == false) { // nickname
				ModifyNicknameWritePacket ReqPacket = new ModifyNicknameWritePacket(_nickNameStr);
				bool result = MonoNetworkManagerV2.GetInstance().SendPack( ReqPacket );
			}
			
			Destroy();
		} else {
			CommonMenuUIData.SetTextWithFont(this.transform.Find("DespText"), consoleText, CommonMenuUIData.ColorVermilion, true);
		}
	}
	
	/// <summary>
	/// True for lengths 1 through 8 inclusive; the callbacks only call it with non-empty strings.
	/// </summary>
	public virtual bool TestNickName(string name) {
		return !(name.Length < NICKNAME_MINIMUM_LENGTH || name.Length > NICKNAME_MAXIMUM_LENGTH);
	}
	
	/// <summary>
	/// Rejects codes outside 1..8 characters or containing anything other than digits and uppercase
	/// A-Z. It then rejects any code that ParseUID2EncodedID.parse_34_10 maps to 0. Lowercase is
	/// not accepted here, so input is expected to pass through InputNewInviteString first.
	/// </summary>
	public virtual bool TestInviteCode(string code) {
		if (code.Length < NEW_INVITE_CODE_MINIMUM_LENGTH || code.Length > NEW_INVITE_CODE_MAXIMUM_LENGTH) {
			return false;
		}
		
		for (int i = 0; i < code.Length; ++i) {
			if ((code[i] >= '0' && code[i] <= '9') || ((code[i] >= 'A') && (code[i] <= 'Z'))) {
			} else {
				return false;
			}
		}
		
		if ((ParseUID2EncodedID.parse_34_10(code, true) == 0)) // 0 초대코드는 유효하지 않음.
			return false;
		
		return true;
	}
	
}
