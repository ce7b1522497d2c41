/*
 * A general two-button dialog that is filled either from localization text IDs or from ready-made
 * strings. The caller can pass a callback for each button. One Init overload must run before the
 * dialog becomes active, because Update polls both buttons without a null check. The second and
 * third description lines are optional: a zero ID or an empty string hides that line by scaling it
 * to zero. A click first destroys the dialog and then runs the stored callback for that side, if
 * one was given.
 */
using UnityEngine;
using CompilerGenerated;

[System.Serializable]
public class MonoGeneralDoubleButtonDialog : MonoDialogBase
{
	private GeneralDialogFunctionButton _leftButton;
	private GeneralDialogFunctionButton _rightButton;
	private Boo.Lang.ICallable _leftCallBack;
	private Boo.Lang.ICallable _rightCallBack;

	public MonoGeneralDoubleButtonDialog()
	{
	}

	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// This overload passes a null right callback, so the right button only closes the dialog.
	/// </summary>
	public virtual void Init(int titleID, int descID, int desc1ID, int desc2ID, int leftButtonID, int rightButtonID, Boo.Lang.ICallable leftCallBack)
	{
		Init(titleID,descID,desc1ID,desc2ID,leftButtonID,rightButtonID,leftCallBack,null);
	}

	public virtual void Init(int titleID, int descID, int desc1ID, int desc2ID, int leftButtonID, int rightButtonID, Boo.Lang.ICallable leftCallBack, Boo.Lang.ICallable rightCallBack)
	{
		// The title and main description are always set. Only Desp1Text and Desp2Text can be
		// hidden.
		CommonMenuUIData.SetTextById(transform.Find("TitleText"), titleID, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(transform.Find("DespText"), descID, CommonMenuUIData.ColorGrayMedium, true);

		// An ID of 0 means the line is unused. The label is scaled to zero instead of deactivated,
		// so it stays in the hierarchy.
		if (desc1ID != 0)
		{
			CommonMenuUIData.SetTextById(transform.Find("Desp1Text"), desc1ID, CommonMenuUIData.ColorOrange, true);
		}
		else
		{
			transform.Find("Desp1Text").localScale = Vector3.zero;
		}

		if (desc2ID != 0)
		{
			CommonMenuUIData.SetTextById(transform.Find("Desp2Text"), desc2ID, CommonMenuUIData.ColorGrayMedium, true);
		}
		else
		{
			transform.Find("Desp2Text").localScale = Vector3.zero;
		}

		// Each Init call builds new button wrappers and replaces the callbacks, so calling Init
		// again reconfigures the dialog completely.
		_leftButton = new GeneralDialogFunctionButton(transform.Find("LeftButton"), new ButtonCallback(LeftCallBack));
		CommonMenuUIData.SetTextById(transform.Find("LeftButton/DialogButtonText"), leftButtonID, CommonMenuUIData.ColorWhite, true);
		_rightButton = new GeneralDialogFunctionButton(transform.Find("RightButton"), new ButtonCallback(RightCallBack));
		CommonMenuUIData.SetTextById(transform.Find("RightButton/DialogButtonText"), rightButtonID, CommonMenuUIData.ColorWhite, true);
		_leftCallBack = leftCallBack;
		_rightCallBack = rightCallBack;
	}

	public virtual void Init(string title, string desc, string desc1, string desc2, string leftButton, string rightButton, Boo.Lang.ICallable leftCallBack)
	{
		Init(title,desc,desc1,desc2,leftButton,rightButton,leftCallBack,null);
	}

	/// <summary>
	/// Mirrors the ID-based Init, but takes literal strings and draws them with SetTextWithFont.
	/// </summary>
	public virtual void Init(string title, string desc, string desc1, string desc2, string leftButton, string rightButton, Boo.Lang.ICallable leftCallBack, Boo.Lang.ICallable rightCallBack)
	{
		CommonMenuUIData.SetTextWithFont(transform.Find("TitleText"), title, CommonMenuUIData.ColorGrayMedium, true);		
		CommonMenuUIData.SetTextWithFont(transform.Find("DespText"), desc, CommonMenuUIData.ColorGrayMedium, true);
		
		// Null and empty strings both hide the optional line.
		if (!string.IsNullOrEmpty(desc1) && desc1.Length>0)
		{
			CommonMenuUIData.SetTextWithFont(transform.Find("Desp1Text"), desc1, CommonMenuUIData.ColorOrange, true);
		}
		else
		{
			transform.Find("Desp1Text").localScale = Vector3.zero;
		}
		
		if (!string.IsNullOrEmpty(desc2) && desc2.Length>0)
		{
			CommonMenuUIData.SetTextWithFont(transform.Find("Desp2Text"), desc2, CommonMenuUIData.ColorGrayMedium, true);
		}
		else
		{
			transform.Find("Desp2Text").localScale = Vector3.zero;
		}
		
		_leftButton = new GeneralDialogFunctionButton(transform.Find("LeftButton"), new ButtonCallback(LeftCallBack));
		CommonMenuUIData.SetTextWithFont(transform.Find("LeftButton/DialogButtonText"), leftButton, CommonMenuUIData.ColorWhite, true);
		_rightButton = new GeneralDialogFunctionButton(transform.Find("RightButton"), new ButtonCallback(RightCallBack));
		CommonMenuUIData.SetTextWithFont(transform.Find("RightButton/DialogButtonText"), rightButton, CommonMenuUIData.ColorWhite, true);
		_leftCallBack = leftCallBack;
		_rightCallBack = rightCallBack;
	}

	public virtual void LeftCallBack()
	{
		// Destroy runs before the callback, so anything the callback opens appears while this
		// dialog is already closing. The callback receives an empty argument array.
		Destroy();
		if (_leftCallBack!=null)
		{
			_leftCallBack.Call(new object[0]);
		}
	}

	public virtual void RightCallBack()
	{
		Destroy();
		if (_rightCallBack!=null)
		{
			_rightCallBack.Call(new object[0]);
		}
	}

	public override void Update()
	{
		base.Update();
		// Input is blocked while a connection, error, exception-alert or quit-confirm dialog is
		// present.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("QuitConfirmDialog") != null)
		{
			return;
		}

		if (IsActive())
		{
			_leftButton.ProcessInput();
			_rightButton.ProcessInput();
		}
	}
	
	public override void Destroy()
	{
		base.Destroy();
	}


	/// <summary>
	/// Deactivate stops the left button from responding. The highlight shader then changes how it
	/// looks. Init must have run first, or _leftButton is null.
	/// </summary>
	public virtual void DisableLeftButton()
	{
		_leftButton.Deactivate();
		_leftButton.ApplyHighlightShader();
	}
}
