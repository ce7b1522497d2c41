/*
 * Pause dialog for a level. Awake fills in the fixed texts and builds the quit and back buttons.
 * Show lays out one icon frame per entry of the level scorer's arrays, computes the displayed soft
 * coin total and brings the dialog forward by setting its z. Hide pushes it back to the minimum
 * camera height and destroys the frames, and visibility is read from that z value. Input reaches
 * the buttons only while the level manager reports action state and no connection, error or
 * exception dialog is tagged in the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// this class is to handle the pause button, after pause this game everything is freeze

[Serializable]
public class MonoLevelPauseDialog : MonoDialogBase // to interact with player
{

    /// <summary>
    /// Grid layout for the frames: columns 135 apart, rows 120 down from y 100, five per row.
    /// </summary>
    [NonSerialized]
    public static int FRAME_X_START = 0;
    [NonSerialized]
    public static int FRAME_X_DISTANCE = 135;
    [NonSerialized]
    public static int FRAME_Y_DISTANCE = -120;
    [NonSerialized]
    public static int FRAME_Y_START = 100;
    [NonSerialized]
    public static int EACH_ROW = 5;

    [NonSerialized]
    private static int NAME_TEXT_ID = 10076;
    [NonSerialized]
    private static int DESP_TEXT_ID_SOLO = 10077;
    [NonSerialized]
    private static int DESP_TEXT_ID_MULTI = 10409;
    [NonSerialized]
    private static int QUIT_BUTTON_TEXT_ID = 10075;
    [NonSerialized]
    private static int BACK_BUTTON_TEXT_ID = 10012;
    [NonSerialized]
    private static int SOFTCOIN_TEXT_ID = 10275;

    private InLevelLongButton _quitButton;
    private InLevelLongButton _backButton;

    private List<EquipmentOnlyIconFrame> _frames;
    private bool _joyStickIsDown;

    public override void Awake()
    {
        base.Awake();

        _isShowTweenEffect = false;

        CommonMenuUIData.SetTextById(transform.Find("NameText"), NAME_TEXT_ID, CommonMenuUIData.ColorWhite, true);
        // The description text depends on whether the level logic reports the level as finished.
        CommonMenuUIData.SetTextById(transform.Find("DespText"), !LevelGeneralLogicV2.GetIsFinished() ? DESP_TEXT_ID_SOLO : DESP_TEXT_ID_MULTI, CommonMenuUIData.ColorWhite, true);
        CommonMenuUIData.SetTextById(transform.Find("QuitButton").Find("ButtonText"), QUIT_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
        CommonMenuUIData.SetTextById(transform.Find("BackButton").Find("ButtonText"), BACK_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
        CommonMenuUIData.SetTextById(transform.Find("SoftCoinText"), SOFTCOIN_TEXT_ID, CommonMenuUIData.ColorOrange, true);


        _quitButton = new InLevelLongButton(transform.Find("QuitButton"), new CompilerGenerated.ButtonCallback(QuitCallBack));
        _backButton = new InLevelLongButton(transform.Find("BackButton"), new CompilerGenerated.ButtonCallback(BackCallBack));
       
    }

    protected virtual void OnInitialize()
    {
    }

    public override void Start()
    {
        base.Start();
    }

    public virtual void Show()
    {
        // The three arrays are read in parallel by index; the count comes from the slot id array,
        // so the others must be at least as long.
        int[] icons = LevelScorer.GetUnitIds();
        int[] backpackQuantities = LevelScorer.GetSlotIds();
        int[] bagQuantities = LevelScorer.GetKillCounts();


        int imgCount = backpackQuantities.Length;
        // The first entry centres row 0, and the second is used by every later row. With 3 frames
        // the start is -(2)*135/2 = -135, giving x -135, 0, 135; with more than 5 it is -(5/2)*135
        // = -270, so full rows span -270 to 270.
        int[] xHalfOffsets = new int[] { imgCount > EACH_ROW ? -EACH_ROW / 2 * FRAME_X_DISTANCE : -(imgCount - 1) * FRAME_X_DISTANCE / 2, -EACH_ROW / 2 * FRAME_X_DISTANCE };

        _frames = new List<EquipmentOnlyIconFrame>();
        for (int i = 0; i < imgCount; i++)
        {
            _frames.Add(new EquipmentOnlyIconFrame(null, icons[i], backpackQuantities[i], bagQuantities[i]));
            int x = i % EACH_ROW;
            int y = i / EACH_ROW;

            _frames[i].GetTransform().parent = transform;
            _frames[i].GetTransform().localPosition = new Vector3(
                FRAME_X_START
                + x * FRAME_X_DISTANCE
                + (y <= 1 ? xHalfOffsets[y] : xHalfOffsets[1])
                , FRAME_Y_START + y * FRAME_Y_DISTANCE
                , -0.1f);
            _frames[i].GetTransform().localScale = Vector3.one * 0.8f;

            if (LevelGeneralLogicV2.GetIsFinished())
                _frames[i].ApplyHiddenIcon();
            else
                _frames[i].RefreshIcon();
        }

        // Gained coins are scaled by the player's ratio plus one, then by the level design factor,
        // truncating after each step: 100 coins at ratio 0.5 give 150 before the factor.
        int softCoins = (int)(MonoBasicLevel.levelManager.GetLevelScorer().GetGainedSoftCoinNum() *  (MonoBasicLevel.levelManager.GetPlayer().MNY_RATIO.value + 1));
        softCoins = (int)(softCoins * MonoBasicLevel.levelManager.GetLevelDesign().__nfdd13a0e89ad611dd149566d());
        CommonMenuUIData.SetTextWithFont(transform.Find("SoftCoinNum"), string.Empty + softCoins, CommonMenuUIData.ColorOrange, false);

        // -------------------------------------
        float zPosition = -1.11f;
        // A z of -1.11 marks the dialog as shown; IsShow treats any z other than the minimum
        // camera height as shown.
        this.transform.position = new Vector3(
            transform.position.x
            , transform.position.y
            , zPosition);
    }

    public virtual void Hide()
    {
        this.transform.position = new Vector3(
            transform.position.x
            , transform.position.y
            , GlobalVars.MinCameraHeight);

        // Frames are cleared and nulled, so a second Hide or a later Destroy skips this loop.
        if (_frames != null)
        {
            for (int i = 0; i < _frames.Count; i++)
                _frames[i].DestroyView();
            _frames.Clear();
            _frames = null;
        }
    }

    public virtual bool IsShow()
    {
        return this.transform.position.z != GlobalVars.MinCameraHeight;
    }

    // Update is called once per frame
    public override void Update()
    {
        // do nothing while broadcast or account exception dialog shown
        if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null)
        {
            return;
        }


        // Outside action state neither base Update nor the buttons run.
        if (MonoBasicLevel.levelManager.IsInActionState())
        {
            MonoBasicLevel.levelManager.GetUIController().Enable();
            base.Update();

            if (_quitButton != null) _quitButton.ProcessInput();
            if (_backButton != null) _backButton.ProcessInput();

        }
    }

    public override void Destroy()
    {
        base.Destroy();

        if (_frames != null)
        {
            for (int i = 0; i < _frames.Count; i++)
                _frames[i].DestroyView();
            _frames.Clear();
            _frames = null;
        }
    }
    
	public virtual void QuitCallBack()
    {
        MonoBasicLevel.levelManager.QuitCurrentLevel();
    }
    
	public virtual void BackCallBack()
    {
		// Resumes the level before disabling the UI controller, the reverse of what Update does on
		// each action-state frame.
		MonoBasicLevel.levelManager.Resume();
		MonoBasicLevel.levelManager.GetUIController().Disable();
    }
}
