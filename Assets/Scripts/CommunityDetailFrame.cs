/*
 * Builds and runs the detail panel for the player's own guild. The constructor clones the frame
 * prefab and fills its texts and experience bar from the CommunityItem. It wires the buttons to
 * callbacks according to the player's role, and creates a gesture and a hidden experience detail
 * panel. It also sets the static tap-area centre from the screen aspect. RefreshButtons has to run
 * each frame so the buttons take input before the gesture is released, and OnGestureTapped then
 * shows or hides the panel. Button callbacks open dialogs or pages that are found by tag, or send
 * quit, dismiss or award packets through MonoNetworkManagerV2. DestroyViews removes both objects
 * the constructor instantiated.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using CompilerGenerated;
[Serializable]
public class CommunityDetailFrame : Combat.IPlayerRef
{
	/// <summary>
	/// Root of the cloned CommunityDetailFrame prefab; every child lookup by path, such as
	/// "EXPProgressBar/InnerRight", starts here, and its world position anchors the tap area and
	/// the detail panel.
	/// </summary>
	private Transform _frameView;

	/// <summary>
	/// May be null; the constructor then skips all text and button setup, so every button field
	/// stays null and RefreshButtons only releases the gesture.
	/// </summary>
	private CommunityItem _community;

	private GeneralShortFunctionButton _rankButton;

	private GeneralShortFunctionButton _quitButton;

	/// <summary>
	/// Stays null unless the player's role is FirstTypeId; in that case its prefab node is hidden
	/// by zero scale instead.
	/// </summary>
	private GeneralShortFunctionButton _setupButton;

	private GeneralShortFunctionButton _dailyBonusButton;

	private BadgeOnlyIconFrame _badgeIconButton;

	private Gesture _gesture;

	/// <summary>
	/// Instantiated on its own, not under the frame root, so DestroyViews must destroy it
	/// separately; a zero local scale means hidden, and OnGestureTapped tests exactly that value.
	/// </summary>
	private GameObject _expDetailPanel;

	/// <summary>
	/// Localization ids that are passed to LocalizationGeneralLogicData.GetText or
	/// CommonMenuUIData.SetTextById for the panel's labels and buttons.
	/// </summary>
	[NonSerialized]
	private static int LevelTextId = 10024; [NonSerialized]
	private static int IdTextId = 10462; [NonSerialized]
	private static int ExpTextId = 10145; [NonSerialized]
	private static int RankButtonTextId = 10463; [NonSerialized]
	private static int QuitButtonTextId = 10464; [NonSerialized]
	private static int DismissButtonTextId = 10465; [NonSerialized]
	private static int SetupButtonTextId = 10466; [NonSerialized]
	private static int DailyBonusButtonTextId = 10467; [NonSerialized]
	private static int GetAwardButtonTextId = 10468;
	[NonSerialized]
	private static int FrameHeight = 300;

	/// <summary>
	/// Added to InnerLeft's x so the empty bar's start lies 6 units left of that node.
	/// </summary>
	[NonSerialized]
	private static float InnerLeftOffsetX = -6f;

	[NonSerialized]
	private static int GestureAreaWidth = 300;

	[NonSerialized]
	private static int GestureAreaHeight = 50;

	/// <summary>
	/// Static, so it is shared by every instance; each constructor overwrites it from the aspect
	/// category, and the most recently built frame decides it for all.
	/// </summary>
	[NonSerialized]
	private static Vector2 GestureAreaCenter;

	[NonSerialized]
	private static Vector2 WideGestureAreaCenter = new Vector2(260, 220);
	[NonSerialized]
	private static Vector2 DefaultGestureAreaCenter = new Vector2(350, 220);
	[NonSerialized]
	private static Vector2 StandardGestureAreaCenter = new Vector2(300, 280);

	/// <summary>
	/// A tap inside the area opens the panel only when the area's computed y is above this value.
	/// </summary>
	[NonSerialized]
	private static float GestureMinY = 140;

	[NonSerialized]
	private static float GestureOffsetY = -5;
	/// <summary>
	/// Localization ids for the quit, dismiss, daily-bonus and experience dialogs; several reuse
	/// the same id, such as 10054 for both the quit and dismiss titles.
	/// </summary>
	[NonSerialized]
	private static int QuitDialogTitleId = 10054; [NonSerialized]
	private static int QuitDialogMessageId = 10469; [NonSerialized]
	private static int QuitDialogConfirmId = 10006; [NonSerialized]
	private static int QuitDialogCancelId = 10040; [NonSerialized]
	private static int LeaderDismissTitleId = 10470; [NonSerialized]
	private static int LeaderDismissMessageId = 10471; [NonSerialized]
	private static int DismissDialogTitleId = 10054; [NonSerialized]
	private static int DismissDialogMessageId = 10472; [NonSerialized]
	private static int DismissDialogConfirmId = 10006; [NonSerialized]
	private static int DismissDialogCancelId = 10040; [NonSerialized]
	private static int DailyBonusConfirmTextId = 10470; [NonSerialized]
	private static int DailyBonusMessageId = 10473; [NonSerialized]
	private static int DailyBonusUpperTextId = 10607; [NonSerialized]
	private static int DailyBonusLaterTextId = 10197; [NonSerialized]
	private static int DailyBonusCancelTextId = 10040; [NonSerialized]
	private static int ExpHintTextId = 10578; [NonSerialized]
	private static int ExpInfoTextId = 10579;

	public CommunityDetailFrame(CommunityItem community)
	{
		this._community = community;

		// Loads the prefab from the asset bundle, clones it and keeps the clone's transform as the
		// frame root.
		this._frameView = ((GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/CommunityDetailFrame") as GameObject)).transform;

		this._frameView.gameObject.name = "CommunityDetailFrame";

		if(this._community != null)
		{
			bool flag;
			// True when the current user's role in this guild equals FirstTypeId; this one flag
			// chooses dismiss over quit and decides whether the setup button exists.
			flag = this._community.GetMemberRoleById(PlayerGeneralLogicV2.GetUserId()) == CommunityGeneralLogicData.FirstTypeId;
			Regex regex;
			// "#1" is the placeholder that the localized strings use for an inserted value.
			regex = new Regex("#1");

			CommonMenuUIData.SetTextWithFont(this._frameView.Find("LevelText"), LocalizationGeneralLogicData.GetText(LevelTextId) + this._community.GetLevel(), CommonMenuUIData.ColorOrange, false);

			CommonMenuUIData.SetTextWithFont(this._frameView.Find("NameText"), this._community.GetName(), CommonMenuUIData.ColorGrayMedium, true);

			CommonMenuUIData.SetTextById(this._frameView.Find("EXPText"), ExpTextId, CommonMenuUIData.ColorOrange, false);
			
			string str;
			str = LocalizationGeneralLogicData.GetText(IdTextId);
			// The text is only rewritten when it holds the placeholder; Replace swaps every "#1",
			// so with id 42 a text "ID #1" becomes "ID 42".
			if(regex.IsMatch(str))
				str = regex.Replace(str, this._community.GetId() + string.Empty);
			CommonMenuUIData.SetTextWithFont(this._frameView.Find("IDText"), str, CommonMenuUIData.ColorGrayMedium, true);

			// The declaration is prefixed with an ALB tag and resolved through ResolveAlbTag
			// before display.
			CommonMenuUIData.SetTextWithFont(this._frameView.Find("DeclarationText"), LocalizationGeneralLogicData.ResolveAlbTag("#!ALB(43)" + this._community.GetDeclaration()), CommonMenuUIData.ColorGrayMedium, true);
			
			float innerMiddleOrginalScaleX;
			// The bar's original scale and positions are read first, because the steps below
			// overwrite InnerRight and InnerMiddle from these values.
			innerMiddleOrginalScaleX = this._frameView.Find("EXPProgressBar/InnerMiddle").localScale.x;
			float innerRightOrginalPosX;
			innerRightOrginalPosX = this._frameView.Find("EXPProgressBar/InnerRight").localPosition.x;
			float innerLeftOrginalPosX;
			innerLeftOrginalPosX = this._frameView.Find("EXPProgressBar/InnerLeft").localPosition.x + InnerLeftOffsetX;

			float rate;
			// The fill ratio is clamped to 0..1: 150 exp of a 200 bonus gives 0.75, and 250 of 200
			// gives 1, so the bar never overruns.
			rate = Mathf.Clamp01((float)this._community.GetCurrentExp() / (float)this._community.GetLevelBonus());
			
			float innerMaxPosX;
			// Moves InnerRight between the left start and its original x: start -10, original 90,
			// rate 0.75 gives -10 + 100 × 0.75 = 65.
			innerMaxPosX = innerLeftOrginalPosX + (innerRightOrginalPosX - innerLeftOrginalPosX) * rate;
			
			this._frameView.Find("EXPProgressBar/InnerRight").localPosition = new Vector3(innerMaxPosX, this._frameView.Find("EXPProgressBar/InnerRight").localPosition.y, this._frameView.Find("EXPProgressBar/InnerRight").localPosition.z);

			// InnerMiddle's x scale shrinks by the same rate, so 0.75 leaves three quarters of its
			// original width.
			this._frameView.Find("EXPProgressBar/InnerMiddle").localScale = new Vector3(innerMiddleOrginalScaleX * rate, this._frameView.Find("EXPProgressBar/InnerMiddle").localScale.y, this._frameView.Find("EXPProgressBar/InnerMiddle").localScale.z);

			this._rankButton = new GeneralShortFunctionButton(this._frameView.Find("RankButton"), new ButtonCallback(this.OpenRankPage));
			CommonMenuUIData.SetTextById(this._frameView.Find("RankButton/ButtonText"), RankButtonTextId, CommonMenuUIData.ColorWhite, true);
			
			this._dailyBonusButton = new GeneralShortFunctionButton(this._frameView.Find("DailyBonusButton"), new ButtonCallback(this.OnDailyBonusClicked));
			// While a bonus is waiting, the button shows the award text and gets the highlight
			// shader; otherwise it keeps its plain label.
			if(this._community.HasDailyBonus())
			{
				CommonMenuUIData.SetTextById(this._frameView.Find("DailyBonusButton/ButtonText"), GetAwardButtonTextId, CommonMenuUIData.ColorWhite, true);
				this._dailyBonusButton.ApplyHighlightShader();
			}
			else
			{
				CommonMenuUIData.SetTextById(this._frameView.Find("DailyBonusButton/ButtonText"), DailyBonusButtonTextId, CommonMenuUIData.ColorWhite, true);
			}

			// With the flag set the button shows the dismiss label and goes through OnQuitClicked;
			// otherwise it shows the quit label and asks for confirmation directly.
			if(flag)
			{
				this._quitButton = new GeneralShortFunctionButton(this._frameView.Find("QuitButton"), new ButtonCallback(this.OnQuitClicked));
				CommonMenuUIData.SetTextById(this._frameView.Find("QuitButton/ButtonText"), DismissButtonTextId, CommonMenuUIData.ColorWhite, true);
			}
			else
			{
				this._quitButton = new GeneralShortFunctionButton(this._frameView.Find("QuitButton"), new ButtonCallback(this.ConfirmQuitCommunity));
				CommonMenuUIData.SetTextById(this._frameView.Find("QuitButton/ButtonText"), QuitButtonTextId, CommonMenuUIData.ColorWhite, true);
			}
			if(flag)
			{
				this._setupButton = new GeneralShortFunctionButton(this._frameView.Find("SetupButton"), new ButtonCallback(this.OpenSetupPage));
				CommonMenuUIData.SetTextById(this._frameView.Find("SetupButton/ButtonText"), SetupButtonTextId, CommonMenuUIData.ColorWhite, true);
			}
			else
			{
				this._setupButton = null;
				// Zero scale hides the node while it stays in the hierarchy; because no button
				// object exists, RefreshButtons skips it.
				this._frameView.Find("SetupButton").localScale = Vector3.zero;
			}
			// The badge icon shows the guild's badge id, and pressing it calls ShowBadgeDetail.
			this._badgeIconButton = new BadgeOnlyIconFrame(this._frameView.Find("BadgeIconButton").gameObject, new ButtonCallback(this.ShowBadgeDetail), this._community.GetBadgeId());
		}

		// The gesture and the detail panel are created even when the community is null.
		this._gesture = new Gesture();
		this._gesture.SetCallback(new ButtonCallback(this.OnGestureTapped));

		this._expDetailPanel = (GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/CommunityExpDetailPanel") as GameObject);
		// Starts hidden until a tap lands in the experience area.
		this._expDetailPanel.transform.localScale = Vector3.zero;

		// Picks the tap-area centre for the standard or wide category, and the default centre for
		// any other.
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
			GestureAreaCenter = StandardGestureAreaCenter;
		else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide)
			GestureAreaCenter = WideGestureAreaCenter;
		else
			GestureAreaCenter = DefaultGestureAreaCenter;
	}

	private void ShowBadgeDetail()
	{
		BadgeItem badgeItem;
		// Built from the guild's badge id and level for the dialog.
		badgeItem = new BadgeItem(this._community.GetBadgeId(), this._community.GetBadgeLevel());

		// The tag lookup stops a second dialog from opening while one exists; the new clone is
		// then found by the same tag to reach its component.
		if(GameObject.FindWithTag("ViewBadgeDetailDialog") == null)
		{
			((GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/ViewBadgeDetailDialog") as GameObject)).name = "ViewBadgeDetailDialog";
			((MonoViewBadgeDetailDialog)GameObject.FindWithTag("ViewBadgeDetailDialog").GetComponent(typeof(MonoViewBadgeDetailDialog))).Init(badgeItem, this._community, null, MonoViewBadgeDetailDialog.FROM_MY_COMMUNITY);
		}
	}

	/// <summary>
	/// Reads the Icon texture size, asks GetIconUVs for the UVs that belong to id, and writes them
	/// to the mesh; MeshFilter.mesh gives this renderer its own mesh copy, so other objects that
	/// share the asset keep their UVs.
	/// </summary>
	public virtual void SetIconLevel(int id)
	{
		int textureWidth;
		textureWidth = this._frameView.Find("Icon").GetComponent<Renderer>().material.mainTexture.width;
		int textureHeight;
		textureHeight = this._frameView.Find("Icon").GetComponent<Renderer>().material.mainTexture.height;
		((MeshFilter)this._frameView.Find("Icon").GetComponent(typeof(MeshFilter))).mesh.uv = CommunityGeneralLogicData.GetIconUVs(id, textureWidth, textureHeight);
	}

	/// <summary>
	/// Each button, the badge icon too, takes input; then the gesture is released.
	/// </summary>
	public virtual void RefreshButtons()
	{
		// Each button is checked for null because all of them stay unset when the community was
		// null, and the setup button is unset for non-leaders.
		if (this._rankButton != null)
			this._rankButton.ProcessInput();
		if (this._quitButton != null)
			this._quitButton.ProcessInput();
		if (this._setupButton != null)
			this._setupButton.ProcessInput();
		if (this._dailyBonusButton != null)
			this._dailyBonusButton.ProcessInput();
		if (this._badgeIconButton != null)
			this._badgeIconButton.ProcessInput();

		if (this._gesture != null)
			this._gesture.Release();
	}

	public virtual void DestroyViews()
	{
		// The frame and the detail panel are separate roots, so each is destroyed on its own.
		GameObject.Destroy(this._frameView.gameObject);
		GameObject.Destroy(this._expDetailPanel);
	}

	public virtual void OpenRankPage()
	{
		// Closes the current guild page, if one exists, before the rank bar opens.
		if ((bool)GameObject.FindWithTag("MyCommunityPageManager"))
			((MonoMyCommunityPageManager)GameObject.FindWithTag("MyCommunityPageManager").GetComponent(typeof(MonoMyCommunityPageManager))).Destroy();

		// Opens the rank bar only when none is tagged yet, and starts it on the all-rank page as
		// coming from the guild page.
		if(GameObject.FindWithTag("CommunityRankBoxPageMenuBar") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/CommunityRankBoxPageMenuBar")).name = "CommunityRankBoxPageMenuBar";
			((MonoCommunityRankBoxPageMenuBar)GameObject.FindWithTag("CommunityRankBoxPageMenuBar").GetComponent(typeof(MonoCommunityRankBoxPageMenuBar))).Init(MonoCommunityRankBoxPageMenuBar.FROM_MY_COMMUNITY_PAGE, MonoCommunityRankBoxPageMenuBar.ALL_RANK_PAGE);
		}
	}

	public virtual void ConfirmQuitCommunity()
	{
		if(GameObject.FindWithTag("GeneralDoubleButtonDialog") == null)
		{
			// The object is renamed, but it is found again by its tag; confirming calls
			// SendQuitCommunity, and cancel has no callback.
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog")).name = "AlertQuitDialog";
			((MonoGeneralDoubleButtonDialog)GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoGeneralDoubleButtonDialog))).Init(QuitDialogTitleId, QuitDialogMessageId, 0, 0, QuitDialogConfirmId, QuitDialogCancelId, new ButtonCallback(this.SendQuitCommunity), null);
		}
	}

	public virtual void SendQuitCommunity() 
	{
		// The quit packet is created with no arguments and goes out through the network manager
		// singleton.
		QuitCommunityWritePacket packet;
		packet = new QuitCommunityWritePacket();

		bool result;
		result = MonoNetworkManagerV2.GetInstance().SendPack(packet);
	}

	public virtual void OnQuitClicked()
	{
		// A guild with more than one member gets a one-button notice with no action; with one
		// member or fewer, a confirmation whose confirm button calls SendDismissCommunity.
		if(this._community.GetMemberCount() > 1)
		{
			if(GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "LeaderAlertDismissDialog";
				((MonoGeneralSingleButtonDialog)GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(LeaderDismissTitleId, LeaderDismissMessageId, null);
			}
		}
		else
		{
			if(GameObject.FindWithTag("GeneralDoubleButtonDialog") == null)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog")).name = "AlertDismissDialog";
				((MonoGeneralDoubleButtonDialog)GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoGeneralDoubleButtonDialog))).Init(DismissDialogTitleId, DismissDialogMessageId, 0, 0, DismissDialogConfirmId, DismissDialogCancelId, new ButtonCallback(this.SendDismissCommunity), null);
			}
		}
	}

	public virtual void SendDismissCommunity() 
	{
		// Like SendQuitCommunity, this sends a packet that is built with no arguments.
		DismissCommunityWritePacket packet;
		packet = new DismissCommunityWritePacket();

		bool result;
		result = MonoNetworkManagerV2.GetInstance().SendPack(packet);
	}

	public virtual void OpenSetupPage()
	{	
		// Closes the current guild page before the setup page opens, as OpenRankPage does.
		if ((bool)GameObject.FindWithTag("MyCommunityPageManager"))
			((MonoMyCommunityPageManager)GameObject.FindWithTag("MyCommunityPageManager").GetComponent(typeof(MonoMyCommunityPageManager))).Destroy();

		if(GameObject.FindWithTag("SetupCommunityPageManger") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/SetupCommunityPageManger")).name = "SetupCommunityPageManger";
			((MonoSetupCommunityPageManger)GameObject.FindWithTag("SetupCommunityPageManger").GetComponent(typeof(MonoSetupCommunityPageManger))).Init(MonoSetupCommunityPageManger.FROM_MY_COMMUNITY_PAGE, this._community, null);
		}
	}

	public virtual void OnDailyBonusClicked()
	{
		string positiveText;
		positiveText = LocalizationGeneralLogicData.GetText(DailyBonusConfirmTextId);

		string negativeText;
		negativeText = LocalizationGeneralLogicData.GetText(DailyBonusLaterTextId);

		string negativeMyCommunityText;
		negativeMyCommunityText = LocalizationGeneralLogicData.GetText(DailyBonusCancelTextId);

		string descriptionText;
		descriptionText = string.Empty;
		int priority;
		// The value from GetLevelMemberLimit is compared with DefaultGuildCategory; only on a
		// match does the dialog get a description, otherwise it stays empty and the regex below
		// finds nothing.
		priority = this._community.GetLevelMemberLimit();
		if(priority == CommunityGeneralLogicData.DefaultGuildCategory)
			descriptionText = LocalizationGeneralLogicData.GetText(DailyBonusMessageId);

		Regex regex;
		regex = new Regex("#1");
		if(regex.IsMatch(descriptionText))
			descriptionText = regex.Replace(descriptionText, this._community.GetDailyBonusRemaining() + string.Empty);
		
		string upperDescriptionText;
		upperDescriptionText = LocalizationGeneralLogicData.GetText(DailyBonusUpperTextId);

		if(GameObject.FindWithTag("GeneralDoubleButtonDialog") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog")).name = "AlertDismissDialog";
			((MonoGeneralDoubleButtonDialog)GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoGeneralDoubleButtonDialog))).Init(positiveText, descriptionText, upperDescriptionText, string.Empty, negativeText, negativeMyCommunityText, new ButtonCallback(this.SendGetAward), null);

			// Moves Desp1Text 22 world units down after Init; each FindWithTag resolves to the
			// dialog just created, because the check above found none before it.
			GameObject.FindWithTag("GeneralDoubleButtonDialog").transform.Find("Desp1Text").position = new Vector3(GameObject.FindWithTag("GeneralDoubleButtonDialog").transform.Find("Desp1Text").position.x, GameObject.FindWithTag("GeneralDoubleButtonDialog").transform.Find("Desp1Text").position.y - 22, GameObject.FindWithTag("GeneralDoubleButtonDialog").transform.Find("Desp1Text").position.z);
		}
	}

	public virtual void SendGetAward() 
	{
		GetCommunityAwardWritePacket packet;
		packet = new GetCommunityAwardWritePacket();
		
		bool result;
		result = MonoNetworkManagerV2.GetInstance().SendPack(packet);	

		// After the award packet is sent, the wave number is set to the player's current stamina.
		LevelGeneralLogicV2.SetWaveNumber(PlayerGeneralLogicV2.GetStamina());
	}

	private void OnGestureTapped()
	{
		float x;
		x = GestureAreaCenter.x;
		float y;
		// The area's y is taken relative to the frame's world y: centre 220, offset -5 and a frame
		// at y 50 give 165, which passes GestureMinY 140, while a frame at y 100 gives 115 and
		// keeps the panel hidden.
		y = GestureAreaCenter.y + GestureOffsetY - this._frameView.position.y;
		
		if(this._gesture.IsTapInArea(new Vector2(x, y), GestureAreaWidth, GestureAreaHeight))
		{
			if(y > GestureMinY)
			{
				// Opens only from the hidden state; a tap in the area while the panel shows falls
				// through to the hide below, so repeated taps toggle it.
				if(this._expDetailPanel.transform.localScale == Vector3.zero)
				{
					CommonMenuUIData.SetTextById(this._expDetailPanel.transform.Find("HintText"), ExpHintTextId, CommonMenuUIData.ColorGrayMedium, true);	
					string informationText;
					// Appends current exp and level bonus as "150/200" after the info label.
					informationText = LocalizationGeneralLogicData.GetText(ExpInfoTextId) + this._community.GetCurrentExp() + "/" + this._community.GetLevelBonus();
					CommonMenuUIData.SetTextWithFont(this._expDetailPanel.transform.Find("ExpText"), informationText, CommonMenuUIData.ColorGrayMedium, true);					
					this._expDetailPanel.transform.localScale = Vector3.one;

					float xPos;
					// Places the panel 80 units left of the frame and 70 units above it, in world
					// space.
					xPos = this._frameView.position.x - 80;
					this._expDetailPanel.transform.position = new Vector3(xPos, this._expDetailPanel.transform.position.y, this._expDetailPanel.transform.position.z);					

					float yPos;
					yPos = this._frameView.position.y + 70;
					this._expDetailPanel.transform.position = new Vector3(this._expDetailPanel.transform.position.x, yPos, this._expDetailPanel.transform.position.z);
					return;
				}
			}
		}
		// Reached on a tap outside the area, below GestureMinY, or while the panel is already
		// showing; each of these hides it.
		this._expDetailPanel.transform.localScale = Vector3.zero;
	}

	public virtual Transform GetTransform()
	{
		return this._frameView;
	}
	
	public virtual int GetId()
	{
		// Returns the constant FrameHeight, 300.
		return FrameHeight;
	}

	public virtual string GetName()
	{
		// "communityFrame:" followed by the guild id, so id 42 gives "communityFrame:42".
		return "communityFrame:" + this._community.GetId();
	}

}
