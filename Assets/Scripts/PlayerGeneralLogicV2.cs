/*
 * Stores the player's profile in a persistent key-value store: user id, experience, coins,
 * stamina, nickname, equipment suits and one-time flags. Getters read a key, and setters write it
 * and then save at once. Equipment is kept as seven int arrays per slot type (costume, three
 * weapons, three passives), each indexed by suit number 1 to 6, plus a single role UID shared by
 * every suit. mCurrentTeamIndex picks the suit used by the unindexed getters and setters, and it
 * is only assigned in InitializeDefaults, so that method must run first. Edits to the current suit
 * are collected into a cached sync packet, which SendEquipmentChangePacket sends and then clears.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

#region reserved
/// <summary>
/// Static-only holder of player state. Every member is static, so all callers share one current
/// suit index and one pending sync packet.
/// </summary>
[System.Serializable]
public class PlayerGeneralLogicV2
{
    /// <summary>
    /// Suit number (1 to 6) that GetCostume, GetWeapon1 and the per-slot setters index into. It
    /// starts from the stored Current_Suit_Num, and only SaveCurrentSuit or SetSuitIndex write it
    /// back to storage.
    /// </summary>
    [System.NonSerialized]
    private static SafeInt mCurrentTeamIndex;
    /// <summary>
    /// Never assigned in this class, so it holds 0, the value the code treats as an empty slot
    /// throughout.
    /// </summary>
    [System.NonSerialized]
    private static int invalid_UID;
    /// <summary>
    /// Pending equipment sync packet. It is created lazily by MarkEquipmentChanged or
    /// BuildEquipmentPacket, and set back to null once SendEquipmentChangePacket sends it.
    /// </summary>
    [System.NonSerialized]
    private static SyncEquipedItemExPacket mCachedChangePacket = null;

    /// <summary>
    /// Keys removed by ClearAllKeys.
    /// </summary>
    [System.NonSerialized]
    private static string[] AllKey = new string[] { "UserID", "EXP_For_Next_Level", "EXP_Level", "Hard_Coin_Num", "Soft_Coin_Num", "Stamina", "Last_Stamina_Time", "CostumeUID", "WeaponUID1", "WeaponUID2", "WeaponUID3", "PossiveUID1", "PossiveUID2", "PossiveUID3", "RoleUID", "RoleIID", "Current_Suit_Num", "Friend_Point", "NickName", "UUID", "Current_Infinite_Level_Point", "Max_Infinite_Level_Point", "Week_Max_Infinite_Level_Point", "Week_Max_Infinite_Level_Point_Updated", "Have_Seen_Infinite_Level_Hint", "Have_Agree_User_Terms", "Have_Synced_All_Suits", "Have_Get_Rank_Award", "Have_Seen_Community_Level_Hint" };

    /// <summary>
    /// Highest suit number. FindEquipmentSlots and GetMaxEquipmentLevel loop over
    /// 1..EquipmentSlotCount, so each per-suit array needs at least EquipmentSlotCount + 1 entries.
    /// </summary>
    [System.NonSerialized]
    public static int EquipmentSlotCount = 6;

    /// <summary>
    /// Seven zeros per slot type: index 0 plus suits 1 to 6. The loops over suits start at 1, so
    /// index 0 is not read by them.
    /// </summary>
    [System.NonSerialized]
    private static int[] initial_costumeUIDs = new int[7];
    [System.NonSerialized]
    private static int[] initial_weapon1UIDs = new int[7];
    [System.NonSerialized]
    private static int[] initial_weapon2UIDs = new int[7];
    [System.NonSerialized]
    private static int[] initial_weapon3UIDs = new int[7];
    [System.NonSerialized]
    private static int[] initial_possiveUIDs = new int[7];
    [System.NonSerialized]
    private static int[] initial_possive2UIDs = new int[7];
    [System.NonSerialized]
    private static int[] initial_possive3UIDs = new int[7];
    /// <summary>
    /// Role IID written on first run, before any role has been chosen.
    /// </summary>
    [System.NonSerialized]
    private static int initial_RoleIID = 1;
    /// <summary>
    /// Number of UIDs sent per suit in the sync packet. It matches the eight-entry arrays built in
    /// BuildEquipmentPacket: costume, three weapons, three passives and the role.
    /// </summary>
    [System.NonSerialized]
    private static int packet_EquipmentCount = 8;

    /// <summary>
    /// Seeds each missing key with its starting value and leaves existing keys alone, so calling it
    /// again keeps saved progress. It also loads the current suit index, which every suit getter
    /// and setter relies on.
    /// </summary>
    public static void InitializeDefaults()
    {
        // Prepares the default tables (start values, stamina caps) that the seeding below reads.
        PlayerGeneralLogicDataV2.InitializeDataIFCantFind();

        if (!GameDataStore.GetInstance().HasKey("UserID"))
            GameDataStore.GetInstance().SetInt("UserID", PlayerGeneralLogicDataV2.InitialUserID);

        if (!GameDataStore.GetInstance().HasKey("EXP_For_Next_Level"))
            GameDataStore.GetInstance().SetInt("EXP_For_Next_Level", PlayerGeneralLogicDataV2.InitialExpForNextLevel);
        if (!GameDataStore.GetInstance().HasKey("EXP_Level"))
            GameDataStore.GetInstance().SetInt("EXP_Level", PlayerGeneralLogicDataV2.InitialLevel);

        if (!GameDataStore.GetInstance().HasKey("Hard_Coin_Num"))
            GameDataStore.GetInstance().SetInt("Hard_Coin_Num", PlayerGeneralLogicDataV2.InitialHardCoinNum);
        if (!GameDataStore.GetInstance().HasKey("Soft_Coin_Num"))
            GameDataStore.GetInstance().SetInt("Soft_Coin_Num", PlayerGeneralLogicDataV2.InitialSoftCoinNum);
        // New players start with the level-1 stamina cap, because InitialStaminaNum is indexed by
        // level in GetMaxStaminaForLevel.
        if (!GameDataStore.GetInstance().HasKey("Stamina"))
            GameDataStore.GetInstance().SetInt("Stamina", PlayerGeneralLogicDataV2.InitialStaminaNum[1]);
        // Written with DateTime.ToString and read back with DateTime.Parse, so both steps use the
        // current culture's date format.
        if (!GameDataStore.GetInstance().HasKey("Last_Stamina_Time"))
            GameDataStore.GetInstance().SetString("Last_Stamina_Time", System.DateTime.Now.ToString());
        // Presence is checked through GameDataStore, but the array is written through
        // PlayerPrefsX.
        if (!GameDataStore.GetInstance().HasKey("CostumeUID"))
            PlayerPrefsX.SetIntArray("CostumeUID", initial_costumeUIDs); //装备
        if (!GameDataStore.GetInstance().HasKey("WeaponUID1"))
            PlayerPrefsX.SetIntArray("WeaponUID1", initial_weapon1UIDs); //装备
        if (!GameDataStore.GetInstance().HasKey("WeaponUID2"))
            PlayerPrefsX.SetIntArray("WeaponUID2", initial_weapon2UIDs); //装备
        if (!GameDataStore.GetInstance().HasKey("WeaponUID3"))
            PlayerPrefsX.SetIntArray("WeaponUID3", initial_weapon3UIDs); //装备
        if (!GameDataStore.GetInstance().HasKey("PossiveUID1"))
            PlayerPrefsX.SetIntArray("PossiveUID1", initial_possiveUIDs); //装备
        if (!GameDataStore.GetInstance().HasKey("PossiveUID2"))
            PlayerPrefsX.SetIntArray("PossiveUID2", initial_possive2UIDs); //装备
        if (!GameDataStore.GetInstance().HasKey("PossiveUID3"))
            PlayerPrefsX.SetIntArray("PossiveUID3", initial_possive3UIDs); //装备
        // The role slot is one int for every suit, not a per-suit array, and it starts as 0 (no
        // role).
        if (!GameDataStore.GetInstance().HasKey("RoleUID")) //装备
            GameDataStore.GetInstance().SetInt("RoleUID", invalid_UID);
        if (!GameDataStore.GetInstance().HasKey("RoleIID"))
            GameDataStore.GetInstance().SetInt("RoleIID", initial_RoleIID);
        if (!GameDataStore.GetInstance().HasKey("Current_Suit_Num"))
            GameDataStore.GetInstance().SetInt("Current_Suit_Num", 1);
        // Must come after Current_Suit_Num is seeded, so a first run loads suit 1 instead of a
        // missing key.
        mCurrentTeamIndex = new SafeInt(GameDataStore.GetInstance().GetInt("Current_Suit_Num"));
        if (!GameDataStore.GetInstance().HasKey("Friend_Point"))
            GameDataStore.GetInstance().SetInt("Friend_Point", PlayerGeneralLogicDataV2.InitialFriendPoint);
        if (!GameDataStore.GetInstance().HasKey("NickName"))
            GameDataStore.GetInstance().SetString("NickName", PlayerGeneralLogicDataV2.InitialNickName);

		// The device identifier is only stored when no UUID exists yet, so a UUID set later
		// through SetUuid is kept.
		if (!GameDataStore.GetInstance().HasKey("UUID"))
			GameDataStore.GetInstance().SetString("UUID", GlobalVars.GetDeviceIdentifier());

        if (!GameDataStore.GetInstance().HasKey("Current_Infinite_Level_Point"))
            GameDataStore.GetInstance().SetInt("Current_Infinite_Level_Point", 0);
        if (!GameDataStore.GetInstance().HasKey("Max_Infinite_Level_Point"))
            GameDataStore.GetInstance().SetInt("Max_Infinite_Level_Point", 0);
        if (!GameDataStore.GetInstance().HasKey("Week_Max_Infinite_Level_Point"))
            GameDataStore.GetInstance().SetInt("Week_Max_Infinite_Level_Point", 0);

        if (!GameDataStore.GetInstance().HasKey("Week_Max_Infinite_Level_Point_Updated"))
            GameDataStore.GetInstance().SetInt("Week_Max_Infinite_Level_Point_Updated", 0);

        if (!GameDataStore.GetInstance().HasKey("Have_Seen_Infinite_Level_Hint"))
            GameDataStore.GetInstance().SetInt("Have_Seen_Infinite_Level_Hint", 0);

        if (!GameDataStore.GetInstance().HasKey("Have_Agree_User_Terms"))
            GameDataStore.GetInstance().SetInt("Have_Agree_User_Terms", 0);

        if (!GameDataStore.GetInstance().HasKey("Have_Get_Rank_Award"))
            GameDataStore.GetInstance().SetInt("Have_Get_Rank_Award", 0);

        if (!GameDataStore.GetInstance().HasKey("Have_Seen_Community_Level_Hint"))
            GameDataStore.GetInstance().SetInt("Have_Seen_Community_Level_Hint", 0);

        // One save after all the seeding, instead of one save per key.
        SaveData();
    }

    /// <summary>
    /// Flushes the store. Every setter in the class calls it right after writing, so changes
    /// persist at once.
    /// </summary>
    public static void SaveData()
    {
        GameDataStore.GetInstance().Save();
    }

    /// <summary>
    /// Deletes every key in AllKey and saves. Call InitializeDefaults afterwards to bring the
    /// defaults back before reading any of the keys again.
    /// </summary>
    public static void ClearAllKeys()
    {
        foreach (string key in AllKey)
            GameDataStore.GetInstance().DeleteKey(key);

        SaveData();
    }

    /// <summary>
    /// Returns "ID." plus the user id when the nickname is empty or just repeats the id. Example:
    /// with id 1234 and nickname "1234", the result is "ID.1234". Otherwise the nickname is cut at
    /// its first '\0'.
    /// </summary>
    public static string GetDisplayName()
    {
        string nickname = GetNickName();
        // The Length check and the string.Empty check cover the same case. The third test catches
        // a nickname that is just the numeric id.
        if (nickname.Length == 0 || nickname == string.Empty || nickname == ("" + GetUserId()))
        {
            nickname = "ID." + GetUserId();
        }
        else
        {
            // Copies characters up to the first '\0'. For example, "Ann\0zz" gives "Ann". If the
            // first character is '\0', nothing is appended and detail stays null.
            string detail = null;
            for (int i = 0; i < nickname.Length; i++)
                    if (nickname[i] != '\0')
                            detail += nickname[i];
                    else break;
            nickname = detail;
        }
        return nickname;
    }

    public static int GetUserId()
    {
        return GameDataStore.GetInstance().GetInt("UserID");
    }

    public static void SetUserId(int value)
    {
        GameDataStore.GetInstance().SetInt("UserID", value);
        SaveData();
    }

    /// <summary>
    /// Cap for the player's current level, read from LevelExpCapTable.
    /// </summary>
    public static int GetExpCapForLevel()
    {
        return GetExpCapByLevel(GetExpLevel());
    }

    /// <summary>
    /// Indexes the table directly by level, so a level outside the table throws.
    /// </summary>
    public static int GetExpCapByLevel(int level)
    {
        return PlayerGeneralLogicDataV2.LevelExpCapTable[level];
    }

    public static int GetExpLevel()
    {
        return GameDataStore.GetInstance().GetInt("EXP_Level");
    }

    public static bool HasExpLevel()
    {
        return GameDataStore.GetInstance().HasKey("EXP_Level");
    }

    public static void SetExpLevel(int value)
    {
        GameDataStore.GetInstance().SetInt("EXP_Level", value);
        SaveData();
    }

    /// <summary>
    /// Experience held inside the current level, divided by that level's requirement in
    /// LevelExpTable. Example: 30 held with a requirement of 120 gives 0.25.
    /// </summary>
    public static float GetExpProgressRatio()
    {
        float p1 = GetExpForNextLevel();
        float p2 = (float)PlayerGeneralLogicDataV2.LevelExpTable[GetExpLevel()];

        return p1 / p2;
    }

    public static int GetExpForNextLevel()
    {
        return GameDataStore.GetInstance().GetInt("EXP_For_Next_Level");
    }

    /// <summary>
    /// Requirement minus held experience. With the numbers above, 120 - 30 = 90.
    /// </summary>
    public static float GetRemainingExp()
    {
        float p1 = GetExpForNextLevel();
        float p2 = (float)PlayerGeneralLogicDataV2.LevelExpTable[GetExpLevel()];

        return (p2 - p1);
    }

    public static void SetExpForNextLevel(int value)
    {
        GameDataStore.GetInstance().SetInt("EXP_For_Next_Level", value);
        SaveData();
    }

    public static int GetStamina()
    {
        return GameDataStore.GetInstance().GetInt("Stamina");
    }

    public static void SetStamina(int value)
    {
        GameDataStore.GetInstance().SetInt("Stamina", value);
        SaveData();
    }

    /// <summary>
    /// Throws a FormatException if the stored text cannot be parsed as a date in the current
    /// culture.
    /// </summary>
    public static System.DateTime GetLastStaminaTime()
    {
        return System.DateTime.Parse(GameDataStore.GetInstance().GetString("Last_Stamina_Time"));
    }

    /// <summary>
    /// Moves the stamina timestamp back by the given seconds. Example: 90 stores the time 90
    /// seconds before now, so regeneration code that measures from this time counts 90 seconds as
    /// already passed.
    /// </summary>
    public static void SetStaminaTimeOffset(int extendOfTimeInSeconds)
    {
        System.DateTime date = System.DateTime.Now.AddSeconds((double)(-extendOfTimeInSeconds));
        GameDataStore.GetInstance().SetString("Last_Stamina_Time", date.ToString());
        SaveData();
    }

    /// <summary>
    /// Current stamina divided by the cap for the current level. The value can go above 1 if
    /// stamina is above the cap.
    /// </summary>
    public static float GetStaminaRatio()
    {
        float p1 = GetStamina();
        float p2 = (float)GetMaxStaminaForLevel(GetExpLevel());

        return p1 / p2;
    }

    public static int GetMaxStamina()
    {
        return GetMaxStaminaForLevel(GetExpLevel());
    }

    /// <summary>
    /// InitialStaminaNum is indexed by level, so entry 1 is the level-1 cap used when seeding.
    /// </summary>
    public static int GetMaxStaminaForLevel(int level)
    {
        return PlayerGeneralLogicDataV2.InitialStaminaNum[level];
    }

    /// <summary>
    /// Takes num stamina if enough is available and returns whether it did. On failure nothing is
    /// written.
    /// </summary>
    public static bool TryConsumeStamina(int num)
    {
        // The regeneration timestamp must exist, which InitializeDefaults makes sure of.
        if (!GameDataStore.GetInstance().HasKey("Last_Stamina_Time"))
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

        // Spending exactly all remaining stamina is allowed, since the test is >=.
        bool isSuccess = (GetStamina() >= num);
        if (isSuccess)
        {
            // The clock restarts only when stamina drops from exactly full. Example: with a cap of
            // 50, spending 6 from 50 sets the time to now, but spending 6 from 44 leaves it
            // unchanged. Stamina above the cap does not reset it.
            if (GetStamina() == GetMaxStamina())
                GameDataStore.GetInstance().SetString("Last_Stamina_Time", System.DateTime.Now.ToString());

            // Reads stamina again, then writes the reduced value and saves.
            GameDataStore.GetInstance().SetInt("Stamina", GetStamina() - num);
            SaveData();
        }
        return isSuccess;
    }

    public static int GetHardCoins()
    {
        return GameDataStore.GetInstance().GetInt("Hard_Coin_Num");
    }

    public static void SetHardCoins(int value)
    {
        GameDataStore.GetInstance().SetInt("Hard_Coin_Num", value);
        SaveData();
    }

    public static int GetSoftCoins()
    {
        return GameDataStore.GetInstance().GetInt("Soft_Coin_Num");
    }

    public static void SetSoftCoins(int value)
    {
        GameDataStore.GetInstance().SetInt("Soft_Coin_Num", value);
        SaveData();
    }

    #region equipments

    /// <summary>
    /// Builds the eight UIDs of a given suit number: costume, weapons 1 to 3, passives 1 to 3, then
    /// the shared role UID. EquipmentNum must be at least 8, because index 7 is written.
    /// </summary>
    public static int[] GetEquipmentUidsAt(int teamIndex)
    {
        int[] eqis = new int[PlayerGeneralLogicDataV2.EquipmentNum];

        eqis[0] = GetCostumeUID(teamIndex);
        eqis[1] = GetWeapon1UID(teamIndex);
        eqis[2] = GetWeapon2UID(teamIndex);
        eqis[3] = GetWeapon3UID(teamIndex);
        eqis[4] = GetPossiveUID(teamIndex);
        eqis[5] = GetPossive2UID(teamIndex);
        eqis[6] = GetPossive3UID(teamIndex);

        // The role is not per suit, so every suit reports the same role UID.
        eqis[7] = GetRoleUid();

        return eqis;
    }

    /// <summary>
    /// Each per-slot getter loads the whole stored array and returns the entry for the given suit
    /// number.
    /// </summary>
    static int GetCostumeUID(int idx)
    {
        return PlayerPrefsX.GetIntArray("CostumeUID")[idx];
    }

    static int GetWeapon1UID(int idx)
    {
        return PlayerPrefsX.GetIntArray("WeaponUID1")[idx];
    }

    static int GetWeapon2UID(int idx)
    {
        return PlayerPrefsX.GetIntArray("WeaponUID2")[idx];
    }

    static int GetWeapon3UID(int idx)
    {
        return PlayerPrefsX.GetIntArray("WeaponUID3")[idx];
    }

    static int GetPossiveUID(int idx)
    {
        return PlayerPrefsX.GetIntArray("PossiveUID1")[idx];
    }

    static int GetPossive2UID(int idx)
    {
        return PlayerPrefsX.GetIntArray("PossiveUID2")[idx];
    }

    static int GetPossive3UID(int idx)
    {
        return PlayerPrefsX.GetIntArray("PossiveUID3")[idx];
    }

    /// <summary>
    /// Same eight-entry layout as GetEquipmentUidsAt, but for the suit picked by mCurrentTeamIndex.
    /// </summary>
    public static int[] GetCurrentSuitUids()
    {
        int[] eqis = new int[PlayerGeneralLogicDataV2.EquipmentNum];

        eqis[0] = GetCostume();
        eqis[1] = GetWeapon1();
        eqis[2] = GetWeapon2();
        eqis[3] = GetWeapon3();
        eqis[4] = GetPossive();
        eqis[5] = GetPossive2();
        eqis[6] = GetPossive3();

        eqis[7] = GetRoleUid();

        return eqis;
    }

    /// <summary>
    /// These getters use the in-memory suit index, which may differ from the stored
    /// Current_Suit_Num until SaveCurrentSuit runs.
    /// </summary>
    static int GetCostume()
    {
        return PlayerPrefsX.GetIntArray("CostumeUID")[mCurrentTeamIndex.value];
    }

    static int GetWeapon1()
    {
        return PlayerPrefsX.GetIntArray("WeaponUID1")[mCurrentTeamIndex.value];
    }

    static int GetWeapon2()
    {
        return PlayerPrefsX.GetIntArray("WeaponUID2")[mCurrentTeamIndex.value];
    }

    static int GetWeapon3()
    {
        return PlayerPrefsX.GetIntArray("WeaponUID3")[mCurrentTeamIndex.value];
    }

    static int GetPossive()
    {
        return PlayerPrefsX.GetIntArray("PossiveUID1")[mCurrentTeamIndex.value];
    }

    static int GetPossive2()
    {
        return PlayerPrefsX.GetIntArray("PossiveUID2")[mCurrentTeamIndex.value];
    }

    static int GetPossive3()
    {
        return PlayerPrefsX.GetIntArray("PossiveUID3")[mCurrentTeamIndex.value];
    }

    /// <summary>
    /// Shared by all suits. 0 means no role is equipped.
    /// </summary>
    public static int GetRoleUid()
    {
        return GameDataStore.GetInstance().GetInt("RoleUID");
    }

    public static int GetRoleIid()
    {
        return GameDataStore.GetInstance().GetInt("RoleIID");
    }

    /// <summary>
    /// Writes the eight-entry layout into the current suit. Each setter saves on its own, so this
    /// call saves eight times.
    /// </summary>
    static void SetTeamEquipmentUIDs(int[] uids)
    {
        SetCostumeUID(uids[0]);

        SetWeapon1UID(uids[1]);
        SetWeapon2UID(uids[2]);
        SetWeapon3UID(uids[3]);

        SetPossiveUID(uids[4]);
        SetPossive2UID(uids[5]);
        SetPossive3UID(uids[6]);

        SetRoleUID(uids[7]);
    }

    /// <summary>
    /// Reads the whole array, changes only the current suit's entry, then writes the array back and
    /// saves. Other suits keep their entries.
    /// </summary>
    static void SetCostumeUID(int id)
    {
        int[] array = PlayerPrefsX.GetIntArray("CostumeUID");
        array[mCurrentTeamIndex.value] = id;
        bool ret = PlayerPrefsX.SetIntArray("CostumeUID", array);
        SaveData();
    }

    static void SetWeapon1UID(int id)
    {
        int[] array = PlayerPrefsX.GetIntArray("WeaponUID1");
        array[mCurrentTeamIndex.value] = id;
        PlayerPrefsX.SetIntArray("WeaponUID1", array);
        SaveData();
    }

    static void SetWeapon2UID(int id)
    {
        int[] array = PlayerPrefsX.GetIntArray("WeaponUID2");
        array[mCurrentTeamIndex.value] = id;
        bool ret = PlayerPrefsX.SetIntArray("WeaponUID2", array);
        SaveData();
    }

    static void SetWeapon3UID(int id)
    {
        int[] array = PlayerPrefsX.GetIntArray("WeaponUID3");
        array[mCurrentTeamIndex.value] = id;
        bool ret = PlayerPrefsX.SetIntArray("WeaponUID3", array);
        SaveData();
    }

    static void SetPossiveUID(int id)
    {
        int[] array = PlayerPrefsX.GetIntArray("PossiveUID1");
        array[mCurrentTeamIndex.value] = id;
        bool ret = PlayerPrefsX.SetIntArray("PossiveUID1", array);
        SaveData();
    }

    static void SetPossive2UID(int id)
    {
        int[] array = PlayerPrefsX.GetIntArray("PossiveUID2");
        array[mCurrentTeamIndex.value] = id;
        bool ret = PlayerPrefsX.SetIntArray("PossiveUID2", array);
        SaveData();
    }

    static void SetPossive3UID(int id)
    {
        int[] array = PlayerPrefsX.GetIntArray("PossiveUID3");
        array[mCurrentTeamIndex.value] = id;
        bool ret = PlayerPrefsX.SetIntArray("PossiveUID3", array);
        SaveData();
    }

    /// <summary>
    /// Sets the single role UID, which affects every suit.
    /// </summary>
    static void SetRoleUID(int id)
    {
        GameDataStore.GetInstance().SetInt("RoleUID", id);
        SaveData();
    }

    /// <summary>
    /// Stores the role IID. Only when the value really changes does it rebuild sound paths, reload
    /// the main menu's UI sound list (if a MainMenuTab object exists) and unload unused assets.
    /// </summary>
    public static void SetRoleIid(int iid)
    {
		// Compared before writing, since after the write the old value is gone.
		bool hasRoleChanged = GetRoleIid()!=iid;
        GameDataStore.GetInstance().SetInt("RoleIID", iid);
        SaveData();

        if(hasRoleChanged)
        {
            AudioData.RefreshSoundPaths();
            // The reload is skipped when no object has the MainMenuTab tag. The lookup is done a
            // second time to get the component.
            if(GameObject.FindWithTag("MainMenuTab"))
                (GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).GetUIAudioManager().ReloadSoundList();
            // Runs after the sound lists are refreshed, so assets of the previous role that
            // nothing uses any more can be freed.
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Meta ids of the current suit's three weapons, with 0 for an empty slot.
    /// </summary>
    public static int[] GetWeaponLevels()
    {
        return new int[] { GetWeapon1ExLevel(), GetWeapon2ExLevel(), GetWeapon3ExLevel() };
    }

    public static int[] GetPossiveLevels()
    {
        return new int[] { GetPossiveExLevel(), GetPossive2ExLevel(), GetPossive3ExLevel() };
    }

    /// <summary>
    /// Empty slots give 0 without a lookup. For a filled slot, the item's meta id is returned.
    /// </summary>
    public static int GetCostumeLevel()
    {
        return GetCostume() == 0 ? 0 : EquipmentGeneralLogic.FindById(GetCostume()).GetMetaId();
    }

    static int GetWeapon1ExLevel()
    {
        return GetWeapon1() == 0 ? 0 : EquipmentGeneralLogic.FindById(GetWeapon1()).GetMetaId();
    }

    static int GetWeapon2ExLevel()
    {
        return GetWeapon2() == 0 ? 0 : EquipmentGeneralLogic.FindById(GetWeapon2()).GetMetaId();
    }

    static int GetWeapon3ExLevel()
    {
        return GetWeapon3() == 0 ? 0 : EquipmentGeneralLogic.FindById(GetWeapon3()).GetMetaId();
    }

    static int GetPossiveExLevel()
    {
        return GetPossive() == 0 ? 0 : EquipmentGeneralLogic.FindById(GetPossive()).GetMetaId();
    }

    static int GetPossive2ExLevel()
    {
        return GetPossive2() == 0 ? 0 : EquipmentGeneralLogic.FindById(GetPossive2()).GetMetaId();
    }

    static int GetPossive3ExLevel()
    {
        return GetPossive3() == 0 ? 0 : EquipmentGeneralLogic.FindById(GetPossive3()).GetMetaId();
    }

    /// <summary>
    /// With no role equipped, returns RoleKindOne + 4000 instead of 0, so a caller such as
    /// ApplyEquipmentSetup still gets a role value it can normalize.
    /// </summary>
    public static int GetRoleLevel()
    {
        return GetRoleUid() == 0 ? (RoleGeneralLogicData.RoleKindOne + 4000) : EquipmentGeneralLogic.FindById(GetRoleUid()).GetMetaId();
    }

    /// <summary>
    /// The effective level of the item, or 0 for an empty UID.
    /// </summary>
    static int GetRarityOf(int uid)
    {
        return uid == 0 ? 0 : EquipmentGeneralLogic.FindById(uid).GetEffectiveLevel();
    }

    /// <summary>
    /// The star value of the item, or 0 for an empty UID.
    /// </summary>
    static int GetSubValueOf(int uid)
    {
        return uid == 0 ? 0 : EquipmentGeneralLogic.FindById(uid).GetStar();
    }

    public static int GetCostumeRarity()
    {
        return GetRarityOf(GetCostume());
    }

    public static int GetCostumeSubStat()
    {
        return GetCostume() == 0 ? 0 : EquipmentGeneralLogic.FindById(GetCostume()).GetStatFour();
    }

    public static int GetCostumeSubValue()
    {
        return GetSubValueOf(GetCostume());
    }

    public static int[] GetWeaponRarities()
    {
        return new int[] { GetRarityOf(GetWeapon1()), GetRarityOf(GetWeapon2()), GetRarityOf(GetWeapon3()) };
    }

    public static int[] GetPossiveRarities()
    {
        return new int[] { GetRarityOf(GetPossive()), GetRarityOf(GetPossive2()), GetRarityOf(GetPossive3()) };
    }

    public static int[] GetWeaponSubValues()
    {
        return new int[] { GetSubValueOf(GetWeapon1()), GetSubValueOf(GetWeapon2()), GetSubValueOf(GetWeapon3()) };
    }

    public static int[] GetPossiveSubValues()
    {
        return new int[] { GetSubValueOf(GetPossive()), GetSubValueOf(GetPossive2()), GetSubValueOf(GetPossive3()) };
    }

    /// <summary>
    /// Collects each nonzero UID from every suit (indices 1 and up) in all seven slot arrays, plus
    /// the role UID. The set merges an item equipped in several suits or slots into one entry.
    /// </summary>
    public static HashSet<int> GetOwnedEquipmentUids()
    {
        HashSet<int> set = new HashSet<int>();
        int i;
        int[] costumeUIDS = PlayerPrefsX.GetIntArray("CostumeUID");
        // Index 0 is skipped in every loop, so only suit numbers 1 and up count.
        for (i = 1; i < costumeUIDS.Length; ++i)
            if (costumeUIDS[i] != 0)
            {
                set.Add(costumeUIDS[i]);
            }
        int[] weapon1UIDS = PlayerPrefsX.GetIntArray("WeaponUID1");
        for (i = 1; i < weapon1UIDS.Length; ++i)
            if (weapon1UIDS[i] != 0)
            {
                set.Add(weapon1UIDS[i]);
            }
        int[] weapon2UIDS = PlayerPrefsX.GetIntArray("WeaponUID2");
        for (i = 1; i < weapon2UIDS.Length; ++i)
            if (weapon2UIDS[i] != 0)
            {
                set.Add(weapon2UIDS[i]);
            }
        int[] weapon3UIDS = PlayerPrefsX.GetIntArray("WeaponUID3");
        for (i = 1; i < weapon3UIDS.Length; ++i)
            if (weapon3UIDS[i] != 0)
            {
                set.Add(weapon3UIDS[i]);
            }
        int[] possiveUIDS = PlayerPrefsX.GetIntArray("PossiveUID1");
        for (i = 1; i < possiveUIDS.Length; ++i)
            if (possiveUIDS[i] != 0)
                set.Add(possiveUIDS[i]);
        int[] possive2UIDS = PlayerPrefsX.GetIntArray("PossiveUID2");
        for (i = 1; i < possive2UIDS.Length; ++i)
            if (possive2UIDS[i] != 0)
            {
                set.Add(possive2UIDS[i]);
            }
        int[] possive3UIDS = PlayerPrefsX.GetIntArray("PossiveUID3");
        for (i = 1; i < possive3UIDS.Length; ++i)
            if (possive3UIDS[i] != 0)
                set.Add(possive3UIDS[i]);

        // The role is added only if it is set, matching how empty weapon and passive slots are
        // skipped.
        int roleUIDS = GameDataStore.GetInstance().GetInt("RoleUID");
        if (roleUIDS != 0)
        {
            set.Add(roleUIDS);
        }


        return set;
    }

    /// <summary>
    /// Lists the suit numbers (1..EquipmentSlotCount) that hold uid in any slot, each suit at most
    /// once.
    /// </summary>
    public static List<int> FindEquipmentSlots(int uid)
    {
        List<int> results = new List<int>();
        int i;
        int roleUIDS = GameDataStore.GetInstance().GetInt("RoleUID");

        // A role UID is shared by all suits, so only the current suit is reported and the slot
        // arrays are not searched.
        if (roleUIDS == uid)
        {
            results.Add(GetCurrentSuit());
            return results;
        }

        int[] costumeUIDS = PlayerPrefsX.GetIntArray("CostumeUID");
        int[] weapon1UIDS = PlayerPrefsX.GetIntArray("WeaponUID1");
        int[] weapon2UIDS = PlayerPrefsX.GetIntArray("WeaponUID2");
        int[] weapon3UIDS = PlayerPrefsX.GetIntArray("WeaponUID3");
        int[] possiveUIDS = PlayerPrefsX.GetIntArray("PossiveUID1");
        int[] possive2UIDS = PlayerPrefsX.GetIntArray("PossiveUID2");
        int[] possive3UIDS = PlayerPrefsX.GetIntArray("PossiveUID3");

        // Indexes up to EquipmentSlotCount, so each array needs at least that many + 1 entries. A
        // uid of 0 matches empty slots.
        for (i = 1; i <= EquipmentSlotCount; ++i)
        {
            if (costumeUIDS[i] == uid ||
                weapon1UIDS[i] == uid ||
                weapon2UIDS[i] == uid ||
                weapon3UIDS[i] == uid ||
                possiveUIDS[i] == uid ||
                possive2UIDS[i] == uid ||
                possive3UIDS[i] == uid
                )
                results.Add(i);
        }
        return results;
    }

    public static bool IsEquipmentInUse(int uid)
    {
        return FindEquipmentSlots(uid).Count != 0;
    }

    /// <summary>
    /// Checks only the current suit. The &gt; 0 test means 0 never counts as equipped.
    /// </summary>
    public static bool IsEquipedInSuit(int uid)
    {
        int[] eqs = GetCurrentSuitUids();
        for (int i = 0; i < eqs.Length; i++)
            if (eqs[i] > 0 && eqs[i] == uid)
                return true;

        return false;
    }

    /// <summary>
    /// Returns the in-memory suit number. It can differ from the stored one until SaveCurrentSuit
    /// runs.
    /// </summary>
    public static int GetCurrentSuit()
    {
        return mCurrentTeamIndex.value;
    }

    /// <summary>
    /// Switches suits in memory only. It flags the edit page as changed and records the new index
    /// in the pending packet. The stored value is updated later, when SendEquipmentChangePacket
    /// calls SaveCurrentSuit.
    /// </summary>
    public static void SetCurrentSuit(int value)
    {
        mCurrentTeamIndex.value = value;
        MonoEquipmentEditTeamPageManager.EQUIPMENT_HAVE_CHANGED = true;
        MarkEquipmentChanged(value);
    }

    /// <summary>
    /// Copies the in-memory suit number to storage.
    /// </summary>
    public static void SaveCurrentSuit()
    {
        GameDataStore.GetInstance().SetInt("Current_Suit_Num", mCurrentTeamIndex.value);
        SaveData();
    }

    /// <summary>
    /// Stores and applies a suit number right away, without touching the pending sync packet.
    /// </summary>
    public static void SetSuitIndex(int value)
    {
        GameDataStore.GetInstance().SetInt("Current_Suit_Num", value);
        SaveData();
        mCurrentTeamIndex.value = value;
    }

    /// <summary>
    /// Sums the primary stat over the nonzero UIDs of the current suit, role included.
    /// </summary>
    public static int GetSuitTotalScore()
    {
        int[] eqis = GetCurrentSuitUids();
        int degree = 0;
        for (int i = 0; i < eqis.Length; i++)
            if (eqis[i] != 0)
            {
                EquipmentMetaBase meta = EquipmentGeneralLogic.FindById(eqis[i]);
                degree += meta.GetPrimaryStat();
            }

        return degree;
    }

    /// <summary>
    /// Largest power total among entries 1..EquipmentSlotCount of GetPowerTotalsByType. It starts
    /// from 0, so the result is never negative.
    /// </summary>
    public static int GetMaxEquipmentLevel()
    {
        int[] allWarmings = EquipmentGeneralLogic.GetPowerTotalsByType();

        int maximum = 0;
        // Entry 0 of the totals is not read.
        for (int i = 1; i <= EquipmentSlotCount; i++)
        {
            int candidate = allWarmings[i];
            if (candidate > maximum) maximum = candidate;
        }

        return maximum;
    }

    public static int GetRoleCombatPower()
    {
        return CalculateRolePower(GetRoleIid(), GetExpLevel());
    }

    /// <summary>
    /// Level table entry plus the role's base power, truncated to an int.
    /// </summary>
    public static int CalculateRolePower(int roleIID, int level)
    {
        return (int)(PlayerGeneralLogicDataV2.LevelTeamPowerTable[level] + RoleGeneralLogic.GetRoleBasePowerByIID(roleIID));
    }

    /// <summary>
    /// Sums the weight bonus over the nonzero UIDs of the current suit.
    /// </summary>
    public static int GetSuitTotalWeight()
    {
        int[] eqis = GetCurrentSuitUids();
        int contribution = 0;
        for (int i = 0; i < eqis.Length; i++)
            if (eqis[i] != 0)
            {
                EquipmentMetaBase meta = EquipmentGeneralLogic.FindById(eqis[i]);
                contribution += meta.GetWeightBonus();
            }

        return contribution;
    }

    /// <summary>
    /// Puts newUID into the current suit where emeta's item sits, searching only the slot range for
    /// emeta's type. If newUID is already in that range, the two positions are swapped. Example:
    /// weapons [11,22,33], emeta uid 11 and newUID 33 give [33,22,11], while newUID 44 gives
    /// [44,22,33]. A newUID of 0 clears emeta's slot. The suit is then saved and added to the
    /// pending packet, and the list is re-sorted.
    /// </summary>
    public static void EquipItem(EquipmentMetaBase emeta, int newUID)
    {
        int[] eqis = GetCurrentSuitUids();

        // Slot ranges in the eight-entry layout: costume 0, weapons 1 to 3, passives 4 to 6, role
        // 7. Any other type id searches all eight.
        int startIndex = 0, endIndex = eqis.Length - 1, nType = emeta.GetTypeId();
        if (nType == EquipmentGeneralLogicData.CostumeKindId)
        {
            startIndex = 0; endIndex = 0;
        }
        else if (nType == EquipmentGeneralLogicData.WeaponKindId)
        {
            startIndex = 1; endIndex = 3;
        }
        else if (nType == EquipmentGeneralLogicData.PossiveKindId)
        {
            startIndex = 4; endIndex = 6;
        }
        else if (nType == EquipmentGeneralLogicData.SkipKindId)
        {
            startIndex = 7; endIndex = 7;
        }

        int i;
        bool bFlag = false;
        // First pass: is newUID already in this slot range? 0 is excluded, so clearing a slot
        // never swaps.
        for (i = startIndex; i <= endIndex; i++)
        {
            int disiredUID = eqis[i];
            if (disiredUID == newUID && newUID != 0)
            {
                bFlag = true;
                break;
            }
        }

        // Simple replace: the first slot holding emeta's uid gets newUID. If emeta's uid is not in
        // the range, the suit is left unchanged.
        if (!bFlag)
        {
            for (i = startIndex; i <= endIndex; i++)
            {
                int disiredUID = eqis[i];
                if (disiredUID == emeta.GetUid())
                {

                    eqis[i] = newUID;
                    break;
                }
            }
        }
        else
        {
            // Swap case: find where emeta's item and newUID sit, then exchange them so each item
            // stays equipped at most once.
            int oldUID = emeta.GetUid();

            // If oldUID is not found, oldIndex stays -1 and nothing changes in the array.
            int oldIndex = -1;
            for (i = startIndex; i <= endIndex; i++)
            {
                int disiredUID = eqis[i];
                if (disiredUID == oldUID)
                {

                    oldIndex = i;
                    break;
                }
            }

            // The first pass found newUID in the range, so this search sets newIndex to its
            // position.
            int newIndex = 0;
            for (i = startIndex; i <= endIndex; i++)
            {
                int disiredUID = eqis[i];
                if (disiredUID == newUID)
                {

                    newIndex = i;
                    break;
                }
            }
            if (oldIndex >= 0)
            {
                eqis[oldIndex] = newUID;
                eqis[newIndex] = oldUID;
            }
        }

        // Writes the whole current suit back before building the packet, because
        // BuildEquipmentPacket reads the stored arrays.
        SetTeamEquipmentUIDs(eqis);
        MonoEquipmentEditTeamPageManager.EQUIPMENT_HAVE_CHANGED = true;
        BuildEquipmentPacket(GetCurrentSuit());

        EquipmentGeneralLogic.ApplySortMode();
    }

    /// <summary>
    /// Counts the nonzero weapon slots of the current suit, from 0 to 3.
    /// </summary>
    public static int CountEquippedWeapons()
    {
        int count = 0;
        if (GetWeapon1() != 0)
            count++;
        if (GetWeapon2() != 0)
            count++;
        if (GetWeapon3() != 0)
            count++;

        return count;
    }

    /// <summary>
    /// Turns (meta id, effective level) pairs into UIDs of owned items. An item already picked for
    /// an earlier index is skipped, so repeated pairs get different items. Example: pairs
    /// (5,2),(5,2) with owned items A and B of that kind give [A,B]. With only A they give [A,0].
    /// typeGeneralIds must be at least as long as the loop bound.
    /// </summary>
    public static int[] ResolveEquipmentIds(short[] typeIds, byte[] typeGeneralIds)
    {
        int[] results = new int[PlayerGeneralLogicDataV2.EquipmentNum];

        // Stops at the shorter of the result length and the input length. Any remaining results
        // stay 0.
        for (int i = 0; i < Mathf.Min(results.Length, typeIds.Length); ++i)
        {
            // A zero type id means an empty slot.
            if (typeIds[i] == 0) { results[i] = 0; continue; }

            List<EquipmentMetaBase> metaList = EquipmentGeneralLogic.GetEquipments();
            int j;
            for (j = 0; j < metaList.Count; ++j)
            {
                if (metaList[j].GetMetaId() == typeIds[i] && metaList[j].GetEffectiveLevel() == typeGeneralIds[i])
                {
                    // Skips a match whose UID was already given to an earlier index.
                    bool continueFlag = false;
                    for (int k = 0; k < i; ++k)
                        if (results[k] == metaList[j].GetUid())
                        {
                            continueFlag = true; break;
                        }
                    if (continueFlag) continue;
                    results[i] = metaList[j].GetUid();
                    break;
                }
            }

            // j reaches Count only when no unused match was found, so this index stays empty.
            if (j >= metaList.Count)  results[i] = 0;
        }

        return results;
    }

    /// <summary>
    /// Repairs every suit (indices 1 and up) in the given arrays, changing them in place, then
    /// writes them all plus the role to storage. Invalid costumes fall back to the weakest costume,
    /// and invalid passives become 0. The role's IID is then updated from the stored role UID.
    /// </summary>
    public static void ApplyEquipmentSetup(int[] costumeUIDS, int[] weapon1UIDS, int[] weapon2UIDS, int[] weapon3UIDS, int[] possiveUIDS, int[] possive2UIDS, int[] possive3UIDS, int roleUID)
    {
        int i;
        EquipmentMetaBase meta = null;
        // Costumes are never left empty: a missing or wrongly typed entry is replaced by this UID.
        int fallbackCostumeUID = EquipmentGeneralLogic.FindWeakestIdByType(EquipmentGeneralLogicData.CostumeKindId);

        for (i = 1; i < costumeUIDS.Length; ++i)
        {
            meta = EquipmentGeneralLogic.FindById(costumeUIDS[i]);
            if (meta == null || meta.GetTypeId() != EquipmentGeneralLogicData.CostumeKindId)
                costumeUIDS[i] = fallbackCostumeUID;
        }

        int fallbackWeaponUID = EquipmentGeneralLogic.FindWeakestIdByType(EquipmentGeneralLogicData.WeaponKindId);

        // Items at equip levels 1 and 5. They fill weapon slots 1 and 2 of a suit whose three
        // weapon slots are all empty.
        EquipmentMetaBase weaponMetaBase1 = EquipmentGeneralLogic.FindByEquipLevel(1);
        EquipmentMetaBase weaponMetaBase2 = EquipmentGeneralLogic.FindByEquipLevel(5);

        for (i = 1; i < weapon1UIDS.Length; ++i)
        {
            // Example: a suit with weapons [0,0,0] becomes [uid of the level-1 item, uid of the
            // level-5 item, 0], with 0 for a level that has no item.
            if (weapon1UIDS[i] == 0 && weapon2UIDS[i] == 0 && weapon3UIDS[i] == 0)
            {
                weapon1UIDS[i] = weaponMetaBase1 == null ? 0 : weaponMetaBase1.GetUid();
                weapon2UIDS[i] = weaponMetaBase2 == null ? 0 : weaponMetaBase2.GetUid();
            }

            meta = EquipmentGeneralLogic.FindById(weapon1UIDS[i]);
            // A slot counts as valid if it holds a known weapon or is 0.
            bool b1 = meta != null; if (b1) b1 = meta.GetTypeId() == EquipmentGeneralLogicData.WeaponKindId; if (!b1) b1 = weapon1UIDS[i] == 0;
            bool isTypeWeapon1 = b1;

            meta = EquipmentGeneralLogic.FindById(weapon2UIDS[i]);
            bool b2 = meta != null; if (b2) b2 = meta.GetTypeId() == EquipmentGeneralLogicData.WeaponKindId; if (!b2) b2 = weapon2UIDS[i] == 0;
            bool isTypeWeapon2 = b2;

            meta = EquipmentGeneralLogic.FindById(weapon3UIDS[i]);
            bool b3 = meta != null; if (b3) b3 = meta.GetTypeId() == EquipmentGeneralLogicData.WeaponKindId; if (!b3) b3 = weapon3UIDS[i] == 0;
            bool isTypeWeapon3 = b3;

            // A suit is kept if some slot is valid and the raw UIDs sum to more than 0. Invalid
            // slots are then zeroed.
            if (isTypeWeapon1 || isTypeWeapon2 || isTypeWeapon3)
            {
                if (weapon1UIDS[i] + weapon2UIDS[i] + weapon3UIDS[i] > 0)
                {
                    if (!isTypeWeapon1) weapon1UIDS[i] = 0;
                    if (!isTypeWeapon2) weapon2UIDS[i] = 0;
                    if (!isTypeWeapon3) weapon3UIDS[i] = 0;
                    continue;
                }
            }

            // Otherwise the suit is reset to the weakest weapon in slot 1 and the other two slots
            // are emptied.
            weapon1UIDS[i] = fallbackWeaponUID;
            weapon2UIDS[i] = 0;
            weapon3UIDS[i] = 0;
        }

        // Passive slots may be empty, so bad entries become 0 instead of a fallback item.
        for (i = 1; i < possiveUIDS.Length; ++i)
        {
            meta = EquipmentGeneralLogic.FindById(possiveUIDS[i]);
            if (meta == null || meta.GetTypeId() != EquipmentGeneralLogicData.PossiveKindId)
                possiveUIDS[i] = 0;
        }

        for (i = 1; i < possive2UIDS.Length; ++i)
        {
            meta = EquipmentGeneralLogic.FindById(possive2UIDS[i]);
            if (meta == null || meta.GetTypeId() != EquipmentGeneralLogicData.PossiveKindId)
                possive2UIDS[i] = 0;
        }

        for (i = 1; i < possive3UIDS.Length; ++i)
        {
            meta = EquipmentGeneralLogic.FindById(possive3UIDS[i]);
            if (meta == null || meta.GetTypeId() != EquipmentGeneralLogicData.PossiveKindId)
                possive3UIDS[i] = 0;
        }

        // A missing or unknown role is replaced by the weakest item of SkipKindId, so a role is
        // always set.
        if (roleUID == 0 || EquipmentGeneralLogic.FindById(roleUID) == null)
            roleUID = EquipmentGeneralLogic.FindWeakestIdByType(EquipmentGeneralLogicData.SkipKindId);

        // Writes go straight through PlayerPrefsX and GameDataStore without SaveData. The save
        // comes from SetRoleIid at the end.
        PlayerPrefsX.SetIntArray("CostumeUID", costumeUIDS);
        PlayerPrefsX.SetIntArray("WeaponUID1", weapon1UIDS);
        PlayerPrefsX.SetIntArray("WeaponUID2", weapon2UIDS);
        PlayerPrefsX.SetIntArray("WeaponUID3", weapon3UIDS);
        PlayerPrefsX.SetIntArray("PossiveUID1", possiveUIDS);
        PlayerPrefsX.SetIntArray("PossiveUID2", possive2UIDS);
        PlayerPrefsX.SetIntArray("PossiveUID3", possive3UIDS);
        GameDataStore.GetInstance().SetInt("RoleUID", roleUID);

        // Runs after RoleUID is stored, since GetRoleLevel reads it. SetRoleIid also saves.
        SetRoleIid(EquipmentGeneralLogic.NormalizeRoleId(GetRoleLevel()));
    }

    /// <summary>
    /// Writes an eight-entry suit layout into the current suit, then reloads all stored suit arrays
    /// and repairs them with ApplyEquipmentSetup before re-sorting.
    /// </summary>
    public static void ApplySuitAndRefresh(int[] uids)
    {
        SetTeamEquipmentUIDs(uids);
        int[] eqis = PlayerPrefsX.GetIntArray("CostumeUID");
        int[] weaponset1 = PlayerPrefsX.GetIntArray("WeaponUID1");
        int[] weaponset2 = PlayerPrefsX.GetIntArray("WeaponUID2");
        int[] weaponset3 = PlayerPrefsX.GetIntArray("WeaponUID3");
        int[] possiveset1 = PlayerPrefsX.GetIntArray("PossiveUID1");
        int[] possiveset2 = PlayerPrefsX.GetIntArray("PossiveUID2");
        int[] possiveset3 = PlayerPrefsX.GetIntArray("PossiveUID3");
        int roleUID = GetRoleUid();

        // Repairs every suit, not just the one just written.
        ApplyEquipmentSetup(
            eqis,weaponset1,weaponset2,weaponset3,
            possiveset1,possiveset2,possiveset3,roleUID);
        EquipmentGeneralLogic.ApplySortMode();
    }

    /// <summary>
    /// Sends the pending packet, if any, then clears it. It also stores the in-memory suit number
    /// and marks all suits as synced. Without a pending packet, it only logs an error.
    /// </summary>
    public static void SendEquipmentChangePacket()
    {
        if (mCachedChangePacket == null)
            SuperDebug.LogError(17, "send equipment change packet without adding any suit or changing index.");
        else
        {
            SuperDebug.Log(1, "~~~~~~~ Send Changed " + mCachedChangePacket.GetSuitCount() + " Equipments to Server");
            MonoNetworkManagerV2.GetInstance().SendPack(mCachedChangePacket);
            // Cleared before the follow-up steps, so the next change starts a new packet.
            mCachedChangePacket = null;
            // The stored Current_Suit_Num is updated only here, after the server has been sent the
            // new index.
            SaveCurrentSuit();
            EquipmentGeneralLogic.MarkAllSuitsSynced();
        }
    }

    /// <summary>
    /// Creates the pending packet if needed and records the selected suit. The packet uses 0-based
    /// suit indices, so suit 1 is sent as 0.
    /// </summary>
    public static void MarkEquipmentChanged(int suitIndex)
    {
        if (mCachedChangePacket == null)
            mCachedChangePacket = new SyncEquipedItemExPacket();
        mCachedChangePacket.SetCurrentSuitIndex(suitIndex - 1);
    }

    /// <summary>
    /// Adds the eight stored UIDs of a suit to the pending packet, creating the packet if needed.
    /// </summary>
    public static void BuildEquipmentPacket(int suitIndex)
    {
        if (mCachedChangePacket == null)
        {
            mCachedChangePacket = new SyncEquipedItemExPacket();
            // A new packet starts with the stored suit number, not the in-memory one.
            int savedSuit = GameDataStore.GetInstance().GetInt("Current_Suit_Num");
            mCachedChangePacket.SetCurrentSuitIndex(savedSuit - 1);
        }
        int[] uids = new int[] { GetCostumeUID(suitIndex), GetWeapon1UID(suitIndex), GetWeapon2UID(suitIndex), GetWeapon3UID(suitIndex), GetPossiveUID(suitIndex), GetPossive2UID(suitIndex), GetPossive3UID(suitIndex), GetRoleUid() };
        // Suit numbers 1 to 6 become packet indices 0 to 5, which fit the byte cast.
        int packetIndex = suitIndex - 1;
        mCachedChangePacket.AddSuit((byte)packetIndex, (byte)packet_EquipmentCount, uids);
    }

    public static int GetFriendPoint()
    {
        return GameDataStore.GetInstance().GetInt("Friend_Point");
    }

    public static void SetFriendPoint(int nVIP)
    {
        GameDataStore.GetInstance().SetInt("Friend_Point", nVIP);
        SaveData();
    }

    public static string GetNickName()
    {
        return GameDataStore.GetInstance().GetString("NickName");
    }

    public static void SetNickName(string nickName)
    {
        GameDataStore.GetInstance().SetString("NickName", nickName);
        SaveData();
    }

	public static string GetUuid()
	{
		return GameDataStore.GetInstance().GetString("UUID");
	}

	public static void SetUuid(string Uuid)
	{
		GameDataStore.GetInstance().SetString("UUID", Uuid);
		SaveData();
	}
		
	/// <summary>
	/// Any value above 0 counts as claimed.
	/// </summary>
	public static bool HasGotRankAward()
    {
        return GameDataStore.GetInstance().GetInt("Have_Get_Rank_Award") > 0;
    }

    public static void MarkRankAwardGot()
    {
        GameDataStore.GetInstance().SetInt("Have_Get_Rank_Award", 1);
        SaveData();
    }

    public static void ClearRankAward()
    {
        GameDataStore.GetInstance().SetInt("Have_Get_Rank_Award", 0);
        SaveData();
    }

    public static int GetCurrentInfiniteLevelPoint()
    {
        return GameDataStore.GetInstance().GetInt("Current_Infinite_Level_Point");
    }

    public static void SetCurrentInfiniteLevelPoint(int _value)
    {
        GameDataStore.GetInstance().SetInt("Current_Infinite_Level_Point", _value);
        SaveData();
    }


    public static int GetMaxInfiniteLevelPoint()
    {
        return GameDataStore.GetInstance().GetInt("Max_Infinite_Level_Point");
    }

    public static void SetMaxInfiniteLevelPoint(int _value)
    {
        GameDataStore.GetInstance().SetInt("Max_Infinite_Level_Point", _value);
        SaveData();
    }

    public static int GetWeekMaxInfiniteLevelPoint()
    {
        return GameDataStore.GetInstance().GetInt("Week_Max_Infinite_Level_Point");
    }

    /// <summary>
    /// Storing 0 also resets the rank-award flag before the point value is written.
    /// </summary>
    public static void SetWeekMaxInfiniteLevelPoint(int _value)
    {
        if (_value == 0) ClearRankAward();
        GameDataStore.GetInstance().SetInt("Week_Max_Infinite_Level_Point", _value);
        SaveData();
    }

    public static bool IsWeekMaxInfiniteUpdated()
    {
        return GameDataStore.GetInstance().GetInt("Week_Max_Infinite_Level_Point_Updated") == 1;
    }

    public static void MarkWeekMaxInfiniteUpdated()
    {
        GameDataStore.GetInstance().SetInt("Week_Max_Infinite_Level_Point_Updated", 1);
        SaveData();
    }

    public static void ClearWeekMaxInfiniteUpdated()
    {
        GameDataStore.GetInstance().SetInt("Week_Max_Infinite_Level_Point_Updated", 0);
        SaveData();
    }

    /// <summary>
    /// Counts as seen once any infinite-level points exist, even if the flag was never set.
    /// </summary>
    public static bool HasSeenInfiniteHint()
    {
        bool bAcualInfLevel = GetMaxInfiniteLevelPoint() > 0;
		return bAcualInfLevel || (GameDataStore.GetInstance().GetInt("Have_Seen_Infinite_Level_Hint") == 1);
    }

    public static void MarkInfiniteHintSeen()
    {
        GameDataStore.GetInstance().SetInt("Have_Seen_Infinite_Level_Hint", 1);
        SaveData();
    }

    public static bool HasSeenCommunityHint()
    {
        return GameDataStore.GetInstance().GetInt("Have_Seen_Community_Level_Hint") == 1;
    }

    public static void MarkCommunityHintSeen()
    {
        GameDataStore.GetInstance().SetInt("Have_Seen_Community_Level_Hint", 1);
        SaveData();
    }

    public static bool HasAgreedUserTerms()
    {
        return GameDataStore.GetInstance().GetInt("Have_Agree_User_Terms") == 1;
    }

    public static void MarkUserTermsAgreed()
    {
        GameDataStore.GetInstance().SetInt("Have_Agree_User_Terms", 1);
        SaveData();
    }

    /// <summary>
    /// Combines role and costume into one index: (role IID - 1) * CostumeCountInEachLevel + costume
    /// level. The costume level is at least 1, so an empty costume counts as 1. Example: if the
    /// count were 10, role 2 with costume level 3 gives 13.
    /// </summary>
    public static int GetGlobalLevelIndex()
    {
        int equipmentLevel = Mathf.Max(EquipmentGeneralLogic.NormalizeRoleId(GetCostumeLevel()), 1);
        int curRoleIID = GetRoleIid();
        return (curRoleIID - 1) * CostumeGeneralLogicV2.CostumeCountInEachLevel + equipmentLevel;
    }

    /// <summary>
    /// Experience from all finished levels plus experience held in the current one. Level 1 reads
    /// table entry 0.
    /// </summary>
    public static int GetTotalExpForLevel()
    {
        return PlayerGeneralLogicDataV2.LevelTotalExpTable[GetExpLevel() - 1] + GetExpForNextLevel();
    }

    /// <summary>
    /// Builds one row per UID and three columns of skill levels. Rows for UIDs with no meta stay
    /// all 0. A meta with more than three skills would index past the columns.
    /// </summary>
    static int[,] BuildEquipmentMatrix(int[] teamUIDs)
    {
        int[,] cur_eq = new int[teamUIDs.Length, 3];
        for (int i = 0; i < teamUIDs.Length; i++)
        {
            int uid = teamUIDs[i];
            EquipmentMetaBase meta = EquipmentGeneralLogic.FindById(uid);
            if (meta == null)
                continue;
            // Columns past the item's skill count stay 0.
            for (int j = 0; j < meta.GetSkillCount(); j++)
                cur_eq[i, j] = meta.GetSkillLevel(j);
        }

        return cur_eq;
    }

    /// <summary>
    /// A one-row matrix for the current costume. With extra set, a second entry with UID 0 is
    /// added, giving two rows.
    /// </summary>
    public static int[,] GetSuitStatMatrix(bool extra)
    {
        int[] teamUIDs = null;
        if (extra)
        {
            teamUIDs = new int[]{
                GetCostume(),0
            };
        }
        else
        {
            teamUIDs = new int[]{
                GetCostume()
            };
        }
        return BuildEquipmentMatrix(teamUIDs);
    }

    /// <summary>
    /// One row for each of the current suit's three weapon slots, in slot order.
    /// </summary>
    public static int[,] GetWeaponStatMatrix()
    {
        int[] teamUIDs = new int[]{
            GetWeapon1(),GetWeapon2(),GetWeapon3()
        };
        return BuildEquipmentMatrix(teamUIDs);
    }

    public static int[,] GetPossiveStatMatrix()
    {
        int[] teamUIDs = new int[]{
            GetPossive(),GetPossive2(),GetPossive3()
        };
        return BuildEquipmentMatrix(teamUIDs);
    }

    #endregion
}
#endregion
