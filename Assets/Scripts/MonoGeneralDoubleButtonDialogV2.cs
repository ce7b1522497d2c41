/*
 * A two-button dialog that reports its result through a returned DialogState object instead of
 * callbacks. Init sets the text from IDs, hides unused description lines and creates a fresh
 * DialogState for the caller to keep. OK destroys the dialog and sets that state to ShownState;
 * Cancel destroys it and sets HiddenState. Update polls both buttons only while the dialog is
 * active and no blocking dialog is tagged in the scene.
 */
using UnityEngine;
using CompilerGenerated;

[System.Serializable]
public class MonoGeneralDoubleButtonDialogV2 : MonoDialogBase
{
	private GeneralDialogFunctionButton _okButton;

	private GeneralDialogFunctionButton _cancelButton;

	private DialogState _dialogState;

	public MonoGeneralDoubleButtonDialogV2()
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

	public virtual DialogState Init(int titleID, int descID)
	{
		// Passes 0 for both optional lines, so both are hidden, and uses the two default button
		// text IDs.
		return Init(titleID, descID, 0, 0, CommonMenuUIData.TextId10006, CommonMenuUIData.TextId10040);
	}

	public virtual DialogState Init(int titleID, int descID, int desc1ID, int desc2ID, int okButtonID, int cancelButtonID)
	{
		CommonMenuUIData.SetTextById(transform.Find("TitleText"), titleID, CommonMenuUIData.ColorGrayMedium, true);
		// Unlike the title, the main description here is drawn in orange.
		CommonMenuUIData.SetTextById(transform.Find("DespText"), descID, CommonMenuUIData.ColorOrange, true);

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

		_okButton = new GeneralDialogFunctionButton(transform.Find("OkButton"), new ButtonCallback(OKCallBack));
		CommonMenuUIData.SetTextById(transform.Find("OkButton/DialogButtonText"), okButtonID, CommonMenuUIData.ColorWhite, true);
		_cancelButton = new GeneralDialogFunctionButton(transform.Find("CancelButton"), new ButtonCallback(CancelCallBack));
		CommonMenuUIData.SetTextById(transform.Find("CancelButton/DialogButtonText"), cancelButtonID, CommonMenuUIData.ColorWhite, true);

		// A new state object is made on every Init, so a caller still holding an earlier one will
		// not see later clicks.
		_dialogState=new DialogState();
		return _dialogState;
	}

	public virtual void OKCallBack()
	{
		Destroy();
		
		// The state is set after Destroy, so whoever polls the state sees the result once the
		// dialog is already closing.
		_dialogState.SetState(DialogState.ShownState);

	}
	
	public virtual void CancelCallBack()
	{
		Destroy();
		_dialogState.SetState(DialogState.HiddenState);
	}
	
	public override void Update()
	{
		base.Update();
		// Same blocking-tag check as the other dialogs. While one of them exists, no button input
		// is processed.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("QuitConfirmDialog") != null)
		{
			return;
		}
		
		if (IsActive())
		{
			_okButton.ProcessInput();
			_cancelButton.ProcessInput();
		}
	}

	public override void Destroy()
	{
		base.Destroy();
	}
}
