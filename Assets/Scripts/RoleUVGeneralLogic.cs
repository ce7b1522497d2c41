/*
 * Keeps static per-role lookup tables for a skinned player mesh whose UVs are laid out in numbered
 * slots of four vertices each, and rewrites those UVs to show costume and weapon texture regions.
 * Initialize must run first: it reads tab-separated mapping text assets into per-slot buckets and
 * fills hard-coded tables of weapon slot numbers and slot category sets for each of the three role
 * kinds. The role-specific getters turn a role into prefab paths, asset folders and slot numbers,
 * throwing for any other role. The Apply methods take UV coordinates from a RoleTexture, copy them
 * into the UV array starting at index (slot - 1) * 4, then assign the array back to the mesh.
 */
using UnityEngine;
using System.Collections.Generic;
using Boo.Lang.Runtime;

/// <summary>
/// Every field and method is static, so all callers share one set of tables.
/// </summary>
[System.Serializable]
public class RoleUVGeneralLogic
{
	/// <summary>
	/// Category keys into each role's inner CategoryIdSets dictionary; the values 0 to 5 select the
	/// sets returned by the GetCategory getters near the end of the class.
	/// </summary>
	private static int RIFLE_INDEX = 0;
	private static int PISTOL_INDEX = 1;
	private static int ROCKET_LAUNCHER_INDEX = 2;
	private static int NORMAL_HAND_INDEX = 3;
	private static int SHOTGUN_INDEX = 4;
	private static int SPRAY_INDEX = 5;
	
	/// <summary>
	/// Role kind to a list indexed by the first column of the UVMapping asset, each entry holding
	/// every row with that index; filled by readFromFile.
	/// </summary>
	static public System.Collections.Generic.Dictionary<int,System.Collections.Generic.List<System.Collections.Generic.List<RoleUVMetaData>> > UVMetaDataByRole;
	/// <summary>
	/// Same shape for the WeaponUVMapping asset, but indexed by its second column.
	/// </summary>
	static public System.Collections.Generic.Dictionary<int,System.Collections.Generic.List<System.Collections.Generic.List<RoleWeaponUVMetaData>> > WeaponUVMetaDataByRole;
	/// <summary>
	/// Role kind to weapon base type name to a 1-based UV slot number; pistol_1 and pistol_2 share
	/// one slot in every role.
	/// </summary>
	static public System.Collections.Generic.Dictionary<int,System.Collections.Generic.Dictionary<string,int>> WeaponIdsByName;
	/// <summary>
	/// Role kind to category key to slot numbers; for each role the six sets together hold every
	/// slot from 1 to GetUVSlotCount exactly once.
	/// </summary>
	static public System.Collections.Generic.Dictionary<int,System.Collections.Generic.Dictionary<int,System.Collections.Generic.HashSet<int>>> CategoryIdSets;
	/// <summary>
	/// Replaces each weapon entry of 0 in the array CreateRoleTexture passes to RoleTexture.
	/// </summary>
	public static int UnmappedUVIndex = -1;
	/// <summary>
	/// Both loaders must finish before any getter or Apply method reads the static tables, which
	/// are null until then. Calling it again builds fresh dictionaries rather than adding to the
	/// old ones.
	/// </summary>
	static public void Initialize()
	{
		RoleUVGeneralLogic.LoadMetaDataTables ();
		RoleUVGeneralLogic.LoadWeaponTables ();
	}
	
	/// <summary>
	/// A missing or non-text asset makes a reader throw when it reads the text, leaving the tables
	/// partly built.
	/// </summary>
	public static void LoadMetaDataTables ()
	{
		RoleUVGeneralLogic.UVMetaDataByRole = new System.Collections.Generic.Dictionary<int,System.Collections.Generic.List<System.Collections.Generic.List<RoleUVMetaData>>>();
		RoleUVGeneralLogic.UVMetaDataByRole.Add(RoleGeneralLogicData.RoleKindOne, RoleUVGeneralLogic.readFromFile(RoleGeneralLogicData.RoleKindOne));
		RoleUVGeneralLogic.UVMetaDataByRole.Add(RoleGeneralLogicData.RoleKindTwo, RoleUVGeneralLogic.readFromFile(RoleGeneralLogicData.RoleKindTwo));
		RoleUVGeneralLogic.UVMetaDataByRole.Add(RoleGeneralLogicData.RoleKindThree, RoleUVGeneralLogic.readFromFile(RoleGeneralLogicData.RoleKindThree));
		RoleUVGeneralLogic.WeaponUVMetaDataByRole = new System.Collections.Generic.Dictionary<int,System.Collections.Generic.List<System.Collections.Generic.List<RoleWeaponUVMetaData>>>();
		RoleUVGeneralLogic.WeaponUVMetaDataByRole.Add(RoleGeneralLogicData.RoleKindOne, RoleUVGeneralLogic.readWeaponFromFile(RoleGeneralLogicData.RoleKindOne));
		RoleUVGeneralLogic.WeaponUVMetaDataByRole.Add(RoleGeneralLogicData.RoleKindTwo, RoleUVGeneralLogic.readWeaponFromFile(RoleGeneralLogicData.RoleKindTwo));
		RoleUVGeneralLogic.WeaponUVMetaDataByRole.Add(RoleGeneralLogicData.RoleKindThree, RoleUVGeneralLogic.readWeaponFromFile(RoleGeneralLogicData.RoleKindThree));
	}
	
	/// <summary>
	/// Parses one role's UVMapping asset, a tab-separated table whose first line is a header, into
	/// buckets keyed by each row's first column.
	/// </summary>
	private static System.Collections.Generic.List<System.Collections.Generic.List<RoleUVMetaData>> readFromFile (int roleId)
	{
		System.Collections.Generic.List<System.Collections.Generic.List<RoleUVMetaData>> result = new System.Collections.Generic.List<System.Collections.Generic.List<RoleUVMetaData>>();
		// One bucket per index from 0 to the slot count; role kind one (47 slots) gets 48 buckets,
		// indices 0 to 47.
		for (int i = 0; i < RoleUVGeneralLogic.GetUVSlotCount(roleId) + 1 ; ++i) result.Add( new System.Collections.Generic.List<RoleUVMetaData>());
		
		TextAsset text = AssetBundleDataV2.LoadAsset(RoleUVGeneralLogic.GetUVMappingPath(roleId)) as TextAsset;
		// Only the first character of each token is used as the separator.
		string[] lines = text.text.Split(new char[]{GlobalVars.NewlineToken[0]});
		// Starting at 1 skips the header row; the loop still reaches the last line.
		int length = lines.Length - 1;
		for (int i = 1; i <= length; ++i)
		{
			string[] cells = lines[i].Split(new char[]{GlobalVars.TabToken[0]});
			// Blank lines, including one after a trailing newline, have an empty first cell and
			// are skipped.
			if (cells.Length < 1 || cells[0].Length < 1) continue;
			
			// Rows with fewer than four cells are dropped without error and cells past the fourth
			// are ignored; a non-numeric first or third cell makes Int32.Parse throw.
			if (cells.Length >= 4)
			{
				RoleUVMetaData metaData = new RoleUVMetaData(System.Int32.Parse(cells[0]),
				                                             cells[1],
				                                            System.Int32.Parse(cells[2]),
				                                             cells[3]);
				
				// An index outside 0 to the slot count throws ArgumentOutOfRangeException and
				// aborts the whole load.
				result[metaData.MayaIndex()].Add(metaData);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Same parsing as readFromFile for the WeaponUVMapping asset, but rows need three cells:
	/// weapon id, slot index and texture path.
	/// </summary>
	private static System.Collections.Generic.List<System.Collections.Generic.List<RoleWeaponUVMetaData>> readWeaponFromFile (int roleId)
	{
		System.Collections.Generic.List<System.Collections.Generic.List<RoleWeaponUVMetaData>> result = new System.Collections.Generic.List<System.Collections.Generic.List<RoleWeaponUVMetaData>>();
		for (int i = 0; i < RoleUVGeneralLogic.GetUVSlotCount(roleId) + 1 ; ++i) result.Add( new System.Collections.Generic.List<RoleWeaponUVMetaData>());
		
		TextAsset text = AssetBundleDataV2.LoadAsset(RoleUVGeneralLogic.GetWeaponUVMappingPath(roleId)) as TextAsset;
		string[] lines = text.text.Split(new char[]{GlobalVars.NewlineToken[0]});
		int length = lines.Length - 1;
		for (int i = 1; i <= length; ++i)
		{
			string[] cells = lines[i].Split(new char[]{GlobalVars.TabToken[0]});
			if (cells.Length < 1 || cells[0].Length < 1) continue;
			
			if (cells.Length >= 3)
			{
				RoleWeaponUVMetaData metaData = new RoleWeaponUVMetaData(System.Int32.Parse(cells[0]),
				                                                        System.Int32.Parse(cells[1]),
				                                                        cells[2]);
				
				// Bucketing uses the second column here, not the weapon id in the first.
				result[metaData.MayaIndex()].Add(metaData);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Maps a role kind to a prefab path; any other value throws, as do the other per-role getters
	/// below.
	/// </summary>
	public static string GetPlayerPrefabPath (int realRoleId)
	{
		string result = null;
		if (realRoleId == RoleGeneralLogicData.RoleKindOne)
			result = "Player/Player_AllInOne_V2";
		else if (realRoleId == RoleGeneralLogicData.RoleKindTwo)
			result = "Player/Player_2";
		else if (realRoleId == RoleGeneralLogicData.RoleKindThree)
			result = "Player/Player_3";
		else
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		return result;
	}
	
	/// <summary>
	/// Folder holding both mapping assets; GetUVMappingPath appends a file name, so role kind one
	/// gives Player/DummyResize/UVMapping.
	/// </summary>
	public static string GetDummyResizeFolder (int realRoleId)
	{
		string result = null;
		if (realRoleId == RoleGeneralLogicData.RoleKindOne)
			result = "Player/DummyResize/";
		else if (realRoleId == RoleGeneralLogicData.RoleKindTwo)
			result = "Player/DummyResize2/";
		else if (realRoleId == RoleGeneralLogicData.RoleKindThree)
			result = "Player/DummyResize3/";
		else
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		return result;
	}
	
	/// <summary>
	/// Number of four-vertex UV slots on the role's mesh; it sizes the reader buckets and bounds
	/// the loop in ApplyRoleTexture, so the mesh must have at least four times this many UVs.
	/// </summary>
	public static int GetUVSlotCount (int realRoleId)
	{
		int result = 0;
		if (realRoleId == RoleGeneralLogicData.RoleKindOne)
			result = 47;
		else if (realRoleId == RoleGeneralLogicData.RoleKindTwo)
			result = 45;
		else if (realRoleId == RoleGeneralLogicData.RoleKindThree)
			result = 52;
		else
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		return result;
	}
	
	/// <summary>
	/// 1-based slot that ApplyWeaponUV fills when the texture has a second-hand entry for the
	/// weapon; each value lies in that role's ROCKET_LAUNCHER_INDEX category set.
	/// </summary>
	public static int GetSecondHandSlot (int realRoleId)
	{
		int result = 0;
		if (realRoleId == RoleGeneralLogicData.RoleKindOne)
			result = 45;
		else if (realRoleId == RoleGeneralLogicData.RoleKindTwo)
			result = 43;
		else if (realRoleId == RoleGeneralLogicData.RoleKindThree)
			result = 50;
		else
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		return result;
	}

	/// <summary>
	/// 1-based slot written for rpg_1 weapons; each value is one above that role's rpg_1 slot in
	/// WeaponIdsByName (9 and 10, 10 and 11, 14 and 15).
	/// </summary>
	public static int GetRpgArrowSlot (int realRoleId)
	{
		int result = 0;
		if (realRoleId == RoleGeneralLogicData.RoleKindOne)
			result = 10;
		else if (realRoleId == RoleGeneralLogicData.RoleKindTwo)
			result = 11;
		else if (realRoleId == RoleGeneralLogicData.RoleKindThree)
			result = 15;
		else
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

		return result;
	}

	/// <summary>
	/// Each value equals the single slot in that role's SPRAY_INDEX category set.
	/// </summary>
	public static int GetExtraSlot (int realRoleId)
	{
		int result = 0;
		if (realRoleId == RoleGeneralLogicData.RoleKindOne)
			result = 30;
		else if (realRoleId == RoleGeneralLogicData.RoleKindTwo)
			result = 33;
		else if (realRoleId == RoleGeneralLogicData.RoleKindThree)
			result = 34;
		else
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

		return result;
	}
	/// <summary>
	/// Hard-codes, for each role kind, base type name to slot and the six slot category sets.
	/// </summary>
	static public  void LoadWeaponTables ()
	{
		RoleUVGeneralLogic.WeaponIdsByName = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, int>>();
		// Slot numbers are 1-based; ApplyWeaponUV turns slot n into UV indices (n - 1) * 4 to (n -
		// 1) * 4 + 3, so rpg_1 here (9) covers UVs 32 to 35.
		System.Collections.Generic.Dictionary<string, int> marineMap = new System.Collections.Generic.Dictionary<string, int>();
		marineMap.Add("pistol_1", 11);
		marineMap.Add("pistol_2", 11);
		marineMap.Add("shotgun_1", 42);
		marineMap.Add("near_1", 8);
		marineMap.Add("near_2", 39);
		marineMap.Add("sniper_1", 40);
		marineMap.Add("autogun_1", 41);
		marineMap.Add("autogun_2", 38);
		marineMap.Add("rpg_1", 9);
		marineMap.Add("throw_1", 13);
		marineMap.Add("spray_1", 12);
		RoleUVGeneralLogic.WeaponIdsByName.Add(RoleGeneralLogicData.RoleKindOne,marineMap);
		System.Collections.Generic.Dictionary<string, int> cowboyMap = new System.Collections.Generic.Dictionary<string, int>();
		cowboyMap.Add("pistol_1", 12);
		cowboyMap.Add("pistol_2", 12);
		cowboyMap.Add("shotgun_1", 40);
		cowboyMap.Add("near_1", 9);
		cowboyMap.Add("near_2", 37);
		cowboyMap.Add("sniper_1", 38);
		cowboyMap.Add("autogun_1", 39);
		cowboyMap.Add("autogun_2", 36);
		cowboyMap.Add("rpg_1", 10);
		cowboyMap.Add("throw_1", 14);
		cowboyMap.Add("spray_1", 13);
		RoleUVGeneralLogic.WeaponIdsByName.Add(RoleGeneralLogicData.RoleKindTwo,cowboyMap);
		System.Collections.Generic.Dictionary<string, int> professionalMap = new System.Collections.Generic.Dictionary<string, int>();
		professionalMap.Add("pistol_1", 16);
		professionalMap.Add("pistol_2", 16);
		professionalMap.Add("shotgun_1", 47);
		professionalMap.Add("near_1", 13);
		professionalMap.Add("near_2", 44);
		professionalMap.Add("sniper_1", 45);
		professionalMap.Add("autogun_1", 46);
		professionalMap.Add("autogun_2", 43);
		professionalMap.Add("rpg_1", 14);
		professionalMap.Add("throw_1", 18);
		professionalMap.Add("spray_1", 17);
		RoleUVGeneralLogic.WeaponIdsByName.Add(RoleGeneralLogicData.RoleKindThree,professionalMap);
		
		
		// Each role's sets are built inside a one-entry outer dictionary and then copied by
		// reference into CategoryIdSets; the outer dictionaries are not kept.
		System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.HashSet<int>>> weaponUVButtonIndicesMarine = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.HashSet<int>>> ();
		System.Collections.Generic.Dictionary<int, System.Collections.Generic.HashSet<int>> marineGripIndices = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.HashSet<int>> ();
		// The six sets for this role split slots 1 to 47 with no overlap; the two other roles do
		// the same for 45 and 52 slots.
		marineGripIndices.Add (RIFLE_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {1, 14, 16, 31, 33, 34, 35, 36, 47}));
		marineGripIndices.Add (PISTOL_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {2, 4, 5, 26, 27, 28, 44}));
		marineGripIndices.Add (ROCKET_LAUNCHER_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {3, 6, 7, 15, 37, 43, 45}));
		marineGripIndices.Add (NORMAL_HAND_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {8, 9, 10, 11, 12, 13, 38, 39, 40, 41, 42}));
		marineGripIndices.Add (SHOTGUN_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {17, 18, 19, 20, 21, 22, 23, 24, 25, 29, 46, 32}));
		marineGripIndices.Add (SPRAY_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {30}));
		weaponUVButtonIndicesMarine.Add (RoleGeneralLogicData.RoleKindOne, marineGripIndices);
		
		System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.HashSet<int>>> weaponUVButtonIndicesCowboy = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.HashSet<int>>> ();
		System.Collections.Generic.Dictionary<int, System.Collections.Generic.HashSet<int>> cowboyGripIndices = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.HashSet<int>> ();
		cowboyGripIndices.Add (RIFLE_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {1, 2, 15, 17, 18, 19, 45}));
		cowboyGripIndices.Add (PISTOL_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {3, 5, 6, 29, 30, 31, 42}));
		cowboyGripIndices.Add (ROCKET_LAUNCHER_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {4, 7, 8, 16, 35, 41, 43}));
		cowboyGripIndices.Add (NORMAL_HAND_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {9, 10, 11, 12, 13, 14, 36, 37, 38, 39, 40}));
		cowboyGripIndices.Add (SHOTGUN_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {20, 21, 22, 23, 24, 25, 26, 27, 28, 32, 44, 34}));
		cowboyGripIndices.Add (SPRAY_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {33}));
		weaponUVButtonIndicesCowboy.Add (RoleGeneralLogicData.RoleKindTwo, cowboyGripIndices);
		
		System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.HashSet<int>>> weaponUVButtonIndicesProfessional = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.HashSet<int>>> ();
		System.Collections.Generic.Dictionary<int, System.Collections.Generic.HashSet<int>> professionalGripIndices = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.HashSet<int>> ();
		professionalGripIndices.Add (RIFLE_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {1, 2, 3, 4, 5, 6, 19, 37, 38, 39, 40, 41, 42, 52}));
		professionalGripIndices.Add (PISTOL_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {7, 9, 10, 30, 31, 32, 49}));
		professionalGripIndices.Add (ROCKET_LAUNCHER_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {8, 11, 12, 20, 36, 48, 50}));
		professionalGripIndices.Add (NORMAL_HAND_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {13, 14, 15, 16, 17, 18, 43, 44, 45, 46, 47}));
		professionalGripIndices.Add (SHOTGUN_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {21, 22, 23, 24, 25, 26, 27, 28, 29, 33, 51, 35}));
		professionalGripIndices.Add (SPRAY_INDEX, new System.Collections.Generic.HashSet<int> (new int[] {34}));
		weaponUVButtonIndicesProfessional.Add (RoleGeneralLogicData.RoleKindThree, professionalGripIndices);
		
		// The HashSet objects stored here are the same ones the GetCategory getters hand out.
		RoleUVGeneralLogic.CategoryIdSets = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.HashSet<int>>> ();
		RoleUVGeneralLogic.CategoryIdSets.Add (RoleGeneralLogicData.RoleKindOne, weaponUVButtonIndicesMarine [RoleGeneralLogicData.RoleKindOne]);
		RoleUVGeneralLogic.CategoryIdSets.Add (RoleGeneralLogicData.RoleKindTwo, weaponUVButtonIndicesCowboy [RoleGeneralLogicData.RoleKindTwo]);
		RoleUVGeneralLogic.CategoryIdSets.Add (RoleGeneralLogicData.RoleKindThree, weaponUVButtonIndicesProfessional [RoleGeneralLogicData.RoleKindThree]);
		
		
	}
	
	/// <summary>
	/// Copies the weapon array, leaving the caller's untouched, and replaces each 0 with
	/// UnmappedUVIndex, so {0, 7} becomes {-1, 7}; the texture is then built from that array and
	/// the costume id.
	/// </summary>
	static public  RoleTexture CreateRoleTexture (int roleId, int[] currentWeapons, int costumeId, bool isMySelf, bool showWeapon)
	{
		int[] _costumes = new int[currentWeapons.Length];
		for (int i = 0; i < currentWeapons.Length; ++ i) 
			if (currentWeapons[i] == 0) _costumes[i] = UnmappedUVIndex;
		else _costumes[i] = currentWeapons[i];
		return new RoleTexture(roleId, _costumes, costumeId);
	}
	/// <summary>
	/// Sets the skin material's main texture, then overwrites the skin mesh UVs slot by slot with
	/// the first UV set the texture reports for each slot.
	/// </summary>
	static public  void ApplyRoleTexture (int roleId, RoleTexture roleTexture, GameObject player)
	{
		player.transform.Find("Player_Skin").renderer.material.mainTexture = roleTexture.GetTexture ();
		System.Collections.Generic.List<Vector2[]>[] bodyUVs = roleTexture.GetUvList ();
		// Mesh.uv returns a copy, so changes take effect only once the array is assigned back
		// after the loop.
		Vector2[] originalBodyUvs = (player.transform.Find("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh.uv;
		// bodyUVs is read from index 1 to match 1-based slots: slot i + 1 fills UVs i * 4 to i * 4
		// + 3, so bodyUVs needs at least slot count + 1 entries.
		for (int i = 0; i < GetUVSlotCount(roleId); ++ i)
		{
			// Null or empty slot entries keep the mesh's existing UVs; only entry 0 of a non-empty
			// list is used.
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(bodyUVs[i + 1], null))
			{
				if (bodyUVs[i + 1].Count > 0)
				{
					for (int j = 0;  j < 4; ++ j) originalBodyUvs[i * 4 + j] = bodyUVs[i + 1][0][j];
				}
			}
		}
		(player.transform.Find ("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh.uv = originalBodyUvs;

	}
	/// <summary>
	/// Returns the 1-based slot for a base type name; an unknown role or name throws
	/// KeyNotFoundException from the dictionary, and a stored 0 would throw the state exception,
	/// though no entry set in LoadWeaponTables is 0.
	/// </summary>
	static public int GetWeaponId(int roleId, string baseType)
	{
		if(RoleUVGeneralLogic.WeaponIdsByName[roleId][baseType] != 0)
			return RoleUVGeneralLogic.WeaponIdsByName[roleId][baseType];
		else
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	/// <summary>
	/// Writes up to three four-vertex UV blocks for one weapon: its own slot, the second-hand slot
	/// when present, and the rocket slot for rpg_1. For role kind one with an rpg_1 weapon, slot 9
	/// gives UVs 32 to 35 and slot 10 gives 36 to 39.
	/// </summary>
	static public  void ApplyWeaponUV (int roleId, int weaponIndex, GameObject player, RoleTexture roleTexture)
	{
		// Works on a copy of the mesh UVs; the final assignment commits all the writes at once.
		Vector2[] curUV = (player.transform.Find("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh.uv;
		for (int j = 0; j < 4; ++ j)
			curUV[( GetWeaponId (roleId, WeaponGeneralLogicV2.weaponIdToBaseType[weaponIndex]) - 1) * 4 + j] = roleTexture.WEAPON_TEXTURE_UV[weaponIndex][j];

		
		// Weapons without a second-hand entry leave that slot's existing UVs in place.
		if (roleTexture.SECOND_WEAPON_HAND_TEXTURE_UV.ContainsKey(weaponIndex))
		{
			for (int j = 0; j < 4; ++ j)
				curUV[ (GetSecondHandSlot(roleId) - 1) * 4 + j] = roleTexture.SECOND_WEAPON_HAND_TEXTURE_UV[weaponIndex][j];
		}
		
		// The base type string must match the rpg_1 key exactly, as in WeaponIdsByName.
		if (WeaponGeneralLogicV2.weaponIdToBaseType[weaponIndex] == "rpg_1")
		{
			for (int j = 0; j < 4; ++ j)
				curUV[ (GetRpgArrowSlot(roleId) - 1) * 4 + j] = roleTexture.RPG_ARROW_TEXTURE_UV[weaponIndex][j];
		}
		
		(player.transform.Find("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh.uv = curUV;
	}
	
	
	
	/// <summary>
	/// Throws for unknown roles through GetDummyResizeFolder.
	/// </summary>
	public static string GetUVMappingPath (int roleId)
	{
		return RoleUVGeneralLogic.GetDummyResizeFolder(roleId) +  "UVMapping";
	}
	public static string GetWeaponUVMappingPath (int roleId)
	{
		return RoleUVGeneralLogic.GetDummyResizeFolder(roleId) + "WeaponUVMapping";
	}
	
	/// <summary>
	/// Returns the stored set itself, so a caller's changes alter the shared table for every later
	/// call; the other category getters below behave the same and differ only in the key.
	/// </summary>
	public static System.Collections.Generic.HashSet<int> GetDefaultCategoryIds (int roleId)
	{
		return RoleUVGeneralLogic.CategoryIdSets[roleId][RoleUVGeneralLogic.RIFLE_INDEX];
	}
	public static System.Collections.Generic.HashSet<int> GetCategoryOneIds (int roleId)
	{
		return RoleUVGeneralLogic.CategoryIdSets[roleId][RoleUVGeneralLogic.PISTOL_INDEX];
	}
	public static System.Collections.Generic.HashSet<int> GetCategoryTwoIds (int roleId)
	{
		return RoleUVGeneralLogic.CategoryIdSets[roleId][RoleUVGeneralLogic.ROCKET_LAUNCHER_INDEX];
	}
	public static System.Collections.Generic.HashSet<int> GetCategoryThreeIds (int roleId)
	{
		return RoleUVGeneralLogic.CategoryIdSets[roleId][RoleUVGeneralLogic.NORMAL_HAND_INDEX];
	}
	public static System.Collections.Generic.HashSet<int> GetCategoryFourIds (int roleId)
	{
		return RoleUVGeneralLogic.CategoryIdSets[roleId][RoleUVGeneralLogic.SHOTGUN_INDEX];
	}
	public static System.Collections.Generic.HashSet<int> GetCategoryFiveIds (int roleId)
	{
		return RoleUVGeneralLogic.CategoryIdSets[roleId][RoleUVGeneralLogic.SPRAY_INDEX];
	}

	/// <summary>
	/// Same as GetWeaponId after mapping the weapon id to its base type name, so the result is a
	/// 1-based slot number.
	/// </summary>
	public static int GetWeaponIdForSlot(int roleId, int weaponId){
		return RoleUVGeneralLogic.GetWeaponId (roleId, WeaponGeneralLogicV2.weaponIdToBaseType [weaponId]);
	}
	
}


/// <summary>
/// One row of a UVMapping asset: slot index, weapon base type, costume id and texture path, all
/// fixed at construction.
/// </summary>
[System.Serializable]
public class RoleUVMetaData
{
	public RoleUVMetaData (int mayaIndex, string weaponBaseType, int costumeID, string texturePath)
	{
		_mayaIndex = mayaIndex;
		_weaponBaseType = weaponBaseType;
		_costumeID = costumeID;
		_texturePath = texturePath;
	}
	
	public virtual int MayaIndex ()
	{
		return _mayaIndex;
	}

	public virtual string WeaponBaseType ()
	{
		return _weaponBaseType;
	}

	public virtual int CostumeId ()
	{
		return _costumeID;
	}

	public virtual string TexturePath ()
	{
		return _texturePath;
	}
	
	private int _mayaIndex;
	private string _weaponBaseType;
	private int _costumeID;
	private string _texturePath;
}

/// <summary>
/// One row of a WeaponUVMapping asset; MayaIndex is the bucket index readWeaponFromFile uses.
/// </summary>
[System.Serializable]
public class RoleWeaponUVMetaData
{
	public RoleWeaponUVMetaData (int weaponID, int mayaIndex, string texturePath)
	{
		_weaponID = weaponID;
		_mayaIndex = mayaIndex;
		_texturePath = texturePath;
	}
	
	public virtual int WeaponId ()
	{
		return _weaponID;
	}

	public virtual int MayaIndex ()
	{
		return _mayaIndex;
	}

	public virtual string TexturePath ()
	{
		return _texturePath;
	}
	
	private int _weaponID;
	private int _mayaIndex;
	private string _texturePath;
}
