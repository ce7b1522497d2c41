/*
 * Shows a configurable dialog whose texts and buttons are chosen by localization IDs. An ID of 0
 * hides the matching element by scaling it to zero. A "#1" in the description is replaced with the
 * current equipment capacity, and in the point text with the expand price. The OK and Cancel
 * buttons exist only for non-zero IDs; each runs its callback and then closes the dialog.
 */
using System;
using UnityEngine;
using Boo.Lang;
using System.Text.RegularExpressions;
public class MonoExpandPackDialog : MonoDialogBase {
	private GeneralDialogFunctionButton _okButton;
	private GeneralDialogFunctionButton _cancleButton;
	
	private ICallable _callBackFunction;
	private ICallable _cancleBackFunction;

	/// <summary>
	/// X used for the Cancel button when OK is shown. When OK is hidden, Cancel is centered at x 0.
	/// </summary>
	private float LEFT_BUTTON_X = -102;

	public override void Awake() {
		base.Awake();
	}

	public override void Start() {
		base.Start();
	}
	
	/// <summary>
	/// Must be called before the buttons respond, because Update skips buttons that were never
	/// created.
	/// </summary>
	public virtual void Init(int titleID, int contentID, int pointID, int warnID, int buttonID, ICallable callback, int cancleID, ICallable cancleCallback, bool longWarn) {
		CommonMenuUIData.SetTextById(transform.Find("TitleText"), titleID, CommonMenuUIData.ColorGrayMedium, true);
		string content;
		if (contentID != 0) {
			content = LocalizationGeneralLogicData.GetText(contentID);
			// For example, with capacity 300, "has #1 slots" becomes "has 300 slots".
			Regex regex = new Regex("#1");
			if (regex.IsMatch(content))
				content = regex.Replace(content, "" + EquipmentGeneralLogic.GetCapacity());
			CommonMenuUIData.SetTextWithFont(transform.Find("DespText"), content, CommonMenuUIData.ColorGrayMedium, true);
		} else	transform.Find("DespText").localScale = Vector3.zero;

		string point;
		if (pointID != 0) {
			point = LocalizationGeneralLogicData.GetText(pointID);
			Regex regex = new Regex("#1");
			if (regex.IsMatch(point))
				point = regex.Replace(point, "" +  PriceData.GetExpandPackPrice());
			CommonMenuUIData.SetTextWithFont(transform.Find("PointText"), point, CommonMenuUIData.ColorGrayMedium, true);
		} else 	transform.Find("PointText").localScale = Vector3.zero;

		if (warnID != 0)
			CommonMenuUIData.SetTextById(transform.Find("WarningText"), warnID, CommonMenuUIData.ColorOrange, true);
		else
			transform.Find("WarningText").localScale = Vector3.zero;

		
		// Raises the warning text by 40 units.
		if (longWarn) {
			float x = transform.Find("WarningText").localPosition.y + 40;
			Vector3 v = transform.Find("WarningText").localPosition;
			v.y = x;
			transform.Find("WarningText").localPosition= v;
		}

		// OK is built only for a non-zero ID. Cancel is then moved to LEFT_BUTTON_X; otherwise it
		// is centered.
		if (buttonID != 0) {
			_okButton = new GeneralDialogFunctionButton(transform.Find("OkButton"), new CompilerGenerated.ButtonCallback(CallBack));
			CommonMenuUIData.SetTextById(transform.Find("OkButton/DialogButtonText"), buttonID, CommonMenuUIData.ColorWhite, true);
			float y = LEFT_BUTTON_X;
			Vector3 z = transform.Find("CancleButton").position;
			z.x = y;
			transform.Find("CancleButton").position= z;
		} else { 
			transform.Find("OkButton").localScale = Vector3.zero;
			float y = 0;
			Vector3 z = transform.Find("CancleButton").position;
			z.x = y;
			transform.Find("CancleButton").position= z;
		}
		
		if (cancleID != 0) {
			_cancleButton = new GeneralDialogFunctionButton(transform.Find("CancleButton"), new CompilerGenerated.ButtonCallback(CancleCallBack));
			CommonMenuUIData.SetTextById(transform.Find("CancleButton/DialogButtonText"), cancleID, CommonMenuUIData.ColorWhite, true);
		} else transform.Find("CancleButton").localScale = Vector3.zero;
		
		_callBackFunction = callback;
		_cancleBackFunction = cancleCallback;
	}

	public override void Update() {
		base.Update();
		
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null)
			return;
		
		// A button stays null when its ID was 0, so it is skipped here.
		if (_okButton != null)
			if (IsActive()) _okButton.ProcessInput();
		
		if (_cancleButton != null && IsActive())    _cancleButton.ProcessInput();
	}

	
	/// <summary>
	/// The callback runs first, then the dialog closes.
	/// </summary>
	public virtual void CallBack() {
		if (_callBackFunction != null)
			_callBackFunction.Call(new object[0]);
		Destroy();
	}

	public virtual void CancleCallBack() {
		if (_cancleBackFunction != null)
			_cancleBackFunction.Call(new object[0]);
		Destroy();
	}
	
	
	public override void Destroy() {
		base.Destroy();
	}
	
}
