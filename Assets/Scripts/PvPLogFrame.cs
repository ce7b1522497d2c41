/*
 * Builds one entry of the PvP log list from a PvPLogItem; the parameterless constructor instead
 * builds a frame that shows only the win text. The item constructor creates the frame view and
 * writes a localized result sentence. Its colour and text depend on the log type and the win flag,
 * and the opponent's name replaces #1. Through IPlayerRef the entry exposes its view, a name and
 * an ID to whatever list holds it.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using Boo.Lang.Runtime;
using Combat;
using Object = UnityEngine.Object;

[Serializable]
public class PvPLogFrame : IPlayerRef
{
	[NonSerialized]
	private static int FRAME_WIDTH = 375;
	[NonSerialized]
	private static int FRAME_HEIGHT = 120;
	[NonSerialized]
	private static int FRAME_HEIGHT_SPLIT = 60;

	[NonSerialized]
	private static int WIN_TEXT_ID = 10715;
	[NonSerialized]
	private static int[] CONTENT_TEXT_ID = new int[] {10705, 10706, 10707, 10708};

	private GameObject _frameView;

	private PvPLogItem _logItem;
	private int _frameID;

	public PvPLogFrame(PvPLogItem logItem, int frameID)
	{
		_logItem = logItem;

		_frameView = Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/PvP/PvPLogFrame") as GameObject) as GameObject;

		_frameID = frameID;
		InitContent();
	}

	public PvPLogFrame()
	{
		_logItem = null;

		// Frame ID 999 makes GetName return "999" for this frame.
		_frameID = 999;

		_frameView = Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/PvP/PvPLogFrame") as GameObject) as GameObject;

		Color color = CommonMenuUIData.ColorOrange;
		CommonMenuUIData.SetTextById(_frameView.transform.Find("InnerText"), WIN_TEXT_ID, color, true);
	}

	private void InitContent()
	{
		Color textColor;
		textColor = default(Color);
		string resultText = null;

		// Log type 2 uses gray for a win and vermilion for a loss, with the first two content
		// texts; every other type uses orange with the last two.
		if(_logItem._type == 2)
		{
			if(_logItem._isWin)
			{
				textColor = CommonMenuUIData.ColorGrayMedium;
				resultText = LocalizationGeneralLogicData.GetText(CONTENT_TEXT_ID[0]);
			}
			else
			{
				textColor = CommonMenuUIData.ColorVermilion;
				resultText = LocalizationGeneralLogicData.GetText(CONTENT_TEXT_ID[1]);
			}
		}
		else
		{
			if(_logItem._isWin)
			{
				textColor = CommonMenuUIData.ColorOrange;
				resultText = LocalizationGeneralLogicData.GetText(CONTENT_TEXT_ID[2]);
			}
			else
			{
				textColor = CommonMenuUIData.ColorOrange;
				resultText = LocalizationGeneralLogicData.GetText(CONTENT_TEXT_ID[3]);
			}
		}

		Regex regex = new Regex("#1");
		// The fallback name is the localized default player name followed by the opponent's UID.
		// The first match among sorted friends, then friends, then community members replaces it.
		string playerName = RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(FriendItemV2.DefaultPlayerNameKey), _logItem._fightWithUID);
		//0Friend
		bool isFind = false;
		FriendItemV2 playerItem = FriendGeneralLogicV2.FindSortedFriend(_logItem._fightWithUID);
		if(!object.ReferenceEquals(playerItem, null))
		{
			isFind = true;
			playerName = playerItem.GetDisplayName();
		}

		//1MyFriend
		if(!isFind)
		{
			playerItem = FriendGeneralLogicV2.FindFriend(_logItem._fightWithUID);
			if(!object.ReferenceEquals(playerItem, null))
			{
				isFind = true;
				playerName = playerItem.GetDisplayName();
			}
		}

		//2community
		if(!isFind)
		{
			MemberItem pvpItem = CommunityGeneralLogic.FindMember(_logItem._fightWithUID);
			if(!object.ReferenceEquals(pvpItem, null))
			{
				isFind = true;
				playerName = pvpItem.GetNickName();
			}
		}

		// Every #1 in the chosen text becomes the player name; a text without #1 is left as it is.
		if(regex.IsMatch(resultText))
			resultText = regex.Replace(resultText, RuntimeServices.op_Addition(string.Empty, playerName));

		CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("InnerText"), resultText, textColor, true);
	}

	public virtual string GetName()
	{
		return RuntimeServices.op_Addition(string.Empty, _frameID);
	}

	//return interface value
	public virtual Transform GetTransform()
	{
		return _frameView.transform;
	}

	/// <summary>
	/// Returns FRAME_HEIGHT_SPLIT (60) for every frame, not _frameID.
	/// </summary>
	public virtual int GetId()
	{
		return FRAME_HEIGHT_SPLIT;
	}

	public virtual void Release()
	{
		Object.Destroy(_frameView);
	}
}
