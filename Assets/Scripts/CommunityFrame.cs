/*
 * A clickable row that represents one guild in a list of guilds the player can join.
 * SimpleRectButtonBase receives the row size and the frame transform and routes clicks to OnClick,
 * which opens the guild detail dialog unless the press is on the join button. ProcessInput feeds
 * the row first and then its join button. JoinCommunity uses a pending flag in
 * CommunityGeneralLogic, so a second request shows a failure dialog instead of sending again.
 * DestroyViews removes the cloned prefab.
 */
using System;
using UnityEngine;
[Serializable]
public class CommunityFrame : SimpleRectButtonBase, Combat.IPlayerRef
{
	private GameObject _frameView;

	private CommunityItem _community;

	/// <summary>
	/// Always created; when the guild's permission type is UnusedGuildCounterA it is hidden and
	/// deactivated.
	/// </summary>
	private GeneralShortFunctionButton _joinButton;
	[NonSerialized]
	private static int CaptionTextId = 10457; [NonSerialized]
	private static int LevelTextId = 10024; [NonSerialized]
	private static int InfoTextId = 10458; [NonSerialized]
	private static int MemberTextId = 10459; [NonSerialized]
	private static int DetailTextId = 10460; [NonSerialized]
	private static int JoinTextId = 10461; [NonSerialized]
	private static int StatusTextId = 10551; [NonSerialized]
	private static int JoinFailTitleId = 10529; [NonSerialized]
	private static int JoinFailMessageId = 10582;
	/// <summary>
	/// Width 786 and inner height 112 are passed to the base; FrameHeight, 135, is what GetId
	/// returns.
	/// </summary>
	[NonSerialized]
	private static int FrameWidth = 786; [NonSerialized]
	private static int FrameInnerHeight = 112;
	[NonSerialized]
	private static int FrameHeight = 135;

	/// <summary>
	/// Builds the row of one guild: badge, name, level, declaration and member count, with the
	/// button that asks to join it.
	/// </summary>
	public CommunityFrame(CommunityItem community) : base(null, null, FrameWidth, FrameInnerHeight)
	{
		this._community = community;
		this._frameView = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/CommunityFrame")) as GameObject;
		// The object is named with the guild id as text.
		this._frameView.name = GetName();
		SetIconLevel(community.GetBadgeId());
		CommonMenuUIData.SetTextWithFont(this._frameView.transform.Find("NameText"), LocalizationGeneralLogicData.GetText(CaptionTextId) + community.GetName(), CommonMenuUIData.ColorOrange, true);
		CommonMenuUIData.SetTextWithFont(this._frameView.transform.Find("LevelText"), LocalizationGeneralLogicData.GetText(LevelTextId) + community.GetLevel(), CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextWithFont(this._frameView.transform.Find("InfoText"), LocalizationGeneralLogicData.GetText(InfoTextId) + community.GetDeclaration(), CommonMenuUIData.ColorGrayMedium, true);
		// The member count and the maximum are joined by "/", so 12 and 30 show as "12/30" after
		// the label.
		CommonMenuUIData.SetTextWithFont(this._frameView.transform.Find("MemberText"), LocalizationGeneralLogicData.GetText(MemberTextId) + community.GetMemberCount() + "/" + community.GetMaxMemberCount(), CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(this._frameView.transform.Find("DetailText"), DetailTextId, CommonMenuUIData.ColorGrayMedium, true);
		this._joinButton = new GeneralShortFunctionButton(this._frameView.transform.Find("JoinButton"), new CompilerGenerated.ButtonCallback(JoinCommunity));
		CommonMenuUIData.SetTextById(this._frameView.transform.Find("JoinButton/ButtonText"), JoinTextId, CommonMenuUIData.ColorWhite, true);
		// A guild that takes no requests shows its status instead of the button.
		if (community.GetPermissionType() == CommunityGeneralLogicData.UnusedGuildCounterA)
		{
			// Zero scale hides the button, it is deactivated, and the status text takes its place.
			this._frameView.transform.Find("JoinButton").localScale = Vector3.zero;
			this._joinButton.Deactivate();
			CommonMenuUIData.SetTextById(this._frameView.transform.Find("StatusText"), StatusTextId, CommonMenuUIData.ColorGrayMedium, true);
		}
		// The frame transform is passed as both arguments to the base's SetButtons.
		SetButtons(this._frameView.transform, this._frameView.transform);
	}

	public virtual void SetIconLevel(int id)
	{
		int textureWidth;
		textureWidth = this._frameView.transform.Find("Icon").GetComponent<Renderer>().material.mainTexture.width;
		int textureHeight;
		textureHeight = this._frameView.transform.Find("Icon").GetComponent<Renderer>().material.mainTexture.height;
		((MeshFilter)this._frameView.transform.Find("Icon").GetComponent(typeof(MeshFilter))).mesh.uv = CommunityGeneralLogicData.GetIconUVs(id, textureWidth, textureHeight);
	}

	public override void OnClick()
	{
		// A press inside the join button is left to that button, so the row does not open the
		// detail dialog as well.
		if(this._joinButton.IsInRange())
			return;	
		
		if(GameObject.FindWithTag("ViewCommunityDetailDialog") == null)
		{
			// One detail dialog at most; it is started with this guild and marked as coming from
			// the search list.
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/ViewCommunityDetailDialog")).name = "ViewCommunityDetailDialog";
			((MonoViewCommunityDetailDialog)GameObject.FindWithTag("ViewCommunityDetailDialog").GetComponent(typeof(MonoViewCommunityDetailDialog))).Init(this._community, MonoViewCommunityDetailDialog.FROM_SEARCH_JOIN_COMMUNITY);
		}
	}

	public override void PlayClickSound()
	{
		// The click sound plays only when a MainMenuTab object exists to supply the audio manager.
		if ((bool)GameObject.FindWithTag("MainMenuTab"))
			((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
	}

	public override void ProcessInput()
	{
		// The base runs the row's own press handling before the join button sees the input.
		base.ProcessInput();
		if (this._joinButton != null)
			this._joinButton.ProcessInput();
	}

	public virtual void DestroyViews()
	{
		GameObject.Destroy(this._frameView);
	}
	
	public virtual string GetName()
	{
		return this._community.GetId() + string.Empty;
	}

	public virtual Transform GetTransform()
	{
		return this._frameView.transform;
	}

	/// <summary>
	/// Left empty: the row shows no pressed or released visual.
	/// </summary>
	protected override void ShowPressedVisual()
	{
	}
	
	protected override void ShowReleasedVisual()
	{
	}
	
	public virtual int GetId()
	{
		return FrameHeight;
	}

	public virtual void JoinCommunity()
	{
		// While an earlier join is pending, a failure dialog opens and nothing is sent; otherwise
		// the flag is set before the packet is sent.
		if(CommunityGeneralLogic.IsJoinPending())
		{
			if(GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
			{
				GameObject go;
				go = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")) as GameObject;
				go.name = "FailDialog";
				((MonoGeneralSingleButtonDialog)go.GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(JoinFailTitleId, JoinFailMessageId, null);				
			}
		}
		else
		{
			CommunityGeneralLogic.SetJoinPending();
			JoinCommunityWritePacket packet;
			// The guild id is cast to int for the packet.
			packet = new JoinCommunityWritePacket((int)this._community.GetId());
		
			bool result;
			result = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		}
	}
}
