/*
 * Runs a form that collects a name and an ID number through the platform touch keyboard and
 * submits them. Each frame, Update hit-tests touches against one screen-fraction rectangle per
 * field and opens the keyboard for the field that was hit. When the keyboard closes, it copies the
 * text back, cut to a maximum length. ConfirmCallBack validates both fields. On success it sends a
 * BindRealNamePacket, calls the callback given to Init and destroys the dialog. On failure it puts
 * error text into each bad field. The _touchType and _keyboard pair records which field, if any,
 * the keyboard is editing.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MonoRegisterRealNameDialog : MonoDialogBase
{
	/// <summary>
	/// Text ids, resolved through CommonMenuUIData.SetTextById or
	/// LocalizationGeneralLogicData.GetText, for the labels, placeholders and error messages.
	/// </summary>
	private static int TITLE_STRING_NUMBER = 10609;

	private static int DESP_STRING_NUMBER = 10610;

	private static int BUTTON_STRING_NUMBER = 10611;

	private static int NAME_STRING_NUMBER = 10612;

	private static int ID_STRING_NUMBER = 10613;

	private static int NAME_DEFAULT_STRING_NUMBER = 10614;

	private static int ID_DEFAULT_STRING_NUMBER = 10615;

	private static int NAME_ERROR_STRING_NUMBER = 10616;

	private static int ID_ERROR_STRING_NUMBER = 10617;

	/// <summary>
	/// Inclusive bounds for TestName; MAX_NAME_LENGTH also cuts keyboard text for the name field.
	/// </summary>
	private static int MIN_NAME_LENGTH = 2;

	private static int MAX_NAME_LENGTH = 20;

	/// <summary>
	/// Hit rectangle as screen fractions: x left, y top, z right, w bottom, with y and w measured
	/// down from the top edge. Update flips them because touch y counts up from the bottom, so y
	/// 0.43 to 0.54 accepts touch ratios 0.46 to 0.57.
	/// </summary>
	private static Vector4 NAME_STR_RATIO_EN = new Vector4(0.36f, 0.43f, 0.7f, 0.54f);

	private static Vector4 NAME_STR_RATIO_IND = new Vector4(0.32f, 0.43f, 0.72f, 0.54f);

	private static Vector4 NAME_STR_RATIO_RU = new Vector4(0.32f, 0.41f, 0.71f, 0.52f);

	/// <summary>
	/// TestID accepts only these two lengths, and keyboard text for the ID field is cut to
	/// ID_LENGTH_18.
	/// </summary>
	private static int ID_LENGTH_15 = 15;

	private static int ID_LENGTH_18 = 18;

	private static Vector4 ID_STR_RATIO_EN = new Vector4(0.36f, 0.55f, 0.7f, 0.66f);

	private static Vector4 ID_STR_RATIO_IND = new Vector4(0.32f, 0.55f, 0.72f, 0.66f);

	private static Vector4 ID_STR_RATIO_RU = new Vector4(0.32f, 0.53f, 0.71f, 0.64f);

	/// <summary>
	/// Values of _touchType, naming the field the open keyboard edits.
	/// </summary>
	private static int NO_INPUT = 0;

	private static int NAME_INPUT = 1;

	private static int ID_INPUT = 2;

	private GeneralLongFunctionButton _confirmButton;

	/// <summary>
	/// Holds either the user's text, the placeholder or the error message; _nameDefault and
	/// _nameError say which, and ConfirmCallBack rejects the last two.
	/// </summary>
	private string _nameStr = string.Empty;

	private Color _nameColor = CommonMenuUIData.ColorGrayMedium;

	private Vector4 _nameStrRatio;

	private bool _nameDefault = true;

	private bool _nameError = false;

	private string _idStr = string.Empty;

	private Color _idColor = CommonMenuUIData.ColorGrayMedium;

	private Vector4 _idStrRatio;

	private bool _idDefault = true;

	private bool _idError = false;

	/// <summary>
	/// Non-null only while a keyboard session is open; Update sets it back to null once the session
	/// ends.
	/// </summary>
	private TouchScreenKeyboard _keyboard;

	private int _touchType = NO_INPUT;

	private ICallable _confirmCallBack;

	public override void Awake()
	{
		base.Awake();
		CommonMenuUIData.SetTextById(((Component)this).transform.Find("TitleText"), TITLE_STRING_NUMBER, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(((Component)this).transform.Find("DespText"), DESP_STRING_NUMBER, CommonMenuUIData.ColorOrange, true);
		CommonMenuUIData.SetTextById(((Component)this).transform.Find("NameText"), NAME_STRING_NUMBER, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(((Component)this).transform.Find("IDText"), ID_STRING_NUMBER, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(((Component)this).transform.Find("ConfirmButton/ButtonText"), BUTTON_STRING_NUMBER, CommonMenuUIData.ColorWhite, true);
		_confirmButton = new GeneralLongFunctionButton(((Component)this).transform.Find("ConfirmButton"), new CompilerGenerated.ButtonCallback(ConfirmCallBack));
		// Picks the hit rectangles by screen aspect category: Standard uses the _RU set, Wide the
		// _IND set, any other the _EN set.
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			_nameStrRatio = NAME_STR_RATIO_RU;
			_idStrRatio = ID_STR_RATIO_RU;
		}
		else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide)
		{
			_nameStrRatio = NAME_STR_RATIO_IND;
			_idStrRatio = ID_STR_RATIO_IND;
		}
		else
		{
			_nameStrRatio = NAME_STR_RATIO_EN;
			_idStrRatio = ID_STR_RATIO_EN;
		}
		// Both flags start true, so Awake always fills the fields with their placeholder text in
		// light gray.
		if (_nameDefault)
		{
			_nameStr = LocalizationGeneralLogicData.GetText(NAME_DEFAULT_STRING_NUMBER);
			_nameColor = CommonMenuUIData.ColorGrayLight;
		}
		if (_idDefault)
		{
			_idStr = LocalizationGeneralLogicData.GetText(ID_DEFAULT_STRING_NUMBER);
			_idColor = CommonMenuUIData.ColorGrayLight;
		}
	}

	public override void Start()
	{
		base.Start();
	}

	public virtual void Init(ICallable callback)
	{
		_confirmCallBack = callback;
	}

	public override void Update()
	{
		base.Update();
		if (Input.touchCount != 0)
		{
			Vector2 touch = TutorialManager.GetValidTouchPosition();
			float xRatio = touch.x / (float)Screen.width;
			float yRatio = touch.y / (float)Screen.height;
			// The touch must fall inside the name rectangle; y is compared against 1 minus the
			// top-based fractions.
			if (xRatio <= _nameStrRatio.z && xRatio >= _nameStrRatio.x && yRatio <= 1f - _nameStrRatio.y && yRatio >= 1f - _nameStrRatio.w)
			{
				// A keyboard is opened only when none is open or the open one edits the other
				// field, so a held touch does not reopen it every frame.
				if (RuntimeServices.EqualityOperator(_keyboard, null) || _touchType != NAME_INPUT)
				{
					_touchType = NAME_INPUT;
					// Placeholder or error text is cleared first, so the keyboard starts empty
					// instead of editing that text.
					if (_nameDefault || _nameError)
					{
						_nameStr = string.Empty;
						_nameColor = CommonMenuUIData.ColorGrayMedium;
						_nameDefault = false;
						_nameError = false;
					}
					_keyboard = TouchScreenKeyboard.Open(_nameStr, TouchScreenKeyboardType.Default, false);
				}
			}
			else if (xRatio <= _idStrRatio.z && xRatio >= _idStrRatio.x && yRatio <= 1f - _idStrRatio.y && yRatio >= 1f - _idStrRatio.w)
			{
				if (RuntimeServices.EqualityOperator(_keyboard, null) || _touchType != ID_INPUT)
				{
					_touchType = ID_INPUT;
					if (_idDefault || _idError)
					{
						_idStr = string.Empty;
						_idColor = CommonMenuUIData.ColorGrayMedium;
						_idDefault = false;
						_idError = false;
					}
					_keyboard = TouchScreenKeyboard.Open(_idStr, TouchScreenKeyboardType.Default, false);
				}
			}
			else if (_keyboard != null)
			{
				// A touch outside both fields sets the open keyboard inactive; the block below
				// collects its text once it reports done, canceled or not visible.
				_keyboard.active = false;
			}
		}
		// Text is kept even when the keyboard was canceled or hidden, not only when it was
		// confirmed.
		if (_keyboard != null && (_keyboard.done || _keyboard.wasCanceled || !TouchScreenKeyboard.visible))
		{
			if (_touchType == NAME_INPUT)
			{
				_nameStr = _keyboard.text;
				// A 25-character entry keeps its first 20 characters; the cut text is also written
				// back to the keyboard.
				if (_nameStr.Length > MAX_NAME_LENGTH)
				{
					_nameStr = _nameStr.Substring(0, MAX_NAME_LENGTH);
				}
				_keyboard.text = _nameStr;
			}
			else if (_touchType == ID_INPUT)
			{
				_idStr = _keyboard.text;
				if (_idStr.Length > ID_LENGTH_18)
				{
					_idStr = _idStr.Substring(0, ID_LENGTH_18);
				}
				_keyboard.text = _idStr;
			}
			// Ending the session here lets the next touch on either field open a new keyboard.
			_keyboard = null;
			_touchType = NO_INPUT;
		}
		CommonMenuUIData.SetTextWithFont(((Component)this).transform.Find("NameInput/InputIDText"), _nameStr, _nameColor, true);
		CommonMenuUIData.SetTextWithFont(((Component)this).transform.Find("IDInput/InputIDText"), _idStr, _idColor, true);
		// Confirm input is ignored while any of these tagged overlays exists or, just below, while
		// a keyboard is open.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("GeneralSingleButtonDialog") != null || GameObject.FindWithTag("WebViewNotice") != null)
		{
			return;
		}
		if (!RuntimeServices.EqualityOperator(_keyboard, null))
		{
			return;
		}
		((SimpleRectButtonBase)_confirmButton).ProcessInput();
	}

	public virtual void ConfirmCallBack()
	{
		// A field still showing placeholder or error text is invalid even if that text would pass
		// the length check.
		bool nameValid = !_nameDefault && !_nameError && TestName(_nameStr);
		bool idValid = !_idDefault && !_idError && TestID(_idStr);
		if (nameValid && idValid)
		{
			// The packet is sent and the Init callback is called with no arguments before the
			// dialog destroys itself.
			BindRealNamePacket packet = new BindRealNamePacket(_nameStr, _idStr);
			MonoNetworkManagerV2.GetInstance().SendPack(packet);
			_confirmCallBack.Call(new object[0]);
			Destroy();
			return;
		}
		// The error message replaces the field text in vermilion; the next touch on that field
		// clears it.
		if (!nameValid)
		{
			_nameError = true;
			_nameStr = LocalizationGeneralLogicData.GetText(NAME_ERROR_STRING_NUMBER);
			_nameColor = CommonMenuUIData.ColorVermilion;
		}
		if (!idValid)
		{
			_idError = true;
			_idStr = LocalizationGeneralLogicData.GetText(ID_ERROR_STRING_NUMBER);
			_idColor = CommonMenuUIData.ColorVermilion;
		}
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		// Draws each hit rectangle's diagonal in pixels around the screen centre, with y flipped;
		// on a 1000-wide screen, x 0.36 maps to 360 - 500 = -140.
		Gizmos.DrawLine(new Vector3(_nameStrRatio.x * (float)Screen.width - Screen.width / 2, Screen.height / 2 - _nameStrRatio.y * (float)Screen.height, 0f), new Vector3(_nameStrRatio.z * (float)Screen.width - Screen.width / 2, Screen.height / 2 - _nameStrRatio.w * (float)Screen.height, 0f));
		Gizmos.DrawLine(new Vector3(_idStrRatio.x * (float)Screen.width - Screen.width / 2, Screen.height / 2 - _idStrRatio.y * (float)Screen.height, 0f), new Vector3(_idStrRatio.z * (float)Screen.width - Screen.width / 2, Screen.height / 2 - _idStrRatio.w * (float)Screen.height, 0f));
	}

	public override void Destroy()
	{
		base.Destroy();
	}

	public virtual bool TestName(string name)
	{
		// Length is counted in UTF-16 chars, inclusive of 2 and 20.
		if (name.Length < MIN_NAME_LENGTH || name.Length > MAX_NAME_LENGTH)
		{
			return false;
		}
		return true;
	}

	public virtual bool TestID(string id)
	{
		// Only a 15- or 18-character ID gets past this check.
		if (id.Length != ID_LENGTH_15 && id.Length != ID_LENGTH_18)
		{
			return false;
		}
		int index = 0;
		while (index < id.Length)
		{
			bool isDigit = id[index] >= '0' && id[index] <= '9';
			// X or x is allowed only at index 17, the last place of an 18-character ID; a
			// 15-character ID must be all digits.
			bool isCheckLetter = index == ID_LENGTH_18 - 1 && (id[index] == 'X' || id[index] == 'x');
			if (!isDigit && !isCheckLetter)
			{
				return false;
			}
			index++;
		}
		return true;
	}
}
