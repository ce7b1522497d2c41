/*
 * Sets up, resets and ends client game state through static calls. InitializeGameLogic loads
 * shared data, runs every module's init in a fixed sequence and then flushes GameDataStore.
 * ReturnToServer clears the stored save key and reruns that setup to switch servers.
 * SetUserSession and ResetMenuState set per-login and per-menu state, LogoutToTitle and
 * QuitApplication end the session, and ValidateDataNames cross-checks loaded tables and logs one
 * combined error.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class GeneralLogicManagerV2
{
	[System.NonSerialized]public static string FieldSeparator = "$";
	[System.NonSerialized]public static string HashSeparator = "#";
	[System.NonSerialized]public static string PipeSeparator = "|";
	[System.NonSerialized]public static string CommaSeparator = ",";
	
	
	public static void SaveGameData()
	{
		GameDataStore.GetInstance().Save();
	}
	
	public static void ClearSaveKey()
	{
		// The PlayerPrefs entry is deleted first, then PushMD5 runs on the store.
		PlayerPrefs.DeleteKey(GameDataStore.PLAYERPREFS_LANRARA_MD5);
		GameDataStore.GetInstance().PushMD5();
	}
	
	public static void InitializeGameLogic()
	{
		GameDataStore instance = GameDataStore.GetInstance();
		
		// The NPC UV check and the localized text map run before any module is initialized.
		GlobalVars.CheckNpcUvLayout();
		
		LocalizationGeneralLogicData.LoadTextMap();
		
		InitClientProcessModules();
		
		// One flush after all inits writes whatever the modules created, such as
		// FriendGeneralLogicV2's costume count key.
		SaveGameData();	// Push to file
	}
	
	private static void InitClientProcessModules()
	{
		// Runs once per InitializeGameLogic call, so each call (including the one from
		// ReturnToServer) reruns every init below. FriendGeneralLogicV2.Initialize, for example,
		// rebuilds its lists and reloads them from GameDataStore.
		NotificationGeneralLogic.Init();	// Notification Data
		RequestStatusManager.InitializeStatuses();
		ChatGeneralLogic.Initialize();
		BankGeneralLogicV2.Init();
		ServerGeneralLogic.Init();
		AccountGeneralLogic.InitTokenTimeStamp();
		
		//SPs===========================
		SPGeneralLogic.Init();	// SP
		RoleGeneralLogic.Init();	// Role Item
		RoleUVGeneralLogic.Initialize();	// UV Item

		//Equipments===========================
		WeaponGeneralLogicV2.Init();	// Weapon Item
		WeaponAIGeneralLogicData.LoadWeaponAI();
		PossiveGeneralLogicV2.Init();
		CostumeGeneralLogicV2.Init();	// Costume Item
		MaterialGeneralLogic.Load();	// Material Item
		
		//Equipments===========================
		EquipmentGeneralLogic.Initialize();	// 装备系统
		
		PlayerGeneralLogicV2.InitializeDefaults();	// Player
		MapGeneralLogicV2.InitializeStages();		// Map
		StageBonusGeneralLogic.Initialize();//Stage Bonus
		NPCData.LoadNpcData();					// NPC Data
		UniqueNPCData.Init();			// Unique NPC Data
		StoryGeneralLogic.ResetStoryState();		// Story
		InteractiveManager.BuildRules();		// Interactive Object
		TutorialGeneralLogic.Init();		// Tutorial
		DailyBonusGeneralLogic.Init();	// Daily Bonus

		FriendGeneralLogicV2.Initialize();
		AchievementGeneralLogic.BuildAchievementList();
		MiscData.Init();

		AudioGeneralLogicV2.InitializeDefaults();		// Audio

		AntiCheatLogicData.LoadBlackLists();		// Anti Cheat
		CommunityGeneralLogic.Init();
		
		WeakGuideGeneralLogic.Init();
		TaskGeneralLogic.Init();
		PowerUpEventGeneralLogic.Init();
		RoleSkillSetGeneralLogicV2.Init();
		PvPGeneralLogic.Init();
		VIPGeneralLogic.Init();
		HardLevelData.LoadHardLevels();
		PriceData.LoadPrices();
		RewardGeneralData.LoadRewards();
		InsideRewardLogicData.LoadInsideRewards();
		MapMiniGameGeneralLogic.LoadGameState();
		WorldBossGeneralLogic.Init();
		InsideWorldGeneralLogic.Initialize();
		EmblemGeneralLogic.Initialize();
		CRC32.Init();
	}
	
	public static string GetSaveData()
	{
		return GameDataStore.GetInstance().GetLanraRaMD5();
	}
	
	public static void SetAccountKey(string _md5)
	{
		GameDataStore.GetInstance().SetLanraRaMD5(_md5);
	}
	
	public static void SetUserSession(string _username, long uid)
	{
		// The long uid is truncated to int for the player id, while ProtocolHead.time receives the
		// full value.
		PlayerGeneralLogicV2.SetUserId((int)uid);
		PlayerGeneralLogicV2.SetUuid(_username);
		ProtocolHead.time = uid;
		MonoNetworkManagerV2.GetInstance().SetUUID(_username);
	}
	//ReLogin
	public static void ReturnToServer(int serverID)
	{
		// The terms agreement is read before the save key is cleared and InitializeGameLogic
		// reruns PlayerGeneralLogicV2.InitializeDefaults, then reapplied afterwards so it survives
		// the reset.
		bool is_assist_left_talk = PlayerGeneralLogicV2.HasAgreedUserTerms();
		
		ClearSaveKey();
		
		InitializeGameLogic();
		
		if(is_assist_left_talk)
			PlayerGeneralLogicV2.MarkUserTermsAgreed();
		
		// The user id is set to 0 after reinitialization, so no id from the previous session
		// remains.
		PlayerGeneralLogicV2.SetUserId(0);
		
		ServerGeneralLogic.SetServerValue(serverID);
	}
	
	public static void ResetMenuState()
	{
		// Resets menu, tutorial and guide state and the friend button counter without reloading
		// any game data.
		MonoMainMenuTab.SetShowMapDireclty(false);
		LDV3Data.Init();
		TutorialManager.ResetTutorial();
		
		WeakGuideManager.EndGuide();
		
		MonoFriendTopButtonManager.CLICK_FRIEND_LIST = 0;
		EquipmentGeneralLogic.IsReady = false;
	}
	
	public static void LogoutToTitle()
	{
		// The network logout runs before the entry scene is loaded.
		MonoNetworkManagerV2.GetInstance().Logout();
		
		Application.LoadLevel(SceneGeneralLogicDataV2.EntrySceneName);
	}
	
	public static void QuitApplication()
	{
		Application.Quit();
	}
	
	
	//Check all equipments has valid special attribute values defined in SpecialAttributeData.txt
	//Also check HardLevelData has the exact number of levels as PlayerGeneralLogicDataV2
	static private void ValidateDataNames()
	{
		// Problems are collected first, so a single error lists them all. Each loop starts at
		// index 1, so entry 0 of each table is not checked, and an empty skill name counts as
		// missing.
		List<string> missingNames = new List<string>();
		
		// verify weapon special attributes names
		for (int i = 1; i < WeaponGeneralLogicV2.ItemNames.Length; i++)
			for (int k = 0; k < WeaponGeneralLogicV2.SPECIAL_ATTRIBUTES[i].Count; k++)
				if (EquipmentGeneralLogicData.GetSkillName(WeaponGeneralLogicV2.SPECIAL_ATTRIBUTES[i][k]).Equals(string.Empty))
					missingNames.Add(string.Format("Weapon {0} prop{1} value doesn't exist in SpecialAttributeData.txt: {2}", WeaponGeneralLogicV2.ItemNames[i], k + 1, WeaponGeneralLogicV2.SPECIAL_ATTRIBUTES[i][k]));
		
		// verify costume special attribute names
		for (int i = 1; i < CostumeGeneralLogicV2.SPECIAL_ATTRIBUTE_TAGS.Length; i++)
			for (int k = 0; k < CostumeGeneralLogicV2.SPECIAL_ATTRIBUTES[i].Count; k++)
				if (EquipmentGeneralLogicData.GetSkillName(CostumeGeneralLogicV2.SPECIAL_ATTRIBUTES[i][k]).Equals(string.Empty))
					missingNames.Add(string.Format("Costume {0} prop{1} value doesn't exist in SpecialAttributeData.txt: {2}", CostumeGeneralLogicV2.SPECIAL_ATTRIBUTE_TAGS[i], k + 1, CostumeGeneralLogicV2.SPECIAL_ATTRIBUTES[i][k]));
		
		// verify skills special attribute names
		for (int i = 1; i < PossiveGeneralLogicV2.SPECIAL_ATTRIBUTE_TAGS.Length; i++)
			for (int k = 0; k < PossiveGeneralLogicV2.SPECIAL_ATTRIBUTES[i].Count; k++)
				if (EquipmentGeneralLogicData.GetSkillName(PossiveGeneralLogicV2.SPECIAL_ATTRIBUTES[i][k]).Equals(string.Empty))
					missingNames.Add(string.Format("Skill {0} prop{1} value doesn't exist in SpecialAttributeData.txt: {2}", PossiveGeneralLogicV2.SPECIAL_ATTRIBUTE_TAGS[i], k + 1, PossiveGeneralLogicV2.SPECIAL_ATTRIBUTES[i][k]));
		
		// verify max hard level value
		if (HardLevelData.HardLevelCount != PlayerGeneralLogicDataV2.HARD_LEVEL_MAX)
			missingNames.Add(string.Format("HardLevelData has {0} levels, inconsistent with PlayerGeneralLogicDataV2's {1} levels", HardLevelData.HardLevelCount, PlayerGeneralLogicDataV2.HARD_LEVEL_MAX));
		
		
		// Logs only when at least one problem was found; nothing is thrown.
		if (missingNames.Count != 0)
			SuperDebug.LogError(17, "Loaded data is broken and might cause game to quit:\n" + string.Join("\n", missingNames.ToArray()));
	}
}
