using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Reward list entry. Tapping it passes the reward item to the callback, and it can open the
/// equipment detail page.
/// </summary>
[Serializable]
public class RankRewardFrame : SimpleRectButtonBase, Combat.IPlayerRef
{
    private ICallable _callBack;

    private GameObject _frameView;

    private EquipmentOnlyIconFrame _iconButton;

    private RankRewardItem _rankRewardBase;

    private int _id;

    private static int RANK_NUMBER_ID=10889;

    private static int RANK_NUMBER_TEXT=10898;

    private static int RANK_NUMBER_TEXT_TYPE=10899;

    private static int MONSTERICON_WIDTH=375;

    private static int MONSTERICON_HEIGHT=120;

    private static int HIGHTLIGHT_BUTTON_SIZE=135;

    /// <summary>
    /// Closes the reward list first, then opens the detail page only if none exists. The list's
    /// page index is stored so the detail page knows which page the player came from.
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
            UnityEngine.Object _loc4 = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager"));
            _loc4.name="EquipmentDetailPageManager";
            // The new page is looked up by tag, so the prefab must carry the
            // EquipmentDetailPageManager tag.
            MonoEquipmentDetailPageManager _loc6 = (MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager));
            _loc6.Init(_rankRewardBase.GetEquipBase(),MonoEquipmentDetailPageManager.FROM_INSIDEWORLD_RANKREWARD);
            if (_loc2 != null)
            {
                MonoEquipmentDetailPageManager.FROM_INSIDEWORLD_RANKREWARD_INDEX=_loc2.GetPage();
            }
        }
    }

    public override void InvokeCallback()
    {
        if (!RuntimeServices.EqualityOperator(_callBack, null))
        {
            // The callback receives the reward item. Nothing happens when no callback is set.
            _callBack.Call(new object[]{_rankRewardBase});
        }
    }

    public override void PlayButtonSound()
    {
        // The sound plays only when a callback is set and the main menu tab exists.
        if (!RuntimeServices.EqualityOperator(_callBack, null) && GameObject.FindWithTag("MainMenuTab") != null)
        {
            ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
        }
    }

    public virtual void DestroyFrameView()
    {
        Destroy(_frameView);
    }

    public virtual Transform GetTransform()
    {
        return _frameView.transform;
    }

    public virtual int GetHighlightButtonSize()
    {
        return HIGHTLIGHT_BUTTON_SIZE;
    }

    public virtual string GetName()
    {
        // The frame's name is its id as text.
        return string.Empty+_id;
    }

    public override void RefreshIcon()
    {
        if (!RuntimeServices.EqualityOperator(_iconButton, null))
        {
            _iconButton.RefreshNewMark();
        }
    }

    protected override void OnPressBegin()
    {
    }

    protected override void OnPressEnd()
    {
    }
}
