/*
 * Collects touch state for three weapon buttons and a move stick, and answers queries about that
 * state. The constructor builds the weapon icon atlas first, then creates the buttons and the
 * stick with this object as their target. State lives in _buttonStates (slots 1 to 3), _isMoving
 * and _moveAngle. ResetControls clears that state and lets each armed button and the stick process
 * touches again. Disable makes GetCounter and IsEnemyNear read idle until Enable runs or
 * ResetControls runs with no touches. The atlas, its UVs and its sizes are indexed by weapon slot,
 * parallel to _weaponIIDList.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Combat;
using UnityEngine;

[Serializable]
public class SimpleController : IEnemyCounter
{
    private static int AtlasSize = 512;

    private static int AtlasPadding = 2;

    private FunctionButton _button1;

    private FunctionButton _button2;

    private FunctionButton _button3;

    /// <summary>
    /// Index 0 is never written after construction. Slots 1 to 3 match the button numbers given to
    /// the FunctionButtons and checked by GetCounter.
    /// </summary>
    private int[] _buttonStates;

    private MoveStick _moveStick;

    private bool _isMoving;

    private int _moveAngle;

    private int[] _weaponIIDList;

    private Texture2D _weaponTexture;

    private List<Vector2[]> _weaponUVs;

    private List<Vector2> _weaponSizes;

    public SimpleController(GameObject clientI, Transform wLRI, int[] iidListI)
    {
        _buttonStates = new int[] { GlobalVars.MaxConcurrentDownloads, GlobalVars.MaxConcurrentDownloads, GlobalVars.MaxConcurrentDownloads, GlobalVars.MaxConcurrentDownloads };
        _weaponIIDList = iidListI;
        BuildWeaponAtlas();
        // Offsets are scaled by PanelAlpha only in the standard aspect category and used unscaled
        // otherwise. iidListI needs at least three entries, and entry n goes to button n+1.
        float num = (GlobalVars.GetAspectCategory() != GlobalVars.ScreenCategoryStandard) ? 1f : InLevelUIData.PanelAlpha;
        _button1 = new FunctionButton(clientI.transform.Find("Controller/Button1Up"), clientI.transform.Find("Controller/Button1Down"), (int)((float)InLevelUIData.PanelOffsetX * num), 1, this, wLRI, iidListI[0]);
        _button2 = new FunctionButton(clientI.transform.Find("Controller/Button2Up"), clientI.transform.Find("Controller/Button2Down"), (int)((float)InLevelUIData.PanelOffsetX * num), 2, this, wLRI, iidListI[1]);
        _button3 = new FunctionButton(clientI.transform.Find("Controller/Button3Up"), clientI.transform.Find("Controller/Button3Down"), (int)((float)InLevelUIData.PanelOffsetX * num), 3, this, wLRI, iidListI[2]);
        _moveStick = new MoveStick(clientI.transform.Find("Controller/StickUp"), clientI.transform.Find("Controller/StickDown"), (int)((float)InLevelUIData.PanelOffsetY * num), (int)((float)InLevelUIData.PanelHeight * num), this);
        ResetMoveState();
    }

    private void ResetMoveState()
    {
        _isMoving = false;
        _moveAngle = 0;
    }

    public virtual void ResetControls()
    {
        // The fingers that closed a dialog are lifted: the controls take touches again.
        if (Input.touchCount == 0) _isDisabled = false;
        // Only _isMoving is cleared here. _moveAngle keeps its last value, which GetEnemyCount
        // still returns.
        _isMoving = false;
        ResetButtonStates();
        // A button whose slot has no weapon (id 0 or less) skips touch processing, while the stick
        // always runs.
        if (_weaponIIDList[0] > 0) _button1.ProcessTouches();
        if (_weaponIIDList[1] > 0) _button2.ProcessTouches();
        if (_weaponIIDList[2] > 0) _button3.ProcessTouches();
        _moveStick.ProcessTouches();
    }

    private void ResetButtonStates()
    {
        for (int i = 1; i <= 3; i++) _buttonStates[i] = GlobalVars.MaxConcurrentDownloads;
    }

    public virtual void SetButtonDown(int buttonI)
    {
        _buttonStates[buttonI] = GlobalVars.RetryLimitB;
    }

    public virtual void SetButtonUp(int buttonI)
    {
        _buttonStates[buttonI] = GlobalVars.RetryLimitA;
    }

    public virtual void SetButtonHeld(int buttonI)
    {
        _buttonStates[buttonI] = GlobalVars.RetryLimitC;
    }

    public virtual void StartMoving(int angleI)
    {
        _isMoving = true;
        _moveAngle = angleI;
    }

    public virtual int GetCounter(int buttonI)
    {
        if (buttonI < 1 || buttonI > 3)
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        if (_isDisabled) return GlobalVars.MaxConcurrentDownloads;
        return _buttonStates[buttonI];
    }

    /// <summary>
    /// While disabled (a dialog covers or has just closed over the level, until no finger is on
    /// the screen) the buttons read untouched and the stick idle.
    /// </summary>
    public virtual void Disable()
    {
        _isDisabled = true;
        ResetButtonStates();
        ResetMoveState();
    }

    public virtual void Enable()
    {
        _isDisabled = false;
    }

    private bool _isDisabled;

    public virtual int GetEnemyCount()
    {
        // Adds 180 for a special-type player without wrapping: 30 gives 210, and 270 gives 450.
        return (!MonoBasicLevel.levelManager.GetPlayer().IsSpecialType()) ? _moveAngle : (_moveAngle + 180);
    }

    public virtual bool IsEnemyNear()
    {
        return _isMoving && !_isDisabled;
    }

    public virtual void BuildWeaponAtlas()
    {
        // When rebuilding through SetWeapons, the old atlas is destroyed before a new one replaces
        // it.
        if (_weaponTexture) UnityEngine.Object.Destroy(_weaponTexture);
        _weaponTexture = new Texture2D(AtlasSize, AtlasSize, TextureFormat.ARGB4444, false);
        _weaponUVs = new List<Vector2[]>();
        _weaponSizes = new List<Vector2>();
        List<Texture2D> list = new List<Texture2D>();
        int i = 0;
        // Every slot adds one entry to the texture, UV and size lists, using an empty 0×0 texture
        // for a slot without a weapon. This keeps list index, packed rect index and slot index
        // equal.
        for (; i < _weaponIIDList.Length; i++) if (_weaponIIDList[i] > 0)
        {
            // Pads the id to three digits: 7 → "007", 42 → "042", 123 → "123".
            string s = (_weaponIIDList[i] <= 99) ? ((_weaponIIDList[i] <= 9) ? Boo.Lang.Runtime.RuntimeServices.op_Addition("00", _weaponIIDList[i]) : Boo.Lang.Runtime.RuntimeServices.op_Addition("0", _weaponIIDList[i])) : Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, _weaponIIDList[i]);
            list.Add(AssetBundleDataV2.LoadAsset(Boo.Lang.Runtime.RuntimeServices.op_Addition("InLevelUI_V3/InLevelWeaponIcon/", s)) as Texture2D);
            _weaponUVs.Add((new Vector2[4]
            {
                Vector2.zero,
                Vector2.zero,
                Vector2.zero,
                Vector2.zero
            }));
            _weaponSizes.Add(new Vector2(list[list.Count - 1].width, list[list.Count - 1].height));
        }
        else
        {
            list.Add(new Texture2D(0, 0));
            _weaponUVs.Add((new Vector2[4]
            {
                Vector2.zero,
                Vector2.zero,
                Vector2.zero,
                Vector2.zero
            }));
            _weaponSizes.Add(Vector2.zero);
        }
        // PackTextures returns one rect per input texture, in input order and in UV space.
        // Apply(false, true) then makes the atlas unreadable on the CPU, so each rebuild starts
        // from a new texture.
        Rect[] array = _weaponTexture.PackTextures(list.ToArray(), AtlasPadding, AtlasSize, false);
        _weaponTexture.Compress(true);
        _weaponTexture.Apply(false, true);
        // Empty slots keep all-zero UVs. In small mode the corners are 0 = (xMin,yMin), 1 =
        // (xMax,yMin), 2 = (xMin,yMax), 3 = (xMax,yMax). Large mode instead sets 1 = (xMax,yMax),
        // 2 = (xMax,yMin), 3 = (xMin,yMax). Any other mode throws, but only when a slot holds a
        // weapon.
        for (int j = 0; j < _weaponIIDList.Length; j++) if (_weaponIIDList[j] > 0) if (GlobalVars.RemoteHpBarMode == GlobalVars.HpBarModeSmall)
        {
            _weaponUVs[j][0].x = array[j].xMin;
            _weaponUVs[j][0].y = array[j].yMin;
            _weaponUVs[j][1].x = array[j].xMax;
            _weaponUVs[j][1].y = array[j].yMin;
            _weaponUVs[j][3].x = array[j].xMax;
            _weaponUVs[j][3].y = array[j].yMax;
            _weaponUVs[j][2].x = array[j].xMin;
            _weaponUVs[j][2].y = array[j].yMax;
        }
        else if (GlobalVars.RemoteHpBarMode == GlobalVars.HpBarModeLarge)
        {
            _weaponUVs[j][0].x = array[j].xMin;
            _weaponUVs[j][0].y = array[j].yMin;
            _weaponUVs[j][2].x = array[j].xMax;
            _weaponUVs[j][2].y = array[j].yMin;
            _weaponUVs[j][1].x = array[j].xMax;
            _weaponUVs[j][1].y = array[j].yMax;
            _weaponUVs[j][3].x = array[j].xMin;
            _weaponUVs[j][3].y = array[j].yMax;
        }
        else
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        list.Clear();
    }

    public virtual Vector2[] GetWeaponUVs(int iidI)
    {
        // Finds the first slot with this id and returns the stored array itself, so a caller's
        // edits change the controller's UVs. An id not in the list throws.
        int i = 0;
        Vector2[] result;
        while (i < _weaponIIDList.Length)
        {
            if (_weaponIIDList[i] == iidI)
            {
                result = _weaponUVs[i];
                return result;
            }
            i++;
        }
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }

    public virtual Vector2 GetWeaponSize(int iidI)
    {
        // Uses the same first-match search as GetWeaponUVs. Vector2 is a struct, so the returned
        // size is a copy.
        int i = 0;
        Vector2 result;
        while (i < _weaponIIDList.Length)
        {
            if (_weaponIIDList[i] == iidI)
            {
                result = _weaponSizes[i];
                return result;
            }
            i++;
        }
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }

    public virtual Texture2D GetWeaponTexture()
    {
        return _weaponTexture;
    }

    public virtual void SetWeapons(int[] iidListI)
    {
        // The caller's array is kept, not copied. The atlas is rebuilt before the buttons receive
        // their new ids.
        _weaponIIDList = iidListI;
        BuildWeaponAtlas();
        _button1.__n36a9e7f1c95b82ffb99743e0(iidListI[0]);
        _button2.__n36a9e7f1c95b82ffb99743e0(iidListI[1]);
        _button3.__n36a9e7f1c95b82ffb99743e0(iidListI[2]);
    }

    public virtual float GetEnemyDistance()
    {
        return 1f;
    }
}
