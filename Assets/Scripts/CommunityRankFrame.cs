/*
 * A clickable row that represents one guild in a ranking list. The rank type given to the
 * constructor chooses what the row shows: the all and local rankings use GetRank with a
 * contribution line, and the finish-level ranking uses its own rank with the finish time in local
 * time. Any other rank type makes both helpers throw, so the constructor fails. A click opens the
 * guild detail dialog, marked as coming from the ranking view.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
[Serializable]
public class CommunityRankFrame : SimpleRectButtonBase, Combat.IPlayerRef
{
	private GameObject _frameView;

	private CommunityItem _community;

	/// <summary>
	/// Compared against CommunityGeneralLogic's RankType constants by GetRankValue and
	/// GetRankDescription.
	/// </summary>
	private int _rankType;
	[NonSerialized]
	private static int LevelTextId = 10024; [NonSerialized]
	private static int ContributionTextId = 10514; [NonSerialized]
	private static int MemberTextId = 10459; [NonSerialized]
	private static int FinishTimeTextId = 10770;
	/// <summary>
	/// Same sizes as the join row: 786 by 112 for the base, and FrameHeight 135 for GetId.
	/// </summary>
	[NonSerialized]
	private static int FrameWidth = 786; [NonSerialized]
	private static int FrameInnerHeight = 112;
	[NonSerialized]
	private static int FrameHeight = 135;

	/// <summary>
	/// Builds the row of one guild in a ranking of rankType: its rank, badge, name, level, member
	/// count, and the contribution or finish time that ranks it.
	/// </summary>
	public CommunityRankFrame(CommunityItem community, int rankType) : base(null, null, FrameWidth, FrameInnerHeight)
	{
		this._community = community;
		this._rankType = rankType;
		this._frameView = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/CommunityRankFrame")) as GameObject;
		this._frameView.name = GetName();
		SetIconLevel(community.GetBadgeId());
		// The rank number is printed as plain text.
		CommonMenuUIData.SetTextWithFont(this._frameView.transform.Find("RankText"), GetRankValue() + string.Empty, CommonMenuUIData.ColorOrange, true);
		CommonMenuUIData.SetTextWithFont(this._frameView.transform.Find("NameText"), community.GetName(), CommonMenuUIData.ColorOrange, true);
		CommonMenuUIData.SetTextWithFont(this._frameView.transform.Find("LevelText"), LocalizationGeneralLogicData.GetText(LevelTextId) + community.GetLevel(), CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextWithFont(this._frameView.transform.Find("MemberText"), LocalizationGeneralLogicData.GetText(MemberTextId) + community.GetMemberCount() + "/" + community.GetMaxMemberCount(), CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextWithFont(this._frameView.transform.Find("DescText"), GetRankDescription(), CommonMenuUIData.ColorGrayMedium, true);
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
		// The row has no child button, so every click opens the detail dialog when none is open
		// yet.
		if(GameObject.FindWithTag("ViewCommunityDetailDialog") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/ViewCommunityDetailDialog")).name = "ViewCommunityDetailDialog";
			((MonoViewCommunityDetailDialog)GameObject.FindWithTag("ViewCommunityDetailDialog").GetComponent(typeof(MonoViewCommunityDetailDialog))).Init(this._community, MonoViewCommunityDetailDialog.FROM_VIEW_COMMUNITY_RANKING);
		}
	}

	public override void PlayClickSound()
	{
		if ((bool)GameObject.FindWithTag("MainMenuTab"))
			((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
	}

	public override void ProcessInput()
	{
		// Only the base input runs; the row has no child buttons.
		base.ProcessInput();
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

	private int GetRankValue()
	{
		// The default of 0 is overwritten by every branch that does not throw.
		int serverSkillPoint = default(int);
		if (this._rankType == CommunityGeneralLogic.RankTypeAll || this._rankType == CommunityGeneralLogic.RankTypeLocal)
			serverSkillPoint = this._community.GetRank();
		else if (this._rankType == CommunityGeneralLogic.RankTypeFinishLevel)
			serverSkillPoint = this._community.GetFinishLevelRank();
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		return serverSkillPoint;
	}

	private string GetRankDescription()
	{
		string descriptionText = null;
		if (this._rankType == CommunityGeneralLogic.RankTypeAll || this._rankType == CommunityGeneralLogic.RankTypeLocal)
		{
			descriptionText = LocalizationGeneralLogicData.GetText(ContributionTextId);
			
			Regex regex;
			regex = new Regex("#1");
			if(regex.IsMatch(descriptionText))
				descriptionText = regex.Replace(descriptionText, this._community.GetContributionPoint() + string.Empty);
		}
		else if (this._rankType == CommunityGeneralLogic.RankTypeFinishLevel)
		{
			string localTimeString;
			// GlobalVars turns the Unix timestamp into a DateTime, which is shifted to the
			// device's local time and formatted as month/day and 24-hour time, such as "03/07
			// 14:05".
			localTimeString = GlobalVars.FromUnixTimestamp(this._community.GetFinishLevelTime()).ToLocalTime().ToString("MM/dd HH:mm");
			
			// The label, a space, then the time.
			descriptionText = LocalizationGeneralLogicData.GetText(FinishTimeTextId) + " " + localTimeString;
		}
		else
		{
			// An unknown rank type throws, as GetRankValue does.
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return descriptionText;	
	}

}
