/*
 * Runs the friend-search page. It shows the player's own ID and prompt texts, and opens a numeric
 * touch keyboard when a touch lands inside a screen-fraction rectangle. When the keyboard closes,
 * the typed text is reduced to at most ten digits. Searching checks that number locally and only
 * then sends a player-meta request. Awake picks the touch rectangle and builds the back button.
 * Init must run before the first Update, because it creates `_okButton`, which Update calls every
 * frame.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MonoFriendSearchPageManager : MonoBehaviour
{
	private int _scanior;
	/// <summary>
	/// Digits-only ID shown in the input box every frame; it is rebuilt when the keyboard closes
	/// and emptied by each search.
	/// </summary>
	private string _friendIDText;
	/// <summary>
	/// Touch rectangle as fractions of the screen: x and z are the left and right edges, and y and
	/// w are the top and bottom edges measured down from the top of the screen.
	/// </summary>
	private Vector4 _friendIDTextRatio;
	private BackButton _backButton;
	private GeneralLongFunctionButton _okButton;
	/// <summary>
	/// Non-null only while a keyboard session is open; set back to null once its text has been
	/// read.
	/// </summary>
	private TouchScreenKeyboard _keyboard;
	public MonoFriendSearchPageManager()
	{
		_friendIDText = "";
	}
	public static int YOUR_ID_TEXT_ID = 10085;
	public static int INPUT_ID_TEXT_ID = 10086;
	public static int OK_01_BUTTON_TEXT_ID = 10087;
	public static int ERROR_INPUT_TEXT_ID = 10097;
	public static int ERROR_SELF_TEXT_ID = 10089;
	public static int ERROR_ALREADY_TEXT_ID = 10090;
	public static int FROM_TOP_TO_FRIEND_SEARCH = 1;
	/// <summary>
	/// With this ratio, a touch at 0.35 of the height from the bottom hits, because 1 - 0.69 = 0.31
	/// &lt;= 0.35 &lt;= 0.43 = 1 - 0.57.
	/// </summary>
	private static Vector4 DEFAULT_ID_TEXT_RATIO = new Vector4(0.35f, 0.57f, 0.65f, 0.69f);
	private static Vector4 WIDE_ID_TEXT_RATIO = new Vector4(0.32f, 0.57f, 0.68f, 0.69f);
	private static Vector4 STANDARD_ID_TEXT_RATIO = new Vector4(0.32f, 0.55f, 0.68f, 0.67f);
	public virtual void Awake()
	{
		GameObject backButtonGameObject = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
		_backButton = new BackButton(backButtonGameObject.transform, new CompilerGenerated.ButtonCallback(BackCallBack));
		_friendIDText = "";
		// Chooses the touch rectangle to match the layout for the current aspect category; any
		// unmatched category uses the default rectangle.
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			_friendIDTextRatio = STANDARD_ID_TEXT_RATIO;
		}
		else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide)
		{
			_friendIDTextRatio = WIDE_ID_TEXT_RATIO;
		}
		else
		{
			_friendIDTextRatio = DEFAULT_ID_TEXT_RATIO;
		}
	}
	public virtual void Init(int scanior, string errorText)
	{
		_scanior = scanior;
		CommonMenuUIData.SetTextById(transform.Find("MyIDText"), YOUR_ID_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextWithFont(transform.Find("MyIDNumberText"), "" + PlayerGeneralLogicV2.GetUserId(), CommonMenuUIData.ColorOrange, false);
		CommonMenuUIData.SetTextWithFont(transform.Find("MyIDNumberTextBk"), "" + PlayerGeneralLogicV2.GetUserId(), CommonMenuUIData.ColorWhite, false);
		CommonMenuUIData.SetTextById(transform.Find("OtherIDText"), INPUT_ID_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextWithFont(transform.Find("ErrorText"), errorText, CommonMenuUIData.ColorOrange, true);
		_okButton = new GeneralLongFunctionButton(transform.Find("SearchButton"), new CompilerGenerated.ButtonCallback(SearchCallBack));
		CommonMenuUIData.SetTextById(transform.Find("SearchButton/ButtonText"), OK_01_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
	}
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		// Page input and keyboard handling pause while any of these dialogs is on screen.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("GeneralSingleButtonDialog") != null || GameObject.FindWithTag("ViewFriendDetailDialog") != null)
		{
			return;
		}
		_backButton.ProcessInput();
		_okButton.ProcessInput();
		int i = default(int);
		if (Input.touchCount != 0)
		{
			Vector2 temp = TutorialManager.GetValidTouchPosition();
			// Scales the touch position to 0..1 so it can be compared with the ratio rectangle.
			float newX = temp.x / Screen.width;
			float newY = temp.y / Screen.height;
			// Touch y counts up from the bottom of the screen, while the ratio counts down from
			// the top, so the y bounds are flipped with 1 - value.
			if (newX <= _friendIDTextRatio.z && newX >= _friendIDTextRatio.x && newY <= 1 - _friendIDTextRatio.y && newY >= 1 - _friendIDTextRatio.w)
			{
				// Touches repeat every frame while a finger is down, so a keyboard opens only when
				// none is already open.
				if (RuntimeServices.EqualityOperator(_keyboard, null))
				{
					_keyboard = TouchScreenKeyboard.Open(_friendIDText, TouchScreenKeyboardType.NumberPad, false, false, false, false);
				}
				CommonMenuUIData.SetTextWithFont(transform.Find("ErrorText"), "", CommonMenuUIData.ColorOrange, true);
			}
			else if (_keyboard != null)
			{
				// Tapping outside the box hides the keyboard; the block below then sees it as not
				// visible and reads back its text.
				_keyboard.active = false;
			}
		}
		if (_keyboard != null)
		{
			// Finishing, cancelling or hiding all keep the typed digits and drop other characters,
			// so "12a34" becomes "1234". Text is then cut to ten digits, so "123456789012" becomes
			// "1234567890".
			if (_keyboard.done || _keyboard.wasCanceled || !TouchScreenKeyboard.visible)
			{
				_friendIDText = "";
				i = 0;
				for (; i < _keyboard.text.Length; i++)
				{
					if (_keyboard.text[i] >= "0"[0] && _keyboard.text[i] <= "9"[0])
					{
						_friendIDText = RuntimeServices.op_Addition(_friendIDText, _keyboard.text[i]);
					}
				}
				if (_friendIDText.Length > 10)
				{
					_friendIDText = _friendIDText.Substring(0, 10);
				}
				_keyboard.text = _friendIDText;
				_keyboard = null;
			}
		}
		
		// Redraws the box each frame, so the text shown always matches `_friendIDText`.
		CommonMenuUIData.SetTextWithFont(transform.Find("InputBG/InputIDText"), _friendIDText, CommonMenuUIData.ColorGrayMedium, true);
	}
	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		// Debug line in the scene view, drawn from one corner of the touch rectangle to the
		// opposite corner, with the screen centre as the origin and y pointing up.
		Gizmos.DrawLine(new Vector3((_friendIDTextRatio.x * Screen.width - (Screen.width / 2)), (Screen.height / 2) - (_friendIDTextRatio.y * Screen.height), 0), new Vector3((_friendIDTextRatio.z * Screen.width - (Screen.width / 2)), (Screen.height / 2) - (_friendIDTextRatio.w * Screen.height), 0));
	}
	public virtual void Destroy()
	{
		_backButton.DestroyButton();
		UnityEngine.Object.Destroy(gameObject);
	}
	public virtual void SearchCallBack()
	{
		int id = default(int);
		// TryParse fails on an empty field, and on ten-digit values above 2147483647 such as
		// "9999999999". Such input shows no error; the field is simply cleared.
		if (int.TryParse(_friendIDText, out id))
		{
			// IDs of 1000 or less are refused as invalid before your own ID or existing friends
			// are checked.
			if (id <= 1000)
			{
				CommonMenuUIData.SetTextById(transform.Find("ErrorText"), ERROR_INPUT_TEXT_ID, CommonMenuUIData.ColorOrange, true);
			}
			else if (id == PlayerGeneralLogicV2.GetUserId())
			{
				CommonMenuUIData.SetTextById(transform.Find("ErrorText"), ERROR_SELF_TEXT_ID, CommonMenuUIData.ColorOrange, true);
			}
			else if (!RuntimeServices.EqualityOperator(FriendGeneralLogicV2.FindFriend(id), null))
			{
				CommonMenuUIData.SetTextById(transform.Find("ErrorText"), ERROR_ALREADY_TEXT_ID, CommonMenuUIData.ColorOrange, true);
			}
			else
			{
				// The request goes out only after all three local checks pass.
				GetPlayerMetaWritePacket packet = new GetPlayerMetaWritePacket(id);
				MonoNetworkManagerV2.GetInstance().SendPack(packet);
			}
		}
		// Runs on every outcome, so an error message stays shown but the field starts empty again.
		_friendIDText = "";
	}
	public virtual void BackCallBack()
	{
		// Removes this page first, then restores the friend top menu if it is not already present.
		Destroy();
		if (GameObject.Find("FriendTopBtnManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendTopBtnManager")).name = "FriendTopBtnManager";
		}
	}
}
