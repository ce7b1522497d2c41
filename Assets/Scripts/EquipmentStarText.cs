/*
 * Animates one stat line as its star level climbs from a start value to a target. The displayed
 * level and value step on a timer that slows near the end, and afterwards the stat text and an
 * alternate text showing the total bonus cross-fade in an endless loop. A caller sets up the text
 * with SetupFromContent or SetLabels, calls Configure, then StartAnimation, and calls Tick every
 * frame. FinishAnimation skips straight to the target. One _timer drives both the step delay and
 * the cross-fade, and _doCrossFade, which stays true until Configure, blocks SetPropValue.
 */
using System;
using System.Text.RegularExpressions;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EquipmentStarText
{
    [NonSerialized]
    public static System.Int32 LevelNameTextId = 10632;
    /// <summary>
    /// Cross-fade timing: both texts hold for 2.5 seconds, fade during the last 0.5 seconds, and
    /// swap roles at 3 seconds.
    /// </summary>
    [NonSerialized]
    static System.Single CrossFadeStart = 2.5f;
    [NonSerialized]
    static System.Single CrossFadeEnd = 3f;
    /// <summary>
    /// Bounds, in seconds, for the delay between star steps. Small ranges start near the slow end,
    /// and the delay rises toward MaxStepInterval as the level nears the target.
    /// </summary>
    [NonSerialized]
    static System.Single MinStepInterval = 0.03f;
    [NonSerialized]
    static System.Single MaxStepInterval = 0.23f;
    private UnityEngine.Transform _anchorTo;
    private UnityEngine.Transform _starLevelTextTrans;
    private UnityEngine.GameObject _outerView;
    private UnityEngine.GameObject _contentView;
    /// <summary>
    /// Alternate text shown in turn with _contentView during the cross-fade; it stays null unless
    /// SetupFromContent succeeded. The two fields swap on each cycle.
    /// </summary>
    private UnityEngine.GameObject _altView;
    /// <summary>
    /// Shared by stepping and cross-fading. It is reset to 0 on each step, on reaching the target
    /// and on each swap.
    /// </summary>
    private System.Single _timer;
    private System.Boolean _doCrossFade;
    private System.Int32 _starFrom;
    private System.Int32 _starTo;
    private System.Single _propBase;
    private System.Single _addRatio;
    private System.String _propName;
    private System.String _suffix;
    private System.Boolean _isAnimating;
    private System.Int32 _starCurrent;
    private System.Boolean _showAsFloat;
    /// <summary>
    /// Current delay before the next step, recomputed after every step.
    /// </summary>
    private System.Single _animateCDThresh;
    private System.Single _animateMinCD;

    /// <summary>
    /// Starts with the cross-fade flag set, so SetPropValue throws until Configure clears it. The
    /// starCount argument is not stored.
    /// </summary>
    public EquipmentStarText(UnityEngine.Transform anchorTo, System.Int32 starCount)
    {
        this._doCrossFade = true;
        this._anchorTo = anchorTo;
        this._timer = 0;
    }

    public virtual void SetupFromContent(UnityEngine.Transform parent, System.Single addRatio)
    {
        UnityEngine.Transform contentTrans = (parent.Find("ContentText") as Transform);
        UnityEngine.TextMesh contentText = ((contentTrans.GetComponent("TextMesh") as UnityEngine.TextMesh));
        this._contentView = (contentTrans.gameObject);
        // Expects text of exactly two whitespace-separated parts, a name and an integer, such as
        // "Attack 120".
        System.Text.RegularExpressions.Regex splitter = (new System.Text.RegularExpressions.Regex("\\s+"));
        System.String[] parts = (splitter.Split(contentText.text));
        if ((parts.Length != 2))
        {
            // On a bad split no alternate view is created, so the later cross-fade does nothing.
            SuperDebug.LogError(17, RuntimeServices.op_Addition("bad split of ", contentText.text));
        }
        else
        {
            System.String propName = (parts[0]);
            System.Int32 propValue = (UnityScript.Lang.UnityBuiltins.parseInt(parts[1]));
            this._propName = propName;
            contentTrans.renderer.material.SetColor("_Color", UnityEngine.Color.white);
            contentText.richText = true;
            // Shows floor(value * (1 + addRatio)), with the name in gray and the number in orange.
            // For example, 120 with ratio 0.25 shows 150.
            contentText.text = System.String.Format("<color=#{0}>{1}</color> <color=#{2}>{3}</color>", new System.Object[] { CommonMenuUIData.ColorToHex(CommonMenuUIData.ColorGrayMedium), propName, CommonMenuUIData.ColorToHex(CommonMenuUIData.ColorOrange), UnityEngine.Mathf.Floor(((propValue * (1 + addRatio)))).ToString("0.") });
            contentText.anchor = UnityEngine.TextAnchor.MiddleLeft;
            this._altView = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentStarText") as GameObject) as UnityEngine.GameObject);
            UnityEngine.TextMesh altText = ((this._altView.GetComponent("TextMesh") as UnityEngine.TextMesh));
            // Shows the ratio as a percentage with one decimal, so 0.25 becomes "+25.0%".
            // AdvanceAnimation overwrites this text when stepping ends.
            CommonMenuUIData.SetTextWithFont((this._altView.transform as Transform), System.String.Format("+{0:0.0}%", (addRatio * 100)), CommonMenuUIData.ColorAmber, true);
            altText.anchor = UnityEngine.TextAnchor.MiddleLeft;
            (this._altView.transform as Transform).parent = contentTrans.parent;
            (this._altView.transform as Transform).localPosition = UnityEngine.Vector3.zero;
            // Aligns the alternate text's x with the content text under the same parent, and sets
            // z to 0.1 so the two quads don't share a depth.
            Single contentX = (this._contentView.transform.localPosition.x);
            UnityEngine.Vector3 altPosition = (this._altView.transform.localPosition);
            altPosition.x = contentX;
            this._altView.transform.localPosition = altPosition;
            altPosition = (this._altView.transform.localPosition);
            altPosition.z = 0.1f;
            this._altView.transform.localPosition = altPosition;
            UnityEngine.Color altColor = (this._altView.renderer.material.color);
            // Starts fully transparent until UpdateCrossFade brings it in.
            altColor.a = 0;
            this._altView.renderer.material.color = altColor;
        }
    }

    /// <summary>
    /// Works like SetupFromContent, but with a name, suffix and value supplied by the caller and
    /// shown with one decimal (12.34 gives "12.3"). It creates no alternate view, so the cross-fade
    /// has nothing to swap with.
    /// </summary>
    public virtual void SetLabels(UnityEngine.Transform parent, System.String propName, System.String suffix, System.Single value)
    {
        UnityEngine.Transform contentTrans = (parent.Find("ContentText") as Transform);
        UnityEngine.TextMesh contentText = ((contentTrans.GetComponent("TextMesh") as UnityEngine.TextMesh));
        this._contentView = (contentTrans.gameObject);
        this._propName = propName;
        this._suffix = suffix;
        contentTrans.renderer.material.SetColor("_Color", UnityEngine.Color.white);
        contentText.richText = true;
        contentText.text = System.String.Format("<color=#{0}>{1}</color> <color=#{2}>{3}</color><color=#{0}>{4}</color>", new System.Object[] { CommonMenuUIData.ColorToHex(CommonMenuUIData.ColorGrayMedium), propName, CommonMenuUIData.ColorToHex(CommonMenuUIData.ColorOrange), value.ToString("0.0"), suffix });
        contentText.anchor = UnityEngine.TextAnchor.MiddleLeft;
        this._propName = propName;
    }

    /// <summary>
    /// Rewrites the value in place, floored to an integer (12.7 shows "12"), reusing the stored
    /// name and suffix. This only works while _doCrossFade is false, that is, between Configure and
    /// the end of the animation.
    /// </summary>
    public virtual void SetPropValue(System.Single value)
    {
        if ((this._doCrossFade))
        {
            throw new System.Exception(RuntimeServices.op_Addition(MoleExceptions.INVALID_STATE_EXCEPTION, ": can't set prop value when doing cross fading."));
        }
        ;
        UnityEngine.TextMesh contentText = ((this._contentView.GetComponent("TextMesh") as UnityEngine.TextMesh));
        contentText.text = System.String.Format("<color=#{0}>{1}</color> <color=#{2}>{3}</color><color=#{0}>{4}</color>", new System.Object[] { CommonMenuUIData.ColorToHex(CommonMenuUIData.ColorGrayMedium), this._propName, CommonMenuUIData.ColorToHex(CommonMenuUIData.ColorOrange), UnityEngine.Mathf.Floor(value).ToString("0."), (System.String.IsNullOrEmpty(this._suffix) ? ((System.Object) string.Empty) : ((System.Object) (this._suffix))) });
    }

    /// <summary>
    /// Stores the star range and value settings, and derives the step delays from the raw starTo -
    /// starFrom even when the start is raised to 1. Example for 0 to 10: the minimum delay is
    /// Lerp(0.03, 0.23, 0.9) = 0.21 and the first delay is Lerp(0.21, 0.23, 0.101), about 0.212. A
    /// range of 100 or more gives the 0.03 minimum. A range of 0 makes the division infinite, which
    /// Lerp clamps, so both delays become 0.23.
    /// </summary>
    public virtual void Configure(System.Int32 starFrom, System.Int32 starTo, System.Single propBase, System.Single addRatio, System.Boolean showAsFloat, UnityEngine.Transform starLevelTextTrans)
    {
        this._starLevelTextTrans = starLevelTextTrans;
        System.Int32 start;
        // Star levels below 1 start from 1.
        if ((starFrom > 0))
        {
            start = starFrom;
        }
        else
        {
            start = 1;
        };
        this._starFrom = start;
        this._starCurrent = start;
        this._starTo = starTo;
        this._propBase = propBase;
        this._addRatio = addRatio;
        // Clears the guard so that SetPropValue works while configured.
        this._doCrossFade = false;
        this._showAsFloat = showAsFloat;
        this._animateMinCD = UnityEngine.Mathf.Lerp(MinStepInterval, MaxStepInterval, (1 - (System.Convert.ToSingle(((starTo - starFrom)))) / 100));
        this._animateCDThresh = UnityEngine.Mathf.Lerp(this._animateMinCD, MaxStepInterval, (1.01f / System.Convert.ToSingle(((starTo - starFrom)))));
    }

    /// <summary>
    /// Shows the start level at once; Tick advances from there.
    /// </summary>
    public virtual void StartAnimation()
    {
        this._isAnimating = true;
        this.ShowStar((this._starFrom));
    }

    /// <summary>
    /// Updates the level caption and the value for the given star. Integer mode shows floor((1 +
    /// addRatio * star) * propBase), so base 200, ratio 0.05 and star 3 give "230". Float mode
    /// shows addRatio * star with one decimal, so ratio 0.05 at star 4 gives "0.2".
    /// </summary>
    private void ShowStar(System.Int32 star)
    {
        CommonMenuUIData.SetTextWithFont((this._starLevelTextTrans as Transform), LocalizationGeneralLogicData.GetText(LevelNameTextId) + " +" + star, CommonMenuUIData.ColorOrange, true);
        this._contentView.renderer.material.SetColor("_Color", UnityEngine.Color.white);
        UnityEngine.TextMesh contentText = ((this._contentView.GetComponent("TextMesh") as UnityEngine.TextMesh));
        System.String valueText;
        if (this._showAsFloat)
        {
            valueText = ((this._addRatio * star)).ToString("0.0");
        }
        else
        {
            valueText = UnityEngine.Mathf.Floor(((1 + (this._addRatio * star)) * this._propBase)).ToString("0");
        }
        ;
        contentText.text = System.String.Format("<color=#{0}>{1}</color> <color=#{2}>{3}</color><color=#{0}>{4}</color>", new System.Object[] { CommonMenuUIData.ColorToHex(CommonMenuUIData.ColorGrayMedium), this._propName, CommonMenuUIData.ColorToHex(CommonMenuUIData.ColorOrange), valueText, (System.String.IsNullOrEmpty(this._suffix) ? ((System.Object) string.Empty) : ((System.Object) (this._suffix))) });
    }

    public virtual System.Boolean IsAnimating()
    {
        return (System.Boolean) this._isAnimating;
    }

    /// <summary>
    /// True once the current level reaches or passes starTo.
    /// </summary>
    public virtual System.Boolean IsMaxStar()
    {
        return (System.Boolean) (this._starCurrent >= this._starTo);
    }

    public virtual void FinishAnimation()
    {
        this._isAnimating = false;
        // Skipping ahead jumps straight to starTo and starts the cross-fade timer with the
        // final alternate text.
        this._doCrossFade = true;
        this._timer = 0;
        this._starCurrent = this._starTo;
        this.ShowStar((this._starTo));
        // With _starCurrent already at starTo, this call takes AdvanceAnimation's completion
        // branch, which writes the final alternate text.
        this.AdvanceAnimation();
    }

    /// <summary>
    /// Handles one frame of stepping. At most one level is added per call, because the timer resets
    /// on each step.
    /// </summary>
    private void AdvanceAnimation()
    {
        if ((this._starCurrent >= this._starTo))
        {
            this._isAnimating = false;
            this._doCrossFade = true;
            this._timer = 0;
            if (((UnityEngine.Object)this._altView))
            {
                // Shows the total bonus at starTo. Ratio 0.05 at star 10 gives "+0.5" in float
                // mode or "+50.0%" otherwise, and the text is made transparent so it can fade in.
                CommonMenuUIData.SetTextWithFont((this._altView.transform as Transform), ((this._showAsFloat) ? System.String.Format("+{0:0.0}", (this._starTo * this._addRatio)) : System.String.Format("+{0:0.0}%", ((this._starTo * this._addRatio) * 100))), CommonMenuUIData.ColorOrange, true);
                UnityEngine.Color altColor = (this._altView.renderer.material.color);
                altColor.a = 0;
                this._altView.renderer.material.color = altColor;
            };
        }
        else
        {
            this._timer += UnityEngine.Time.deltaTime;
            if ((this._timer > this._animateCDThresh))
            {
                this._timer = 0;
                this._starCurrent++;
                // The progress through the range, squared, moves the delay from the minimum toward
                // 0.23, so steps slow near the end. For 1 to 11, the first step has progress 1.01
                // / 10 = 0.101, about 0.0102 squared, so the delay stays near the minimum.
                Single progress = ((((((System.Convert.ToSingle((this._starCurrent - this._starFrom)) + 0.01f) / System.Convert.ToSingle((this._starTo - this._starFrom)))))));
                this._animateCDThresh = UnityEngine.Mathf.Lerp(this._animateMinCD, MaxStepInterval, (progress * progress));
                this.ShowStar((this._starCurrent));
            };
        };
    }

    private void UpdateCrossFade()
    {
        // Runs only when an alternate view exists and stepping has ended.
        if ((((!((UnityEngine.Object)this._altView == (UnityEngine.Object)null))) && this._doCrossFade))
        {
            this._timer += UnityEngine.Time.deltaTime;
            if ((this._timer > CrossFadeEnd))
            {
                // At 3 seconds the two views trade roles and the timer restarts, so the next cycle
                // fades the other way; the loop never stops.
                UnityEngine.GameObject previousAltView = this._altView;
                this._altView = this._contentView;
                this._contentView = previousAltView;
                this._timer = 0;
            }
            else
            {
                if ((this._timer > CrossFadeStart))
                {
                    // fade runs from 0 to 1 between 2.5 and 3 seconds. The current text fades out
                    // over the first half and the alternate fades in over the second. For example,
                    // at 2.6 seconds fade is 0.2, the current alpha is 0.6 and the alternate alpha
                    // is 0.
                    Single fade = ((this._timer - CrossFadeStart) / (CrossFadeEnd - CrossFadeStart));
                    Single contentAlpha = (UnityEngine.Mathf.Lerp(1, 0, UnityEngine.Mathf.Clamp01((2 * fade))));
                    UnityEngine.Color contentColor = (this._contentView.renderer.material.color);
                    contentColor.a = contentAlpha;
                    this._contentView.renderer.material.color = contentColor;
                    Single altAlpha = (UnityEngine.Mathf.Lerp(0, 1, UnityEngine.Mathf.Clamp01((2 * (fade - 0.5f)))));
                    UnityEngine.Color altColor = (this._altView.renderer.material.color);
                    altColor.a = altAlpha;
                    this._altView.renderer.material.color = altColor;
                };
            };
        };
    }

    /// <summary>
    /// Called once per frame. It steps the level while animating and otherwise runs the cross-fade,
    /// which does nothing until stepping has finished.
    /// </summary>
    public virtual void Tick()
    {
        if ((this._isAnimating))
        {
            this.AdvanceAnimation();
        }
        else
        {
            this.UpdateCrossFade();
        };
    }
}
