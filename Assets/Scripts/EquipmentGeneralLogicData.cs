using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EquipmentGeneralLogicData
{		
	/// <summary>
	/// Columns 1 to 7 of each PowerupExpTypes row go into these seven lists, one list per column,
	/// indexed by row number. Column 0 is never read.
	/// </summary>
	public static SafeList<int> PowerupExpBase;
	
	public static SafeList<int> PowerupExpGrowth;
	
	public static SafeList<int> PowerupExpCap;
	
	public static SafeList<int> PowerupExpStep;
	
	public static SafeList<int> PowerupExpBonus;
	
	public static SafeList<int> PowerupExpLimit;
	
	public static SafeList<int> PowerupExpScale;
	
	/// <summary>
	/// Kind ids are compared with EquipmentMetaBase.GetTypeId in the rarity code. Ids of kinds 2, 3
	/// and 4 are offset by 1000, 2000 and 3000 when they index their FinalRarities tables.
	/// </summary>
	public static int WeaponKindId = 1;
	
	public static int CostumeKindId = 2;
	
	public static int PossiveKindId = 3;
	
	public static int MaterialKindId = 4;
	
	public static int SkipKindId = 5;
	
	public static int ExtraKindId = 6;
	
	/// <summary>
	/// Slot numbers 1 to 7. No method of this class reads them.
	/// </summary>
	public static int EquipSlotHead = 1;
	
	public static int EquipSlotBody = 2;
	
	public static int EquipSlotArm = 3;
	
	public static int EquipSlotLeg = 4;
	
	public static int EquipSlotAccessory = 5;
	
	public static int EquipSlotWeapon = 6;
	
	public static int EquipSlotCore = 7;
	
	/// <summary>
	/// Parallel arrays filled from SpecialAttributeData, one entry per data row. Index 0, and any
	/// row with fewer than three columns, keep their defaults of 0 or null.
	/// </summary>
	public static int[] SkillIds;
	
	public static string[] SkillNames;
	
	public static string[] SkillDescriptions;
	
	public static string[] SkillTooltips;
	
	public static int[] SkillSlotCounts;
	
	/// <summary>
	/// For each row, one inner list of equipment ids per slot, parsed from a semicolon-separated
	/// column. An id of 0 in slot 0 lets that slot match any equipment in the cap and parameter
	/// lookups.
	/// </summary>
	public static List<List<int>>[] SkillEquipIds;
	
	public static List<int>[] SkillMaxLevels;
	
	/// <summary>
	/// For each row and slot, exactly three parameter values, read by GetSkillParamValue with a
	/// paramIndex from 0 to 2.
	/// </summary>
	public static List<SafeList<float>>[] SkillParamValues;
	
	public static string[] SkillFeatures;
	
	public static string PowerupExpTypesPath = "Data/PowerupExpTypes";
	
	public static string SpecialAttributePath = "Data/SpecialAttributeData";
	
	public static string EvolvePath = "Data/EvolveData";
	
	public static string PowerUpHintPath = "Data/PowerUpHintData";
	
	public static void LoadAllData ()
	{
		TextAsset asset = AssetBundleData.LoadAsset (PowerupExpTypesPath) as TextAsset;
		string[] lines = asset.text.Split (new char[] {GlobalVars.NewlineToken [0]});
		int index = 0;
		// Counts lines up to the first blank or whitespace-only line. For example, a header, three
		// data rows and a blank line give index 4, so expCount is 3 and the lists hold indices
		// 0..3, with 0 unused. With no blank line the count runs to lines.Length.
		for (; index < lines.Length; index++) {
			if (lines [index].Trim ().Length < 1) {
				break;
			}
		}
		int expCount = index - 1;
		PowerupExpBase = new SafeList<int> (expCount + 1);
		PowerupExpGrowth = new SafeList<int> (expCount + 1);
		PowerupExpCap = new SafeList<int> (expCount + 1);
		PowerupExpStep = new SafeList<int> (expCount + 1);
		PowerupExpBonus = new SafeList<int> (expCount + 1);
		PowerupExpLimit = new SafeList<int> (expCount + 1);
		PowerupExpScale = new SafeList<int> (expCount + 1);
		string[] columns = null;
		for (int row = 1; row <= expCount; row++) {
			columns = lines [row].Split (new char[] {GlobalVars.TabToken [0]});
			// A row with fewer than eight columns leaves 0 in every list at that index.
			if (columns.Length >= 8) {
				PowerupExpBase [row] = int.Parse (columns [1]);
				PowerupExpGrowth [row] = int.Parse (columns [2]);
				PowerupExpCap [row] = int.Parse (columns [3]);
				PowerupExpStep [row] = int.Parse (columns [4]);
				PowerupExpBonus [row] = int.Parse (columns [5]);
				PowerupExpLimit [row] = int.Parse (columns [6]);
				PowerupExpScale [row] = int.Parse (columns [7]);
			}
		}
		asset = AssetBundleData.LoadAsset (SpecialAttributePath) as TextAsset;
		lines = asset.text.Split (new char[] {GlobalVars.NewlineToken [0]});
		index = 0;
		for (; index < lines.Length; index++) {
			if (lines [index].Trim ().Length < 1) {
				break;
			}
		}
		int skillCount = index - 1;
		SkillIds = new int[skillCount + 1];
		SkillNames = new string[skillCount + 1];
		SkillDescriptions = new string[skillCount + 1];
		SkillTooltips = new string[skillCount + 1];
		SkillSlotCounts = new int[skillCount + 1];
		SkillMaxLevels = new List<int>[skillCount + 1];
		SkillEquipIds = new List<List<int>>[skillCount + 1];
		SkillParamValues = new List<SafeList<float>>[skillCount + 1];
		SkillFeatures = new string[skillCount + 1];
		for (int row = 1; row <= skillCount; row++) {
			columns = lines [row].Split (new char[] {GlobalVars.TabToken [0]});
			// Only three columns are required here. Missing columns 3, 4 and 30 fall back to an
			// empty tooltip, zero slots and the "physical" feature.
			if (columns.Length >= 3) {
				SkillIds [row] = int.Parse (columns [0]);
				SkillNames [row] = columns [1];
				SkillDescriptions [row] = columns [2];
				SkillTooltips [row] = columns.Length > 3 ? columns [3] : string.Empty;
				SkillSlotCounts [row] = columns.Length > 4 ? int.Parse (columns [4]) : 0;
				SkillEquipIds [row] = new List<List<int>> ();
				SkillMaxLevels [row] = new List<int> ();
				SkillParamValues [row] = new List<SafeList<float>> ();
				index = 0;
				for (; index < SkillSlotCounts [row]; index++) {
					// Slot i reads five columns starting at 5 + 5*i: equipment ids, max level and
					// three parameters. For example, slot 1 uses columns 10 to 14, and five slots
					// end at column 29. A slot count larger than the columns present throws
					// IndexOutOfRangeException.
					string[] equipIdTexts = columns [5 + 5 * index + 0].Split (new char[] {";" [0]});
					List<int> equipIds = new List<int> ();
					for (int idIndex = 0; idIndex < equipIdTexts.Length; idIndex++) {
						equipIds.Add (int.Parse (equipIdTexts [idIndex]));
					}
					SkillEquipIds [row].Add (equipIds);
					SkillMaxLevels [row].Add (int.Parse (columns [5 + 5 * index + 1]));
					SafeList<float> paramValues = new SafeList<float> ();
					paramValues.Add (float.Parse (columns [5 + 5 * index + 2]));
					paramValues.Add (float.Parse (columns [5 + 5 * index + 3]));
					paramValues.Add (float.Parse (columns [5 + 5 * index + 4]));
					SkillParamValues [row].Add (paramValues);
				}
				SkillFeatures [row] = columns.Length > 30 ? columns [30] : "physical";
			}
		}
		// Dumps the parsed skill arrays as MiniJSON text on log channel 17.
		SuperDebug.Log (17, "sad id" + MiniJSON.Json.Serialize (SkillIds) + "\n" + "SAD_NAME" + MiniJSON.Json.Serialize (SkillNames) + "\n" + "SAD_SLOT_NUM" + MiniJSON.Json.Serialize (SkillSlotCounts) + "\n" + "SAD_EQUIP_IDS" + MiniJSON.Json.Serialize (SkillEquipIds) + "\n" + "SAD_MAX_LEVEL" + MiniJSON.Json.Serialize (SkillMaxLevels) + "\n" + "SAD_FEATURE" + MiniJSON.Json.Serialize (SkillFeatures) + "\n" + string.Empty);
		asset = AssetBundleData.LoadAsset (EvolvePath) as TextAsset;
		lines = asset.text.Split (new char[] {GlobalVars.NewlineToken [0]});
		index = 0;
		for (; index < lines.Length; index++) {
			if (lines [index].Trim ().Length < 1) {
				break;
			}
		}
		int evolveCount = index - 1;
		EvolveSourceIds = new SafeList<int> (evolveCount + 1);
		EvolveResultIds = new SafeList<int> (evolveCount + 1);
		EvolveCostIds = new SafeList<int> (evolveCount + 1);
		EvolveStepCounts = new SafeList<int> (evolveCount + 1);
		EvolveStep1Ids = new SafeList<int> (evolveCount + 1);
		EvolveStep2Ids = new SafeList<int> (evolveCount + 1);
		EvolveStep3Ids = new SafeList<int> (evolveCount + 1);
		EvolveStep4Ids = new SafeList<int> (evolveCount + 1);
		EvolveStep5Ids = new SafeList<int> (evolveCount + 1);
		// Rows with fewer than ten columns keep zeros. ResolveFinalRarities skips those
		// zero-filled entries.
		for (int row = 1; row <= evolveCount; row++) {
			columns = lines [row].Split (new char[] {GlobalVars.TabToken [0]});
			if (columns.Length >= 10) {
				// Column 0 is not read. Column 4 sets how many of the five step columns
				// GetEvolveSteps returns.
				EvolveSourceIds [row] = int.Parse (columns [1]);
				EvolveResultIds [row] = int.Parse (columns [2]);
				EvolveCostIds [row] = int.Parse (columns [3]);
				EvolveStepCounts [row] = int.Parse (columns [4]);
				EvolveStep1Ids [row] = int.Parse (columns [5]);
				EvolveStep2Ids [row] = int.Parse (columns [6]);
				EvolveStep3Ids [row] = int.Parse (columns [7]);
				EvolveStep4Ids [row] = int.Parse (columns [8]);
				EvolveStep5Ids [row] = int.Parse (columns [9]);
			}
		}
		// Has to come after the evolve lists are filled, because it builds the chain map from
		// them.
		ResolveFinalRarities ();
		asset = AssetBundleData.LoadAsset (PowerUpHintPath) as TextAsset;
		lines = asset.text.Split (new char[] {GlobalVars.NewlineToken [0]});
		index = 0;
		for (; index < lines.Length; index++) {
			if (lines [index].Trim ().Length < 1) {
				break;
			}
		}
		// Each PowerUpHintData row gives a key, a minimum player level and an item id, and
		// PickRandomItemId draws from these rows.
		int poolCount = index - 1;
		RandomPoolKeys = new int[poolCount + 1];
		RandomPoolLevelReqs = new int[poolCount + 1];
		RandomPoolItemIds = new int[poolCount + 1];
		for (int row = 1; row <= poolCount; row++) {
			columns = lines [row].Split (new char[] {GlobalVars.TabToken [0]});
			if (columns.Length >= 3) {
				RandomPoolKeys [row] = int.Parse (columns [0]);
				RandomPoolLevelReqs [row] = int.Parse (columns [1]);
				RandomPoolItemIds [row] = int.Parse (columns [2]);
			}
		}
	}
	
	/// <summary>
	/// First builds EvolveChildren, mapping each source id to every result id it can evolve into.
	/// Then, for each source, it raises that equipment's entry in its kind's FinalRarities table to
	/// the highest final rarity reachable along its chains. Entries only go up here, through
	/// Mathf.Max.
	/// </summary>
	private static void ResolveFinalRarities ()
	{
		if (EvolveSourceIds == null || EvolveResultIds == null) {
			return;
		}
		int count = EvolveSourceIds.Length;
		EvolveChildren = new Dictionary<int, List<int>> ();
		// Loops start at 1 because index 0 is the unused header slot.
		for (int index = 1; index < count; index++) {
			if (EvolveSourceIds [index] == 0) {
				continue;
			}
			if (!(EvolveChildren.ContainsKey (EvolveSourceIds [index]))) {
				EvolveChildren [EvolveSourceIds [index]] = new List<int> ();
			}
			EvolveChildren [EvolveSourceIds [index]].Add (EvolveResultIds [index]);
		}
		FinalRarityCache = new Dictionary<int, int> ();
		for (int index = 1; index < count; index++) {
			if (EvolveSourceIds [index] == 0) {
				continue;
			}
			// The kind picks which table is written and which id offset applies. For example,
			// costume 1015 writes CostumeGeneralLogicV2.FinalRarities[15]. Kind 5 rows are skipped
			// and any other kind throws.
			EquipmentMetaBase meta = new EquipmentMetaBase (EvolveSourceIds [index], 1);
			int typeId = meta.GetTypeId ();
			if (typeId == WeaponKindId) {
				WeaponGeneralLogicV2.FinalRarities [EvolveSourceIds [index]] = Mathf.Max (WeaponGeneralLogicV2.FinalRarities [EvolveSourceIds [index]], GetFinalRarity (EvolveSourceIds [index]));
			} else {
				if (typeId == CostumeKindId) {
					CostumeGeneralLogicV2.FinalRarities [EvolveSourceIds [index] - 1000] = Mathf.Max (CostumeGeneralLogicV2.FinalRarities [EvolveSourceIds [index] - 1000], GetFinalRarity (EvolveSourceIds [index]));
				} else {
					if (typeId == PossiveKindId) {
						PossiveGeneralLogicV2.FinalRarities [EvolveSourceIds [index] - 2000] = Mathf.Max (PossiveGeneralLogicV2.FinalRarities [EvolveSourceIds [index] - 2000], GetFinalRarity (EvolveSourceIds [index]));
					} else {
						if (typeId == MaterialKindId) {
							MaterialGeneralLogic.FinalRarities [EvolveSourceIds [index] - 3000] = Mathf.Max (MaterialGeneralLogic.FinalRarities [EvolveSourceIds [index] - 3000], GetFinalRarity (EvolveSourceIds [index]));
						} else {
							if (typeId == SkipKindId) {
								continue;
							} else {
								throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
							}
						}
					}
				}
			}
		}
		// Logs base and final rarity for every id of each kind on channel -2.
		for (int index = 1; index <= WeaponGeneralLogicV2.WeaponCount; index++) {
			SuperDebug.Log (-2, "weapon id: " + index + " rarity: " + WeaponGeneralLogicV2.Rarities [index] + " final rarity: " + WeaponGeneralLogicV2.FinalRarities [index]);
		}
		for (int index = 1; index <= CostumeGeneralLogicV2.CostumeCount; index++) {
			SuperDebug.Log (-2, "costume id: " + index + " rarity: " + CostumeGeneralLogicV2.Rarities [index] + " final rarity: " + CostumeGeneralLogicV2.FinalRarities [index]);
		}
		for (int index = 1; index <= PossiveGeneralLogicV2.PossiveCount; index++) {
			SuperDebug.Log (-2, "possive id: " + index + " rarity: " + PossiveGeneralLogicV2.Rarities [index] + " final rarity: " + PossiveGeneralLogicV2.FinalRarities [index]);
		}
		for (int index = 1; index <= MaterialGeneralLogic.Count; index++) {
			SuperDebug.Log (-2, "material id: " + index + " rarity: " + MaterialGeneralLogic.Rarities [index] + " final rarity: " + MaterialGeneralLogic.FinalRarities [index]);
		}
	}
	
	/// <summary>
	/// Results are memoized in FinalRarityCache. An id with children yields the highest final
	/// rarity among its children, found recursively. An id with no children yields its own entry in
	/// its kind's FinalRarities table, or 0 for kind 5. For example, with chain 1→2→3 and weapon 3
	/// at final rarity 5, ids 1 and 2 both yield 5. A node with children does not count its own
	/// rarity here; the caller's Mathf.Max adds it back.
	/// </summary>
	private static int GetFinalRarity (int equipId)
	{
		if (!(FinalRarityCache.ContainsKey (equipId))) {
			if (EvolveChildren.ContainsKey (equipId) && EvolveChildren [equipId].Count > 0) {
				int rarity = 0;
				int child = 0;
				for (; child < EvolveChildren [equipId].Count; child++) {
					rarity = Mathf.Max (rarity, GetFinalRarity (EvolveChildren [equipId] [child]));
				}
				FinalRarityCache [equipId] = rarity;
			} else {
				EquipmentMetaBase meta = new EquipmentMetaBase (equipId, 1);
				int typeId = meta.GetTypeId ();
				if (typeId == WeaponKindId) {
					FinalRarityCache [equipId] = WeaponGeneralLogicV2.FinalRarities [equipId];
				} else {
					if (typeId == CostumeKindId) {
						FinalRarityCache [equipId] = CostumeGeneralLogicV2.FinalRarities [equipId - 1000];
					} else {
						if (typeId == PossiveKindId) {
							FinalRarityCache [equipId] = PossiveGeneralLogicV2.FinalRarities [equipId - 2000];
						} else {
							if (typeId == MaterialKindId) {
								FinalRarityCache [equipId] = MaterialGeneralLogic.FinalRarities [equipId - 3000];
							} else {
								if (typeId == SkipKindId) {
									FinalRarityCache [equipId] = 0;
								} else {
									throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
								}
							}
						}
					}
				}
			}
		}
		return FinalRarityCache [equipId];
	}
	
	/// <summary>
	/// Linear search over SkillIds that returns the first matching row's value, or an empty string
	/// when the id is absent.
	/// </summary>
	public static string GetSkillDescription (int skillId)
	{
		for (int index = 0; index < SkillIds.Length; index++) {
			if (SkillIds [index] == skillId) {
				return SkillDescriptions [index];
			}
		}
		return string.Empty;
	}
	
	public static string GetSkillTooltip (int skillId)
	{
		for (int index = 0; index < SkillIds.Length; index++) {
			if (SkillIds [index] == skillId) {
				return SkillTooltips [index];
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Scans slots from last to first and returns the max level of the first slot whose id list
	/// contains metaId. Slot 0 also matches when its list holds 0. For example, with slot 0 = {0}
	/// and slot 1 = {101, 102}, metaId 102 gets slot 1's cap and metaId 300 falls back to slot 0.
	/// If no slot matches, the search goes on through later rows with the same skill id, and
	/// finally returns 0.
	/// </summary>
	public static int GetSkillLevelCap (int metaId, int skillId)
	{
		int index = 0;
		int slot = 0;
		while (index < SkillIds.Length) {
			if (SkillIds [index] == skillId) {
				slot = SkillSlotCounts [index] - 1;
				for (; slot >= 0; slot--) {
					if (!(SkillEquipIds [index] [slot].Contains (metaId))) {
						if (slot != 0) {
							continue;
						}
						if (!(SkillEquipIds [index] [slot].Contains (0))) {
							continue;
						}
					}
					return SkillMaxLevels [index] [slot];
				}
			}
			index++;
		}
		return 0;
	}
	
	public static string GetSkillName (int skillId)
	{
		for (int index = 0; index < SkillIds.Length; index++) {
			if (SkillIds [index] == skillId) {
				return SkillNames [index];
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Chooses the slot the same way as GetSkillLevelCap, then returns parameter paramIndex of that
	/// slot. When nothing matches, it logs an error and returns 0.
	/// </summary>
	public static float GetSkillParamValue (int metaId, int skillId, int paramIndex)
	{
		int index = 0;
		int slot = 0;
		while (index < SkillIds.Length) {
			if (SkillIds [index] == skillId) {
				slot = SkillSlotCounts [index] - 1;
				for (; slot >= 0; slot--) {
					if (!(SkillEquipIds [index] [slot].Contains (metaId))) {
						if (slot != 0) {
							continue;
						}
						if (!(SkillEquipIds [index] [slot].Contains (0))) {
							continue;
						}
					}
					return SkillParamValues [index] [slot] [paramIndex];
				}
			}
			index++;
		}
		SuperDebug.LogError (17, "can't find param for metaid " + metaId + ", propID " + skillId);
		return 0;
	}
	
	/// <summary>
	/// Falls back to "physical", the same default the loader uses when column 30 is missing.
	/// </summary>
	public static string GetSkillFeature (int skillId)
	{
		for (int index = 0; index < SkillIds.Length; index++) {
			if (SkillIds [index] == skillId) {
				return SkillFeatures [index];
			}
		}
		return "physical";
	}
	
	/// <summary>
	/// Logs an error for each row whose id matches but whose name differs, and returns at the first
	/// row where both match. If no row has the id at all, it stays silent.
	/// </summary>
	public static void ValidateSkillName (string skillName, int skillId)
	{
		for (int index = 0; index < SkillIds.Length; index++) {
			if (SkillIds [index] == skillId) {
				if (SkillNames [index] != skillName) {
					SuperDebug.LogError (17, "skill name and id doesn't match " + skillName + " " + skillId);
				} else {
					return;
				}
			}
		}
	}

	public static SafeList<int> EvolveSourceIds;
	
	public static SafeList<int> EvolveResultIds;
	
	public static SafeList<int> EvolveCostIds;
	
	public static SafeList<int> EvolveStepCounts;
	
	public static SafeList<int> EvolveStep1Ids;
	
	public static SafeList<int> EvolveStep2Ids;

	public static SafeList<int> EvolveStep3Ids;
	
	public static SafeList<int> EvolveStep4Ids;
	
	public static SafeList<int> EvolveStep5Ids;

	/// <summary>
	/// Every row whose source is sourceId adds one entry, in table order. The three Evolve getters
	/// therefore return lists that line up by position.
	/// </summary>
	public static List<int> GetEvolveResultIds (int sourceId)
	{
		List<int> results = new List<int> ();
		for (int index = 0; index < EvolveSourceIds.Length; index++) {
			if (EvolveSourceIds [index] == sourceId) {
				results.Add (EvolveResultIds [index]);
			}
		}
		return results;
	}
	
	public static List<int> GetEvolveCostIds (int sourceId)
	{
		List<int> results = new List<int> ();
		for (int index = 0; index < EvolveSourceIds.Length; index++) {
			if (EvolveSourceIds [index] == sourceId) {
				results.Add (EvolveCostIds [index]);
			}
		}
		return results;
	}
	
	/// <summary>
	/// Each matching row gives its first EvolveStepCounts step ids; a count of 3, for example,
	/// gives [Step1, Step2, Step3]. Counts above 5 still yield at most five ids, and a count of 0
	/// or less gives an empty list.
	/// </summary>
	public static List<List<int>> GetEvolveSteps (int sourceId)
	{
		List<List<int>> results = new List<List<int>> ();
		for (int index = 0; index < EvolveSourceIds.Length; index++) {
			if (EvolveSourceIds [index] == sourceId) {
				List<int> steps = new List<int> ();
				int step = 0;
				for (; step < EvolveStepCounts [index]; step++) {
					int current = step;
					if (current == 0) {
						steps.Add (EvolveStep1Ids [index]);
					} else {
						if (current == 1) {
							steps.Add (EvolveStep2Ids [index]);
						} else {
							if (current == 2) {
								steps.Add (EvolveStep3Ids [index]);
							} else {
								if (current == 3) {
									steps.Add (EvolveStep4Ids [index]);
								} else {
									if (current == 4) {
										steps.Add (EvolveStep5Ids [index]);
									}
								}
							}
						}
					}
				}
				results.Add (steps);
			}
		}
		return results;
	}

	/// <summary>
	/// Returns UVs for icon iconIndex in a grid numbered from 1, left to right and top to bottom; 0
	/// or below maps to icon 1. The column count is width / IconSize, each cell steps by IconSize +
	/// 1 texels, and each cell is inset one texel. For example, width 1024 gives 10 columns, icon
	/// 13 sits at column 2, row 1, and its left edge is 195/1024. The corner order is bottom-left,
	/// top-right, bottom-right, top-left, matching the mesh's vertex order.
	/// </summary>
	public static Vector2[] GetIconUvs (int iconIndex, int width, int height)
	{
		Vector2[] uvs = new Vector2[4];
		if (iconIndex <= 0) {
			iconIndex = 1;
		}
		int columns = width / IconSize;
		int column = (iconIndex - 1) % columns;
		int row = (iconIndex - 1) / columns;
		float cellWidth = (1f + IconSize) / width;
		float cellHeight = (1f + IconSize) / height;
		float insetX = 1f / width;
		float insetY = 1f / height;
		uvs [0] = new Vector2 (column * cellWidth + insetX, 1f - (row + 1) * cellHeight + insetY);
		uvs [1] = new Vector2 ((column + 1) * cellWidth - insetX, 1f - row * cellHeight - insetY);
		uvs [2] = new Vector2 ((column + 1) * cellWidth - insetX, 1f - (row + 1) * cellHeight + insetY);
		uvs [3] = new Vector2 (column * cellWidth + insetX, 1f - row * cellHeight - insetY);
		return uvs;
	}
	
	/// <summary>
	/// Pixel size of one icon cell, used for the column count and cell step in GetIconUvs.
	/// </summary>
	private static int IconSize = 96;

	/// <summary>
	/// Collects item ids from every pool row whose level requirement is at most the player's
	/// experience level, then picks one uniformly, so an id listed in several rows has better odds.
	/// With no eligible row, Random.Range(0, 0) returns 0 and candidates[0] throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static int PickRandomItemId ()
	{
		int level = PlayerGeneralLogicV2.GetExpLevel ();
		List<int> candidates = new List<int> ();
		int index;
		for (index = 1; index < RandomPoolKeys.Length; index++) {
			if (RandomPoolLevelReqs [index] <= level) {
				candidates.Add (RandomPoolItemIds [index]);
			}
		}
		int pick = UnityEngine.Random.Range (0, candidates.Count);
		return candidates [pick];
	}

	/// <summary>
	/// Picks atlas (iconIndex - 1) / IconsPerAtlas and loads its material on first use, caching it
	/// in EquipmentFrame.IconMaterials. Atlas 0 is loaded by a name with no number suffix. It then
	/// rebases iconIndex within that atlas; with 100 icons per atlas, for example, icon 250 becomes
	/// local icon 50 of atlas 2. A negative atlas keeps the current material and index.
	/// </summary>
	public static void ApplyEquipmentIcon (Transform target, int iconIndex)
	{
		int atlas = (iconIndex - 1) / EquipmentFrame.IconsPerAtlas;
		if (atlas >= 0) {
			if (!(EquipmentFrame.IconMaterials.ContainsKey (atlas))) {
				EquipmentFrame.IconMaterials.Add (atlas, AssetBundleDataV2.LoadAsset ("MenusV2/Equipment/AllEquipmentIcons/AllEquipmentIcons" + (atlas <= 0 ? string.Empty : atlas.ToString ())) as Material);
			}
			target.renderer.material = EquipmentFrame.IconMaterials [atlas];
			iconIndex -= atlas * EquipmentFrame.IconsPerAtlas;
		}
		int width = target.renderer.material.mainTexture.width;
		int height = target.renderer.material.mainTexture.height;
		((MeshFilter)target.GetComponent (typeof(MeshFilter))).mesh.uv = GetIconUvs (iconIndex, width, height);
	}

	/// <summary>
	/// Maps each of nine kind strings to localized text through fixed text ids. Any other string,
	/// including null, throws.
	/// </summary>
	public static string LocalizeSkillKind (string kind)
	{
		string text = string.Empty;
		string current = kind;
		if (current == "autogun") {
			text = LocalizationGeneralLogicData.GetText (13046);
		} else {
			if (current == "near") {
				text = LocalizationGeneralLogicData.GetText (13047);
			} else {
				if (current == "pistol") {
					text = LocalizationGeneralLogicData.GetText (13048);
				} else {
					if (current == "place") {
						text = LocalizationGeneralLogicData.GetText (13049);
					} else {
						if (current == "rpg") {
							text = LocalizationGeneralLogicData.GetText (13050);
						} else {
							if (current == "shotgun") {
								text = LocalizationGeneralLogicData.GetText (13051);
							} else {
								if (current == "sniper") {
									text = LocalizationGeneralLogicData.GetText (13052);
								} else {
									if (current == "special") {
										text = LocalizationGeneralLogicData.GetText (13053);
									} else {
										if (current == "throw") {
											text = LocalizationGeneralLogicData.GetText (13054);
										} else {
											throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
										}
									}
								}
							}
						}
					}
				}
			}
		}
		return text;
	}
	
	/// <summary>
	/// Filled from PowerUpHintData, with index 0 unused.
	/// </summary>
	public static int[] RandomPoolKeys;
	
	public static int[] RandomPoolLevelReqs;
	
	public static int[] RandomPoolItemIds;

	/// <summary>
	/// Maps each source id to every result id it evolves into; ResolveFinalRarities rebuilds it.
	/// </summary>
	private static Dictionary<int, List<int>> EvolveChildren;
	
	/// <summary>
	/// Memo of GetFinalRarity results, reset on each ResolveFinalRarities call so values from an
	/// earlier load are not reused.
	/// </summary>
	private static Dictionary<int, int> FinalRarityCache;
}
