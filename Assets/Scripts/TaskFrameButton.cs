/*
 * Builds and maintains one row of the task list from the TaskFrame prefab, wrapped as an 861 by
 * 112 rectangular button. The constructor records the full progress bar size from the prefab,
 * fills the fixed texts and icon, and creates an equipment icon button when the task has an
 * equipment reward. It then calls RefreshFrame, which lays out the rewards and, by task status,
 * shows a progress bar, a get button or a rewarded label. ProcessInput forwards input to the
 * nested buttons, and RequestGetReward sends the reward request for the task.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class TaskFrameButton : SimpleRectButtonBase, Combat.IPlayerRef
{
    /// <summary>
    /// Bar measurements read from the prefab in the constructor; RefreshFrame uses them to size the
    /// bar to the task's progress ratio.
    /// </summary>
    private float _expBarFullScale;

    private float _expBarRightPositionMax;

    private float _expBarRightPositionMin;

    /// <summary>
    /// Copied from the task item at construction and returned by GetTaskId.
    /// </summary>
    private int _taskID;

    private TaskItem _taskItem;

    private GameObject _frameView;

    /// <summary>
    /// Exists only while the task status equals TaskKindTwo; each RefreshFrame call replaces or
    /// clears it.
    /// </summary>
    private GeneralShortFunctionButton _getButton;

    /// <summary>
    /// Created only for tasks with a nonzero equipment id; null otherwise.
    /// </summary>
    private EquipmentOnlyIconFrame _equipIconBtn;

    [System.NonSerialized]
    private static int FRAME_WIDTH = 861;

    [System.NonSerialized]
    private static int FRAME_HEIGHT = 112;

    /// <summary>
    /// Returned by GetId as a fixed value.
    /// </summary>
    [System.NonSerialized]
    private static int HARD_CODE_WIDTH = 150;

    [System.NonSerialized]
    private static float POSITION_OFFSET = -6f;

    [System.NonSerialized]
    private static int FINISHED_TEXT_ID = 22504;

    [System.NonSerialized]
    private static int REWARDED_TEXT_ID = 22505;

    /// <summary>
    /// Builds the row of one task: its icon, name and description, its rewards with the equipment
    /// reward as an icon button, and the parts that follow its status.
    /// </summary>
    public TaskFrameButton(TaskItem taskItem) : base(null, null, FRAME_WIDTH, FRAME_HEIGHT)
    {
        _taskItem = taskItem;
        _taskID = taskItem.GetId();
        _frameView = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Task/TaskFrame")) as GameObject;
        // The object name comes from GetName and is set only here, so it keeps the status prefix
        // the task had when the row was built.
        _frameView.name = GetName();
        // The prefab holds the bar full: its middle at full scale and its right cap at the far end.
        _expBarFullScale = _frameView.transform.Find("ProgressBar/InnerMiddle").localScale.x;
        // These reads must come before RefreshFrame, which rewrites the same bar position and
        // scale. Read afterwards, they would record the shrunk bar as the full one.
        _expBarRightPositionMax = _frameView.transform.Find("ProgressBar/InnerRight").localPosition.x;
        _expBarRightPositionMin = _frameView.transform.Find("ProgressBar/InnerMiddle").localPosition.x;
        CommonMenuUIData.SetTextById(_frameView.transform.Find("TitleText"), taskItem.GetNameTextId(), CommonMenuUIData.ColorOrange, true);
        CommonMenuUIData.SetTextById(_frameView.transform.Find("DespText"), taskItem.GetDespTextId(), CommonMenuUIData.ColorGrayMedium, true);
        SetIconTexture(taskItem.GetIconId());
        // An equipment id of 0 means no equipment reward, and RefreshFrame then lays out coin
        // rewards instead.
        if (taskItem.GetEquipId() != 0)
            _equipIconBtn = new EquipmentOnlyIconFrame(null, taskItem.GetEquipId(), taskItem.GetEquipStar(), taskItem.GetEquipLevel());
        RefreshFrame();
        SetButtons(_frameView.transform, _frameView.transform);
    }

    public virtual void RefreshFrame()
    {
        int status = _taskItem.GetStatus();
        int awardCount = 0;
        // Every reward icon and text is hidden first, so a repeated call starts from a blank
        // reward area and the branches below show only what applies.
        _frameView.transform.Find("SoftCoinIcon").localScale = Vector3.zero;
        _frameView.transform.Find("ExpCoinIcon").localScale = Vector3.zero;
        _frameView.transform.Find("StaminaCoinIcon").localScale = Vector3.zero;
        _frameView.transform.Find("HardCoinIcon").localScale = Vector3.zero;
        _frameView.transform.Find("AwardText_1").localScale = Vector3.zero;
        _frameView.transform.Find("AwardText_2").localScale = Vector3.zero;

        if (_equipIconBtn != null)
        {
            // The equipment icon button is parented to the frame, so it moves with the row and is
            // destroyed with it by DestroyFrame.
            _equipIconBtn.GetTransform().parent = _frameView.transform;

            // At or below TaskKindOne the icon sits at the second award slot, otherwise at the
            // first. Either way it is shifted by 14 in x and 11 in y from that slot.
            if (status <= TaskGeneralLogicData.TaskKindOne)
            {
                _equipIconBtn.GetTransform().localPosition = _frameView.transform.Find("AwardIcon_2").localPosition - new Vector3(14, 11, 0);
            }
            else
            {
                _equipIconBtn.GetTransform().localPosition = _frameView.transform.Find("AwardIcon_1").localPosition - new Vector3(14, 11, 0);
            }

            // For starred equipment, the star text and its background get a fixed scale and
            // position inside the icon.
            if (_taskItem.GetEquipStar() > 0)
            {
                Transform starText = _equipIconBtn.GetTransform().Find("StarText");
                starText.localScale = Vector3.one * 7f;
                starText.localPosition = new Vector3(-32.6f, -41.7f, 3);
                Transform starTextBG = _equipIconBtn.GetTransform().Find("StarTextBG");
                starTextBG.localPosition = new Vector3(-30.4f, -41.2f, 2);
                starTextBG.localScale = Vector3.one * 0.9f;
            }
        }
        else if (status <= TaskGeneralLogicData.TaskKindTwo)
        {
            // Coin rewards appear only when there is no equipment reward and the status is at most
            // TaskKindTwo. They fill up to two slots in the order soft coin, exp, stamina, hard
            // coin: the first found takes AwardText_2 at AwardIcon_2, and the second takes
            // AwardText_1 at AwardIcon_1.
            if (_taskItem.GetSoftCoin() != 0)
            {
                // A soft coin reward is always the first one found, so its icon keeps its prefab
                // position and only AwardText_2 is filled.
                _frameView.transform.Find("SoftCoinIcon").localScale = Vector3.one * 0.65f;
                _frameView.transform.Find("AwardText_2").localScale = Vector3.one * 8;
                CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("AwardText_2"), (string.Empty + _taskItem.GetSoftCoin()), CommonMenuUIData.ColorOrange, true);
                awardCount++;
            }

            if (_taskItem.GetExp() != 0)
            {
                // Exp needs no slot check, because at most the soft coin can come before it.
                _frameView.transform.Find("ExpCoinIcon").localScale = Vector3.one * 0.65f;

                if (awardCount == 0)
                {
                    _frameView.transform.Find("ExpCoinIcon").localPosition = _frameView.transform.Find("AwardIcon_2").localPosition;

                    _frameView.transform.Find("AwardText_2").localScale = Vector3.one * 8;
                    CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("AwardText_2"), (string.Empty + _taskItem.GetExp()), CommonMenuUIData.ColorOrange, true);
                }
                else if (awardCount == 1)
                {
                    _frameView.transform.Find("ExpCoinIcon").localPosition = _frameView.transform.Find("AwardIcon_1").localPosition;

                    _frameView.transform.Find("AwardText_1").localScale = Vector3.one * 8;
                    CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("AwardText_1"), (string.Empty + _taskItem.GetExp()), CommonMenuUIData.ColorOrange, true);
                }

                awardCount++;
            }

            // Stamina and hard coin are skipped once two rewards are shown. With soft coin 0, exp
            // 100, stamina 5 and hard coin 3, exp takes slot two, stamina takes slot one, and the
            // hard coin is not shown.
            if (_taskItem.GetStamina() != 0 && awardCount < 2)
            {
                _frameView.transform.Find("StaminaCoinIcon").localScale = Vector3.one * 0.65f;

                if (awardCount == 0)
                {
                    _frameView.transform.Find("StaminaCoinIcon").localPosition = _frameView.transform.Find("AwardIcon_2").localPosition;

                    _frameView.transform.Find("AwardText_2").localScale = Vector3.one * 8;
                    CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("AwardText_2"), (string.Empty + _taskItem.GetStamina()), CommonMenuUIData.ColorSkyBlue, true);
                }
                else if (awardCount == 1)
                {
                    _frameView.transform.Find("StaminaCoinIcon").localPosition = _frameView.transform.Find("AwardIcon_1").localPosition;

                    _frameView.transform.Find("AwardText_1").localScale = Vector3.one * 8;
                    CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("AwardText_1"), (string.Empty + _taskItem.GetStamina()), CommonMenuUIData.ColorSkyBlue, true);
                }

                awardCount++;
            }

            if (_taskItem.GetHardCoin() != 0 && awardCount < 2)
            {
                _frameView.transform.Find("HardCoinIcon").localScale = Vector3.one * 0.65f;

                if (awardCount == 0)
                {
                    _frameView.transform.Find("HardCoinIcon").localPosition = _frameView.transform.Find("AwardIcon_2").localPosition;

                    _frameView.transform.Find("AwardText_2").localScale = Vector3.one * 8;
                    CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("AwardText_2"), (string.Empty + _taskItem.GetHardCoin()), CommonMenuUIData.ColorSkyBlue, true);
                }
                else if (awardCount == 1)
                {
                    _frameView.transform.Find("HardCoinIcon").localPosition = _frameView.transform.Find("AwardIcon_1").localPosition;

                    _frameView.transform.Find("AwardText_1").localScale = Vector3.one * 8;
                    CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("AwardText_1"), (string.Empty + _taskItem.GetHardCoin()), CommonMenuUIData.ColorSkyBlue, true);
                }

                awardCount++;
            }
        }

        if (status <= TaskGeneralLogicData.TaskKindOne)
        {
            // At or below TaskKindOne the task is in progress: there is no get button, and the bar
            // is filled by the progress ratio.
            _getButton = null;
            _frameView.transform.Find("GetButton").localScale = Vector3.zero;

            // The right cap moves linearly from the middle's position toward its full position,
            // and the middle is scaled by the same ratio. With the middle at x 10, the cap at 210
            // and a ratio of 0.25, the cap goes to 60 and the middle to a quarter of its full
            // scale.
            float rightPosition = _expBarRightPositionMin + (_expBarRightPositionMax - _expBarRightPositionMin) * _taskItem.GetProgressRatio();
            Vector3 innerRightPosition = _frameView.transform.Find("ProgressBar/InnerRight").localPosition;
            innerRightPosition.x = rightPosition;
            _frameView.transform.Find("ProgressBar/InnerRight").localPosition = innerRightPosition;

            float middleScale = _expBarFullScale * _taskItem.GetProgressRatio();
            Vector3 innerMiddleScale = _frameView.transform.Find("ProgressBar/InnerMiddle").localScale;
            innerMiddleScale.x = middleScale;
            _frameView.transform.Find("ProgressBar/InnerMiddle").localScale = innerMiddleScale;
            _frameView.transform.Find("FinishedText").localScale = Vector3.zero;

            string timeString = _taskItem.GetLeftTimeText();

            // A null or empty time text hides the time label.
            if (!string.IsNullOrEmpty(timeString))
            {
                _frameView.transform.Find("TimeLeftText").localScale = Vector3.one * 6.5f;
                // The time label is placed in world x at the right edge of the rendered title, so
                // it follows the title's length.
                float titleRight = ((_frameView.transform.Find("TitleText").GetComponent("TextMesh") as TextMesh)).renderer.bounds.max.x;
                Vector3 timeLeftPosition = _frameView.transform.Find("TimeLeftText").position;
                timeLeftPosition.x = titleRight;
                _frameView.transform.Find("TimeLeftText").position = timeLeftPosition;
                CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("TimeLeftText"), timeString, CommonMenuUIData.ColorSkyBlue, true);
            }
            else
            {
                _frameView.transform.Find("TimeLeftText").localScale = Vector3.zero;
            }
        }
        else if (status == TaskGeneralLogicData.TaskKindTwo)
        {
            // In this state a new get button is built on each refresh, calling RequestGetReward
            // when pressed; the bar and the time label are hidden and the finished text is shown.
            _getButton = new GeneralShortFunctionButton(_frameView.transform.Find("GetButton"), new CompilerGenerated.ButtonCallback(RequestGetReward));
            _frameView.transform.Find("GetButton").localScale = Vector3.one;
            CommonMenuUIData.SetTextById(_frameView.transform.Find("GetButton/ButtonText"), CommonMenuUIData.TextId10006, CommonMenuUIData.ColorWhite, true);
            _frameView.transform.Find("ProgressBar").localScale = Vector3.zero;
            _frameView.transform.Find("FinishedText").localScale = Vector3.one * 6.5f;
            CommonMenuUIData.SetTextById(_frameView.transform.Find("FinishedText"), FINISHED_TEXT_ID, CommonMenuUIData.ColorOrange, true);
            _frameView.transform.Find("TimeLeftText").localScale = Vector3.zero;
        }
        else if (status == TaskGeneralLogicData.TaskKindThree)
        {
            // Rewarded state: no get button, and the finished label shows the rewarded text
            // instead.
            _getButton = null;
            _frameView.transform.Find("GetButton").localScale = Vector3.zero;
            _frameView.transform.Find("ProgressBar").localScale = Vector3.zero;
            _frameView.transform.Find("FinishedText").localScale = Vector3.one * 6.5f;
            CommonMenuUIData.SetTextById(_frameView.transform.Find("FinishedText"), REWARDED_TEXT_ID, CommonMenuUIData.ColorOrange, true);
            _frameView.transform.Find("TimeLeftText").localScale = Vector3.zero;
        }
    }

    public virtual void SetIconTexture(int iconId)
    {
        // UVs for iconId are computed from the icon texture's width and height and applied to the
        // icon mesh.
        int width = _frameView.transform.Find("Icon").renderer.material.mainTexture.width;
        int height = _frameView.transform.Find("Icon").renderer.material.mainTexture.height;
        (_frameView.transform.Find("Icon").GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.uv = TaskGeneralLogicData.GetSpriteUvs(iconId, width, height);
    }

    /// <summary>
    /// The row itself has no click action and no pressed or released look; only the nested buttons
    /// respond.
    /// </summary>
    public override void OnClick()
    {
    }

    public override void PlayClickSound()
    {
        // The sound plays only when a main menu tab exists, through that tab's audio manager.
        if ((bool)GameObject.FindWithTag("MainMenuTab"))
            (GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }

    public override void ProcessInput()
    {
        // Base handling runs first, then the nested buttons; _getButton is null outside the
        // TaskKindTwo state.
        base.ProcessInput();

        if (_getButton != null)
            _getButton.ProcessInput();

        if (_equipIconBtn != null)
            _equipIconBtn.ProcessInput();
    }

    public virtual void DestroyFrame()
    {
        // Destroys the prefab instance with all its children, including the reparented equipment
        // icon.
        UnityEngine.Object.Destroy(_frameView);
    }

    public virtual int GetTaskId()
    {
        return _taskID;
    }

    public virtual Transform GetTransform()
    {
        return _frameView.transform;
    }

    public virtual int GetId()
    {
        // Returns the constant 150 for every task; the task id comes from GetTaskId.
        return HARD_CODE_WIDTH;
    }

    protected override void ShowPressedVisual()
    {
    }

    protected override void ShowReleasedVisual()
    {
    }

    public virtual string GetName()
    {
        // The name is "1" for a status below TaskKindTwo and "0" otherwise, followed by the task
        // id padded to seven digits. Task 42 below TaskKindTwo gives "10000042".
        return (_taskItem.GetStatus() < TaskGeneralLogicData.TaskKindTwo ? "1" : "0") + Convert.ToString(_taskID).PadLeft(7, '0');
    }

    public virtual void RequestGetReward()
    {
        // Sends the award request by task id; this call does not refresh the row.
        RequestStatusManager.SendTaskAward(_taskItem.GetId());
    }

    public virtual void ShowEquipmentDetail(EquipmentMetaBase item)
    {
        // Extra kind items open the emblem detail dialog unless one is already open. Other items
        // close the task box menu bar if present, then open the equipment detail page.
        if (item.GetTypeId() == EquipmentGeneralLogicData.ExtraKindId)
        {
            if (GameObject.FindWithTag("ViewEmblemDetailDialog") == null)
            {
                UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Emblem/ViewEmblemDetailDialog")).name = "ViewEmblemDetailDialog";
                (GameObject.FindWithTag("ViewEmblemDetailDialog").GetComponent(typeof(MonoViewEmblemDetailDialog)) as MonoViewEmblemDetailDialog).Init(item.GetMetaId(), MonoViewEmblemDetailDialog.FROM_TASK_BOX);
            }
        }
        else
        {
            if ((bool)GameObject.FindWithTag("TaskAchiBoxPageMenuBar"))
                (GameObject.FindWithTag("TaskAchiBoxPageMenuBar").GetComponent(typeof(MonoTaskAchiBoxPageMenuBar)) as MonoTaskAchiBoxPageMenuBar).Destroy();

            // Existence is checked by object name, and the new page is then looked up by tag.
            if (GameObject.Find("EquipmentDetailPageManager") == null)
            {
                UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager")).name = "EquipmentDetailPageManager";
                (GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).Init(item, MonoEquipmentDetailPageManager.FROM_VIEW_TASK_PAGE);
            }
        }
    }

    public virtual TaskItem GetTaskItem()
    {
        return _taskItem;
    }
}
