/*
 * One row of the friend ranking, built from a RankItem. It instantiates the RankFrame prefab,
 * names it with the uid and fills its icon and texts. The data comes from the player's own records
 * for the player's row, or from a friend lookup for the others. The same view is passed as both
 * button states, and click, sound and the pressed and released visuals do nothing, so the row
 * never changes look when touched.
 */
using System;

using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class RankFrame : SimpleRectButtonBase, Combat.IPlayerRef
{
	[NonSerialized]
	private static int NAME_TEXT = 10024;
	
	[NonSerialized]
	private static int POINT_TEXT = 10084;
	
	[NonSerialized]
	private static int POINT_NUM_TEXT = 10115;
	
	[NonSerialized]
	private static int RANK_TEXT = 10413;

	[NonSerialized]
	private static int FRAME_WIDTH = 375;
	[NonSerialized]
	private static int FRAME_HEIGHT = 120;
	
	[NonSerialized]
	private static int DefaultISOID = 64;

	[NonSerialized]
	private static int POINT_RANK_REWARD_IN_SCORE = 3;
	
	private GameObject _frameView;
	private RankItem _rankItem;
	private bool _isMe;

	/// <summary>
	/// Builds the row of one ranked player; the player's own row is drawn from their own data.
	/// </summary>
	public RankFrame(RankItem rankItem) : base(null, null, FRAME_WIDTH, FRAME_HEIGHT)
	{
		this._rankItem = rankItem;
		this._isMe = rankItem.GetUid() == PlayerGeneralLogicV2.GetUserId();
		this._frameView = Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/RankFrame")) as GameObject;
		// The view is named with the uid, the same string GetName returns.
		this._frameView.name = GetName();
		RefreshView();
		// RefreshView runs before SetButtons, so the texts and icon are in place when the base
		// takes the view.
		SetButtons(this._frameView.transform, this._frameView.transform);
	}
	
	private void RefreshView()
	{
		string name;
		int level;
		int characterId;
		
		if (_isMe)
		{
			name = PlayerGeneralLogicV2.GetDisplayName();
			level = PlayerGeneralLogicV2.GetExpLevel();
			characterId = PlayerGeneralLogicV2.GetGlobalLevelIndex();
		}
		else
		{
			FriendItemV2 friend = FriendGeneralLogicV2.FindFriend(this._rankItem.GetUid());
			// If the friend is not found, the name is null, the level 0 and the icon index 0.
			if(friend !=null)
			{
				name = friend.GetDisplayName();
				level = friend.GetLevel();
				characterId = friend.GetInfiniteLevelPointValue();
			}else
			{
				name = default(string);
				level = default(int);
				characterId = default(int);
			}

		}
		
		SetIcon(characterId);

		// The player's own name is orange; every other name is gray.
		Color color = this._isMe ? CommonMenuUIData.ColorOrange : CommonMenuUIData.ColorGrayMedium;
		
		// The level label is localized text 10024 with the level number appended.
		CommonMenuUIData.SetTextWithFont(this._frameView.transform.Find("LevelText"), LocalizationGeneralLogicData.GetText(NAME_TEXT) + level,
		                                                                   CommonMenuUIData.ColorGrayMedium, false);
		CommonMenuUIData.SetTextWithFont(this._frameView.transform.Find("NameText"), name, color, true);
		CommonMenuUIData.SetTextWithFont(this._frameView.transform.Find("PointNumText"), string.Empty + this._rankItem.GetPoint(),
		                                                                   CommonMenuUIData.ColorOrange, false);
		
		string pointText = LocalizationGeneralLogicData.GetText(RANK_TEXT);
		CommonMenuUIData.SetTextWithFont(this._frameView.transform.Find("PointText"), pointText, CommonMenuUIData.ColorGrayMedium, true);
		// Ranks 1 to 3 are orange and the rest gray, so tied rows such as 2, 2 both show orange.
		Color textColor = this._rankItem.GetRank() > 3 ? CommonMenuUIData.ColorGrayMedium : CommonMenuUIData.ColorOrange;
		CommonMenuUIData.SetTextWithFont(this._frameView.transform.Find("RankNumText"), string.Empty + this._rankItem.GetRank(),
		                                                                   textColor,false);
	}

	private void SetIcon(int characterId)
	{
		// The icon index is split into a sheet number and a position in it. With 8 costumes per
		// level, index 20 gives sheet 19 / 8 = 2 and position 20 - 16 = 4. Indexes 1 to 8 give
		// sheet 0, which keeps the prefab's own material.
		int id = (characterId - 1) / CostumeGeneralLogicV2.CostumeCountInEachLevel;
		if (id > 0)
		{
			// Sheet materials are cached in FriendFrame.MaterialCache, which is shared with
			// FriendFrame, so each sheet is loaded once.
			if (!FriendFrame.MaterialCache.ContainsKey(id))
				FriendFrame.MaterialCache.Add(id, AssetBundleDataV2.LoadAsset(@"MenusV2/Friend/AllFriendIConsAdditional/AllFriendIcons" + id) as Material);
			
			_frameView.transform.Find(@"Icon").renderer.material = FriendFrame.MaterialCache[id];
			characterId -= id * CostumeGeneralLogicV2.CostumeCountInEachLevel;
		}
		
		// The texture size is read after any material swap, so the UVs are computed for the sheet
		// actually shown.
		float _texWidth = ((Renderer) ((MeshFilter) _frameView.transform.Find("Icon").GetComponent(typeof(MeshFilter))).renderer).material.mainTexture.width;
		float _texHeight = ((Renderer) ((MeshFilter) _frameView.transform.Find("Icon").GetComponent(typeof(MeshFilter))).renderer).material.mainTexture.height;

		((MeshFilter) _frameView.transform.Find("Icon").GetComponent(typeof(MeshFilter))).mesh.uv = FriendGeneralLogicDataV2.GetFriendIconUvs(characterId, (int)_texWidth, (int)_texHeight);
	}

	public override void OnClick()
	{
	}
	
	public override void PlayClickSound()
	{
	}

	public override void ProcessInput()
	{
		base.ProcessInput();
	}

	public virtual void DestroyView()
	{
		Object.Destroy(this._frameView);
	}

	public virtual Transform GetTransform()
	{
		return this._frameView.transform;
	}
	
	public virtual int GetId()
	{
		return FRAME_HEIGHT;
	}
	
	public virtual int __nffe679bb831c95b67dc17819()
	{
		return DefaultISOID;
	}
	
	public virtual string GetName()
	{
		// The uid as a string; the box manager uses the same form to detect duplicate rows.
		return string.Empty + this._rankItem.GetUid();
	}
	protected override void ShowPressedVisual()
	{
	}
	
	protected override void ShowReleasedVisual()
	{
	}
}
