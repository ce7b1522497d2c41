/*
 * Holds the state of the level currently being played in static fields, so only one level exists
 * at a time and values persist until they are overwritten. StartLevel records the level's
 * identity, its enemy waves, bonus items and encounters, and works out a dynamic hard level.
 * InitSquadData records the player's squad loadout and formation grid, then replaces out-of-range
 * IDs with defaults. Both StartLevel and SetLevelType rebuild every gauge through
 * InitBalanceParameters, so gauge values set before either call are lost. A large set of getters
 * and setters lets battle code share counters, flags, orders and gauges through this class.
 */
using System;
using UnityEngine;

using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Every field is static, so callers use the class through its static methods and never need an
/// instance.
/// </summary>
[System.Serializable()]public class LevelGeneralLogicV2  {
	
	/// <summary>
	/// Becomes true only through SetLevelType with the horizontal-grid type, or through
	/// SetIsSpecialLevel. StartLevel resets it to false. GetIsSpecialLevel reads it.
	/// </summary>
	[System.NonSerialized] static private bool m_inverse_stage;
	[System.NonSerialized] static private int m_levelID;
	/// <summary>
	/// Compared against the MapGeneralLogicDataV2 TYPE constants to pick branches in StartLevel,
	/// CalculateMaxSlots, CalculateLevelScore, CalculateLevelReward and IsBonusLevel.
	/// </summary>
	[System.NonSerialized] static private int m_levelType;
	[System.NonSerialized] static private int m_levelMode;
	/// <summary>
	/// Load order of the level for the chosen mode, taken from the map metadata and exposed as
	/// GetLevelVariant.
	/// </summary>
	[System.NonSerialized] static private int m_levelLoad;
	[System.NonSerialized] static private bool m_is_retry;
	
	/// <summary>
	/// Number of waves; it is also the length of the three enemy arrays below.
	/// </summary>
	[System.NonSerialized] static private int m_wave;
	/// <summary>
	/// Parallel arrays with one entry per wave: type, level and count at the same index describe
	/// one wave.
	/// </summary>
	[System.NonSerialized] static private int[] m_enemy_type;
	[System.NonSerialized] static private int[] m_enemy_level;
	[System.NonSerialized] static private int[] m_enemy_count;
	
	[System.NonSerialized] static private int m_eventID;
	[System.NonSerialized] static private int m_curStatus;
	[System.NonSerialized] static private int m_difficulty;
	[System.NonSerialized] static private int m_reliefBuff_ID;
	[System.NonSerialized] static private float m_reliefBuff_Ratio;
	[System.NonSerialized] static private int m_round_limit;
	
	/// <summary>
	/// Set by StartLevel. It is a difference of team bonuses on normal stages, a scaled boss total
	/// on world-boss stages, and 0 otherwise.
	/// </summary>
	[System.NonSerialized] static private int m_hard_level;
		
	[System.NonSerialized] static private int[] m_bonus_items;
	[System.NonSerialized] static private EncounterData[] m_load_encounter;
	
	/// <summary>
	/// Reset to false by StartLevel and set to true by MarkBattleStarted. GetIsFinished returns it.
	/// </summary>
	[System.NonSerialized] static private bool m_battle_result_granted;
	[System.NonSerialized] static private bool m_is_practice;
	
	[System.NonSerialized] static private int m_team_ID;
	[System.NonSerialized] static private int m_stage_ID;
	[System.NonSerialized] static private int m_seed;
	[System.NonSerialized] static private int m_role_ID;
	[System.NonSerialized] static private int m_costume_ID;
	/// <summary>
	/// Weapon, possive and accessory-item arrays each hold three slots. The level arrays line up by
	/// index with the ID arrays.
	/// </summary>
	[System.NonSerialized] static private int[] m_weapon_IDs;
	[System.NonSerialized] static private int[] m_possive_IDs;
	[System.NonSerialized] static private int m_costume_Lv;
	[System.NonSerialized] static private int[] m_weapon_Lvs;
	[System.NonSerialized] static private int[] m_possive_Lvs;
	[System.NonSerialized] static private int m_accessory_ID;
	[System.NonSerialized] static private int[] m_accessory_item_IDs;
	[System.NonSerialized] static private int[] m_accessory_item_Lvs;
	
	/// <summary>
	/// Formation grids built by InitSquadData: the front grid is 1x3 and the mid and back grids are
	/// 3x3. They stay all zero when no grid is passed in.
	/// </summary>
	[System.NonSerialized] static private int[,] m_front_grid;
	[System.NonSerialized] static private int[,] m_mid_grid;
	[System.NonSerialized] static private int[,] m_back_grid;
	
	/// <summary>
	/// Override pair: m_has_override says whether a result was forced, and m_override_flag holds
	/// the forced value.
	/// </summary>
	[System.NonSerialized] static private bool m_has_override;
	[System.NonSerialized] static private bool m_override_flag;
	[System.NonSerialized] static private bool m_is_paused;
	[System.NonSerialized] static private bool m_is_locked;
	
	/// <summary>
	/// Only the first two slot counts feed CalculateMaxSlots. The others are stored and returned
	/// unchanged.
	/// </summary>
	[System.NonSerialized] static private int m_slot_count_1;
	[System.NonSerialized] static private int m_slot_count_2;
	[System.NonSerialized] static private int m_slot_count_3;
	[System.NonSerialized] static private int m_slot_count_4;
	[System.NonSerialized] static private int m_slot_count_5;
	
	[System.NonSerialized] static private bool m_is_auto_battle;
	[System.NonSerialized] static private int m_round_counter;
	[System.NonSerialized] static private int m_wave_number;
	[System.NonSerialized] static private int m_combo_count;
	[System.NonSerialized] static private int m_kill_count;
	[System.NonSerialized] static private int m_life_count;
	[System.NonSerialized] static private float m_time_scale;
	[System.NonSerialized] static private int m_action_points;
	[System.NonSerialized] static private int m_move_points;
	[System.NonSerialized] static private int m_turn_count;
	
	/// <summary>
	/// Primary and secondary gauges start at 1, and all the gauges below start at 0.
	/// InitBalanceParameters creates them, so these getters and setters rely on StartLevel or
	/// SetLevelType having run first.
	/// </summary>
	[System.NonSerialized] static private SafeFloat m_primary_gauge;
	[System.NonSerialized] static private SafeFloat m_secondary_gauge;
	
	[System.NonSerialized] static private bool m_music_enabled;
	[System.NonSerialized] static private bool m_sound_enabled;
	[System.NonSerialized] static private bool m_vibration_enabled;
	[System.NonSerialized] static private int m_max_turns;
	[System.NonSerialized] static private bool m_is_in_battle;
	
	[System.NonSerialized] static private int m_revive_count;
	[System.NonSerialized] static private int m_attack_count;
	[System.NonSerialized] static private int m_defense_count;
	[System.NonSerialized] static private int m_heal_count;
	[System.NonSerialized] static private int m_skill_count;
	[System.NonSerialized] static private int m_item_count;
	
	[System.NonSerialized] static private int[] m_player_order;
	[System.NonSerialized] static private int[] m_ally_order;
	[System.NonSerialized] static private int[] m_enemy_order;
	[System.NonSerialized] static private int[] m_reserve_order;
	/// <summary>
	/// Stores whatever list the caller passes in, so later changes to that list show through
	/// GetChallengeItems.
	/// </summary>
	[System.NonSerialized] static private List<InsideChallengeItem> m_challenge_items;
	[System.NonSerialized] static private int m_remaining_time;
	
	[System.NonSerialized] static private SafeFloat m_health_gauge;
	[System.NonSerialized] static private SafeFloat m_mana_gauge;
	[System.NonSerialized] static private SafeFloat m_stamina_gauge;
	[System.NonSerialized] static private SafeFloat m_shield_gauge;
	[System.NonSerialized] static private SafeFloat m_armor_gauge;
	[System.NonSerialized] static private SafeFloat m_speed_gauge;
	[System.NonSerialized] static private SafeFloat m_luck_gauge;
	[System.NonSerialized] static private SafeFloat m_crit_gauge;
	[System.NonSerialized] static private SafeFloat m_dodge_gauge;
	[System.NonSerialized] static private SafeFloat m_power_gauge;
	[System.NonSerialized] static private SafeFloat m_defense_gauge;
	[System.NonSerialized] static private SafeFloat m_rage_gauge;
	[System.NonSerialized] static private SafeFloat m_focus_gauge;
	[System.NonSerialized] static private SafeFloat m_charge_gauge;
	[System.NonSerialized] static private SafeFloat m_sync_gauge;
	[System.NonSerialized] static private SafeFloat m_boost_gauge;
	
	/// <summary>
	/// The enemy arrays must hold at least wave entries; their byte and short values are widened to
	/// int. If wave is 0 the loop never runs, so the enemy arrays may be null. Null bonus or
	/// encounter arrays become empty arrays, so callers of GetBonusItemIds and GetEncounters never
	/// see null from this path.
	/// </summary>
	static public void StartLevel(int levelID,int mode,int wave,byte[] enemy_type,short[] enemy_level,byte[] enemy_count,int event_ID,int progress,int difficulty,int round_limit,bool is_retry,short[] bonus_items,EncounterData[] the_encounter_data,bool is_practice)
	{
		m_levelID=levelID;
		// Level type and load order are looked up from metadata by level ID, so levelID must be a
		// valid index into mapMetaData.
		m_levelType=MapGeneralLogicDataV2.mapMetaData[m_levelID].GetLevelType();
		
		m_levelMode=mode;
		m_levelLoad=MapGeneralLogicDataV2.mapMetaData[m_levelID].GetLoadOrderByMode(mode);
		
		m_is_retry=is_retry;
		
		m_wave=wave;
		
		m_enemy_type=new int[wave];
		m_enemy_level=new int[wave];
		m_enemy_count=new int[wave];
		
		for(int i=0;i<wave;i++)
		{
			m_enemy_type[i]=enemy_type[i];
			m_enemy_level[i]=enemy_level[i];
			m_enemy_count[i]=enemy_count[i];
		}
		
		if(bonus_items!=null)
		{
			m_bonus_items=new int[bonus_items.Length];
			for(int i=0;i<bonus_items.Length;i++)
				m_bonus_items[i]=bonus_items[i];
		}
		else
			m_bonus_items=new int[0];
		
		if(the_encounter_data!=null)
		{
			m_load_encounter=new EncounterData[the_encounter_data.Length];
			for(int i=0;i<the_encounter_data.Length;i++)
			{
				// Each encounter goes into a fresh EncounterData through CopyFrom, so later edits
				// to the caller's array do not reach the stored encounters.
				m_load_encounter[i]=new EncounterData();
				m_load_encounter[i].CopyFrom(the_encounter_data[i]);
			}
		}
		else
			m_load_encounter=new EncounterData[0];
		
		m_eventID=event_ID;
		m_curStatus=progress;
		m_difficulty=difficulty;
		
		m_battle_result_granted=false;
		
		// The relief buff ID and ratio are looked up from the level ID and the progress, so the
		// progress must be stored before this point.
		m_reliefBuff_ID=LevelDesignGlobalScript.GetLevelBuffID(m_levelID,m_curStatus);
		m_reliefBuff_Ratio=LevelDesignGlobalScript.GetLevelBuffRatio(m_levelID,m_curStatus);
		
		m_round_limit=round_limit;
		
		// Rebuilds every gauge, discarding values from any previous level.
		InitBalanceParameters();
		
		// A next stage is checked for at progress+1. When one exists, the hard level is the
		// player's bonus minus the next stage team's bonus, both taken from HardLevelBonuses. For
		// example, bonuses of 10 and 14 give -4.
		if(m_levelType==MapGeneralLogicDataV2.TYPE_NORMAL_STAGE &&
			MapGeneralLogicDataV2.IsThereTheNextStage(m_levelID,m_curStatus+1,PlayerGeneralLogicV2.GetExpLevel()))
		{
			int this_team_level=HardLevelData.HardLevelBonuses[PlayerGeneralLogicV2.GetExpLevel()];
			
			int next_team_level=HardLevelData.HardLevelBonuses
				[MapGeneralLogicDataV2.GetNextStageTeamID(m_levelID,m_curStatus+1,PlayerGeneralLogicV2.GetExpLevel())];
			
			m_hard_level=this_team_level-next_team_level;
		}
		else if(m_levelType==MapGeneralLogicDataV2.TYPE_WORLD_BOSS_STAGE)
			m_hard_level=WorldBossGeneralLogic.GetInstance().GetCurrentBossNumericTotal()*5;
		else
			m_hard_level=0;
		
		SuperDebug.Log(10,"dynamic hard level of: "+m_hard_level);
		
		// Cleared here rather than derived from the level type, so a horizontal-grid level needs
		// SetLevelType after StartLevel to turn the flag on.
		m_inverse_stage=false;
		m_is_in_battle=false;
		
		m_is_practice=is_practice;
	}
	
	/// <summary>
	/// Reads level settings from the Global JSON asset. They are applied only when current_script
	/// is not "normal" and levelID is non-zero; otherwise the current values stay and are only
	/// logged.
	/// </summary>
	static private void InitLevelGlobalVariables()
	{	
		TextAsset sc=AssetBundleData.LoadAsset("Data/Levels/Global") as TextAsset;
		JSONNode node=JSON.Parse(sc.text);
		
		string str_script=node["current_script"].Value;
		int ii=node["levelID"].AsInt;
		
		if(str_script!="normal")
			if(ii!=0)
			{
				m_levelID=node["levelID"].AsInt;
				m_curStatus=node["progress"].AsInt;
				m_levelMode=node["levelMode"].AsInt;
				m_eventID=node["eventID"].AsInt;
				
				// The type and load order are derived again from the level ID read from the file,
				// so they stay consistent with it.
				m_levelType=MapGeneralLogicDataV2.mapMetaData[m_levelID].GetLevelType();
				m_levelLoad=MapGeneralLogicDataV2.mapMetaData[m_levelID].GetLoadOrderByMode(m_levelMode);
			}
		
		SuperDebug.Log(10,"using global.txt setting '"+str_script+"', levelID:"+m_levelID+", levelType:"+m_levelType+", levelMode:"+m_levelMode+", eventID:"+m_eventID);
	}
	
	/// <summary>
	/// Rebuilds all gauges, like StartLevel, and then sets the inverse-stage flag from the new
	/// type.
	/// </summary>
	static public void SetLevelType(int lvtype)
	{
		m_levelType=lvtype;
		
		InitBalanceParameters();
		
		if(m_levelType==MapGeneralLogicDataV2.TYPE_BATTLE_HORIZONTALGRID_STAGE)
			m_inverse_stage=true;
		else
			m_inverse_stage=false;
	}
	
	/// <summary>
	/// Primary and secondary gauges start at 1 and every other gauge starts at 0. The audio and
	/// vibration flags are turned back on.
	/// </summary>
	static private void InitBalanceParameters()
	{
		m_primary_gauge=new SafeFloat(1);
		m_secondary_gauge=new SafeFloat(1);
		
		m_music_enabled=true;
		m_sound_enabled=true;
		m_vibration_enabled=true;
		
		m_health_gauge=new SafeFloat(0);
		m_mana_gauge=new SafeFloat(0);
		m_stamina_gauge=new SafeFloat(0);
		m_shield_gauge=new SafeFloat(0);
		m_armor_gauge=new SafeFloat(0);
		m_speed_gauge=new SafeFloat(0);
		m_luck_gauge=new SafeFloat(0);
		m_crit_gauge=new SafeFloat(0);
		m_dodge_gauge=new SafeFloat(0);
		m_power_gauge=new SafeFloat(0);
		m_defense_gauge=new SafeFloat(0);
		m_rage_gauge=new SafeFloat(0);
		m_focus_gauge=new SafeFloat(0);
		m_charge_gauge=new SafeFloat(0);
		m_sync_gauge=new SafeFloat(0);
		m_boost_gauge=new SafeFloat(0);
	}
	
	/// <summary>
	/// ids needs at least 8 entries: 0 is the costume, 1 to 3 are weapons, 4 to 6 are possives and
	/// 7 is the role. levels and accessories need at least 7 entries in the same order.
	/// </summary>
	static public void InitSquadData(int team_ID,int stage_ID,int[] ids,int[] levels,int[] accessories,int[,] grid_check,int[,] grid,int seed)
	{
		bool override_enabled=true;
		
		int i;
		int j;
		
		m_team_ID=team_ID;
		m_stage_ID=stage_ID;
		m_seed=seed;
		
		m_role_ID=ids[7];
		
		m_costume_ID=ids[0];
		m_weapon_IDs=new int[]{ids[1],ids[2],ids[3]};
		m_possive_IDs=new int[]{ids[4],ids[5],ids[6]};
		
		m_costume_Lv=levels[0];
		m_weapon_Lvs=new int[]{levels[1],levels[2],levels[3]};
		m_possive_Lvs=new int[]{levels[4],levels[5],levels[6]};
		
		m_accessory_ID=accessories[0];
		m_accessory_item_IDs=new int[]{accessories[1],accessories[2],accessories[3]};
		m_accessory_item_Lvs=new int[]{accessories[4],accessories[5],accessories[6]};
		
		// Fresh zeroed grids are allocated on every call, so a call without grid data leaves empty
		// formations rather than the previous ones.
		m_front_grid=new int[1,3];
		m_mid_grid=new int[3,3];
		m_back_grid=new int[3,3];
		
		// grid must have at least 7 rows and 3 columns: row 0 is the front line, rows 1 to 3 the
		// middle and rows 4 to 6 the back. grid_check is read only here, as a null test.
		if(grid_check!=null && grid!=null)
		{
			for(i=0;i<3;i++)
				m_front_grid[0,i]=grid[0,i];
			
			for(i=0;i<3;i++)
				for(j=0;j<3;j++)
					m_mid_grid[i,j]=grid[1+i,j];
					
			for(i=0;i<3;i++)
				for(j=0;j<3;j++)
					m_back_grid[i,j]=grid[4+i,j];
		}
		
		// When enabled, the Global asset can replace the costume ID and level. This happens before
		// validation, so an override outside the valid range is still reset below.
		if(GlobalVars.IsSignatureLogEnabled)
		{
			TextAsset sc=AssetBundleData.LoadAsset("Data/Levels/Global") as TextAsset;
			JSONNode node=JSON.Parse(sc.text);
			
			if(node["override_friend_costume"] != null)
			if(node["override_friend_costume"].AsBool == override_enabled)
			{
				m_costume_ID=node["friend_costume_id"].AsInt;
				m_costume_Lv=node["friend_costume_level"].AsInt;
			}
		}
		
		//override unsupported setting
		int valid_weapons=0;
		// valid_weapons counts slots that are empty or were just cleared for being out of range.
		// Cleared slots also get their level set to 0.
		for(i=0;i<m_weapon_IDs.Length;i++)
			if(m_weapon_IDs[i]==0)
				valid_weapons++;
			else
			if(m_weapon_IDs[i]<1||
				m_weapon_IDs[i]>WeaponGeneralLogicV2.WeaponCount)
			{
				valid_weapons++;
				
				m_weapon_IDs[i]=0;
				m_weapon_Lvs[i]=0;
			}
		// If all three slots ended up empty, slot 0 gets weapon 1 at level 1. For example, IDs
		// {0,0,999} with 999 above WeaponCount become {1,0,0}.
		if(valid_weapons==m_weapon_IDs.Length)
		{
			m_weapon_IDs[0]=1;
			m_weapon_Lvs[0]=1;
		}
		
		// Costume IDs are valid from 1001 to 1000+CostumeCount. Anything else, including 0,
		// becomes costume 1001 at level 1.
		if(m_costume_ID<1001 ||
			m_costume_ID>(1000+CostumeGeneralLogicV2.CostumeCount))
		{
			m_costume_ID=1001;
			m_costume_Lv=1;
		}
		
		// Possive IDs are valid from 2001 to 2000+PossiveCount. An empty slot of 0 also fails this
		// test and simply stays 0, with its level set to 0.
		for(i=0;i<m_possive_IDs.Length;i++)
			if(m_possive_IDs[i]<2001 ||
				m_possive_IDs[i]>(2000+PossiveGeneralLogicV2.PossiveCount) )
			{
				m_possive_IDs[i]=0;
				m_possive_Lvs[i]=0;
			}
		
		// Role IDs outside 4001 to 4000+RoleCount become 4001. No level is stored for the role.
		if(m_role_ID<4001||
			m_role_ID>(4000+RoleGeneralLogicData.RoleCount))
			m_role_ID=4001;
	}
	
	static public bool GetIsSpecialLevel() {return m_inverse_stage;}
	
	static public int GetLevelId() {return m_levelID;}
	static public int GetLevelType() {return m_levelType;}
	
	static public int GetLevelMode() {return m_levelMode;}
	static public int GetLevelVariant() {return m_levelLoad;}
	
	static public bool GetIsRetry() {return m_is_retry;}
	
	/// <summary>
	/// The array getters return the stored arrays themselves, so a caller that writes into them
	/// changes this class's state.
	/// </summary>
	static public int[] GetEnemyTypes() {return m_enemy_type;}
	static public int[] GetEnemyLevels() {return m_enemy_level;}
	static public int[] GetEnemyCounts() {return m_enemy_count;}
	
	static public int GetEventId() {return m_eventID;}
	static public int GetProgress() {return m_curStatus;}
	static public int GetDifficulty() {return m_difficulty;}
	static public int GetRoundLimit() {return m_round_limit;}
	
	/// <summary>
	/// Sets the same flag that GetIsFinished reads. StartLevel clears it.
	/// </summary>
	static public void MarkBattleStarted() {m_battle_result_granted=true;}
	static public bool GetIsFinished() {return m_battle_result_granted;}
	
	static public int GetLevelBuffId() {return m_reliefBuff_ID;}
	static public float GetLevelBuffRatio() {return m_reliefBuff_Ratio;}
	
	/// <summary>
	/// These three checks compare the event ID with a level-kind constant from MapGeneralLogicV2.
	/// </summary>
	static public bool IsEventOfTypeA() {return (m_eventID==MapGeneralLogicV2.ThirdLevelKind);} 
	static public bool IsEventOfTypeB() {return (m_eventID==MapGeneralLogicV2.SecondLevelKind);}
	static public bool IsEventOfTypeC() {return (m_eventID==MapGeneralLogicV2.HalfCostLevelKind);}
	static public int GetDynamicHardLevel() {return m_hard_level;}
	
	
	static public int[] GetBonusItemIds() {return m_bonus_items;}
	static public EncounterData[] GetEncounters() {return m_load_encounter;}
	
	static public int GetTeamId() {return m_team_ID;}
	static public int GetStageId() {return m_stage_ID;}
	static public int GetSeed() {return m_seed;}
	static public int GetRoleId() {return m_role_ID;}
	
	static public int GetCostumeId() {return m_costume_ID;}
	static public int[] GetWeaponIds() {return m_weapon_IDs;}
	static public int[] GetPossiveIds() {return m_possive_IDs;}
	static public int GetCostumeLevel() {return m_costume_Lv;}
	static public int[] GetWeaponLevels() {return m_weapon_Lvs;}
	static public int[] GetPossiveLevels() {return m_possive_Lvs;}
	
	static public int GetAccessoryId() {return m_accessory_ID;}
	static public int[] GetAccessoryItemIds() {return m_accessory_item_IDs;}
	static public int[] GetAccessoryItemLevels() {return m_accessory_item_Lvs;}
	
	static public int[,] GetFrontLineGrid() {return m_front_grid;}
	static public int[,] GetMidLineGrid() {return m_mid_grid;}
	static public int[,] GetBackLineGrid() {return m_back_grid;}
	
	static public void ClearOverride() {m_has_override=false;m_override_flag=false;}
	/// <summary>
	/// Records that a result is forced and what it is. ClearOverride drops both values.
	/// </summary>
	static public void EnableOverride(bool result) {m_has_override=true;m_override_flag=result;}
	static public bool GetHasOverride() {return m_has_override;}
	static public bool GetOverrideFlag() {return m_override_flag;}
	
	static public void Pause() {m_is_paused=true;}
	static public void Resume() {m_is_paused=false;}
	static public bool GetIsPaused() {return m_is_paused;}
	
	static public void Unlock() {m_is_locked=false;}
	static public void Lock() {m_is_locked=true;}
	static public bool GetIsLocked() {return m_is_locked;}
	
	static public void SetFirstSlotCount(int ii) {m_slot_count_1=ii;}
	static public void SetSecondSlotCount(int ii) {m_slot_count_2=ii;}
	static public void SetThirdSlotCount(int ii) {m_slot_count_3=ii;}
	static public void SetFourthSlotCount(int ii) {m_slot_count_4=ii;}
	static public void SetFifthSlotCount(int ii) {m_slot_count_5=ii;}
	
	static public int GetFirstSlotCount() {return m_slot_count_1;}
	static public int GetSecondSlotCount() {return m_slot_count_2;}
	static public int GetThirdSlotCount() {return m_slot_count_3;}
	static public int GetFourthSlotCount() {return m_slot_count_4;}
	static public int GetFifthSlotCount() {return m_slot_count_5;}
	
	/// <summary>
	/// Returns 0 for tutorial and the second inside-challenge type. Otherwise it adds the first two
	/// slot counts, caps the sum at the level's finish count for the mode, and doubles it for gold.
	/// For example, 3+2=5 capped at 4 gives 4, or 8 for gold. The cap is applied before doubling.
	/// </summary>
	static public int CalculateMaxSlots(bool isGold)
	{
		int pc=0;
		
		if(GetLevelType()!=MapGeneralLogicDataV2.TYPE_NORMAL_TUTORIAL
			&& GetLevelType()!=MapGeneralLogicDataV2.TYPE_INSIDECHALLENGE_V2)
		{
			pc=GetFirstSlotCount()+GetSecondSlotCount();
			
			pc=Mathf.Min(pc,MapGeneralLogicV2.GetAllLevels()[GetLevelId()].GetLevelFinishTimes(GetLevelMode()));
			
			if(isGold)
				pc*=2;
		}
		
		return pc;
	}
	
	static public void SetWaveNumber(int ii) {m_wave_number=ii;}
	static public int GetWaveNumber() {return m_wave_number;}
	static public void SetComboCount(int ii) {m_combo_count=ii;}
	static public int GetComboCount() {return m_combo_count;}
	static public void SetKillCount(int ii) {m_kill_count=ii;}
	static public int GetKillCount() {return m_kill_count;}
	public static void SetLifeCount(int ii) {m_life_count=ii;}
	public static int GetLifeCount() {return m_life_count;}
	
	static public void SetTimeScale(float value) {m_time_scale=value;}
	static public float GetTimeScale() {return m_time_scale;}
	
	/// <summary>
	/// Clears any override, resets achievement counters, and runs task completion by condition.
	/// </summary>
	static public void ResetAllState()
	{
		ClearOverride();
		
		AchievementGeneralLogic.ResetCounters();
		TaskGeneralLogic.CompleteTaskListByCondition();
	}
	
	/// <summary>
	/// Horizontal-grid levels return 0. Otherwise it returns the level's cost for the current mode,
	/// and throws with the level ID in the message when the metadata entry is null.
	/// </summary>
	static public int CalculateLevelScore()
	{
		int this_level_type;
		
		if(m_levelType==MapGeneralLogicDataV2.TYPE_BATTLE_HORIZONTALGRID_STAGE)
			this_level_type=0;
		else
		{
			LevelMetaDataV2[] metas=MapGeneralLogicV2.GetAllLevels();
			if(metas[m_levelID]==null)
				throw new System.Exception(MoleExceptions.DATA_OVER_RANGE_EXCEPTION
				+TheTalkingDataPlugin.Separator+"levelid:"+m_levelID);
			else
				this_level_type=MapGeneralLogicV2.GetLevelCost(metas[m_levelID],m_levelMode);
		}
			
		return this_level_type;
	}
	
	/// <summary>
	/// Same type branch as CalculateLevelScore, but it returns the extra cost for the mode from
	/// GetLevelExtraCost.
	/// </summary>
	static public int CalculateLevelReward()
	{
		int this_level_type;
		
		if(m_levelType==MapGeneralLogicDataV2.TYPE_BATTLE_HORIZONTALGRID_STAGE)
			this_level_type=0;
		else
		{
			LevelMetaDataV2[] metas=MapGeneralLogicV2.GetAllLevels();
			
			this_level_type=MapGeneralLogicV2.GetLevelExtraCost(metas[m_levelID],m_levelMode);
		}
			
		return this_level_type;
	}
	
	/// <summary>
	/// Sends the begin packet for the first level with the current suit UIDs, then starts that
	/// level with no waves. This leaves the enemy arrays empty and the bonus and encounter arrays
	/// empty.
	/// </summary>
	static public void SendLevelBeginPacket()
	{
		LevelBeginPacket info=new LevelBeginPacket(
			(short)MapGeneralLogicDataV2.FIRST_LEVEL_ID,
			0,
			0,
			PlayerGeneralLogicV2.GetCurrentSuitUids());

		bool result=MonoNetworkManagerV2.GetInstance().SendPack(info);
		
		StartLevel(MapGeneralLogicDataV2.FIRST_LEVEL_ID,
			0,0,null,null,null,
			0,0,0,0,false,
			null,null,false);
		
		// The tutorial squad passes its levels array as the accessories too, and null grids, so
		// every formation grid stays zero. The same ID validation as for any squad applies.
		InitSquadData(500,1,LevelDesignTutorial.TUTORIAL_SQUAD_IDS,LevelDesignTutorial.TUTORIAL_SQUAD_LEVELS,
			LevelDesignTutorial.TUTORIAL_SQUAD_LEVELS,null,null,0);
	}

	static public void SetActionPoints(int setting) {m_action_points=setting;}
	static public int GetActionPoints() {return m_action_points;}
	static public void SetMovePoints(int setting) {m_move_points=setting;}
	static public int GetMovePoints() {return m_move_points;}
	
	static public int GetTurnCount() {return m_turn_count;}
	static public void SetTurnCount(int setting) {m_turn_count=setting;}
	static public int GetRemainingTime() {return m_remaining_time;}
	static public void SetRemainingTime(int setting) {m_remaining_time=setting;}
	
	/// <summary>
	/// Reads and writes go through each SafeFloat's value field.
	/// </summary>
	static public float GetPrimaryGauge() {return m_primary_gauge.value;}
	static public void SetPrimaryGauge(float val) {m_primary_gauge.value=val;}
	
	static public float GetSecondaryGauge() {return m_secondary_gauge.value;}
	static public void SetSecondaryGauge(float val) {m_secondary_gauge.value=val;}
	
	static public void SetIsAutoBattle(bool val) {m_is_auto_battle=val;}
	static public bool GetIsAutoBattle() {return m_is_auto_battle;}
	
	static public int GetRoundCounter() {return m_round_counter;}
	static public void SetRoundCounter(int val) {m_round_counter=val;}
	
	static public bool GetIsInBattle() {return m_is_in_battle;}
	static public void SetIsInBattle(bool val) {m_is_in_battle=val;}
	
	static public int GetMaxTurns() {return m_max_turns;}
	static public void SetMaxTurns(int val) {m_max_turns=val;}
	
	static public void SetIsSpecialLevel(bool val) {m_inverse_stage=val;}
	
	/// <summary>
	/// Only the value 1 turns a setting on; every other value, 0 or negative included, turns it
	/// off.
	/// </summary>
	static public void SetMusicEnabled(int val) {m_music_enabled=(val==1);}
	static public void SetSoundEnabled(int val) {m_sound_enabled=(val==1);}
	static public void SetVibrationEnabled(int val) {m_vibration_enabled=(val==1);}
	static public bool GetMusicEnabled() {return m_music_enabled;}
	static public bool GetSoundEnabled() {return m_sound_enabled;}
	static public bool GetVibrationEnabled() {return m_vibration_enabled;}
	
	static public int GetReviveCount() {return m_revive_count;}
	static public void SetReviveCount(int val) {m_revive_count=val;}
	static public int GetAttackCount() {return m_attack_count;}
	static public void SetAttackCount(int val) {m_attack_count=val;}
	static public int GetDefenseCount() {return m_defense_count;}
	static public void SetDefenseCount(int val) {m_defense_count=val;}
	static public int GetHealCount() {return m_heal_count;}
	static public void SetHealCount(int val) {m_heal_count=val;}
	static public int GetSkillCount() {return m_skill_count;}
	static public void SetSkillCount(int val) {m_skill_count=val;}
	static public int GetItemCount() {return m_item_count;}
	static public void SetItemCount(int val) {m_item_count=val;}
	
	static public int[] GetPlayerOrder() {return m_player_order;}
	/// <summary>
	/// Stores the caller's array reference rather than a copy, as do the other order setters.
	/// </summary>
	static public void SetPlayerOrder(int[] ii) {m_player_order=ii;}
	
	static public int[] GetAllyOrder() {return m_ally_order;}
	static public void SetAllyOrder(int[] ii) {m_ally_order=ii;}
	
	static public int[] GetEnemyOrder() {return m_enemy_order;}
	static public void SetEnemyOrder(int[] ii) {m_enemy_order=ii;}
	
	static public int[] GetReserveOrder() {return m_reserve_order;}
	static public void SetReserveOrder(int[] ii) {m_reserve_order=ii;}
	
	static public List<InsideChallengeItem> GetChallengeItems() {return m_challenge_items;}
	static public void SetChallengeItems(List<InsideChallengeItem> ii) {m_challenge_items=ii;}
	
	/// <summary>
	/// True for both inside-challenge level types.
	/// </summary>
	static public bool IsBonusLevel()
	{
		return (m_levelType==MapGeneralLogicDataV2.TYPE_INSIDECHALLENGE ||
			m_levelType==MapGeneralLogicDataV2.TYPE_INSIDECHALLENGE_V2);
	}
	
	/// <summary>
	/// The gauge setters write into the SafeFloat made by the last InitBalanceParameters call, so
	/// the next StartLevel or SetLevelType replaces these values.
	/// </summary>
	static public void SetHealthGauge(float val) {m_health_gauge.value=val;}
	static public void SetDodgeGauge(float val) {m_dodge_gauge.value=val;}
	static public void SetManaGauge(float val) {m_mana_gauge.value=val;}
	static public void SetPowerGauge(float val) {m_power_gauge.value=val;}
	static public void SetDefenseGaugeValue(float val) {m_defense_gauge.value=val;}
	static public void SetStaminaGauge(float val) {m_stamina_gauge.value=val;}
	static public void SetShieldGauge(float val) {m_shield_gauge.value=val;}
	static public void SetArmorGauge(float val) {m_armor_gauge.value=val;}
	static public void SetSpeedGauge(float val) {m_speed_gauge.value=val;}
	static public void SetLuckGauge(float val) {m_luck_gauge.value=val;}
	static public void SetCritGauge(float val) {m_crit_gauge.value=val;}
	static public void SetRageGauge(float val) {m_rage_gauge.value=val;}
	static public void SetFocusGauge(float val) {m_focus_gauge.value=val;}
	static public void SetChargeGauge(float val) {m_charge_gauge.value=val;}
	static public void SetSyncGauge(float val) {m_sync_gauge.value=val;}
	static public void SetBoostGauge(float val) {m_boost_gauge.value=val;}

	static public float GetHealthGauge() {return m_health_gauge.value;}
	static public float GetManaGauge() {return m_mana_gauge.value;}
	static public float GetStaminaGauge() {return m_stamina_gauge.value;}
	static public float GetShieldGauge() {return m_shield_gauge.value;}
	static public float GetArmorGauge() {return m_armor_gauge.value;}
	static public float GetSpeedGauge() {return m_speed_gauge.value;}
	static public float GetLuckGauge() {return m_luck_gauge.value;}
	static public float GetCritGauge() {return m_crit_gauge.value;}
	static public float GetDodgeGauge() {return m_dodge_gauge.value;}
	static public float GetPowerGauge() {return m_power_gauge.value;}
	static public float GetDefenseGauge() {return m_defense_gauge.value;}
	static public float GetRageGauge() {return m_rage_gauge.value;}
	static public float GetFocusGauge() {return m_focus_gauge.value;}
	static public float GetChargeGauge() {return m_charge_gauge.value;}
	static public float GetSyncGauge() {return m_sync_gauge.value;}
	static public float GetBoostGauge() {return m_boost_gauge.value;}
	
	/// <summary>
	/// Set only by StartLevel from its is_practice argument.
	/// </summary>
	static public bool GetIsPractice() {return m_is_practice;}
}
