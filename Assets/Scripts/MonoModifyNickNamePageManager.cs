/*
 * Runs the nickname page with the same tap-to-type field as the bonus page: Awake makes the back
 * button and picks the field rectangle by aspect category, and Init must run before the first
 * Update because it creates the OK button. Update, when no tagged modal dialog exists, opens or
 * closes the touch keyboard and, when it ends, stores its text cut by StripInputString through
 * SetInputText. SubmitCallBack sends a non-empty name to the server, SetErrorTextID lets a reply
 * show an error, and BackCallBack returns to the setup page.
 */
using System;
using UnityEngine;
using CompilerGenerated;

[Serializable]
public class MonoModifyNickNamePageManager : UnityEngine.MonoBehaviour
{
	public MonoModifyNickNamePageManager()
	{
		nickNameText = string.Empty;
	}

	/// <summary>
	/// Entry route from Init; BackCallBack accepts only FROM_SETUP_TO_MODIFY_NICKNAME and throws
	/// for any other value.
	/// </summary>
	private int _scanior;

	private string nickNameText;

	/// <summary>
	/// Field bounds as screen fractions from the top-left: x left, y top, z right, w bottom; the
	/// 960x640 values are used for the standard category.
	/// </summary>
	private UnityEngine.Vector4 nickNameTextRatio;

	private BackButton _backButton;

	private GeneralLongFunctionButton _okButton;

	private UnityEngine.TouchScreenKeyboard keyboard;

	[NonSerialized]
	public static int TITLE_TEXT_ID = 10124;

	[NonSerialized]
	public static int OK_BUTTON_TEXT_ID = 10006;

	[NonSerialized]
	public static int FROM_SETUP_TO_MODIFY_NICKNAME = 1;

	[NonSerialized]
	private static UnityEngine.Vector4 inputTextRatio480x320 = new UnityEngine.Vector4(0.35f, 0.39f, 0.65f, 0.51f);

	[NonSerialized]
	private static UnityEngine.Vector4 inputTextRatio854x480 = new UnityEngine.Vector4(0.32f, 0.39f, 0.68f, 0.51f);

	[NonSerialized]
	private static UnityEngine.Vector4 inputTextRatio960x640 = new UnityEngine.Vector4(0.32f, 0.37f, 0.68f, 0.49f);

	public virtual void Awake()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as UnityEngine.GameObject;
		_backButton = new BackButton(gameObject.transform, new ButtonCallback(this.BackCallBack));
		nickNameText = string.Empty;
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			nickNameTextRatio = inputTextRatio960x640;
		}
		else
		{
			if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide)
			{
				nickNameTextRatio = inputTextRatio854x480;
			}
			else
			{
				nickNameTextRatio = inputTextRatio480x320;
			}
		}
	}

	public virtual void Init(int scanior)
	{
		_scanior = scanior;
		CommonMenuUIData.SetTextById(this.transform.Find("DespText"), TITLE_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextWithFont(this.transform.Find("ErrorText"), string.Empty, CommonMenuUIData.ColorOrange, true);
		_okButton = new GeneralLongFunctionButton(this.transform.Find("OkButton"), new ButtonCallback(this.SubmitCallBack));
		CommonMenuUIData.SetTextById(this.transform.Find("OkButton/ButtonText"), OK_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// While any of these modal dialogs exists, the page ignores touches.
		if (UnityEngine.GameObject.FindWithTag("ConnectionDialog") == null && UnityEngine.GameObject.FindWithTag("ErrorDialog") == null && UnityEngine.GameObject.FindWithTag("ExceptionAlertDialog") == null && UnityEngine.GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
		{
			_backButton.ProcessInput();
			_okButton.ProcessInput();

			if (Input.touchCount != 0)
			{
				Vector2 touch = TutorialManager.GetValidTouchPosition();
				// Touch y grows upward, so the field's y bounds, measured from the top, are flipped.
				float mappingX = touch.x / Screen.width;
				float mappingY = touch.y / Screen.height;
				if (mappingX <= nickNameTextRatio.z &&
				mappingX >= nickNameTextRatio.x &&
				mappingY <= 1 - nickNameTextRatio.y &&
				mappingY >= 1 - nickNameTextRatio.w)
				{
					// Only one keyboard is opened; later taps inside the field just clear the error.
					if (object.ReferenceEquals(keyboard, null))
					{
						keyboard = UnityEngine.TouchScreenKeyboard.Open(nickNameText, TouchScreenKeyboardType.Default, false, false, false, false);
					}
					CommonMenuUIData.SetTextWithFont(this.transform.Find("ErrorText"), string.Empty, CommonMenuUIData.ColorOrange, true);
				}
				else
				{
					// A touch outside the field closes the keyboard; what was typed is taken below.
					if (keyboard != null)
					{
						keyboard.active = false;
					}
				}
			}
			// The typed name is taken once the keyboard is done, cancelled or hidden, cut to length.
			if (keyboard != null && (keyboard.done || keyboard.wasCanceled || !TouchScreenKeyboard.visible))
			{
				SetInputText(StripInputString(keyboard.text));
				// Writing the stored name back before dropping the reference keeps the closed
				// keyboard's text equal to the field; the next tap opens a fresh keyboard seeded
				// with it.
				keyboard.text = nickNameText;
				keyboard = null;
			}
		}
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		// Draws the field's diagonal in screen-centred coordinates, so the rectangle can be
		// checked in the editor.
		Gizmos.DrawLine(
			new Vector3(nickNameTextRatio.x * Screen.width - Screen.width / 2,
				Screen.height / 2 - nickNameTextRatio.y * Screen.height, 0),
			new Vector3(nickNameTextRatio.z * Screen.width - Screen.width / 2,
				Screen.height / 2 - nickNameTextRatio.w * Screen.height, 0));
	}

	public virtual void Destroy()
	{
		_backButton.DestroyButton();
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual string StripInputString(string input)
	{
		string temp = input;
		// Names longer than GlobalVars.ColorBitDepth characters keep only that many leading
		// characters; shorter ones pass unchanged, and no characters are filtered out.
		if (input.Length > GlobalVars.ColorBitDepth)
		{
			temp = input.Substring(0, GlobalVars.ColorBitDepth);
		}
		return temp;
	}

	public virtual void SetInputText(string text)
	{
		// The label is only refreshed here, so the stored name and the shown text change together.
		nickNameText = text;
		UnityEngine.Transform inputIDText = this.transform.Find("InputBG/InputIDText");
		CommonMenuUIData.SetTextWithFont(inputIDText, nickNameText, CommonMenuUIData.ColorGrayMedium, true);
	}

	public virtual void SetErrorTextID(int textID)
	{
		UnityEngine.Transform errorText = this.transform.Find("ErrorText");
		CommonMenuUIData.SetTextById(errorText, textID, CommonMenuUIData.ColorOrange, true);
	}

	public virtual void SubmitCallBack()
	{
		// An empty name sends nothing and shows no message.
		if(nickNameText == string.Empty)
		{
		}
		else
		{
			ModifyNicknameWritePacket pack = new ModifyNicknameWritePacket(nickNameText);
			bool sendOk = MonoNetworkManagerV2.GetInstance().SendPack(pack);
			// Only the stored name is cleared; the label keeps its text until SetInputText runs
			// again.
			nickNameText = string.Empty;
		}
	}

	public virtual void BackCallBack()
	{
		Destroy();
		// The page is destroyed first, so an unknown route throws after it is already gone; the
		// setup page is created only if no object has that name.
		if (_scanior == FROM_SETUP_TO_MODIFY_NICKNAME)
		{
			if (UnityEngine.GameObject.Find("SetupPageManager") == null)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/SetupPageManager")).name = "SetupPageManager";
			}
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}
}
