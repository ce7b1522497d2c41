/*
 * Drives the machine tab. Its constructor hides the tab's attention mark. OnShow creates and
 * initialises the machine page and sends an egg-machine sync packet through the network manager,
 * and OnHide destroys that page. OnClose removes the machine animation, detail, pack and general
 * dialogs that are still open.
 */
using System;
using Boo.Lang;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class MachineTab : SingleTabBase {
	public MachineTab(Transform button1, Transform button2, int buttonX, int buttonY, int tabIndex, TabManagerBase tabManager) : base(button1, button2, buttonX, buttonY, tabIndex, tabManager) {
		// The mark is scaled to zero at construction, and nothing in this class shows it again.
		_buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.zero;
	}

	protected override void OnShow() {
		if (GameObject.FindWithTag("MainMenuTab")) {
			(GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
		}
		if (GameObject.FindWithTag("WebViewNotice")) {
			Object.Destroy(GameObject.FindWithTag("WebViewNotice"));
		}

		// Both this check and the Init call below find the page by tag, so the prefab must carry
		// the MachinePageManager tag.
		if (GameObject.FindWithTag("MachinePageManager") == null) {
			var obj = Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/MachinePageManager"));
			obj.name = "MachinePageManager";
			(GameObject.FindWithTag("MachinePageManager").GetComponent(typeof(MonoMachinePageManager)) as MonoMachinePageManager).Init();
			// The sync packet goes out only when the page is newly made, so showing the tab again
			// while the page still exists sends nothing.
			var packet = new SyncCustomEggMachinePacket();
			MonoNetworkManagerV2.GetInstance().SendPack(packet);
		}
	}
	protected override void OnHide() {
		// Hiding removes only the main page; the dialogs stay until OnClose.
		if (GameObject.FindWithTag("MachinePageManager")) {
			(GameObject.FindWithTag("MachinePageManager").GetComponent(typeof(MonoMachinePageManager)) as MonoMachinePageManager).Destroy();
		}
	}
	protected override void OnClose() {
		// Each object is destroyed through its component's Destroy method only if found; absent
		// ones are skipped.
		if (GameObject.FindWithTag("EggMachineAniPageManager")) {
			(GameObject.FindWithTag("EggMachineAniPageManager").GetComponent(typeof(MonoEggMachineAniPageManager)) as MonoEggMachineAniPageManager).Destroy();
		}
		if (GameObject.FindWithTag("EquipmentDetailPageManager")) {
			(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).Destroy();
		}
		if (GameObject.FindWithTag("RoleDetailPageManager")) {
			(GameObject.FindWithTag("RoleDetailPageManager").GetComponent(typeof(MonoRoleDetailPageManager)) as MonoRoleDetailPageManager).Destroy();
		}
		if (GameObject.FindWithTag("EquipmentBoxFullDialog")) {
			(GameObject.FindWithTag("EquipmentBoxFullDialog").GetComponent(typeof(MonoEquipmentBoxFullDialog)) as MonoEquipmentBoxFullDialog).Destroy();
		}
		if (GameObject.FindWithTag("MachineDialog")) {
			(GameObject.FindWithTag("MachineDialog").GetComponent(typeof(MonoMachineDialog)) as MonoMachineDialog).Destroy();
		}
		if (GameObject.Find("StoreItemBoxPageManager")) {
			(GameObject.Find("StoreItemBoxPageManager").GetComponent(typeof(MonoStoreItemBoxPageManager)) as MonoStoreItemBoxPageManager).Destroy();
		}
		if (GameObject.FindWithTag("ExpandPackPageManager")) {
			(GameObject.FindWithTag("ExpandPackPageManager").GetComponent(typeof(MonoExpandPackPageManager)) as MonoExpandPackPageManager).Destroy();
		}
		if (GameObject.Find("ExpandPackDialog")) {
			(GameObject.Find("ExpandPackDialog").GetComponent(typeof(MonoExpandPackDialog)) as MonoExpandPackDialog).Destroy();
		}
		if (GameObject.FindWithTag("GeneralSingleButtonDialog")) {
			(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoDialogBase)) as MonoDialogBase).Destroy();
		}
		if (GameObject.FindWithTag("GeneralDoubleButtonDialog")) {
			(GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoDialogBase)) as MonoDialogBase).Destroy();
		}
		if (GameObject.FindWithTag("StaminaRetriveDialog")) {
			(GameObject.FindWithTag("StaminaRetriveDialog").GetComponent(typeof(MonoStaminaRetriveDialog)) as MonoStaminaRetriveDialog).Destroy();
		}
	}
}
