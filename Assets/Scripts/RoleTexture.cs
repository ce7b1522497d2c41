/*
 * Builds one packed texture atlas for a role out of many separate part textures and records where
 * each part landed as four-corner UV quads. The constructor looks up per-role slot data from
 * RoleUVGeneralLogic and walks slot numbers 1 through the slot count. For each slot it picks
 * metadata entries according to which category set the slot belongs to, matching weapon tags and
 * the costume index. Each pick goes through LoadTextureAndUV, which loads a texture and appends a
 * zeroed quad to that slot's UV list. After PackTextures runs, the packed rects are written back
 * into the quads in the order the textures were added, and selected quads are copied into
 * per-weapon dictionaries and PlayerData eye arrays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
#pragma warning disable 0108
/// <summary>
/// All work is done in the constructor, so an instance is complete once built; the atlas it creates
/// stays alive until DestroyTexture is called.
/// </summary>
[Serializable]
public class RoleTexture 
{
    [NonSerialized]
    private static Int32 TEXTURE_SIZE = 1024;
    [NonSerialized]
    private static Int32 TEXTURE_PADDING = 2;
    
    /// <summary>
    /// Indexed first by slot number, then by entry; the constructor reads slots 1 through
    /// _UVInMayaNumber.
    /// </summary>
    private List<List<RoleUVMetaData>> _UVMap;
    private List<List<RoleWeaponUVMetaData>> _WeaponUVMap;
	/// <summary>
	/// Number of slots; _uvList gets one extra element so slots can be indexed directly by their
	/// 1-based number, and element 0 stays an empty list.
	/// </summary>
	private Int32 _UVInMayaNumber;

	/// <summary>
	/// The six category sets are tested in a fixed order: nothing, weapon+costume, weapon hand,
	/// weapon, costume, face; the first set containing a slot decides how it is filled.
	/// </summary>
	private HashSet<Int32> _NothingRelatedGroup;
	private HashSet<Int32> _WeaponCostumeRelatedGroup;
    private HashSet<Int32> _WeaponHandRelatedGroup;
    private HashSet<Int32> _WeaponRelatedGroup;
	private HashSet<Int32> _CostumeRelatedGroup;
	private HashSet<Int32> _FaceRelatedGroup;

    /// <summary>
    /// Slot numbers that route matches into the second-hand, RPG-arrow and face outputs.
    /// </summary>
    private Int32 _SecondWeaponHandTextureID;
    private Int32 _RPGArrowTextureID;
	private Int32 _FaceTextureID;

	private String _TextureResourcePath;

	/// <summary>
	/// The packed atlas; its format and size are fixed at construction.
	/// </summary>
	private Texture2D _texture;
    /// <summary>
    /// Per slot, one four-corner quad for each texture loaded into that slot; PackTextures fills
    /// these in after loading.
    /// </summary>
    private List<Vector2[]>[] _uvList;
    /// <summary>
    /// Every loaded texture in load order; this order must match a slot-by-slot walk of _uvList,
    /// because the packed rects come back in input order.
    /// </summary>
    private List<Texture2D> _textureList;

    /// <summary>
    /// Keyed by weapon id; when several recorded quads share a weapon id, only the first one
    /// recorded is kept.
    /// </summary>
    public Dictionary<Int32, Vector2[]> WEAPON_TEXTURE_UV;     /// UV List 中大分類不一定要跟當初Raw1200不一定相同
    /// <summary>
    /// Flat triples of (slot number, weapon id, index of the quad in that slot's list); every
    /// TEMP_INFO list below uses the same layout.
    /// </summary>
    public List<Int32> WEAPON_TEXTURE_TEMP_INFO;
    public Dictionary<Int32, Vector2[]> SECOND_WEAPON_HAND_TEXTURE_UV;     /// UV List 中大分類不一定要跟當初Raw1200不一定相同
    public List<Int32> SECOND_WEAPON_HAND_TEXTURE_TEMP_INFO;
    public Dictionary<Int32, Vector2[]> RPG_ARROW_TEXTURE_UV;
    public List<Int32> RPG_ARROW_TEXTURE_TEMP_INFO;       
    public Dictionary<Int32, Vector2[]> AUTOGUN_SECOND_TEXTURE_UV;
    public List<Int32> AUTOGUN_SECOND_TEXTURE_TEMP_INFO;
    public Dictionary<Int32, Vector2[]> ZIGZAW_SECOND_TEXTURE_UV;
    public List<Int32> ZIGZAW_SECOND_TEXTURE_TEMP_INFO;


    /// <summary>
    /// Filled only when the face slot holds more than seven quads.
    /// </summary>
    public Vector2[] PLAYER_SNIPER_FACE_UV_LIST;            /// 雙UV, 舊式狙擊的臉只有一個三角形所以要成串起來

    /// <summary>
    /// roleIndex selects all per-role tables, weaponTagList holds weapon ids (entries equal to
    /// UnmappedUVIndex are skipped), and costumeIndex filters costume-dependent entries.
    /// </summary>
    public RoleTexture(Int32 roleIndex, Int32[] weaponTagList, Int32 costumeIndex)
    {
        _textureList = new List<Texture2D>();

        WEAPON_TEXTURE_UV = new Dictionary<int, Vector2[]>();
        WEAPON_TEXTURE_TEMP_INFO = new List<int>();

        SECOND_WEAPON_HAND_TEXTURE_UV = new Dictionary<int, Vector2[]>();
        SECOND_WEAPON_HAND_TEXTURE_TEMP_INFO = new List<int>();

        RPG_ARROW_TEXTURE_UV = new Dictionary<int, Vector2[]>();
        RPG_ARROW_TEXTURE_TEMP_INFO = new List<int>();

        AUTOGUN_SECOND_TEXTURE_UV = new Dictionary<int, Vector2[]>();
        AUTOGUN_SECOND_TEXTURE_TEMP_INFO = new List<int>();

        ZIGZAW_SECOND_TEXTURE_UV = new Dictionary<int, Vector2[]>();
        ZIGZAW_SECOND_TEXTURE_TEMP_INFO = new List<int>();

        PLAYER_SNIPER_FACE_UV_LIST = new Vector2[4]; 

        _UVMap = RoleUVGeneralLogic.UVMetaDataByRole[roleIndex];
        _WeaponUVMap = RoleUVGeneralLogic.WeaponUVMetaDataByRole[roleIndex];
        _UVInMayaNumber = RoleUVGeneralLogic.GetUVSlotCount(roleIndex);

        _NothingRelatedGroup = RoleUVGeneralLogic.GetDefaultCategoryIds(roleIndex);
        _WeaponCostumeRelatedGroup = RoleUVGeneralLogic.GetCategoryOneIds(roleIndex);
        _WeaponHandRelatedGroup = RoleUVGeneralLogic.GetCategoryTwoIds(roleIndex);
        _WeaponRelatedGroup = RoleUVGeneralLogic.GetCategoryThreeIds(roleIndex);
        _CostumeRelatedGroup = RoleUVGeneralLogic.GetCategoryFourIds(roleIndex);
        _FaceRelatedGroup = RoleUVGeneralLogic.GetCategoryFiveIds(roleIndex);

        _SecondWeaponHandTextureID = RoleUVGeneralLogic.GetSecondHandSlot(roleIndex);
        _RPGArrowTextureID = RoleUVGeneralLogic.GetRpgArrowSlot(roleIndex);
        _FaceTextureID = RoleUVGeneralLogic.GetExtraSlot(roleIndex);

        _TextureResourcePath = RoleUVGeneralLogic.GetDummyResizeFolder(roleIndex);
        
        // ARGB4444 without mipmaps; PackTextures later resizes it to fit the packed content.
        _texture = new Texture2D(TEXTURE_SIZE, TEXTURE_SIZE, TextureFormat.ARGB4444, false);
        
        // Every slot list must exist before loading, since LoadTextureAndUV appends to
        // _uvList[part] directly.
        _uvList = new List<Vector2[]>[_UVInMayaNumber + 1];   
        for (var n = 0; n < _UVInMayaNumber + 1; ++n)
        {
            _uvList[n] = new List<Vector2[]>();    
        }

        Int32 i = 0;
        Int32 j = 0;
        Int32 r = 0;
        
        for (i = 1; i <= _UVInMayaNumber; ++i)                                                                            /// All Mesh Model
        {
            if (_NothingRelatedGroup.Contains(i))
            {
                for (j = 0; j < _UVMap[i].Count; ++j)                                                                           /// Nothing Related 
                {
                    // Slots in this set load every entry, whatever the weapons and costume.
                    LoadTextureAndUV(i, _UVMap[i][j]);
                }
            }
            else if (_WeaponCostumeRelatedGroup.Contains(i))
            {
                // An entry loads once for each tag whose base type matches its own and only if its
                // costume id equals costumeIndex, so two tags with the same base type load the
                // same entry twice and get two atlas rects.
                for (r = 0; r < weaponTagList.Length; ++r)                                                                             /// 流程                    
                {
                    if (weaponTagList[r] == RoleUVGeneralLogic.UnmappedUVIndex) { continue; }
                    for (j = 0; j < _UVMap[i].Count; ++j)                                                                          /// Weapon + Costume + Cap 共用UV
                    {
                        if (_UVMap[i][j].WeaponBaseType() == WeaponGeneralLogicV2.weaponIdToBaseType[weaponTagList[r]])          /// Weapon
                        {
                            if (_UVMap[i][j].CostumeId() == costumeIndex)
                            {
                                LoadTextureAndUV(i, _UVMap[i][j]);                                              /// Costume + Accessory + Cap
                            }
                        }
                    }
                }
            }
            else if (_WeaponHandRelatedGroup.Contains(i))
            {
                for (r = 0; r < weaponTagList.Length; ++r)                                                                             /// 流程                    
                {
                    if (weaponTagList[r] == RoleUVGeneralLogic.UnmappedUVIndex) { continue; }
                    for (j = 0; j < _UVMap[i].Count; ++j)                                                                          /// Weapon + Costume + Cap 共用UV
                    {
                        if (_UVMap[i][j].WeaponBaseType() == WeaponGeneralLogicV2.weaponIdToBaseType[weaponTagList[r]])          /// Weapon
                        {
                            LoadTextureAndUV(i, _UVMap[i][j]);              /// Weapon Hand                       
                            // Count - 1 is the index of the quad LoadTextureAndUV just appended,
                            // so the triple points at this texture's future rect.
                            if (i == _SecondWeaponHandTextureID)
                            {
                                SECOND_WEAPON_HAND_TEXTURE_TEMP_INFO.Add(i);
                                SECOND_WEAPON_HAND_TEXTURE_TEMP_INFO.Add(weaponTagList[r]);
                                SECOND_WEAPON_HAND_TEXTURE_TEMP_INFO.Add(_uvList[i].Count - 1);
                            }
                        }
                    }
                }
            }
            else if (_WeaponRelatedGroup.Contains(i))
            {
                for (r = 0; r < weaponTagList.Length; ++r)                                                                             /// 流程                    
                {
                    if (weaponTagList[r] == RoleUVGeneralLogic.UnmappedUVIndex) { continue; }
                    // Counts matches for this tag within this slot. For autogun_2 and near_2, the
                    // first match is recorded as the main weapon quad and later matches as second
                    // quads. For example, three matches give one main triple and two second
                    // triples, but the dictionary later keeps only the first of those two.
                    Int32 weaponCounter = 0;
                    for (j = 0; j < _WeaponUVMap[i].Count; ++j)                                                                                             /// Weapon Body, Sheilds, BodyPart, Magazine
                    {
                        if (_WeaponUVMap[i][j].WeaponId() == weaponTagList[r])          /// Weapon Body
                        {
                            LoadTextureAndUV(i, _WeaponUVMap[i][j]);
                            weaponCounter++;
                            // For rpg_1 the counter is ignored: every match in the RPG arrow slot
                            // goes to the arrow list, and matches in other slots go to the main
                            // list.
                            if (WeaponGeneralLogicV2.weaponIdToBaseType[weaponTagList[r]] == "autogun_2" && weaponCounter != 1)
                            {
                                AUTOGUN_SECOND_TEXTURE_TEMP_INFO.Add(i);
                                AUTOGUN_SECOND_TEXTURE_TEMP_INFO.Add(weaponTagList[r]);
                                AUTOGUN_SECOND_TEXTURE_TEMP_INFO.Add(_uvList[i].Count - 1);
                            }
                            else if (WeaponGeneralLogicV2.weaponIdToBaseType[weaponTagList[r]] == "near_2" && weaponCounter != 1)
                            {
                                ZIGZAW_SECOND_TEXTURE_TEMP_INFO.Add(i);
                                ZIGZAW_SECOND_TEXTURE_TEMP_INFO.Add(weaponTagList[r]);
                                ZIGZAW_SECOND_TEXTURE_TEMP_INFO.Add(_uvList[i].Count - 1);
                            }
                            else if (WeaponGeneralLogicV2.weaponIdToBaseType[weaponTagList[r]] == "rpg_1" && i == _RPGArrowTextureID)
                            {
                                RPG_ARROW_TEXTURE_TEMP_INFO.Add(i);
                                RPG_ARROW_TEXTURE_TEMP_INFO.Add(weaponTagList[r]);
                                RPG_ARROW_TEXTURE_TEMP_INFO.Add(_uvList[i].Count - 1);
                            }
                            else
                            {
                                WEAPON_TEXTURE_TEMP_INFO.Add(i);
                                WEAPON_TEXTURE_TEMP_INFO.Add(weaponTagList[r]);
                                WEAPON_TEXTURE_TEMP_INFO.Add(_uvList[i].Count - 1);
                            }
                        }
                    }
                }
            }
            else if (_CostumeRelatedGroup.Contains(i))
            {
                // Costume-only slots ignore the weapon tags entirely.
                for (j = 0; j < _UVMap[i].Count; ++j)                                                                           /// 顯示用
                {
                    if (_UVMap[i][j].CostumeId() == costumeIndex)
                    {
                        LoadTextureAndUV(i, _UVMap[i][j]);                                              /// Costume + Accessory + Cap
                    }
                }
            }
            else if (_FaceRelatedGroup.Contains(i))
            {
                for (j = 0; j < _UVMap[i].Count; ++j)
                {
                    // A base type of "-1" loads the entry unconditionally; other entries load once
                    // per matching tag, the same way as in the weapon+costume branch.
                    if (_UVMap[i][j].WeaponBaseType() == "-1")                                                          /// No Weapon
                    {
                        LoadTextureAndUV(i, _UVMap[i][j]);
                    }
                    else
                    {
                        for (r = 0; r < weaponTagList.Length; ++r)                                                                             /// 流程                    
                        {
                            if (weaponTagList[r] == RoleUVGeneralLogic.UnmappedUVIndex) { continue; }
                            if (_UVMap[i][j].WeaponBaseType() == WeaponGeneralLogicV2.weaponIdToBaseType[weaponTagList[r]])          /// Weapon
                            {
                                LoadTextureAndUV(i, _UVMap[i][j]);                                              /// Costume + Accessory + Cap
                            }
                        }
                    }
                }
            }
            else
            {
                // A slot number that is in none of the six category sets aborts construction.
                throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
            }
        }
        // PackTextures returns one rect per input texture in input order, in normalized 0..1 atlas
        // coordinates, and may scale the textures down to fit within TEXTURE_SIZE.
        Rect[] result = _texture.PackTextures(_textureList.ToArray(), TEXTURE_PADDING, TEXTURE_SIZE, false);
        // Uploads without mipmaps and drops the CPU-side copy, so pixel reads on the atlas no
        // longer work after this point.
        _texture.Apply(false, true);


        // j becomes a running index into result across all slots. It advances together with k in
        // the inner loop header, which works because textures were added slot by slot in ascending
        // order, exactly as this loop walks them.
        j = 0;
        for (i = 1; i < _UVInMayaNumber + 1; ++i)
        {
			if(_uvList[i].Count <= 0)
			{
				continue;
			}
			
			for(Int32 k = 0; k < _uvList[i].Count; ++j, ++k)
			{
#region POSITIVE_V
				// The corner order depends on the HP bar mode. With rect xMin .5, yMin 0, xMax
				// .75, yMax .25, Small gives corners 0..3 as (.5,0), (.75,0), (.5,.25), (.75,.25).
				// Large gives (.5,0), (.75,.25), (.75,0), (.5,.25). The quads are modified in
				// place.
				if(GlobalVars.RemoteHpBarMode == GlobalVars.HpBarModeSmall)
				{
					_uvList[i][k][0].x = result[j].xMin;
					_uvList[i][k][0].y = result[j].yMin;
					
					_uvList[i][k][1].x = result[j].xMax;
					_uvList[i][k][1].y = result[j].yMin;
					
					_uvList[i][k][3].x = result[j].xMax;
					_uvList[i][k][3].y = result[j].yMax;
					
					_uvList[i][k][2].x = result[j].xMin;
					_uvList[i][k][2].y = result[j].yMax;
				}
#endregion
#region NEGATIVE_V
				else if (GlobalVars.RemoteHpBarMode == GlobalVars.HpBarModeLarge)
				{
					_uvList[i][k][0].x = result[j].xMin;
					_uvList[i][k][0].y = result[j].yMin;

					_uvList[i][k][2].x = result[j].xMax;
					_uvList[i][k][2].y = result[j].yMin;
					
					_uvList[i][k][1].x = result[j].xMax;
					_uvList[i][k][1].y = result[j].yMax;

					_uvList[i][k][3].x = result[j].xMin;
					_uvList[i][k][3].y = result[j].yMax;
				}
#endregion
				else
				{
					// Any HP bar mode other than Small or Large aborts construction here, after
					// packing has already run.
					throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
				}
			}
        }

        // Each recorded quad is copied into a new four-element array, so dictionary values do not
        // share arrays with _uvList. Count / 3 walks whole triples.
        Vector2[] weaponUVCache = null;
        for (int k = 0; k < WEAPON_TEXTURE_TEMP_INFO.Count / 3; ++k)
        {
            weaponUVCache = new Vector2[4];		/// All weapon part group by MayaIndex, uvList[i] is a List Group
            Array.Copy(_uvList[WEAPON_TEXTURE_TEMP_INFO[k * 3]][WEAPON_TEXTURE_TEMP_INFO[k * 3 + 2]], 0, weaponUVCache, 0, 4);
            if (!WEAPON_TEXTURE_UV.ContainsKey(WEAPON_TEXTURE_TEMP_INFO[k * 3 + 1])) WEAPON_TEXTURE_UV.Add(WEAPON_TEXTURE_TEMP_INFO[k * 3 + 1], weaponUVCache);
        }
        for (int k = 0; k < AUTOGUN_SECOND_TEXTURE_TEMP_INFO.Count / 3; ++k)
        {
            weaponUVCache = new Vector2[4];		/// All weapon part group by MayaIndex, uvList[i] is a List Group
            Array.Copy(_uvList[AUTOGUN_SECOND_TEXTURE_TEMP_INFO[k * 3]][AUTOGUN_SECOND_TEXTURE_TEMP_INFO[k * 3 + 2]], 0, weaponUVCache, 0, 4);
            if (!AUTOGUN_SECOND_TEXTURE_UV.ContainsKey(AUTOGUN_SECOND_TEXTURE_TEMP_INFO[k * 3 + 1])) AUTOGUN_SECOND_TEXTURE_UV.Add(AUTOGUN_SECOND_TEXTURE_TEMP_INFO[k * 3 + 1], weaponUVCache);
        }
        for (int k = 0; k < ZIGZAW_SECOND_TEXTURE_TEMP_INFO.Count / 3; ++k)
        {
            weaponUVCache = new Vector2[4];		/// All weapon part group by MayaIndex, uvList[i] is a List Group
            Array.Copy(_uvList[ZIGZAW_SECOND_TEXTURE_TEMP_INFO[k * 3]][ZIGZAW_SECOND_TEXTURE_TEMP_INFO[k * 3 + 2]], 0, weaponUVCache, 0, 4);
            if (!ZIGZAW_SECOND_TEXTURE_UV.ContainsKey(ZIGZAW_SECOND_TEXTURE_TEMP_INFO[k * 3 + 1])) ZIGZAW_SECOND_TEXTURE_UV.Add(ZIGZAW_SECOND_TEXTURE_TEMP_INFO[k * 3 + 1], weaponUVCache);
        }
        for (int k = 0; k < SECOND_WEAPON_HAND_TEXTURE_TEMP_INFO.Count / 3; ++k)
        {
            weaponUVCache = new Vector2[4];		/// All weapon part group by MayaIndex, uvList[i] is a List Group
            Array.Copy(_uvList[SECOND_WEAPON_HAND_TEXTURE_TEMP_INFO[k * 3]][SECOND_WEAPON_HAND_TEXTURE_TEMP_INFO[k * 3 + 2]], 0, weaponUVCache, 0, 4);
            if (!SECOND_WEAPON_HAND_TEXTURE_UV.ContainsKey(SECOND_WEAPON_HAND_TEXTURE_TEMP_INFO[k * 3 + 1])) SECOND_WEAPON_HAND_TEXTURE_UV.Add(SECOND_WEAPON_HAND_TEXTURE_TEMP_INFO[k * 3 + 1], weaponUVCache);
        }
        for (int k = 0; k < RPG_ARROW_TEXTURE_TEMP_INFO.Count / 3; ++k)
        {
            weaponUVCache = new Vector2[4];		/// All weapon part group by MayaIndex, uvList[i] is a List Group
            Array.Copy(_uvList[RPG_ARROW_TEXTURE_TEMP_INFO[k * 3]][RPG_ARROW_TEXTURE_TEMP_INFO[k * 3 + 2]], 0, weaponUVCache, 0, 4);
            if (!RPG_ARROW_TEXTURE_UV.ContainsKey(RPG_ARROW_TEXTURE_TEMP_INFO[k * 3 + 1])) RPG_ARROW_TEXTURE_UV.Add(RPG_ARROW_TEXTURE_TEMP_INFO[k * 3 + 1], weaponUVCache);
        }

        // When the face slot holds any quads, it must hold at least seven (indices 0 to 6), or the
        // List indexer throws. The destination arrays must hold at least 4, 8, 20, 4 and 4
        // elements.
        if(_uvList[_FaceTextureID].Count > 0)
        {
            Int32 faceIndex = _FaceTextureID;
            Array.Copy(_uvList[faceIndex][2], 0, PlayerData.humanBlue_Eye, 0, 4);
            Array.Copy(_uvList[faceIndex][4], 0, PlayerData.humanYellow_Eye, 0, 4);
            // humanYellow_Eye receives quads 4 then 3, one after another; humanRobot_Eye receives
            // five quads (4, 1, 0, 4, 3) at offsets 0 through 16.
            Array.Copy(_uvList[faceIndex][3], 0, PlayerData.humanYellow_Eye, 4, 4);
            Array.Copy(_uvList[faceIndex][4], 0, PlayerData.humanRobot_Eye, 0, 4);
            Array.Copy(_uvList[faceIndex][1], 0, PlayerData.humanRobot_Eye, 4, 4);
            Array.Copy(_uvList[faceIndex][0], 0, PlayerData.humanRobot_Eye, 8, 4);
            Array.Copy(_uvList[faceIndex][4], 0, PlayerData.humanRobot_Eye, 12, 4);
            Array.Copy(_uvList[faceIndex][3], 0, PlayerData.humanRobot_Eye, 16, 4);
            Array.Copy(_uvList[faceIndex][6], 0, PlayerData.yellowTeam_Eye, 0, 4);
            Array.Copy(_uvList[faceIndex][5], 0, PlayerData.greenTeam_Eye, 0, 4);
            // Quad 7 is optional; without it PLAYER_SNIPER_FACE_UV_LIST keeps the zeroed corners
            // it got at construction.
            if (_uvList[faceIndex].Count > 7) Array.Copy(_uvList[faceIndex][7], 0, PLAYER_SNIPER_FACE_UV_LIST, 0, 4);
        }

        // Clears the list so it no longer references the source textures before unused assets are
        // unloaded; the packed pixels remain in _texture.
        _textureList.Clear();
		
        Resources.UnloadUnusedAssets();
    }
	/// <summary>
	/// Loads the texture from the role folder plus the entry's path. The 'as' cast yields null for
	/// a non-Texture2D asset. A texture and a zeroed quad are always added in lockstep, which keeps
	/// the result indices aligned with the quads.
	/// </summary>
	private void LoadTextureAndUV(Int32 part, RoleUVMetaData metadata) 				//Player Body, Arm, Chamber, Artillery
	{
		Texture2D tex = AssetBundleDataV2.LoadAsset(_TextureResourcePath + metadata.TexturePath()) as Texture2D;
		_textureList.Add(tex);
		_uvList[part].Add(new Vector2[]{Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero});
	}
	
	/// <summary>
	/// Same lockstep as the other overload, reading the path from weapon metadata instead.
	/// </summary>
	private void LoadTextureAndUV(Int32 part, RoleWeaponUVMetaData metadata) 			//for weapon and arm magazine
	{
		Texture2D tex = AssetBundleDataV2.LoadAsset(_TextureResourcePath + metadata.TexturePath()) as Texture2D;
		_textureList.Add(tex);
		_uvList[part].Add(new Vector2[]{Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero});
	}
	
	/// <summary>
	/// Returns the instance's own atlas; destroying it through DestroyTexture affects every holder
	/// of this reference.
	/// </summary>
	public virtual Texture2D GetTexture()
	{
		return _texture;
	}
	
	/// <summary>
	/// Returns the live array that the constructor filled; slots are at indices 1 to the slot
	/// count, and changes made by callers show up here.
	/// </summary>
	public virtual List<Vector2[]>[] GetUvList()
	{
		return _uvList;
	}
	
	/// <summary>
	/// Unity's Object.Destroy defers the actual destruction to the end of the frame; GetTexture
	/// still returns the same reference afterwards.
	/// </summary>
	public virtual void DestroyTexture()
	{
		UnityEngine.Object.Destroy(_texture);
	}
	
	#region Debug Only
	/// <summary>
	/// Prints each slot's quads, showing corners 0 to 3 in index order rather than by position in
	/// the atlas.
	/// </summary>
	public virtual void LogTextureList()
	{
		SuperDebug.Log(0, "Texture List BEGIN:");
		for(Int32 i = 1; i <= _UVInMayaNumber; ++i)
		{
			SuperDebug.Log(0, "MayaIndex : " + i);
			for(Int32 j = 0; j < _uvList[i].Count; ++j)
			{
				SuperDebug.Log(0, _uvList[i][j][0] + " : " + _uvList[i][j][1] + " : " + _uvList[i][j][2] + " : " + _uvList[i][j][3]);
			}
		}
		SuperDebug.Log(0, "Texture List END:");
	}
	#endregion	
	
}
