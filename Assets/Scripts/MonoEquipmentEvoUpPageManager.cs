/*
 * Builds and runs a Unity menu page where one equipment item is evolved into one of several
 * possible results. Init lays out a title, a stats panel, the source frame, a stack of result
 * frames, one row of five material slots per result and the evolve button, then RefreshView checks
 * the selected result and sets the button and warning. Update passes input to the buttons and
 * frames each frame unless a blocking dialog is in the scene, and drives a half-second switch
 * animation that moves the result stack along a parabola and flips the material rows. The static
 * _equipID and the static _selectedMaterials dictionary outlive any one instance: materials are
 * registered while frames are built, read when the evolve packet is sent, and cleared on teardown.
 * The back, evolve and detail-view callbacks tear the page down with Destroy before opening the
 * next page.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CompilerGenerated;

/// <summary>
/// Unity component; Awake must run before Init, because Init places the title relative to the back
/// button that Awake creates.
/// </summary>
[System.Serializable]
public class MonoEquipmentEvoUpPageManager : MonoBehaviour
{
    /// <summary>
    /// Holds the entry flag passed to Init; BackCallBack accepts only FROM_BOX_TO_EVO_UP and throws
    /// for any other value.
    /// </summary>
    int _scanior;
    [System.NonSerialized]
    private static int _equipID;
    EquipmentMetaBase _equipBase;
    
    BackButton _backButton;
    EquipmentTitle _equipmentTitle;
    
    BaseStaticPanel _equipBeforeGeneralDataPanel;
    
    /// <summary>
    /// Index shared by _evoUpOutputID, _evoUpCost, _evoUpMaterial, _equipAfterFrame and
    /// _equipFrameList, which are all indexed in parallel by evolve result.
    /// </summary>
    int _currentSelectEvolveIndex;
    /// <summary>
    /// The result that was selected before the latest switch; UpdateSwitchFrames moves its frame
    /// from the front of the stack to the back.
    /// </summary>
    int _previousSelectEvolveIndex;
    
    /// <summary>
    /// The three lists come from the equipment meta data and are parallel: entry i gives a result
    /// id, its gold cost and its material ids, of which CreateMaterialFrames reads at most
    /// MATERIAL_SLOT_COUNT.
    /// </summary>
    List<int> _evoUpOutputID;
    List<int> _evoUpCost;
    List<List<int>> _evoUpMaterial;
    
    EquipmentFrame _equipBeforeFrame;
    List<EquipmentFrame> _equipAfterFrame;
    
    /// <summary>
    /// Endpoints of the path that the previously selected result frame follows during a switch:
    /// start is the front stack slot, end is the back one.
    /// </summary>
    float _startX;
    float _startY;
    float _startZ;
    float _endX;
    float _endY;
    float _endZ;
    
    /// <summary>
    /// Coefficients of the parabola x = C - (A*y + B)^2, which sets that frame's x as its y moves
    /// from start to end.
    /// </summary>
    float _curveFactorA;
    float _curveFactorB;
    float _curveFactorC;

    /// <summary>
    /// One row of MATERIAL_SLOT_COUNT frames per evolve result, with all rows at the same
    /// positions; RefreshView shows only the selected row by scaling the others to zero.
    /// </summary>
    List<List<EquipmentFrame>> _equipFrameList;
    
    /// <summary>
    /// Animates the gold cost label between two values during a switch; it is kept across Init
    /// calls because it is only created when null.
    /// </summary>
    TextNumIncrement _increment;
    
    /// <summary>
    /// Seconds left in the current switch animation; while it is positive, the evolve, switch and
    /// detail callbacks ignore presses.
    /// </summary>
    float _switchTimeLeft;
    
    GameObject _switchEvolveButtonView;
    GeneralFunctionButtonBase _switchEvolveButton;
    
    GameObject _evoUpButtonView;
    EvoUpButton _evoUpButton;
    
    [System.NonSerialized]
    private static int TEXT_ID_OF_START_EVO_UP = 10018;
    [System.NonSerialized]
    private static int TEXT_ID_OF_CUR_GOLD = 10401;
    
    [System.NonSerialized]
    private static int TEXT_ID_OF_UNEVOABLE_EQUIPMENT = 10154;
    [System.NonSerialized]
    private static int TEXT_ID_OF_EMPTY_MATERIAL = 10152;
    [System.NonSerialized]
    private static int TEXT_ID_OF_NOT_ENOUGH_GOLD = 10153;
    [System.NonSerialized]
    private static int TEXT_ID_OF_TOO_MANY_EQUIP = 10155;
    [System.NonSerialized]
    private static int TEXT_ID_OF_INVALID_MATERIAL = 10400;
    
    /// <summary>
    /// Every material row has exactly this many frames, and every selection array in
    /// _selectedMaterials has this many uid slots.
    /// </summary>
    [System.NonSerialized]
    private static int MATERIAL_SLOT_COUNT = 5;
    [System.NonSerialized]
    private static int MATERIAL_FRAME_SPACING = 139;
    /// <summary>
    /// Value of Init's scanior argument; it is the only one that BackCallBack can return from.
    /// </summary>
    [System.NonSerialized]
    public static int FROM_BOX_TO_EVO_UP = 1;

    /// <summary>
    /// Base fraction of the way from start Y to end Y where the parabola's vertex sits; Init adds
    /// 0.02 for each result frame.
    /// </summary>
    [System.NonSerialized]
    private static float CURVE_MID_PROPORTION = 0.485f;
    /// <summary>
    /// Step in both x and y between neighbouring frames in the result stack; it also sets the
    /// spread of the switch path.
    /// </summary>
    [System.NonSerialized]
    private static float FRAME_STACK_OFFSET = 25f;
    [System.NonSerialized]
    private static float FRAME_STACK_DEPTH = 0.4f;
    [System.NonSerialized]
    private static float SWITCH_DURATION = 0.5f;
    
    /// <summary>
    /// Maps an evolve result index to the uids of the owned materials chosen for it; it is static,
    /// so it is shared across instances and must be reset before frames are built.
    /// </summary>
    [System.NonSerialized]
    private static Dictionary<int, int[]> _selectedMaterials;
    
    /// <summary>
    /// Runs before Init, so _backButton exists when Init positions the title from it.
    /// </summary>
    public virtual void Awake()
    {
        var tmpGameObject = (GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton"));
        _backButton = new BackButton(tmpGameObject.transform, new CompilerGenerated.ButtonCallback(BackCallBack));
    }
    
    public virtual void Init(int equipID, int scanior, int evolveIndex)
    {
        // An equipID of 0 reuses the static id left by a previous page, so the page can be
        // reopened without passing the id again.
        if (equipID != 0)
            _equipID = equipID;
        _scanior = scanior;
        
        _equipBase = EquipmentGeneralLogic.FindById(_equipID);
        // When no equipment is found, nothing below runs and the page stays unbuilt.
        if (_equipBase == null) return;
        
        _currentSelectEvolveIndex = evolveIndex;
        _evoUpOutputID = _equipBase.GetAttachmentIds();
        _evoUpCost = _equipBase.GetAttachmentSlots();
        _evoUpMaterial = _equipBase.GetAttachmentGroups();
        
        // Passes the source item and selected result to the evolve animation page through its
        // static fields; SwitchEvolveCallBack keeps the index current.
        MonoEquipmentEvoUpAniPageManager._sourceEquipmentID = _equipBase.GetMetaId();
        MonoEquipmentEvoUpAniPageManager._sourceEquipmentEvolveIndex = _currentSelectEvolveIndex;
        
        _equipmentTitle = new EquipmentTitle(EquipmentGeneralLogic.FindById(_equipID));
        _equipmentTitle.GetTransform().position = _backButton.GetButtonTransform().position;
        // The title sits 460 right of and 5 below the back button.
        _equipmentTitle.GetTransform().position = _equipmentTitle.GetTransform().position + new Vector3(460, -5, 0);
        
        Transform tmpTransform = null;
        
        _equipBeforeGeneralDataPanel = new BaseStaticPanel(BaseStaticPanel.TwoLinePanel);
        // Pushes the panel towards the right edge: half the screen width, less the header height,
        // less its own half width; the next lines put it 60 under the title at depth 150.
        _equipBeforeGeneralDataPanel.GetTransform().position = new Vector3((GlobalVars.GetScreenWidthForAspect() / 2) - EquipmentPageConstants.HeaderHeight - _equipBeforeGeneralDataPanel.GetItemHalfWidth(), _equipBeforeGeneralDataPanel.GetTransform().position.y, _equipBeforeGeneralDataPanel.GetTransform().position.z);
        _equipBeforeGeneralDataPanel.GetTransform().position = new Vector3(_equipBeforeGeneralDataPanel.GetTransform().position.x, _equipmentTitle.GetTransform().position.y - 60, _equipBeforeGeneralDataPanel.GetTransform().position.z);
        _equipBeforeGeneralDataPanel.GetTransform().position = new Vector3(_equipBeforeGeneralDataPanel.GetTransform().position.x, _equipBeforeGeneralDataPanel.GetTransform().position.y, 150);
        tmpTransform = _equipBeforeGeneralDataPanel.NextLine();
        CommonMenuUIData.SetTextWithFont(
            tmpTransform, 
            "LV."+_equipBase.GetEffectiveLevel(), 
            CommonMenuUIData.ColorGrayMedium, true);
        // The gold line starts at 0; RefreshView rewrites GetItemLabel(1) with the selected cost
        // and colours it by affordability.
        tmpTransform = _equipBeforeGeneralDataPanel.NextLine();
        CommonMenuUIData.SetTextWithFont(
            tmpTransform, 
            LocalizationGeneralLogicData.GetText(TEXT_ID_OF_CUR_GOLD) + " " + 0, 
            CommonMenuUIData.ColorGrayMedium, true);
        
        // The source frame is looked up by uid and placed 150 in from the left screen edge and 118
        // below the title.
        _equipBeforeFrame = new EquipmentFrame(new IntCallback(EquipmentFrameButtonCallBackUID), _equipID, null);
        _equipBeforeFrame.SetParent(_equipBeforeFrame.CreateItem().transform);
        _equipBeforeFrame.GetTransform().position = new Vector3(-GlobalVars.GetScreenWidthForAspect()/2 + 150, _equipBeforeFrame.GetTransform().position.y, _equipBeforeFrame.GetTransform().position.z);
        _equipBeforeFrame.GetTransform().position = new Vector3(_equipBeforeFrame.GetTransform().position.x, _equipmentTitle.GetTransform().position.y - 118, _equipBeforeFrame.GetTransform().position.z);
        _equipBeforeFrame.SetSelectCallBack(new EquipmentViewCallback(ViewEquipmentCallBack));
        
        _equipAfterFrame = new List<EquipmentFrame>();
        // One frame per result, first placed 150 left of the panel at the source frame's height;
        // RefreshView, called at the end of Init, moves them into stack order.
        for(int i = 0; i < _evoUpOutputID.Count; i++)
        {
            var tmpEquipFrame = new EquipmentFrame(new IntCallback(EquipmentFrameButtonCallBackMeteID), _evoUpOutputID[i], 1, _equipBase.GetStar(), true, null);
            tmpEquipFrame.SetParent(tmpEquipFrame.CreateItem().transform);
            tmpEquipFrame.GetTransform().position = new Vector3(_equipBeforeGeneralDataPanel.GetTransform().position.x - 150, tmpEquipFrame.GetTransform().position.y, tmpEquipFrame.GetTransform().position.z);
            tmpEquipFrame.GetTransform().position = new Vector3(tmpEquipFrame.GetTransform().position.x, _equipBeforeFrame.GetTransform().position.y, tmpEquipFrame.GetTransform().position.z);
            tmpEquipFrame.SetSelectCallBack(new EquipmentViewCallback(ViewEquipmentCallBack));
            _equipAfterFrame.Add(tmpEquipFrame);
        }
        
        // With three result frames the spread is (3-1)/2*25 = 25, so start is 25 left of and 25
        // below frame 0, end is 25 right of and 25 above it, and end z is 0.8 deeper. These match
        // RefreshView's front and back slots because both use panel x - 150 and the source frame's
        // y; only endZ - startZ is used later.
        _startX = _equipAfterFrame[0].GetTransform().position.x - ((_equipAfterFrame.Count-1)/ 2f)*FRAME_STACK_OFFSET ;
        _startY = _equipAfterFrame[0].GetTransform().position.y - ((_equipAfterFrame.Count-1)/ 2f)*FRAME_STACK_OFFSET;
        _startZ = _equipAfterFrame[0].GetTransform().position.z;
        _endX = _equipAfterFrame[0].GetTransform().position.x + ((_equipAfterFrame.Count-1)/ 2f)*FRAME_STACK_OFFSET;
        _endY = _equipAfterFrame[0].GetTransform().position.y + ((_equipAfterFrame.Count-1)/ 2f)*FRAME_STACK_OFFSET;
        _endZ = _equipAfterFrame[0].GetTransform().position.z + (_equipAfterFrame.Count-1)*FRAME_STACK_DEPTH;
        // With three frames the vertex sits 0.485 + 0.06 = 0.545 of the way from start Y to end Y;
        // tmpMidX holds that Y value.
        var tmpProportion = CURVE_MID_PROPORTION + (0.02f)*_equipAfterFrame.Count;
        var tmpMidX = Mathf.Lerp(_startY, _endY, tmpProportion);
        
        // A, B and C make x = C - (A*y + B)^2 pass through both endpoints with its vertex at y =
        // tmpMidX: C fixes x = _startX at _startY, and A^2 = (startX - endX) / ((startY -
        // endY)(2*mid - startY - endY)) fixes x = _endX at _endY. With three frames, start y -25,
        // end y 25 and mid 2.25 give A^2 = -50 / -225 ≈ 0.222, and the vertex lies about 165 right
        // of start x.
        _curveFactorA = Mathf.Pow((_startX-_endX)/(2*tmpMidX*(_startY-_endY) - (_startY*_startY-_endY*_endY)), 0.5f);
        _curveFactorB = -_curveFactorA*tmpMidX;
        _curveFactorC = _startX+Mathf.Pow(_curveFactorA*_startY+_curveFactorB, 2);
        
        var tmpEvoArrow = (GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EvoArrow"));
        // The arrow sits halfway between the source frame and the selected result frame, at the
        // source frame's height and depth 150, as a child of this page.
        tmpEvoArrow.transform.position = new Vector3((_equipAfterFrame[_currentSelectEvolveIndex].GetTransform().position.x
                                            + _equipBeforeFrame.GetTransform().position.x) / 2, tmpEvoArrow.transform.position.y, tmpEvoArrow.transform.position.z);
        tmpEvoArrow.transform.position = new Vector3(tmpEvoArrow.transform.position.x, _equipBeforeFrame.GetTransform().position.y, tmpEvoArrow.transform.position.z);
        tmpEvoArrow.transform.position = new Vector3(tmpEvoArrow.transform.position.x, tmpEvoArrow.transform.position.y, 150);
        tmpEvoArrow.transform.parent = transform;
        
        _evoUpButtonView = (GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EvoUpButton"));
        _evoUpButtonView.name = "EvoUpButton";
        _evoUpButtonView.transform.position = new Vector3(_equipBeforeGeneralDataPanel.GetTransform().position.x+105, _evoUpButtonView.transform.position.y, _evoUpButtonView.transform.position.z);
        // The evolve button sits 105 right of the panel, at a fixed fraction of the screen height
        // below the centre; the material rows and the warning text are placed from it.
        _evoUpButtonView.transform.position = new Vector3(_evoUpButtonView.transform.position.x, -GlobalVars.GetScreenHeightForAspect()*0.296875f, _evoUpButtonView.transform.position.z);
        _evoUpButtonView.transform.position = new Vector3(_evoUpButtonView.transform.position.x, _evoUpButtonView.transform.position.y, 150);
        _evoUpButton = new EvoUpButton(_evoUpButtonView.transform, new CompilerGenerated.ButtonCallback(this.EvoUpCallBack));
        
        // Only with more than one result is there a switch button, so the switch animation and its
        // curve are reached only in that case; the arrow moves 50 left to make room.
        if(_evoUpOutputID.Count > 1)
        {
            _switchEvolveButtonView = (GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/SwitchEvolveButton"));
            _switchEvolveButtonView.name = "SwitchEvolveButton";
            _switchEvolveButtonView.transform.position = new Vector3(_equipAfterFrame[_currentSelectEvolveIndex].GetTransform().position.x - 150, _switchEvolveButtonView.transform.position.y, _switchEvolveButtonView.transform.position.z);
            _switchEvolveButtonView.transform.position = new Vector3(_switchEvolveButtonView.transform.position.x, _equipAfterFrame[_currentSelectEvolveIndex].GetTransform().position.y, _switchEvolveButtonView.transform.position.z);
            _switchEvolveButtonView.transform.position = new Vector3(_switchEvolveButtonView.transform.position.x, _switchEvolveButtonView.transform.position.y, 150);
            _switchEvolveButton = new GeneralFunctionButtonBase(_switchEvolveButtonView.transform, new CompilerGenerated.ButtonCallback(this.SwitchEvolveCallBack), 70, 70);
            
            tmpEvoArrow.transform.position = new Vector3(tmpEvoArrow.transform.position.x - 50, tmpEvoArrow.transform.position.y, tmpEvoArrow.transform.position.z);
        }
        
        if(_increment == null)
            _increment = new TextNumIncrement();
        
        // Order matters: the selection dictionary must be fresh before CreateMaterialFrames
        // registers owned materials, and RefreshView reads the frame rows that
        // CreateMaterialFrames builds.
        ResetSelectedMaterials();
        this.CreateMaterialFrames();
        this.RefreshView();
    }
    
    /// <summary>
    /// Builds a row of material frames for every evolve result and records in _selectedMaterials
    /// each owned item it picks, so that EvoUpCallBack can send their uids.
    /// </summary>
    private void CreateMaterialFrames()
    {
        _equipFrameList = new List<List<EquipmentFrame>>();
        // The integer 5/2 is 2, so slot 2 is centred halfway between the screen's left edge and
        // the panel's x, with two slots on either side 139 apart; a midpoint of -300 gives -578,
        // -439, -300, -161 and -22. The |0 leaves the value unchanged.
        int tmpStartPosX = (int)(((-GlobalVars.GetScreenWidthForAspect() / 2 + _equipBeforeGeneralDataPanel.GetTransform().position.x) / 2) - MATERIAL_FRAME_SPACING * ((MATERIAL_SLOT_COUNT / 2)|0));
        
        for (int a = 0; a < _evoUpMaterial.Count; a++)
        {
            List<EquipmentFrame> tmpEquipFrameList = new List<EquipmentFrame>();
            List<int> tmpMatialIDs = _evoUpMaterial[a];
            int tmpCurEquipNum = 0;
            for (int i = 0; i < MATERIAL_SLOT_COUNT; i++)
            {
                EquipmentFrame tmpEquipFrame = null;
                // A slot is a material slot only when the group lists a non-zero id at that
                // position; shorter lists and zero ids give empty slots.
                if (i<tmpMatialIDs.Count&&tmpMatialIDs[i] != 0)
                {
                    // When an owned item is found, its frame carries real equipment data, which
                    // HasAllMaterials and HasProtectedMaterial check, and its uid is added to this
                    // row's selection.
                    EquipmentMetaBase tmpEquiupBase = EquipmentGeneralLogic.FindFreeByLevel(tmpMatialIDs[i], a);
                    if (tmpEquiupBase != null)
                    {
                        tmpEquipFrame = new EquipmentFrame(new IntCallback(MaterialDropHintByUIDCallBack), tmpEquiupBase.GetUid(), null);
                        AddSelectedMaterial(tmpEquiupBase.GetUid(), a);
                    }
                    else
                    {
                        // With no owned item, the frame shows the material by meta id only, with
                        // no equipment data, so HasAllMaterials fails for this row; tapping it
                        // opens the drop hint dialog.
                        tmpEquipFrame = new EquipmentFrame(new IntCallback(MaterialDropHintByMIDCallBack), tmpMatialIDs[i], 1, 0, true, null);
                        tmpEquipFrame.HideInHandbook();
                        tmpEquipFrame.HideLevelText();
                    }
                }
                else
                {
                    // An empty slot has id 0 and no callback; HasAllMaterials skips it.
                    tmpEquipFrame = new EquipmentFrame(null, 0, 0, 0, true, null);
                }//缺栏
                tmpEquipFrame.SetParent(tmpEquipFrame.CreateItem().transform);
                // Every row uses the same x positions and the evolve button's y, so the rows
                // overlap and RefreshView decides which one shows.
                tmpCurEquipNum = tmpStartPosX + i * MATERIAL_FRAME_SPACING;
                tmpEquipFrame.GetTransform().position = new Vector3(tmpCurEquipNum, tmpEquipFrame.GetTransform().position.y, tmpEquipFrame.GetTransform().position.z);
                tmpEquipFrame.GetTransform().position = new Vector3(tmpEquipFrame.GetTransform().position.x, _evoUpButtonView.transform.position.y, tmpEquipFrame.GetTransform().position.z);
                tmpEquipFrameList.Add(tmpEquipFrame);
            }
            _equipFrameList.Add(tmpEquipFrameList);
        }
    }
    
    /// <summary>
    /// Lays out the result stack and material rows for the selected index, then enables the evolve
    /// button only if every check passes; UpdateSwitchFrames calls it again to snap frames into
    /// place when a switch ends.
    /// </summary>
    private void RefreshView()
    {
        // The cost turns vermilion when it exceeds the player's soft coins, matching the
        // not-enough-gold check below.
        CommonMenuUIData.SetTextWithFont(_equipBeforeGeneralDataPanel.GetItemLabel(1), LocalizationGeneralLogicData.GetText(TEXT_ID_OF_CUR_GOLD)+" "+_evoUpCost[_currentSelectEvolveIndex], _evoUpCost[_currentSelectEvolveIndex]<=PlayerGeneralLogicV2.GetSoftCoins()? CommonMenuUIData.ColorGrayMedium : CommonMenuUIData.ColorVermilion, true);

        //Show Selected Frame
        for(int i = 0; i < _equipAfterFrame.Count; i++)
        {
            // diff is how far frame i lies after the selected one, wrapping around: with three
            // frames and index 1 selected, frames 0, 1 and 2 get 2, 0 and 1.
            float tmpDiffFromSelected = 0.0f;
            if(i < _currentSelectEvolveIndex)
                tmpDiffFromSelected = (i+_equipAfterFrame.Count-_currentSelectEvolveIndex);
            else
                tmpDiffFromSelected = (i-_currentSelectEvolveIndex);
            // For three frames, diff 0, 1 and 2 give deltaX -25, 0 and +25, z 200, 200.4 and
            // 200.8, and scale 1, 0.9 and 0.8.
            float tmpDeltaX = (tmpDiffFromSelected-(_equipAfterFrame.Count-1)/2f)*FRAME_STACK_OFFSET;
            float tmpDeltaZ = tmpDiffFromSelected*FRAME_STACK_DEPTH;
            float tmpDeltaScale = 1-tmpDiffFromSelected*0.1f;
            _equipAfterFrame[i].GetTransform().position = new Vector3(_equipBeforeGeneralDataPanel.GetTransform().position.x-150 + tmpDeltaX, _equipAfterFrame[i].GetTransform().position.y, _equipAfterFrame[i].GetTransform().position.z);
            // The same deltaX shifts y, so the stack runs diagonally up and to the right from the
            // selected frame.
            _equipAfterFrame[i].GetTransform().position = new Vector3(_equipAfterFrame[i].GetTransform().position.x, _equipBeforeFrame.GetTransform().position.y + tmpDeltaX, _equipAfterFrame[i].GetTransform().position.z);
            _equipAfterFrame[i].GetTransform().position = new Vector3(_equipAfterFrame[i].GetTransform().position.x, _equipAfterFrame[i].GetTransform().position.y, 200 + tmpDeltaZ);
            _equipAfterFrame[i].GetTransform().localScale = Vector3.one * tmpDeltaScale;
        }
        
        //Show Selected Material Frames
        for(int i = 0; i < _equipFrameList.Count; i++)
        {
            for(int j = 0; j<_equipFrameList[i].Count; j++)
            {
                // Rotation is reset here as well as scale, because the switch animation leaves
                // rows turned part way.
                if(i == _currentSelectEvolveIndex)
                {
                    _equipFrameList[i][j].GetTransform().localScale = Vector3.one;
                    _equipFrameList[i][j].GetTransform().localEulerAngles = new Vector3(_equipFrameList[i][j].GetTransform().localEulerAngles.x, 0, _equipFrameList[i][j].GetTransform().localEulerAngles.z);
                }
                else
                {
                    _equipFrameList[i][j].GetTransform().localScale = Vector3.zero;
                    _equipFrameList[i][j].GetTransform().localEulerAngles = new Vector3(_equipFrameList[i][j].GetTransform().localEulerAngles.x, 180, _equipFrameList[i][j].GetTransform().localEulerAngles.z);
                }
            }
        }
        // Built at level 1 only to compare its primary stat with the current item's in the combat
        // power check.
        EquipmentMetaBase tmpNextEvolveBase = new EquipmentMetaBase(_evoUpOutputID[_currentSelectEvolveIndex], 1);
            
        // Starts with the inactive look and input disabled; only the last branch below turns them
        // back on.
        _evoUpButton.ApplyHighlightShader();
        _evoUpButton.Deactivate();
        CommonMenuUIData.SetTextById(_evoUpButtonView.transform.Find("ButtonText"), 
                             TEXT_ID_OF_START_EVO_UP, 
                             CommonMenuUIData.ColorGrayMedium, true);
        // The checks run in order of priority, and only the first failing one shows its warning.
        // The button takes presses and gets its active look only when every check passes.
        if (!_equipBase.IsMaxLevel())
        {
            ShowWarningText(TEXT_ID_OF_UNEVOABLE_EQUIPMENT);
        } 
        else if (!this.HasAllMaterials())
        {
            ShowWarningText(TEXT_ID_OF_EMPTY_MATERIAL);
        }
        else if(_evoUpCost[_currentSelectEvolveIndex] > PlayerGeneralLogicV2.GetSoftCoins())
        {
            ShowWarningText(TEXT_ID_OF_NOT_ENOUGH_GOLD);
        }
        else
        {
            if(tmpNextEvolveBase == null||this.IsOverCombatPowerLimit(tmpNextEvolveBase, _equipBase))
            {
                ShowWarningText(TEXT_ID_OF_TOO_MANY_EQUIP);
            }
            else if(this.HasProtectedMaterial())
            {
                ShowWarningText(TEXT_ID_OF_INVALID_MATERIAL);
            }
            else
            {
                ShowWarningText(0);
                //Set Button
                _evoUpButton.ApplyTransparentShader();
                _evoUpButton.Activate();
                CommonMenuUIData.SetTextById(_evoUpButtonView.transform.Find("ButtonText"), 
                                 TEXT_ID_OF_START_EVO_UP, 
                                 CommonMenuUIData.ColorWhite, true);
            }
        }
    }

    /// <summary>
    /// True unless a row slot names a material but has no owned item data; empty slots with id 0
    /// are skipped.
    /// </summary>
    private bool HasAllMaterials()
    {
        for (int i = 0; i < _equipFrameList[_currentSelectEvolveIndex].Count; i++)
        {
            if (_equipFrameList[_currentSelectEvolveIndex][i].GetEquipmentID() != 0 && _equipFrameList[_currentSelectEvolveIndex][i].GetEquipmentData() == null)
                return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// Returns true when the evolve would push any equipment slot that holds the current item over
    /// the role's combat power.
    /// </summary>
    private bool IsOverCombatPowerLimit(EquipmentMetaBase nextEvolveBase, EquipmentMetaBase currentBase)
    {
        int tmpMax = PlayerGeneralLogicV2.GetRoleCombatPower();
        
        // Equipment slots are numbered from 1 to EquipmentSlotCount; only slots that contain the
        // current item's uid are checked.
        for (int i = 1; i <= PlayerGeneralLogicV2.EquipmentSlotCount; i++)
        {
            var tmpSavedInBox = PlayerGeneralLogicV2.GetEquipmentUidsAt(i);
            int tmpNum = 0;
            bool tmpIsRes = false;
            for (int j = 0; j < tmpSavedInBox.Length; j++)
            {
                if (tmpSavedInBox[j] > 0)
                {
                    EquipmentMetaBase tmpEquipBase = EquipmentGeneralLogic.FindById(tmpSavedInBox[j]);
                    if (tmpEquipBase != null)
                    {
                        tmpNum += tmpEquipBase.GetPrimaryStat();
                        if (tmpEquipBase.GetUid() == currentBase.GetUid())
                            tmpIsRes = true;
                    }
                }
            }
            // The slot's sum is recomputed with the result's stat in place of the current one: a
            // sum of 900 with current stat 100 and result stat 250 gives 1050, which fails against
            // a limit of 1000.
            if (tmpIsRes && tmpNum+nextEvolveBase.GetPrimaryStat()-currentBase.GetPrimaryStat() > tmpMax)
                return true;
        }

        return false;
    }

    /// <summary>
    /// True if any owned material in the selected row is marked protected; unowned and empty slots
    /// are skipped.
    /// </summary>
    private bool HasProtectedMaterial()
    {
        for (int i = 0; i < _equipFrameList[_currentSelectEvolveIndex].Count; i++)
        {
            if (_equipFrameList[_currentSelectEvolveIndex][i].GetEquipmentID() != 0 
                && _equipFrameList[_currentSelectEvolveIndex][i].GetEquipmentData() != null 
                && _equipFrameList[_currentSelectEvolveIndex][i].GetEquipmentData().IsProtected()
               )
                return true;
        }
        
        return false;
    }

    /// <summary>
    /// Keeps at most one warning child: any existing one is removed, and a textID of 0 or less only
    /// clears it.
    /// </summary>
    public virtual void ShowWarningText(int textID)
    {
        if (transform.Find("GeneralWarningText"))
            GameObject.Destroy((transform.Find("GeneralWarningText")).gameObject);
        if(textID > 0)
        {
            var tmpWarningText = (GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralWarningText"));
            tmpWarningText.name = "GeneralWarningText";
            // The warning sits 100 above the evolve button and is named so that the next call can
            // find and replace it.
            tmpWarningText.transform.position = _evoUpButtonView.transform.position + new Vector3(0, 100, 0);
            tmpWarningText.transform.parent = transform;
            CommonMenuUIData.SetTextById(tmpWarningText.transform, textID, CommonMenuUIData.ColorVermilion, true);
        }
    }
    
    public virtual void Start()
    {
    }
    
    /// <summary>
    /// Each frame, runs the switch animation and then forwards input; the evolve and switch buttons
    /// are null-checked because the switch button exists only for multiple results.
    /// </summary>
    public virtual void Update()
    {
        // While any of these dialogs is open, the page takes no input and the switch animation and
        // its timer pause as well.
        if(GameObject.FindWithTag("ConnectionDialog") != null || 
           GameObject.FindWithTag("ErrorDialog") != null || 
           GameObject.FindWithTag("ExceptionAlertDialog") != null || 
           GameObject.FindWithTag("MaterialDropHintDialog") != null)
            return;
        this.UpdateSwitchFrames();
        _backButton.ProcessInput();
        
        if(_evoUpButton != null)
            _evoUpButton.ProcessInput();
        
        if(_switchEvolveButton != null)
            _switchEvolveButton.ProcessInput();
        
        // Only the visible material row and the front result frame take input, so hidden
        // overlapping frames cannot be tapped.
        for(int i = 0; i < _equipFrameList.Count; i++)
        {
            for(int j = 0; j<_equipFrameList[i].Count; j++)
            {
                if(i == _currentSelectEvolveIndex)
                    _equipFrameList[i][j].ProcessInput();
            }
        }
        
        _equipBeforeFrame.ProcessInput();
        
        _equipAfterFrame[_currentSelectEvolveIndex].ProcessInput();
        
    }
    
    /// <summary>
    /// Updates the animated cost text every frame, then advances the switch animation; on its last
    /// tick it calls RefreshView instead of stepping, so frames land exactly in their stack slots.
    /// </summary>
    public virtual void UpdateSwitchFrames()
    {
        if(_increment != null)
            _increment.UpdateTexts();
        if(_switchTimeLeft <= 0)
            return;
        
        _switchTimeLeft -= Time.deltaTime;
        if(_switchTimeLeft <= 0){
            _switchTimeLeft = 0;
            this.RefreshView();
        }else{
            // Each tick moves by the share of the half second that passed, so the steps add up to
            // about one full move; at 60 frames per second each is about 1/30.
            float tmpTimeProportion = Time.deltaTime/SWITCH_DURATION;
            
            for (int i = 0; i < _equipAfterFrame.Count; i++)
            {
                if(i == _previousSelectEvolveIndex)
                {
                    // The old front frame travels from the start to the end of the path in y and
                    // z, then takes its x from the parabola, so it swings out to the side on its
                    // way to the back of the stack.
                    _equipAfterFrame[i].GetTransform().position = new Vector3(_equipAfterFrame[i].GetTransform().position.x, _equipAfterFrame[i].GetTransform().position.y + (_endY-_startY)*tmpTimeProportion, _equipAfterFrame[i].GetTransform().position.z);
                    _equipAfterFrame[i].GetTransform().position = new Vector3(_equipAfterFrame[i].GetTransform().position.x, _equipAfterFrame[i].GetTransform().position.y, _equipAfterFrame[i].GetTransform().position.z + (_endZ-_startZ)*tmpTimeProportion);
                    _equipAfterFrame[i].GetTransform().position = new Vector3(-Mathf.Pow(_curveFactorA*_equipAfterFrame[i].GetTransform().position.y+_curveFactorB, 2)+_curveFactorC, _equipAfterFrame[i].GetTransform().position.y, _equipAfterFrame[i].GetTransform().position.z);
                    // It shrinks by 0.1 for each other frame, ending at the back-slot scale; with
                    // three frames, from 1 to 0.8.
                    _equipAfterFrame[i].GetTransform().localScale = _equipAfterFrame[i].GetTransform().localScale - 0.1f*(_equipAfterFrame.Count-1)*Vector3.one*tmpTimeProportion;
                }
                else
                {
                    // Every other frame moves one stack step forward, 25 down and left and 0.4
                    // nearer in z, and grows by 0.1.
                    _equipAfterFrame[i].GetTransform().position += new Vector3(-FRAME_STACK_OFFSET, -FRAME_STACK_OFFSET, -FRAME_STACK_DEPTH)*tmpTimeProportion;
                    _equipAfterFrame[i].GetTransform().localScale = _equipAfterFrame[i].GetTransform().localScale + 0.1f*Vector3.one*tmpTimeProportion;
                }
            }
            
            // The incoming row starts at 180 degrees and turns to 0, while the outgoing row turns
            // from 0 to -180; RefreshView then hides the outgoing row by scaling it to zero.
            for (int i = 0; i < _equipFrameList[_currentSelectEvolveIndex].Count; i++)
            {
                _equipFrameList[_currentSelectEvolveIndex][i].GetTransform().localEulerAngles = new Vector3(_equipFrameList[_currentSelectEvolveIndex][i].GetTransform().localEulerAngles.x, _equipFrameList[_currentSelectEvolveIndex][i].GetTransform().localEulerAngles.y - 180*tmpTimeProportion, _equipFrameList[_currentSelectEvolveIndex][i].GetTransform().localEulerAngles.z);
            }
            
            for (int i = 0; i < _equipFrameList[_previousSelectEvolveIndex].Count; i++)
            {
                _equipFrameList[_previousSelectEvolveIndex][i].GetTransform().localEulerAngles = new Vector3(_equipFrameList[_previousSelectEvolveIndex][i].GetTransform().localEulerAngles.x, _equipFrameList[_previousSelectEvolveIndex][i].GetTransform().localEulerAngles.y - 180*tmpTimeProportion, _equipFrameList[_previousSelectEvolveIndex][i].GetTransform().localEulerAngles.z);
            }
        }
    }
    
    /// <summary>
    /// Tears down every view this page built and then its own GameObject; the exit callbacks call
    /// it before opening another page.
    /// </summary>
    public virtual void Destroy()
    {
        if(_increment != null)
        {
            _increment.FinishAll();
            _increment = null;
        }
        
        for (int i = 0; i < _equipFrameList.Count; i++)
        {
            for(int j = 0; j<_equipFrameList[i].Count; j++)
            {
                _equipFrameList[i][j].Destroy();
            }
        }
        // Clears the static selection so that the next page does not inherit these uids.
        ResetSelectedMaterials();
        _equipmentTitle.DestroyView();
        
        _equipBeforeGeneralDataPanel.Destroy();
        
        _equipBeforeFrame.Destroy();
        for (int i = 0; i < _equipAfterFrame.Count; i++)
        {
            _equipAfterFrame[i].Destroy();
        }
        
        _backButton.DestroyButton();
        
        // Calls with an argument go to UnityEngine.Object.Destroy, not to this parameterless
        // teardown method.
        Destroy(_evoUpButtonView);
        _evoUpButton = null;
        
        Destroy(_switchEvolveButtonView);
        _switchEvolveButton = null;
        
        Destroy(gameObject);
    }
    
    /// <summary>
    /// Tears the page down first; _equipID is still set at that point, so the detail page can be
    /// opened for the same item before the id is cleared.
    /// </summary>
    public virtual void BackCallBack()
    {
        Destroy();
        
        int tmpScaniorFlag = _scanior;
        if(tmpScaniorFlag == FROM_BOX_TO_EVO_UP)
        {
            // A detail page is created only when none exists, then initialised with the item and
            // the evo-up return flag.
            if(GameObject.FindWithTag("EquipmentDetailPageManager") == null)
            {
                GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager")).name = "EquipmentDetailPageManager";
                ((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).Init(EquipmentGeneralLogic.FindById(_equipID), MonoEquipmentDetailPageManager.FROM_SELECT_EQUIP_TO_EVO_UP);
            }
        }
        else
        {
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        _equipID = 0;
    }
    
    /// <summary>
    /// Sends the evolve request for the selected result and closes the page without reading the
    /// send result.
    /// </summary>
    public virtual void EvoUpCallBack()
    {
        if(_switchTimeLeft > 0)
            return;
        // Requires a selection entry for the selected result; entries are created when
        // CreateMaterialFrames finds an owned material, and also by IsExistMaterial.
        if(!_selectedMaterials.ContainsKey(_currentSelectEvolveIndex))
            return;
        
        // The packet takes the row's five-slot uid array, with 0 in unused slots; it must be built
        // before Destroy, which replaces the dictionary.
        EquipmentEvoUpPacket tmpPack = new EquipmentEvoUpPacket(_equipID, _evoUpOutputID[_currentSelectEvolveIndex], _selectedMaterials[_currentSelectEvolveIndex]);
        var tmpResult = MonoNetworkManagerV2.GetInstance().SendPack(tmpPack);
        
        Destroy();
        _equipID = 0;
    }
    
    /// <summary>
    /// Opens the detail page for a result frame by meta id at level 1; nothing happens while a
    /// detail page is already present.
    /// </summary>
    public virtual void EquipmentFrameButtonCallBackMeteID(int equipID)
    {
        if(_switchTimeLeft > 0)
            return;
        if(GameObject.Find("EquipmentDetailPageManager") == null)
        {
            Destroy();
            
            GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager")).name = "EquipmentDetailPageManager";
            ((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).Init(equipID, 1, 0, MonoEquipmentDetailPageManager.FROM_EVO_UP_VIEW_DETAIL);
        }
    }
    
    /// <summary>
    /// Opens the detail page for the source item by uid, passing 0 for the meta id and level.
    /// </summary>
    public virtual void EquipmentFrameButtonCallBackUID(int equipID)
    {
        if(_switchTimeLeft > 0)
            return;
        if(GameObject.Find("EquipmentDetailPageManager") == null)
        {
            Destroy();
            
            GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager")).name = "EquipmentDetailPageManager";
            ((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).Init(0, 0, equipID, MonoEquipmentDetailPageManager.FROM_EVO_UP_VIEW_DETAIL);
        }
    }
    
    /// <summary>
    /// Unlike the two callbacks above, this one tears the page down before checking whether a
    /// detail page already exists.
    /// </summary>
    public virtual void ViewEquipmentCallBack(int equipmentMID, int equipmentLevel, int equipmentUID)
    {
        if(_switchTimeLeft > 0)
            return;
        Destroy();
        
        if(GameObject.FindWithTag("EquipmentDetailPageManager") == null)
        {
            GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager")).name = "EquipmentDetailPageManager";
            ((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).Init(equipmentMID, equipmentLevel, equipmentUID, MonoEquipmentDetailPageManager.FROM_EVO_UP_VIEW_DETAIL);
        }
    }
    
    /// <summary>
    /// Starts a switch to the next result: it records the old index, updates shared state and
    /// starts the timer that UpdateSwitchFrames runs down.
    /// </summary>
    public virtual void SwitchEvolveCallBack()
    {
        if(_switchTimeLeft > 0)
            return;
        _previousSelectEvolveIndex = _currentSelectEvolveIndex;
        // Cycles through the results; with three results, index 2 goes back to 0.
        _currentSelectEvolveIndex = (_currentSelectEvolveIndex + 1)%_evoUpOutputID.Count;
        MonoEquipmentEvoUpAniPageManager._sourceEquipmentEvolveIndex = _currentSelectEvolveIndex;
        
        // Animates the cost label from the old result's cost to the new one over the same half
        // second as the frames.
        if(_increment != null)
            _increment.AddText(_equipBeforeGeneralDataPanel.GetItemLabel(1), SWITCH_DURATION, _evoUpCost[_previousSelectEvolveIndex], _evoUpCost[_currentSelectEvolveIndex], LocalizationGeneralLogicData.GetText(MonoEquipmentEvoUpPageManager.TEXT_ID_OF_CUR_GOLD)+" %d", CommonMenuUIData.ColorGrayMedium, true);
        _switchTimeLeft = SWITCH_DURATION;
        
        // Makes the incoming row visible but turned 180 degrees, so that the animation can turn it
        // face-on.
        for(int i = 0; i < _equipFrameList[_currentSelectEvolveIndex].Count; i++)
        {
            _equipFrameList[_currentSelectEvolveIndex][i].GetTransform().localScale = Vector3.one;
            _equipFrameList[_currentSelectEvolveIndex][i].GetTransform().localEulerAngles = new Vector3(_equipFrameList[_currentSelectEvolveIndex][i].GetTransform().localEulerAngles.x, 180, _equipFrameList[_currentSelectEvolveIndex][i].GetTransform().localEulerAngles.z);
        }
    }

    /// <summary>
    /// Opens the drop hint dialog for an owned material, or reuses an open one, passing the meta id
    /// looked up from its uid.
    /// </summary>
    public virtual void MaterialDropHintByUIDCallBack(int equipID)
    {
        if (GameObject.Find("MaterialDropHintDialog") == null)
        {
            GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/MaterialDropHintDialog")).name = "MaterialDropHintDialog";
        }
        ((MonoMaterialDropHintDialog)GameObject.Find("MaterialDropHintDialog").GetComponent(typeof(MonoMaterialDropHintDialog))).Init(EquipmentGeneralLogic.FindById(equipID).GetMetaId());
    }

    /// <summary>
    /// Same as above, but the frame already carries a meta id, so it is passed through directly.
    /// </summary>
    public virtual void MaterialDropHintByMIDCallBack(int equipID)
    {
        if (GameObject.Find("MaterialDropHintDialog") == null)
        {
            GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/MaterialDropHintDialog")).name = "MaterialDropHintDialog";
        }
        ((MonoMaterialDropHintDialog)GameObject.Find("MaterialDropHintDialog").GetComponent(typeof(MonoMaterialDropHintDialog))).Init(equipID);
    }

    /// <summary>
    /// Writes the uid into the first empty slot of the result's array, creating the array if
    /// needed; with all five slots filled the uid is dropped, so [11,0,0,0,0] plus 22 gives
    /// [11,22,0,0,0].
    /// </summary>
    private static void AddSelectedMaterial(int uid, int evolveIndex)
    {
        if(!_selectedMaterials.ContainsKey(evolveIndex))
            _selectedMaterials.Add(evolveIndex, new int[MATERIAL_SLOT_COUNT]);
        for(int i = 0; i < MATERIAL_SLOT_COUNT; i++)
        {
            if(_selectedMaterials[evolveIndex][i] == 0)
            {
                _selectedMaterials[evolveIndex][i] = uid;
                break;
            }
        }
    }

    /// <summary>
    /// Creates an empty array for the result as a side effect, so EvoUpCallBack's key check passes
    /// afterwards; a uid of 0 matches any unfilled slot.
    /// </summary>
    public static bool IsExistMaterial(int uid, int evolveIndex)
    {
        if(!_selectedMaterials.ContainsKey(evolveIndex))
            _selectedMaterials.Add(evolveIndex, new int[MATERIAL_SLOT_COUNT]);
        for(int i = 0; i < MATERIAL_SLOT_COUNT; i++)
        {
            if(_selectedMaterials[evolveIndex][i] == uid)
                return true;
        }
        return false;
    }
    
    /// <summary>
    /// Must run before AddSelectedMaterial or IsExistMaterial is first used, because they index the
    /// dictionary without a null check.
    /// </summary>
    private static void ResetSelectedMaterials()
    {
        _selectedMaterials = new Dictionary<int, int[]>();
    }
}
