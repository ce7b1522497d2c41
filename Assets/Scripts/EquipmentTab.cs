/*
 * Equipment menu tab that overrides the SingleTabBase hooks. RefreshAttentionMark updates a badge
 * next to the tab button using the count from EquipmentGeneralLogic. OnShow plays the click sound,
 * removes any notice web view and creates the top button bar if it is missing. OnHide removes that
 * bar again, and OnClose destroys any equipment-related page or dialog still in the scene. Every
 * object is looked up by tag or name at the moment of each call, so the class holds no fields of
 * its own. OnClose calls SendEquipmentChangePacketIfNeeded only after all the pages are gone.
 */
using UnityEngine;

[System.Serializable]
public class EquipmentTab : SingleTabBase
{
    /// <summary>
    /// Passes all arguments unchanged to SingleTabBase, which owns the up and down button
    /// transforms used below.
    /// </summary>
    public EquipmentTab(Transform buttonUp, Transform buttonDown, int width, int height, int index, TabManagerBase manager) : base(buttonUp, buttonDown, width, height, index, manager) { }

    public override void RefreshAttentionMark()
    {
        // The base refresh runs first. The badge is then found as a sibling of the up button, as
        // the child "AttentionMark" of that button's parent.
        base.RefreshAttentionMark();
        int count = EquipmentGeneralLogic.CountFlagged();
        // A count of zero hides the badge by scaling it to zero. Any other count scales it back to
        // one and rewrites its text.
        if (count == 0)
            ((Component)this._buttonUp.parent.Find("AttentionMark")).transform.localScale = Vector3.zero;
        else
        {
            ((Component)this._buttonUp.parent.Find("AttentionMark")).transform.localScale = Vector3.one;
            // Counts up to 9 are shown as digits and 10 or more as the letter "N", so any count
            // from 1 upward becomes one character. For example, 7 gives "7" and 12 gives "N".
            CommonMenuUIData.SetTextWithFont(this._buttonUp.parent.Find("AttentionMark/AttentionText"),
              count >= 10 ? "N" : Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, (object)count),
              CommonMenuUIData.ColorGrayMedium, false);
        }
    }

    protected override void OnShow()
    {
        // The sound plays only when an object tagged MainMenuTab exists. Otherwise the tab opens
        // silently.
        if ((bool)(Object)GameObject.FindWithTag("MainMenuTab"))
            ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)))
              .GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
        // FindWithTag returns a single object, so one WebViewNotice is destroyed per call if
        // present.
        if ((bool)(Object)GameObject.FindWithTag("WebViewNotice"))
            Object.Destroy((Object)GameObject.FindWithTag("WebViewNotice"));
        // The bar is created only when no object with this exact name exists. Renaming the clone,
        // which drops the suffix Unity adds on instantiation, is what lets this check and the
        // lookup in OnHide match it later.
        if ((Object)GameObject.Find("EquipmentTopBtnManager") == (Object)null)
            ((Object)Object
              .Instantiate(
                (Object)AssetBundleDataV2.LoadAsset(
                  "MenusV2/Equipment/EquipmentTopBtnManager"))).name = "EquipmentTopBtnManager";
    }

    protected override void OnHide()
    {
        // Undoes OnShow's creation by name. It calls the manager's own Destroy method rather than
        // Object.Destroy.
        if ((bool)(Object)GameObject.Find("EquipmentTopBtnManager"))
            ((MonoEquipmentTopButtonManager)GameObject.Find("EquipmentTopBtnManager")
              .GetComponent(typeof(MonoEquipmentTopButtonManager))).Destroy();
    }

    protected override void OnClose()
    {
        // Each block finds one object by tag or name and, if it is present, calls its component's
        // Destroy. The checks are independent, so any mix of open pages and dialogs is handled.
        if ((bool)(Object)GameObject.FindWithTag("EquipmentBoxPageManager"))
            ((MonoEquipmentBoxPageManager)GameObject.FindWithTag("EquipmentBoxPageManager")
              .GetComponent(typeof(MonoEquipmentBoxPageManager))).Destroy();
        if ((bool)(Object)GameObject.FindWithTag("RoleBoxPageManager"))
            ((MonoRoleBoxPageManager)GameObject.FindWithTag("RoleBoxPageManager")
              .GetComponent(typeof(MonoRoleBoxPageManager))).Destroy();
        if ((bool)(Object)GameObject.FindWithTag("EquipmentDetailPageManager"))
            ((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager")
              .GetComponent(typeof(MonoEquipmentDetailPageManager))).Destroy();
        if ((bool)(Object)GameObject.FindWithTag("EquipmentPowerUpPageManager"))
            ((MonoEquipmentPowerUpPageManager)GameObject.FindWithTag("EquipmentPowerUpPageManager")
              .GetComponent(typeof(MonoEquipmentPowerUpPageManager))).Destroy();
        // Called whether or not a power-up page was found, so the material list is reset on every
        // close.
        MonoEquipmentPowerUpPageManager.ResetMaterialList();
        // Looked up by name rather than tag, like StoreItemBoxPageManager and ExpandPackDialog.
        // These objects must carry exactly these names.
        if ((bool)(Object)GameObject.Find("EquipmentEvoUpPageManager"))
            ((MonoEquipmentEvoUpPageManager)GameObject.Find("EquipmentEvoUpPageManager")
              .GetComponent(typeof(MonoEquipmentEvoUpPageManager))).Destroy();
        if ((bool)(Object)GameObject.FindWithTag("EquipmentEditTeamPageManager"))
            ((MonoEquipmentEditTeamPageManager)GameObject.FindWithTag("EquipmentEditTeamPageManager")
              .GetComponent(typeof(MonoEquipmentEditTeamPageManager))).Destroy();
        if ((bool)(Object)GameObject.FindWithTag("EquipmentPowerUpAniManager"))
            ((MonoEquipmentPowerUpAniPageManager)GameObject.FindWithTag("EquipmentPowerUpAniManager")
              .GetComponent(typeof(MonoEquipmentPowerUpAniPageManager))).Destroy();
        if ((bool)(Object)GameObject.FindWithTag("EquipmentPowerUpResultPageManager"))
            ((MonoEquipmentPowerUpResultPageManager)GameObject.FindWithTag("EquipmentPowerUpResultPageManager")
              .GetComponent(typeof(MonoEquipmentPowerUpResultPageManager))).Destroy();
        if ((bool)(Object)GameObject.FindWithTag("EquipmentEvoUpAniManager"))
            ((MonoEquipmentEvoUpAniPageManager)GameObject.FindWithTag("EquipmentEvoUpAniManager")
              .GetComponent(typeof(MonoEquipmentEvoUpAniPageManager))).Destroy();
        if ((bool)(Object)GameObject.FindWithTag("SellEquipmentDialog"))
            ((MonoSellEquipmentDialog)GameObject.FindWithTag("SellEquipmentDialog")
              .GetComponent(typeof(MonoSellEquipmentDialog))).Destroy();
        if ((bool)(Object)GameObject.Find("StoreItemBoxPageManager"))
            ((MonoStoreItemBoxPageManager)GameObject.Find("StoreItemBoxPageManager")
              .GetComponent(typeof(MonoStoreItemBoxPageManager))).Destroy();
        if ((bool)(Object)GameObject.FindWithTag("ExpandPackPageManager"))
            ((MonoExpandPackPageManager)GameObject.FindWithTag("ExpandPackPageManager")
              .GetComponent(typeof(MonoExpandPackPageManager))).Destroy();
        if ((bool)(Object)GameObject.Find("ExpandPackDialog"))
            ((MonoExpandPackDialog)GameObject.Find("ExpandPackDialog")
              .GetComponent(typeof(MonoExpandPackDialog))).Destroy();
        // The three general dialog tags all resolve to a MonoDialogBase component.
        if ((bool)(Object)GameObject.FindWithTag("GeneralSingleButtonDialog"))
            ((MonoDialogBase)GameObject.FindWithTag("GeneralSingleButtonDialog")
              .GetComponent(typeof(MonoDialogBase))).Destroy();
        if ((bool)(Object)GameObject.FindWithTag("GeneralDoubleButtonDialog"))
            ((MonoDialogBase)GameObject.FindWithTag("GeneralDoubleButtonDialog")
              .GetComponent(typeof(MonoDialogBase))).Destroy();
        if ((bool)(Object)GameObject.FindWithTag("GeneralDoubleButtonDialogV2"))
            ((MonoDialogBase)GameObject.FindWithTag("GeneralDoubleButtonDialogV2")
              .GetComponent(typeof(MonoDialogBase))).Destroy();
        if ((bool)(Object)GameObject.FindWithTag("StaminaRetriveDialog"))
            ((MonoStaminaRetriveDialog)GameObject.FindWithTag("StaminaRetriveDialog")
              .GetComponent(typeof(MonoStaminaRetriveDialog))).Destroy();
        if ((bool)(Object)GameObject.FindWithTag("MaterialDropHintDialog"))
            ((MonoMaterialDropHintDialog)GameObject.FindWithTag("MaterialDropHintDialog")
              .GetComponent(typeof(MonoMaterialDropHintDialog))).Destroy();
        // Runs last, after every page and dialog has been torn down.
        MonoEquipmentEditTeamPageManager.SendEquipmentChangePacketIfNeeded();
    }
}
