/*
 * Reads the server list from a JSON text asset into parallel static arrays, one array per field.
 * Index i of every array describes the same entry of the "servers" array. Nothing is filled until
 * LoadServerData runs, so every array is null before that. Each call replaces all arrays with
 * fresh ones sized to the current list. The four numbered codes are plain constants that the
 * loader does not touch.
 */
using UnityEngine;

[System.Serializable]
public class ServerGeneralLogicData {
	
	static public string ServerDataPath = @"Data/ServerData";

	static public int ServerCodeOne = 1;
	static public int ServerCodeTwo = 2;
	static public int ServerCodeThree = 3;
	static public int ServerCodeFour = 4;

	/// <summary>
	/// Each array below has one slot per entry of "servers", in file order, so callers must use the
	/// same position across all of them to read one server.
	/// </summary>
	static public int[] SupportedBuildVersions;
	static public int[] ServerIds;
	static public string[] ServerAddresses;
	static public int[] ServerPorts;
	static public string[] DisplayNames;
	static public int[] ServerStatuses;
	static public bool[] Recommended;
	static public bool[] RegisterOpen;
	static public bool[] InviteCodeOpen;
	static public bool[] EnableLogin; // Enbale login.
	static public bool[] EnablePartyTrack; // Enable Partytrack.
	static public string[] MainWebsites;
	static public string[] DownloadUrls;
	static public string[] DownloadUrlsUseResource;
	static public string[] WebviewServerAddresses;
	static public string[] CmsServerAddresses;
	static public string[] ApnsRemoteUrls;
	static public string[] OaServerAddresses;
	static public string[] ResServerAddresses;

	static public void LoadServerData() {
		TextAsset _txtTemp = AssetBundleData.LoadAsset(ServerDataPath) as TextAsset;
		// Only the "servers" member of the parsed root is kept. Its Count sets the length of every
		// array allocated below, so an empty list gives zero-length arrays and the loop does
		// nothing.
		SimpleJSON.JSONNode n = SimpleJSON.JSON.Parse(_txtTemp.text)["servers"];

		SupportedBuildVersions = new int[n.Count];
		ServerIds = new int[n.Count];
		ServerAddresses = new string[n.Count];
		ServerPorts = new int[n.Count];
		DisplayNames = new string[n.Count];
		ServerStatuses = new int[n.Count];
		Recommended = new bool[n.Count];
		RegisterOpen = new bool[n.Count];
		InviteCodeOpen = new bool[n.Count];
		EnableLogin = new bool[n.Count];
		EnablePartyTrack = new bool[n.Count];
		MainWebsites = new string[n.Count];
		DownloadUrls = new string[n.Count];
		DownloadUrlsUseResource = new string[n.Count];
		WebviewServerAddresses = new string[n.Count];
		CmsServerAddresses = new string[n.Count];
		ApnsRemoteUrls = new string[n.Count];

		OaServerAddresses = new string[n.Count];
		ResServerAddresses = new string[n.Count];

		for (int i = 0; i < n.Count; i++) {
			SupportedBuildVersions[i] = n[i]["supported_build_version"].AsInt;
			ServerIds[i] = n[i]["id"].AsInt;
			ServerAddresses[i] = n[i]["server_address"];
			ServerPorts[i] = n[i]["server_port"].AsInt;
			DisplayNames[i] = n[i]["display_name"];
			ServerStatuses[i] = n[i]["status"].AsInt;
			Recommended[i] = n[i]["recommended"].AsBool;
			RegisterOpen[i] = n[i]["register_open"].AsBool;
			InviteCodeOpen[i] = n[i]["invite_code_open"].AsBool;
			// Unlike the other flags, enable_login and enable_partytrack default to true when the
			// key is absent, so an entry that omits them stays enabled.
			EnableLogin[i] = n[i].ContainsKey("enable_login") ? n[i]["enable_login"].AsBool : true;
			EnablePartyTrack[i] = n[i].ContainsKey("enable_partytrack") ? n[i]["enable_partytrack"].AsBool : true;
			MainWebsites[i] = n[i]["main_website"];
			DownloadUrls[i] = n[i]["download_url"];
			DownloadUrlsUseResource[i] = n[i]["download_url_use_resource"];
			WebviewServerAddresses[i] = n[i]["webview_server_address"];
			CmsServerAddresses[i] = n[i]["cms_server_address"];
			ApnsRemoteUrls[i] = n[i]["apns_remote_url"];

			OaServerAddresses[i] = n[i]["oa_server_address"];
			ResServerAddresses[i] = n[i]["res_server_address"];
		}
	}
}
