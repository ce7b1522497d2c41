/*
 * Drives the map tab. OnShow creates the map page once, starts it in normal, inside-world or
 * special mode according to MapGeneralLogicV2, then lets a pending story play; OnHide destroys the
 * page. OnClose destroys every level, friend, equipment, ranking, world and dialog page still
 * open. It hides the GeneralFG overlay when a prompt page was among those destroyed, and it ends
 * by calling the equipment change sender. The constructor hides the tab's attention mark.
 */
using System;
using Boo.Lang;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class MapTab : SingleTabBase {
	public MapTab(Transform button1, Transform button2, int buttonX, int buttonY, int tabIndex, TabManagerBase tabManager) : base(button1, button2, buttonX, buttonY, tabIndex, tabManager) {
		// The mark is scaled to zero at construction, and this class never restores it.
		_buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.zero;
	}

	protected override void OnShow() {
		if (GameObject.FindWithTag("MainMenuTab")) {
			(GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
		}
		if (GameObject.FindWithTag("WebViewNotice")) {
			Object.Destroy(GameObject.FindWithTag("WebViewNotice"));
		}

		// This check and the Init calls both find the page by tag, so the prefab must carry the
		// tag. Creation, Init and the story attempt happen only when no page exists yet.
		if (GameObject.FindWithTag("MapPageManager") == null) {
			var obj = Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/MapPageManager"));
			// The rename drops the "(Clone)" suffix that Instantiate adds.
			obj.name = "MapPageManager";
			// Normal mode is tested first, then inside-world mode, and anything else opens the
			// special map. If both tests were true, the normal map would win.
			if (MapGeneralLogicV2.IsNormalMode()) {
				(GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)) as MonoMapPageManager).Init(MonoMapPageManager.FROM_TOP_TO_NORMAL_MAP);
			} else if (MapGeneralLogicV2.IsInsideWorldMode()) {
				(GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)) as MonoMapPageManager).Init(MonoMapPageManager.FROM_TOP_TO_INSIDE_WORLD_MAP);
			} else {
				(GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)) as MonoMapPageManager).Init(MonoMapPageManager.FROM_TOP_TO_SPECIAL_MAP);
			}
			// A story waiting for the stage now shown plays over the map; the tabs wait for it.
			StoryGeneralLogic.TryPlayPendingStory();
		}
	}
	/// <summary>
	/// Hiding removes only the map page; the level and dialog pages stay until OnClose.
	/// </summary>
	protected override void OnHide() {
		if (GameObject.FindWithTag("MapPageManager")) {
			(GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)) as MonoMapPageManager).Destroy();
		}
	}
	protected override void OnClose() {
		// hasPrompt records whether any of six pages was destroyed: level detail, level end,
		// friend box, friend detail dialog, friend detail or equipment detail.
		var hasPrompt = false;		
		// Pages are torn down one by one, each only if found. Closing with nothing open changes
		// nothing except the final equipment call.
		if (GameObject.FindWithTag("GeneralSingleButtonDialog")) {
			(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoDialogBase)) as MonoDialogBase).Destroy();
		}
		if (GameObject.FindWithTag("GeneralDoubleButtonDialog")) {
			(GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoDialogBase)) as MonoDialogBase).Destroy();
		}
		if (GameObject.FindWithTag("LevelDetailPageManager")) {
			(GameObject.FindWithTag("LevelDetailPageManager").GetComponent(typeof(MonoLevelDetailPageManager)) as MonoLevelDetailPageManager).Destroy();
			hasPrompt = true;
		}
		if (GameObject.FindWithTag("LevelEndPageManager")) {
			(GameObject.FindWithTag("LevelEndPageManager").GetComponent(typeof(MonoLevelEndPageManager)) as MonoLevelEndPageManager).Destroy();
			hasPrompt = true;
		}
		if (GameObject.FindWithTag("FriendBoxPageManager")) {
			(GameObject.FindWithTag("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager)) as MonoFriendBoxPageManager).Destroy();
			hasPrompt = true;
		}
		if (GameObject.FindWithTag("ViewFriendDetailDialog")) {
			(GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog)) as MonoViewFriendDetailDialog).Destroy();
			hasPrompt = true;
		}
		if (GameObject.FindWithTag("FriendDetailPageManager")) {
			(GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager)) as MonoFriendDetailPageManager).Destroy();
			hasPrompt = true;
		}
		if (GameObject.FindWithTag("EquipmentDetailPageManager")) {
			(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).Destroy();
			hasPrompt = true;
		}
		// The stamina, box-full, comment, quit and bonus pages below are destroyed without setting
		// hasPrompt.
		if (GameObject.FindWithTag("ChargeStaminaPageManager")) {
			(GameObject.FindWithTag("ChargeStaminaPageManager").GetComponent(typeof(MonoChargeStaminaPageManager)) as MonoChargeStaminaPageManager).Destroy();
		}
		if (GameObject.FindWithTag("EquipmentBoxFullDialog")) {
			(GameObject.FindWithTag("EquipmentBoxFullDialog").GetComponent(typeof(MonoEquipmentBoxFullDialog)) as MonoEquipmentBoxFullDialog).Destroy();
		}
		if (GameObject.FindWithTag("CommentGuideDialog")) {
			(GameObject.FindWithTag("CommentGuideDialog").GetComponent(typeof(MonoCommentGuideDialog)) as MonoCommentGuideDialog).Destroy();
		}
		if (GameObject.FindWithTag("QuitConfirmDialog")) {
			(GameObject.FindWithTag("QuitConfirmDialog").GetComponent(typeof(MonoQuitConfirmDialog)) as MonoQuitConfirmDialog).Destroy();
		}
		if (GameObject.FindWithTag("StageBonusPageManager")) {
			(GameObject.FindWithTag("StageBonusPageManager").GetComponent(typeof(MonoStageBonusPageManager)) as MonoStageBonusPageManager).Destroy();
		}
		// GeneralFG is hidden only after a prompt page was removed. With just LevelEndPageManager
		// open it is scaled to zero; with just QuitConfirmDialog open it is left as it was. Pages
		// destroyed after this check never affect it.
		if (hasPrompt) {
			if (GameObject.Find("GeneralFG")) {
				GameObject.Find("GeneralFG").transform.localScale = Vector3.zero;
			}
		}
		// The ranking, world boss, player, emblem and inside-world pages follow, and none of them
		// touch GeneralFG.
		if (GameObject.Find("InfiniteLevelFailedDialog")) {
			(GameObject.Find("InfiniteLevelFailedDialog").GetComponent(typeof(MonoInfiniteLevelFailedDialog)) as MonoInfiniteLevelFailedDialog).Destroy();
		}
		if (GameObject.FindWithTag("TaskAchiBoxPageMenuBar")) {
			(GameObject.FindWithTag("TaskAchiBoxPageMenuBar").GetComponent(typeof(MonoTaskAchiBoxPageMenuBar)) as MonoTaskAchiBoxPageMenuBar).Destroy();
		}
		if (GameObject.FindWithTag("CommunityRankBoxPageMenuBar")) {
			(GameObject.FindWithTag("CommunityRankBoxPageMenuBar").GetComponent(typeof(MonoCommunityRankBoxPageMenuBar)) as MonoCommunityRankBoxPageMenuBar).Destroy();
		}
		if (GameObject.Find("WorldBossRankMenuBar")) {
			(GameObject.Find("WorldBossRankMenuBar").GetComponent(typeof(MonoWorldBossRankMenuBar)) as MonoWorldBossRankMenuBar).Destroy();
		}
		if (GameObject.Find("WorldBossExchangePageManager")) {
			(GameObject.Find("WorldBossExchangePageManager").GetComponent(typeof(MonoWorldBossExchangePageManager)) as MonoWorldBossExchangePageManager).Destroy();
		}
		if (GameObject.Find("ViewPlayerDetailDialog")) {
			(GameObject.Find("ViewPlayerDetailDialog").GetComponent(typeof(MonoViewPlayerDetailDialog)) as MonoViewPlayerDetailDialog).Destroy();
		}
		if (GameObject.Find("ViewEmblemDetailDialog")) {
			(GameObject.Find("ViewEmblemDetailDialog").GetComponent(typeof(MonoViewEmblemDetailDialog)) as MonoViewEmblemDetailDialog).Destroy();
		}
		if (GameObject.FindWithTag("SelectWorldLineManager")) {
			(GameObject.FindWithTag("SelectWorldLineManager").GetComponent(typeof(MonoSelectWorldLineManager)) as MonoSelectWorldLineManager).Destroy();
		}
		if (GameObject.Find("InsideWorldExchangePageManager")) {
			(GameObject.Find("InsideWorldExchangePageManager").GetComponent(typeof(MonoInsideWorldExchangePageManager)) as MonoInsideWorldExchangePageManager).Destroy();
		}
		if (GameObject.Find("InsideWorldRewardMenuBar")) {
			(GameObject.Find("InsideWorldRewardMenuBar").GetComponent(typeof(MonoInsideWorldRewardMenuBar)) as MonoInsideWorldRewardMenuBar).Destroy();
		}
		if (GameObject.Find("SelectRankRewardManager") != null) {
			(GameObject.Find("SelectRankRewardManager").GetComponent(typeof(MonoSelectRankRewardManager)) as MonoSelectRankRewardManager).Destroy();
		}
		if (GameObject.Find("InsideWorldRankMenuBar") != null) {
			(GameObject.Find("InsideWorldRankMenuBar").GetComponent(typeof(MonoInsideWorldRankMenuBar)) as MonoInsideWorldRankMenuBar).Destroy();
		}
		if (GameObject.FindWithTag("InsideWorldHelperDialog") != null) {
			(GameObject.FindWithTag("InsideWorldHelperDialog").GetComponent(typeof(MonoInsideWorldHelperDialog)) as MonoInsideWorldHelperDialog).Destroy();
		}

		// The equipment box and team edit pages are destroyed last, just before the equipment
		// change call.
		if (GameObject.FindWithTag("EquipmentBoxPageManager")) {
			(GameObject.FindWithTag("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager)) as MonoEquipmentBoxPageManager).Destroy();
		}
		if (GameObject.FindWithTag("EquipmentEditTeamPageManager")) {
			(GameObject.FindWithTag("EquipmentEditTeamPageManager").GetComponent(typeof(MonoEquipmentEditTeamPageManager)) as MonoEquipmentEditTeamPageManager).Destroy();
		}
		// This call runs on every close, after both equipment pages are gone, whether or not
		// either was open. Any condition for sending lies inside that method.
		MonoEquipmentEditTeamPageManager.SendEquipmentChangePacketIfNeeded();
	}
}
