using System;
using CompilerGenerated;
using UnityEngine;

/// <summary>
/// The card of a ranked player: name, rank and score at once, then level, power and icon when the
/// server has sent the player's data.
/// </summary>
[Serializable]
public class MonoViewPlayerDetailDialog : MonoDialogBase
{
	private BackButton _backButton;

	private int _playerId;

	[NonSerialized]
	private static int RANK_TEXT_ID = 10824;

	[NonSerialized]
	private static int LEVEL_TEXT_ID = 10024;

	[NonSerialized]
	private static int POWER_TEXT_ID = 10115;

	public override void Awake()
	{
		base.Awake();
		GameObject backButton = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton"));
		backButton.transform.parent = transform;
		_backButton = new BackButton(backButton.transform, new ButtonCallback(Destroy));
	}

	public override void Update()
	{
		base.Update();
		if (!IsActive())
			return;
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null)
			return;
		_backButton.ProcessInput();
	}

	/// <summary>
	/// Shows what the ranking knows of the player and asks the server for the rest.
	/// </summary>
	public virtual void InitWithRankPlayerItem(RankPlayerItem rankPlayerItem)
	{
		_playerId = rankPlayerItem.GetPlayerId();
		CommonMenuUIData.SetTextWithFont(transform.Find("NameText"), rankPlayerItem.GetName(), CommonMenuUIData.ColorWhite, true);
		CommonMenuUIData.SetTextWithFont(transform.Find("RankText"), LocalizationGeneralLogicData.GetText(RANK_TEXT_ID) + rankPlayerItem.GetRank() + "  " + rankPlayerItem.GetScore(), CommonMenuUIData.ColorOrange, true);
		transform.Find("LevelText").localScale = Vector3.zero;
		transform.Find("PowerText").localScale = Vector3.zero;
		MonoNetworkManagerV2.GetInstance().SendPack(new GetPlayerMetaWritePacket(_playerId));
	}

	/// <summary>
	/// The server's data of the player; data of anyone else is left alone.
	/// </summary>
	public virtual void ShowPlayerDetail(FriendItemV2 player)
	{
		if (player.GetPlayerId() != _playerId)
			return;
		CommonMenuUIData.SetTextWithFont(transform.Find("NameText"), player.GetDisplayName(), CommonMenuUIData.ColorWhite, true);
		transform.Find("LevelText").localScale = Vector3.one;
		transform.Find("PowerText").localScale = Vector3.one;
		CommonMenuUIData.SetTextWithFont(transform.Find("LevelText"), LocalizationGeneralLogicData.GetText(LEVEL_TEXT_ID) + player.GetLevel(), CommonMenuUIData.ColorWhite, true);
		CommonMenuUIData.SetTextWithFont(transform.Find("PowerText"), LocalizationGeneralLogicData.GetText(POWER_TEXT_ID) + player.GetPower(), CommonMenuUIData.ColorWhite, true);
	}

	public override void Destroy()
	{
		if (_backButton != null)
		{
			_backButton.DestroyButton();
			_backButton = null;
		}
		base.Destroy();
	}
}
