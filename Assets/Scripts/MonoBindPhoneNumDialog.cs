/*
 * A dialog that collects a phone number through the on-screen number pad and sends it. Update maps
 * each touch to screen fractions: a touch inside the input rectangle opens the keyboard and a
 * touch outside closes it. When the keyboard finishes, its text is copied back and cut to
 * PhoneNumMaxLength. The bind and cancel buttons take input only when the keyboard is closed and
 * no blocking dialog is shown. BindCallBack keeps only digit characters and checks them with
 * TestPhoneNum, then either sends the number and closes or shows an error.
 */
using System;

using UnityEngine;

[Serializable]
public class MonoBindPhoneNumDialog : MonoDialogBase
{
	private GeneralShortFunctionButton _bindButton = default(GeneralShortFunctionButton);

	private GeneralShortFunctionButton _cancelButton = default(GeneralShortFunctionButton);

	private string _phoneNumStr = string.Empty;

	private Vector4 _phoneNumStrRatio = default(Vector4);

	/// <summary>
	/// True while _phoneNumStr holds the localized placeholder (text 10435) rather than user input.
	/// </summary>
	private bool _phoneNumDefault = true;

	private TouchScreenKeyboard _keyboard = default(TouchScreenKeyboard);

	private int _touchType = 0;

	private static int TitleTextId = 10403;

	private static int BindTextId = 10006;

	private static int CancelTextId = 10040;

	private static int ErrorTextId = 10404;

	private static int PhoneNumMinLength = 11;

	private static int PhoneNumMaxLength = 11;

	/// <summary>
	/// Fractions of the screen: x and z are the left and right edges, and y and w are the top and
	/// bottom measured from the top.
	/// </summary>
	private static Vector4 DefaultInputRect = new Vector4(0.36f, 0.37f, 0.64f, 0.56f);

	private static Vector4 WideInputRect = new Vector4(0.32f, 0.37f, 0.67f, 0.56f);

	private static Vector4 StandardInputRect = new Vector4(0.32f, 0.4f, 0.67f, 0.55f);

	private static int TouchTypePhoneNum = 1;

	public override void Awake()
	{
		base.Awake();
		CommonMenuUIData.SetTextById(((Component)this).transform.Find("TitleText"), TitleTextId, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(((Component)this).transform.Find("BindButton/ButtonText"), BindTextId, CommonMenuUIData.ColorWhite, true);
		CommonMenuUIData.SetTextById(((Component)this).transform.Find("CancelButton/ButtonText"), CancelTextId, CommonMenuUIData.ColorWhite, true);
		_bindButton = new GeneralShortFunctionButton(((Component)this).transform.Find("BindButton"), (Boo.Lang.ICallable)new CompilerGenerated.ButtonCallback(BindCallBack));
		_cancelButton = new GeneralShortFunctionButton(((Component)this).transform.Find("CancelButton"), (Boo.Lang.ICallable)new CompilerGenerated.ButtonCallback(CancelCallBack));
		((Component)this).transform.Find("ErrorText").localScale = Vector3.zero;
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			_phoneNumStrRatio = StandardInputRect;
		}
		else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide)
		{
			_phoneNumStrRatio = WideInputRect;
		}
		else
		{
			_phoneNumStrRatio = DefaultInputRect;
		}
		if (_phoneNumDefault)
		{
			// The placeholder is shown until the first tap inside the input area or the first
			// bind.
			_phoneNumStr = LocalizationGeneralLogicData.GetText(10435);
		}
	}

	public override void Start()
	{
		base.Start();
	}

	public override void Update()
	{
		base.Update();
		if (Input.touchCount != 0)
		{
			Vector2 vector = TutorialManager.GetValidTouchPosition();
			// Touch positions are normalized to 0..1, and Y is compared against 1 minus the rect
			// edges because the rect is measured from the top; with the standard rect (y 0.4, w
			// 0.55) a touch counts when num2 is between 0.45 and 0.6.
			float num = vector.x / Screen.width;
			float num2 = vector.y / Screen.height;
			if (num <= _phoneNumStrRatio.z && num >= _phoneNumStrRatio.x && num2 <= 1f - _phoneNumStrRatio.y && num2 >= 1f - _phoneNumStrRatio.w)
			{
				// An open keyboard of the same type is left as it is, so repeated touches do not
				// reopen it.
				if (((_keyboard == null) || (_touchType != TouchTypePhoneNum)))
				{
					_touchType = TouchTypePhoneNum;
					if (_phoneNumDefault)
					{
						// The placeholder is cleared on the first tap so the keyboard starts
						// empty.
						_phoneNumStr = string.Empty;
						_phoneNumDefault = false;
					}
					_keyboard = TouchScreenKeyboard.Open(_phoneNumStr, TouchScreenKeyboardType.NumberPad, false, false, false, false);
				}
				CommonMenuUIData.SetTextWithFont(((Component)this).transform.Find("ErrorText"), string.Empty, CommonMenuUIData.ColorOrange, true);
			}
			else if (_keyboard != null)
			{
				// A touch outside the input area closes the keyboard; its text is copied back
				// below.
				_keyboard.active = false;
			}
		}
		if (_keyboard != null)
		{
			// Any way of closing ends the edit: done, cancelled, or no longer visible.
			if (_keyboard.done || _keyboard.wasCanceled || (TouchScreenKeyboard.visible == false))
			{
				if (_touchType == TouchTypePhoneNum)
				{
					_phoneNumStr = _keyboard.text;
					// Text longer than 11 characters is cut to its first 11; shorter text is kept
					// as it is.
					if (_phoneNumStr.Length > PhoneNumMaxLength)
					{
						_phoneNumStr = _phoneNumStr.Substring(0, PhoneNumMaxLength);
					}
					_keyboard.text = _phoneNumStr;
				}
				_keyboard = null;
				_touchType = 0;
			}
		}
		CommonMenuUIData.SetTextWithFont(((Component)this).transform.Find("PhoneNumInput/InputIDText"), _phoneNumStr, CommonMenuUIData.ColorGrayMedium, false);
		if ((((GameObject.FindWithTag("ConnectionDialog") != null) || (GameObject.FindWithTag("ErrorDialog") != null)) || (GameObject.FindWithTag("ExceptionAlertDialog") != null)) || (GameObject.FindWithTag("GeneralSingleButtonDialog") != null) || (GameObject.FindWithTag("WebViewNotice") != null))
		{
			return;
		}
		// Buttons are ignored while the keyboard is open.
		if (_keyboard != null)
		{
			return;
		}
		_bindButton.ProcessInput();
		_cancelButton.ProcessInput();
	}

	public virtual void BindCallBack()
	{
		if (_phoneNumDefault)
		{
			_phoneNumStr = string.Empty;
			_phoneNumDefault = false;
		}
		string text = string.Empty;
		// Keeps only characters from '0' to '9': "12-34 56" becomes "123456".
		for (int i = 0; i < _phoneNumStr.Length; i++)
		{
			if (_phoneNumStr[i] <= "9"[0])
			{
				if (_phoneNumStr[i] >= "0"[0])
				{
					text = Convert.ToString(text) + Convert.ToString(_phoneNumStr[i]);
				}
			}
		}
		_phoneNumStr = text;
		// Validity is checked on the digits only, so the Int64 conversion in the send call sees
		// digits alone.
		if (TestPhoneNum(_phoneNumStr))
		{
			RequestStatusManager.SendPhoneNumSync(Convert.ToInt64(_phoneNumStr));
			Destroy();
		}
		else
		{
			((Component)this).transform.Find("ErrorText").localScale = Vector3.one * 6f;
			CommonMenuUIData.SetTextById(((Component)this).transform.Find("ErrorText"), ErrorTextId, CommonMenuUIData.ColorVermilion, true);
		}
	}

	public virtual void CancelCallBack()
	{
		// Same close path as a successful bind, with nothing sent.
		Destroy();
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		// Draws one diagonal from the rect's top-left corner to its bottom-right corner, in
		// coordinates centered on the screen with Y up.
		Gizmos.DrawLine(new Vector3((_phoneNumStrRatio.x * Screen.width) - (Screen.width / 2), (Screen.height / 2) - (_phoneNumStrRatio.y * Screen.height), 0f), new Vector3((_phoneNumStrRatio.z * Screen.width) - (Screen.width / 2), (Screen.height / 2) - (_phoneNumStrRatio.w * Screen.height), 0f));
	}

	public override void Destroy()
	{
		base.Destroy();
	}

	public virtual bool TestPhoneNum(string phoneNum)
	{
		// Min and max are both 11, so only exactly 11 characters pass.
		if (phoneNum.Length < PhoneNumMinLength || phoneNum.Length > PhoneNumMaxLength)
		{
			return false;
		}
		try
		{
			// The conversion rejects strings with non-digit characters; 11 digits always fit in a
			// long.
			long num = Convert.ToInt64(phoneNum);
		}
		catch (Exception)
		{
			return false;
		}
		return true;
	}
}
