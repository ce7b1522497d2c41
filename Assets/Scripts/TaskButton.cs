/*
 * Drives the map's task button. On each ProcessInput call it adds up completed tasks, claimable
 * daily-login rewards and completed achievements into a badge count. It also switches between
 * hidden and highlighted modes depending on whether any task is completed. Entering highlight mode
 * gives every non-text mesh renderer under the view the color-effect shader and its own Flasher;
 * the original shaders are kept in lists with matching indexes so leaving the mode can put them
 * back. The pressed and released looks swap both frames and icons by scaling the hidden ones to
 * zero. A press runs the callback and removes any object tagged BoardCast.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class TaskButton : SimpleRectButtonBase
{
    [NonSerialized]
    static int _ButtonWidth = 70;
    [NonSerialized]
    static int _ButtonHeight = 70;

    [NonSerialized]
    public static int HiddenMode = 0;
    [NonSerialized]
    static int _TopDistance = 130;
    [NonSerialized]
    static int _TopDistanceLocalNoti = 184;

    [NonSerialized]
    public static int HighlightMode = 1;

    Transform _buttonView;
    protected Transform _iconUp;
    protected Transform _iconDown;
    /// <summary>
    /// Icon scale shown when visible; the hidden icon is set to zero scale.
    /// </summary>
    protected Vector3 _iconOriginalScale;

    Boo.Lang.ICallable _callBack;
    int _mode;

    /// <summary>
    /// The task button of the map, on buttonView's ButtonUp and ButtonDown frames and IconUp and
    /// IconDown icons; callBack opens the task page.
    /// </summary>
    public TaskButton(Transform buttonView, Boo.Lang.ICallable callBack) : base(null, null, _ButtonWidth, _ButtonHeight)
    {
        _buttonView = buttonView;
        _callBack = callBack;
        _mode = HiddenMode;
        // The icons are needed before the frames are set, since setting them shows the released look.
        _iconUp = buttonView.Find("IconUp");
        _iconDown = buttonView.Find("IconDown");
        // Read before SetButtons, because the released look sets IconUp back to this value and the
        // pressed look shrinks it to zero.
        _iconOriginalScale = _iconUp.localScale;
        SetButtons(buttonView.Find("ButtonUp"), buttonView.Find("ButtonDown"));
    }

    Transform _highLightItem;
    /// <summary>
    /// The three lists stay index-aligned: entry i of each refers to the same renderer.
    /// </summary>
    List<Component> _highLightComponents = new List<Component>();
    List<Shader> _orignalShaders = new List<Shader>();
    List<Flasher> _highLightFlashers = new List<Flasher>();

    [NonSerialized]
    static Color _kHighLightFlashColor = new Color(1, 0.941f, 0.427f, 1) * 0.7f;
    [NonSerialized]
    static float _kHighLightFlashFlashTime = 1;
    [NonSerialized]
    static float _kHighLightFlashIntv = 0.1f;
    [NonSerialized]
    static float _kHighLightFlashColorMaxFadeTime = 1;
    [NonSerialized]
    static int _kHighLightFlashOccurCount = 0x270f;

    private void _InitHighLightItem(Transform transform)
    {
        TaskButton othis = this;
        // Clearing first restores any earlier highlight, so calling this twice never leaves
        // shaders swapped or lists doubled up.
        othis._DeInitHighLightItem();
        _highLightItem = transform;

        // This collects the mesh renderers on the item and on its children.
        _highLightComponents.AddRange(((Component)_highLightItem).GetComponentsInChildren(typeof(MeshRenderer)));

        for (int i = 0; i < _highLightComponents.Count; i++)
        {
            // Text renderers are dropped from the list. Stepping i back makes the loop look at the
            // element that shifted into slot i, and because only kept entries get a shader and a
            // flasher, the lists stay aligned.
            if (((Renderer)(_highLightComponents[i] as MeshRenderer)).material.shader.name == "GUI/Text Shader")
            {
                _highLightComponents.RemoveAt(i);
                i--;
            }
            else
            {
                _orignalShaders.Add(((Renderer)(_highLightComponents[i] as MeshRenderer)).material.shader);
                ((Renderer)(_highLightComponents[i] as MeshRenderer)).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");

                Flasher flasher = new Flasher(((Renderer)(_highLightComponents[i] as MeshRenderer)), _kHighLightFlashColor, _kHighLightFlashFlashTime, _kHighLightFlashIntv, _kHighLightFlashColorMaxFadeTime, Flasher.EmissionFlag);
                flasher.Start(_kHighLightFlashOccurCount);
                _highLightFlashers.Add(flasher);
            }
        }
    }

    private void _DeInitHighLightItem()
    {
        for (int i = 0; i < _highLightComponents.Count; i++)
        {
            // Renderers already destroyed are skipped, but their entries are still cleared below.
            if ((bool)_highLightComponents[i])
            {
                _highLightFlashers[i].Reset();
                ((Renderer)(_highLightComponents[i] as MeshRenderer)).material.shader = _orignalShaders[i];
            }
        }

        _highLightComponents.Clear();
        _highLightFlashers.Clear();
        _orignalShaders.Clear();
        _highLightItem = null;
    }

    public override void OnPress()
    {
        if (!RuntimeServices.EqualityOperator(_callBack, null))
        {
            // The callback's return value is ignored.
            object obj = _callBack.Call(new object[0]);
        }

        // Pressing also closes any open broadcast object.
        if ((bool)GameObject.FindWithTag("BoardCast"))
            UnityEngine.Object.Destroy(GameObject.FindWithTag("BoardCast"));
    }

    public override void PlayClickSound()
    {
        if((bool)GameObject.FindWithTag("MainMenuTab"))
            ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }

    public override void ApplyTransparentShader()
    {
        base.ApplyTransparentShader();

        ((MeshRenderer)_buttonUp.GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("Unlit/Transparent");
    }

    public override void ApplyHighlightShader()
    {
        base.ApplyHighlightShader();

        ((MeshRenderer)_buttonUp.GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
        ((MeshRenderer)_buttonUp.GetComponent(typeof(MeshRenderer))).material.SetColor("_Emission", new Color(0.19607843f, 0.19607843f, 0.19607843f, 0));
    }

    protected override void ShowPressedVisual()
    {
        // _originalScale belongs to the base class.
        _buttonDown.localScale = _originalScale;
        _buttonUp.localScale = Vector3.zero;
        _iconDown.localScale = _iconOriginalScale;
        _iconUp.localScale = Vector3.zero;
    }

    protected override void ShowReleasedVisual()
    {
        _buttonUp.localScale = _originalScale;
        _buttonDown.localScale = Vector3.zero;
        _iconDown.localScale = Vector3.zero;
        _iconUp.localScale = _iconOriginalScale;
    }

    public virtual void SetMode(int value)
    {
        _mode = value;
    }

    public override void ProcessInput()
    {
        TaskButton othis = this;
        base.ProcessInput();

        // Only the task count decides highlighting; the badge uses the larger total.
        int taskCount = TaskGeneralLogic.GetCompletedTaskCount();
        int totoalCompletedCount = taskCount + TaskGeneralLogic.GetDailyLoginedCounterRewardGetCount() + AchievementGeneralLogic.CountCompleted();
        if (totoalCompletedCount != 0)
        {
            _buttonView.Find("AttentionMark").localScale = Vector3.one;
            // The badge shows the number up to 9, so 3 gives "3", while 12 gives "N"; a total of
            // zero hides the badge.
            CommonMenuUIData.SetTextWithFont(_buttonView.Find("AttentionMark/AttentionText"), (totoalCompletedCount >= 10) ? "N" : String.Empty + totoalCompletedCount, CommonMenuUIData.ColorGrayMedium, false);
        }
        else
        {
            _buttonView.Find("AttentionMark").localScale = Vector3.zero;
        }

        bool bshouldCh = taskCount > 0;

        // The mode only changes when bshouldCh flips, so the highlight is built once each time
        // tasks go from none to some.
        if (_mode == HiddenMode)
        {
            if (bshouldCh)
            {
                SetMode(HighlightMode);
                othis._InitHighLightItem(_buttonView);
            }
        }
        else if (_mode == HighlightMode)
        {
            if (!bshouldCh)
            {
                SetMode(HiddenMode);
                othis._DeInitHighLightItem();
            }
        }

        Flasher item;
        // In hidden mode the list is empty, so no flasher is updated.
        for (System.Collections.IEnumerator iter = UnityRuntimeServices.GetEnumerator(_highLightFlashers); iter.MoveNext(); UnityRuntimeServices.Update(iter, item))
        {
            item = (Flasher)(iter.Current as Flasher);
            item.Update();
        }
    }
}
