/*
 * A two-button confirmation dialog. An Init overload fills the title, the body and up to two
 * optional lines, from text ids or from ready strings, then builds the OK and Cancel buttons and
 * stores the caller's callbacks. Update polls both buttons each frame while the dialog is active
 * and no connection, error, exception or quit dialog exists. Pressing either button destroys the
 * dialog and then runs the matching callback, if one was given. An Init overload must run before
 * the dialog becomes active, since the buttons are only created there.
 */
using UnityEngine;
using CompilerGenerated;

[System.Serializable]
public class MonoGeneralDoubleButtonDialog2 : MonoDialogBase
{
	/// <summary>
	/// Both buttons stay null until an Init overload runs, yet Update calls them without a null
	/// check once IsActive is true.
	/// </summary>
	private GeneralDialogFunctionButton _okButton;
	private GeneralDialogFunctionButton _cancelButton;
	/// <summary>
	/// Either callback may be null, and then its button only closes the dialog.
	/// </summary>
	private Boo.Lang.ICallable _okcallback;
	private Boo.Lang.ICallable _cancelcallback;

	public MonoGeneralDoubleButtonDialog2()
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

	public virtual void Init(int titleID, int descID, int desc1ID, int desc2ID, int okButtonID, int cancelButtonID, Boo.Lang.ICallable okCallBack)
	{
		// With no cancel callback, Cancel only closes the dialog.
		Init(titleID,descID,desc1ID,desc2ID,okButtonID,cancelButtonID,okCallBack,null);
	}

	/// <summary>
	/// Each id is looked up through SetTextById; the title, the body and the second line are gray,
	/// and the first optional line is orange.
	/// </summary>
	public virtual void Init(int titleID, int descID, int desc1ID, int desc2ID, int okButtonID, int cancelButtonID, Boo.Lang.ICallable okCallBack, Boo.Lang.ICallable cancelCallBack)
	{
		CommonMenuUIData.SetTextById(transform.Find("TitleText"), titleID, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(transform.Find("DespText"), descID, CommonMenuUIData.ColorGrayMedium, true);
		
		// Zero id hides the optional line by scaling it to zero; the child must still exist in the
		// prefab.
		if (desc1ID != 0)
		{
			CommonMenuUIData.SetTextById(transform.Find("Desp1Text"), desc1ID, CommonMenuUIData.ColorOrange, true);
		}
		else
		{
			transform.Find("Desp1Text").localScale = Vector3.zero;
		}
		
		// The second line follows the same rule: 0 hides it, and any other id is looked up and
		// shown.
		if (desc2ID != 0)
		{
			CommonMenuUIData.SetTextById(transform.Find("Desp2Text"), desc2ID, CommonMenuUIData.ColorGrayMedium, true);
		}
		else
		{
			transform.Find("Desp2Text").localScale = Vector3.zero;
		}
		
		// Calling Init again builds new button objects and overwrites both callbacks, so only the
		// latest Init's callbacks will run.
		_okButton = new GeneralDialogFunctionButton(transform.Find("OkButton"), new ButtonCallback(OKCallBack));
		CommonMenuUIData.SetTextById(transform.Find("OkButton/DialogButtonText"), okButtonID, CommonMenuUIData.ColorWhite, true);
		_cancelButton = new GeneralDialogFunctionButton(transform.Find("CancelButton"), new ButtonCallback(CancelCallBack));
		CommonMenuUIData.SetTextById(transform.Find("CancelButton/DialogButtonText"), cancelButtonID, CommonMenuUIData.ColorWhite, true);
		_okcallback = okCallBack;
		_cancelcallback = cancelCallBack;
	}

	public virtual void Init(string title, string desc, string desc1, string desc2, string okButton, string cancelButton, Boo.Lang.ICallable okCallBack)
	{
		Init(title,desc,desc1,desc2,okButton,cancelButton,okCallBack,null);
	}

	/// <summary>
	/// The strings are shown exactly as given, with no id lookup and no placeholder substitution.
	/// </summary>
	public virtual void Init(string title, string desc, string desc1, string desc2, string okButton, string cancelButton, Boo.Lang.ICallable okCallBack, Boo.Lang.ICallable cancelCallBack)
	{
		CommonMenuUIData.SetTextWithFont(transform.Find("TitleText"), title, CommonMenuUIData.ColorGrayMedium, true);		
		CommonMenuUIData.SetTextWithFont(transform.Find("DespText"), desc, CommonMenuUIData.ColorGrayMedium, true);
		
		// Null or empty text hides the optional line; the Length check adds nothing to
		// IsNullOrEmpty.
		if (!string.IsNullOrEmpty(desc1) && desc1.Length > 0)
		{
			CommonMenuUIData.SetTextWithFont(transform.Find("Desp1Text"), desc1, CommonMenuUIData.ColorOrange, true);
		}
		else
		{
			transform.Find("Desp1Text").localScale = Vector3.zero;
		}
		
		// The same rule applies here: null or "" hides the second line.
		if (!string.IsNullOrEmpty(desc2) && desc2.Length > 0)
		{
			CommonMenuUIData.SetTextWithFont(transform.Find("Desp2Text"), desc2, CommonMenuUIData.ColorGrayMedium, true);
		}
		else
		{
			transform.Find("Desp2Text").localScale = Vector3.zero;
		}
		
		_okButton = new GeneralDialogFunctionButton(transform.Find("OkButton"), new ButtonCallback(OKCallBack));
		CommonMenuUIData.SetTextWithFont(transform.Find("OkButton/DialogButtonText"), okButton, CommonMenuUIData.ColorWhite, true);
		_cancelButton = new GeneralDialogFunctionButton(transform.Find("CancelButton"), new ButtonCallback(CancelCallBack));
		CommonMenuUIData.SetTextWithFont(transform.Find("CancelButton/DialogButtonText"), cancelButton, CommonMenuUIData.ColorWhite, true);
		_okcallback = okCallBack;
		_cancelcallback = cancelCallBack;
	}

	public virtual void OKCallBack()
	{
		// Closes first and then notifies, so the callback sees this dialog already on its way out
		// and can open a new one.
		Destroy();
		if (_okcallback!=null)
		{
			_okcallback.Call(new object[0]);
		}
	}

	/// <summary>
	/// This mirrors OK: the dialog closes first, then the cancel callback runs if one was set.
	/// </summary>
	public virtual void CancelCallBack()
	{
		Destroy();
		if (_cancelcallback!=null)
		{
			_cancelcallback.Call(new object[0]);
		}
	}

	public override void Update()
	{
		base.Update();
		// If any of these four tags is found, this frame skips input, so taps reach only the
		// dialog on top.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("QuitConfirmDialog") != null)
		{
			return;
		}

		// An inactive dialog ignores its buttons, even when no other dialog blocks it.
		if (IsActive())
		{
			_okButton.ProcessInput();
			_cancelButton.ProcessInput();
		}
	}
	
	/// <summary>
	/// This adds nothing beyond the base close, and both button callbacks reach it through this
	/// override.
	/// </summary>
	public override void Destroy()
	{
		base.Destroy();
	}
}
