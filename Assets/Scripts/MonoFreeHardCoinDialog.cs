/*
 * Shows a dialog with the player's pending ad points, an OK button that requests their exchange, a
 * cancel button and one box button per ad wall. Awake fills the localized texts, builds the
 * buttons, hides unused box slots, runs the base Awake and then sends pending receipts and asks
 * each ad plugin for its score. While the dialog is active, Update polls every button and rewrites
 * the points text each frame, so new pending points appear without reopening the dialog.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;
using CompilerGenerated;

[Serializable]
public class MonoFreeHardCoinDialog : MonoDialogBase
{
	public MonoFreeHardCoinDialog()
	{
	}

	private GeneralShortFunctionButton _okButton;

	private GeneralShortFunctionButton _cancelButton;

	private BoxButton[] _boxButtons;

	[NonSerialized]
	private static int titleTextID = 10196;

	[NonSerialized]
	private static int despTextID = 10193;

	[NonSerialized]
	private static int scoreTextID = 10195;

	[NonSerialized]
	private static int okTextID = 10197;

	public override void Awake()
	{
		CommonMenuUIData.SetTextById(this.transform.Find("TitleText"), titleTextID, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(this.transform.Find("DespText"), despTextID, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(this.transform.Find("OkButton/DialogButtonText"), okTextID, CommonMenuUIData.ColorWhite, true);
		CommonMenuUIData.SetTextById(this.transform.Find("CancelButton/DialogButtonText"), CommonMenuUIData.TextId10040, CommonMenuUIData.ColorWhite, true);

		string text = LocalizationGeneralLogicData.GetText(scoreTextID);
		Regex re = null;
		// The #1 placeholder in the localized text is replaced by the pending points; for example
		// "#1 coins" with 150 points reads "150 coins".
		re = new Regex("#1");
		if (re.IsMatch(text))
		{
			text = re.Replace(text, AdPointsGeneralLogicV2.GetPendingPoints() + string.Empty);
		}
		CommonMenuUIData.SetTextWithFont(this.transform.Find("HardCoinText"), text, CommonMenuUIData.ColorOrange, true);

		_okButton = new GeneralShortFunctionButton(this.transform.Find("OkButton"), new ButtonCallback(this.OkCallBack));
		_cancelButton = new GeneralShortFunctionButton(this.transform.Find("CancelButton"), new ButtonCallback(this.CancelCallBack));

		// The array length is read once here while Update loops to GetAdwallCount again, so both
		// depend on that value staying the same while the dialog lives.
		_boxButtons = new BoxButton[GetAdwallCount()];
		for (int count = 0; count < GetAdwallCount(); count++)
		{
			_boxButtons[count] = new BoxButton(this.transform.Find("BoxButton" + (count + 1)), count + 1);
		}
		// The layout holds three box slots; those from the count up to the third are scaled to
		// zero, so a count of 2 wires boxes 1 and 2 and hides box 3.
		for (int count = GetAdwallCount(); count < 3; count++)
		{
			Transform boxButton = this.transform.Find("BoxButton" + (count + 1));
			boxButton.localScale = Vector3.zero;
		}
		base.Awake();

		AdPointsGeneralLogicV2.SendPendingReceipts();
		QueryAdPluginScores();
	}

	private void QueryAdPluginScores()
	{
		// Each plugin is looked up by its exact name, created from its asset when absent, and
		// asked for its score only when the lookup finds it.
		if (GlobalVars.IsRetryEnabled)
		{
			if (SPGeneralLogic.IsSpQueryable())
			{
				if (UnityEngine.GameObject.Find("ImmobPlugin") == null)
				{
					UnityEngine.Object autoImobPlugin = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("AdPlugins/ImmobPlugin") as GameObject);
				}
				if (UnityEngine.GameObject.Find("ImmobPlugin") != null)
				{
					((MonoImmobPlugin)UnityEngine.GameObject.Find("ImmobPlugin").GetComponent(typeof(MonoImmobPlugin))).ScoreQuery();
				}
				if (UnityEngine.GameObject.Find("DianruPlugin") == null)
				{
					UnityEngine.Object autoImobPlugin = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("AdPlugins/DianruPlugin") as GameObject);
				}
				if (UnityEngine.GameObject.Find("DianruPlugin") != null)
				{
					((MonoDianruPlugin)UnityEngine.GameObject.Find("DianruPlugin").GetComponent(typeof(MonoDianruPlugin))).ScoreQuery();
				}
				if (UnityEngine.GameObject.Find("DomobPlugin") == null)
				{
					UnityEngine.Object autoImobPlugin = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("AdPlugins/DomobPlugin") as GameObject);
				}
				if (UnityEngine.GameObject.Find("DomobPlugin") != null)
				{
					((MonoDomobPlugin)UnityEngine.GameObject.Find("DomobPlugin").GetComponent(typeof(MonoDomobPlugin))).ScoreQuery();
				}
			}
		}
		if (GlobalVars.IsTutorialEnabled)
		{
			if (SPGeneralLogic.IsSpQueryable())
			{
			}
		}
	}

	public override void Start()
	{
		base.Start();
	}

	public override void Update()
	{
		base.Update();
		if (IsActive())
		{
			_okButton.ProcessInput();
			_cancelButton.ProcessInput();

			for (int count = 0; count < GetAdwallCount(); count++)
			{
				_boxButtons[count].ProcessInput();
			}

			string text = LocalizationGeneralLogicData.GetText(scoreTextID);
			Regex re = null;
			re = new Regex("#1");
			if (re.IsMatch(text))
			{
				text = re.Replace(text, AdPointsGeneralLogicV2.GetPendingPoints() + string.Empty);
			}
			CommonMenuUIData.SetTextWithFont(this.transform.Find("HardCoinText"), text, CommonMenuUIData.ColorOrange, true);
		}
	}

	public override void Destroy()
	{
		base.Destroy();
	}

	public virtual void OkCallBack()
	{
		// OK only sends the exchange request; the dialog stays open and its points text follows
		// the pending value each frame.
		RequestStatusManager.SendExchangeAdPoints();
	}

	public virtual void CancelCallBack()
	{
		Destroy();
	}

	public virtual int GetAdwallCount()
	{
		// ProtocolVersion and ClientModeA supply the box count for the two modes; with neither
		// flag set there are no box buttons.
		if (GlobalVars.IsRetryEnabled)
		{
			return GlobalVars.ProtocolVersion;
		}
		if (GlobalVars.IsTutorialEnabled)
		{
			return GlobalVars.ClientModeA;
		}
		return 0;
	}
}
