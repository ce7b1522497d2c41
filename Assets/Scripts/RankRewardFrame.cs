/*
 * Builds one entry of the rank reward list from a prefab, named by its index. It shows the rank
 * range, the reward name and description, and an equipment icon button placed over the prefab's
 * "Icon" placeholder. Input is passed only to that icon. Tapping the icon closes the reward menu
 * bar and opens the equipment detail page for the reward's equipment, recording the bar's page
 * index. Whoever holds the frame destroys its view through DestroyFrameView.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RankRewardFrame : SimpleRectButtonBase, Combat.IPlayerRef
{
    /// <summary>
    /// OnClick and PlayClickSound act only while this is set.
    /// </summary>
    private ICallable _callBack;

    private GameObject _frameView;

    private EquipmentOnlyIconFrame _iconButton;

    private RankRewardItem _rankRewardBase;

    /// <summary>
    /// The list index, also used as the view's name.
    /// </summary>
    private int _id;

    private static int RANK_NUMBER_ID=10889;

    private static int RANK_NUMBER_TEXT=10898;

    private static int RANK_NUMBER_TEXT_TYPE=10899;

    /// <summary>
    /// Passed to the base as the width and height of the frame's button area.
    /// </summary>
    private static int MONSTERICON_WIDTH=375;

    private static int MONSTERICON_HEIGHT=120;

    private static int HIGHTLIGHT_BUTTON_SIZE=135;

    /// <summary>
    /// Builds the entry for one reward: the rank range it is given to, its name and description,
    /// and its item icon, which opens the equipment detail page when tapped.
    /// </summary>
    public RankRewardFrame(int index, RankRewardItem item) : base(null, null, MONSTERICON_WIDTH, MONSTERICON_HEIGHT)
    {
        _id = index;
        _rankRewardBase = item;
        _frameView = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InsideWorld/RankRewardFrame"));
        // Index 3 names the view "3".
        _frameView.name = GetName();
        // A range of one rank shows that rank alone, such as "1"; a longer one shows "4-10".
        string range = item.GetRangeFrom() == item.GetRangeTo() ? string.Empty + item.GetRangeFrom() : item.GetRangeFrom() + "-" + item.GetRangeTo();
        CommonMenuUIData.SetTextById(_frameView.transform.Find("RankTitle"), RANK_NUMBER_ID, CommonMenuUIData.ColorOrange, true);
        // Reward type 1 takes RANK_NUMBER_TEXT as its prefix and any other type
        // RANK_NUMBER_TEXT_TYPE; the range string is then appended.
        CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("RankText"), LocalizationGeneralLogicData.GetText(item.GetRewardType() == 1 ? RANK_NUMBER_TEXT : RANK_NUMBER_TEXT_TYPE) + range, CommonMenuUIData.ColorOrange, true);
        CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("NameText"), item.GetName(), CommonMenuUIData.ColorOrange, true);
        CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("DespText"), item.GetDescription(), CommonMenuUIData.ColorGrayMedium, true);
        _iconButton = new EquipmentOnlyIconFrame(new CompilerGenerated.ButtonCallback(OpenEquipmentDetail), item.GetEquipId(), item.GetStar(), item.GetLevel());
        _iconButton.GetTransform().parent = _frameView.transform;
        _iconButton.GetTransform().localPosition = _frameView.transform.Find("Icon").localPosition;
        // The placeholder is only a position marker, so it is hidden by scaling it to zero.
        _frameView.transform.Find("Icon").localScale = Vector3.zero;
        SetButtons(_frameView.transform, _frameView.transform);
    }

    /// <summary>
    /// The reward bar is closed even when the detail page is already open, in which case nothing
    /// new opens.
    /// </summary>
    public virtual void OpenEquipmentDetail()
    {
        MonoInsideWorldRewardMenuBar _loc2 = null;
        if (GameObject.Find("InsideWorldRewardMenuBar") != null)
        {
            _loc2 = (MonoInsideWorldRewardMenuBar)GameObject.Find("InsideWorldRewardMenuBar").GetComponent(typeof(MonoInsideWorldRewardMenuBar));
            _loc2.Destroy();
        }
        if (GameObject.Find("EquipmentDetailPageManager") == null)
        {
            UnityEngine.Object _loc4 = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager"));
            _loc4.name="EquipmentDetailPageManager";
            // Found by tag right after it is created, so the prefab must carry the
            // EquipmentDetailPageManager tag.
            MonoEquipmentDetailPageManager _loc6 = (MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager));
            _loc6.Init(_rankRewardBase.GetEquipBase(),MonoEquipmentDetailPageManager.FROM_INSIDEWORLD_RANKREWARD);
            if (_loc2 != null)
            {
                // Stored in a static field only when a reward bar was found above.
                MonoEquipmentDetailPageManager.FROM_INSIDEWORLD_RANKREWARD_INDEX=_loc2.GetPage();
            }
        }
    }

    public override void OnClick()
    {
        if (!RuntimeServices.EqualityOperator(_callBack, null))
        {
            _callBack.Call(new object[]{_rankRewardBase});
        }
    }

    public override void PlayClickSound()
    {
        if (!RuntimeServices.EqualityOperator(_callBack, null) && GameObject.FindWithTag("MainMenuTab") != null)
        {
            ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
        }
    }

    /// <summary>
    /// Child objects such as the icon button are destroyed with the frame view.
    /// </summary>
    public virtual void DestroyFrameView()
    {
        UnityEngine.Object.Destroy(_frameView);
    }

    public virtual Transform GetTransform()
    {
        return _frameView.transform;
    }

    public virtual int GetId()
    {
        return HIGHTLIGHT_BUTTON_SIZE;
    }

    public virtual string GetName()
    {
        return string.Empty+_id;
    }

    /// <summary>
    /// The base's input handling is not called, so only the icon responds to input.
    /// </summary>
    public override void ProcessInput()
    {
        if (!RuntimeServices.EqualityOperator(_iconButton, null))
        {
            _iconButton.ProcessInput();
        }
    }

    protected override void ShowPressedVisual()
    {
    }

    protected override void ShowReleasedVisual()
    {
    }
}
