/*
 * Animates a vertical list of IPlayerRef frames that is kept sorted by name, on top of the base
 * scroller. Frames queued with AddPendingFrame or QueueDeletingFrame are handled one at a time in
 * UpdateScroll. UpdateScroll works as a per-tick state machine timed by accumulated
 * Time.deltaTime, and base.UpdateScroll runs only when both queues are empty. An insertion drops
 * the frame in from above, flashes it, scrolls the parent so the target slot is visible, then
 * shrinks the frame into its slot while later frames slide down. A deletion fades the frame, hides
 * it and slides later frames up, while InsertFrame and RemoveFrame make the same list edits
 * instantly. Slot i sits at local y = i * -_interval, and _overallHeight becomes count * _interval
 * after every change.
 */
using System;
using System.Collections.Generic;
using Combat;
using UnityEngine;

[Serializable]
public class AniVerticalScroller : VerticalScrollerBase
{
    /// <summary>
    /// Frames waiting for the drop-in animation. Only index 0 is animated, and a frame enters
    /// _frameList only when its animation finishes.
    /// </summary>
    protected List<IPlayerRef> _pendingFrames;
    /// <summary>
    /// Frames waiting to vanish, handled from the front. A frame that is not yet in _frameList is
    /// dropped without animation.
    /// </summary>
    protected List<IPlayerRef> _deletingFrames;

    /// <summary>
    /// Seconds elapsed in the current show-up and vanish animations; each is reset to 0 when its
    /// animation completes.
    /// </summary>
    private float _animShowupRunTime;
    private float _animVanishRunTime;

    #region animation related parameters
    [NonSerialized]
    protected static float PendingScale = 1.2f;
    [NonSerialized]
    protected static float ShowupDuration = 0.4f;
    [NonSerialized]
    protected static float ShowupHoldTime = 1f;
    [NonSerialized]
    protected static float ShowupSettleDuration = 0.6f;

    [NonSerialized]
    protected static float VanishDuration = 0.4f;
    [NonSerialized]
    protected static float VanishSettleDuration = 0.6f;

    /// <summary>
    /// Vertical slot spacing in local units; the constructor replaces this default with
    /// itemSpacing.
    /// </summary>
    protected int _interval = 135;

    /// <summary>
    /// The drop starts at this world position and eases to ShowupEndPosition; the hold phase pins
    /// the frame at ShowupEndPosition.
    /// </summary>
    [NonSerialized]
    protected static Vector3 ShowupStartPosition = new Vector3(0, 300, 190);
    [NonSerialized]
    protected static Vector3 ShowupEndPosition = new Vector3(0, 0, 190);

    [NonSerialized]
    protected static float FrameDepthZ = 200;
    #endregion

    /// <summary>
    /// Non-null while an insertion is mid-animation; this blocks queued deletions from starting.
    /// </summary>
    private IPlayerRef _curPendingFrame;
    /// <summary>
    /// Slot index computed once, when the frame becomes current, and used by every later phase.
    /// </summary>
    private int _curPendingFrameTargetIndex;
    private IPlayerRef _curDeletingFrame;
    private int _curDeletingFrameIndex;
    #region

    /// <summary>
    /// _highLightComponents[i], _orignalShaders[i] and _highLightFlashers[i] belong together, so
    /// the three lists must stay the same length.
    /// </summary>
    private Transform _highLightItem;
    private List<Component> _highLightComponents;
    private List<Shader> _orignalShaders;

    [NonSerialized]
    private static Color HIGHLIGHT_FLASH_COLOR = new Color(1f, 0.941f, 0.427f, 1f);
    private List<Flasher> _highLightFlashers;
    [NonSerialized]
    private static float HIGHLIHGT_FLASH_TIME_A_TO_P = .45f;
    [NonSerialized]
    private static float HIGHLIGHT_FLASH_LAST_TIME = 0.1f;
    [NonSerialized]
    private static float HIGHLIHGT_FLASH_TIME_P_TO_A = .45f;
    [NonSerialized]
    private static int HIGHLIGHT_FLASH_REPEAT_CNT = 9999;
    /// <summary>
    /// Clears any earlier highlight, then collects the MeshRenderers under item. Renderers using
    /// "GUI/Text Shader" are removed from the list, with i stepped back so the next entry is not
    /// skipped, which keeps the parallel lists aligned. Each other renderer has its shader saved
    /// and replaced, and gets a repeating emission Flasher in the highlight color.
    /// </summary>
    private void InsertHighLight(Transform item)
    {
        RemoveHighLight();
        _highLightItem = item;
        _highLightComponents.AddRange(_highLightItem.GetComponentsInChildren(typeof(MeshRenderer)));
        for (int i = 0; i < _highLightComponents.Count; i++)
        {
            if ((_highLightComponents[i] as MeshRenderer).material.shader.name == "GUI/Text Shader")
            {
                _highLightComponents.RemoveAt(i);
                i--;
            }
            else
            {
                _orignalShaders.Add((_highLightComponents[i] as MeshRenderer).material.shader);
                (_highLightComponents[i] as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");

                var flasher = new Flasher(_highLightComponents[i] as MeshRenderer, HIGHLIGHT_FLASH_COLOR, HIGHLIHGT_FLASH_TIME_A_TO_P, HIGHLIGHT_FLASH_LAST_TIME, HIGHLIHGT_FLASH_TIME_P_TO_A, Flasher.EmissionFlag);
                flasher.Start(HIGHLIGHT_FLASH_REPEAT_CNT);
                _highLightFlashers.Add(flasher);
            }   
        }
    }

    /// <summary>
    /// Resets each flasher and restores its saved shader, skipping components Unity reports as
    /// destroyed. It then empties all the lists so InsertHighLight can start fresh.
    /// </summary>
    private void RemoveHighLight()
    {
        for (int i = 0; i < _highLightComponents.Count; i++)
        {
            if (_highLightComponents[i] != null)
            {
                _highLightFlashers[i].Reset();
                (_highLightComponents[i] as MeshRenderer).material.shader = _orignalShaders[i];
            }
        }
        _highLightComponents.Clear();
        _highLightFlashers.Clear();
        _orignalShaders.Clear();
        _highLightItem = null;
    }

    private Transform _fadeOutItem;
    private List<Component> _fadeOutComponents;
    private List<Flasher> _fadeOutFlashers;
    /// <summary>
    /// Fades every MeshRenderer under item from its current _Color to the same color with alpha 0
    /// over VanishDuration. Text-shader renderers keep their shader but are still faded.
    /// </summary>
    private void InsertFadeOut(Transform item)
    {
        RemoveFadeOut();
        _fadeOutItem = item;
        _fadeOutComponents.AddRange(item.GetComponentsInChildren(typeof(MeshRenderer)));

        for (int i = 0; i < _fadeOutComponents.Count; i++)
        {
            if ((_fadeOutComponents[i] as MeshRenderer).material.shader.name != "GUI/Text Shader")
                (_fadeOutComponents[i] as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");

            var originalColor = (_fadeOutComponents[i] as MeshRenderer).material.GetColor("_Color");
            var flasher = new Flasher(_fadeOutComponents[i] as MeshRenderer, new Color(originalColor.r, originalColor.g, originalColor.b, 0), VanishDuration, 1000, 0, Flasher.ColorFlag, originalColor);
            
            flasher.Start();
            _fadeOutFlashers.Add(flasher);
        }
    }

    /// <summary>
    /// Only drops the references; the flashers stop advancing because UpdateScroll updates only
    /// what is in these lists.
    /// </summary>
    private void RemoveFadeOut()
    {
        _fadeOutComponents.Clear();
        _fadeOutFlashers.Clear();
        _fadeOutItem = null;
    }
    #endregion

    /// <summary>
    /// itemSpacing is truncated for _interval, so 135.7 becomes 135.
    /// </summary>
    public AniVerticalScroller(
        Transform targetTrans,
        int overallWidth,
        int overallHeight,
        int screenWidth,
        int screenHeight,
        int singleHeightInPic,
        float charaZ,
        float itemSpacing)
        : base(targetTrans, overallWidth, overallHeight, screenWidth, screenHeight, singleHeightInPic, charaZ)
    {
        _pendingFrames = new List<IPlayerRef>();
        _deletingFrames = new List<IPlayerRef>();

        _highLightComponents = new List<Component>();
        _orignalShaders = new List<Shader>();
        _highLightFlashers = new List<Flasher>();

        _fadeOutComponents = new List<Component>();
        _fadeOutFlashers = new List<Flasher>();

        _interval = (int)itemSpacing;
    }

    public override void UpdateScroll()
    {
        int i;
        // Deletions wait while an insertion is in progress. When idle, queued deletions run before
        // pending insertions.
        if (_deletingFrames.Count > 0 && _curPendingFrame == null)
        {//animation time
            if (_curDeletingFrame == null)
            {
                _curDeletingFrame = _deletingFrames[0];
                // Reference search; if the frame is absent, i ends equal to _frameList.Count.
                for (i = 0; i < _frameList.Count; i++)//fetch index of the frame to be deleted.
                {
                    if (_curDeletingFrame == _frameList[i])
                        break;
                }
                _curDeletingFrameIndex = i;
                // The frame was never placed in the list, so it is removed from the pending queue,
                // hidden by zero scale and dequeued with no animation.
                if (_curDeletingFrameIndex == _frameList.Count)
                {
                    _pendingFrames.Remove(_curDeletingFrame);
                    _curDeletingFrame.GetTransform().localScale = Vector3.zero;
                    _deletingFrames.RemoveAt(0);
                    _curDeletingFrame = null;
                    return;
                }
            }

            // Timeline with the defaults: fade during [0, 0.4) s, slide during [0.4, 1.0) s, then
            // finalize.
            _animVanishRunTime += Time.deltaTime;
            if (_animVanishRunTime < VanishDuration)//the anchor to deleting frame should fade out first
            {
                if (_fadeOutItem == null)
                    InsertFadeOut(_curDeletingFrame.GetTransform());
            }
            else if (_animVanishRunTime < VanishSettleDuration + VanishDuration)
            {
                _curDeletingFrame.GetTransform().localScale = Vector3.zero;

                // fT falls from 1 to 0 during the slide, and each later frame moves from slot i to
                // slot i-1. At 0.7 s fT is 0.5, so frame 3 with interval 135 sits at y = -337.5.
                float fT = 1 - (_animVanishRunTime - VanishDuration) / VanishSettleDuration;
                for (i = _curDeletingFrameIndex + 1; i < _frameList.Count; i++)
                    _frameList[i].GetTransform().localPosition = Vector3.Lerp(
                        new Vector3(0, i * -_interval, FrameDepthZ),
                        new Vector3(0, (i - 1) * -_interval, FrameDepthZ),
                        1f - fT);

            }
            else
            {
                if (_fadeOutItem)
                    RemoveFadeOut();

                _curDeletingFrame.GetTransform().localScale = Vector3.zero;
                // The list entry is removed only now, so the earlier phases can still use the
                // original indices.
                _frameList.RemoveAt(_curDeletingFrameIndex);
                for (i = _curDeletingFrameIndex; i < _frameList.Count; i++)
                    _frameList[i].GetTransform().localPosition = new Vector3(0, i * -_interval, FrameDepthZ);

                _deletingFrames.RemoveAt(0);
                _overallHeight = _frameList.Count * _interval;
                _curDeletingFrame = null;
                _animVanishRunTime = 0;
            }
        }
        else if (_pendingFrames.Count > 0)
        {
            // The target is the first slot whose name sorts after the pending frame's name by
            // string.Compare, so a frame with an equal name goes after the existing one.
            if (_curPendingFrame == null)
            {
                _curPendingFrame = _pendingFrames[0];
                for (i = 0; i < _frameList.Count; i++)//find the insert position
                {
                    if (
                        string.Compare(_curPendingFrame.GetName(), _frameList[i].GetName()) < 0
                        )
                        break;
                }
                _curPendingFrameTargetIndex = i;
            }

            // Timeline with the defaults: drop [0, 0.4) s, hold [0.4, 1.4) s, settle [1.4, 2.0) s,
            // then finalize.
            _animShowupRunTime += Time.deltaTime;
            if (_animShowupRunTime < ShowupDuration)
            {
                // k = 1 - fT³ is an ease-out curve. At half time fT is 0.5 and k is 0.875, so most
                // of the drop happens early.
                float fT = 1f - _animShowupRunTime / ShowupDuration;
                float k = -fT * fT * fT + 1f;
                _curPendingFrame.GetTransform().localScale = Vector3.one * PendingScale;
                _curPendingFrame.GetTransform().position = Vector3.Lerp(ShowupStartPosition, ShowupEndPosition, k);
                // The highlight is applied once, on the first drop tick.
                if (_highLightItem == null)
                    InsertHighLight(_curPendingFrame.GetTransform());
            }
            else if (_animShowupRunTime < ShowupDuration + ShowupHoldTime)
            {
                // tempYY is the target slot's world y for the current parent position. If it lies
                // outside the band between _topY and its mirror, the parent is eased so the slot
                // reaches the band edge. The factor 6 * deltaTime moves about 10% of the gap per
                // tick at 60 fps.
                var tempYY = _parentTransform.position.y + _curPendingFrameTargetIndex * -_interval;
                if (tempYY > _topY)
                {
                    var tempFloat = Mathf.Lerp(_parentTransform.position.y,
                        _topY - _curPendingFrameTargetIndex * -_interval, 6 * Time.deltaTime);
                    var tempV3 = _parentTransform.position;
                    tempV3.y = tempFloat;
                    _parentTransform.position = tempV3;
                }
                else if (tempYY < 0 + _activeBottomY + _activeTopY - _topY)
                {
                    var tempFloat = Mathf.Lerp(_parentTransform.position.y,
                        _activeBottomY + _activeTopY - _topY - _curPendingFrameTargetIndex * -_interval, 6 * Time.deltaTime);
                    var tempV3 = _parentTransform.position;
                    tempV3.y = tempFloat;
                    _parentTransform.position = tempV3;
                }

                _curPendingFrame.GetTransform().localScale = Vector3.one * PendingScale;
                // Set in world space, so the frame stays still on screen while the parent scrolls
                // under it.
                _curPendingFrame.GetTransform().position = ShowupEndPosition;
            }
            else if (_animShowupRunTime < ShowupDuration + ShowupHoldTime + ShowupSettleDuration)
            {
                float fT = 1f - (_animShowupRunTime - ShowupHoldTime - ShowupDuration) / ShowupSettleDuration;
                // k runs from 0 at fT = 1 to 1 at fT = 0, and the scale is 1.2 - 0.2k. At fT =
                // 0.5, k is 1.125 and the scale is 0.975, a brief dip below 1 before it settles.
                float k = -3f * fT * fT * fT + 2f * fT * fT + 1f;
                _curPendingFrame.GetTransform().localScale = Vector3.one * ((1 - k) * PendingScale + k * 1);
                // Subtracting the parent's world position gives the hold spot in parent space; the
                // frame lerps from there to its slot.
                _curPendingFrame.GetTransform().localPosition = Vector3.Lerp(ShowupEndPosition - _parentTransform.position, new Vector3(0, _curPendingFrameTargetIndex * -_interval, FrameDepthZ),
                    1f - fT);

                // Frames from the target slot onward slide down one slot to open the gap.
                for (i = _curPendingFrameTargetIndex; i < _frameList.Count; i++)
                    _frameList[i].GetTransform().localPosition = Vector3.Lerp(
                        new Vector3(0, i * -_interval, FrameDepthZ),
                        new Vector3(0, (i + 1) * -_interval, FrameDepthZ),
                        1f - fT);
            }
            else
            {
                if (_highLightItem)
                    RemoveHighLight();

                // The frame is inserted before the layout pass so indices match the final slots.
                // Snapping the positions removes leftover lerp, because the last settle tick need
                // not reach fT = 0.
                _frameList.Insert(_curPendingFrameTargetIndex, _curPendingFrame);
                _curPendingFrame.GetTransform().localScale = Vector3.one;
                for (i = _curPendingFrameTargetIndex; i < _frameList.Count; i++)//rectification is a must
                    _frameList[i].GetTransform().localPosition = new Vector3(0, i * -_interval, FrameDepthZ);

                _pendingFrames.RemoveAt(0);
                _overallHeight = _frameList.Count * _interval;
                _curPendingFrame = null;
                _animShowupRunTime = 0;
            }
        }
        else base.UpdateScroll();

        // Flashers advance every tick, whichever branch ran above.
        Flasher flasher = null;
        foreach (Flasher it in _highLightFlashers)
        {
            flasher = it as Flasher;
            flasher.Update();
        }

        foreach (Flasher it in _fadeOutFlashers)
        {
            flasher = it as Flasher;
            flasher.Update();
        }
    }

    /// <summary>
    /// Reparents the frame, sets its world z to GlobalVars.MinCameraHeight and queues it; the frame
    /// joins _frameList only after its animation.
    /// </summary>
    public virtual void AddPendingFrame(IPlayerRef frame)
    {
        frame.GetTransform().parent = _parentTransform;
        int tempInt = GlobalVars.MinCameraHeight;
        var o = frame.GetTransform().position;
        o.z = tempInt;
        frame.GetTransform().position = o;

        _pendingFrames.Add(frame);
    }

    /// <summary>
    /// Instant insertion at the same name-sorted position the animated path uses, re-laying out
    /// only from the insert index down.
    /// </summary>
    public virtual void InsertFrame(IPlayerRef frame)
    {
        frame.GetTransform().parent = _parentTransform;
        frame.GetTransform().localScale = Vector3.one;

        int i = 0;
        for (; i < _frameList.Count; i++)
        {
            if (
                string.Compare(frame.GetName(), _frameList[i].GetName()) < 0
                )
                break;
        }
        _frameList.Insert(i, frame);

        for (int j = i; j < _frameList.Count; j++)
            _frameList[j].GetTransform().localPosition = new Vector3(0, j * -_interval, FrameDepthZ);

        _overallHeight = _frameList.Count * _interval;
    }

    /// <summary>
    /// The frame is only queued; the vanish animation runs later in UpdateScroll.
    /// </summary>
    public virtual void QueueDeletingFrame(IPlayerRef frame)
    {
        _deletingFrames.Add(frame);
    }

    /// <summary>
    /// Instant removal: hides the frame by zero scale and moves later frames up one slot each.
    /// </summary>
    public virtual void RemoveFrame(IPlayerRef frame)
    {
        int i = 0;
        for (; i < _frameList.Count; i++)
        {
            if (frame == _frameList[i])
            {
                frame.GetTransform().localScale = Vector3.zero;
                break;
            }
        }

        _frameList.RemoveAt(i);

        for (int j = i; j < _frameList.Count; j++)
            _frameList[j].GetTransform().localPosition = new Vector3(0, j * -_interval, FrameDepthZ);

        _overallHeight = _frameList.Count * _interval;
    }
}
