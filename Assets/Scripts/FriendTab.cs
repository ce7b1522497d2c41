/*
 * Drives the friend tab of a tabbed menu as a subclass of SingleTabBase that overrides its
 * attention-mark refresh and its show, hide and close hooks. RefreshAttentionMark reads friend and
 * community counts from static logic classes and sets a badge found under the tab button's parent.
 * OnShow plays the tab sound, removes any web notice and creates the friend top-button manager
 * once. OnHide destroys that manager, and OnClose destroys the friend, community, badge and
 * general pages or dialogs still found in the scene.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class FriendTab : SingleTabBase {
	public FriendTab(Transform button1, Transform button2, int buttonX, int buttonY, int tabIndex, TabManagerBase tabManager) : base(button1, button2, buttonX, buttonY, tabIndex, tabManager) {
	}

	/// <summary>
	/// The base refresh runs first, then this method overwrites the badge. Two sums decide it:
	/// friend (flagged friends plus unread notifications) and community (unread reminders plus
	/// community requests).
	/// </summary>
	public override void RefreshAttentionMark() {
		base.RefreshAttentionMark();
		var friendNum = FriendGeneralLogicV2.CountFlaggedFriends() + FriendGeneralLogicV2.CountUnreadNotifications();
		var communityNum = FriendGeneralLogicV2.CountUnreadReminders() + CommunityGeneralLogic.GetUserCommunityRequestCount();
		// Community takes priority over friends. With friendNum 5 and communityNum 2, the badge is
		// blue and reads 2, and the friend count is not shown until the community sum drops to
		// zero.
		if (friendNum == 0 && communityNum == 0) {
			// The badge is hidden by scaling it to zero; the branches below scale it back to one.
			_buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.zero;
		} else if (communityNum > 0) {
			_buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.one;
			// The blue and plain backgrounds are toggled as a pair, so only one of them is visible
			// at a time.
			_buttonUp.parent.Find("AttentionMark/AttentionBGBlue").localScale = Vector3.one;
			_buttonUp.parent.Find("AttentionMark/AttentionBG").localScale = Vector3.zero;
			// Counts of 10 or more show as "N" so the text stays one character: 12 gives "N" and 7
			// gives "7". Adding the count to an empty string through RuntimeServices turns it into
			// text.
			CommonMenuUIData.SetTextWithFont(_buttonUp.parent.Find("AttentionMark/AttentionText"), communityNum >= 10? "N": RuntimeServices.op_Addition(string.Empty, communityNum), CommonMenuUIData.ColorWhite, false);
		} else {
			// This branch is reached when the community sum is not positive and the two sums are
			// not both zero. The friend count then shows in gray on the plain background; for
			// example, friendNum 3 gives "3".
			_buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.one;
			_buttonUp.parent.Find("AttentionMark/AttentionBGBlue").localScale = Vector3.zero;
			_buttonUp.parent.Find("AttentionMark/AttentionBG").localScale = Vector3.one;
			CommonMenuUIData.SetTextWithFont(_buttonUp.parent.Find("AttentionMark/AttentionText"), friendNum >= 10? "N": RuntimeServices.op_Addition(string.Empty, friendNum), CommonMenuUIData.ColorGrayMedium, false);
		}
	}

	protected override void OnShow() {
		// The sound plays only if the main menu tab object exists; otherwise the tab opens
		// silently.
		if (GameObject.FindWithTag("MainMenuTab")) {
			(GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
		}
		if (GameObject.FindWithTag("WebViewNotice")) {
			Object.Destroy(GameObject.FindWithTag("WebViewNotice"));
		}

		if (GameObject.Find("FriendTopBtnManager") == null) {
			// The manager is created only when no object named FriendTopBtnManager exists, so
			// showing the tab twice does not stack two managers.
			var obj = Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendTopBtnManager"));
			// Instantiate adds a "(Clone)" suffix to the copy's name. The rename is needed because
			// both the check above and OnHide find the manager by this exact name.
			obj.name = "FriendTopBtnManager";
		}
	}
	protected override void OnHide() {
		// Teardown goes through the component's own Destroy method rather than Object.Destroy.
		if (GameObject.Find("FriendTopBtnManager")) {
			(GameObject.Find("FriendTopBtnManager").GetComponent(typeof(MonoFriendTopButtonManager)) as MonoFriendTopButtonManager).Destroy();
		}
	}
	protected override void OnClose() {
		// Each block destroys one page or dialog if it is present and skips it otherwise, so
		// closing with none open does nothing. Some are found by tag and some by object name, so a
		// new entry must use the lookup its prefab supports.
		if (GameObject.FindWithTag("FriendBoxPageManager")) {
			(GameObject.FindWithTag("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager)) as MonoFriendBoxPageManager).Destroy();
		}
		if (GameObject.FindWithTag("ViewFriendDetailDialog")) {
			(GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog)) as MonoViewFriendDetailDialog).Destroy();
		}
		if (GameObject.FindWithTag("FriendDetailPageManager")) {
			(GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager)) as MonoFriendDetailPageManager).Destroy();
		}
		if (GameObject.Find("FriendSearchPageManager")) {
			(GameObject.Find("FriendSearchPageManager").GetComponent(typeof(MonoFriendSearchPageManager)) as MonoFriendSearchPageManager).Destroy();
		}
		if (GameObject.Find("NotificationBoxPageManager")) {
			(GameObject.Find("NotificationBoxPageManager").GetComponent(typeof(MonoNotificationBoxPageManager)) as MonoNotificationBoxPageManager).Destroy();
		}
		if (GameObject.Find("MessageDetailPageManager")) {
			(GameObject.Find("MessageDetailPageManager").GetComponent(typeof(MonoMessageDetailPageManager)) as MonoMessageDetailPageManager).Destroy();
		}
		if (GameObject.FindWithTag("JoinCommunityBoxPageManager")) {
			(GameObject.FindWithTag("JoinCommunityBoxPageManager").GetComponent(typeof(MonoJoinCommunityBoxPageManager)) as MonoJoinCommunityBoxPageManager).Destroy();
		}
		if (GameObject.FindWithTag("SearchCommunityPageManager")) {
			(GameObject.FindWithTag("SearchCommunityPageManager").GetComponent(typeof(MonoSearchCommunityPageManager)) as MonoSearchCommunityPageManager).Destroy();
		}
		if (GameObject.FindWithTag("ViewCommunityDetailDialog")) {
			(GameObject.FindWithTag("ViewCommunityDetailDialog").GetComponent(typeof(MonoViewCommunityDetailDialog)) as MonoViewCommunityDetailDialog).Destroy();
		}
		if (GameObject.FindWithTag("MyCommunityPageManager")) {
			(GameObject.FindWithTag("MyCommunityPageManager").GetComponent(typeof(MonoMyCommunityPageManager)) as MonoMyCommunityPageManager).Destroy();
		}
		if (GameObject.FindWithTag("SetupCommunityPageManger")) {
			(GameObject.FindWithTag("SetupCommunityPageManger").GetComponent(typeof(MonoSetupCommunityPageManger)) as MonoSetupCommunityPageManger).Destroy();
		}
		if (GameObject.FindWithTag("ViewMemberDetailDialog")) {
			(GameObject.FindWithTag("ViewMemberDetailDialog").GetComponent(typeof(MonoViewMemberDetailDialog)) as MonoViewMemberDetailDialog).Destroy();
		}
		if (GameObject.FindWithTag("CommunityRankBoxPageMenuBar")) {
			(GameObject.FindWithTag("CommunityRankBoxPageMenuBar").GetComponent(typeof(MonoCommunityRankBoxPageMenuBar)) as MonoCommunityRankBoxPageMenuBar).Destroy();
		}
		// The two general dialogs are also cleared by the other tabs' close hooks, and they are
		// removed through their MonoDialogBase component.
		if (GameObject.FindWithTag("GeneralSingleButtonDialog")) {
			(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoDialogBase)) as MonoDialogBase).Destroy();
		}
		if (GameObject.FindWithTag("GeneralDoubleButtonDialog")) {
			(GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoDialogBase)) as MonoDialogBase).Destroy();
		}
		if (GameObject.Find("InviteCodePageManager")) {
			(GameObject.Find("InviteCodePageManager").GetComponent(typeof(MonoInviteCodePageManager)) as MonoInviteCodePageManager).Destroy();
		}
		if (GameObject.FindWithTag("BadgeBoxPageManager")) {
			(GameObject.FindWithTag("BadgeBoxPageManager").GetComponent(typeof(MonoBadgeBoxPageManager)) as MonoBadgeBoxPageManager).Destroy();
		}
		if (GameObject.FindWithTag("ViewBadgeDetailDialog")) {
			(GameObject.FindWithTag("ViewBadgeDetailDialog").GetComponent(typeof(MonoViewBadgeDetailDialog)) as MonoViewBadgeDetailDialog).Destroy();
		}
		if (GameObject.FindWithTag("StaminaRetriveDialog")) {
			(GameObject.FindWithTag("StaminaRetriveDialog").GetComponent(typeof(MonoStaminaRetriveDialog)) as MonoStaminaRetriveDialog).Destroy();
		}
	}
}
