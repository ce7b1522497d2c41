using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chat state: the world room and the community room, their messages and player names, what
/// the chat window has read, and the send rate limit.
/// </summary>
[Serializable]
public class ChatGeneralLogic
{
	[NonSerialized]
	public static int WorldChannel = 1;

	[NonSerialized]
	public static int CommunityChannel = 2;

	// Outcomes of the room join requests, stored as the request values of RequestStatusManager.
	[NonSerialized]
	public static int SpareCounter = 0;
	[NonSerialized]
	public static int ExtraChannelOne = 1;
	[NonSerialized]
	public static int ExtraChannelTwo = 2;
	[NonSerialized]
	public static int ExtraChannelThree = 3;
	[NonSerialized]
	public static int ExtraChannelFour = 4;
	[NonSerialized]
	public static int ExtraChannelFive = 5;
	[NonSerialized]
	public static int ExtraChannelSix = 6;

	/// <summary>World room numbers run from DefaultChannelKind to MaxLimit.</summary>
	[NonSerialized]
	public static int DefaultChannelKind = 1;
	[NonSerialized]
	public static int MaxLimit = 100;

	/// <summary>The player level needed to chat.</summary>
	[NonSerialized]
	public static int MaxRetries = 10;

	/// <summary>Seconds that must pass between two sent messages.</summary>
	[NonSerialized]
	public static float SendInterval = 5f;

	/// <summary>Each room keeps this many of its latest messages.</summary>
	[NonSerialized]
	public static int MessageLimit = 50;

	[NonSerialized]
	private static int _channel;
	[NonSerialized]
	private static int _currentTarget;
	[NonSerialized]
	private static List<ChatMsg> _worldMessages;
	[NonSerialized]
	private static List<ChatMsg> _communityMessages;
	[NonSerialized]
	private static Dictionary<int, string> _worldNames;
	[NonSerialized]
	private static Dictionary<int, string> _communityNames;
	[NonSerialized]
	private static int _readIndex;
	[NonSerialized]
	private static int _communityUnread;
	[NonSerialized]
	private static bool _historyPending;
	[NonSerialized]
	private static DateTime _lastSendTime;

	public static void Initialize()
	{
		_channel = WorldChannel;
		_currentTarget = 0;
		_worldMessages = new List<ChatMsg>();
		_communityMessages = new List<ChatMsg>();
		_worldNames = new Dictionary<int, string>();
		_communityNames = new Dictionary<int, string>();
		_readIndex = 0;
		_communityUnread = 0;
		_historyPending = false;
		_lastSendTime = DateTime.MinValue;
	}

	public static int GetCurrentChannel() => _channel;
	public static void SetChannel(int channel) => _channel = channel;
	public static int GetCurrentTarget() => _currentTarget;
	public static void SetCurrentTarget(int roomId) => _currentTarget = roomId;

	private static List<ChatMsg> CurrentMessages() => _channel == CommunityChannel ? _communityMessages : _worldMessages;

	private static void Append(List<ChatMsg> list, ChatMsg msg)
	{
		list.Add(msg);
		if (list.Count > MessageLimit)
		{
			list.RemoveAt(0);
			// The window's read position moves with the dropped line.
			if (list == CurrentMessages() && _readIndex > 0) _readIndex--;
		}
	}

	/// <summary>A line the player typed, shown in the room the player is in.</summary>
	public static void AddMessage(int kind, int senderId, string text) => Append(CurrentMessages(), new ChatMsg(kind, senderId, text));

	public static void AddWorldMessage(int kind, int senderId, string text) => Append(_worldMessages, new ChatMsg(kind, senderId, text));

	public static void AddCommunityMessage(int kind, int senderId, string text)
	{
		Append(_communityMessages, new ChatMsg(kind, senderId, text));
		if (_channel != CommunityChannel) _communityUnread++;
	}

	/// <summary>Sends a line to the room the player is in.</summary>
	public static void SendChatMessage(string text)
	{
		if (_channel == CommunityChannel)
			MonoNetworkManagerV2.GetInstance().SendPack(new CommunityChatMessageWritePacket(text));
		else
			MonoNetworkManagerV2.GetInstance().SendPack(new ChatMessageWritePacket(text));
	}

	public static void RecordSendTime(DateTime time) => _lastSendTime = time;

	/// <summary>True while the last message was sent less than SendInterval seconds ago.</summary>
	public static bool IsTooSoonToSend() => (DateTime.Now - _lastSendTime).TotalSeconds < SendInterval;

	public static void SetReadIndex(int index) => _readIndex = index;

	/// <summary>The next line of the current room the window has not shown yet, or null.</summary>
	public static ChatMsg NextUnreadMessage()
	{
		List<ChatMsg> list = CurrentMessages();
		if (_readIndex >= list.Count) return null;
		return list[_readIndex++];
	}

	public static bool HasUnread() => _readIndex < CurrentMessages().Count;

	/// <summary>Community lines count as read while the community room is shown.</summary>
	public static void MarkUnread()
	{
		if (_channel == CommunityChannel) _communityUnread = 0;
	}

	public static int GetUnreadCount() => _communityUnread;

	/// <summary>The latest world line with its color, for the broadcast; null when there is none.</summary>
	public static string GetLastMessageWithColor()
	{
		if (_worldMessages.Count == 0) return null;
		ChatMsg last = _worldMessages[_worldMessages.Count - 1];
		return last.GetColorTag() + last.GetText() + ChatMsg.ColorReset;
	}

	/// <summary>The sender's name as its room's player list gives it; "Player.id" when the list has none.</summary>
	public static string GetSenderName(int kind, int id)
	{
		string name;
		return (kind == ChatMsg.CommunityPlayerKind ? _communityNames : _worldNames).TryGetValue(id, out name) ? name : "Player." + id;
	}
	public static void LoadPlayerNames(int[] ids, string[] names) => LoadNames(_worldNames, ids, names);
	public static void AddPlayerName(int id, string name) => _worldNames[id] = name;
	public static void RemovePlayerName(int id) => _worldNames.Remove(id);
	public static void LoadCommunityNames(int[] ids, string[] names) => LoadNames(_communityNames, ids, names);
	public static void AddCommunityName(int id, string name) => _communityNames[id] = name;
	public static void RemoveCommunityName(int id) => _communityNames.Remove(id);

	private static void LoadNames(Dictionary<int, string> dict, int[] ids, string[] names)
	{
		dict.Clear();
		for (int i = 0; i < ids.Length && i < names.Length; i++) dict[ids[i]] = names[i];
	}

	/// <summary>After entering the community room its member list is sent again in full.</summary>
	public static void ReloadCommunityNames() => _communityNames.Clear();

	/// <summary>
	/// The community room could not be entered: its lines and names are dropped and the window goes
	/// back to the world room.
	/// </summary>
	public static void ResetCommunity()
	{
		_communityMessages.Clear();
		_communityNames.Clear();
		_communityUnread = 0;
		_historyPending = false;
		if (_channel == CommunityChannel)
		{
			_channel = WorldChannel;
			_readIndex = 0;
		}
	}

	public static bool IsHistoryPending() => _historyPending;
	public static void SetHistoryPending(bool pending) => _historyPending = pending;

	/// <summary>Asks the server for the community room's recent lines.</summary>
	public static void LoadHistory() => MonoNetworkManagerV2.GetInstance().SendPack(new SyncCommunityHistoryChatWritePacket());

	/// <summary>The history replaces the community lines; the window reads them from the start.</summary>
	public static void SetHistoryMessages(List<ChatMsg> messages)
	{
		_communityMessages = new List<ChatMsg>(messages);
		_historyPending = false;
		if (_channel == CommunityChannel) _readIndex = 0;
	}
}
