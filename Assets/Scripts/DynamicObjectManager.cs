/*
 * Spawns, stores, culls and updates a level's short-lived objects, and builds the weapon atlas
 * some of them draw from. Each spawn method loads an asset or builds a quad, constructs the object
 * (most with a new ID from GenDynObjManagerID), often sets an owner ID, and appends it to one
 * list, so objects added here sit in creation order. UpdateObjects culls marked or distant
 * objects, recounts batteries, then ticks the rest. BuildWeaponAtlas must run before any
 * atlas-backed quad is made, since CreateWeaponQuad reads the texture and both tables it fills.
 * The finders and coroutines scan that same list by class, GetLevel and matched state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Combat;

/// <summary>
/// The class is marked serializable. The two static fields below also carry NonSerialized, but
/// static fields are not instance data, so they would be left out of instance serialization either
/// way.
/// </summary>
[System.Serializable]
public class DynamicObjectManager {
    
    /// <summary>
    /// Counter behind GenDynObjManagerID. It starts at the int default of 0 and is incremented
    /// before each use, so the first generated ID carries 1 in its counter part. Nothing in this
    /// class resets or decrements it, so it keeps rising for the life of the manager, across atlas
    /// rebuilds and culls.
    /// </summary>
    private int _sequenceID;
    /// <summary>
    /// The single list of objects spawned here. Every spawner appends at the end, and the only
    /// removal in this class happens in UpdateObjects, right after Release. The finders, the spawn
    /// caps and the coroutines all depend on this append order to tell older objects (lower index)
    /// from newer ones (higher index).
    /// </summary>
    private List<BaseDynamicObject> _dynamicObjectsList;

    /// <summary>
    /// Used twice: as the width and height of the texture allocated at the start of
    /// BuildWeaponAtlas, and as the maxSize given to PackTextures. The packed atlas therefore never
    /// exceeds 1024 pixels on a side, and images that do not fit are scaled down rather than the
    /// atlas growing.
    /// </summary>
    [System.NonSerialized]
    private static int MAX_TEXTURE_SIZE = 1024;
    [System.NonSerialized]
    private static int TEXTURE_PADDING = 2;
    
    /// <summary>
    /// Stays null until BuildWeaponAtlas first runs. Each later run replaces it with a new texture,
    /// and only quads created after that run point their material at the new one; quads made
    /// earlier keep whatever texture was assigned to their material at creation time.
    /// </summary>
    private Texture2D _dynamicWeaponTexture;
    
    /// <summary>
    /// Four UV corners per weapon type ID, stored in the vertex order CreateWeaponQuad uses: 0
    /// bottom-left, 1 top-right, 2 bottom-right, 3 top-left. CreateWeaponQuad copies these values
    /// one by one into each new mesh's UV array and does not write back to the stored array.
    /// </summary>
    private Dictionary<int, Vector2[]> _dynamicWeaponTextureUV;
    /// <summary>
    /// Source image width and height in pixels per type ID, read by CreateWeaponQuad to size the
    /// quad. They are taken before packing, so they describe the loaded image, not the region it
    /// occupies in the atlas.
    /// </summary>
    private Dictionary<int, Vector2> _dynamicWeaponTextureSize;

    /// <summary>
    /// Recomputed from zero in every UpdateObjects call and read only through GetBatteryNum. Its
    /// default of 0 means GetBatteryNum returns 0 before the first update, even if batteries have
    /// already been spawned.
    /// </summary>
    private int _existBatteryNum;

    /// <summary>
    /// Allocates both atlas tables and the object list empty. The atlas texture is left null, so
    /// calling CreateWeaponQuad before BuildWeaponAtlas fails on the size lookup. No asset is
    /// loaded and no ID is generated here.
    /// </summary>
    public DynamicObjectManager() 
    {
        _dynamicWeaponTextureUV = new Dictionary<int, Vector2[]>();
        _dynamicWeaponTextureSize = new Dictionary<int, Vector2>();

        _dynamicObjectsList = new List<BaseDynamicObject>();
    }
    
    //Update
    public virtual void UpdateObjects() 
    {
        //destroy all dynamic objects not in current region
        float startX = MonoBasicLevel.levelManager.GetLeftX() - LevelConstants.ReferenceWidth;
        // The keep window is the players' span widened by ReferenceWidth on each side. For
        // example, players at x 100 and 900 with a width of 800 keep objects whose x is in [-700,
        // 1700].
        float endX = MonoBasicLevel.levelManager.GetRightX() + LevelConstants.ReferenceWidth;

        // Culling happens before ticking, so an object removed in this pass gets no Tick in the
        // same call. startX and endX are computed once before the loop. Because the bounds test
        // uses strict < and >, an object sitting exactly on startX or endX is kept; with the
        // example window [-700, 1700], x = 1700 stays and x = 1700.1 is removed unless exempt.
        for (int i = 0; i < _dynamicObjectsList.Count; i++)
        {
            // An object is removed either because it is marked for destruction, or because it is
            // outside the window and not one of the exempt thrown, battery or wingman classes.
            // Exempt objects stay however far they drift.
            if (_dynamicObjectsList[i].IsMarkedForDestroy() || (!EntityClassifier.IsOfClass(_dynamicObjectsList[i].GetClass(), EntityData.THROW_INDUCE) && !EntityClassifier.IsOfClass(_dynamicObjectsList[i].GetClass(), EntityData.THROW_GRENADE) && !EntityClassifier.IsOfClass(_dynamicObjectsList[i].GetClass(), EntityData.THROW_MINE) && !EntityClassifier.IsOfClass(_dynamicObjectsList[i].GetClass(), EntityData.THROW_BATTERY_A) && !EntityClassifier.IsOfClass(_dynamicObjectsList[i].GetClass(), EntityData.THROW_BATTERY_B) && !EntityClassifier.IsOfClass(_dynamicObjectsList[i].GetClass(), EntityData.THROW_BATTERY_C) && !EntityClassifier.IsOfClass(_dynamicObjectsList[i].GetClass(), EntityData.WINGMAN_BASE) && (_dynamicObjectsList[i].GetPosition().x < startX || _dynamicObjectsList[i].GetPosition().x > endX)))
            {
                // Release comes before RemoveAt so the object can free its resources while it is
                // still reachable. The i-- makes sure the element that shifts into slot i is
                // checked too.
                _dynamicObjectsList[i].Release();
                _dynamicObjectsList.RemoveAt(i);
                i--;
            }
        }
        // GetBatteryNum returns this value, counted after culling, until the next UpdateObjects
        // call.
        _existBatteryNum = 0;
        // This second pass runs over the list as it stands after culling, so any battery object
        // removed just above is not counted. The classes counted here are the MACHINE_BATTERY
        // classes, which differ from the THROW_BATTERY classes exempted from culling in the first
        // pass.
        for (var i = 0; i < _dynamicObjectsList.Count; i++)
        {
            // IsOfClass receives all three battery classes in one array, and the counter rises at
            // most once per object, so an object whose class matched more than one of them would
            // still add only 1.
            if (EntityClassifier.IsOfClass(_dynamicObjectsList[i].GetClass(), new int[] { EntityData.MACHINE_BATTERY_A, EntityData.MACHINE_BATTERY_B, EntityData.MACHINE_BATTERY_C }))
                _existBatteryNum++;
        }
        //and than update all remains
        for (var i = 0; i < _dynamicObjectsList.Count; i++)
        {
            // Objects tick in list order, oldest first. The loop re-reads Count on every pass, so
            // any object that a Tick appends through a spawn method during this loop is also
            // ticked before UpdateObjects returns. Objects marked for destruction during a Tick
            // stay listed and are culled at the next call.
            _dynamicObjectsList[i].Tick();
        }
    }

    /// <summary>
    /// Packs the image of every listed weapon type into one 1024x1024 atlas and records, per type
    /// ID, the pixel size and the four UV corners that CreateWeaponQuad later reads. Index i of
    /// weaTypeIDList, textList, textPosList and the packing result all refer to the same weapon, so
    /// every branch must add exactly one entry per ID. A fresh texture is allocated on every call.
    /// </summary>
    public virtual void BuildWeaponAtlas(List<int> weaTypeIDList)
    {
        // ARGB4444 is only the starting format; PackTextures below resizes and refills the
        // texture, and Compress then changes its format again.
        _dynamicWeaponTexture = new Texture2D(MAX_TEXTURE_SIZE, MAX_TEXTURE_SIZE, TextureFormat.ARGB4444, false);
        // Both tables are cleared before any image is loaded. If a load or the bar-mode check
        // fails later in this method, the old atlas data is already gone: a bar-mode failure
        // leaves the size table filled for this call's IDs but the UV table empty.
        _dynamicWeaponTextureUV.Clear();
        _dynamicWeaponTextureSize.Clear();

        // Holds one texture per loop pass, in input order, so its length always ends up equal to
        // weaTypeIDList.Count. PackTextures receives this list as an array, which is what makes
        // packing[i] describe weaTypeIDList[i].
        var textList = new List<Texture2D>();
        // Parallel to weaTypeIDList. Each entry starts as four zero vectors and is filled in only
        // after packing, once the rects are known.
        var textPosList = new List<Vector2[]>();
        // With an empty list nothing is loaded or added, yet a new texture is still allocated and
        // PackTextures is still called, with an empty array.
        for (var i = 0; i < weaTypeIDList.Count; i++)
        {
            Texture2D text = null;
            // The UV slot is added before the image is chosen, so textPosList keeps the same
            // length and order as weaTypeIDList whatever happens in the chain below.
            textPosList.Add(new Vector2[4] { Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero});
            // Every branch below compares this name with exact, case-sensitive string equality, so
            // a name not spelled exactly as listed falls through to the 1x1 placeholder at the end
            // of the chain instead of failing.
            string weaponName = WeaponGeneralLogicV2.ItemNames[weaTypeIDList[i]];
            // Each listed name loads one image from the SingleDynamicObj folder. Names that other
            // methods here build from their own prefabs, such as bomb_elect_1, rpg_arrow_1 and
            // rpg_arrow_3, have no branch and get the placeholder. If LoadAsset returns null or a
            // non-texture, the as cast leaves text null and the text.width read further down
            // throws.
            if (weaponName == "bomb_1")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/021") as Texture2D;
            else if (weaponName == "bomb_2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/022") as Texture2D;
            else if (weaponName == "bomb_3")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/023") as Texture2D;
            else if (weaponName == "bomb_4")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/024") as Texture2D;
            else if (weaponName == "bomb_heal_1")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/029") as Texture2D;
            else if (weaponName == "bomb_heal_2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/030") as Texture2D;
            else if (weaponName == "bomb_heal_3")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/234") as Texture2D;
            else if (weaponName == "trap_1")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/035") as Texture2D;
            else if (weaponName == "trap_2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/036") as Texture2D;
            else if (weaponName == "bomb_5")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/053") as Texture2D;
            else if (weaponName == "bomb_6")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/054") as Texture2D;
            else if (weaponName == "bomb_7")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/179") as Texture2D;
            else if (weaponName == "bomb_8")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/180") as Texture2D;
            else if (weaponName == "bomb_9")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/215") as Texture2D;
            else if (weaponName == "bomb_10")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/216") as Texture2D;
            else if (weaponName == "bomb_11")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/217") as Texture2D;
            else if (weaponName == "place_autogun_battery_1")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/066") as Texture2D;
            else if (weaponName == "place_autogun_battery_2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/067") as Texture2D;
            else if (weaponName == "place_autogun_battery_3")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/068") as Texture2D;
            else if (weaponName == "bomb_flash_1")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/094") as Texture2D;
            else if (weaponName == "bomb_flash_2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/095") as Texture2D;
            else if (weaponName == "bomb_flash_3")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/096") as Texture2D;
            else if (weaponName == "trap_sheep_1")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/097") as Texture2D;
            else if (weaponName == "trap_sheep_2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/098") as Texture2D;
            else if (weaponName == "trap_sheep_3")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/099") as Texture2D;
            else if (weaponName == "place_autogun_battery_4")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/115") as Texture2D;
            else if (weaponName == "place_autogun_battery_5")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/116") as Texture2D;
            else if (weaponName == "place_autogun_battery_6")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/218") as Texture2D;
            else if (weaponName == "place_autogun_battery_7")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/219") as Texture2D;
            else if (weaponName == "place_autogun_battery_8")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/220") as Texture2D;
            else if (weaponName == "place_autogun_battery_9")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/255") as Texture2D;
            else if (weaponName == "place_autogun_battery_10")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/256") as Texture2D;
            else if (weaponName == "place_field_battery_1")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/224") as Texture2D;
            else if (weaponName == "place_field_battery_2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/225") as Texture2D;
            else if (weaponName == "place_field_battery_3")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/226") as Texture2D;
            else if (weaponName == "bomb_tesla_1")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/129") as Texture2D;
            else if (weaponName == "bomb_tesla_2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/130") as Texture2D;
            else if (weaponName == "trap_sheep_4")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/131") as Texture2D;
            else if (weaponName == "trap_sheep_5")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/132") as Texture2D;
            else if (weaponName == "bomb_stim_1")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/143") as Texture2D;
            else if (weaponName == "bomb_stim_2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/144") as Texture2D;
            else if (weaponName == "place_rpg_battery_1")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/145") as Texture2D;
            else if (weaponName == "place_rpg_battery_2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/146") as Texture2D;
            else if (weaponName == "place_rpg_battery_3")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/243") as Texture2D;
            else if (weaponName == "place_rpg_battery_4")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/244") as Texture2D;
            else if (weaponName == "trap_cnm_1")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/151") as Texture2D;
            else if (weaponName == "trap_cnm_2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/152") as Texture2D;
            else if (weaponName == "rpg_arrow_2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/052") as Texture2D;
            else if (weaponName == "rpg_arrow_4")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/070") as Texture2D;
            else if (weaponName == "rpg_arrow_5")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/071") as Texture2D;
            else if (weaponName == "rpg_arrow_6")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/091") as Texture2D;
            else if (weaponName == "rpg_arrow_7")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/092") as Texture2D;
            else if (weaponName == "rpg_arrow_8")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/093") as Texture2D;
            else if (weaponName == "rpg_arrow_9")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/113") as Texture2D;
            else if (weaponName == "rpg_arrow_10")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/114") as Texture2D;
            else if (weaponName == "rpg_arrow_11")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/127") as Texture2D;
            else if (weaponName == "rpg_arrow_12")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/128") as Texture2D;
            else if (weaponName == "rpg_arrow_13")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/177") as Texture2D;
            else if (weaponName == "rpg_arrow_14")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/178") as Texture2D;
            else if (weaponName == "rpg_arrow_15")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/212") as Texture2D;
            else if (weaponName == "rpg_arrow_16")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/213") as Texture2D;
            else if (weaponName == "rpg_arrow_17")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/214") as Texture2D;
            else if (weaponName == "rpg_arrow_18")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/239") as Texture2D;
            else if (weaponName == "rpg_arrow_19")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/240") as Texture2D;
            else if (weaponName == "rpg_arrow_20")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/233") as Texture2D;
            else if (weaponName == "rpg_arrow_blackhole_1")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/187") as Texture2D;
            else if (weaponName == "rpg_arrow_blackhole_2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/188") as Texture2D;
            else if (weaponName == "rpg_arrow_cluster_1")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/195") as Texture2D;
            else if (weaponName == "rpg_arrow_cluster_2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/196") as Texture2D;
            else if (weaponName == "bomb_blackhole_1")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/185") as Texture2D;
            else if (weaponName == "bomb_blackhole_2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/186") as Texture2D;
            else if (weaponName == "trap_cluster_1")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/189") as Texture2D;
            else if (weaponName == "trap_cluster_2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/190") as Texture2D;
            else if (weaponName == "trap_3")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/191") as Texture2D;
            else if (weaponName == "trap_4")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/192") as Texture2D;
            else if (weaponName == "bomb_dark_sanction1")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/265") as Texture2D;
            else if (weaponName == "bomb_dark_sanction2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/266") as Texture2D;
            else if (weaponName == "bomb_iceberg1")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/267") as Texture2D;
            else if (weaponName == "bomb_iceberg2")
                text = AssetBundleDataV2.LoadAsset("DynamicObject/SingleDynamicObj/268") as Texture2D;
            else
                text = new Texture2D(1, 1);

            // Only the first entry for a type ID is kept, so a duplicate ID still takes atlas
            // space but its size and UVs come from the earlier copy. Entries from an earlier call
            // are cleared above, since the atlas texture is replaced.
            if (!_dynamicWeaponTextureSize.ContainsKey(weaTypeIDList[i]))
                _dynamicWeaponTextureSize.Add(weaTypeIDList[i], new Vector2(text.width, text.height));
            // One image is added per pass, placeholder included, so textList, textPosList and
            // weaTypeIDList stay the same length and share indexes. A placeholder gets a size
            // entry of (1, 1) and its own packed rect like any other image.
            textList.Add(text);
        }
        // PackTextures returns one rect per input, in input order, in normalized 0..1 UV units.
        // Padding 2 keeps neighbouring images from bleeding into each other when sampled. If the
        // images do not fit in 1024x1024 Unity scales them down, so the UVs stay valid but the
        // stored pixel sizes no longer match the packed image.
        Rect[] packing = _dynamicWeaponTexture.PackTextures(textList.ToArray(), TEXTURE_PADDING, MAX_TEXTURE_SIZE, false);
        // Compression must come after packing, because PackTextures rewrites the pixel data.
        _dynamicWeaponTexture.Compress(true);
        // Uploads to the GPU without mipmaps and drops the CPU copy, so the atlas cannot be read
        // or packed again afterwards.
        _dynamicWeaponTexture.Apply(false, true);
        
        // This loop reads packing[i] for every index of textPosList, which relies on PackTextures
        // returning exactly one rect per input image. Because the bar-mode check sits inside the
        // loop, an empty ID list never reaches it and the build completes without throwing,
        // whatever the mode.
        for (var i = 0; i < textPosList.Count; i++)
        {
            // The UV order chosen here must match the vertex layout in CreateWeaponQuad: vertex 0
            // bottom-left, 1 top-right, 2 bottom-right, 3 top-left. In this mode vertex 1 takes
            // (xMax, yMin) and vertex 2 takes (xMin, yMax), so the image is mapped across the
            // quad's diagonal.
            if (GlobalVars.RemoteHpBarMode == GlobalVars.HpBarModeSmall)
            {
                // Worked example for this mode: a rect (0.5, 0.25)-(0.75, 0.5) gives vertex 0
                // (0.5, 0.25), vertex 1 (0.75, 0.25), vertex 2 (0.5, 0.5) and vertex 3 (0.75,
                // 0.5). Only vertex 0 gets the rect corner at its own position.
                textPosList[i][0].x = packing[i].xMin;
                textPosList[i][0].y = packing[i].yMin;
                textPosList[i][1].x = packing[i].xMax;
                textPosList[i][1].y = packing[i].yMin;
                // Slot 3 is written before slot 2 here; the order of these writes does not matter,
                // since each slot is assigned once and no write reads another slot.
                textPosList[i][3].x = packing[i].xMax;
                textPosList[i][3].y = packing[i].yMax;
                textPosList[i][2].x = packing[i].xMin;
                textPosList[i][2].y = packing[i].yMax;
            }
            else if (GlobalVars.RemoteHpBarMode == GlobalVars.HpBarModeLarge)
            {
                // In this mode every vertex takes the rect corner at its own position. For
                // example, a rect (0.5, 0.25)-(0.75, 0.5) gives vertex 2, at the bottom right, the
                // UV (0.75, 0.25).
                textPosList[i][0].x = packing[i].xMin;
                textPosList[i][0].y = packing[i].yMin;
                // Here slot 2, the bottom-right vertex, takes (xMax, yMin), and slot 1, the
                // top-right vertex, takes (xMax, yMax), so no corner is swapped across the
                // diagonal as in the other mode.
                textPosList[i][2].x = packing[i].xMax;
                textPosList[i][2].y = packing[i].yMin;
                textPosList[i][1].x = packing[i].xMax;
                textPosList[i][1].y = packing[i].yMax;
                textPosList[i][3].x = packing[i].xMin;
                textPosList[i][3].y = packing[i].yMax;
            }
            else
            {
                // Any other bar mode stops the build before the UV table is filled in, and
                // CreateWeaponQuad then fails on its lookup.
                throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
            }
        }

        // The UVs are stored only after every rect has been filled in. Duplicate IDs keep their
        // first UV set, as the sizes do.
        for (var i = 0; i < weaTypeIDList.Count; i++)
        {
            // The ContainsKey check keeps Dictionary.Add from throwing on a repeated ID. The
            // repeated entry's rect was packed into the atlas, but no lookup ever reaches it.
            if (!_dynamicWeaponTextureUV.ContainsKey(weaTypeIDList[i]))
                _dynamicWeaponTextureUV.Add(weaTypeIDList[i], textPosList[i]);
        }
    }
    
    /// <summary>
    /// Returns the local offset for a trap quad under its root. Any name not listed throws, so
    /// every name that CreateWeaponQuad sees starting with "trap" needs an entry here.
    /// </summary>
    public virtual Vector3 GetTrapOffset(int weaTypeID) 
    {
        // This default value is never returned: every path below either assigns one of the listed
        // offsets or throws.
        var offset = new Vector3();
        // All listed offsets share the same small negative X and a Z of 0; only Y differs by trap.
        // For example, trap_sheep_3 moves its image 17 units up its root's local Y axis, and
        // trap_1 only 5. Pairs such as trap_1 and trap_2, or trap_3 and trap_4, share one value.
        var weaponName = WeaponGeneralLogicV2.ItemNames[weaTypeID];
        if (weaponName == "trap_1")
            offset = new Vector3(-0.1659729f, 5.0F, 0.0F);
        else if (weaponName == "trap_2")
            offset = new Vector3(-0.1659729f, 5.0F, 0.0F);
        else if (weaponName == "trap_sheep_1")
            offset = new Vector3(-0.1659729f, 11.5f, 0.0F);
        else if (weaponName == "trap_sheep_2")
            offset = new Vector3(-0.1659729f, 13f, 0.0F);
        else if (weaponName == "trap_sheep_3")
            offset = new Vector3(-0.1659729f, 17f, 0.0F);
        else if (weaponName == "trap_sheep_4")
            offset = new Vector3(-0.1659729f, 15f, 0.0F);
        else if (weaponName == "trap_sheep_5")
            offset = new Vector3(-0.1659729f, 20f, 0.0F);
        else if (weaponName == "trap_cnm_1")
            offset = new Vector3(-0.1659729f, 27f, 0.0F);
        else if (weaponName == "trap_cnm_2")
            offset = new Vector3(-0.1659729f, 27f, 0.0F);
        else if (weaponName == "trap_cluster_1" || weaponName == "trap_cluster_2")
            offset = new Vector3(-0.1659729f, 17f, 0.0F);
        else if (weaponName == "trap_3" || weaponName == "trap_4")
            offset = new Vector3(-0.1659729f, 16f, 0.0F);
        else
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        return offset;
    }
    
    /// <summary>
    /// Builds a flat textured quad for a weapon whose image is in the atlas, so BuildWeaponAtlas
    /// must already have run for weaTypeID; otherwise the dictionary lookups throw. The result is
    /// wrapped differently for "trap" names and "rpg_arrow" names.
    /// </summary>
    public virtual GameObject CreateWeaponQuad(int weaTypeID) 
    {
        // The new object is named after the weapon. For trap and rpg_arrow names it is renamed
        // with an "_inner" suffix further down, and for traps the new parent takes the plain name
        // instead.
        var quad = new GameObject(WeaponGeneralLogicV2.ItemNames[weaTypeID]);
        // Both components are added by type-name string, and the material and mesh assignments
        // below fetch them again with GetComponent on the quad's transform, so both must exist
        // before those lines run.
        quad.AddComponent("MeshFilter");
        var MeshRend = quad.AddComponent("MeshRenderer");
        // A new Material is created for each quad, so quads do not share a material instance even
        // though they all sample the same atlas.
        var mat = new Material(Shader.Find("lanraRa/Both Side Vertex Lit"));
        ((quad.transform.GetComponent(typeof(MeshRenderer)) as MeshRenderer)).material = mat;
        ((quad.transform.GetComponent(typeof(MeshRenderer)) as MeshRenderer)).material.mainTexture = _dynamicWeaponTexture;
        ((quad.transform.GetComponent(typeof(MeshRenderer)) as MeshRenderer)).material.SetColor("_Emission", new Color(0.392f, 0.392f, 0.392f, 1f));
        // Four vertices and two triangles form one rectangle. The vertex, normal and UV arrays
        // must all have length 4, because Unity requires normals and UVs to match the vertex count
        // when they are assigned to a Mesh.
        var MeshVerts = new Vector3[4];
        var MeshNorms = new Vector3[4];
        var MeshUV = new Vector2[4];
        var MeshTris = new int[6];
        // This lookup throws if BuildWeaponAtlas has not recorded this ID. The size is in source
        // pixels, so a quad is as many local units wide as its image is pixels, before any parent
        // or own scale is applied.
        var texSize = _dynamicWeaponTextureSize[weaTypeID];
        // The quad is centred on its origin and measured in source-image pixels. For example, a
        // 64x32 image gives corners at x ±32 and y ±16.
        MeshVerts[0] = new Vector3(-texSize.x / 2, -texSize.y / 2, 0.0F);
        MeshVerts[1] = new Vector3(texSize.x / 2, texSize.y / 2, 0.0F);
        MeshVerts[2] = new Vector3(texSize.x / 2, -texSize.y / 2, 0.0F);
        MeshVerts[3] = new Vector3(-texSize.x / 2, texSize.y / 2, 0.0F);
        // Every normal is Vector3.forward, +Z, for all four vertices, since the quad lies flat in
        // its local XY plane.
        for (var q = 0; q < MeshNorms.GetLength(0); q++)
        {
            MeshNorms[q] = Vector3.forward;
        }
        // The stored array always has exactly four entries, because BuildWeaponAtlas creates every
        // entry with four slots, so the copy loop below never reads past its end.
        var posUV = _dynamicWeaponTextureUV[weaTypeID];
        for (var q = 0; q < MeshUV.GetLength(0); q++)
        {
            MeshUV[q] = posUV[q];
        }
        // Both triangles (0,3,1) and (0,1,2) share the diagonal from vertex 0 to vertex 1. The
        // shader name suggests it draws both faces, so winding direction may not hide either side.
        MeshTris[0] = 0;
        MeshTris[1] = 3;
        MeshTris[2] = 1;
        MeshTris[3] = 0;
        MeshTris[4] = 1;
        MeshTris[5] = 2;
        Mesh AMesh;
        AMesh = new Mesh();
        // Vertices are assigned before triangles, because Unity checks triangle indices against
        // the mesh's current vertex count when triangles is set, and indices 0 to 3 would be out
        // of range on an empty mesh.
        AMesh.vertices = MeshVerts;
        AMesh.triangles = MeshTris;
        AMesh.uv = MeshUV;
        AMesh.normals = MeshNorms;
        ((quad.transform.GetComponent(typeof(MeshFilter))) as MeshFilter).mesh = AMesh;
        GameObject root;
        // Traps get an empty parent so the image can be shifted by GetTrapOffset while the root
        // stays at the object's logical position. The inner quad is renamed so the two objects can
        // be told apart.
        if (WeaponGeneralLogicV2.ItemNames[weaTypeID].StartsWith("trap"))
        {
            root = new GameObject(WeaponGeneralLogicV2.ItemNames[weaTypeID]);
            quad.name = quad.name + "_inner";
            quad.transform.parent = root.transform;
            // GetTrapOffset throws for any trap name it does not list, and by this point the root
            // and the quad have already been created in the scene.
            quad.transform.localPosition = GetTrapOffset(weaTypeID);
        }
        else if (WeaponGeneralLogicV2.ItemNames[weaTypeID].StartsWith("rpg_arrow"))
        {
            // The quad takes the place of the prefab's "RPGArrow 1" child and copies its local
            // transform, so the rest of the prefab (for example, effects) stays where it was. The
            // old child is moved out of the hierarchy before Object.Destroy, because Destroy only
            // takes effect at the end of the frame.
            var source = Object.Instantiate(AssetBundleDataV2.LoadAsset("DynamicObject/RPGArrow") as GameObject) as GameObject;
            // Transform.Find looks for a child with this name under the instance. If the prefab
            // has no such child, Find returns null and reading gameObject from it throws, after
            // the instance has already been created.
            var inner = (source.transform.Find("RPGArrow 1") as Transform).gameObject;
            quad.name = quad.name + "_inner";
            quad.transform.parent = source.transform;
            quad.transform.localPosition = inner.transform.localPosition;
            quad.transform.localScale = inner.transform.localScale;
            quad.transform.localEulerAngles = inner.transform.localEulerAngles;
            inner.transform.parent = source.transform.parent;
            Object.Destroy(inner);
            // For arrows the caller receives the prefab instance itself, with its own components,
            // and the atlas quad sitting inside it in the place of the removed child.
            root = source;
        }
        else
        {
            // Any other name, such as a bomb, gets the bare quad, centred on its own origin with
            // no parent.
            root = quad;
        }

        return root;
    }
    
    /// <summary>
    /// Two named bombs use their own prefabs; every other name falls through to an atlas quad, so
    /// those names need an atlas entry.
    /// </summary>
    public virtual GameObject CreateBombPrefab(int weaTypeID) 
    {
        GameObject go = null;
        var weaponName = WeaponGeneralLogicV2.ItemNames[weaTypeID];
        // Every branch returns a new scene object, either through Object.Instantiate or through
        // CreateWeaponQuad, unlike the Load methods below, which hand back the prefab asset
        // without creating anything.
        if (weaponName == "bomb_elect_1")
            go = Object.Instantiate(AssetBundleDataV2.LoadAsset("DynamicObject/Throw_6") as GameObject) as GameObject;
        else if (weaponName == "bomb_elect_2")
            go = Object.Instantiate(AssetBundleDataV2.LoadAsset("DynamicObject/Throw_7") as GameObject) as GameObject;
        else
            go = CreateWeaponQuad(weaTypeID);
        return go;
    }
    
    /// <summary>
    /// Only the names listed here are accepted; any other name throws rather than falling back to a
    /// quad.
    /// </summary>
    public virtual GameObject CreateRpgArrowPrefab(int weaTypeID) 
    {
        GameObject go = null;
        var weaponName = WeaponGeneralLogicV2.ItemNames[weaTypeID];
        // rpg_arrow_1 and rpg_arrow_3 use the plain RPGArrow prefab with its own art. Every quad
        // branch here has a name starting with rpg_arrow, so CreateWeaponQuad wraps each of those
        // in another RPGArrow instance, and each needs an atlas entry. The two summon names share
        // one prefab, and the two RPG battery names each have their own.
        if (weaponName == "rpg_arrow_1")
            go = Object.Instantiate(AssetBundleDataV2.LoadAsset("DynamicObject/RPGArrow") as GameObject) as GameObject;
        else if (weaponName == "rpg_arrow_2")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_3")
            go = Object.Instantiate(AssetBundleDataV2.LoadAsset("DynamicObject/RPGArrow") as GameObject) as GameObject;
        else if (weaponName == "rpg_arrow_4")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_5")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_6")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_7")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_8")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_9")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_10")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_11")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_12")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_13")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_14")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_15")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_16")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_17")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_18")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_19")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_20")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_summon_1")
            go = Object.Instantiate(AssetBundleDataV2.LoadAsset("DynamicObject/SummonRPGArrow") as GameObject) as GameObject;
        else if (weaponName == "rpg_arrow_summon_2")
            go = Object.Instantiate(AssetBundleDataV2.LoadAsset("DynamicObject/SummonRPGArrow") as GameObject) as GameObject;
        else if (weaponName == "place_rpg_battery_1")
            go = Object.Instantiate(AssetBundleDataV2.LoadAsset("DynamicObject/MachineRPGArrow1") as GameObject) as GameObject;
        else if (weaponName == "place_rpg_battery_2")
            go = Object.Instantiate(AssetBundleDataV2.LoadAsset("DynamicObject/MachineRPGArrow2") as GameObject) as GameObject;
        else if (weaponName == "rpg_arrow_blackhole_1")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_blackhole_2")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_cluster_1")
            go = CreateWeaponQuad(weaTypeID);
        else if (weaponName == "rpg_arrow_cluster_2")
            go = CreateWeaponQuad(weaTypeID);
        else
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        return go;
    }
    
    /// <summary>
    /// Returns the prefab asset itself, not an instance; Thrower_Induce receives the asset as it
    /// is.
    /// </summary>
    public virtual GameObject LoadInducePrefab(int weaTypeID) 
    {
        GameObject go = null;
        var weaponName = (WeaponGeneralLogicV2.ItemNames[weaTypeID]);
        // Each induce name maps to one Throw_ prefab in the DynamicObject folder. No induce name
        // appears in the atlas chain, so this method does not depend on BuildWeaponAtlas having
        // run.
        if (weaponName == "induce_1")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/Throw_1") as GameObject;
        else if (weaponName == "induce_2")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/Throw_10") as GameObject;
        else if (weaponName == "induce_3")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/Throw_11") as GameObject;
        else if (weaponName == "induce_4")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/Throw_12") as GameObject;
        else if (weaponName == "induce_5")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/Throw_13") as GameObject;
        else if (weaponName == "induce_6")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/Throw_14") as GameObject;
        else if (weaponName == "induce_summon_1")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/Throw_8") as GameObject;
        else if (weaponName == "induce_summon_2")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/Throw_9") as GameObject;
        else
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        // The as cast returns null rather than throwing when the loaded asset is not a GameObject,
        // so callers can receive null from a branch that matched.
        return go;
    }
    
    /// <summary>
    /// Like LoadInducePrefab, this returns the asset without instantiating it. Unknown names throw.
    /// </summary>
    public virtual GameObject LoadMachinePrefab(int weaTypeID) 
    {
        GameObject go = null;
        var weaponName = WeaponGeneralLogicV2.ItemNames[weaTypeID];
        // Autogun batteries 1 to 10 map to MachineGun1 to MachineGun10 in order, RPG batteries 1
        // to 4 to MachineRPG1 to 4, and field batteries 1 to 3 to MachineField1 to 3. The same
        // names also have atlas images in BuildWeaponAtlas, which this method does not read.
        if (weaponName == "place_autogun_battery_1")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/MachineGun1") as GameObject;
        else if (weaponName == "place_autogun_battery_2")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/MachineGun2") as GameObject;
        else if (weaponName == "place_autogun_battery_3")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/MachineGun3") as GameObject;
        else if (weaponName == "place_autogun_battery_4")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/MachineGun4") as GameObject;
        else if (weaponName == "place_autogun_battery_5")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/MachineGun5") as GameObject;
        else if (weaponName == "place_autogun_battery_6")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/MachineGun6") as GameObject;
        else if (weaponName == "place_autogun_battery_7")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/MachineGun7") as GameObject;
        else if (weaponName == "place_autogun_battery_8")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/MachineGun8") as GameObject;
        else if (weaponName == "place_autogun_battery_9")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/MachineGun9") as GameObject;
        else if (weaponName == "place_autogun_battery_10")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/MachineGun10") as GameObject;
        else if (weaponName == "place_rpg_battery_1")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/MachineRPG1") as GameObject;
        else if (weaponName == "place_rpg_battery_2")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/MachineRPG2") as GameObject;
        else if (weaponName == "place_rpg_battery_3")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/MachineRPG3") as GameObject;
        else if (weaponName == "place_rpg_battery_4")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/MachineRPG4") as GameObject;
        else if (weaponName == "place_field_battery_1")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/MachineField1") as GameObject;
        else if (weaponName == "place_field_battery_2")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/MachineField2") as GameObject;
        else if (weaponName == "place_field_battery_3")
            go = AssetBundleDataV2.LoadAsset("DynamicObject/MachineField3") as GameObject;
        else
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        return go;
    }
    
    //new instruments
    public virtual Thrower_Induce SpawnInduceThrower(Vector3 position, bool isAttackLeft, Vector2 effectiveArea, Vector2 targetArea, Vector2 moveSpeed, int atkType, int weapType, BasicPlayer player, int sceneID, int level, float timer, float timerMax, int hitCounter, float firstTimer, int type, BasePlayerState firstState) 
    {
        // The same cap pattern appears in several spawners. It counts this owner's existing
        // throwers of the same type (not counting the new one) and calls Expire on them in list
        // order, oldest first, until fewer than the limit remain. With the new one added, the
        // owner then holds at most the limit. For example, with a limit of 3 and 4 existing: 2 are
        // expired, 2 remain, and the new one makes 3. A limit of 0 or less expires them all.
        var thrower = new Thrower_Induce(LoadInducePrefab(type), GenDynObjManagerID(), position, isAttackLeft, effectiveArea, targetArea, moveSpeed, atkType, weapType, player, level, timer, timerMax, hitCounter, firstTimer, type, firstState);
        thrower.SetOwnerID(sceneID);
        // Must run before the new thrower is added, or the new thrower would count toward the
        // limit and could expire itself.
        var throwerList = GetThrowersByKind(type, DynamicObjectData.ObjectIdEntry07, sceneID);
        // iter starts at the number of this owner's matching throwers and drops by one after each
        // __nf25a3ecbac0116fdbb747757 call. The loop does not take anything out of the list
        // itself; those throwers stay listed until UpdateObjects finds them marked or out of
        // range.
        var iter = throwerList.Count;
        foreach (BaseThrower x in throwerList) 
        {
            // The cap for this thrower is hitCounter, the same value that is also passed to the
            // Thrower_Induce constructor above.
            if (iter < hitCounter)
                break;
            x.__nf25a3ecbac0116fdbb747757();
            iter -= 1;
        }
        // Appending puts the new thrower last, so in the next cap check for this owner and type it
        // counts as the newest and is reached last by the loop.
        _dynamicObjectsList.Add(thrower);
        // Only the induce thrower is activated here; the other throwers are returned inactive, for
        // the caller to handle.
        thrower.Activate();
        return thrower;
    }
    
    public virtual Thrower_Grenade SpawnGrenadeThrower(Vector3 position, bool isAttackLeft, Vector2 effectiveArea, Vector2 targetArea, Vector2 moveSpeed, int atkType, int weapType, BasicPlayer player, int sceneID, float timer, float timerMax, float moveDuration, float moveSpeedY, float moveSpeedZ, float slideSpeedX, int type, BasePlayerState firstState) 
    {
        // Grenades have no per-owner cap; each call adds a new thrower whatever number this owner
        // already has. CreateBombPrefab runs first among the arguments, so a failing prefab build
        // throws before an ID is taken.
        var thrower = new Thrower_Grenade(CreateBombPrefab(type), GenDynObjManagerID(), position, isAttackLeft, effectiveArea, targetArea, moveSpeed, atkType, weapType, player, timer, timerMax, moveDuration, moveSpeedY, moveSpeedZ, slideSpeedX, type, firstState);
        thrower.SetOwnerID(sceneID);
        _dynamicObjectsList.Add(thrower);
        return thrower;
    }
    
    public virtual Thrower_Mine SpawnMineThrower(Vector3 position, bool isAttackLeft, Vector2 effectiveArea, Vector2 targetArea, Vector2 moveSpeed, int atkType, int weapType, BasicPlayer player, int sceneID, float timer, float timerMax, float moveDuration, float moveSpeedY, float moveSpeedZ, float slideSpeedX, int maxCount, int type, BasePlayerState firstState) 
    {
        var thrower = new Thrower_Mine(CreateBombPrefab(type), GenDynObjManagerID(), position, isAttackLeft, effectiveArea, targetArea, moveSpeed, atkType, weapType, player, timer, timerMax, moveDuration, moveSpeedY, moveSpeedZ, slideSpeedX, maxCount, type, firstState);
        thrower.SetOwnerID(sceneID);
        
        // Same owner-and-type cap as the induce thrower, using maxCount.
        var throwerList = GetThrowersByKind(type, DynamicObjectData.ObjectIdEntry09, sceneID);
        // Example: maxCount 2 with two mines already placed. iter is 2, so the first mine gets
        // __nf25a3ecbac0116fdbb747757 and iter becomes 1; at the second mine 1 < 2 stops the loop.
        // With the new mine added the owner has two again.
        var iter = throwerList.Count;
        foreach (BaseThrower x in throwerList) 
        {
            if (iter < maxCount)
                break;
            x.__nf25a3ecbac0116fdbb747757();
            iter -= 1;
        }
        
        _dynamicObjectsList.Add(thrower);
        return thrower;
    }
    
    public virtual Thrower_Battery_A SpawnBatteryAThrower(Vector3 position, bool isAttackLeft, Vector2 effectiveArea, Vector2 targetArea, Vector2 moveSpeed, int atkType, int weapType, BasicPlayer player, int sceneID, float timer, int timerMax, float moveDuration, float moveSpeedY, float moveSpeedZ, float slideSpeedX, float effectBatChance, float effectBatDurationTimerMax, float chaseRange, float chasePower, int type, BasePlayerState firstState) 
    {
        var thrower = new Thrower_Battery_A(CreateBombPrefab(type), GenDynObjManagerID(), position, isAttackLeft, effectiveArea, targetArea, moveSpeed, atkType, weapType, player, timer, timerMax, moveDuration, moveSpeedY, moveSpeedZ, slideSpeedX, effectBatChance, effectBatDurationTimerMax, chaseRange, chasePower, type, firstState);
        thrower.SetOwnerID(sceneID);
        // The cap for battery A searches class ObjectIdEntry23 and compares against timerMax, the
        // int parameter that is also passed to the constructor.
        var throwerList = GetThrowersByKind(type, DynamicObjectData.ObjectIdEntry23, sceneID);
        var iter = throwerList.Count;
        foreach (BaseThrower x in throwerList) 
        {
            if (iter < timerMax) 
            {
                break;
            }
            x.__nf25a3ecbac0116fdbb747757();
            iter -= 1;
        }
        _dynamicObjectsList.Add(thrower);
        return thrower;
    }
    
    public virtual Thrower_Battery_B SpawnBatteryBThrower(Vector3 position, bool isAttackLeft, Vector2 effectiveArea, Vector2 targetArea, Vector2 moveSpeed, int atkType, int weapType, BasicPlayer player, int sceneID, float timer, int timerMax, float moveDuration, float moveSpeedY, float moveSpeedZ, float slideSpeedX, int hitCounter, int type, BasePlayerState firstState) 
    {
        var thrower = new Thrower_Battery_B(CreateBombPrefab(type), GenDynObjManagerID(), position, isAttackLeft, effectiveArea, targetArea, moveSpeed, atkType, weapType, player, timer, timerMax, moveDuration, moveSpeedY, moveSpeedZ, slideSpeedX, hitCounter, type, firstState);
        thrower.SetOwnerID(sceneID);
        
        // Same cap shape as battery A, searching class ObjectIdEntry24 and comparing with
        // timerMax; hitCounter is passed only to the constructor.
        var throwerList = GetThrowersByKind(type, DynamicObjectData.ObjectIdEntry24, sceneID);
        var iter = throwerList.Count;
        foreach (BaseThrower x in throwerList) 
        {
            if (iter < timerMax) 
            {
                break;
            }
            x.__nf25a3ecbac0116fdbb747757();
            iter -= 1;
        }
        _dynamicObjectsList.Add(thrower);
        return thrower;
    }
    
    public virtual Thrower_Battery_C SpawnBatteryCThrower(Vector3 position, bool isAttackLeft, Vector2 effectiveArea, Vector2 targetArea, Vector2 moveSpeed, int atkType, int weapType, BasicPlayer player, int sceneID, float timer, float timerMax, float moveDuration, float moveSpeedY, float moveSpeedZ, float slideSpeedX, float wreckChance, int maxCount, int type, BasePlayerState firstState) 
    {
        // timerMax is a float for this battery, unlike the int taken by batteries A and B, and
        // wreckChance is passed where B takes hitCounter.
        var thrower = new Thrower_Battery_C(CreateBombPrefab(type), GenDynObjManagerID(), position, isAttackLeft, effectiveArea, targetArea, moveSpeed, atkType, weapType, player, timer, timerMax, moveDuration, moveSpeedY, moveSpeedZ, slideSpeedX, wreckChance, type, firstState);
        thrower.SetOwnerID(sceneID);
        
        // The cap uses maxCount, which is not passed on to the Thrower_Battery_C constructor.
        var throwerList = GetThrowersByKind(type, DynamicObjectData.ObjectIdEntry25, sceneID);
        var iter = throwerList.Count;
        foreach (BaseThrower x in throwerList) 
        {
            if (iter < maxCount) 
            {
                break;
            }
            x.__nf25a3ecbac0116fdbb747757();
            iter -= 1;
        }

        _dynamicObjectsList.Add(thrower);
        return thrower;
    }
    
    public virtual BaseRPGArrow SpawnRpgArrow(Vector3 position, float targetPositionY, float currPositionY, float moveSpeedX, float speedX, float speedY, float dirOver, float angulAcce, bool isReducedDamge, BasicPlayer player, int sceneID, int type, BasePlayerState firstState, bool summonMark, float flyMaxTime) 
    {
        // The prefab comes from CreateRpgArrowPrefab. C# evaluates arguments left to right, so an
        // unlisted type throws before GenDynObjManagerID runs, and no ID is used up.
        var arrow = new BaseRPGArrow(CreateRpgArrowPrefab(type), position, GenDynObjManagerID(), targetPositionY, currPositionY, moveSpeedX, speedX, speedY, dirOver, angulAcce, isReducedDamge, player, type, firstState, summonMark, flyMaxTime);
        arrow.SetOwnerID(sceneID);
        _dynamicObjectsList.Add(arrow);
        return arrow;
    }
    
    public virtual Arrow CreateArrow(int posX, int posY, float targetPosY, float moveSpeedX, float speedY, BaseNPC npc, int sceneID) 
    {
        // The direct (GameObject) cast throws InvalidCastException if the loaded asset is some
        // other type, unlike the as casts in the Load methods above, which give null instead. Most
        // of the spawners below load their asset the same way, by entry through
        // DynamicObjectData.GetObjectPath.
        var arrow = new Arrow((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry02)), posX, posY, GenDynObjManagerID(), targetPosY, moveSpeedX, speedY, npc);
        // As in most spawners, the owner ID is set after construction and before the object joins
        // the list, so it is already in place when the next UpdateObjects ticks the object.
        arrow.SetOwnerID(sceneID);
        _dynamicObjectsList.Add(arrow);
        return arrow;
    }
    
    public virtual FireArrow SpawnFireArrow(float posX, float posY, float targetPosY, float moveSpeedX, int angularMode, int angularDynamicParam, float dirOver, float speedY, BaseNPC npc, int sceneID) 
    {
        // The argument order differs from Arrow's: here the manager ID comes after moveSpeedX
        // rather than right after the position, so the position of the ID argument has to be
        // checked per constructor.
        var arrow = new FireArrow((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry26)), posX, posY, targetPosY, moveSpeedX, GenDynObjManagerID(), angularMode, angularDynamicParam, dirOver, speedY, npc);
        arrow.SetOwnerID(sceneID);
        _dynamicObjectsList.Add(arrow);
        return arrow;
    }
    
    public virtual NPC270Bullet SpawnNpc270Bullet(float posX, float posY, float lifetime, int atkType, int originAtkType, float angularMode, float angularDynamicParam, BaseNPC npc, int sceneID) 
    {
        // The manager ID follows lifetime in this constructor; atkType and originAtkType are
        // passed in, while the owner ID is taken from sceneID.
        var arrow = new NPC270Bullet((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry29)), posX, posY, lifetime, GenDynObjManagerID(), atkType, originAtkType, angularMode, angularDynamicParam, npc);
        arrow.SetOwnerID(sceneID);
        _dynamicObjectsList.Add(arrow);
        return arrow;
    }
    
    public virtual NPC300Bullet CreateBullet300(float posX, float posY, float moveSpeedX, float lifetimeMax, int atkType, int originAtkType, float angularMode, float angularDynamicParam, BaseNPC npc, int sceneID) 
    {
        var arrow = new NPC300Bullet((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry31)), posX, posY, moveSpeedX, lifetimeMax, GenDynObjManagerID(), atkType, originAtkType, angularMode, angularDynamicParam, npc);
        arrow.SetOwnerID(sceneID);
        _dynamicObjectsList.Add(arrow);
        return arrow;
    }
    
    public virtual BossElectBullet SpawnBossElectBullet(int posX, int posY, float timerMax, float currLifetime, float autoAnimeTimerMax, int atkType) 
    {
        // For the boss and seal spawners the owner ID is taken from atkType rather than from a
        // scene ID; the electric thunder, seal areas and spirit below follow the same pattern.
        var arrow = new BossElectBullet((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry13)), posX, posY, GenDynObjManagerID(), timerMax, currLifetime, autoAnimeTimerMax);
        arrow.SetOwnerID(atkType);
        _dynamicObjectsList.Add(arrow);
        return arrow;
    }
    
    public virtual BossElectThunder SpawnBossElectThunder(int posX, int posY, float elecOpTimerMax, float elecTimerMax, float currLifetime, int atkType) 
    {
        var thunder = new BossElectThunder((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry14)), posX, posY, GenDynObjManagerID(), elecOpTimerMax, elecTimerMax, currLifetime);
        thunder.SetOwnerID(atkType);
        _dynamicObjectsList.Add(thunder);
        return thunder;
    }
    
    public virtual BossSealArea SpawnBossSealArea(int posX, int posY, int atkType) 
    {
        // BossSealArea and NPCSealArea load the same ObjectIdEntry16 asset and differ in the class
        // constructed and in the timer arguments passed.
        var area = new BossSealArea((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry16)), posX, posY, GenDynObjManagerID());
        area.SetOwnerID(atkType);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    //for minions
    public virtual NPCSealArea SpawnNpcSealArea(int posX, int posY, int atkType, float timerMax, float currLifetime, int initCounter) 
    {
        var area = new NPCSealArea((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry16)), posX, posY, GenDynObjManagerID(), timerMax, currLifetime, initCounter);
        area.SetOwnerID(atkType);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual BossSpirit SpawnBossSpirit(int posX, int posY, int atkType) 
    {
        var area = new BossSpirit((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry19)), posX, posY, GenDynObjManagerID());
        area.SetOwnerID(atkType);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual NPC320Flight SpawnNpc320Flight(int posX, int posY, int atkType, int distance) 
    {
        // This overload passes distance and true to the constructor and sets the owner from
        // atkType.
        var area = new NPC320Flight((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry39)), posX, posY, GenDynObjManagerID(), distance, true);
        area.SetOwnerID(atkType);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual NPC320Flight SpawnNpc320Flight(int posX, int posY, int atkType, float speedX, float lifetime) 
    {
        // This overload constructs with false, then sets the horizontal speed and calls
        // SetMoveVector with lifetime before adding the object; it makes no SetOwnerID call.
        var area = new NPC320Flight((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry39)), posX, posY, GenDynObjManagerID(), atkType, false);
        area.SetMoveSpeedX(speedX);
        area.SetMoveVector(lifetime);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual NPC330Flight SpawnNpc330Flight(int posX, int posY, int atkType, int distance) 
    {
        // Same two-overload shape as SpawnNpc320Flight, built from the ObjectIdEntry40 asset.
        var area = new NPC330Flight((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry40)), posX, posY, GenDynObjManagerID(), distance, true);
        area.SetOwnerID(atkType);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual NPC330Flight SpawnNpc330Flight(int posX, int posY, int atkType, float speedX, float lifetime) 
    {
        var area = new NPC330Flight((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry40)), posX, posY, GenDynObjManagerID(), atkType, false);
        area.SetMoveSpeedX(speedX);
        area.SetMoveVector(lifetime);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual PlayerElectBullet SpawnPlayerElectBullet(int posX, int posY, float effectiveAreaX, float effectiveAreaY, float targetAreaX, float targetAreaY, int atkType, float moveSpeedX, float sleepTimerMax, BasicPlayer player, int sceneID, BasePlayerState firstState) 
    {
        // sceneID goes into the constructor while the owner ID comes from atkType, the reverse of
        // the player thrower spawners, which set the owner from sceneID.
        var arrow = new PlayerElectBullet((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry18)), posX, posY, GenDynObjManagerID(), effectiveAreaX, effectiveAreaY, targetAreaX, targetAreaY, moveSpeedX, sleepTimerMax, player, sceneID, firstState);
        arrow.SetOwnerID(atkType);
        _dynamicObjectsList.Add(arrow);
        return arrow;
    }
    
    public virtual BossGhost SpawnBossGhost(int posX, int posY, int atkType, float ghostSpeedX, float ghostLifetimeMax) 
    {
        var area = new BossGhost((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry15)), posX, posY, GenDynObjManagerID(), ghostSpeedX, ghostLifetimeMax);
        area.SetOwnerID(atkType);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual BossElectSwirl SpawnBossElectSwirl(int posX, int posY, int atkType, float speedX, float timerMax, float slideMax) 
    {
        var area = new BossElectSwirl((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry17)), posX, posY, GenDynObjManagerID(), speedX, timerMax, slideMax);
        area.SetOwnerID(atkType);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual FreezeArrow CreateFreezeArrow(int posX, int posY, float effectiveAreaX, float effectiveAreaY, float targetAreaX, float targetAreaY, float moveSpeedX, bool isAttackLeft, BasicPlayer player, int atkType, float slowDown, int slowDownLevel, BasePlayerState firstState) 
    {
        var arrow = new FreezeArrow((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry06)), posX, posY, GenDynObjManagerID(), effectiveAreaX, effectiveAreaY, targetAreaX, targetAreaY, moveSpeedX, isAttackLeft, slowDown, player, slowDownLevel, firstState);
        arrow.SetOwnerID(atkType);
        _dynamicObjectsList.Add(arrow);
        return arrow;
    }
    
    public virtual IceBallBullet SpawnIceBallBullet(int posX, int posY, float targetAreaX, float targetAreaY, float moveSpeedX, float lifetime, float moveDuration, BasicPlayer player, int sceneID, int atkType, BasePlayerState firstState) 
    {
        // No SetOwnerID call here; sceneID and atkType are passed only to the constructor.
        var arrow = new IceBallBullet((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry42)), posX, posY, GenDynObjManagerID(), targetAreaX, targetAreaY, moveSpeedX, lifetime, moveDuration, player, sceneID, atkType, firstState);
        _dynamicObjectsList.Add(arrow);
        return arrow;
    }
    
    public virtual Gas CreateGas(BaseNPC npc, int posX, int posY, float lifetimeMax) 
    {
        // The owner ID is the NPC's hit force, so npc must not be null; calling GetHitForce on
        // null throws after the gas has been built but before it is listed.
        var gas = new Gas((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry03)), posX, posY, GenDynObjManagerID(), lifetimeMax);
        gas.SetOwnerID(npc.GetHitForce());
        _dynamicObjectsList.Add(gas);
        return gas;
    }
    
    public virtual SuperGas SpawnSuperGas(BaseNPC npc, int posX, int posY, float lifetimeMax) 
    {
        // SuperGas reuses the Gas asset entry ObjectIdEntry03 and takes its owner the same way.
        var gas = new SuperGas((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry03)), posX, posY, GenDynObjManagerID(), lifetimeMax);
        gas.SetOwnerID(npc.GetHitForce());
        _dynamicObjectsList.Add(gas);
        return gas;
    }
    
    public virtual EnvGas SpawnEnvGas(int posX, int posY, float depth) 
    {
        // A damage step of 999999 is passed where the other overload takes a caller's value.
        var gas = new EnvGas((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry05)), posX, posY, GenDynObjManagerID(), depth, 999999);
        _dynamicObjectsList.Add(gas);
        return gas;
    }

    public virtual EnvGas SpawnEnvGas(int posX, int posY, float depth, float damageStep)
    {
        var gas = new EnvGas((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry05)), posX, posY, GenDynObjManagerID(), depth, damageStep);
        _dynamicObjectsList.Add(gas);
        return gas;
    }

    /// <summary>
    /// Marks only the first matching gas in list order; other gases with the same hit force stay.
    /// </summary>
    public virtual void ExtinguishEnvGas(int atkType) 
    {
        EnvGas gas = null;
        for (var i = 0; i < _dynamicObjectsList.Count; i++) 
        {
            // Marking does not remove the gas from the list; UpdateObjects does that later. So a
            // second call with the same atkType before the next update finds and marks the same
            // gas again, not the next one. For example, two gases with hit force 5 need an
            // UpdateObjects between two calls to mark both.
            if (EntityClassifier.IsOfClass(_dynamicObjectsList[i].GetClass(), EntityData.ENV_GAS) && !(_dynamicObjectsList[i] as EnvGas == null) && _dynamicObjectsList[i].GetHitForce() == atkType) 
            {
                gas = _dynamicObjectsList[i] as EnvGas;
                break;
            }
        }
        if (!(gas == null))
            gas.MarkForDestruction();
    }
    
    public virtual NPCThrow CreateNpcThrow(BaseNPC npc, int posX, int posY, int initCounter, int hitCounter) 
    {
        // The two counters come before the manager ID in this constructor. SuperNPCThrow below is
        // built from the same ObjectIdEntry12 asset.
        var gas = new NPCThrow((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry12)), posX, posY, initCounter, hitCounter, GenDynObjManagerID());
        gas.SetOwnerID(npc.GetHitForce());
        _dynamicObjectsList.Add(gas);
        return gas;
    }
    
    public virtual SuperNPCThrow SpawnSuperNpcThrow(BaseNPC npc, int posX, int posY, int initCounter, int hitCounter) 
    {
        var gas = new SuperNPCThrow((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry12)), posX, posY, initCounter, hitCounter, GenDynObjManagerID());
        gas.SetOwnerID(npc.GetHitForce());
        _dynamicObjectsList.Add(gas);
        return gas;
    }
    
    /// <summary>
    /// subNum is a float, so a fractional count spawns the whole number rounded up (2.5 spawns 3).
    /// Each bomb lands a random distance from the origin on each axis, either side, drawn from
    /// [BaseDamage, ExplosionSize). The landing Y is clamped to the level's bounds; X is not
    /// clamped.
    /// </summary>
    public virtual void SpawnClusterBombs(int posX, int posY, float subNum, float speed, bool isLeftDirect, BasicPlayer player) 
    {
        // The int counter is compared with the float subNum, so a subNum of 0 or less spawns
        // nothing.
        for (var i = 0; i < subNum; i++) 
        {
            float ex = posX;
            int rangeDoDirect;
            // Each bomb draws its own X side here and its own Y side below, so the two signs are
            // independent and all four diagonal quadrants can occur.
            if (Random.value <= 0.5f) 
            {
                rangeDoDirect = -1;
            }
            else
            {
                rangeDoDirect = 1;
            }
            // Rounds toward zero when cast to int, so negative offsets are rounded up.
            var relx = (int)(ex + rangeDoDirect * Random.Range((float)ClusterBomb.BaseDamage, ClusterBomb.ExplosionSize));
            // Example: posY 200, side -1 and a drawn distance of 30.7 give 169.3, cast to 169,
            // before the clamp below.
            var rely = (int)(posY + (Random.value <= 0.5f ? -1 : 1) * Random.Range((float)ClusterBomb.BaseDamage, ClusterBomb.ExplosionSize));
            // The upper bound is applied first and the lower bound second, so if GetLowerZ ever
            // exceeded GetUpperZ the result would be GetLowerZ.
            rely = Mathf.Min(rely, MonoBasicLevel.levelManager.GetUpperZ());
            rely = Mathf.Max(rely, MonoBasicLevel.levelManager.GetLowerZ());
            // The constructor receives both the original posX, posY and the offset relx, rely. No
            // owner ID is set on cluster bombs.
            var go = new ClusterBomb((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry34)), posX, posY, relx, rely, GenDynObjManagerID(), speed, isLeftDirect, player);
            _dynamicObjectsList.Add(go);
        }
    }
    
    public virtual BaseWingman SpawnWingman(int weaTypeID, BasicPlayer player) 
    {
        // If BaseWingman reports the WINGMAN_BASE class, UpdateObjects never culls it by distance,
        // and it stays listed until it is marked for destruction.
        var wingman = new BaseWingman((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry35)), GenDynObjManagerID(), weaTypeID, player);
        _dynamicObjectsList.Add(wingman);
        return wingman;
    }
    
    public virtual BaseAutomissle SpawnAutomissle(float relPositionX, float relPositionY, IAttackerUnit missleType, bool isLeftDirect, float moveSpeedTop, BasicPlayer player, int sceneID) 
    {
        var mis = new BaseAutomissle((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry36)), missleType, GenDynObjManagerID(), relPositionX, relPositionY, isLeftDirect, moveSpeedTop, player, sceneID);
        _dynamicObjectsList.Add(mis);
        return mis;
    }
    
    public virtual NPC160Throw SpawnNpc160Throw(int initCounter, int hitCounter, int deltaPosX, int deltaPosY, int atkType, float moveSpeedX, float moveSpeedTop, float moveSpeedY160, BaseNPC npc) 
    {
        // No owner ID is set here; atkType and npc go only into the constructor.
        var thrower = new NPC160Throw((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry28)), initCounter, hitCounter, deltaPosX, deltaPosY, atkType, GenDynObjManagerID(), moveSpeedX, moveSpeedTop, moveSpeedY160, npc);
        _dynamicObjectsList.Add(thrower);
        return thrower;
    }
    
    public virtual NPCBomb SpawnNpcBomb(BaseNPC npc, int posX, int posY) 
    {
        // Same shape as CreateNpcThrow: the ObjectIdEntry11 asset is shared with SuperNPCBomb, and
        // the owner comes from the NPC's hit force.
        var bomb = new NPCBomb((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry11)), posX, posY, GenDynObjManagerID());
        bomb.SetOwnerID(npc.GetHitForce());
        _dynamicObjectsList.Add(bomb);
        return bomb;
    }
    
    public virtual SuperNPCBomb SpawnSuperNpcBomb(BaseNPC npc, int posX, int posY) 
    {
        var bomb = new SuperNPCBomb((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry11)), posX, posY, GenDynObjManagerID());
        bomb.SetOwnerID(npc.GetHitForce());
        _dynamicObjectsList.Add(bomb);
        return bomb;
    }
    
    /// <summary>
    /// Y is clamped into the level's range before construction, so an area requested outside it is
    /// placed on the edge. X is not clamped. The other area spawners that do this share the same
    /// rule.
    /// </summary>
    public virtual FireArea SpawnFireArea(int posX, int posY, float effectiveAreaX, float effectiveAreaY, float targetAreaX, BasicPlayer player) 
    {
        // Example: with a lower bound of 0 and an upper bound of 300, posY 350 becomes 300, posY
        // -20 becomes 0, and posY 120 is unchanged.
        posY = Mathf.Min(posY, MonoBasicLevel.levelManager.GetUpperZ());
        posY = Mathf.Max(posY, MonoBasicLevel.levelManager.GetLowerZ());
        var area = new FireArea((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry10)), posX, posY, GenDynObjManagerID(), effectiveAreaX, effectiveAreaY, targetAreaX, player);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual NPCFireArea SpawnNpcFireArea(int posX, int posY, float effectiveAreaX, float effectiveAreaY, float targetAreaX, BaseNPC npc) 
    {
        posY = Mathf.Min(posY, MonoBasicLevel.levelManager.GetUpperZ());
        posY = Mathf.Max(posY, MonoBasicLevel.levelManager.GetLowerZ());
        var area = new NPCFireArea((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry10)), posX, posY, GenDynObjManagerID(), effectiveAreaX, effectiveAreaY, targetAreaX, npc);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual EliteNPCFireArea SpawnEliteNpcFireArea(int posX, int posY, float effectiveAreaX, float effectiveAreaY, float targetAreaX, BaseNPC npc) 
    {
        posY = Mathf.Min(posY, MonoBasicLevel.levelManager.GetUpperZ());
        posY = Mathf.Max(posY, MonoBasicLevel.levelManager.GetLowerZ());
        var area = new EliteNPCFireArea((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry10)), posX, posY, GenDynObjManagerID(), effectiveAreaX, effectiveAreaY, targetAreaX, npc);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    /// <summary>
    /// This overload passes 999999 where the next overload passes the caller's lifetimeTargetMax,
    /// and both pass null where the other fire areas take an NPC.
    /// </summary>
    public virtual NPCFireArea SpawnNpcFireAreaTimed(int posX, int posY, float lifetimeMax) 
    {
        posY = Mathf.Min(posY, MonoBasicLevel.levelManager.GetUpperZ());
        posY = Mathf.Max(posY, MonoBasicLevel.levelManager.GetLowerZ());
        var area = new NPCFireArea((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry30)), posX, posY, GenDynObjManagerID(), lifetimeMax, 999999, NPCData.ChaseMaxRange, null);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual NPCFireArea SpawnNpcFireAreaTimed(int posX, int posY, float lifetimeMax, float lifetimeTargetMax) 
    {
        posY = Mathf.Min(posY, MonoBasicLevel.levelManager.GetUpperZ());
        posY = Mathf.Max(posY, MonoBasicLevel.levelManager.GetLowerZ());
        var area = new NPCFireArea((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry30)), posX, posY, GenDynObjManagerID(), lifetimeMax, lifetimeTargetMax, NPCData.ChaseMaxRange, null);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    /// <summary>
    /// Shortens the first matching fire area so that at most 1 unit of time remains; an area with
    /// less time left is not changed.
    /// </summary>
    public virtual void ExtinguishNpcFireArea(int atkType) 
    {
        NPCFireArea area = null;
        for (var i = 0; i < _dynamicObjectsList.Count; i++) 
        {
            if (EntityClassifier.IsOfClass(_dynamicObjectsList[i].GetClass(), EntityData.NPC_FIRE_AREA) && !(_dynamicObjectsList[i] as NPCFireArea == null) && _dynamicObjectsList[i].GetHitForce() == atkType) 
            {
                area = _dynamicObjectsList[i] as NPCFireArea;
                break;
            }
        }
        if (!(area == null)) 
        {
            // Examples: 4.5 left becomes 1; 0.8 left stays 0.8; exactly 1 is left as it is,
            // because the test is strictly greater than 1.
            var curr = area.GetExistTimeLeft();
            if (curr > 1)
                area.SetExistTimeLeft(1f);
        }
    }
    
    public virtual WideFireArea CreateWideFireArea(int posY, float posX, float effectiveAreaY, float targetAreaX) 
    {
        // The constructor takes posY first, then the manager ID, then posX. No owner ID is set and
        // posY is not clamped.
        var area = new WideFireArea((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry32)), posY, GenDynObjManagerID(), posX, effectiveAreaY, targetAreaX, NPCData.ChaseTriggerRange);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual void InspectWideFireArea(int atkType) 
    {
        WideFireArea area = null;
        for (var i = 0; i < _dynamicObjectsList.Count; i++) 
        {
            if (EntityClassifier.IsOfClass(_dynamicObjectsList[i].GetClass(), EntityData.WIDE_FIREAREA) && !(_dynamicObjectsList[i] as WideFireArea == null) && _dynamicObjectsList[i].GetHitForce() == atkType) 
            {
                area = _dynamicObjectsList[i] as WideFireArea;
                break;
            }
        }
        if (!(area == null)) 
        {
            var temp = area.GetCounterLifetimeMax();
        }
    }
    
    public virtual FrozenArea CreateFrozenArea(int posX, int posY, float effectiveAreaX, float effectiveAreaY, float targetAreaX, BaseNPC npc) 
    {
        posY = Mathf.Min(posY, MonoBasicLevel.levelManager.GetUpperZ());
        posY = Mathf.Max(posY, MonoBasicLevel.levelManager.GetLowerZ());
        var area = new FrozenArea((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry52)), posX, posY, GenDynObjManagerID(), effectiveAreaX, effectiveAreaY, targetAreaX, npc);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual FrozenArea SpawnUnownedFrozenArea(int posX, int posY, float lifetime, float deltaPosX, float deltaPosY) 
    {
        posY = Mathf.Min(posY, MonoBasicLevel.levelManager.GetUpperZ());
        posY = Mathf.Max(posY, MonoBasicLevel.levelManager.GetLowerZ());
        // Passes null in place of an NPC, with lifetime and deltas where CreateFrozenArea passes
        // area sizes; posY is still clamped.
        var area = new FrozenArea((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry52)), posX, posY, GenDynObjManagerID(), lifetime, deltaPosX, deltaPosY, null);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual WorldBossFireArea SpawnWorldBossFireArea(int sceneID, float spawnDelta) 
    {
        // sceneID goes to the constructor only; SetOwnerID is not called.
        var area = new WorldBossFireArea((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry51)), sceneID, GenDynObjManagerID(), spawnDelta);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual HPArea CreateHPArea(int posX, int posY, float effectiveAreaX, float effectiveAreaY, float targetAreaX, BasicPlayer player) 
    {
        // Unlike the fire and frozen areas, the HP, stimulate and black hole areas do not clamp
        // posY.
        var area = new HPArea((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry20)), posX, posY, GenDynObjManagerID(), effectiveAreaX, effectiveAreaY, targetAreaX, player);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual StimulateArea SpawnStimulateArea(int posX, int posY, float effectiveAreaX, float effectiveAreaY, float targetAreaX, BasicPlayer player) 
    {
        var area = new StimulateArea((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry21)), posX, posY, GenDynObjManagerID(), effectiveAreaX, effectiveAreaY, targetAreaX, player);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual BaseExplosion SpawnBaseExplosion(Vector3 position, BasicPlayer player, BasePlayerState firstState, List<int> damageRange, float radiusX, float radiusY, float targetAreaX, float targetAreaY, float explodeRate, float lifetimeMax, float hitLifetimeMax, float speedAlpha, float speedAlphaMax, int explodeCounter, Boo.Lang.ICallable onExplode) 
    {
        // damageRange and onExplode are handed to the constructor as given; this method makes no
        // copy of the list.
        var exp = new BaseExplosion((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry37)), GenDynObjManagerID(), position, player, firstState, damageRange, radiusX, radiusY, targetAreaX, targetAreaY, explodeRate, lifetimeMax, hitLifetimeMax, speedAlpha, speedAlphaMax, explodeCounter, onExplode);
        _dynamicObjectsList.Add(exp);
        return exp;
    }
    
    public virtual BlackHoleArea SpawnBlackHoleArea(int posX, int posY, float effectiveAreaX, float effectiveAreaY, float targetAreaX, BasicPlayer player) 
    {
        var area = new BlackHoleArea((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry33)), posX, posY, GenDynObjManagerID(), effectiveAreaX, effectiveAreaY, targetAreaX, player);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual BlackHoleArea SpawnUnownedBlackHoleArea(int posX, int posY, float lifetimeMax, float deltaPosX, float deltaPosY) 
    {
        var area = new BlackHoleArea((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry33)), posX, posY, GenDynObjManagerID(), lifetimeMax, deltaPosX, deltaPosY, null);
        _dynamicObjectsList.Add(area);
        return area;
    }
    
    public virtual BlackArrow CreateBlackArrow(Vector3 position, bool isAttackLeft) 
    {
        // No owner ID is set for this arrow.
        var arrow = new BlackArrow((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry38)), position, GenDynObjManagerID(), isAttackLeft);
        _dynamicObjectsList.Add(arrow);
        return arrow;
    }
    
    public virtual PlayerElectThunder SpawnPlayerElectThunder(int posX, int posY, float effectiveAreaX, float effectiveAreaY, float targetAreaX, int sceneID, BasicPlayer player) 
    {
        var thunder = new PlayerElectThunder((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry22)), posX, posY, GenDynObjManagerID(), effectiveAreaX, effectiveAreaY, targetAreaX, player);
        thunder.SetOwnerID(sceneID);
        _dynamicObjectsList.Add(thunder);
        return thunder;
    }

    public virtual BossElectThunder SpawnBossElectThunderIdle(int posX, int posY, float effectiveAreaX, float effectiveAreaY, float targetAreaX)
    {
        var thunder = new BossElectThunder((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry14)), posX, posY, GenDynObjManagerID(), effectiveAreaX, effectiveAreaY, targetAreaX);
        // An owner ID of -1 marks this object as having no owner; the other idle thunder spawners
        // do the same.
        thunder.SetOwnerID(-1);
        _dynamicObjectsList.Add(thunder);
        return thunder;
    }
    
    public virtual NPCElectThunder SpawnNpcElectThunder(int posX, int posY, float effectiveAreaX, float effectiveAreaY, float targetAreaX) 
    {
        var thunder = new NPCElectThunder((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry14)), posX, posY, GenDynObjManagerID(), effectiveAreaX, effectiveAreaY, targetAreaX);
        thunder.SetOwnerID(-1);
        _dynamicObjectsList.Add(thunder);
        return thunder;
    }

    public virtual AllAttackElectThunder SpawnAllAttackElectThunder(int posX, int posY, float effectiveAreaX, float effectiveAreaY, float targetAreaX)
    {
        // The three idle thunders load the same ObjectIdEntry14 asset as SpawnBossElectThunder and
        // differ only in the class constructed.
        var thunder = new AllAttackElectThunder((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry14)), posX, posY, GenDynObjManagerID(), effectiveAreaX, effectiveAreaY, targetAreaX);
        thunder.SetOwnerID(-1);
        _dynamicObjectsList.Add(thunder);
        return thunder;
    }

    public virtual SwordWave SpawnSwordWave(Vector3 position, float effectiveArea, float moveSpeed, float finalTargetPositionX, int cenPosX, BasicPlayer player, int sceneID, int level, BasePlayerState firstState) 
    {
        var wave = new SwordWave((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry41)), position, GenDynObjManagerID(), effectiveArea, moveSpeed, finalTargetPositionX, cenPosX, player, level, firstState);
        wave.SetOwnerID(sceneID);
        _dynamicObjectsList.Add(wave);
        return wave;
    }
    
    public virtual ChainLightning SpawnChainLightning(Vector3 position, Vector3 chainDeltaRange, IAttackerUnit enemyType, float damageProb, int damageResistDecay, int currChainNum, List<int> chainList, BasicPlayer player) 
    {
        // This constructor gets no ID from GenDynObjManagerID, only the fixed name
        // chain_lightning_1. Position and range are reduced to X and Z and cast to int, which
        // truncates toward zero: 12.9 becomes 12 and -3.7 becomes -3.
        var wave = new ChainLightning((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry43)), "chain_lightning_1", (int)position.x, (int)position.z, (int)chainDeltaRange.x, (int)chainDeltaRange.z, damageProb, damageResistDecay, currChainNum, chainList, player);
        _dynamicObjectsList.Add(wave);
        return wave;
    }
    
    public virtual NPC370FireBall SpawnNpc370FireBall(BaseNPC owner, float effectiveAreaX, float effectiveAreaY, float posX, float targetPosX, float speedY, float firebombRadius, float explodeTimer) 
    {
        var wave = new NPC370FireBall((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry44)), GenDynObjManagerID(), effectiveAreaX, effectiveAreaY, posX, targetPosX, speedY, firebombRadius, explodeTimer);
        wave.SetOwnerID(owner.GetHitForce());
        _dynamicObjectsList.Add(wave);
        return wave;
    }
    
    public virtual NPC370Stone SpawnNpc370Stone(BaseNPC owner, float posX, float posY, float speedX, float speedY, float accY, float targetSpeedY, float movePosX, float movePosY) 
    {
        // posX and posY are truncated to int by the casts before construction.
        var wave = new NPC370Stone((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry45)), GenDynObjManagerID(), (int)posX, (int)posY, speedX, speedY, accY, targetSpeedY, movePosX, movePosY);
        wave.SetOwnerID(owner.GetHitForce());
        _dynamicObjectsList.Add(wave);
        return wave;
    }
    
    public virtual NPC370SwordWave SpawnNpc370SwordWave(Vector3 serverPosition, float effectiveArea, float moveSpeed, float finalTargetPositionX, float cenPosXLeft, float damageArea, float followDeltaX, float followDeltaY, BaseNPC owner, int atkType) 
    {
        var wave = new NPC370SwordWave((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry46)), serverPosition, GenDynObjManagerID(), effectiveArea, moveSpeed, finalTargetPositionX, cenPosXLeft, damageArea, followDeltaX, followDeltaY, owner);
        wave.SetOwnerID(atkType);
        _dynamicObjectsList.Add(wave);
        return wave;
    }
    
    public virtual NPC370ImprisonArea SpawnNpc370ImprisonArea(float posX, float posY, float moveSpeedX, float moveSpeedY, float accY, float duration, BaseNPC owner, int atkType) 
    {
        var wave = new NPC370ImprisonArea((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry47)), (int)posX, (int)posY, GenDynObjManagerID(), moveSpeedX, moveSpeedY, accY, duration, owner);
        wave.SetOwnerID(atkType);
        _dynamicObjectsList.Add(wave);
        return wave;
    }
    
    public virtual NPC370FirePillar CreateNPC370FirePillar(Vector3 serverPosition, float effectiveArea, float effectiveAreaY, float posX, float targetPosX, float moveSpeedX, float followX, float followY, float targetLifetimeMax, BaseNPC owner, float lifeTimerMax, int atkType) 
    {
        var wave = new NPC370FirePillar((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry48)), serverPosition, GenDynObjManagerID(), effectiveArea, effectiveAreaY, posX, targetPosX, moveSpeedX, followX, followY, targetLifetimeMax, owner, lifeTimerMax);
        wave.SetOwnerID(atkType);
        _dynamicObjectsList.Add(wave);
        return wave;
    }

    public virtual NPC370FireBlast SpawnNpc370FireBlast(Vector3 serverPosition, float target, float speedX, float maxLifetime, BaseNPC owner, int atkType)
    {
        var blast = new NPC370FireBlast((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry49)), serverPosition, GenDynObjManagerID(), target, speedX, maxLifetime, owner);
        blast.SetOwnerID(atkType);
        _dynamicObjectsList.Add(blast);
        return blast;
    }
    
    public virtual NPC370EarthBurst SpawnNpc370EarthBurst(Vector3 serverPosition, float effectiveArea, float effectiveAreaY, float targetPosX, float lifetimeMax, int atkType) 
    {
        var pillar = new NPC370EarthBurst((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry50)), serverPosition, GenDynObjManagerID(), effectiveArea, effectiveAreaY, targetPosX, lifetimeMax);
        pillar.SetOwnerID(atkType);
        _dynamicObjectsList.Add(pillar);
        return pillar;
    }
    
    public virtual BlastWave SpawnBlastWave(BasicPlayer player, BasePlayerState firstState, int posX, int posY, float effectiveAreaX, float effectiveAreaY, bool isKeepAlwaysFront) 
    {
        // The owner is the player's hit force, so player must not be null.
        var arrow = new BlastWave((GameObject)AssetBundleDataV2.LoadAsset(DynamicObjectData.GetObjectPath(DynamicObjectData.ObjectIdEntry53)), player, firstState, posX, posY, effectiveAreaX, effectiveAreaY, isKeepAlwaysFront, GenDynObjManagerID());
        arrow.SetOwnerID(player.GetHitForce());
        _dynamicObjectsList.Add(arrow);
        return arrow;
    }
    
    //Get
    private int GenDynObjManagerID() 
    {
        // The counter is incremented before use, so successive calls use 1, 2, 3 and so on.
        _sequenceID += 1;
        // The counter is combined with LevelConstants.TypeTag1 by bitwise OR, so every generated
        // ID carries the tag's set bits, and the counter's bits show through only where the tag
        // has zeros.
        return _sequenceID | LevelConstants.TypeTag1;
    }
    
    public virtual List<BaseDynamicObject> GetDynamicObjects() 
    {
        // Returns the live list, not a copy; callers that add or remove items change what
        // UpdateObjects processes.
        return _dynamicObjectsList;
    }
    
    public virtual List<IAttackerUnit> CreateEmptyTargetList() 
    {
        // Returns a new empty list on each call; the manager keeps no reference to it.
        return new List<IAttackerUnit>();
    }
    
    /// <summary>
    /// The scan runs from the end with no break, so the last match it assigns is the earliest one
    /// in list order. The match is on GetLevel(), not on the manager ID. Returns null when nothing
    /// matches.
    /// </summary>
    public virtual BaseDynamicObject FindLastById(int instanceID) 
    {
        BaseDynamicObject dyn = null;
        // Example: objects at indexes 1 and 4 both match. The loop assigns index 4 first and then
        // index 1, so the object at index 1 is returned.
        for (var i = _dynamicObjectsList.Count - 1; i >= 0; i--) 
        {
            if (_dynamicObjectsList[i].GetLevel() == instanceID)
                dyn = _dynamicObjectsList[i];
        }
        return dyn;
    }
    
    /// <summary>
    /// Same scan as FindLastById, also filtered by class; the earliest object in list order that
    /// matches both wins.
    /// </summary>
    public virtual BaseDynamicObject FindLastByIdAndClass(int instanceID, int dynType) 
    {
        BaseDynamicObject dyn = null;
        for (var i = _dynamicObjectsList.Count - 1; i >= 0; i--) 
        {
            if (_dynamicObjectsList[i].GetLevel() == instanceID)
            {
                if (EntityClassifier.IsOfClass(_dynamicObjectsList[i].GetClass(), dynType))
                    dyn = _dynamicObjectsList[i];
            }
        }
        return dyn;
    }
    
    /// <summary>
    /// Coroutine. Scans from newest to oldest for an unmatched object with this level and class,
    /// marks it with payload, and stops. If none is found it retries on each of the next frames, up
    /// to 3 passes in all, then gives up without a result.
    /// </summary>
    public virtual IEnumerator EnumerateSwordWaveTriggers(int searchId, int searchClass, int payload) 
    {
        // The post-decrement test runs passes with remaining at 3, 2 and 1, then stops: three
        // scans, each failed scan followed by a yield, including the last.
        var remaining = 3;
        while (remaining-- > 0)
        {
            for (var i = _dynamicObjectsList.Count - 1; i >= 0; i--) 
            {
                var currDynObj = _dynamicObjectsList[i];
                // Already matched objects are skipped, so repeated calls with the same search
                // values pair with different objects, newest first, because the scan runs
                // backwards.
                if (currDynObj.IsMatched())
                    continue;
                if (currDynObj.GetLevel() == searchId && EntityClassifier.IsOfClass(currDynObj.GetClass(), searchClass)) 
                {
                    currDynObj.SetMatched(payload);
                    // yield break ends the coroutine at once, so at most one object is marked per
                    // call.
                    yield break;
                }
            }
            // When run through StartCoroutine this waits until the next frame, and the list can
            // change between scans.
            yield return null;
        }
    }
    
    /// <summary>
    /// Coroutine. Acts on the first object matched to actorId: a forward action calls Expire;
    /// otherwise it calls Kill followed by ApplyAreaEffects, in that order. It tries for up to 4
    /// frames. The object is cast to BaseThrower, so the match must be a thrower.
    /// </summary>
    public virtual IEnumerator EnumerateThrowerActions(int atkType, int actorId, bool isForward) 
    {
        // The same post-decrement count as the sword-wave search, giving four scans with a yield
        // after each failed one.
        var remaining = 4;
        while (remaining-- > 0)
        {
            // The list must not change while this foreach runs. Control yields only after the loop
            // has ended, so other frames' changes cannot interrupt it.
            foreach (BaseDynamicObject currDynObj in _dynamicObjectsList) 
            {
                // Unlike the sword-wave search, this takes the first match in forward order, the
                // oldest, and applies no class filter.
                if (!currDynObj.IsMatched())
                    continue;
                if (!currDynObj.IsMatchedWith(actorId))
                    continue;
                if (isForward) 
                {
                    (currDynObj as BaseThrower).__nf25a3ecbac0116fdbb747757();
                }
                else
                {
                    (currDynObj as BaseThrower).Kill();
                    (currDynObj as BaseThrower).ApplyAreaEffects();
                }
                // After one object is acted on the coroutine ends, so at most one thrower is
                // handled per call.
                yield break;
            }
            yield return null;
        }
    }
    
    /// <summary>
    /// Returns the first thrower of class ObjectIdEntry07 in list order that is matched to actorId,
    /// or null.
    /// </summary>
    public virtual BaseThrower FindFirstThrower(int actorId) 
    {
        BaseThrower trapReturn = null;
        for (var i = 0; i < _dynamicObjectsList.Count; i++) 
        {
            if (!EntityClassifier.IsOfClass(_dynamicObjectsList[i].GetClass(), DynamicObjectData.ObjectIdEntry07))
                continue;
            if (!_dynamicObjectsList[i].IsMatched())
                continue;
            if (!_dynamicObjectsList[i].IsMatchedWith(actorId))
                continue;
            // A match that is not a BaseThrower gives null from the as cast, and the break then
            // returns null even if a later object would have qualified.
            trapReturn = _dynamicObjectsList[i] as BaseThrower;
            break;
        }
        return trapReturn;
    }
    
    public virtual List<IHitInfoProvider> GetAllThrowers() 
    {
        var refinedResult = new List<IHitInfoProvider>();
        // A new list each call, holding class ObjectIdEntry07 objects in list order. An object
        // that does not implement IHitInfoProvider is still added, as a null entry, since the as
        // cast does not skip it.
        var len = 0;
        len = 0;
        for (; len < _dynamicObjectsList.Count; len++) 
        {
            if (EntityClassifier.IsOfClass(_dynamicObjectsList[len].GetClass(), DynamicObjectData.ObjectIdEntry07))
                refinedResult.Add(_dynamicObjectsList[len] as IHitInfoProvider);
        }
        return refinedResult;
    }
    
    /// <summary>
    /// Filters by class mask, owner (GetLevel), thrower type and default ID, in list order, oldest
    /// first. The spawn caps rely on this order to expire the oldest first.
    /// </summary>
    public virtual List<BaseThrower> GetThrowersByKind(int type, int dynMask, int sceneID) 
    {
        var refinedResult = new List<BaseThrower>();
        var len = 0;
        len = 0;
        for (; len < _dynamicObjectsList.Count; len++) 
        {
            // The conditions are nested, so each is checked only if the one before passed.
            // Example: two throwers with the right class and owner, default IDs 7 and 9; with type
            // 7 only the first is returned.
            if (EntityClassifier.IsOfClass(_dynamicObjectsList[len].GetClass(), dynMask))
                if (_dynamicObjectsList[len].GetLevel() == sceneID)
                    if (!(_dynamicObjectsList[len] as BaseThrower == null))
                        if ((_dynamicObjectsList[len] as BaseThrower).GetDefaultID() == type)
                            refinedResult.Add(_dynamicObjectsList[len] as BaseThrower);
        }
        return refinedResult;
    }
    
    /// <summary>
    /// Matches any of the given classes together with the owner ID. Results are in list order.
    /// </summary>
    public virtual List<BaseDynamicObject> GetObjectsByClassesAndId(int[] dynTypes, int instanceID) 
    {
        var refinedResult = new List<BaseDynamicObject>();
        for (var i = 0; i < _dynamicObjectsList.Count; i++) 
        {
            // Returns a new list; each object is added at most once, even if it matches several of
            // the given classes.
            if (EntityClassifier.IsOfClass(_dynamicObjectsList[i].GetClass(), dynTypes))
                if (_dynamicObjectsList[i].GetLevel() == instanceID)
                    refinedResult.Add(_dynamicObjectsList[i]);
        }
        return refinedResult;
    }
    
    public virtual int GetBatteryNum() 
    {
        // Returns the count cached by UpdateObjects without scanning, so batteries spawned since
        // the last update are not included yet.
        return _existBatteryNum;
    }
}
