/*
 * Shows completed tasks one at a time as a pop that slides down from the top, stays, then slides
 * back up and destroys itself. Add queues a task in a static list and creates a pop only when none
 * tagged TaskPop exists. Each new pop's Awake takes the first queued task, and OnDestroy creates
 * the next pop while tasks remain, so the queue drains one pop at a time. A pop holds its start
 * while MonoAchievementPop reports it is animating, and IsAnimation exposes this pop's own static
 * flag the same way.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class MonoTaskPop : MonoBehaviour
{
    /// <summary>
    /// Target y of the slide in, chosen in SetupTaskAndAct from the screen aspect.
    /// </summary>
    private int _endYPos;

    private float _timeLeft;

    /// <summary>
    /// One of the STATUS_ constants; selects the phase that Update advances.
    /// </summary>
    private int _status;

    /// <summary>
    /// Shared by every pop and created on the first Add.
    /// </summary>
    [System.NonSerialized]
    private static System.Collections.Generic.List<TaskItem> _pendingTasks;

    [System.NonSerialized]
    private static bool _isAnimating;

    [System.NonSerialized]
    private static int FINISHED_TEXT_ID = 22505;

    [System.NonSerialized]
    private static int START_Y_POS = 430;

    [System.NonSerialized]
    private static int END_Y_POS = 266;

    [System.NonSerialized]
    private static int END_Y_POS_STANDARD = 330;

    [System.NonSerialized]
    private static float MOVE_TIME = 1.5f;

    [System.NonSerialized]
    private static float STAY_TIME = 3f;

    [System.NonSerialized]
    private static int STATUS_MOVE_IN = 1;

    [System.NonSerialized]
    private static int STATUS_STAY = 2;

    [System.NonSerialized]
    private static int STATUS_MOVE_OUT = 3;

    public virtual void Awake()
    {
        // With an empty queue the new pop destroys itself at once; OnDestroy then finds nothing
        // queued and creates no further pop.
        if (_pendingTasks.Count > 0)
        {
            SetupTaskAndAct(_pendingTasks[0]);
            _pendingTasks.RemoveAt(0);
        }
        else
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public virtual void Update()
    {
        // _timeLeft equals MOVE_TIME only before the first step of the slide in, so the pop waits
        // only until it starts moving. Once it is moving, an achievement pop no longer pauses it.
        if (_status == STATUS_MOVE_IN && _timeLeft == MOVE_TIME && MonoAchievementPop.IsAnimation())
            return;

        _isAnimating = true;
        _timeLeft -= Time.deltaTime;

        if (_status == STATUS_MOVE_IN)
        {
            if (_timeLeft > 0)
            {
                // Lerp starts from the current y each frame, so each frame covers a growing
                // fraction of the remaining gap. If the first frame lasts 0.3 s of the 1.5 s move,
                // the fraction is 0.2, and from 430 toward 266 the pop moves to 397.2.
                float y = Mathf.Lerp(transform.position.y, _endYPos, 1 - _timeLeft / MOVE_TIME);
                Vector3 position = transform.position;
                position.y = y;
                transform.position = position;
            }
            else
            {
                // The last frame snaps exactly onto the target before the three second stay
                // begins.
                Vector3 position = transform.position;
                position.y = _endYPos;
                transform.position = position;
                _timeLeft = STAY_TIME;
                _status = STATUS_STAY;
            }
        }
        else if (_status == STATUS_STAY)
        {
            if (_timeLeft <= 0)
            {
                _timeLeft = MOVE_TIME;
                _status = STATUS_MOVE_OUT;
            }
        }
        else if (_status == STATUS_MOVE_OUT)
        {
            if (_timeLeft > 0)
            {
                float y = Mathf.Lerp(transform.position.y, START_Y_POS, 1 - _timeLeft / MOVE_TIME);
                Vector3 position = transform.position;
                position.y = y;
                transform.position = position;
            }
            else
            {
                // The flag is cleared only here, when the slide out ends.
                _isAnimating = false;
                UnityEngine.Object.Destroy(gameObject);
            }
        }
    }

    public virtual void OnDestroy()
    {
        if (_pendingTasks.Count > 0)
        {
            // Creates the follow-up pop, whose Awake takes the next queued task; DontDestroyOnLoad
            // keeps it through scene loads.
            GameObject pop = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Task/TaskPop") as GameObject) as GameObject;
            pop.name = "TaskPop";
            UnityEngine.Object.DontDestroyOnLoad(pop);
        }
    }

    public virtual void SetupTaskAndAct(TaskItem task)
    {
        CommonMenuUIData.SetTextById(transform.Find("TitleText"), task.GetNameTextId(), CommonMenuUIData.ColorOrange, true);
        CommonMenuUIData.SetTextById(transform.Find("FinishedText"), FINISHED_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
        _status = STATUS_MOVE_IN;
        _timeLeft = MOVE_TIME;

        // Both layouts start at y 430. Standard aspect screens stop at 330, all others at 266.
        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
        {
            Vector3 position = transform.position;
            position.y = START_Y_POS;
            transform.position = position;
            _endYPos = END_Y_POS_STANDARD;
        }
        else
        {
            Vector3 position = transform.position;
            position.y = START_Y_POS;
            transform.position = position;
            _endYPos = END_Y_POS;
        }

        // The icon mesh's UVs come from TaskGeneralLogicData for the task's icon id, computed with
        // the icon texture's pixel size.
        int width = transform.Find("Icon").renderer.material.mainTexture.width;
        int height = transform.Find("Icon").renderer.material.mainTexture.height;
        (transform.Find("Icon").GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.uv = TaskGeneralLogicData.GetSpriteUvs(task.GetIconId(), width, height);
    }

    public static void Add(TaskItem task)
    {
        if (_pendingTasks == null)
            _pendingTasks = new System.Collections.Generic.List<TaskItem>();

        _pendingTasks.Add(task);

        // When a pop already exists, the task only waits in the queue, and that pop's OnDestroy
        // picks it up.
        if (!(bool)GameObject.FindWithTag("TaskPop"))
        {
            GameObject pop = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Task/TaskPop") as GameObject) as GameObject;
            pop.name = "TaskPop";
            UnityEngine.Object.DontDestroyOnLoad(pop);
        }
    }

    public static bool IsAnimation()
    {
        return _isAnimating;
    }
}
