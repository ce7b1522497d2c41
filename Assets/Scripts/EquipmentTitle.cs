/*
 * Builds the title bar for an equipment view from a prefab, all within the constructor. It first
 * narrows the background mesh by an amount chosen from the screen aspect category. Then, if an
 * EquipmentMetaBase is given, it adds the number, the name, a row of filled and empty stars, a
 * series icon and, for some weapons, an element mark under the view. DestroyView removes the view
 * along with everything parented to it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EquipmentTitle
{
    /// <summary>
    /// Horizontal gap between stars in the view's local units, applied after each star is parented.
    /// </summary>
    [NonSerialized]
    static System.Int32 StarSpacing = 34;
    [NonSerialized]
    static System.Single StarScale = 0.6f;
    /// <summary>
    /// World-space offsets from the view's position for the first star and for the series icon,
    /// applied before reparenting.
    /// </summary>
    [NonSerialized]
    static UnityEngine.Vector3 StarOffset = new UnityEngine.Vector3(System.Convert.ToInt32(235), System.Convert.ToInt32(0), -0.01f);
    [NonSerialized]
    static UnityEngine.Vector3 SeriesIconOffset = new UnityEngine.Vector3(System.Convert.ToInt32(-178), System.Convert.ToInt32(0), -0.01f);
    [NonSerialized]
    static System.Single SeriesIconScale = 0.35f;
    /// <summary>
    /// Amount subtracted from the x of four background vertices: 200 on ultra-wide screens, 40 on
    /// wide screens and 100 otherwise.
    /// </summary>
    [NonSerialized]
    static System.Single UltraWideShrink = 200;
    [NonSerialized]
    static System.Single WideShrink = 40;
    [NonSerialized]
    static System.Single DefaultShrink = 100;
    [NonSerialized]
    static System.Single ElementMarkScale = 0.9f;
    [NonSerialized]
    static System.Int32 ElementTextId = 10927;
    private UnityEngine.GameObject _frameView;
    private EquipmentMetaBase _equipBase;

    public EquipmentTitle(EquipmentMetaBase equipBase)
    {
        this._frameView = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentTitle") as GameObject) as UnityEngine.GameObject);
        // Works on a copy of the BG mesh vertices, so the edited array must be assigned back. The
        // mesh needs at least eight vertices.
        UnityEngine.Vector3[] vertices = ((((this._frameView.transform.Find("BG") as Transform).GetComponent(typeof(UnityEngine.MeshFilter)) as UnityEngine.MeshFilter).mesh.vertices));
        Single shrink;
        if ((GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide))
        {
            shrink = UltraWideShrink;
        }
        else if ((GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide))
        {
            shrink = WideShrink;
        }
        else
        {
            shrink = DefaultShrink;
        }
        ;
        // Moves vertices 4 to 7 toward negative x by the shrink amount, for example 40 units on a
        // wide screen.
        vertices[4].x = vertices[4].x - shrink;
        vertices[5].x = vertices[5].x - shrink;
        vertices[6].x = vertices[6].x - shrink;
        vertices[7].x = vertices[7].x - shrink;
        ((this._frameView.transform.Find("BG") as Transform).GetComponent(typeof(UnityEngine.MeshFilter)) as UnityEngine.MeshFilter).mesh.vertices = vertices;
        this._equipBase = equipBase;
        // With a null meta, only the resized background remains; no text, stars or icons are
        // added.
        if ((RuntimeServices.EqualityOperator(this._equipBase, null)))
        {
            return;
        }
        ;
        CommonMenuUIData.SetTextWithFont((this._frameView.transform.Find("NoText") as Transform), RuntimeServices.op_Addition("No.", this._equipBase.GetSortOrder()), CommonMenuUIData.ColorWhite, false);
        CommonMenuUIData.SetTextWithFont((this._frameView.transform.Find("NameText") as Transform), this._equipBase.GetName(), CommonMenuUIData.ColorOrange, true);
        System.Int32 star = (this._equipBase.GetStatFour());
        System.Int32 maxStar = (this._equipBase.GetMaxStar());
        // Creates one star per max level, filled for indices below the current level. Level 3 of 5
        // gives three StarUp and two StarDown.
        for (System.Int32 index = 0; ((index < maxStar)); index++)
        {
            UnityEngine.Transform starTrans;
            if ((index < star))
            {
                starTrans = ((UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/StarUp")) as GameObject).transform);
            }
            else
            {
                starTrans = ((UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/StarDown")) as GameObject).transform);
            }
            ;
            // Every star starts at the same world offset, is parented, and is then shifted by
            // index * 34 in local x, so the fifth star sits 136 units right of the first.
            starTrans.position = (this._frameView.transform.position + StarOffset);
            starTrans.localScale = UnityEngine.Vector3.one * StarScale;
            starTrans.parent = this._frameView.transform;
            Single starX = (starTrans.localPosition.x + index * StarSpacing);
            UnityEngine.Vector3 starPosition = (starTrans.localPosition);
            starPosition.x = starX;
            starTrans.localPosition = starPosition;
        }
        ;
        // The series asset name is the weight bonus padded to three digits with a leading P: 7
        // gives "P007", and 1234 stays "P1234".
        System.String seriesName = (RuntimeServices.op_Addition(string.Empty, this._equipBase.GetWeightBonus()));
        while (seriesName.Length < 3)
        {
            seriesName = "0" + seriesName;
        }
        ;
        seriesName = "P" + seriesName;
        UnityEngine.Transform seriesIcon = ((UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/SeriersIcons/" + seriesName)) as GameObject).transform);
        seriesIcon.position = (this._frameView.transform.position + SeriesIconOffset);
        seriesIcon.localScale = UnityEngine.Vector3.one * SeriesIconScale;
        seriesIcon.parent = this._frameView.transform;
        // The element mark is scaled in only for weapons whose element group is 1; otherwise it
        // keeps its prefab scale.
        if ((this._equipBase.GetTypeId() == EquipmentGeneralLogicData.WeaponKindId))
        {
            if ((DataLogicV2.GetElementGroup(this._equipBase.GetMetaId()) == 1))
            {
                (this._frameView.transform.Find("ElementMark") as Transform).localScale = UnityEngine.Vector3.one * ElementMarkScale;
                CommonMenuUIData.SetTextById((this._frameView.transform.Find("ElementMark/ElementText") as Transform), ElementTextId, CommonMenuUIData.ColorWhite, true);
            };
        };
    }

    /// <summary>
    /// Destroys the view together with the stars and series icon parented to it.
    /// </summary>
    public virtual void DestroyView()
    {
        UnityEngine.Object.Destroy((UnityEngine.Object)this._frameView);
    }

    public virtual UnityEngine.Transform GetTransform()
    {
        return (UnityEngine.Transform) (this._frameView.transform as Transform);
    }
}
