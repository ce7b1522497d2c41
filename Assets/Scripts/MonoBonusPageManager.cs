/*
 * Runs the bonus-code page: Awake creates a back button and picks the input field's screen
 * rectangle for the aspect category, and Init must follow before the first Update because it
 * creates the OK button and stores the entry route. Each frame, while none of the four tagged
 * modal dialogs exists, Update polls both buttons, opens a touch keyboard on a tap inside the
 * field and keeps the finished code in bonusIDText. BonusCallback sends the code, ShowResult turns
 * the reply byte into a message, and BackCallBack returns to the top menu.
 */
using System;
using UnityEngine;
using CompilerGenerated;

[Serializable]
public class MonoBonusPageManager : UnityEngine.MonoBehaviour
{
	public MonoBonusPageManager()
	{
		bonusIDText = string.Empty;
	}

	/// <summary>
	/// Entry route given to Init; BackCallBack accepts only FROM_TOP_TO_BONUS.
	/// </summary>
	private int _scanior;

	private string bonusIDText;

	/// <summary>
	/// Field bounds as screen fractions from the top-left corner: x left, y top, z right, w bottom.
	/// </summary>
	private UnityEngine.Vector4 bonusIDTextRatio;

	private BackButton _backButton;

	private GeneralLongFunctionButton _okButton;

	[NonSerialized]
	public static int INPUT_BONUS_ID_TEXT_ID = 10301;

	[NonSerialized]
	public static int OK_BUTTON_TEXT_ID = 10302;

	[NonSerialized]
	public static int ERROR_BONUS_ID_TEXT_ID = 10303;

	[NonSerialized]
	public static int ERROR_BONUS_USED_TEXT_ID = 10304;

	[NonSerialized]
	public static int ERROR_BONUS_ID_EXPIRE_TEXT_ID = 10305;

	[NonSerialized]
	public static int ERROR_BONUS_ABOVE_LIMIT_TEXT_ID = 10306;

	[NonSerialized]
	public static int SUCCESS_TITLE_TEXT_ID = 10307;

	[NonSerialized]
	public static int SUCCESS_TEXT_TEXT_ID = 10308;

	[NonSerialized]
	public static int SUCCESS_OK_TEXT_ID = 10309;

	[NonSerialized]
	public static int FROM_TOP_TO_BONUS = 1;

	[NonSerialized]
	private static UnityEngine.Vector4 inputTextRatio480x320 = new UnityEngine.Vector4(0.35f, 0.39f, 0.65f, 0.51f);

	[NonSerialized]
	private static UnityEngine.Vector4 inputTextRatio854x480 = new UnityEngine.Vector4(0.32f, 0.39f, 0.68f, 0.51f);

	[NonSerialized]
	private static UnityEngine.Vector4 inputTextRatio960x640 = new UnityEngine.Vector4(0.32f, 0.37f, 0.68f, 0.49f);

	private UnityEngine.TouchScreenKeyboard keyboard;

	public virtual void Awake()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as UnityEngine.GameObject;
		_backButton = new BackButton(gameObject.transform, new ButtonCallback(this.BackCallBack));
		bonusIDText = string.Empty;
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			bonusIDTextRatio = inputTextRatio960x640;
		}
		else
		{
			if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide)
			{
				bonusIDTextRatio = inputTextRatio854x480;
			}
			else
			{
				// Any category other than standard or wide falls back to the 480x320 rectangle.
				bonusIDTextRatio = inputTextRatio480x320;
			}
		}
	}

	public virtual void Init(int scanior)
	{
		_scanior = scanior;
		CommonMenuUIData.SetTextById(this.transform.Find("DespText"), INPUT_BONUS_ID_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextWithFont(this.transform.Find("ErrorText"), string.Empty, CommonMenuUIData.ColorOrange, true);
		_okButton = new GeneralLongFunctionButton(this.transform.Find("OkButton"), new ButtonCallback(this.BonusCallback));
		CommonMenuUIData.SetTextById(this.transform.Find("OkButton/ButtonText"), OK_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (UnityEngine.GameObject.FindWithTag("ConnectionDialog") == null && UnityEngine.GameObject.FindWithTag("ErrorDialog") == null && UnityEngine.GameObject.FindWithTag("ExceptionAlertDialog") == null && UnityEngine.GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
		{
			_backButton.ProcessInput();
			_okButton.ProcessInput();

			int touchCount = Input.touchCount;
			if (touchCount != 0)
			{
				Vector2 touch = TutorialManager.GetValidTouchPosition();
				// The touch is normalised to 0..1 of the screen, and the y bounds are flipped
				// because touch y counts from the bottom; with the wide rectangle a tap hits when
				// x is within 0.32..0.68 and y within 0.49..0.61.
				float mappingX = touch.x / Screen.width;
				float mappingY = touch.y / Screen.height;
				if (mappingX <= bonusIDTextRatio.z &&
				mappingX >= bonusIDTextRatio.x &&
				mappingY <= 1 - bonusIDTextRatio.y &&
				mappingY >= 1 - bonusIDTextRatio.w)
				{
					// A keyboard is opened only when none is pending, seeded with the current
					// code; each tap inside the field also clears the error text.
					if (object.ReferenceEquals(keyboard, null))
					{
						keyboard = UnityEngine.TouchScreenKeyboard.Open(bonusIDText, TouchScreenKeyboardType.Default, false, false, false, false);
					}

					UnityEngine.Transform errorText = this.transform.Find("ErrorText");
					CommonMenuUIData.SetTextWithFont(errorText, string.Empty, CommonMenuUIData.ColorOrange, true);
				}
				else
				{
					// A touch outside the field closes the keyboard; the read below keeps its text.
					if (keyboard != null)
					{
						keyboard.active = false;
					}
				}
			}
			if (keyboard != null)
			{
				// The code is read once the keyboard reports done or cancelled, or the on-screen
				// keyboard is no longer visible.
				if (keyboard.done || keyboard.wasCanceled || !TouchScreenKeyboard.visible)
				{
					bonusIDText = string.Empty;
					// Only digits and upper-case A-Z are kept, then the result is cut to 10
					// characters; for example ab12CD-3 becomes 12CD3.
					for (int index = 0; index < keyboard.text.Length; ++index)
					{
						if ((keyboard.text[index] >= '0' && keyboard.text[index] <= '9')
						|| (keyboard.text[index] >= 'A' && keyboard.text[index] <= 'Z'))
						{
							bonusIDText += keyboard.text[index];
						}
					}
					if (bonusIDText.Length > 10)
					{
						bonusIDText = bonusIDText.Substring(0, 10);
					}
					keyboard.text = bonusIDText;
					// Dropping the reference lets the next tap inside the field open a new
					// keyboard seeded with the filtered code.
					keyboard = null;
				}
			}
			// The label is rewritten every frame from bonusIDText, so clearing the code after a
			// send also clears what is shown.
			UnityEngine.Transform inputIDText = this.transform.Find("InputBG/InputIDText");
			CommonMenuUIData.SetTextWithFont(inputIDText, bonusIDText, CommonMenuUIData.ColorGrayMedium, true);
		}
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		// Draws the field's diagonal from top-left to bottom-right in coordinates centred on the
		// screen, with y pointing up.
		Gizmos.DrawLine(
			new Vector3(bonusIDTextRatio.x * Screen.width - Screen.width / 2,
				Screen.height / 2 - bonusIDTextRatio.y * Screen.height, 0),
			new Vector3(bonusIDTextRatio.z * Screen.width - Screen.width / 2,
				Screen.height / 2 - bonusIDTextRatio.w * Screen.height, 0));
	}

	public virtual void Destroy()
	{
		// The back button was instantiated as its own object in Awake, so it is destroyed
		// separately from this page.
		_backButton.DestroyButton();
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void BonusCallback()
	{
		// An empty code sets the invalid-code message.
		if (bonusIDText == null || bonusIDText == string.Empty)
		{
			UnityEngine.Transform errorText = this.transform.Find("ErrorText");
			CommonMenuUIData.SetTextById(errorText, ERROR_BONUS_ID_TEXT_ID, CommonMenuUIData.ColorOrange, true);
		}
		ExchangeKeyWritePacket pack = new ExchangeKeyWritePacket(bonusIDText);
		MonoNetworkManagerV2.GetInstance().SendPack(pack);
		bonusIDText = string.Empty;
	}

	public virtual void ShowResult(byte exchangeResult)
	{
		// Reply bytes 0 to 3 choose the invalid, already used, expired and above-limit messages; 4
		// clears the error and shows the success dialog; any other value changes nothing.
		switch (exchangeResult)
		{
			case 0:
			{
				UnityEngine.Transform errorText = this.transform.Find("ErrorText");
				CommonMenuUIData.SetTextById(errorText, ERROR_BONUS_ID_TEXT_ID, CommonMenuUIData.ColorOrange, true);
			}
				break;
			case 1:
			{
				UnityEngine.Transform errorText = this.transform.Find("ErrorText");
				CommonMenuUIData.SetTextById(errorText, ERROR_BONUS_USED_TEXT_ID, CommonMenuUIData.ColorOrange, true);
			}
				break;
			case 2:
			{
				UnityEngine.Transform errorText = this.transform.Find("ErrorText");
				CommonMenuUIData.SetTextById(errorText, ERROR_BONUS_ID_EXPIRE_TEXT_ID, CommonMenuUIData.ColorOrange, true);
			}
				break;
			case 3:
			{
				UnityEngine.Transform errorText = this.transform.Find("ErrorText");
				CommonMenuUIData.SetTextById(errorText, ERROR_BONUS_ABOVE_LIMIT_TEXT_ID, CommonMenuUIData.ColorOrange, true);
			}
				break;
			case 4:
			{
				UnityEngine.Transform errorText = this.transform.Find("ErrorText");
				CommonMenuUIData.SetTextWithFont(errorText, string.Empty, CommonMenuUIData.ColorOrange, true);
				ShowMessageBox();
			}
				break;
			default:
				break;
		}
	}

	private void ShowMessageBox()
	{
		GameObject dialog = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") as UnityEngine.GameObject);
		// While a dialog tagged GeneralSingleButtonDialog exists, Update leaves this page's
		// buttons and keyboard alone.
		dialog.name = "GeneralSingleButtonDialog";
		string title = LocalizationGeneralLogicData.GetText(SUCCESS_TITLE_TEXT_ID);
		string text = LocalizationGeneralLogicData.GetText(SUCCESS_TEXT_TEXT_ID);
		string ok = LocalizationGeneralLogicData.GetText(SUCCESS_OK_TEXT_ID);
		MonoGeneralSingleButtonDialog generalDialog = (MonoGeneralSingleButtonDialog)dialog.GetComponent(typeof(MonoGeneralSingleButtonDialog));
		// The dialog gets localized title, body and button text, an empty third string and no
		// callback.
		generalDialog.Init(title, text, string.Empty, ok, null);
	}

	public virtual void BackCallBack()
	{
		// The page is destroyed before the route is checked, so an unknown route throws only after
		// the page is already gone.
		Destroy();
		if (_scanior == FROM_TOP_TO_BONUS)
		{
			// The top menu is created only when no object by that name exists.
			if (UnityEngine.GameObject.Find("OtherTopBtnManager") == null)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/OtherTopBtnManager")).name = "OtherTopBtnManager";
			}
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}
}
