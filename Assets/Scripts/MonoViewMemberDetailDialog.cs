/*
 * Shows a popup for one community member with their title, nickname, level, id and portrait, plus
 * role actions: dismiss, appoint leader, appoint or recall elder, details and back. Which actions
 * appear depends on the viewer's own position. Init reads that position from the current user's
 * member entry and uses it as the row index into BUTTON_POSITION_MAP and
 * CommunityGeneralLogicData.SkillFlags. Update passes input to the built buttons only while no
 * blocking dialog exists. Each action first re-checks the target, then shows either a
 * single-button hint or a double-button confirmation; the confirm callback closes this popup and
 * sends one packet. Destroy removes the popup and portrait and hides GeneralFG.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using CompilerGenerated;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MonoViewMemberDetailDialog : MonoBehaviour
{
	/// <summary>
	/// Localization ids passed to LocalizationGeneralLogicData.GetText or
	/// CommonMenuUIData.SetTextById; they are numbers only, and the text itself lives in the
	/// localization data.
	/// </summary>
	[NonSerialized]
	private static int levelLabelTextId = 10024;

	[NonSerialized]
	private static int idLabelTextId = 10112;

	[NonSerialized]
	private static int leaderButtonTextId = 10499;

	[NonSerialized]
	private static int appointElderButtonTextId = 10500;

	[NonSerialized]
	private static int recallElderButtonTextId = 10501;

	[NonSerialized]
	private static int detailButtonTextId = 10502;

	[NonSerialized]
	private static int dismissButtonTextId = 10503;

	[NonSerialized]
	private static int backButtonTextId = 10012;

	[NonSerialized]
	private static int appointElderWarningTextId = 10650;

	/// <summary>
	/// Portrait instance created by SetIcon and parented to this dialog; Destroy removes it
	/// explicitly.
	/// </summary>
	private GameObject _memberIconView;

	/// <summary>
	/// Assigned to transform.position, so it is a world position, not local to the dialog.
	/// </summary>
	[NonSerialized]
	private static Vector3 memberIconPosition = new Vector3(-80f, 60f, 48.4f);

	/// <summary>
	/// Each button field stays null when the viewer's layout slot for it is Vector3.zero, and
	/// Update skips null buttons.
	/// </summary>
	private GeneralShortFunctionButton _leaderButton;

	private GeneralShortFunctionButton _elderButton;

	private GeneralShortFunctionButton _detailButton;

	private GeneralShortFunctionButton _dismissButton;

	private GeneralShortFunctionButton _backButton;

	/// <summary>
	/// The member being shown; set once by Init and read by every callback for its position, level
	/// and player id.
	/// </summary>
	private MemberItem _memberBase;

	/// <summary>
	/// One row per viewer position (0 to 3), filled in by the static constructor; each row lists
	/// five local positions in slot order: dismiss, leader, elder, detail, back. A zero entry hides
	/// that button. A viewer position outside 0..3 throws when Init indexes the array.
	/// </summary>
	[NonSerialized]
	public static List<Vector3>[] BUTTON_POSITION_MAP;

	/// <summary>
	/// Each action has its own title, hint, confirm and yes/no ids; the four title ids share one
	/// value, as do the yes ids and the no ids.
	/// </summary>
	[NonSerialized]
	private static int leaderTitleTextId = 10470;

	[NonSerialized]
	private static int leaderLevelTooLowTextId = 10504;

	[NonSerialized]
	private static int leaderInvalidTargetTextId = 10505;

	[NonSerialized]
	private static int leaderConfirmTextId = 10506;

	[NonSerialized]
	private static int leaderYesTextId = 10006;

	[NonSerialized]
	private static int leaderNoTextId = 10040;

	[NonSerialized]
	private static int elderTitleTextId = 10470;

	[NonSerialized]
	private static int elderLimitReachedTextId = 10507;

	[NonSerialized]
	private static int elderInvalidTargetTextId = 10508;

	[NonSerialized]
	private static int elderConfirmTextId = 10509;

	[NonSerialized]
	private static int elderYesTextId = 10006;

	[NonSerialized]
	private static int elderNoTextId = 10040;

	[NonSerialized]
	private static int recallTitleTextId = 10470;

	[NonSerialized]
	private static int recallInvalidTargetTextId = 10510;

	[NonSerialized]
	private static int recallConfirmTextId = 10511;

	[NonSerialized]
	private static int recallYesTextId = 10006;

	[NonSerialized]
	private static int recallNoTextId = 10040;

	[NonSerialized]
	private static int dismissTitleTextId = 10470;

	[NonSerialized]
	private static int dismissInvalidTargetTextId = 10512;

	[NonSerialized]
	private static int dismissConfirmTextId = 10513;

	[NonSerialized]
	private static int dismissYesTextId = 10006;

	[NonSerialized]
	private static int dismissNoTextId = 10040;

	public virtual void Awake()
	{
	}

	public virtual void Init(MemberItem memberBase)
	{
		// GeneralFG is enlarged here and set back to zero scale in Destroy. If Init returns early
		// below, Destroy is called first.
		GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
		_memberBase = memberBase;
		// With no member or no entry for the current user, no buttons are built, so the dialog
		// closes itself.
		if (RuntimeServices.EqualityOperator(_memberBase, null))
		{
			Destroy();
			return;
		}
		// Looks up the viewer's own member entry by the current user id; its position decides
		// which buttons are built.
		MemberItem memberItem = CommunityGeneralLogic.jxt(PlayerGeneralLogicV2.GetUserId());
		if (RuntimeServices.EqualityOperator(memberItem, null))
		{
			Destroy();
			return;
		}
		// viewerRank selects both the BUTTON_POSITION_MAP row and the SkillFlags row for every
		// button below.
		int viewerRank = memberItem.GetPosition();
		// An empty title gives an offset of 40 and a non-empty one gives 0, so NameText's world y
		// rises by 40 only when TitleText will show nothing.
		float nameOffset = (Extensions.get_length(_memberBase.GetTitle()) != 0) ? 0 : 40;
		float nameY = base.transform.Find("NameText").position.y + nameOffset;
		Vector3 position = base.transform.Find("NameText").position;
		float newY;
		position.y = newY = nameY;
		base.transform.Find("NameText").position = position;
		CommonMenuUIData.SetTextWithFont(base.transform.Find("TitleText"), _memberBase.GetTitle(), CommonMenuUIData.ColorOrange, true);
		CommonMenuUIData.SetTextWithFont(base.transform.Find("NameText"), _memberBase.GetNickName(), CommonMenuUIData.ColorWhite, true);
		// The localized label and the level number are joined by op_Addition into one string, for
		// example label followed by 12.
		CommonMenuUIData.SetTextWithFont(base.transform.Find("LevelText"), RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(levelLabelTextId), _memberBase.GetLevel()), CommonMenuUIData.ColorWhite, false);
		CommonMenuUIData.SetTextWithFont(base.transform.Find("IDText"), RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(idLabelTextId), _memberBase.GetPlayerId()), CommonMenuUIData.ColorWhite, true);
		// Slot 0 is dismiss. It is built whenever the layout slot is non-zero; the shader below
		// only changes how it looks, and DismissCallBack still decides what happens.
		if (BUTTON_POSITION_MAP[viewerRank][0] != Vector3.zero)
		{
			_dismissButton = new GeneralShortFunctionButton(base.transform.Find("DismissButton"), new ButtonCallback(DismissCallBack));
			CommonMenuUIData.SetTextById(base.transform.Find("DismissButton/ButtonText"), dismissButtonTextId, CommonMenuUIData.ColorWhite, true);
			// The dismiss button is shaded if the target holds FirstTypeId, holds SecondTypeId
			// while SkillFlags[viewerRank][3] is false, or holds ThirdTypeId while
			// SkillFlags[viewerRank][4] is false.
			if (_memberBase.GetPosition() == CommunityGeneralLogicData.FirstTypeId || (_memberBase.GetPosition() == CommunityGeneralLogicData.SecondTypeId && !CommunityGeneralLogicData.SkillFlags[viewerRank][3]) || (_memberBase.GetPosition() == CommunityGeneralLogicData.ThirdTypeId && !CommunityGeneralLogicData.SkillFlags[viewerRank][4]))
			{
				_dismissButton.ApplyHighlightShader();
			}
			base.transform.Find("DismissButton").localPosition = BUTTON_POSITION_MAP[viewerRank][0];
		}
		else
		{
			_dismissButton = null;
			// A hidden button is scaled to zero rather than deactivated, so the object stays in
			// the hierarchy with no callback attached.
			base.transform.Find("DismissButton").localScale = Vector3.zero;
		}
		if (BUTTON_POSITION_MAP[viewerRank][1] != Vector3.zero)
		{
			_leaderButton = new GeneralShortFunctionButton(base.transform.Find("LeaderButton"), new ButtonCallback(AppointLeaderCallBack));
			CommonMenuUIData.SetTextById(base.transform.Find("LeaderButton/ButtonText"), leaderButtonTextId, CommonMenuUIData.ColorWhite, true);
			// SkillFlags column 0 governs the leader button; a false entry shades it, but it stays
			// clickable.
			if (!CommunityGeneralLogicData.SkillFlags[viewerRank][0])
			{
				_leaderButton.ApplyHighlightShader();
			}
			base.transform.Find("LeaderButton").localPosition = BUTTON_POSITION_MAP[viewerRank][1];
		}
		else
		{
			_leaderButton = null;
			base.transform.Find("LeaderButton").localScale = Vector3.zero;
		}
		if (BUTTON_POSITION_MAP[viewerRank][2] != Vector3.zero)
		{
			// The elder slot serves two actions. A target holding SecondTypeId gets the recall
			// label and RecallElderCallBack; any other target gets the appoint label and goes
			// through WarnAppointElderCallBack first.
			if (_memberBase.GetPosition() != CommunityGeneralLogicData.SecondTypeId)
			{
				_elderButton = new GeneralShortFunctionButton(base.transform.Find("ElderButton"), new ButtonCallback(WarnAppointElderCallBack));
				CommonMenuUIData.SetTextById(base.transform.Find("ElderButton/ButtonText"), appointElderButtonTextId, CommonMenuUIData.ColorWhite, true);
				// Column 1 governs appointing; the button is also shaded when the target holds
				// FirstTypeId.
				if (!CommunityGeneralLogicData.SkillFlags[viewerRank][1] || _memberBase.GetPosition() == CommunityGeneralLogicData.FirstTypeId)
				{
					_elderButton.ApplyHighlightShader();
				}
			}
			else
			{
				_elderButton = new GeneralShortFunctionButton(base.transform.Find("ElderButton"), new ButtonCallback(RecallElderCallBack));
				CommonMenuUIData.SetTextById(base.transform.Find("ElderButton/ButtonText"), recallElderButtonTextId, CommonMenuUIData.ColorWhite, true);
				// Column 2 governs recalling.
				if (!CommunityGeneralLogicData.SkillFlags[viewerRank][2])
				{
					_elderButton.ApplyHighlightShader();
				}
			}
			base.transform.Find("ElderButton").localPosition = BUTTON_POSITION_MAP[viewerRank][2];
		}
		else
		{
			_elderButton = null;
			base.transform.Find("ElderButton").localScale = Vector3.zero;
		}
		// Detail and back are never shaded; they only depend on their layout slot.
		if (BUTTON_POSITION_MAP[viewerRank][3] != Vector3.zero)
		{
			_detailButton = new GeneralShortFunctionButton(base.transform.Find("DetailButton"), new ButtonCallback(DetailCallBack));
			CommonMenuUIData.SetTextById(base.transform.Find("DetailButton/ButtonText"), detailButtonTextId, CommonMenuUIData.ColorWhite, true);
			base.transform.Find("DetailButton").localPosition = BUTTON_POSITION_MAP[viewerRank][3];
		}
		else
		{
			_detailButton = null;
			base.transform.Find("DetailButton").localScale = Vector3.zero;
		}
		if (BUTTON_POSITION_MAP[viewerRank][4] != Vector3.zero)
		{
			_backButton = new GeneralShortFunctionButton(base.transform.Find("BackButton"), new ButtonCallback(BackCallBack));
			CommonMenuUIData.SetTextById(base.transform.Find("BackButton/ButtonText"), backButtonTextId, CommonMenuUIData.ColorWhite, true);
			base.transform.Find("BackButton").localPosition = BUTTON_POSITION_MAP[viewerRank][4];
		}
		else
		{
			_backButton = null;
			base.transform.Find("BackButton").localScale = Vector3.zero;
		}
		// Built after the texts and buttons; SetIcon reads _memberBase, so it must run after the
		// assignment above.
		SetIcon();
		CommunityGeneralLogic.qxo(_memberBase.GetPlayerId());
	}

	/// <summary>
	/// Builds the portrait from a shared prefab. Icon ids start at 1 and are split into pages of
	/// CostumeGeneralLogicV2.CostumeCountInEachLevel icons each.
	/// </summary>
	public virtual void SetIcon()
	{
		_memberIconView = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendIcon") as GameObject) as GameObject;
		// Unity keeps the world position when the parent is set, so the portrait stays at
		// memberIconPosition after being parented.
		_memberIconView.transform.position = memberIconPosition;
		_memberIconView.transform.parent = base.transform;
		int iconId = _memberBase.GetIconId();
		// Example: if CostumeCountInEachLevel were 20, icon 45 gives page (45-1)/20 = 2, so the
		// page 2 material is used and the id becomes 45-40 = 5 within that page. Ids 1 to 20 give
		// page 0.
		int iconPage = (iconId - 1) / CostumeGeneralLogicV2.CostumeCountInEachLevel;
		// Page 0 keeps the prefab's own Icon material, and the id is used unchanged.
		if (iconPage > 0)
		{
			// The cache lives in FriendFrame and is shared, so each page's material is loaded from
			// the asset bundle only once.
			if (!FriendFrame.MaterialCache.ContainsKey(iconPage))
			{
				// The page number is appended to the asset path, for example AllFriendIcons2 for
				// page 2.
				FriendFrame.MaterialCache.Add(iconPage, AssetBundleDataV2.LoadAsset(RuntimeServices.op_Addition("MenusV2/Friend/AllFriendIConsAdditional/AllFriendIcons", iconPage)) as Material);
			}
			_memberIconView.transform.Find("Icon").renderer.material = FriendFrame.MaterialCache[iconPage];
			iconId -= iconPage * CostumeGeneralLogicV2.CostumeCountInEachLevel;
		}
		// The size is read from whichever material Icon now has, so the UVs match the page texture
		// chosen above.
		int width = _memberIconView.transform.Find("Icon").renderer.material.mainTexture.width;
		int height = _memberIconView.transform.Find("Icon").renderer.material.mainTexture.height;
		((MeshFilter)_memberIconView.transform.Find("Icon").GetComponent(typeof(MeshFilter))).mesh.uv = FriendGeneralLogicDataV2.GetFriendIconUvs(iconId, width, height);
	}

	public virtual void Update()
	{
		// Button input is processed only when none of the five tagged dialogs exists. An open hint
		// or confirmation therefore freezes this popup's buttons until it closes. Each frame runs
		// up to five tag searches.
		if (!GameObject.FindWithTag("ConnectionDialog"))
		{
			GameObject errorDialog = GameObject.FindWithTag("ErrorDialog");
			if (!errorDialog)
			{
				GameObject exceptionDialog = GameObject.FindWithTag("ExceptionAlertDialog");
				if (!exceptionDialog)
				{
					GameObject buttonDialog = GameObject.FindWithTag("GeneralSingleButtonDialog");
					if (!buttonDialog)
					{
						buttonDialog = GameObject.FindWithTag("GeneralDoubleButtonDialog");
						if (!buttonDialog)
						{
							// Buttons that Init left null because of a zero layout slot are
							// skipped.
							if (_leaderButton != null)
							{
								_leaderButton.ProcessInput();
							}
							if (_elderButton != null)
							{
								_elderButton.ProcessInput();
							}
							if (_detailButton != null)
							{
								_detailButton.ProcessInput();
							}
							if (_dismissButton != null)
							{
								_dismissButton.ProcessInput();
							}
							if (_backButton != null)
							{
								_backButton.ProcessInput();
							}
						}
					}
				}
			}
		}
	}

	public virtual void Destroy()
	{
		// Unity defers object destruction to the end of the frame, so callbacks that call Destroy
		// and then read _memberBase still see it.
		UnityEngine.Object.Destroy(base.gameObject);
		UnityEngine.Object.Destroy(_memberIconView);
		// Undoes the enlargement Init applied to GeneralFG.
		GameObject.Find("GeneralFG").transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// Checks run in order: no community or no member closes the popup; a target holding
	/// FirstTypeId gets the invalid-target hint; a target whose level is below
	/// CommunityGeneralLogicData.DefaultPageSize gets the level hint; any other target gets a
	/// confirmation.
	/// </summary>
	public virtual void AppointLeaderCallBack()
	{
		CommunityItem communityItem = CommunityGeneralLogic.qxj();
		if (RuntimeServices.EqualityOperator(communityItem, null) || RuntimeServices.EqualityOperator(_memberBase, null))
		{
			Destroy();
			return;
		}
		if (_memberBase.GetPosition() == CommunityGeneralLogicData.FirstTypeId)
		{
			// If a single-button dialog already exists, the click does nothing and no second
			// dialog is stacked.
			GameObject existingDialog = GameObject.FindWithTag("GeneralSingleButtonDialog");
			if (!existingDialog)
			{
				// The new dialog is found again by tag, so the prefab must carry the
				// GeneralSingleButtonDialog tag for Init to reach it.
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "HintDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(leaderTitleTextId, leaderInvalidTargetTextId, null);
			}
		}
		else if (_memberBase.GetLevel() < CommunityGeneralLogicData.DefaultPageSize)
		{
			GameObject existingDialog = GameObject.FindWithTag("GeneralSingleButtonDialog");
			if (!existingDialog)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "HintDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(leaderTitleTextId, leaderLevelTooLowTextId, null);
			}
		}
		else
		{
			GameObject existingDialog = GameObject.FindWithTag("GeneralDoubleButtonDialog");
			if (!existingDialog)
			{
				// Arguments are title, message, two zeros, yes and no label ids, the confirm
				// callback, and null for the other button.
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog")).name = "HintDialog";
				(GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoGeneralDoubleButtonDialog)) as MonoGeneralDoubleButtonDialog).Init(leaderTitleTextId, leaderConfirmTextId, 0, 0, leaderYesTextId, leaderNoTextId, new ButtonCallback(ConfirmAppointLeaderCallBack), null);
			}
		}
	}

	public virtual void ConfirmAppointLeaderCallBack()
	{
		// Closing first is safe because destruction is deferred; the player id is still read from
		// _memberBase on the next line.
		Destroy();
		SetLeaderWritePacket setLeaderWritePacket = new SetLeaderWritePacket(_memberBase.GetPlayerId());
		bool sent = MonoNetworkManagerV2.GetInstance().SendPack(setLeaderWritePacket);
	}

	/// <summary>
	/// A warning step placed before AppointElderCallBack. The single-button dialog's button,
	/// labelled with CommonMenuUIData.TextId10674, calls AppointElderCallBack, and only that leads
	/// on to the confirmation.
	/// </summary>
	public virtual void WarnAppointElderCallBack()
	{
		GameObject existingDialog = GameObject.FindWithTag("GeneralSingleButtonDialog");
		if (!existingDialog)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "HintDialog";
			(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(elderTitleTextId, appointElderWarningTextId, CommonMenuUIData.TextId10674, new ButtonCallback(AppointElderCallBack));
		}
	}

	public virtual void AppointElderCallBack()
	{
		CommunityItem communityItem = CommunityGeneralLogic.qxj();
		if (RuntimeServices.EqualityOperator(communityItem, null) || RuntimeServices.EqualityOperator(_memberBase, null))
		{
			Destroy();
			return;
		}
		// Only a target holding ThirdTypeId can be appointed; any other position gets the
		// invalid-target hint.
		if (_memberBase.GetPosition() != CommunityGeneralLogicData.ThirdTypeId)
		{
			GameObject existingDialog = GameObject.FindWithTag("GeneralSingleButtonDialog");
			if (!existingDialog)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "HintDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(elderTitleTextId, elderInvalidTargetTextId, null);
			}
		}
		else if (communityItem.CountMatchingMembers() >= CommunityGeneralLogicData.DefaultMaxSkillLevel)
		{
			GameObject existingDialog = GameObject.FindWithTag("GeneralSingleButtonDialog");
			if (!existingDialog)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "HintDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(elderTitleTextId, elderLimitReachedTextId, null);
			}
		}
		else
		{
			GameObject existingDialog = GameObject.FindWithTag("GeneralDoubleButtonDialog");
			if (!existingDialog)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog")).name = "HintDialog";
				(GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoGeneralDoubleButtonDialog)) as MonoGeneralDoubleButtonDialog).Init(elderTitleTextId, elderConfirmTextId, 0, 0, elderYesTextId, elderNoTextId, new ButtonCallback(ConfirmAppointElderCallBack), null);
			}
		}
	}

	public virtual void ConfirmAppointElderCallBack()
	{
		Destroy();
		// Appointing and recalling send the same packet type and differ only in the flag byte: mmp
		// here, mmq in ConfirmRecallElderCallBack.
		SetElderWritePacket setElderWritePacket = new SetElderWritePacket(_memberBase.GetPlayerId(), (byte)SetElderWritePacket.mmp);
		bool sent = MonoNetworkManagerV2.GetInstance().SendPack(setElderWritePacket);
	}

	public virtual void RecallElderCallBack()
	{
		CommunityItem communityItem = CommunityGeneralLogic.qxj();
		if (RuntimeServices.EqualityOperator(communityItem, null) || RuntimeServices.EqualityOperator(_memberBase, null))
		{
			Destroy();
			return;
		}
		// Only a target holding SecondTypeId can be recalled; the button for other targets is
		// wired to the appoint flow instead.
		if (_memberBase.GetPosition() != CommunityGeneralLogicData.SecondTypeId)
		{
			GameObject existingDialog = GameObject.FindWithTag("GeneralSingleButtonDialog");
			if (!existingDialog)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "HintDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(recallTitleTextId, recallInvalidTargetTextId, null);
			}
		}
		else
		{
			GameObject existingDialog = GameObject.FindWithTag("GeneralDoubleButtonDialog");
			if (!existingDialog)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog")).name = "HintDialog";
				(GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoGeneralDoubleButtonDialog)) as MonoGeneralDoubleButtonDialog).Init(recallTitleTextId, recallConfirmTextId, 0, 0, recallYesTextId, recallNoTextId, new ButtonCallback(ConfirmRecallElderCallBack), null);
			}
		}
	}

	public virtual void ConfirmRecallElderCallBack()
	{
		Destroy();
		SetElderWritePacket setElderWritePacket = new SetElderWritePacket(_memberBase.GetPlayerId(), (byte)SetElderWritePacket.mmq);
		MonoNetworkManagerV2.GetInstance().SendPack(setElderWritePacket);
	}

	/// <summary>
	/// If the target is in the local friend list, this closes the popup and any open community or
	/// rank box page, then opens the friend detail page. Otherwise it sends a player meta request
	/// and leaves this popup open.
	/// </summary>
	public virtual void DetailCallBack()
	{
		if (RuntimeServices.EqualityOperator(_memberBase, null))
		{
			Destroy();
		}
		else
		{
			FriendItemV2 friendItem = FriendGeneralLogicV2.FindFriend(_memberBase.GetPlayerId());
			if (friendItem != null)
			{
				Destroy();
				// Stays 0 when neither source page is open, and that value is what
				// FriendDetailPageManager.Init receives.
				int scanior = default(int);
				GameObject communityPage = GameObject.FindWithTag("MyCommunityPageManager");
				if (!(communityPage == null))
				{
					(GameObject.FindWithTag("MyCommunityPageManager").GetComponent(typeof(MonoMyCommunityPageManager)) as MonoMyCommunityPageManager).Destroy();
					scanior = MonoFriendDetailPageManager.FROM_MY_COMMUNITY;
				}
				// Checked after the community page, so a rank box menu bar overrides scanior only
				// when its GetScanior matches one of the two known values; otherwise the earlier
				// value stays.
				GameObject rankBoxMenuBar = GameObject.FindWithTag("CommunityRankBoxPageMenuBar");
				if (!(rankBoxMenuBar == null))
				{
					int sourcePage = (GameObject.FindWithTag("CommunityRankBoxPageMenuBar").GetComponent(typeof(MonoCommunityRankBoxPageMenuBar)) as MonoCommunityRankBoxPageMenuBar).GetScanior();
					if (sourcePage == MonoCommunityRankBoxPageMenuBar.FROM_MAP_PAGE)
					{
						scanior = MonoFriendDetailPageManager.FROM_COMMUNITY_RANK_BOX_PAGE_VIA_MAP;
					}
					else if (sourcePage == MonoCommunityRankBoxPageMenuBar.FROM_MY_COMMUNITY_PAGE)
					{
						scanior = MonoFriendDetailPageManager.FROM_COMMUNITY_RANK_BOX_PAGE_VIA_MY_COMMUNITY;
					}
					(GameObject.FindWithTag("CommunityRankBoxPageMenuBar").GetComponent(typeof(MonoCommunityRankBoxPageMenuBar)) as MonoCommunityRankBoxPageMenuBar).Destroy();
				}
				// Only one detail page is created; if one already exists, the source pages are
				// still closed but no new page opens.
				if (!GameObject.FindWithTag("FriendDetailPageManager"))
				{
					UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
					(GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager)) as MonoFriendDetailPageManager).Init(friendItem, scanior);
				}
			}
			else
			{
				GetPlayerMetaWritePacket getPlayerMetaWritePacket = new GetPlayerMetaWritePacket(_memberBase.GetPlayerId());
				bool sent = MonoNetworkManagerV2.GetInstance().SendPack(getPlayerMetaWritePacket);
			}
		}
	}

	public virtual void DismissCallBack()
	{
		CommunityItem communityItem = CommunityGeneralLogic.qxj();
		if (RuntimeServices.EqualityOperator(communityItem, null) || RuntimeServices.EqualityOperator(_memberBase, null))
		{
			Destroy();
			return;
		}
		// Only a target holding ThirdTypeId can be dismissed; others get the invalid-target hint.
		if (_memberBase.GetPosition() != CommunityGeneralLogicData.ThirdTypeId)
		{
			GameObject existingDialog = GameObject.FindWithTag("GeneralSingleButtonDialog");
			if (!existingDialog)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "HintDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(dismissTitleTextId, dismissInvalidTargetTextId, null);
			}
		}
		else
		{
			GameObject existingDialog = GameObject.FindWithTag("GeneralDoubleButtonDialog");
			if (!existingDialog)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog")).name = "HintDialog";
				(GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoGeneralDoubleButtonDialog)) as MonoGeneralDoubleButtonDialog).Init(dismissTitleTextId, dismissConfirmTextId, 0, 0, dismissYesTextId, dismissNoTextId, new ButtonCallback(ConfirmDismissCallBack), null);
			}
		}
	}

	public virtual void ConfirmDismissCallBack()
	{
		// Closes before sending, like the other confirm callbacks; the player id is still readable
		// because destruction is deferred.
		Destroy();
		FireCommunityWritePacket fireCommunityWritePacket = new FireCommunityWritePacket(_memberBase.GetPlayerId());
		MonoNetworkManagerV2.GetInstance().SendPack(fireCommunityWritePacket);
	}

	public virtual void BackCallBack()
	{
		// Sends nothing; it only closes the popup and hides GeneralFG.
		Destroy();
	}

	public MonoViewMemberDetailDialog()
	{
	}

	/// <summary>
	/// Rows 0 and 1 share one layout with three buttons on the upper line and two below. Row 2
	/// zeroes the leader slot and moves dismiss and elder to ±90. Row 3 keeps only detail and back,
	/// moved up to the upper line at y -150.
	/// </summary>
	static MonoViewMemberDetailDialog()
	{
		List<Vector3>[] array = new List<Vector3>[4];
		array[0] = new List<Vector3> { new Vector3(-180f, -150f, -0.01f), new Vector3(0f, -150f, -0.01f), new Vector3(180f, -150f, -0.01f), new Vector3(-90f, -230f, -0.01f), new Vector3(90f, -230f, -0.01f) };
		array[1] = new List<Vector3> { new Vector3(-180f, -150f, -0.01f), new Vector3(0f, -150f, -0.01f), new Vector3(180f, -150f, -0.01f), new Vector3(-90f, -230f, -0.01f), new Vector3(90f, -230f, -0.01f) };
		array[2] = new List<Vector3> { new Vector3(-90f, -150f, -0.01f), Vector3.zero, new Vector3(90f, -150f, -0.01f), new Vector3(-90f, -230f, -0.01f), new Vector3(90f, -230f, -0.01f) };
		array[3] = new List<Vector3> { Vector3.zero, Vector3.zero, Vector3.zero, new Vector3(-90f, -150f, -0.01f), new Vector3(90f, -150f, -0.01f) };
		BUTTON_POSITION_MAP = array;
	}
}
