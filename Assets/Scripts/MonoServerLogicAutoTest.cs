/*
 * Runs a scripted sequence of client-server checks. Start loads a JSON text asset picked by a
 * script number and walks its "steps" array. For each step it looks up the step's "name" in the
 * table built by Awake and runs the matching coroutine to completion before moving on. Most steps
 * send a request through MonoNetworkManagerV2 and poll every half second until Received has stored
 * a packet under the expected type name, then compare the reply or the client's logic state with
 * the step's values. Without calls to Received from elsewhere every such wait spins forever. Each
 * failed check adds to one shared counter that feeds the final summary, and the GameObject
 * destroys itself when the run ends.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SimpleJSON;
using ICallable = Boo.Lang.ICallable;
/// <summary>
/// The component outlives scene loads (see Awake), so one run can span scene changes until Start
/// destroys it.
/// </summary>
[Serializable]
public class MonoServerLogicAutoTest : MonoBehaviour
{
	/// <summary>
	/// The script number is appended directly to this prefix, so script 3 is loaded from
	/// "Data/AutoTestScript3" through AssetBundleData.
	/// </summary>
	[NonSerialized]
		private static string SCRIPT_PATH = "Data/AutoTestScript";

	/// <summary>
	/// Awake resets this to 1. SetScript therefore only takes effect if it is called after Awake
	/// and before Start reads the value.
	/// </summary>
	private int _scriptID = 1;
	/// <summary>
	/// Counts failed checks, not failed steps. Composite steps such as "All Level" can add several,
	/// so the summary's pass figure is the step count minus the check failures.
	/// </summary>
	private int _errorNum = 0;
	/// <summary>
	/// Keys must match a step's "name" exactly, including case and spaces. Each value wraps one
	/// step coroutine.
	/// </summary>
	private Dictionary<string, ICallable> _functionMap;
	/// <summary>
	/// Holds only the latest packet per simple type name. Start clears it before each step, and
	/// steps remove the entries they consumed so a later wait in the same run can't be satisfied by
	/// an old reply.
	/// </summary>
	private Dictionary<string, BaseNormalPacket> _recievedPacket;

	/// <summary>
	/// Adapts a step method to the ICallable interface so the lookup table can hold every step
	/// behind one value type.
	/// </summary>
	private sealed class StepCallable : ICallable
	{
		/// <summary>
		/// The step method; it takes the step's JSON object and returns an unstarted coroutine.
		/// </summary>
		private readonly Func<JSONNode, IEnumerator> _step;

		public StepCallable(Func<JSONNode, IEnumerator> step)
		{
			_step = step;
		}

		public object Call(object[] args)
		{
			// If args is null, is empty, or its first element is not a JSONNode, the step receives
			// null. Start always passes the step's JSON node.
			JSONNode data = args != null && args.Length > 0 ? args[0] as JSONNode : null;
			// Only creates the iterator. Nothing runs until the caller hands it to StartCoroutine.
			return _step(data);
		}
	}

	/// <summary>
	/// Unity calls Awake before Start, so the table and the packet store exist before the first
	/// step runs.
	/// </summary>
	public void Awake()
	{
		// Resetting here means any earlier SetScript call is lost. The run uses script 1 unless
		// SetScript is called after this point.
		_scriptID = 1;
		_errorNum = 0;
		_functionMap = new Dictionary<string, ICallable>();
		// Dictionary.Add throws on a duplicate key, so every step name registered below must be
		// unique.
		_functionMap.Add("Register", new StepCallable(OnRegister));
		_functionMap.Add("SP", new StepCallable(OnRestrictVersionReadPacket));
		_functionMap.Add("Exchange Key", new StepCallable(OnExchangeKey));
		_functionMap.Add("Add Friend", new StepCallable(OnAddFriend));
		_functionMap.Add("Fetch Notification List", new StepCallable(OnQueryNotificationList));
		_functionMap.Add("Answer Notification", new StepCallable(OnAnswerNotification));
		_functionMap.Add("Fetch Friend Data", new StepCallable(OnGetPlayerMeta));
		_functionMap.Add("Change Nickname", new StepCallable(OnModifyNickname));
		_functionMap.Add("Delete Friend", new StepCallable(OnDeleteFriend));
		_functionMap.Add("Invite Code", new StepCallable(OnInvite));
		_functionMap.Add("Player Data", new StepCallable(OnQueryPlayerData));
		_functionMap.Add("GM Talk", new StepCallable(OnGMTalk));
		_functionMap.Add("Sell Packet", new StepCallable(OnSellPackItem));
		_functionMap.Add("Power Up", new StepCallable(OnEquipmentPowerUp));
		_functionMap.Add("Evo Up", new StepCallable(OnEquipmentEvoUp));
		_functionMap.Add("Egg Machine", new StepCallable(OnUseEggMachine));
		_functionMap.Add("Level Begin", new StepCallable(OnLevelBegin));
		_functionMap.Add("Level Finish", new StepCallable(OnLevelFinish));
		// "All Level", "All Tutorial" and "All Stage Award" loop over game data and run many
		// checks inside one script step.
		_functionMap.Add("All Level", new StepCallable(OnAllLevel));
		_functionMap.Add("Send Mail", new StepCallable(OnSendMail));
		_functionMap.Add("Sync Equiped", new StepCallable(OnSyncEquipedItem));
		_functionMap.Add("Sync Assistance", new StepCallable(OnGetAssistantMeta));
		_functionMap.Add("Relive", new StepCallable(OnRevive));
		_functionMap.Add("Fetch Product List", new StepCallable(OnFetchProductList));
		_functionMap.Add("Expand Packet", new StepCallable(OnExpandPack));
		_functionMap.Add("Charge Stamina", new StepCallable(OnChargeStamine));
		_functionMap.Add("Offline Point", new StepCallable(OnRecieveOfflinePoint));
		_functionMap.Add("Join ChatRoom", new StepCallable(OnJoinChatRoom));
		_functionMap.Add("Daily Bonus", new StepCallable(OnGetDailyBonus));
		_functionMap.Add("Egg Machine BoardCast", new StepCallable(OnQueryEggMachineText));
		_functionMap.Add("Sync Achievement In Level", new StepCallable(OnInLevelAchievement));
		_functionMap.Add("Get Achievement Award", new StepCallable(OnGetAchievementAward));
		_functionMap.Add("Rate AppStore", new StepCallable(OnAppStoreComment));
		_functionMap.Add("Sync Story", new StepCallable(OnStoryProgress));
		_functionMap.Add("All Story", new StepCallable(OnAllStory));
		_functionMap.Add("Sync Tutorial", new StepCallable(OnTutorialProgress));
		_functionMap.Add("All Tutorial", new StepCallable(OnAllTutorial));
		_functionMap.Add("Sync Stage Award", new StepCallable(OnSyncStageBonus));
		_functionMap.Add("All Stage Award", new StepCallable(OnAllStageAward));
		_functionMap.Add("Invite Code Used Times", new StepCallable(OnInviteCodeUsedTimes));
		_functionMap.Add("Sync Handbook", new StepCallable(OnSyncHandbook));

		// Created here rather than at declaration, so a fresh Awake always starts with an empty
		// store.
		_recievedPacket = new Dictionary<string, BaseNormalPacket>();
		// Keeps the object alive across scene loads. Destroy at the end of Start is what removes
		// it.
		DontDestroyOnLoad(this);
	}
	/// <summary>
	/// Selects which numbered script Start loads. It must be called between Awake and Start to
	/// matter.
	/// </summary>
	public virtual void SetScript(int scriptID)
	{
		_scriptID = scriptID;
	}
	/// <summary>
	/// Unity runs a Start that returns IEnumerator as a coroutine, which lets each step wait across
	/// frames.
	/// </summary>
	public IEnumerator Start()
	{
		// The "as" cast yields null for a missing asset or one that is not a TextAsset. The "if
		// (textAsset)" test uses Unity's object truth check, which is false for null.
		TextAsset textAsset = AssetBundleData.LoadAsset(SCRIPT_PATH + _scriptID) as TextAsset;
		if (textAsset)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Auto Test Starts. Script ID = " + _scriptID);
			// The script is expected to hold a "steps" array of objects, each with at least "id"
			// and "name".
			JSONNode data = JSON.Parse(textAsset.text)["steps"];
			for (int i = 0; i < data.Count; ++i)
			{
				// Dropping every stored packet before a step means a reply left over from an
				// earlier step, or one that arrived between steps, cannot end the new step's wait.
				_recievedPacket.Clear();
				SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Step " + data[i]["id"].AsInt + ", Test " + (string)data[i]["name"]);
				// The JSON node converts implicitly to its string value, so the lookup uses the
				// raw "name" text.
				if (_functionMap.ContainsKey(data[i]["name"]))
				{
					// Yielding the started coroutine suspends this loop until the step and any
					// coroutines it starts have all finished.
					yield return StartCoroutine(_functionMap[data[i]["name"]].Call(new object[] { data[i] }) as IEnumerator);
				}
				else
				{
					// An unknown step name ends the whole coroutine here. No summary is logged and
					// the Destroy below is never reached.
					throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
				}
				SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "  ");
			}
			// With 10 steps and 2 failed checks this prints "8/10 Pass".
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Auto Test is Finished. " + (data.Count - _errorNum) + "/" + data.Count + " Pass.");
		}
		else
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Auto Test Script ID " + _scriptID + " is not Exist.");
		}
		// Reached after a finished run and after a missing script alike, so the test object does
		// not linger in either case.
		Destroy(gameObject);
		yield break;
	}

	/// <summary>
	/// Sends nothing and checks nothing, so a "Register" step always counts as passed.
	/// </summary>
	private IEnumerator OnRegister(JSONNode data)
	{
		yield break;
	}
	/// <summary>
	/// Sends no packet and only compares the restrict versions already held by SPGeneralLogic with
	/// "restrictcontentversion" and "restrictgameversion". It passes only if earlier traffic set
	/// both to the expected values.
	/// </summary>
	private IEnumerator OnRestrictVersionReadPacket(JSONNode data)
	{
		int expectContentVersion = data["restrictcontentversion"].AsInt;
		int expectGameVersion = data["restrictgameversion"].AsInt;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved SPReadPacket, RestrictContentVersion: " + SPGeneralLogic.GetRestrictContentVersion() + ", " + "RestrictGameVersion: " + SPGeneralLogic.GetRestrictGameVersion());
		if (SPGeneralLogic.GetRestrictContentVersion() == expectContentVersion && SPGeneralLogic.GetRestrictGameVersion() == expectGameVersion)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		yield break;
	}
	/// <summary>
	/// Shows the pattern most steps follow: read the expectations, send the request, poll every 0.5
	/// s until Received has stored the reply type, compare, then remove the reply. There is no
	/// timeout, so a reply that never comes holds the run at this step.
	/// </summary>
	private IEnumerator OnExchangeKey(JSONNode data)
	{
		string strExchangeKey = data["exchangekey"];
		int resultRetCode = data["retcode"].AsInt;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send ExchangeKeyWritePacket, Exchange Key: " + strExchangeKey);
		ExchangeKeyWritePacket packet = new ExchangeKeyWritePacket(strExchangeKey);
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		// Polling the shared store is the only link between this coroutine and incoming traffic.
		// Received fills the entry, and the key is the reply class's simple name.
		while (!_recievedPacket.ContainsKey(typeof(ExchangeKeyReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		ExchangeKeyReadPacket readPacket = _recievedPacket[typeof(ExchangeKeyReadPacket).Name] as ExchangeKeyReadPacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved ExchangeKeyReadPacket, RetCode: " + readPacket.GetResult());
		// Passes only when the server's result code equals the step's "retcode", whether that code
		// means success or an expected refusal.
		if (readPacket.GetResult() == resultRetCode)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		// Removing the entry lets a later wait for the same reply type block until a new one
		// arrives, rather than reusing this one.
		_recievedPacket.Remove(typeof(ExchangeKeyReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// Sends the step's "friendid" and passes when the reply's result equals "retcode".
	/// </summary>
	private IEnumerator OnAddFriend(JSONNode data)
	{
		int friendID = data["friendid"].AsInt;
		int resultRetCode = data["retcode"].AsInt;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send AddFriendWritePacket, Friend ID: " + friendID);
		AddFriendWritePacket packet = new AddFriendWritePacket(friendID);
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(AddFriendReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		AddFriendReadPacket readPacket = _recievedPacket[typeof(AddFriendReadPacket).Name] as AddFriendReadPacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved AddFriendReadPacket, RetCode: " + readPacket.GetResult());
		if (readPacket.GetResult() == resultRetCode)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(AddFriendReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// Sends the highest notification id currently known to FriendGeneralLogicV2 and only logs the
	/// list that comes back. It never changes the error count, so this step cannot fail a check.
	/// </summary>
	private IEnumerator OnQueryNotificationList(JSONNode data)
	{
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send QueryNotificationListWritePacket");
		QueryNotificationListWritePacket packet = new QueryNotificationListWritePacket(FriendGeneralLogicV2.GetMaxReceivedNotifId());
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(QueryNotificationListReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		QueryNotificationListReadPacket readPacket = _recievedPacket[typeof(QueryNotificationListReadPacket).Name] as QueryNotificationListReadPacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved QueryNotificationListReadPacket, Count: " + readPacket.GetFriendNum());
		// Indexes six parallel arrays with the same counter, so each must have at least
		// GetFriendNum() entries.
		for (int i = 0; i < readPacket.GetFriendNum(); ++i)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "\tID: " + readPacket.GetNotificationIds()[i] + ", " +
				"\tRightID: " + readPacket.GetRightIds()[i] + ", " +
				"\tType: " + readPacket.GetTypes()[i] + ", " +
				"\tTimeStamp: " + readPacket.GetTimeStamps()[i] + ", " +
				"\tExt1: " + readPacket.GetExt1()[i] + ", " +
				"\tExt2: " + readPacket.GetExt2()[i]);
		}
		_recievedPacket.Remove(typeof(QueryNotificationListReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// Handles "accept", "refuse" and "check". For "check" the id comes from the first notification
	/// held by FriendGeneralLogicV2, and the step's "notificationid" is ignored; that list must
	/// then be non-empty.
	/// </summary>
	private IEnumerator OnAnswerNotification(JSONNode data)
	{
		string strAction = data["action"];
		int notificationID = strAction == "check" ? (int)FriendGeneralLogicV2.GetAllNotifications()[0].GetId() : data["notificationid"].AsInt;
		int addHardCoin = data["addhardcoin"].AsInt;
		int resultRetCode = data["retcode"].AsInt;
		// The snapshot is taken before sending, so the later difference measures only what this
		// answer changed. For example, 100 before and 150 after matches "addhardcoin": 50.
		int previousHardCoinNum = PlayerGeneralLogicV2.GetHardCoins();
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send AnswerNotificationWritePacket, Action: " + strAction + 
			", ID: " + notificationID + ", Add HardCoin: " + addHardCoin + ", RetCode: " + resultRetCode);
		AnswerNotificationWritePacket packet = null;
		// The action is checked only after the id has been computed. An unrecognised action
		// throws, which ends the whole run just like an unknown step name.
		switch (strAction)
		{
			case "accept": packet = new AnswerNotificationWritePacket(notificationID, AnswerNotificationWritePacket.ACCEPT); break;
			case "refuse": packet = new AnswerNotificationWritePacket(notificationID, AnswerNotificationWritePacket.REFUSE); break;
			case "check": packet = new AnswerNotificationWritePacket(notificationID, AnswerNotificationWritePacket.MARKCHECKED); break;
			default: throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(AnswerNotificationReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		AnswerNotificationReadPacket readPacket = _recievedPacket[typeof(AnswerNotificationReadPacket).Name] as AnswerNotificationReadPacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved AnswerNotificationReadPacket, MessageID: " + readPacket.GetNotificationId() + ", " +
			"Add HardCoin: " + (PlayerGeneralLogicV2.GetHardCoins() - previousHardCoinNum) + ", " +
			"RetCode: " + readPacket.GetResult());
		// Both the result code and the exact hard-coin gain must match. A correct code with a
		// different coin change still fails.
		if (resultRetCode == readPacket.GetResult() && PlayerGeneralLogicV2.GetHardCoins() - previousHardCoinNum == addHardCoin)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(AnswerNotificationReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// Records the local friend count before asking the server, then passes if the reply lists the
	/// same number of friends.
	/// </summary>
	private IEnumerator OnGetPlayerMeta(JSONNode data)
	{
		int previousFriendNum = FriendGeneralLogicV2.GetFriends().Count;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send GetPlayerMetaWritePacket");
		GetPlayerMetaWritePacket packet = new GetPlayerMetaWritePacket(0);
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(GetPlayerMetaReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		GetPlayerMetaReadPacket readPacket = _recievedPacket[typeof(GetPlayerMetaReadPacket).Name] as GetPlayerMetaReadPacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved GetPlayerMetaReadPacket, Count: " + readPacket.GetFriends().Count);
		if (previousFriendNum == readPacket.GetFriends().Count)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(GetPlayerMetaReadPacket).Name);
		yield break;
	}
	private IEnumerator OnModifyNickname(JSONNode data)
	{
		string nickName = data["nickname"];
		int resultRetCode = data["retcode"].AsInt;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send ModifyNicknameWritePacket, Nickname: " + nickName);
		ModifyNicknameWritePacket packet = new ModifyNicknameWritePacket(nickName);
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(ModifyNicknameReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		ModifyNicknameReadPacket readPacket = _recievedPacket[typeof(ModifyNicknameReadPacket).Name] as ModifyNicknameReadPacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved ModifyNicknameReadPacket, RetCode: " + readPacket.GetRetcode() + ", " +
		 	"Nickname: " + readPacket.GetNickName());
		// Both the result code and the nickname echoed back in the reply must match the step's
		// values.
		if (readPacket.GetRetcode() == resultRetCode && readPacket.GetNickName() == nickName)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(ModifyNicknameReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// The log notes whether the friend was known locally before sending. The check needs the reply
	/// to name the same id and the local lookup to return null afterwards.
	/// </summary>
	private IEnumerator OnDeleteFriend(JSONNode data)
	{
		int friendUID = data["frienduid"].AsInt;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send DeleteFriendWritePacket, FriendUID: " + friendUID + ", " +
			"Already Exist: " + (!(FriendGeneralLogicV2.FindFriend(friendUID) == null)));
		DeleteFriendWritePacket packet = new DeleteFriendWritePacket(friendUID);
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(DeleteFriendReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		DeleteFriendReadPacket readPacket = _recievedPacket[typeof(DeleteFriendReadPacket).Name] as DeleteFriendReadPacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved DeleteFriendReadPacket, DelFriendID: " + readPacket.GetFriendId());
		// Both conditions are required: a matching echoed id fails if the friend is still found
		// locally.
		if (readPacket.GetFriendId() == friendUID && FriendGeneralLogicV2.FindFriend(friendUID) == null)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(DeleteFriendReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// Sends the step's "code" string and compares only the reply's result with "retcode".
	/// </summary>
	private IEnumerator OnInvite(JSONNode data)
	{
		string strCode = data["code"];
		int resultRetCode = data["retcode"].AsInt;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send InviteWritePacket, Code: " + strCode);
		InviteWritePacket packet = new InviteWritePacket(strCode);
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(InviteReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		InviteReadPacket readPacket = _recievedPacket[typeof(InviteReadPacket).Name] as InviteReadPacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved InviteReadPacket, RetCode: " + readPacket.GetResult());
		if (readPacket.GetResult() == resultRetCode)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(InviteReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// Every expectation is optional. The -1 and null starting values are never compared, because
	/// each check below is skipped when the step lacks that key.
	/// </summary>
	private IEnumerator OnQueryPlayerData(JSONNode data)
	{
		int explevel = -1;
		int softcoin = -1;
		int hardcoin = -1;
		int stamina = -1;
		int friendpoint = -1;
		string nickname = null;
		int adpoint = -1;
		int logincount = -1;
		int rateflag = -1;
		int storyprogress = -1;
		int tutorialprogress = -1;
		if (data.ContainsKey("explevel")) explevel = data["explevel"].AsInt;
		if (data.ContainsKey("softcoin")) softcoin = data["softcoin"].AsInt;
		if (data.ContainsKey("hardcoin")) hardcoin = data["hardcoin"].AsInt;
		if (data.ContainsKey("stamina")) stamina = data["stamina"].AsInt;
		if (data.ContainsKey("friendpoint")) friendpoint = data["friendpoint"].AsInt;
		if (data.ContainsKey("nickname")) nickname = data["nickname"];
		if (data.ContainsKey("adpoint")) adpoint = data["adpoint"].AsInt;
		if (data.ContainsKey("logincount")) logincount = data["logincount"].AsInt;
		if (data.ContainsKey("rateflag")) rateflag = data["rateflag"].AsInt;
		if (data.ContainsKey("storyprogress")) storyprogress = data["storyprogress"].AsInt;
		if (data.ContainsKey("tutorialprogress")) tutorialprogress = data["tutorialprogress"].AsInt;
	

		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send QueryPlayDataWritePacket");
		// Waits for QueryPlayerDataReadPacket but compares values read from the logic classes
		// afterwards, not fields taken from the packet.
		QueryPlayDataWritePacket packet = new QueryPlayDataWritePacket(100);
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(QueryPlayerDataReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		// Each clause is "key absent, or value equal". A step holding only "softcoin": 500 passes
		// whenever soft coins are 500, whatever the other values are. "rateflag" is compared with
		// MonoMapPageManager.USER_COMMENT_STATUS.
		if ((!data.ContainsKey("explevel") || explevel == PlayerGeneralLogicV2.GetExpLevel()) &&
		   (!data.ContainsKey("softcoin") || softcoin == PlayerGeneralLogicV2.GetSoftCoins()) &&
		   (!data.ContainsKey("hardcoin") || hardcoin == PlayerGeneralLogicV2.GetHardCoins()) &&
		   (!data.ContainsKey("stamina") || stamina == PlayerGeneralLogicV2.GetStamina()) &&
		   (!data.ContainsKey("friendpoint") || friendpoint == PlayerGeneralLogicV2.GetFriendPoint()) &&
		   (!data.ContainsKey("nickname") || nickname == PlayerGeneralLogicV2.GetNickName()) &&
		   (!data.ContainsKey("adpoint") || adpoint == AdPointsGeneralLogicV2.GetPendingPoints()) &&
		   (!data.ContainsKey("logincount") || logincount == DailyBonusGeneralLogic.GetLoginCount()) &&
		   (!data.ContainsKey("rateflag") || rateflag == MonoMapPageManager.USER_COMMENT_STATUS) &&
		   (!data.ContainsKey("storyprogress") || storyprogress == StoryGeneralLogic.GetStoryProgress()) &&
		   (!data.ContainsKey("tutorialprogress") || tutorialprogress == TutorialGeneralLogic.GetTutorialProgress()))
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(QueryPlayerDataReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// "waitpacket" must be the simple class name of the packet that ends the wait, such as
	/// "QueryPlayerDataReadPacket". Without that exact spelling the step never finishes.
	/// </summary>
	private IEnumerator OnGMTalk(JSONNode data)
	{
		yield return StartCoroutine(OnGMTalk(data["cmd"], data["waitpacket"]));
		yield break;
	}
	/// <summary>
	/// Shared by the "GM Talk" step and by OnAllLevel. It only sends the command and waits; no
	/// check is made and the error count is never touched.
	/// </summary>
	private IEnumerator OnGMTalk(string strCMD, string strWaitPacket)
	{
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send GMTalkPacket, CMD: " + strCMD);
		GMTalkPacket packet = new GMTalkPacket(strCMD);
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		// Waits on whatever key the caller named rather than a fixed type, so any packet class can
		// end it.
		while (!_recievedPacket.ContainsKey(strWaitPacket))
		{
			yield return new WaitForSeconds(0.5f);
		}
		// Dropping the awaited entry keeps it from ending a later wait for the same type.
		// OnAllLevel relies on this between levels.
		_recievedPacket.Remove(strWaitPacket);
		yield break;
	}
	/// <summary>
	/// Each entry of "items" is resolved through FindByEquipLevel to an owned equipment uid, so
	/// each must match equipment the client holds.
	/// </summary>
	private IEnumerator OnSellPackItem(JSONNode data)
	{
		JSONNode itemIDs = data["items"];
		int addSoftCoin = data["addsoftcoin"].AsInt;
		int previousSotCoinNum = PlayerGeneralLogicV2.GetSoftCoins();
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send SellPackItemPacket, Count: " + itemIDs.Count);
		SellPackItemPacket packet = new SellPackItemPacket();
		for (int i = 0; i < itemIDs.Count; ++i)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "\tID: " + itemIDs[i].AsInt);
			packet.AddItem(EquipmentGeneralLogic.FindByEquipLevel(itemIDs[i].AsInt).GetUid());
		}
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		// Waits for a player-data refresh rather than a sell-specific reply, then judges the sale
		// by the soft-coin change.
		while (!_recievedPacket.ContainsKey(typeof(QueryPlayerDataReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		// For example, 1200 coins before and 1500 after pass when "addsoftcoin" is 300.
		if (PlayerGeneralLogicV2.GetSoftCoins() - previousSotCoinNum == addSoftCoin)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(QueryPlayerDataReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// Converts the step's ids to owned uids before sending. If the target can't be resolved, the
	/// step counts one error and returns without sending anything.
	/// </summary>
	private IEnumerator OnEquipmentPowerUp(JSONNode data)
	{
		int equipmentMID = data["equipmentid"].AsInt;
		JSONNode materialMIDs = data["materialid"];
		int minusSoftCoin = data["minussoftcoin"].AsInt;
		int previousSoftCoinNum = PlayerGeneralLogicV2.GetSoftCoins();
		EquipmentMetaBase targetEquipMeta = EquipmentGeneralLogic.FindByEquipLevel(equipmentMID);
		int equipmentUID = -1;
		if (targetEquipMeta != null)
		{
			equipmentUID = targetEquipMeta.GetUid();
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send EquipmentPowerUpPacket, Equipment MID: " + equipmentMID + ", UID: " + equipmentUID);
		}
		else
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send EquipmentPowerUpPacket, Equipment MID: " + equipmentMID + ", UID Not Found");
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
			yield break;
		}
		List<int> materialUIDs = new List<int>();
		// Materials that can't be resolved are logged and skipped, so the packet may carry fewer
		// materials than the step listed.
		for (int i = 0; i < materialMIDs.Count; ++i)
		{
			EquipmentMetaBase materialMeta = EquipmentGeneralLogic.FindByEquipLevel(materialMIDs[i].AsInt);
			if (materialMeta != null)
			{
				materialUIDs.Add(materialMeta.GetUid());
				SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "\tMaterial MID: " + (string)materialMIDs[i] + ", UID: " + materialUIDs[materialUIDs.Count - 1]);
			}
			else
			{
				SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "\tMaterial MID: " + (string)materialMIDs[i] + ", UID Not Found");
			}
		}
		EquipmentPowerUpPacket packet = new EquipmentPowerUpPacket(equipmentUID, materialUIDs.ToArray());
		MonoNetworkManagerV2.GetInstance().SendPack(packet);
		// The reply arrives as the same class that was sent, so the store key is this write
		// packet's own type name.
		while (!_recievedPacket.ContainsKey(typeof(EquipmentPowerUpPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		EquipmentPowerUpPacket resuldPacket = _recievedPacket[typeof(EquipmentPowerUpPacket).Name] as EquipmentPowerUpPacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved EquipmentPowerUpPacket, EquipmentUID: " + resuldPacket.GetEquipment());
		// Coins must drop by exactly "minussoftcoin": 5000 before and 4200 after pass for 800.
		if (resuldPacket.GetEquipment() == equipmentUID && previousSoftCoinNum - PlayerGeneralLogicV2.GetSoftCoins() == minusSoftCoin)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(EquipmentPowerUpPacket).Name);
		yield break;
	}
	/// <summary>
	/// Same resolution, early exit and material handling as Power Up. The request also carries
	/// "equipmentnewid", the meta id the result is expected to have.
	/// </summary>
	private IEnumerator OnEquipmentEvoUp(JSONNode data)
	{
		int equipmentMID = data["equipmentid"].AsInt;
		int resultEquipmentMID = data["equipmentnewid"].AsInt;
		JSONNode materialMIDs = data["materialid"];
		int minusSoftCoin = data["minussoftcoin"].AsInt;
		int previousSoftCoinNum = PlayerGeneralLogicV2.GetSoftCoins();
		EquipmentMetaBase targetEquipMeta = EquipmentGeneralLogic.FindByEquipLevel(equipmentMID);
		int equipmentUID = -1;
		if (targetEquipMeta != null)
		{
			equipmentUID = targetEquipMeta.GetUid();
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send EquipmentEvoUpPacket, Equipment MID: " + equipmentMID + ", UID: " + equipmentUID);
		}
		else
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send EquipmentEvoUpPacket, Equipment MID: " + equipmentMID + ", UID Not Found");
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
			yield break;
		}
		List<int> materialUIDs = new List<int>();
		for (int i = 0; i < materialMIDs.Count; ++i)
		{
			EquipmentMetaBase materialMeta = EquipmentGeneralLogic.FindByEquipLevel(materialMIDs[i].AsInt);
			if (materialMeta != null)
			{
				materialUIDs.Add(materialMeta.GetUid());
				SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "\tMaterial MID: " + (string)materialMIDs[i] + ", UID: " + materialUIDs[materialUIDs.Count - 1]);
			}
			else
			{
				SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "\tMaterial MID: " + (string)materialMIDs[i] + ", UID Not Found");
			}
		}
		EquipmentEvoUpPacket packet = new EquipmentEvoUpPacket(equipmentUID, resultEquipmentMID, materialUIDs.ToArray());
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(EquipmentEvoUpPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		EquipmentEvoUpPacket resultPacket = _recievedPacket[typeof(EquipmentEvoUpPacket).Name] as EquipmentEvoUpPacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved EquipmentEvoUpPacket, EquipmentUID: " + resultPacket.GetEquipment());
		// The reply names the resulting equipment by uid. It must be found locally with meta id
		// "equipmentnewid", and the soft coins must have dropped by "minussoftcoin".
		EquipmentMetaBase resultEquipmeteMeta = EquipmentGeneralLogic.FindById(resultPacket.GetEquipment());
		if (null != resultEquipmeteMeta && resultEquipmeteMeta.GetMetaId() == resultEquipmentMID &&
			previousSoftCoinNum - PlayerGeneralLogicV2.GetSoftCoins() == minusSoftCoin)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(EquipmentEvoUpPacket).Name);
		yield break;
	}
	/// <summary>
	/// Maps the step's "type" word to the byte code the packet takes. Any other word throws, which
	/// ends the whole run.
	/// </summary>
	private IEnumerator OnUseEggMachine(JSONNode data)
	{
		string resultType = data["type"];
		int expectResultType = data["resulttype"].AsInt;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send UseEggMachinePacket, Type: " + resultType);
		UseEggMachinePacket packet = null;
		switch (resultType)
		{
			case "low": packet = new UseEggMachinePacket((byte)1); break;
			case "mid": packet = new UseEggMachinePacket((byte)3); break;
			case "high": packet = new UseEggMachinePacket((byte)2); break;
			default: throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(UseEggMachinePacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		UseEggMachinePacket resultPacket = _recievedPacket[typeof(UseEggMachinePacket).Name] as UseEggMachinePacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved UseEggMachinePacket, ResultType: " + resultPacket.GetMachineType() + ", "
			+ "ResultUID: " + resultPacket.GetResultItem());
		// The reply's machine type must equal "resulttype". Below 100 the returned item must also
		// be found as equipment by uid; at 100 or above only the type is compared. For example,
		// "resulttype": 150 passes on a type match alone.
		if (resultPacket.GetMachineType() == expectResultType && (expectResultType >= 100 || null != EquipmentGeneralLogic.FindById(resultPacket.GetResultItem())))
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(UseEggMachinePacket).Name);
		yield break;
	}
	/// <summary>
	/// Reads the level, mode and "cando" flag. "cando" says whether the server is expected to
	/// accept the start.
	/// </summary>
	private IEnumerator OnLevelBegin(JSONNode data)
	{
		int levelID = data["levelid"].AsInt;
		int levelMode = data["levelmode"].AsInt;
		bool canDo = data["cando"].AsBool;
		yield return StartCoroutine(OnLevelBegin(levelID, levelMode, canDo));
		yield break;
	}
	/// <summary>
	/// Shared by the "Level Begin" step and OnAllLevel. mapID indexes GetAllLevels() directly, so
	/// it must be a valid array position with a non-null entry.
	/// </summary>
	private IEnumerator OnLevelBegin(int mapID, int levelMode, bool expectResult)
	{
		int previousStaminaNum = PlayerGeneralLogicV2.GetStamina();
		// The cost is computed before sending so the stamina drop can be compared with it once the
		// reply has been applied.
		int consumeStamina = MapGeneralLogicV2.GetLevelCost(MapGeneralLogicV2.GetAllLevels()[mapID], levelMode);
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send LevelBeginPacket, LevelID: " + mapID + ", LevelMode: " + levelMode + ", CanDo: " + expectResult);
		LevelBeginPacket packet = new LevelBeginPacket((short)mapID, (short)levelMode, 0, PlayerGeneralLogicV2.GetCurrentSuitUids());
		bool ret = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(LevelBeginPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		LevelBeginPacket resultPacket = _recievedPacket[typeof(LevelBeginPacket).Name] as LevelBeginPacket;
		int retMapID = resultPacket.GetLevelId();
		int retLevelMode = resultPacket.GetLevelMode();
		// The reply id may carry a per-mode offset. An id strictly between the second and third
		// mode offsets belongs to the second mode; one above the third offset belongs to the
		// third. If those offsets were 1000 and 2000, reply id 1005 would become level 5 in the
		// second mode. An id equal to an offset is left unchanged.
		if (retMapID > MapGeneralLogicDataV2.LevelIdOffsets[MapGeneralLogicDataV2.SecondMode] && retMapID < MapGeneralLogicDataV2.LevelIdOffsets[MapGeneralLogicDataV2.ThirdMode])
		{
			retMapID -= MapGeneralLogicDataV2.LevelIdOffsets[MapGeneralLogicDataV2.SecondMode];
			retLevelMode = MapGeneralLogicDataV2.SecondMode;
		}
		else if (retMapID > MapGeneralLogicDataV2.LevelIdOffsets[MapGeneralLogicDataV2.ThirdMode])
		{
			retMapID -= MapGeneralLogicDataV2.LevelIdOffsets[MapGeneralLogicDataV2.ThirdMode];
			retLevelMode = MapGeneralLogicDataV2.ThirdMode;
		}
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved LevelBeginPacket, LevelID: " + retMapID + ", LevelMode: " + retLevelMode);
		// Because && binds tighter than ||, this passes either when a start was expected and
		// level, mode and stamina drop all match, or when a refusal was expected and the returned
		// level differs. With "cando" false and the same level returned, the step fails.
		if (expectResult && mapID == retMapID && levelMode == retLevelMode &&
			previousStaminaNum - PlayerGeneralLogicV2.GetStamina() == consumeStamina ||
			!expectResult && mapID != retMapID)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(LevelBeginPacket).Name);
		yield break;
	}
	/// <summary>
	/// When "droptype" is present, exactly one drop is built from "droptype", "dropid" and
	/// "droplevel". Otherwise all three arrays are empty and the packet's drop count is 0.
	/// </summary>
	private IEnumerator OnLevelFinish(JSONNode data)
	{
		int levelID = data["levelid"].AsInt;
		int levelMode = data["levelmode"].AsInt;
		int addExp = data["addexp"].AsInt;
		int addSoftCoin = data["addsoftcoin"].AsInt;
		int addHardCoin = data["addhardcoin"].AsInt;
		byte[] dropTypes = null;
		short[] dropIDs = null;
		byte[] dropLevels = null;
		if (data.ContainsKey("droptype"))
		{
			dropTypes = new byte[1];
			dropIDs = new short[1];
			dropLevels = new byte[1];
			dropTypes[0] = (byte)data["droptype"].AsInt;
			dropIDs[0] = (short)data["dropid"].AsInt;
			dropLevels[0] = (byte)data["droplevel"].AsInt;
		}
		else
		{
			dropTypes = new byte[0];
			dropIDs = new short[0];
			dropLevels = new byte[0];
		}
		int assistantID = data["assistantid"].AsInt;
		int passFlag = data["passflag"].AsInt;
		int resultRetCode = data["retcode"].AsInt;
		yield return StartCoroutine(OnLevelFinish(levelID, levelMode, addExp, addSoftCoin, addHardCoin,
			dropTypes, dropIDs, dropLevels, assistantID, passFlag, resultRetCode));
		yield break;
	}
	/// <summary>
	/// Shared by the "Level Finish" step and OnAllLevel. The fixed 11-second wait happens before
	/// the coin snapshot and the send, so the whole step takes at least that long.
	/// </summary>
	private IEnumerator OnLevelFinish(int levelID, int levelMode, int addExp, int addSoftCoin, int addHardCoin,
		byte[] dropTypes, short[] dropIDs, byte[] dropLevels, int assistantID, int passFlag, int resultRetCode)
	{
		yield return new WaitForSeconds(11.0f);
		int previousSoftCoin = PlayerGeneralLogicV2.GetSoftCoins();
		int previousHardCoin = PlayerGeneralLogicV2.GetHardCoins();
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send LevelFinishPacket, LevelID: " + levelID + ", " +
		 	"LevelMode: " + levelMode + ", " +
			"AddExp: " + addExp + ", " +
		 	"AddSoftCoin: " + addSoftCoin + ", " +
		 	"AddHardCoin: " + addHardCoin + ", " +
		 	"DropType: " + dropTypes + ", " +
		 	"DropID: " + dropIDs + ", " +
		 	"DropLevel: " + dropLevels + ", " +
		 	"AssistantID: " + assistantID + ", " +
		 	"PassFlag: " + passFlag);
		// The level id is sent with the mode's offset added, which is the reverse of the decoding
		// in OnLevelBegin. The casts to short and byte cut off values outside those ranges.
		LevelFinishPacket packet = new LevelFinishPacket((short)(levelID + MapGeneralLogicDataV2.LevelIdOffsets[levelMode]), (byte)passFlag, 0, (byte)0);
		packet._addExp = addExp;
		packet._softCoins = addSoftCoin;
		packet._hardCoins = (short)addHardCoin;
		packet._count = (byte)dropTypes.Length;
		packet._dropType = dropTypes;
		packet._dropID = dropIDs;
		packet._dropLevel = dropLevels;
		packet._assistantID = assistantID;
		MonoNetworkManagerV2.GetInstance().SendPack(packet);
		// With passFlag 1 the step waits for a KeepLivePacket instead of a finish reply and passes
		// only if neither coin total changed. That entry is not removed; the next step's Clear
		// drops it.
		if (1 == passFlag)
		{
			while (!_recievedPacket.ContainsKey(typeof(KeepLivePacket).Name))
			{
				yield return new WaitForSeconds(0.5f);
			}
			if (PlayerGeneralLogicV2.GetSoftCoins() == previousSoftCoin && PlayerGeneralLogicV2.GetHardCoins() == previousHardCoin)
			{
				SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
			}
			else
			{
				++_errorNum;
				SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
			}
		}
		else
		{
			while (!_recievedPacket.ContainsKey(typeof(LevelFinishPacket).Name))
			{
				yield return new WaitForSeconds(0.5f);
			}
			LevelFinishPacket resultPacket = _recievedPacket[typeof(LevelFinishPacket).Name] as LevelFinishPacket;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved LevelFinishPacket, RetCode: " + resultPacket.GetRetcode());
			// The reply code must equal "retcode". In addition, either the mode now counts as
			// passed and both coin gains match exactly, or a nonzero code was expected. With
			// "retcode": 3, a reply code of 3 passes on its own.
			if (resultPacket.GetRetcode() == resultRetCode &&
			    (MapGeneralLogicV2.GetAllLevels()[levelID].IsModePassed(levelMode) &&
				 PlayerGeneralLogicV2.GetSoftCoins() - previousSoftCoin == addSoftCoin &&
				 PlayerGeneralLogicV2.GetHardCoins() - previousHardCoin == addHardCoin ||
				 resultRetCode != 0))
			{
				SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
			}
			else
			{
				++_errorNum;
				SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
			}
			_recievedPacket.Remove(typeof(LevelFinishPacket).Name);
		}
		yield break;
	}
	/// <summary>
	/// Runs every open mode of every non-null level in turn: begin, expecting success, then finish
	/// with passFlag 2, exp 1, soft coin 1, hard coin 0, no drops, assistant 1 and result 0. Each
	/// inner check can add its own error, so one step may record many.
	/// </summary>
	private IEnumerator OnAllLevel(JSONNode data)
	{
		LevelMetaDataV2[] dataList = MapGeneralLogicV2.GetAllLevels();
		for (int i = 0; i < dataList.Length; ++i)
		{
			if (dataList[i] != null)
			{
				for (int j = 0; j < MapGeneralLogicDataV2.ModeCount; ++j)
				{
					// A mode that is open is played even if it was already passed. Only modes that
					// are passed but not open are logged as done, and modes that are neither are
					// skipped silently.
					if (dataList[i].IsModeOpen(j))
					{
						// Tops up stamina with a GM command whenever it is below the mode's cost,
						// waiting for the player-data refresh before the level starts.
						if (PlayerGeneralLogicV2.GetStamina() < MapGeneralLogicV2.GetLevelCost(dataList[i], j))
						{
							yield return StartCoroutine(OnGMTalk("ST 2000", "QueryPlayerDataReadPacket"));
						}
						// The inner coroutines index GetAllLevels() by this meta id, so each
						// level's meta id is expected to equal its array position.
						yield return StartCoroutine(OnLevelBegin(dataList[i].GetLvMetaId(), j, true));
						byte[] tmpDropType = new byte[0];
						short[] tmpDropID = new short[0];
						byte[] tmpDropLevel = new byte[0];
						yield return StartCoroutine(OnLevelFinish(dataList[i].GetLvMetaId(), j, 1, 1, 0, tmpDropType, tmpDropID, tmpDropLevel,
							1, 2, 0));
					}
					else if (dataList[i].IsModePassed(j))
					{
						SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Level ID: " + dataList[i].GetLvMetaId() + ", Mode: " + j + " Is Done!!!!!!!");
					}
				}
			}
		}
		yield break;
	}
	/// <summary>
	/// Sends "senderid" and "text" and passes when the reply's send result equals "retcode".
	/// </summary>
	private IEnumerator OnSendMail(JSONNode data)
	{
		int senderID = data["senderid"].AsInt;
		string strText = data["text"];
		int resultRetCode = data["retcode"].AsInt;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send SendMailWritePacket");
		SendMailWritePacket packet = new SendMailWritePacket(senderID, strText);
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(SendMailReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		SendMailReadPacket readPacket = _recievedPacket[typeof(SendMailReadPacket).Name] as SendMailReadPacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved SendMailReadPacket, RetCode: " + readPacket.GetSendResult());
		if (readPacket.GetSendResult() == resultRetCode)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(SendMailReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// Both arrays are filled from one loop bounded by the "equipedmid" count, so "equipedlevel"
	/// needs at least that many entries.
	/// </summary>
	private IEnumerator OnSyncEquipedItem(JSONNode data)
	{
		JSONNode mids = data["equipedmid"];
		JSONNode levels = data["equipedlevel"];
		int[] expectMIDs = new int[mids.Count];
		int[] expectLevels = new int[levels.Count];
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send SyncEquipedItemPacket");
		for (int i = 0; i < mids.Count; ++i)
		{
			expectMIDs[i] = mids[i].AsInt;
			expectLevels[i] = levels[i].AsInt;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "\tMID: " + expectMIDs[i] + ", Level: " + expectLevels[i]);
		}
		SyncEquipedItemPacket packet = new SyncEquipedItemPacket(expectMIDs.Length, expectMIDs, expectLevels);
		MonoNetworkManagerV2.GetInstance().SendPack(packet);
		// The result is read from the player's current suit after the player-data refresh, not
		// from a dedicated reply.
		while (!_recievedPacket.ContainsKey(typeof(QueryPlayerDataReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		int[] equipedUIDs = PlayerGeneralLogicV2.GetCurrentSuitUids();
		bool isPass = true;
		// Compares slot by slot in order: uid i of the current suit must resolve to equipment with
		// meta id and effective level equal to entry i. The first mismatch or unknown uid fails
		// the step.
		for (int i = 0; i < expectMIDs.Length; ++i)
		{
			EquipmentMetaBase equipMeta = EquipmentGeneralLogic.FindById(equipedUIDs[i]);
			if (null == equipMeta || expectMIDs[i] != equipMeta.GetMetaId() || expectLevels[i] != equipMeta.GetEffectiveLevel())
			{
				isPass = false;
				break;
			}
		}
		if (isPass)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(QueryPlayerDataReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// Takes no input from the step and passes whenever the reply lists at least one assistant.
	/// </summary>
	private IEnumerator OnGetAssistantMeta(JSONNode data)
	{
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send GetAssistantMetaWritePacket");
		GetAssistantMetaWritePacket packet = new GetAssistantMetaWritePacket();
		MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(GetAssistantMetaReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		GetAssistantMetaReadPacket resultPacket = _recievedPacket[typeof(GetAssistantMetaReadPacket).Name] as GetAssistantMetaReadPacket;
		List<FriendItemV2> metaList = resultPacket.GetAssistants();
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved GetAssistantMetaReadPacket, Count: " + metaList.Count);
		if (metaList.Count > 0)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(GetAssistantMetaReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// Despite its name, addHardCode holds "minushardcoin", the amount expected to be deducted. It
	/// is compared with the hard-coin drop, together with the reply's result code.
	/// </summary>
	private IEnumerator OnRevive(JSONNode data)
	{
		int retCode = data["retcode"].AsInt;
		int addHardCode = data["minushardcoin"].AsInt;
		int previousHardCoin = PlayerGeneralLogicV2.GetHardCoins();
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send VerifyPlayerRelivePacket");
		VerifyPlayerRelivePacket packet = new VerifyPlayerRelivePacket();
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(VerifyPlayerRelivePacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		VerifyPlayerRelivePacket readPacket = _recievedPacket[typeof(VerifyPlayerRelivePacket).Name] as VerifyPlayerRelivePacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved InviteReadPacket, RetCode: " + readPacket.GetRetCode());
		if (readPacket.GetRetCode() == retCode && previousHardCoin - PlayerGeneralLogicV2.GetHardCoins() == addHardCode)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(VerifyPlayerRelivePacket).Name);
		yield break;
	}
	/// <summary>
	/// Logs every product id returned and passes when the number of ids equals "count".
	/// </summary>
	private IEnumerator OnFetchProductList(JSONNode data)
	{
		int expectCount = data["count"].AsInt;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send GetStoreProductIDListWritePacket");
		GetStoreProductIDListWritePacket packet = new GetStoreProductIDListWritePacket();
		MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(GetStoreProductIDListReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		GetStoreProductIDListReadPacket resultPacket = _recievedPacket[typeof(GetStoreProductIDListReadPacket).Name] as GetStoreProductIDListReadPacket;
		string[] productList = resultPacket.GetProductIds();
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved GetStoreProductIDListReadPacket, Count: " + productList.Length);
		for (int i = 0; i < productList.Length; ++i)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "\tID: " + productList[i]);
		}
		if (productList.Length == expectCount)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(GetStoreProductIDListReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// Judges the expansion from EquipmentGeneralLogic's capacity and the hard-coin total, not from
	/// the reply, whose capacity is only logged. Capacity must rise by "addpacket" and coins fall
	/// by "minushardcoin".
	/// </summary>
	private IEnumerator OnExpandPack(JSONNode data)
	{
		int addPackNum = data["addpacket"].AsInt;
		int addHardCoin = data["minushardcoin"].AsInt;
		int previousPackNum = EquipmentGeneralLogic.GetCapacity();
		int previousHardCoin = PlayerGeneralLogicV2.GetHardCoins();
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send ExpandPackPacket");
		ExpandPackPacket packet = new ExpandPackPacket();
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(ExpandPackPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		ExpandPackPacket resultPacket = _recievedPacket[typeof(ExpandPackPacket).Name] as ExpandPackPacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved InviteReadPacket, Packet Volume: " + resultPacket.GetCapacity());
		if (EquipmentGeneralLogic.GetCapacity() - previousPackNum == addPackNum && previousHardCoin - PlayerGeneralLogicV2.GetHardCoins() == addHardCoin)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(ExpandPackPacket).Name);
		yield break;
	}
	/// <summary>
	/// Beyond the result code and the hard-coin drop, stamina must equal the maximum after the
	/// reply.
	/// </summary>
	private IEnumerator OnChargeStamine(JSONNode data)
	{
		int retCode = data["retcode"].AsInt;
		int addHardCode = data["minushardcoin"].AsInt;
		int previousHardCoin = PlayerGeneralLogicV2.GetHardCoins();
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send RechargeStaminaPacket");
		RechargeStaminaPacket packet = new RechargeStaminaPacket();
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(RechargeStaminaPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		RechargeStaminaPacket readPacket = _recievedPacket[typeof(RechargeStaminaPacket).Name] as RechargeStaminaPacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved RechargeStaminaPacket, RetCode: " + readPacket.GetResult());
		if (readPacket.GetResult() == retCode && previousHardCoin - PlayerGeneralLogicV2.GetHardCoins() == addHardCode &&
			PlayerGeneralLogicV2.GetStamina() == PlayerGeneralLogicV2.GetMaxStamina())
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(RechargeStaminaPacket).Name);
		yield break;
	}
	/// <summary>
	/// Sends nothing. It compares FriendGeneralLogicV2.GetPageIndex() with "offlinepoint", so it
	/// depends on state set by traffic before the step.
	/// </summary>
	private IEnumerator OnRecieveOfflinePoint(JSONNode data)
	{
		int expectOfflinePoint = data["offlinepoint"].AsInt;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved NotifyOfflineFriendPoints, OfflinePoint: " + FriendGeneralLogicV2.GetPageIndex());
		if (FriendGeneralLogicV2.GetPageIndex() == expectOfflinePoint)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		yield break;
	}
	/// <summary>
	/// Only the result code is checked; the room id in the reply is logged but not compared.
	/// </summary>
	private IEnumerator OnJoinChatRoom(JSONNode data)
	{
		int roomID = data["roomid"].AsInt;
		int retCode = data["retcode"].AsInt;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send JoinChatRoomWritePacket, RoomID: " + roomID);
		JoinChatRoomWritePacket packet = new JoinChatRoomWritePacket(roomID);
		MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(JoinChatRoomReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		JoinChatRoomReadPacket readPacket = _recievedPacket[typeof(JoinChatRoomReadPacket).Name] as JoinChatRoomReadPacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved JoinChatRoomReadPacket, RetCode: " + readPacket.GetResult() + ", RoomID: " + readPacket.GetRoomId());
		if (readPacket.GetResult() == retCode)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(JoinChatRoomReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// The expected day is the current login count plus one, and it indexes SignInItemCounts and
	/// SignInRewardTypes, so both arrays must have that index.
	/// </summary>
	private IEnumerator OnGetDailyBonus(JSONNode data)
	{
		int exceptDayNum = DailyBonusGeneralLogic.GetLoginCount() + 1;
		int previousFriPointNum = PlayerGeneralLogicV2.GetFriendPoint();
		int previousSoftCoin = PlayerGeneralLogicV2.GetSoftCoins();
		int previousHardCoin = PlayerGeneralLogicV2.GetHardCoins();
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send GetDailyBonusPacket, DayNum: " + exceptDayNum + ", " +
			"Type: " + DailyBonusGeneralLogicData.SignInItemCounts[exceptDayNum] + ", " +
			"Param: " + DailyBonusGeneralLogicData.SignInRewardTypes[exceptDayNum]);
		GetDailyBonusPacket packet = new GetDailyBonusPacket();
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		// Waits for a player-data refresh and then judges the reward from the totals held by the
		// logic classes.
		while (!_recievedPacket.ContainsKey(typeof(QueryPlayerDataReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		// SignInItemCounts[day] picks one of four reward categories and SignInRewardTypes[day]
		// gives the amount or, for the fourth, an equipment level that must be found. For example,
		// a login count of 2 gives day 3. If that day is RewardTypeTwo with value 50, friend
		// points must rise by exactly 50. A category matching none of the four fails.
		if (DailyBonusGeneralLogicData.SignInItemCounts[exceptDayNum] == DailyBonusGeneralLogicData.RewardTypeOne && PlayerGeneralLogicV2.GetSoftCoins() - previousSoftCoin == DailyBonusGeneralLogicData.SignInRewardTypes[exceptDayNum] ||
			DailyBonusGeneralLogicData.SignInItemCounts[exceptDayNum] == DailyBonusGeneralLogicData.RewardTypeTwo && PlayerGeneralLogicV2.GetFriendPoint() - previousFriPointNum == DailyBonusGeneralLogicData.SignInRewardTypes[exceptDayNum] ||
			DailyBonusGeneralLogicData.SignInItemCounts[exceptDayNum] == DailyBonusGeneralLogicData.RewardTypeThree && PlayerGeneralLogicV2.GetHardCoins() - previousHardCoin == DailyBonusGeneralLogicData.SignInRewardTypes[exceptDayNum] ||
		    DailyBonusGeneralLogicData.SignInItemCounts[exceptDayNum] == DailyBonusGeneralLogicData.RewardTypeFour && null != EquipmentGeneralLogic.FindByEquipLevel(DailyBonusGeneralLogicData.SignInRewardTypes[exceptDayNum]))
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(QueryPlayerDataReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// The expected count comes from the client's own pack keys, so this passes when the server
	/// returns one text per key.
	/// </summary>
	private IEnumerator OnQueryEggMachineText(JSONNode data)
	{
		int expectCount = EquipmentGeneralLogic.GetPackKeys().Count;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send QueryEggMachineTxtWritePacket");
		QueryEggMachineTxtWritePacket packet = new QueryEggMachineTxtWritePacket();
		MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(QueryEggMachineTxtReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		QueryEggMachineTxtReadPacket resultPacket = _recievedPacket[typeof(QueryEggMachineTxtReadPacket).Name] as QueryEggMachineTxtReadPacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved QueryEggMachineTxtReadPacket, Count: " + resultPacket.GetTextList().Count);
		for (int i = 0; i < resultPacket.GetTextList().Count; ++i)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "\tText " + (i+1) + ": " + resultPacket.GetTextList()[i]);
		}
		if (resultPacket.GetTextList().Count == expectCount)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(QueryEggMachineTxtReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// "achievementid" and "progress" are parallel arrays. Dictionary.Add throws if an id repeats,
	/// and each id must already be found by AchievementGeneralLogic.FindItem.
	/// </summary>
	private IEnumerator OnInLevelAchievement(JSONNode data)
	{
		JSONNode achievementIDs = data["achievementid"];
		JSONNode progresses = data["progress"];
		Dictionary<short, int> expectProgress = new Dictionary<short, int>();
		Dictionary<short, int> previousProgress = new Dictionary<short, int>();
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send InLevelAchievementPacket, Count: " + achievementIDs.Count);
		short[] nAchievementID = new short[achievementIDs.Count];
		int[] nProgress = new int[achievementIDs.Count];
		for (int i = 0; i < achievementIDs.Count; ++i)
		{
			nAchievementID[i] = (short)achievementIDs[i].AsInt;
			nProgress[i] = progresses[i].AsInt;
			expectProgress.Add(nAchievementID[i], nProgress[i]);
			// The clamped progress is recorded before sending so the check can add the sent amount
			// to it.
			previousProgress.Add(nAchievementID[i], AchievementGeneralLogic.FindItem(nAchievementID[i]).GetClampedProgress());
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "\tID: " + nAchievementID[i] + ", Progress: " + nProgress[i]);
		}
		InLevelAchievementPacket packet = new InLevelAchievementPacket(nAchievementID, nProgress);
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(SyncAchievementPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		SyncAchievementPacket resultPacket = _recievedPacket[typeof(SyncAchievementPacket).Name] as SyncAchievementPacket;
		short[] resultAchievementIDs = resultPacket.GetIds();
		byte[] resultAchievementStatus = resultPacket.GetStates();
		int[] resultProgress = resultPacket.GetProgress();
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved SyncAchievementPacket, Count: " + resultAchievementIDs.Length);
		bool isPass = true;
		// For each returned id that was also sent, progress must equal previous plus sent, capped
		// at the item's depth. Previous 3, sent 4 and depth 5 expect 5. Returned ids that weren't
		// sent are ignored, and sent ids missing from the reply are not checked.
		for (int i = 0; i < resultAchievementIDs.Length; ++i)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "\tID: " + resultAchievementIDs[i] + ", Status: " + resultAchievementStatus[i] +
				", Progress: " + resultProgress[i]);
			if (previousProgress.ContainsKey(resultAchievementIDs[i]) &&
			    expectProgress.ContainsKey(resultAchievementIDs[i]) &&
				resultProgress[i] != UnityEngine.Mathf.Min(previousProgress[resultAchievementIDs[i]] + expectProgress[resultAchievementIDs[i]],
				AchievementGeneralLogic.FindItem(resultAchievementIDs[i]).GetDepth()))
			{
				isPass = false;
				break;
			}
		}
		if (isPass)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(SyncAchievementPacket).Name);
		yield break;
	}
	/// <summary>
	/// The status before sending decides which outcome counts as correct.
	/// </summary>
	private IEnumerator OnGetAchievementAward(JSONNode data)
	{
		int achievementID = data["achievementid"].AsInt;
		int additionSoftCoin = data["addsoftcoin"].AsInt;
		int additionHardCoin = data["addhardcoin"].AsInt;
		int previousSoftCoin = PlayerGeneralLogicV2.GetSoftCoins();
		int previousHardCoin = PlayerGeneralLogicV2.GetHardCoins();
		int previousAwardState = AchievementGeneralLogic.FindItem(achievementID).GetStatus();
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send GetAchievementAwardPacket, ID: " + achievementID + ", " +
			"CurrentState: " + previousAwardState);
		GetAchievementAwardPacket packet = new GetAchievementAwardPacket((short)achievementID);
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		// Both the player-data refresh and the achievement sync must be stored before checking, in
		// whichever order they arrive.
		while (!_recievedPacket.ContainsKey(typeof(QueryPlayerDataReadPacket).Name) || !_recievedPacket.ContainsKey(typeof(SyncAchievementPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		// Passes when the earlier status was AchievementId2 or LoadedCount and neither coin total
		// changed. It also passes when the earlier status was AchievementId1, the status is now
		// AchievementId2, and both coin gains match the step exactly.
		if (previousAwardState == AchievementGeneralLogicData.AchievementId2 && PlayerGeneralLogicV2.GetSoftCoins() - previousSoftCoin == 0 && PlayerGeneralLogicV2.GetHardCoins() - previousHardCoin == 0 ||
			previousAwardState == AchievementGeneralLogicData.LoadedCount && PlayerGeneralLogicV2.GetSoftCoins() - previousSoftCoin == 0 && PlayerGeneralLogicV2.GetHardCoins() - previousHardCoin == 0 ||
			previousAwardState == AchievementGeneralLogicData.AchievementId1 && AchievementGeneralLogic.FindItem(achievementID).GetStatus() == AchievementGeneralLogicData.AchievementId2 &&
			PlayerGeneralLogicV2.GetSoftCoins() - previousSoftCoin == additionSoftCoin && PlayerGeneralLogicV2.GetHardCoins() - previousHardCoin == additionHardCoin)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		// Both awaited entries are removed so neither can end a later wait.
		_recievedPacket.Remove(typeof(QueryPlayerDataReadPacket).Name);
		_recievedPacket.Remove(typeof(SyncAchievementPacket).Name);
		yield break;
	}
	/// <summary>
	/// Sends the step's "status" and passes when MonoMapPageManager.USER_COMMENT_STATUS equals it
	/// and hard coins rose by exactly "addhardcoin".
	/// </summary>
	private IEnumerator OnAppStoreComment(JSONNode data)
	{
		int resultStatus = data["status"].AsInt;
		int addHardCoin = data["addhardcoin"].AsInt;
		int previousHardCoin = PlayerGeneralLogicV2.GetHardCoins();
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send AppStoreCommentWritePacket, Add Hard Coin: " + addHardCoin);
		AppStoreCommentWritePacket packet = new AppStoreCommentWritePacket(resultStatus);
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(QueryPlayerDataReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		if (MonoMapPageManager.USER_COMMENT_STATUS == resultStatus && PlayerGeneralLogicV2.GetHardCoins() - previousHardCoin == addHardCoin)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(QueryPlayerDataReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// "progress" is the value sent to the server and "result" the story progress expected
	/// afterwards.
	/// </summary>
	private IEnumerator OnStoryProgress(JSONNode data)
	{
		int progress = data["progress"].AsInt;
		int result = data["result"].AsInt;
		yield return StartCoroutine(OnStoryProgress(progress, result));
		yield break;
	}
	/// <summary>
	/// Resets the story state in StoryGeneralLogic before sending. After the player-data refresh,
	/// GetStoryProgress must equal expectProgress.
	/// </summary>
	private IEnumerator OnStoryProgress(int lastProgress, int expectProgress)
	{
		StoryGeneralLogic.ResetStoryState();
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send StoryProgressWritePacket, Progress: " + lastProgress);
		StoryProgressWritePacket packet = new StoryProgressWritePacket(lastProgress);
		MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(QueryPlayerDataReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		if (StoryGeneralLogic.GetStoryProgress() == expectProgress)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(QueryPlayerDataReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// Does nothing, so an "All Story" step always counts as passed.
	/// </summary>
	private IEnumerator OnAllStory(JSONNode data)
	{
		yield break;
	}
	/// <summary>
	/// "progress" is sent and "result" is the tutorial progress expected afterwards.
	/// </summary>
	private IEnumerator OnTutorialProgress(JSONNode data)
	{
		int progress = data["progress"].AsInt;
		int result = data["result"].AsInt;
		yield return StartCoroutine(OnTutorialProgress(progress, result));
		yield break;
	}
	/// <summary>
	/// Mirrors OnStoryProgress: it resets tutorial state, sends, waits for the player-data refresh
	/// and then compares the resulting progress.
	/// </summary>
	private IEnumerator OnTutorialProgress(int lastProgress, int expectProgress)
	{
		TutorialGeneralLogic.ResetTutorialState();
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send TutorialProgressWritePacket, Progress: " + lastProgress);
		TutorialProgressWritePacket packet = new TutorialProgressWritePacket(lastProgress);
		MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(QueryPlayerDataReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		if (TutorialGeneralLogic.GetTutorialProgress() == expectProgress)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(QueryPlayerDataReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// Sends every value from 1 to LastStepIndex + 1 inclusive and expects the same value back,
	/// except that sending 6 expects 19. If LastStepIndex were 9, this would run 10 checks.
	/// </summary>
	private IEnumerator OnAllTutorial(JSONNode data)
	{
		for (int i = 1; i <= TutorialGeneralLogicData.LastStepIndex + 1; ++ i)
		{
			yield return StartCoroutine(OnTutorialProgress(i, i == 6 ? 19 : i));
		}
		yield break;
	}
	/// <summary>
	/// Reads the stage and the expected soft-coin, hard-coin and stamina gains, plus "result", the
	/// stage state expected afterwards.
	/// </summary>
	private IEnumerator OnSyncStageBonus(JSONNode data)
	{
		int stageID = data["stageid"].AsInt;
		int addSoftCoin = data["addsoftcoin"].AsInt;
		int addHardCoin = data["addhardcoin"].AsInt;
		int addStamina = data["addstamina"].AsInt;
		int result = data["result"].AsInt;
		yield return StartCoroutine(OnSyncStageBonus(stageID, addSoftCoin, addHardCoin, addStamina, result));
		yield break;
	}
	/// <summary>
	/// Shared by the "Sync Stage Award" step and OnAllStageAward.
	/// </summary>
	private IEnumerator OnSyncStageBonus(int stageID, int addSoftCoin, int addHardCoin, int addStamina, int result)
	{
		int previousSoftCoin = PlayerGeneralLogicV2.GetSoftCoins();
		int previousHardCoin = PlayerGeneralLogicV2.GetHardCoins();
		int previousStamina = PlayerGeneralLogicV2.GetStamina();
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send SyncStageBonusWritePacket, Stage ID: " + stageID);
		// Positive stage ids are sent with SyncStageBonusWritePacket.SOMETHING added. Zero and
		// negative ids are sent unchanged.
		SyncStageBonusWritePacket packet = new SyncStageBonusWritePacket(stageID + (stageID > 0 ? SyncStageBonusWritePacket.SOMETHING : 0));
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(SyncStageBonusReadPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		SyncStageBonusReadPacket resultPacket = _recievedPacket[typeof(SyncStageBonusReadPacket).Name] as SyncStageBonusReadPacket;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved SyncStageBonusReadPacket, Count: " + resultPacket.GetCount());
		for (int i = 0; i < resultPacket.GetCount(); ++i)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "\tStage ID: " + resultPacket.GetStageId(i) + ", Status: " + resultPacket.GetState(i));
		}
		// Stage 0 skips the state check. Stamina is expected to be capped at the maximum: 90
		// before, +30 and a maximum of 100 expect 100. Both coin gains must match exactly.
		if ((stageID == 0 || StageBonusGeneralLogic.GetStageState(stageID) == result) &&
			PlayerGeneralLogicV2.GetSoftCoins() - previousSoftCoin == addSoftCoin &&
			PlayerGeneralLogicV2.GetHardCoins() - previousHardCoin == addHardCoin &&
			PlayerGeneralLogicV2.GetStamina() == Mathf.Min(previousStamina + addStamina, PlayerGeneralLogicV2.GetMaxStamina()))
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(SyncStageBonusReadPacket).Name);
		yield break;
	}
	/// <summary>
	/// Runs indices 1 through LastStageIndex inclusive, so index 0 of each table is never used. By
	/// parameter position, BonusIds[i] is the stage, BonusAmounts[i] the soft-coin gain,
	/// BonusTypes[i] the hard-coin gain and BonusGroups[i] the stamina gain, with state 2 expected
	/// each time.
	/// </summary>
	private IEnumerator OnAllStageAward(JSONNode data)
	{
		for (int i = 1; i <= StageBonusGeneralLogicData.LastStageIndex; ++i)
		{
			yield return StartCoroutine(OnSyncStageBonus(StageBonusGeneralLogicData.BonusIds[i], StageBonusGeneralLogicData.BonusAmounts[i], StageBonusGeneralLogicData.BonusTypes[i], StageBonusGeneralLogicData.BonusGroups[i], 2));
		}
		yield break;
	}
	/// <summary>
	/// Sends nothing, despite the log wording. It passes when "used" equals
	/// FriendGeneralLogicV2.GetPendingCount().
	/// </summary>
	private IEnumerator OnInviteCodeUsedTimes(JSONNode data)
	{
		int usedTime = data["used"].AsInt;
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send OnInviteCodeUsedTimes, Used Time: " + usedTime);
		if (usedTime == FriendGeneralLogicV2.GetPendingCount())
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		yield break;
	}
	/// <summary>
	/// Every id in "equipmentid" must appear among the reply's acquired ids. Extra ids in the reply
	/// are allowed, and an empty expectation list passes.
	/// </summary>
	private IEnumerator OnSyncHandbook(JSONNode data)
	{
		JSONNode expectMIDs = data["equipmentid"];
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Send SyncHandbookPacket");
		SyncHandbookPacket packet = new SyncHandbookPacket();
		bool sendStatus = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		while (!_recievedPacket.ContainsKey(typeof(SyncHandbookPacket).Name))
		{
			yield return new WaitForSeconds(0.5f);
		}
		SyncHandbookPacket resultPacket = _recievedPacket[typeof(SyncHandbookPacket).Name] as SyncHandbookPacket;
		int[] resultMIDs = resultPacket.GetAcquiredIds();
		SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Recieved SyncHandbookPacket, Count: " + resultMIDs.Length);
		// Declared outside the loop so that its final value shows whether every expected id was
		// found.
		int i = 0;
		for (; i < expectMIDs.Count; ++i)
		{
			bool isExist = false;
			for (int j = 0; j < resultMIDs.Length; ++j)
			{
				if (expectMIDs[i].AsInt == resultMIDs[j])
				{
					isExist = true;
					break;
				}
			}
			// Stops at the first expected id that is missing. For example, expecting [5, 8]
			// against [7, 9, 5] stops with i at 1 and fails, while expecting [5, 7] passes.
			if (false == isExist)
			{
				break;
			}
		}
		if (i >= expectMIDs.Count)
		{
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "Success!");
		}
		else
		{
			++_errorNum;
			SuperDebug.Log(SuperDebugType.SERVER_DEBUG, "EEEEEEEEEEEEEEEEEEEEEError!");
		}
		_recievedPacket.Remove(typeof(SyncHandbookPacket).Name);
		yield break;
	}

	/// <summary>
	/// The only entry point for incoming packets. It must be called for every packet a step may
	/// wait on. A packet replaces any earlier one with the same simple class name, so only the
	/// latest of each type is kept.
	/// </summary>
	public virtual void Received(BaseNormalPacket packet)
	{
		// Uses the runtime type's simple name, without its namespace, which is the same key the
		// steps build with typeof(...).Name.
		string name = packet.GetType().Name;
		if (_recievedPacket.ContainsKey(name))
			_recievedPacket[name] = packet;
		else
			_recievedPacket.Add(name, packet);
	}
}
