/*
 * Builds a clickable square icon for one piece of equipment from a prefab. The icon comes from one
 * of three texture sources, chosen by the equipment's type id, or from a placeholder sheet when
 * ApplyHiddenIcon is called. The five-parameter constructor creates the view first. Initialize
 * then builds the EquipmentMetaBase, the "+bonus" text and the new mark, and RefreshIcon picks a
 * material and rewrites the Icon mesh UVs to select one atlas cell. Materials are cached in static
 * fields that every instance shares, and equipment atlas pages live in
 * EquipmentFrame.IconMaterials. A click passes the EquipmentMetaBase to the callback, and
 * DestroyView removes the created view.
 */
using System;
using System.Linq;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public partial class EquipmentOnlyIconFrame : SimpleRectButtonBase, Combat.IPlayerRef
{
    /// <summary>
    /// Convert.ToInt32 rounds 110.4 to 110, so together with IconHeight the base button gets a 110
    /// by 110 size.
    /// </summary>
    [NonSerialized]
    static System.Int32 IconWidth = System.Convert.ToInt32((110.4f));
    [NonSerialized]
    static System.Int32 IconHeight = System.Convert.ToInt32((110.4f));
    /// <summary>
    /// Only GetId reads this value.
    /// </summary>
    [NonSerialized]
    static System.Int32 UnitHeight = 200;
    /// <summary>
    /// Applied as a uniform scale to the StarText child when a bonus is shown, with StarTextBGScale
    /// used for its background.
    /// </summary>
    [NonSerialized]
    static System.Single StarTextScale = 4.8f;
    [NonSerialized]
    static System.Single StarTextBGScale = 0.7f;
    /// <summary>
    /// Geometry of the placeholder sheet used by ApplyHiddenIcon: 96-pixel cells on a 128 by 512
    /// texture. That gives 1 column (128 / 96 truncates to 1), and each cell is 0.75 wide and
    /// 0.1875 high in UV units.
    /// </summary>
    [NonSerialized]
    static System.Int32 HiddenIconCellSize = 96;
    [NonSerialized]
    static System.Int32 HiddenIconTextureWidth = 128;
    [NonSerialized]
    static System.Int32 HiddenIconTextureHeight = 512;
    /// <summary>
    /// Prefab instance owned by this frame. Every child lookup (Icon, IconBG, StarText, NewMark)
    /// goes through it, and DestroyView destroys it.
    /// </summary>
    private UnityEngine.GameObject _frameView;
    private Boo.Lang.ICallable _callBack;
    /// <summary>
    /// Cell number passed to the UV helpers, taken from the meta's tertiary stat.
    /// ApplyEquipmentIcon rewrites it in place to the position within the chosen atlas page, and
    /// the field keeps that reduced value.
    /// </summary>
    private System.Int32 _iconImageID;
    private System.Int32 _equipmentID;
    /// <summary>
    /// Built for every frame, even one with equipment id 0, so ApplyHiddenIcon, ProcessInput and
    /// OnClick see a meta after construction.
    /// </summary>
    private EquipmentMetaBase _equipBase;
    /// <summary>
    /// Loaded on the first ApplyHiddenIcon call and then shared by all frames.
    /// </summary>
    [NonSerialized]
    static UnityEngine.Material HiddenIconMaterial;
    /// <summary>
    /// Indexed by the meta's GetStatFour value to pick the placeholder cell. Values past the end of
    /// the table fall back to cell 1 in ApplyHiddenIcon.
    /// </summary>
    [NonSerialized]
    static System.Int32[] HiddenIconIndexByStar = new System.Int32[] { System.Convert.ToInt32(0), System.Convert.ToInt32(4), System.Convert.ToInt32(4), System.Convert.ToInt32(4), System.Convert.ToInt32(4), System.Convert.ToInt32(4), System.Convert.ToInt32(4) };
    /// <summary>
    /// Loaded on first use and shared. Badge entries use it for both the Icon and the IconBG quads.
    /// </summary>
    [NonSerialized]
    static UnityEngine.Material BadgeMaterial;
    /// <summary>
    /// Role materials indexed by image id. The array gets RoleCount + 1 slots on first use, so an
    /// id equal to RoleCount is a valid index, and each slot is loaded on demand.
    /// </summary>
    [NonSerialized]
    static UnityEngine.Material[] RoleIconMaterials;
    /// <summary>
    /// Each constructor sets this once construction has finished.
    /// </summary>
    private System.Boolean _constructed;

    /// <summary>
    /// Chains to the five-parameter constructor with bonus 1, level 0 and scale 1, so this frame
    /// shows a "+1" star text.
    /// </summary>
    public EquipmentOnlyIconFrame(Boo.Lang.ICallable callBack, System.Int32 equipmentId) : this(callBack, equipmentId, 1, 0, System.Convert.ToSingle(1))
    {
        if (!this._constructed)
        {
            this._constructed = true;
        };
    }

    /// <summary>
    /// Uses the same defaults, bonus 1 and level 0, but with a scale chosen by the caller.
    /// </summary>
    public EquipmentOnlyIconFrame(Boo.Lang.ICallable callBack, System.Int32 equipmentId, System.Single scale) : this(callBack, equipmentId, 1, 0, scale)
    {
        if (!this._constructed)
        {
            this._constructed = true;
        };
    }

    /// <summary>
    /// Uses level 0 and scale 1 with the given bonus.
    /// </summary>
    public EquipmentOnlyIconFrame(Boo.Lang.ICallable callBack, System.Int32 equipmentId, System.Int32 bonus) : this(callBack, equipmentId, bonus, 0, System.Convert.ToSingle(1))
    {
        if (!this._constructed)
        {
            this._constructed = true;
        };
    }

    /// <summary>
    /// Uses scale 1.
    /// </summary>
    public EquipmentOnlyIconFrame(Boo.Lang.ICallable callBack, System.Int32 equipmentId, System.Int32 bonus, System.Int32 level) : this(callBack, equipmentId, bonus, level, System.Convert.ToSingle(1))
    {
        if (!this._constructed)
        {
            this._constructed = true;
        };
    }

    /// <summary>
    /// Every other constructor chains to this one. The base button gets null transforms and the
    /// fixed icon size, and SetButtons below supplies the real transforms.
    /// </summary>
    public EquipmentOnlyIconFrame(Boo.Lang.ICallable callBack, System.Int32 equipmentId, System.Int32 bonus, System.Int32 level, System.Single scale) : base(null, null, IconWidth, IconHeight)
    {
        // The view must exist before Initialize runs, because Initialize looks up StarText and
        // NewMark under it.
        this._frameView = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentOnlyIconFrame")) as GameObject);
        // The scale applies uniformly to the whole prefab, while the base button keeps the fixed
        // IconWidth by IconHeight size.
        this._frameView.transform.localScale = (UnityEngine.Vector3.one * scale);
        this.Initialize(callBack, equipmentId, bonus, level);
        // An equipment id of 0 leaves the prefab's default icon material and UVs in place.
        if ((this._equipmentID != 0))
        {
            this.RefreshIcon();
        }
        ;
        // The frame is its own hit area and keeps one look, so both states are the view itself.
        this.SetButtons(this._frameView.transform, this._frameView.transform);
        this._constructed = true;
    }

    private void Initialize(Boo.Lang.ICallable callBack, System.Int32 equipmentId, System.Int32 bonus, System.Int32 level)
    {
        this._callBack = callBack;
        this._equipmentID = equipmentId;
        this._equipBase = (new EquipmentMetaBase(this._equipmentID, level, bonus));
        if ((this._equipmentID != 0))
        {
            // With equipment id 0 the image id stays at its default of 0.
            this._iconImageID = this._equipBase.GetTertiaryStat();
        }
        ;
        // A bonus of 0 or less leaves StarText and its background at their prefab scale. For
        // example, bonus 3 writes "+3" in amber and scales the text by 4.8.
        if ((bonus > 0))
        {
            (this._frameView.transform.Find("StarText") as Transform).localScale = (UnityEngine.Vector3.one * StarTextScale);
            (this._frameView.transform.Find("StarTextBG") as Transform).localScale = (UnityEngine.Vector3.one * StarTextBGScale);
            CommonMenuUIData.SetTextWithFont((this._frameView.transform.Find("StarText") as Transform), RuntimeServices.op_Addition("+", bonus), CommonMenuUIData.ColorAmber, false);
        }
        ;
        // Runs one input pass so that NewMark visibility matches IsNew as soon as the frame is
        // built.
        this.ProcessInput();
    }

    /// <summary>
    /// Dispatches on the type id: the extra kind uses the badge sheet, the skip kind uses the role
    /// icon sheet, and every other kind uses the equipment atlases. Each branch replaces the Icon
    /// material first, then sets UVs computed from that material's texture size.
    /// </summary>
    public virtual void RefreshIcon()
    {
        if ((this._equipBase.GetTypeId() == EquipmentGeneralLogicData.ExtraKindId))
        {
            this.ApplyBadgeIcon();
        }
        else
        {
            if ((this._equipBase.GetTypeId() == EquipmentGeneralLogicData.SkipKindId))
            {
                this.ApplyRoleIcon();
            }
            else
            {
                this.ApplyEquipmentIcon();
            }
            ;
        }
    }

    private void ApplyEquipmentIcon()
    {
        // Picks the atlas page from the 1-based image id. With IconsPerAtlas = N, ids 1 to N map
        // to page 0, ids N+1 to 2N map to page 1, and so on.
        System.Int32 materialIndex = ((this._iconImageID - 1) / EquipmentFrame.IconsPerAtlas);
        // If the page is negative, the Icon keeps its current material and the unreduced id is
        // used for the UVs.
        if ((materialIndex >= 0))
        {
            // Pages are cached in the dictionary shared with EquipmentFrame, so each page loads
            // once. Page 0 loads the asset name with no suffix, and later pages append the page
            // number.
            if ((!EquipmentFrame.IconMaterials.ContainsKey(materialIndex)))
            {
                EquipmentFrame.IconMaterials.Add(materialIndex, (AssetBundleDataV2.LoadAsset(RuntimeServices.op_Addition("MenusV2/Equipment/AllEquipmentIcons/AllEquipmentIcons", ((materialIndex > 0) ? (System.Object)materialIndex : string.Empty))) as Material));
            }
            ;
            ((this._frameView.transform.Find("Icon") as Transform).GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material = EquipmentFrame.IconMaterials[materialIndex];
            // Converts the id to its position inside the page; for example, id N+3 becomes 3 on
            // page 1.
            this._iconImageID -= (materialIndex * EquipmentFrame.IconsPerAtlas);
        }
        ;
        // The texture size is read back from whatever material the Icon now has, because the UV
        // helper needs pixel dimensions to locate the cell.
        System.Int32 textureWidth = ((((this._frameView.transform.Find("Icon") as Transform).GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material.mainTexture.width));
        System.Int32 textureHeight = ((((this._frameView.transform.Find("Icon") as Transform).GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material.mainTexture.height));
        ((this._frameView.transform.Find("Icon") as Transform).GetComponent(typeof(UnityEngine.MeshFilter)) as UnityEngine.MeshFilter).mesh.uv = EquipmentGeneralLogicData.GetIconUvs(this._iconImageID, textureWidth, textureHeight);
    }

    private void ApplyRoleIcon()
    {
        // Allocated once, on the first role icon request from any frame.
        if ((RoleIconMaterials == null))
        {
            RoleIconMaterials = (new UnityEngine.Material[(RoleGeneralLogicData.RoleCount + 1)]);
        }
        ;
        if (((UnityEngine.Object)RoleIconMaterials[this._iconImageID] == (UnityEngine.Object)null))
        {
            // The asset suffix is the id minus 1, raised to at least 1. So ids 1 and 2 both load
            // suffix 1 and id 5 loads suffix 4, and the result is cached under the unadjusted id.
            RoleIconMaterials[this._iconImageID] = (AssetBundleDataV2.LoadAsset(RuntimeServices.op_Addition("MenusV2/Friend/AllFriendIConsAdditional/AllFriendIcons", UnityEngine.Mathf.Max((this._iconImageID - 1), 1))) as Material);
        }
        ;
        ((this._frameView.transform.Find("Icon") as Transform).GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material = RoleIconMaterials[this._iconImageID];
        // The UVs always select cell 1 of the loaded sheet, because here the id chooses the
        // material rather than the cell.
        System.Int32 textureWidth = ((((this._frameView.transform.Find("Icon") as Transform).GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material.mainTexture.width));
        System.Int32 textureHeight = ((((this._frameView.transform.Find("Icon") as Transform).GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material.mainTexture.height));
        ((this._frameView.transform.Find("Icon") as Transform).GetComponent(typeof(UnityEngine.MeshFilter)) as UnityEngine.MeshFilter).mesh.uv = FriendGeneralLogicDataV2.GetFriendIconUvs(1, textureWidth, textureHeight);
    }

    private void ApplyBadgeIcon()
    {
        // Loaded once and shared by all frames.
        if (((UnityEngine.Object)BadgeMaterial) == (UnityEngine.Object)null)
        {
            BadgeMaterial = (AssetBundleDataV2.LoadAsset("MenusV2/VIP/VIPFrameBadge") as Material);
        }
        ;
        System.Int32 textureWidth = (BadgeMaterial.mainTexture.width);
        // The Icon shows the cell for the image id. IconBG is set to full scale and shows cell 1
        // of the same sheet behind it.
        System.Int32 textureHeight = (BadgeMaterial.mainTexture.height);
        ((this._frameView.transform.Find("Icon") as Transform).GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material = BadgeMaterial;
        ((this._frameView.transform.Find("Icon") as Transform).GetComponent(typeof(UnityEngine.MeshFilter)) as UnityEngine.MeshFilter).mesh.uv = EmblemGeneralLogicData.GetEmblemIconUVs(this._iconImageID, textureWidth, textureHeight);
        (this._frameView.transform.Find("IconBG") as Transform).localScale = UnityEngine.Vector3.one;
        ((this._frameView.transform.Find("IconBG") as Transform).GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material = BadgeMaterial;
        ((this._frameView.transform.Find("IconBG") as Transform).GetComponent(typeof(UnityEngine.MeshFilter)) as UnityEngine.MeshFilter).mesh.uv = EmblemGeneralLogicData.GetEmblemIconUVs(1, textureWidth, textureHeight);
    }

    /// <summary>
    /// Replaces the Icon with a placeholder cell from the fixed sheet, chosen by the meta's
    /// GetStatFour value. The UVs are computed here instead of through a helper. This can be called
    /// after construction to cover an icon already set by RefreshIcon.
    /// </summary>
    public virtual void ApplyHiddenIcon()
    {
        if (((UnityEngine.Object)HiddenIconMaterial) == (UnityEngine.Object)null)
        {
            HiddenIconMaterial = (AssetBundleDataV2.LoadAsset("MenusV2/Equipment/HideEquipmentMaterial/HideEquipmentIcon") as Material);
        }
        ;
        ((this._frameView.transform.Find("Icon") as Transform).GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material = HiddenIconMaterial;
        System.Int32 iconIndex = 1;
        // The index stays at 1 when there is no meta or when its star value is past the end of
        // HiddenIconIndexByStar.
        if ((this._equipBase != null) && (this._equipBase.GetStatFour() < HiddenIconIndexByStar.Length))
        {
            iconIndex = HiddenIconIndexByStar[this._equipBase.GetStatFour()];
        }
        ;
        System.Int32 columns = (HiddenIconTextureWidth / HiddenIconCellSize);
        // Finds the cell from a 1-based index in row-major order. With a single column, index 4
        // gives column 0 and row 3.
        System.Int32 column = ((iconIndex - 1) % columns);
        System.Int32 row = ((iconIndex - 1) / columns);
        // Worked UVs for index 4: each cell is 0.75 by 0.1875, and rows count down from v = 1. The
        // four entries are (0, 0.25), (0.75, 0.4375), (0.75, 0.25) and (0, 0.4375), and they map
        // in order onto the Icon mesh's vertices.
        System.Single cellWidth = (((System.Convert.ToSingle(0) + (System.Convert.ToSingle(HiddenIconCellSize))) / (System.Convert.ToSingle(HiddenIconTextureWidth))));
        System.Single cellHeight = (((System.Convert.ToSingle(0) + (System.Convert.ToSingle(HiddenIconCellSize))) / (System.Convert.ToSingle(HiddenIconTextureHeight))));
        ((this._frameView.transform.Find("Icon") as Transform).GetComponent(typeof(UnityEngine.MeshFilter)) as UnityEngine.MeshFilter).mesh.uv = (new UnityEngine.Vector2[] { new UnityEngine.Vector2((column * cellWidth), (1 - ((row + 1) * cellHeight))), new UnityEngine.Vector2(((column + 1) * cellWidth), (1 - (row * cellHeight))), new UnityEngine.Vector2(((column + 1) * cellWidth), (1 - ((row + 1) * cellHeight))), new UnityEngine.Vector2((column * cellWidth), (1 - (row * cellHeight))) });
    }

    /// <summary>
    /// Runs the base input handling first. NewMark is then shown at full scale when the meta
    /// reports IsNew and hidden with zero scale otherwise. A view without a NewMark child is left
    /// unchanged.
    /// </summary>
    public override void ProcessInput()
    {
        base.ProcessInput();
        if ((this._equipBase != null))
        {
            if (((UnityEngine.Object)this._frameView.transform.Find("NewMark")))
            {
                if (this._equipBase.IsNew())
                {
                    (this._frameView.transform.Find("NewMark") as Transform).localScale = UnityEngine.Vector3.one;
                }
                else
                {
                    (this._frameView.transform.Find("NewMark") as Transform).localScale = UnityEngine.Vector3.zero;
                };
            };
        };
    }

    public override void OnClick()
    {
        // With a null callback, a click does nothing beyond what the base class does.
        if ((!RuntimeServices.EqualityOperator(this._callBack, null)))
        {
            // The callback receives one argument, the EquipmentMetaBase built from the id, level
            // and bonus.
            this._callBack.Call((new System.Object[] { this._equipBase as System.Object }));
        };
    }

    public override void PlayClickSound()
    {
        // The sound plays through the main menu tab's audio manager, and only when an object
        // tagged MainMenuTab exists; otherwise the click is silent.
        if (((UnityEngine.Object)UnityEngine.GameObject.FindWithTag("MainMenuTab")))
        {
            ((UnityEngine.GameObject.FindWithTag("MainMenuTab") as GameObject).GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
        }
    }

    /// <summary>
    /// Empty, so pressing and releasing never change the frame's look.
    /// </summary>
    protected override void ShowPressedVisual()
    {
    }

    protected override void ShowReleasedVisual()
    {
    }

    /// <summary>
    /// Destroys only the created view; the shared static materials stay cached.
    /// </summary>
    public virtual void DestroyView()
    {
        UnityEngine.Object.Destroy((UnityEngine.Object)this._frameView);
    }

    public virtual UnityEngine.Transform GetTransform()
    {
        return (UnityEngine.Transform) (this._frameView.transform as Transform);
    }

    /// <summary>
    /// The name is the equipment id as text; for example, 1024 becomes "1024".
    /// </summary>
    public virtual System.String GetName()
    {
        return (System.String) (RuntimeServices.op_Addition(string.Empty, this._equipmentID));
    }

    /// <summary>
    /// Returns the class constant UnitHeight, 200, for every frame. GetEquipmentId gives the
    /// equipment id.
    /// </summary>
    public virtual System.Int32 GetId()
    {
        return (System.Int32) UnitHeight;
    }

    public virtual System.Int32 GetEquipmentId()
    {
        return (System.Int32) this._equipmentID;
    }

    public virtual EquipmentMetaBase GetEquipBase()
    {
        return (EquipmentMetaBase) this._equipBase;
    }
}
