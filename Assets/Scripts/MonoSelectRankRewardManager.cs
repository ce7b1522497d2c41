/*
 * Runs a small popup that offers two choices, the rank list and the rank rewards, and closes when
 * its mask is tapped. Start places the selector near a screen corner, using offsets that depend on
 * the aspect category. It then scales the selector in and highlights the map page's rank button.
 * Either choice opens its menu bar only if one with that name is not already open, then destroys
 * the map page manager and the popup at once. Closing through the mask scales the selector out,
 * destroys the popup after the tween, and puts the rank button's transparent shader back.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MonoSelectRankRewardManager : MonoBehaviour
{
    /// <summary>
    /// Used as a tap target that opens the rank menu.
    /// </summary>
    public UILabel _labelRank;

    public UILabel _labelRankReward;

    /// <summary>
    /// Tapping this mask closes the popup with the exit tween.
    /// </summary>
    public GameObject _widgetMask;

    public GameObject _selector;

    /// <summary>
    /// Shared by the scale-in and the scale-out tweens.
    /// </summary>
    public float _tweenDuration;

    public static int RANK_TEXT_ID=10907;

    public static int RANK_REWARD_TEXT_ID=10908;

    public virtual void Start()
    {
        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
        {
            // With an aspect width of 960 this gives x = 480 - 190 = 290; the height works the
            // same way: 640 gives y = -320 + 180 = -140.
            int _loc2 = GlobalVars.GetScreenWidthForAspect()/2 - 190;
            Vector3 _loc3 = _selector.transform.localPosition;
            _loc3.x = _loc2;
            _selector.transform.localPosition = _loc3;
            int _loc6 = -GlobalVars.GetScreenHeightForAspect()/2 + 180;
            Vector3 _loc7 = _selector.transform.localPosition;
            _loc7.y = _loc6;
            _selector.transform.localPosition = _loc7;
        }
        else
        {
            int _loc10 = GlobalVars.GetScreenWidthForAspect()/2 - 130;
            Vector3 _loc11 = _selector.transform.localPosition;
            _loc11.x = _loc10;
            _selector.transform.localPosition = _loc11;
            int _loc14 = -GlobalVars.GetScreenHeightForAspect()/2 + 128;
            Vector3 _loc15 = _selector.transform.localPosition;
            _loc15.y = _loc14;
            _selector.transform.localPosition = _loc15;
        }
        UIEventListener.Get(_labelRank.gameObject).onClick=go => LoadRankManager();
        UIEventListener.Get(_labelRankReward.gameObject).onClick=go => LoadRankRewardManager();
        UIEventListener.Get(_widgetMask).onClick=go => Destroy();
        _labelRank.text=LocalizationGeneralLogicData.GetText(RANK_TEXT_ID);
        _labelRankReward.text=LocalizationGeneralLogicData.GetText(RANK_REWARD_TEXT_ID);
        // Begin's target is overridden so the selector grows from 0 to 1; the scale is zeroed at
        // once so the first frame does not show it full size.
        TweenScale _loc18 = TweenScale.Begin(_selector,_tweenDuration,Vector3.zero);
        _loc18.from=Vector3.zero;
        _loc18.to=Vector3.one;
        _selector.transform.localScale=Vector3.zero;
        if (GameObject.FindWithTag("MapPageManager") != null)
        {
            ((MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))).GetInsideWorldRankButton().ApplyHighlightShader();
        }
    }

    public virtual void LoadRankManager()
    {
        if (GameObject.Find("InsideWorldRankMenuBar") == null)
        {
            // Runs before the rank bar is created.
            MonoInsideWorldRankBoxPageManager.InitForNormal();
            UnityEngine.Object _loc2 = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InsideWorld/InsideWorldRankMenuBar"));
            _loc2.name="InsideWorldRankMenuBar";
        }
        if (GameObject.FindWithTag("MapPageManager") != null)
        {
            ((MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))).Destroy();
        }
        Destroy(gameObject);
    }

    public virtual void LoadRankRewardManager()
    {
        if (GameObject.Find("InsideWorldRewardMenuBar") == null)
        {
            UnityEngine.Object _loc3 = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InsideWorld/InsideWorldRewardMenuBar"));
            _loc3.name="InsideWorldRewardMenuBar";
        }
        if (GameObject.FindWithTag("MapPageManager") != null)
        {
            ((MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))).Destroy();
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Used as the mask's handler, unlike the two choices, which remove the popup at once with no
    /// tween.
    /// </summary>
    public virtual void Destroy()
    {
        TweenScale _loc1 = TweenScale.Begin(_selector,_tweenDuration,Vector3.zero);
        _loc1.from=Vector3.one;
        _loc1.to=Vector3.zero;
        _selector.transform.localScale=Vector3.one;
        // The extra 0.1 s lets the scale-out finish before the object is removed.
        Destroy(gameObject,_tweenDuration+0.1f);
        if (GameObject.FindWithTag("MapPageManager") != null)
        {
            TabbedShortFunctionButton _loc2 = ((MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))).GetInsideWorldRankButton();
            if (!RuntimeServices.EqualityOperator(_loc2, null))
            {
                _loc2.ApplyTransparentShader();
            }
        }
    }
}
