using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// The game servers of ServerGeneralLogicData and the one the player plays on. The chosen server
/// id is kept in PlayerPrefs, so later starts pick it without asking.
/// </summary>
[Serializable]
public class ServerGeneralLogic
{
	[NonSerialized]
	public static string ServerIdKey = "ServerID";

	[NonSerialized]
	private static int _currentIndex;

	[NonSerialized]
	private static List<ServerItem> _serverList;

	/// <summary>
	/// Reads the server list and takes the stored server, or the first one until one is chosen.
	/// </summary>
	public static void Init()
	{
		ServerGeneralLogicData.LoadServerData();
		_serverList = new List<ServerItem>();
		for (int i = 0; i < ServerGeneralLogicData.ServerIds.Length; i++)
		{
			_serverList.Add(new ServerItem(ServerGeneralLogicData.ServerIds[i], ServerGeneralLogicData.Recommended[i]));
		}
		int index = IndexOf(PlayerPrefs.GetInt(ServerIdKey, 0));
		_currentIndex = index >= 0 ? index : 0;
	}

	private static int IndexOf(int serverId)
	{
		return System.Array.IndexOf(ServerGeneralLogicData.ServerIds, serverId);
	}

	public static List<ServerItem> GetServerList() => _serverList;

	/// <summary>
	/// Takes the stored server, or the only server when the list has one. False when the player
	/// must choose.
	/// </summary>
	public static bool GetAndSetServer()
	{
		int index = IndexOf(PlayerPrefs.GetInt(ServerIdKey, 0));
		if (index < 0 && ServerGeneralLogicData.ServerIds.Length == 1)
		{
			index = 0;
			PlayerPrefs.SetInt(ServerIdKey, ServerGeneralLogicData.ServerIds[0]);
		}
		if (index < 0)
		{
			return false;
		}
		_currentIndex = index;
		return true;
	}

	/// <summary>Chooses the server with the given id and stores the choice.</summary>
	public static void SetServerValue(int serverId)
	{
		int index = IndexOf(serverId);
		if (index < 0)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_currentIndex = index;
		PlayerPrefs.SetInt(ServerIdKey, serverId);
	}

	/// <summary>A server choice is stored, so changing server needs a new login.</summary>
	public static bool IsBound() => IndexOf(PlayerPrefs.GetInt(ServerIdKey, 0)) >= 0;

	public static bool IsLoggedIn() => PlayerGeneralLogicV2.GetUserId() != 0;

	public static int GetCurrentServerId() => ServerGeneralLogicData.ServerIds[_currentIndex];
	public static int GetServerId() => GetCurrentServerId();
	public static string GetCurServer() => string.Empty + GetCurrentServerId();

	/// <summary>The text id of the current server's name.</summary>
	public static int FetchServerIdIfNecessary() => UnityBuiltins.parseInt(ServerGeneralLogicData.DisplayNames[_currentIndex]);

	public static string GetServerAddress() => ServerGeneralLogicData.ServerAddresses[_currentIndex];
	public static int GetServerPort() => ServerGeneralLogicData.ServerPorts[_currentIndex];
	public static string GetIP() => ServerGeneralLogicData.ServerAddresses[_currentIndex];
	public static string GetDownloadServer() => ServerGeneralLogicData.DownloadUrls[_currentIndex];
	public static string GetWebViewHost() => ServerGeneralLogicData.WebviewServerAddresses[_currentIndex];
	public static string GetFeedbackHost() => ServerGeneralLogicData.MainWebsites[_currentIndex];

	/// <summary>Host of the forum account pages.</summary>
	public static string kts() => ServerGeneralLogicData.MainWebsites[_currentIndex];

	/// <summary>Base of the payment notify addresses.</summary>
	public static string ktu() => "http://" + ServerGeneralLogicData.OaServerAddresses[_currentIndex];

	/// <summary>Host of the account web pages.</summary>
	public static string rgh() => ServerGeneralLogicData.CmsServerAddresses[_currentIndex];

	/// <summary>Whether the current server takes logins with the game's own accounts.</summary>
	public static bool rgn() => ServerGeneralLogicData.EnableLogin[_currentIndex];

	public static bool IsInviteCodeAvailable() => ServerGeneralLogicData.InviteCodeOpen[_currentIndex];

	/// <summary>The player's name as shared in invitations.</summary>
	public static string GetUsername() => PlayerGeneralLogicV2.GetNickName();
}
