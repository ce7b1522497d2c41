/*
 * Confirmation dialog for quitting a level, with OK and cancel buttons. Awake chooses texts for
 * normal or ultimate mode; in ultimate mode it also moves the warning to y 40 and hides the
 * description by zero scale. OK ends the level and destroys the dialog. Cancel resumes in ultimate
 * mode; otherwise it pauses again, or ends the level if it is already finished. Either way it then
 * destroys the dialog.
 */
using System;
using UnityEngine;

// this class is to handle the quit button press, but the game is not totally pause, so the player is not visible in the dialog yet.
// it is some protect for the time player accidentally touch the quit button

[Serializable]
public class MonoLevelQuitDialog : MonoDialogBase
{

    [NonSerialized]
    private static int QUIT_TEXT_ID = 10079;
    [NonSerialized]
    private static int DIALITY_LOW_WARNING_TEXT_ID = 10078;
    [NonSerialized]
    private static int DESP_TEXT_ID = 10080;
    [NonSerialized]
    private static int OK_BUTTON_TEXT_ID = 10006;
    [NonSerialized]
    private static int CANCEL_BUTTON_TEXT_ID = 10012;
    [NonSerialized]
    private static int ULTIMATE_DESP_TEXT_ID = 10716;
    [NonSerialized]
    private static int ULTIMATE_WARNING_TEXT_ID = 10717;
    [NonSerialized]
    private static int ULTIMATE_OK_BUTTON_TEXT_ID = 10718;


    private InLevelShortButton _okButton;
    private InLevelShortButton _cancelButton;

    public override void Awake()
    {
        base.Awake();

		// Normal mode uses its own title, description, warning and OK texts; the cancel text id is
		// shared with ultimate mode.
		if (!MonoBasicLevel.levelManager.IsUltimateMode())
		{
	        CommonMenuUIData.SetTextById(transform.Find("TitleText"), QUIT_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
	        CommonMenuUIData.SetTextById(transform.Find("DespText"), DESP_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
	        CommonMenuUIData.SetTextById(transform.Find("WarningText"), DIALITY_LOW_WARNING_TEXT_ID, CommonMenuUIData.ColorOrange, true);
	        CommonMenuUIData.SetTextById(transform.Find("OkButton").Find("ButtonText"), OK_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
	        CommonMenuUIData.SetTextById(transform.Find("CancelButton").Find("ButtonText"), CANCEL_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		}
		else
		{
            CommonMenuUIData.SetTextById(transform.Find("TitleText"), ULTIMATE_DESP_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
            CommonMenuUIData.SetTextById(transform.Find("WarningText"), ULTIMATE_WARNING_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);

            // Sets the warning's world y, not its local y, so it moves to 40 regardless of the
            // dialog's own position.
            Vector3 warningPosition = transform.Find("WarningText").position;
            warningPosition.y = 40;
            transform.Find("WarningText").position = warningPosition;
            Vector3 despScale = transform.Find("DespText").localScale;
            // Zero x and y scale hides the description text without removing it.
            despScale.y = 0;
            despScale.x = 0;
            transform.Find("DespText").localScale = despScale;

            CommonMenuUIData.SetTextById(transform.Find("OkButton").Find("ButtonText"), ULTIMATE_OK_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
            CommonMenuUIData.SetTextById(transform.Find("CancelButton").Find("ButtonText"), CANCEL_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		}



        _okButton = new InLevelShortButton(transform.Find("OkButton"), new CompilerGenerated.ButtonCallback(OkCallBack));
        _cancelButton = new InLevelShortButton(transform.Find("CancelButton"), new CompilerGenerated.ButtonCallback(CancelCallBack));
    }

    protected virtual void OnInitialize()
    {
    }

    public override void Start()
    {
        base.Start();
    }
		
	// Update is called once per frame
	public override void Update ()
    {
        // do nothing while broadcast or account exception dialog shown
        if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null)
        {
            return;
        }
		
        // Unlike in the pause dialog, base Update runs every frame here, while button input still
        // waits for action state.
        base.Update();

        if (MonoBasicLevel.levelManager.IsInActionState())
        {
            // Re-enables the UI controller on each action-state frame before the buttons read
            // input.
            MonoBasicLevel.levelManager.GetUIController().Enable();
            if (_okButton != null) _okButton.ProcessInput();
            if (_cancelButton != null) _cancelButton.ProcessInput();
        }
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    public virtual void OkCallBack()
    {
        if (MonoBasicLevel.levelManager.IsUltimateMode())
            MonoBasicLevel.levelManager.EndLevel(false);
        else
            MonoBasicLevel.levelManager.EndLevel(false);
        this.Destroy();
    }
    public virtual void CancelCallBack()
    {
        if (MonoBasicLevel.levelManager.IsUltimateMode())
        {
            MonoBasicLevel.levelManager.Resume();
            MonoBasicLevel.levelManager.GetUIController().Disable();
        }
        else
        {
            // Outside ultimate mode, cancel returns to the paused state unless the level is
            // finished, in which case it ends the level the same way OK does.
            if (!MonoBasicLevel.levelManager.IsFinishedState())
                MonoBasicLevel.levelManager.Pause();
            else
                MonoBasicLevel.levelManager.EndLevel(false);
        }
        // Every cancel path ends by destroying this dialog.
        this.Destroy();
    }
}
