/*
 * A quit-confirmation dialog whose labels and buttons are all set up in Awake from four public
 * static text IDs. OK hands off to the account manager's ShowAgreement and leaves the dialog open.
 * Cancel destroys it. Update does not check for other blocking dialogs, so this dialog keeps
 * taking input whenever it is active.
 */
using UnityEngine;
using CompilerGenerated;

[System.Serializable]
public class MonoQuitConfirmDialog : MonoDialogBase
{
	private GeneralDialogFunctionButton _okButton;
	private GeneralDialogFunctionButton _cancelButton;
	/// <summary>
	/// These IDs are public and static, so other code can change them, but only before Awake reads
	/// them.
	/// </summary>
	public static int QUIT_CONFIRM_TITLE=10336;
	public static int QUIT_CONFIRM_CONTENT=10337;
	public static int QUIT_CONFIRM_OK_BUTTON=10338;
	public static int QUIT_CONFIRM_CANCEL_BUTTON=10339;
	public MonoQuitConfirmDialog()
	{
	}

	public override void Awake()
	{
		base.Awake();
		CommonMenuUIData.SetTextById(transform.Find("TitleText"), QUIT_CONFIRM_TITLE, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(transform.Find("DespText"), QUIT_CONFIRM_CONTENT, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(transform.Find("OkButton/DialogButtonText"), QUIT_CONFIRM_OK_BUTTON, CommonMenuUIData.ColorWhite, true);
		CommonMenuUIData.SetTextById(transform.Find("CancelButton/DialogButtonText"), QUIT_CONFIRM_CANCEL_BUTTON, CommonMenuUIData.ColorWhite, true);
		_okButton = new GeneralDialogFunctionButton(transform.Find("OkButton"), new ButtonCallback(OKCallBack));
		_cancelButton = new GeneralDialogFunctionButton(transform.Find("CancelButton"), new ButtonCallback(CancelCallBack));
	}

	public virtual void OKCallBack()
	{
		// The dialog is not destroyed here, so it stays on screen after OK.
		TheBaseAccountManager.GetInstance().ShowAgreement();
	}

	public virtual void CancelCallBack()
	{
		Destroy();
	}


	public override void Update()
	{
		base.Update();
		if (IsActive())
		{
			// Both buttons are created in Awake, so they already exist when Update first runs.
			_okButton.ProcessInput();
			_cancelButton.ProcessInput();
		}
	}

	public override void Destroy()
	{
		base.Destroy();
	}
}
