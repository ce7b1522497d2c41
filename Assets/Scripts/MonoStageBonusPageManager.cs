/*
 * Shows the stage bonus page for one stage. Init fills in the title, description, level and
 * time-limit texts, builds the back and get buttons, and sets the get button's label. Each frame,
 * while no blocking dialog is up and the network is idle, IsStatusRight compares the cached
 * _status with StageBonusGeneralLogic, and UpdateStatus redoes the label and shader when they
 * differ. Both button callbacks tear the page down through Destroy, which also hides the shared
 * GeneralFG object that Start enlarged; the get callback then sends a stage bonus sync request for
 * _stageID.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using CompilerGenerated;
using Object = UnityEngine.Object;

[Serializable]
public class MonoStageBonusPageManager : MonoBehaviour
{
	[NonSerialized]
	public static int STAGE_BONUS_TITLE_TEXT_ID = 10341;
	[NonSerialized]
	public static int STAGE_BONUS_DESP_TEXT_ID = 10342;
	[NonSerialized]
	public static int STAGE_BONUS_LOCK_TEXT_ID = 10343;
	[NonSerialized]
	public static int STAGE_BONUS_UNLOCK_TEXT_ID = 10197;
	[NonSerialized]
	public static int STAGE_BONUS_FINISH_TEXT_ID = 10344;

	/// <summary>
	/// Equals 1, the only scanior value that Init, GetCallBack and BackCallBack accept; any other
	/// value throws.
	/// </summary>
	[NonSerialized]
	public static int FROM_MAP_TO_STAGE_BONUS = 1;

	//private
	private int _scanior;

	private int _stageID;
	/// <summary>
	/// Holds the state last shown on the get button (StateLocked, StateOpen or StateCleared);
	/// IsStatusRight compares against it.
	/// </summary>
	private int _status;

	private BackButton _backButton;
	private GeneralLongFunctionButton _getButton;

	public virtual void Awake()
	{

	}

	public virtual void Start()
	{
		GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
	}

	/// <summary>
	/// Every scanior other than 1 throws before any text or button is set up.
	/// </summary>
	public virtual void Init(int scanior, int stageID)
	{
		_scanior = scanior;

		_stageID = stageID;

		switch(_scanior)
		{
			case 1:
			InitForStageBonus();
			break;

			default:
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}

	public virtual void InitForStageBonus()
	{
		CommonMenuUIData.SetTextById(transform.Find("TitleText"), STAGE_BONUS_TITLE_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		CommonMenuUIData.SetTextById(transform.Find("DespText"), STAGE_BONUS_DESP_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		// Concatenating with string.Empty turns the level ID from StageBonusGeneralLogic into text
		// for StaminaText; the next line does the same with the time limit for HardCoinText.
		CommonMenuUIData.SetTextWithFont(transform.Find("StaminaText"), RuntimeServices.op_Addition(string.Empty, StageBonusGeneralLogic.GetStageLevelId(_stageID)), CommonMenuUIData.ColorOrange, true);
		CommonMenuUIData.SetTextWithFont(transform.Find("HardCoinText"), RuntimeServices.op_Addition(string.Empty, StageBonusGeneralLogic.GetStageTimeLimit(_stageID)), CommonMenuUIData.ColorOrange, true);

		//Back Button
		GameObject newBackButtonObj = Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
		_backButton = new BackButton(newBackButtonObj.transform, new ButtonCallback(BackCallBack));

		//Get Button
		float newZ = transform.Find("GetButton").position.z;
		Vector3 newPos = newBackButtonObj.transform.position;
		newPos.z = newZ;
		newBackButtonObj.transform.position = newPos;
		_getButton = new GeneralLongFunctionButton(transform.Find("GetButton"), new ButtonCallback(GetCallBack));

		// Runs last because UpdateStatus calls shader methods on _getButton, which is only
		// assigned on the line above.
		UpdateStatus();
	}

	public virtual void Update()
	{
		// Input and status refresh are frozen while any blocking dialog exists or
		// RequestStatusManager.IsNetworkBusy() returns true, so buttons never tick under a modal.
		if(GameObject.FindWithTag("ConnectionDialog") != null
		|| GameObject.FindWithTag("ErrorDialog") != null
		|| GameObject.FindWithTag("ExceptionAlertDialog") != null
		|| GameObject.FindWithTag("QuitConfirmDialog") != null
		|| RequestStatusManager.IsNetworkBusy()
		)
		{
			return;
		}

		// When the stage's state has changed since the last refresh, for example from locked to
		// open, the label and shader are redone before input is handled.
		if(!IsStatusRight())
			UpdateStatus();

		if(_backButton != null)
			_backButton.ProcessInput();

		if(_getButton != null)
			_getButton.ProcessInput();
	}

	public virtual void GetCallBack()
	{
		// Unity's Object.Destroy removes the game object only at the end of the frame, so the rest
		// of this method still runs and reads _scanior and _stageID.
		Destroy();

		switch(_scanior)
		{
			case 1:
			RequestStatusManager.SendStageBonusSync(_stageID);
			break;

			default:
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}

	public virtual void BackCallBack()
	{
		Destroy();

		switch(_scanior)
		{
			case 1:
			break;

			default:
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}

	public virtual void Destroy()
	{
		// Scales the shared GeneralFG to zero, undoing the enlargement done in Start.
		GameObject.Find("GeneralFG").transform.localScale = Vector3.zero;

		if(_backButton != null)
		{
			_backButton.DestroyButton();
			_backButton = null;
		}

		if(_getButton != null)
		{
			_getButton = null;
		}

		Object.Destroy(gameObject);
	}

	/// <summary>
	/// Checks locked, then open, then cleared, and returns true when a predicate holds and _status
	/// equals its state; an open stage with _status StateLocked gives false. If no predicate holds,
	/// the result is false.
	/// </summary>
	public virtual bool IsStatusRight()
	{
		bool result = StageBonusGeneralLogic.IsLocked(_stageID);
		if(result)
		{
			result = _status == StageBonusGeneralLogic.StateLocked;
		}
		if(!result)
		{
			result = StageBonusGeneralLogic.IsOpen(_stageID);
			if(result)
			{
				result = _status == StageBonusGeneralLogic.StateOpen;
			}
		}
		if(!result)
		{
			result = StageBonusGeneralLogic.IsCleared(_stageID);
			if(result)
			{
				result = _status == StageBonusGeneralLogic.StateCleared;
			}
		}
		return result;
	}

	/// <summary>
	/// Takes the first of locked, open and cleared that holds. Locked and cleared show their text
	/// with the highlight shader, and open shows the unlock text with the transparent shader. If
	/// none holds, nothing changes.
	/// </summary>
	public virtual void UpdateStatus()
	{
		if(StageBonusGeneralLogic.IsLocked(_stageID))
		{
			_status = StageBonusGeneralLogic.StateLocked;
			CommonMenuUIData.SetTextById(transform.Find("GetButton/ButtonText"), STAGE_BONUS_LOCK_TEXT_ID, CommonMenuUIData.ColorWhite, true);
			_getButton.ApplyHighlightShader();
		}
		else if(StageBonusGeneralLogic.IsOpen(_stageID))
		{
			_status = StageBonusGeneralLogic.StateOpen;
			CommonMenuUIData.SetTextById(transform.Find("GetButton/ButtonText"), STAGE_BONUS_UNLOCK_TEXT_ID, CommonMenuUIData.ColorWhite, true);
			_getButton.ApplyTransparentShader();
		}
		else if(StageBonusGeneralLogic.IsCleared(_stageID))
		{
			_status = StageBonusGeneralLogic.StateCleared;
			CommonMenuUIData.SetTextById(transform.Find("GetButton/ButtonText"), STAGE_BONUS_FINISH_TEXT_ID, CommonMenuUIData.ColorWhite, true);
			_getButton.ApplyHighlightShader();
		}
	}
}
