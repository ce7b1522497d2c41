/*
 * Shows a help dialog that scales in from zero and fills its title, content and button labels from
 * localized text. It offers a change-world-line button and a return button. The change button is
 * disabled unless the world tier is positive and the feature is enabled. Pressing it opens a
 * single confirmation dialog, whose confirm destroys this dialog and asks the map page manager to
 * load line selection.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MonoInsideWorldHelperDialog : MonoBehaviour
{
    [NonSerialized]
    private static int HELPER_TITLE_TEXT_ID = 10875;
    [NonSerialized]
    private static int HELPER_CONTENT_TEXT_ID = 10869;
    [NonSerialized]
    private static int CHANGE_WORLD_LINE_BUTTON_TEXT_ID = 10870;

    public UILabel _labelTitle;
    public UIMultiLineLabel _labelContent;
    public GameObject _buttonChangeWorldLine;
    public GameObject _buttonReturn;
    public float _tweenDuration;

	[NonSerialized]
	private static int OK_TEXT_ID = 10012;
	[NonSerialized]
	private static int YES_TEXT_ID = 10054;
	[NonSerialized]
	private static int REALLY_WANT_CHANGE_WORLD_LINE_TEXT_ID = 10916;
	[NonSerialized]
	private static int YOU_DONT_HAVE_ENOUGH_COIN_TEXT_ID = 10006;
	[NonSerialized]
	private static int COIN_TEXT_ID = 10012;

    public virtual void Start()
    {
        UIEventListener.Get(_buttonChangeWorldLine).onClick = ChangeWorldLine;
        // Return calls this class's Destroy(), so closing plays the shrink tween instead of
        // removing the object at once.
        UIEventListener.Get(_buttonReturn).onClick = (GameObject go) => { Destroy(); };

        _labelTitle.text = LocalizationGeneralLogicData.GetText(HELPER_TITLE_TEXT_ID);
        _labelContent._text = LocalizationGeneralLogicData.GetColoredText(HELPER_CONTENT_TEXT_ID);
        ((UILabel)_buttonChangeWorldLine.transform.Find("Label").GetComponent(typeof(UILabel))).text = LocalizationGeneralLogicData.GetText(CHANGE_WORLD_LINE_BUTTON_TEXT_ID);
        ((UILabel)_buttonReturn.transform.Find("Label").GetComponent(typeof(UILabel))).text = LocalizationGeneralLogicData.GetText(OK_TEXT_ID);

        if (InsideWorldGeneralLogic.GetWorldTier() <= 0 || !InsideWorldGeneralLogic.IsEnabled())
			((UIImageButton) _buttonChangeWorldLine.GetComponent(typeof(UIImageButton))).isEnabled = false;

		// Begin is given zero as its target, and from/to are then overwritten so the dialog grows
		// from 0 to 1. The scale is set to zero right away so the dialog does not appear at full
		// size before the tween's first step.
		TweenScale ts = TweenScale.Begin(this.gameObject, _tweenDuration, Vector3.zero);
		ts.from = Vector3.zero;
		ts.to = Vector3.one;
		transform.localScale = Vector3.zero;
    }

    public virtual void ChangeWorldLine(GameObject go)
    {
        // The confirmation dialog is found by the name it receives after Init, so repeated presses
        // while it is open create no second dialog.
        if (GameObject.Find("ChangeWorldLineAlertDialog") == null)
        {
            GameObject dialog = NGUIToolsEX.InstantiateUI( "MenusV2/General/GeneralDoubleButtonDialogV3");
			((MonoGeneralDoubleButtonDialogV3) dialog.GetComponent(typeof(MonoGeneralDoubleButtonDialogV3))).Init(
				LocalizationGeneralLogicData.GetText(YES_TEXT_ID),
                LocalizationGeneralLogicData.GetText(REALLY_WANT_CHANGE_WORLD_LINE_TEXT_ID), 
                new CompilerGenerated.ButtonCallback(StartChangeWorldLine));
			dialog.name = "ChangeWorldLineAlertDialog";
        }
    }

    public virtual void Destroy()
    {
		TweenScale ts = TweenScale.Begin(this.gameObject, _tweenDuration, Vector3.zero);
		ts.from = Vector3.one;
		ts.to = Vector3.zero;
		
		// Removal waits the tween duration plus 0.1 s so the shrink can finish first.
		Destroy(this.gameObject, _tweenDuration + 0.1f);
    }

    public virtual void StartChangeWorldLine()
    {
        // Unlike Destroy(), this removes the dialog at once with no tween; if no MapPageManager
        // exists, nothing else happens.
        Destroy(this.gameObject);

        if (GameObject.Find("MapPageManager") != null)
            ((MonoMapPageManager)GameObject.Find("MapPageManager").GetComponent(typeof(MonoMapPageManager))).LoadSelectInsideWorldLineManager();
    }
}
