/*
 * Drives the map button for the inside world's endless level: it shows an icon and a title worked
 * out from the level metadata's progress value, and it runs an animated state change when it is
 * told to. The button's GameObject carries an Animator whose integer parameter "State" takes the
 * StateIdle, StateFailed and StateReverse values. A caller sets _currentState, and the next
 * ProcessInput turns it into a one-frame animator pulse with a sound and a particle burst, then
 * goes back to idle. In the failed state, a failed dialog may appear once before the animation
 * plays. Taps reach the callback only while the animator rests in its "BaseLayer.Stay" state.
 */
using System;
using System.Text.RegularExpressions;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class InsideWorldInfiniteLevelButton : SpecialLevelButtonBase
{
    /// <summary>
    /// Root of the button; its children are found by path ("MapLevelButton/...") and it is
    /// destroyed in Release.
    /// </summary>
    protected GameObject _buttonView;

    protected Animator _buttonAnimator;

    /// <summary>
    /// The endless-tower button of the inside world on buttonView, for level levelMeta; callBack
    /// enters the level. It starts idle.
    /// </summary>
    public InsideWorldInfiniteLevelButton(GameObject buttonView, LevelMetaDataV2 levelMeta, ICallable callBack, int width, int height) : base(buttonView.transform, buttonView.transform.Find("MapIcons"), width, height)
    {
        _buttonView = buttonView;
        _levelMeta = levelMeta;
        _callBack = callBack;
        // Fetched once here, so the view must carry an Animator, because ProcessInput and OnClick
        // use it with no null check.
        _buttonAnimator = (Animator)buttonView.GetComponent(typeof(Animator));
        _currentState = StateIdle;
        _showedFialedDialog = false;
    }

    protected ICallable _callBack;

    private int _iconID;

    protected LevelMetaDataV2 _levelMeta;

    /// <summary>
    /// Optional particle object; ProcessInput and Release skip it while it is null.
    /// </summary>
    protected GameObject _effView;

    /// <summary>
    /// Holds one of the State constants; ProcessInput consumes a failed or reverse value and resets
    /// it to StateIdle.
    /// </summary>
    protected int _currentState;

    /// <summary>
    /// Keeps the failed dialog to one showing per failure; SelectRandomLevel clears it.
    /// </summary>
    protected bool _showedFialedDialog;

    public static int StateIdle=0;

    protected static int SpareStateN=120;

    protected static int SpareStateO=120;

    public static int StateFailed=1;

    public static int StateReverse=2;

    /// <summary>
    /// Positive for the failed burst and negated for the reverse burst.
    /// </summary>
    public static float ParticleSpeed=4000.0F;

    /// <summary>
    /// Icons are spread over sheets of MapIconsPerSheet icons each; each sheet material is loaded
    /// once into the shared MapIconMaterials cache. If MapIconsPerSheet were 16, index 37 would
    /// pick sheet 2 and local index 5.
    /// </summary>
    public virtual void SetMapIcon(int iconIndex)
    {
        int _loc3 = iconIndex/LevelButtonV2.MapIconsPerSheet;
        if (_loc3 >= 0)
        {
            if (!LevelButtonV2.MapIconMaterials.ContainsKey(_loc3))
            {
                LevelButtonV2.MapIconMaterials.Add(_loc3,AssetBundleDataV2.LoadAsset("MenusV2/Map/MapIcons/MapIcons"+_loc3) as Material);
            }
            _buttonView.transform.Find("MapLevelButton/MapIcons").renderer.material=LevelButtonV2.MapIconMaterials[_loc3] as Material;
            iconIndex-=_loc3*LevelButtonV2.MapIconsPerSheet;
        }
        // The UVs are computed from the size of the texture now on the material, so the sheet must
        // be set first.
        int _loc4 = _buttonView.transform.Find("MapLevelButton/MapIcons").renderer.material.mainTexture.width;
        int _loc5 = _buttonView.transform.Find("MapLevelButton/MapIcons").renderer.material.mainTexture.height;
        ((MeshFilter)_buttonView.transform.Find("MapLevelButton/MapIcons").GetComponent(typeof(MeshFilter))).mesh.uv=MapGeneralLogicDataV2.GetIconUVs(iconIndex,_loc4,_loc5);
    }

    /// <summary>
    /// The value from GetLineBaseCost is used as a level id; zero or below leaves the metadata and
    /// the title as they were.
    /// </summary>
    public virtual void LoadInfiniteLevel()
    {
        InsideWorldInfiniteLevelButton _loc2 = this;
        int _loc3 = InsideWorldGeneralLogic.GetLineBaseCost();
        if (_loc3 > 0)
        {
            _levelMeta=MapGeneralLogicV2.FindLevelById((short)(_loc3));
            _loc2.SetTitleText();
        }
    }

    /// <summary>
    /// Shows the progress value, plus one while in the reverse state, so SetReverseState must come
    /// before this call and before ProcessInput resets the state. Progress 5 in reverse shows 6;
    /// progress 0 otherwise falls back to the level's default value.
    /// </summary>
    private void SetTitleText()
    {
        InsideWorldInfiniteLevelButton _loc3 = this;
        int _loc4 = _levelMeta.GetProgressValue(MapGeneralLogicDataV2.LEVEL_ID);
        if (_currentState == StateReverse)
        {
            _loc4++;
        }
        else
        {
            if (_loc4 < 1)
            {
                _loc4 = _levelMeta.GetDefaultValue(MapGeneralLogicDataV2.LEVEL_ID);
            }
        }
        SetMapIcon(InsideWorldGeneralLogic.GetMapLevelIndex(_loc4));
        _loc3.SetTitleText(_loc4);
    }

    /// <summary>
    /// Only sets the flag; the reverse animation plays on the next ProcessInput.
    /// </summary>
    public virtual void SetReverseState()
    {
        _currentState=StateReverse;
    }

    public virtual void SelectRandomLevel()
    {
        InsideWorldInfiniteLevelButton _loc2 = this;
        _showedFialedDialog=false;
        int _loc3 = _levelMeta.GetProgressValue(MapGeneralLogicDataV2.LEVEL_ID);
        // The integer Range excludes its maximum, so progress 5 picks 0 to 4; progress 0 gives 0.
        _loc3=UnityEngine.Random.Range(0,_loc3);
        SetMapIcon(InsideWorldGeneralLogic.GetMapLevelIndex(_loc3));
        // An id of 0 blanks both title labels.
        _loc2.SetTitleText(0);
    }

    /// <summary>
    /// Below 1, both labels are cleared. Otherwise the last space-separated word of the localized
    /// level name is shown with "#1" replaced by id: a name ending in "#1" with id 7 shows "7".
    /// </summary>
    private void SetTitleText(int id)
    {
        if (_levelMeta == null)
        {
            return;
        }
        if (id < 1)
        {
            CommonMenuUIData.SetTextWithFont(_buttonView.transform.Find("MapLevelButton/TitleText"),string.Empty,CommonMenuUIData.ColorOrange,true);
            CommonMenuUIData.SetTextWithFont(_buttonView.transform.Find("MapLevelButton/TitleTextBk"),string.Empty,CommonMenuUIData.ColorGrayMedium,true);
            return;
        }
        string _loc3 = LocalizationGeneralLogicData.GetText(LocalizationGeneralLogicData.ParseTextId(_levelMeta._GetLevelName()));
        string[] _loc4 = _loc3.Split(new char[]{' '});
        string _loc5 = _loc4[_loc4.Length-1];
        Regex _loc6 = new Regex("#1");
        if (_loc6.IsMatch(_loc5))
        {
            _loc5=_loc6.Replace(_loc5,string.Empty+id);
        }
        CommonMenuUIData.SetTextWithFont(_buttonView.transform.Find("MapLevelButton/TitleText"),_loc5,CommonMenuUIData.ColorOrange,true);
        CommonMenuUIData.SetTextWithFont(_buttonView.transform.Find("MapLevelButton/TitleTextBk"),_loc5,CommonMenuUIData.ColorGrayMedium,true);
    }

    /// <summary>
    /// Does nothing while a LevelEndPageManager-tagged object exists, so a pending state waits
    /// until that page is gone.
    /// </summary>
    public override void ProcessInput()
    {
        base.ProcessInput();
        if (GameObject.FindWithTag("LevelEndPageManager") != null)
        {
            return;
        }
        // Reset every frame, so a failed or reverse value reaches the animator for a single frame
        // only.
        _buttonAnimator.SetInteger("State",StateIdle);
        int _loc2 = _currentState;
        if (_loc2 == StateIdle)
        {
            return;
        }
        if (_loc2 == StateFailed)
        {
            // The first pass only opens the dialog and returns, with the state still failed. On
            // the next frame the dialog exists or the flag is set, so the animation runs.
            if (GameObject.Find("InfiniteLevelFailedDialog") == null && _levelMeta.GetProgressValue(MapGeneralLogicDataV2.LEVEL_ID) < 1 && !_showedFialedDialog)
            {
                UnityEngine.Object _loc3 = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InfiniteStage/InfiniteLevelFailedDialog"));
                _loc3.name="InfiniteLevelFailedDialog";
                ((MonoInfiniteLevelFailedDialog)GameObject.Find("InfiniteLevelFailedDialog").GetComponent(typeof(MonoInfiniteLevelFailedDialog))).Init((int)(InsideWorldGeneralLogic.GetPreviousRatio()),null);
                _showedFialedDialog=true;
                return;
            }
            _buttonAnimator.SetInteger("State",StateFailed);
            if (GameObject.FindWithTag("MainMenuTab") != null)
            {
                ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.SoundIndex15);
            }
            if (_effView != null)
            {
                _effView.particleSystem.startSpeed=ParticleSpeed;
                _effView.particleSystem.Play();
            }
            _currentState=StateIdle;
        }
        else
        {
            if (_loc2 == StateReverse)
            {
                _buttonAnimator.SetInteger("State",StateReverse);
                if (GameObject.FindWithTag("MainMenuTab") != null)
                {
                    ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.SoundIndex15);
                }
                if (_effView != null)
                {
                    _effView.particleSystem.startSpeed=-ParticleSpeed;
                    _effView.particleSystem.Play();
                }
                _currentState=StateIdle;
            }
        }
    }

    /// <summary>
    /// Taps during any other animator state, such as a transition, are ignored.
    /// </summary>
    public override void OnClick()
    {
        if (_buttonAnimator.GetCurrentAnimatorStateInfo(0).nameHash != Animator.StringToHash("BaseLayer.Stay"))
        {
            return;
        }
        if (!RuntimeServices.EqualityOperator(_callBack, null))
        {
            _callBack.Call(new object[]{_levelMeta});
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
    /// Destroys the button and, if present, the particle object.
    /// </summary>
    public override void Release()
    {
        if (_buttonView != null)
        {
            UnityEngine.Object.Destroy(_buttonView);
        }
        if (_effView != null)
        {
            UnityEngine.Object.Destroy(_effView);
        }
    }

    protected override void ShowPressedVisual()
    {
    }

    protected override void ShowReleasedVisual()
    {
    }
}
