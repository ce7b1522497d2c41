/*
 * A single-button message dialog filled from text IDs or literal strings, with an optional
 * callback run when the button is pressed. Both text Init paths store the callback first and then
 * build the OK button wrapper. Update polls it only if it exists and no connection, error or
 * quit-confirm dialog is tagged in the scene. HideButton removes the wrapper and hides the button,
 * which leaves the dialog with no way to close itself through input.
 */
using UnityEngine;
using CompilerGenerated;

[System.Serializable]
public class MonoGeneralSingleButtonDialog : MonoDialogBase
{
	private GeneralDialogFunctionButton _okButton;
	private Boo.Lang.ICallable _callBackFunction;

	public MonoGeneralSingleButtonDialog()
	{
	}

	public override void Awake()
	{
		base.Awake();
	}

	public virtual void Init(int titleID, int contentID, Boo.Lang.ICallable callBack)
	{
		// Fills in the default button caption ID 10006.
		Init(titleID,contentID,10006,callBack);
	}

	public virtual void Init(int titleID, int contentID, int buttonID, Boo.Lang.ICallable callBack)
	{
		_callBackFunction = callBack;
		CommonMenuUIData.SetTextById(transform.Find("TitleText"), titleID, CommonMenuUIData.ColorGrayMedium, true);
		// Only for the friend-request-failed ID is the text fetched directly, so its "#1" token
		// can be replaced with the friend limit. Every other ID is shown as-is through
		// SetTextById.
		if (contentID == PacketCallbackManager.FriendRequestFailedTextId)
		{
			var desp = LocalizationGeneralLogicData.GetText((int)(contentID));
			System.Text.RegularExpressions.Regex pattern = new System.Text.RegularExpressions.Regex("#1");
			if (pattern.IsMatch(desp))
			{
				// Concatenating with string.Empty turns the integer limit into text. For a limit
				// of 30, the token becomes "30".
				desp = pattern.Replace(desp, string.Empty+FriendGeneralLogicV2.GetMaxFriends());
			}
			CommonMenuUIData.SetTextWithFont(transform.Find("DespText"), desp, CommonMenuUIData.ColorGrayMedium, true);
		}
		else
		{
			CommonMenuUIData.SetTextById(transform.Find("DespText"), contentID, CommonMenuUIData.ColorGrayMedium, true);
		}

		_okButton = new GeneralDialogFunctionButton(transform.Find("OkButton"), new ButtonCallback(CallBack));
		CommonMenuUIData.SetTextById(transform.Find("OkButton/DialogButtonText"), buttonID, CommonMenuUIData.ColorWhite, true);
	}

	public virtual void Init(string title, string content, Boo.Lang.ICallable callBack)
	{
		// Uses an empty warning line and the localized default caption from ID 10006.
		Init(title,content,string.Empty,LocalizationGeneralLogicData.GetText((int)(10006)), callBack);
	}

	public virtual void Init(string title, string content, string warning, string button, Boo.Lang.ICallable callBack)
	{
		_callBackFunction = callBack;
		CommonMenuUIData.SetTextWithFont(transform.Find("TitleText"), title, CommonMenuUIData.ColorGrayMedium, true);
		((TextMesh)transform.Find("DespText").GetComponent(typeof (TextMesh))).color = CommonMenuUIData.ColorGrayMedium;
		CommonMenuUIData.SetText(transform.Find("DespText"), content);
		CommonMenuUIData.SetTextWithFont(transform.Find("WarningText"), warning, CommonMenuUIData.ColorOrange, true);
		_okButton = new GeneralDialogFunctionButton(transform.Find("OkButton"), new ButtonCallback(CallBack));
		CommonMenuUIData.SetTextWithFont(transform.Find("OkButton/DialogButtonText"), button, CommonMenuUIData.ColorWhite, true);
	}

	public override void Start()
	{
		base.Start();
	}



	public override void Update()
	{
		base.Update();
		// No exception-alert check appears here. Only these three tags block input.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("QuitConfirmDialog") != null)
		{
			return;
		}
		// _okButton is null before Init and after HideButton, and this guard skips it in both
		// cases.
		if (_okButton!=null)
			_okButton.ProcessInput();
	}

	public override void Destroy()
	{
		base.Destroy();
	}


	public virtual void CallBack()
	{
		// The callback runs before Destroy, the reverse of the double-button dialog's order.
		if (_callBackFunction!=null)
		{
			_callBackFunction.Call(new object[0]);
		}
		Destroy();
	}

	public virtual void HideButton()
	{
		// Clearing the field stops Update and SetIgnoreTutorial from using it. The zero scale
		// hides the button visually.
		_okButton = null;
		transform.Find("OkButton").localScale = Vector3.zero;
	}

	public virtual void SetIgnoreTutorial ()
	{
		// Does nothing if Init has not run or the button was hidden.
		if (_okButton != null)
			_okButton.IgnoreTutorialRange();
	}
}
