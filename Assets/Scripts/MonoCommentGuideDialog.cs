/*
 * Shows a dialog asking the player to write a store review, with a reward amount inserted into the
 * localized text. Awake fills every label and wraps the two child buttons. Update passes input to
 * those buttons only while the dialog is active and no object tagged as a connection, error,
 * exception-alert or quit-confirm dialog exists. OK reports the review to the server, opens the
 * review page and closes the dialog; Cancel only closes it.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using CompilerGenerated;

[System.Serializable]
public class MonoCommentGuideDialog : MonoDialogBase
{
	private GeneralShortFunctionButton _okButton;
	private GeneralShortFunctionButton _cancelButton;
	private Boo.Lang.ICallable _okcallback;
	private Boo.Lang.ICallable _cancelcallback;
	public MonoCommentGuideDialog()
	{
	}

	public override void Awake()
	{
		base.Awake();
		// The localized text may hold the token "#1". Replace swaps every occurrence for the
		// reward amount, so a text "Earn #1" with a reward of 50 becomes "Earn 50". Text without
		// the token is shown unchanged.
		var priceText=LocalizationGeneralLogicData.GetText((int)(10297));
		var pricePattern=new Regex("#1");
		if (pricePattern.IsMatch(priceText))
		{
			priceText = pricePattern.Replace(priceText,PriceData.GetCommentGuideHcReward().ToString());
		}

		var title=LocalizationGeneralLogicData.GetText((int)(10295));
		var desp1=LocalizationGeneralLogicData.GetText((int)(10296));
		var okBtnText=LocalizationGeneralLogicData.GetText((int)(10298));
		var cancelBtnText=LocalizationGeneralLogicData.GetText((int)(10299));
		CommonMenuUIData.SetTextWithFont(transform.Find("TitleText"), title, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextWithFont(transform.Find("Desp1Text"), desp1, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextWithFont(transform.Find("Desp2Text"), priceText, CommonMenuUIData.ColorGrayMedium, true);
		// Both buttons must exist before the first active Update, because Update calls
		// ProcessInput on them without a null check.
		_okButton = new GeneralShortFunctionButton(transform.Find("OkButton"),new ButtonCallback(OKCallBack));
		CommonMenuUIData.SetTextWithFont(transform.Find("OkButton/ButtonText"), okBtnText, CommonMenuUIData.ColorWhite, true);
		_cancelButton = new GeneralShortFunctionButton(transform.Find("CancelButton"), new ButtonCallback(CancelCallBack));
		CommonMenuUIData.SetTextWithFont(transform.Find("CancelButton/ButtonText"), cancelBtnText, CommonMenuUIData.ColorWhite, true);
	}

	public override void Update()
	{
		base.Update();
		// While any of these tagged dialogs is present, this dialog ignores input, so only the
		// dialog on top reacts.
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

	public virtual void OKCallBack()
	{
		// The packet is sent before the review page opens and the dialog is destroyed.
		var a=new AppStoreCommentWritePacket(1);
        var b=MonoNetworkManagerV2.GetInstance().SendPack(a);
		SPGeneralLogic.OpenReviewPage();
		Destroy();
	}

	public virtual void CancelCallBack()
	{
		Destroy();
	}

	
	public override void Destroy()
	{
		base.Destroy();
	}
}
