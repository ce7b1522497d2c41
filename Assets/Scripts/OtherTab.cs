/*
 * Drives the fifth main menu tab. It keeps a count badge for emblem items and, as the tab is
 * shown, hidden and closed, creates and removes the pages that belong to it. RefreshAttentionMark
 * hides or fills the badge from EmblemGeneralLogic. OnShow plays a sound through the main menu's
 * audio manager and opens the top button bar, OnHide removes that bar, and OnClose tears down each
 * page or dialog in its list that is still in the scene.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class OtherTab : SingleTabBase
{
	public OtherTab(Transform buttonUp, Transform buttonDown, int width, int height, int index, TabManagerBase tabManager)
		: base(buttonUp, buttonDown, width, height, index, tabManager)
	{
		// The badge starts hidden at zero scale until RefreshAttentionMark runs.
		_buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.zero;
	}

	public override void RefreshAttentionMark()
	{
		base.RefreshAttentionMark();
		// With 0 items the badge is hidden. Otherwise it is scaled back up and shows the count, or
		// N from 10 upward, so 7 reads 7 and 12 reads N.
		int num = EmblemGeneralLogic.CountAvailableItems();
		if (num == 0)
		{
			_buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.zero;
			return;
		}
		_buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.one;
		_buttonUp.parent.Find("AttentionMark/AttentionBG").localScale = Vector3.one;
		CommonMenuUIData.SetTextWithFont(_buttonUp.parent.Find("AttentionMark/AttentionText"), (num >= 10) ? "N" : RuntimeServices.op_Addition(string.Empty, num), CommonMenuUIData.ColorGrayMedium, false);
	}

	protected override void OnShow()
	{
		// The sound plays only if an object tagged MainMenuTab exists to supply the audio manager.
		if ((bool)GameObject.FindWithTag("MainMenuTab"))
		{
			((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
		}
		// Any open web view notice is destroyed when this tab is shown.
		if ((bool)GameObject.FindWithTag("WebViewNotice"))
		{
			UnityEngine.Object.Destroy(GameObject.FindWithTag("WebViewNotice"));
		}
		// The top button manager is made only once and named, so the Find in OnHide and later
		// calls here can locate it.
		if (GameObject.Find("OtherTopBtnManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/OtherTopBtnManager")).name = "OtherTopBtnManager";
		}
	}

	protected override void OnHide()
	{
		// Removed through the manager's own Destroy method, and only if it is present.
		if ((bool)GameObject.Find("OtherTopBtnManager"))
		{
			((MonoOtherTopButtonManager)GameObject.Find("OtherTopBtnManager").GetComponent(typeof(MonoOtherTopButtonManager))).Destroy();
		}
	}

	protected override void OnClose()
	{
		// Each page is looked up the way the rest of the code names it, some by tag and some by
		// object name, and destroyed only if present. Closing the tab with none of them open does
		// nothing.
		if ((bool)GameObject.FindWithTag("EquipmentBoxPageManager"))
		{
			((MonoEquipmentBoxPageManager)GameObject.FindWithTag("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Destroy();
		}
		if ((bool)GameObject.FindWithTag("EquipmentDetailPageManager"))
		{
			((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).Destroy();
		}
		if ((bool)GameObject.Find("ModifyNickNamePageManager"))
		{
			((MonoModifyNickNamePageManager)GameObject.Find("ModifyNickNamePageManager").GetComponent(typeof(MonoModifyNickNamePageManager))).Destroy();
		}
		if ((bool)GameObject.Find("ViewEmblemDetailDialog"))
		{
			((MonoViewEmblemDetailDialog)GameObject.Find("ViewEmblemDetailDialog").GetComponent(typeof(MonoViewEmblemDetailDialog))).Destroy();
		}
		if ((bool)GameObject.Find("EmblemBoxPageManager"))
		{
			((MonoEmblemBoxPageManager)GameObject.Find("EmblemBoxPageManager").GetComponent(typeof(MonoEmblemBoxPageManager))).Destroy();
		}
		if ((bool)GameObject.Find("SetupPageManager"))
		{
			((MonoSetupPageManager)GameObject.Find("SetupPageManager").GetComponent(typeof(MonoSetupPageManager))).Destroy();
		}
		if ((bool)GameObject.Find("AccountPageManager"))
		{
			((MonoAccountPageManager)GameObject.Find("AccountPageManager").GetComponent(typeof(MonoAccountPageManager))).Destroy();
		}
		if ((bool)GameObject.FindWithTag("BindAccountDialog"))
		{
			((MonoBindAccountDialog)GameObject.FindWithTag("BindAccountDialog").GetComponent(typeof(MonoBindAccountDialog))).Destroy();
		}
		if ((bool)GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			((MonoDialogBase)GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoDialogBase))).Destroy();
		}
		if ((bool)GameObject.FindWithTag("GeneralDoubleButtonDialog"))
		{
			((MonoDialogBase)GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoDialogBase))).Destroy();
		}
		if ((bool)GameObject.Find("HelpPageManager"))
		{
			((MonoHelpPageManager)GameObject.Find("HelpPageManager").GetComponent(typeof(MonoHelpPageManager))).Destroy();
		}
		if ((bool)GameObject.FindWithTag("BonusPageManager"))
		{
			((MonoBonusPageManager)GameObject.FindWithTag("BonusPageManager").GetComponent(typeof(MonoBonusPageManager))).Destroy();
		}
		if ((bool)GameObject.FindWithTag("2144BindAccountDialog"))
		{
			((Mono2144BindAccountDialog)GameObject.FindWithTag("2144BindAccountDialog").GetComponent(typeof(Mono2144BindAccountDialog))).Destroy();
		}
		if ((bool)GameObject.FindWithTag("BindPhoneNumDialog"))
		{
			((MonoBindPhoneNumDialog)GameObject.FindWithTag("BindPhoneNumDialog").GetComponent(typeof(MonoBindPhoneNumDialog))).Destroy();
		}
		if ((bool)GameObject.FindWithTag("VIPDetailPageManager"))
		{
			((MonoVIPDetailPageManager)GameObject.FindWithTag("VIPDetailPageManager").GetComponent(typeof(MonoVIPDetailPageManager))).Destroy();
		}
		if ((bool)GameObject.FindWithTag("StaminaRetriveDialog"))
		{
			((MonoStaminaRetriveDialog)GameObject.FindWithTag("StaminaRetriveDialog").GetComponent(typeof(MonoStaminaRetriveDialog))).Destroy();
		}
		if ((bool)GameObject.Find("StoreItemBoxPageManager"))
		{
			((MonoStoreItemBoxPageManager)GameObject.Find("StoreItemBoxPageManager").GetComponent(typeof(MonoStoreItemBoxPageManager))).Destroy();
		}
	}
}
