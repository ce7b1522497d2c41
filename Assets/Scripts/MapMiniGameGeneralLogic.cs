/*
 * Keeps the mini game's state in static fields: session and reward counters, the round, a saved
 * board of piece positions, and a saved placement of two transforms with the speed that goes with
 * it. LoadGameState resets the in-memory values and restores the last-played time, writing
 * defaults to GameDataStore when keys are absent. IsSessionExpired combines the session count with
 * two time windows, one measured from MINI_GAME_START_TIME and one from the last-played time.
 * CapturePieceLayout and ApplyPieceLayout save and restore the two transforms' position and z
 * rotation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MapMiniGameGeneralLogic
{
    [NonSerialized]
    public static int FirstState = 1;
    [NonSerialized]
    public static int SecondState = 2;
    [NonSerialized]
    public static int ThirdState = 3;
    /// <summary>
    /// Window after MINI_GAME_START_TIME during which IsSessionExpired returns false.
    /// </summary>
    [NonSerialized]
    public static TimeSpan CooldownSpan = new TimeSpan(0, 5, 0);
    /// <summary>
    /// Time since the last play after which an active session counts as expired.
    /// </summary>
    [NonSerialized]
    public static TimeSpan ResetSpan = new TimeSpan(0, 30, 0);
    [NonSerialized]
    public static int[] Thresholds = new[] { 2, 5, 8, 14 };
    [NonSerialized]
    private static int _active_sessions;
    [NonSerialized]
    private static int _pending_reward_count;
    [NonSerialized]
    private static int _current_round;
    [NonSerialized]
    private static List<UnityEngine.Vector3> _ball_position_list;
    [NonSerialized]
    private static int _ball_speed;
    [NonSerialized]
    private static UnityEngine.Vector2 _backup_first_position;
    [NonSerialized]
    private static UnityEngine.Vector2 _backup_moving_position;
    [NonSerialized]
    private static float _backup_first_rotation;
    [NonSerialized]
    private static float _backup_moving_rotation;
    [NonSerialized]
    private static DateTime _MINI_GAME_LAST_PLAYED_TIME;
    [NonSerialized]
    private static bool _ready_changing;
    /// <summary>
    /// Set when the class is first initialized. ResetPlayTimes moves it to the epoch so the
    /// cooldown no longer applies.
    /// </summary>
    [NonSerialized]
    private static DateTime MINI_GAME_START_TIME = DateTime.Now;
    /// <summary>
    /// Index 0 holds the last-played time as a string, and index 1 holds the in-progress index as
    /// an int.
    /// </summary>
    [NonSerialized]
    private static string[] KEY_MINI_GAME_TIME = new[] { "MiniGameLastPlayedTime", "MiniGameInProgressIx" };

    /// <summary>
    /// Calls ResetBoardPositions and SetDefaultPieceLayout so the getters have data before any
    /// capture. Writes to the store but does not save it.
    /// </summary>
    public static void LoadGameState()
    {
        _active_sessions = 0;
        _ready_changing = false;
        ClearPendingRewardCount();
        ClearCurrentRound();
        ResetBoardPositions();
        SetDefaultPieceLayout();

        // A missing time defaults to the epoch, so the reset window has already passed.
        if (!GameDataStore.GetInstance().HasKey(KEY_MINI_GAME_TIME[0]))
        {
            _MINI_GAME_LAST_PLAYED_TIME = new DateTime(1970, 1, 1, 0, 0, 0);
            GameDataStore.GetInstance().SetString(KEY_MINI_GAME_TIME[0], _MINI_GAME_LAST_PLAYED_TIME.ToString());
        }
        else
            _MINI_GAME_LAST_PLAYED_TIME = DateTime.Parse(GameDataStore.GetInstance().GetString(KEY_MINI_GAME_TIME[0]));

        if (!GameDataStore.GetInstance().HasKey(KEY_MINI_GAME_TIME[1]))
            GameDataStore.GetInstance().SetInt(KEY_MINI_GAME_TIME[1], 0);
    }

    /// <summary>
    /// Example: with sessions active, a start at 10:00 and a last play at 10:05, a call at 10:03
    /// falls inside the cooldown and returns false. A call at 10:40 is past 10:35 and returns true.
    /// </summary>
    public static bool IsSessionExpired()
    {
        if (_active_sessions <= 0)
            return false;

        DateTime dt = DateTime.Now;

        if (MINI_GAME_START_TIME + CooldownSpan > dt)
            return false;

        if (_MINI_GAME_LAST_PLAYED_TIME + ResetSpan < dt)
            return true;

        return false;
    }

    /// <summary>
    /// Updates the store without saving it, so persistence depends on a later Save call.
    /// </summary>
    public static void MarkPlayedNow()
    {
        _MINI_GAME_LAST_PLAYED_TIME = DateTime.Now;
        GameDataStore.GetInstance().SetString(KEY_MINI_GAME_TIME[0], _MINI_GAME_LAST_PLAYED_TIME.ToString());
    }

    public static int GetInProgressIndex () => 
        GameDataStore.GetInstance().GetInt(KEY_MINI_GAME_TIME[1]);

    public static void SaveInProgressIndex(int _value) =>
        GameDataStore.GetInstance().SetInt(KEY_MINI_GAME_TIME[1], _value);

    public static void SetActiveSessions(int iSessions) =>
        _active_sessions = iSessions;

    public static void SetPendingRewardCount(int iCount) => 
        _pending_reward_count = iCount;

    public static int GetPendingRewardCount() => 
        _pending_reward_count;

    public static void ClearPendingRewardCount() => 
        _pending_reward_count = 0;

    public static void SetCurrentRound (int iRound) => 
        _current_round = iRound;

    public static int GetCurrentRound () => 
        _current_round;

    public static void ClearCurrentRound () => 
        _current_round = 0;

    /// <summary>
    /// Replaces the saved list with each transform's local x and y. z becomes 1 when the name
    /// contains "FireB" and 0 otherwise.
    /// </summary>
    public static void CapturePositions(List<Transform> que)
    {
        _ball_position_list = new List<Vector3>();

        for (int i = 0; i < que.Count; i++)
        {
            Vector3 v = que[i].localPosition;
            v.z = que[i].name.Contains("FireB") ? 1 : 0;
            _ball_position_list.Add(v);
        }
    }

    public static List<Vector3> GetBoardPositions() => 
        _ball_position_list;

    /// <summary>
    /// Default board of twelve positions, using the same z marker as CapturePositions.
    /// </summary>
    public static void ResetBoardPositions()
    {
        _ball_position_list = new List<Vector3>();
        _ball_position_list.Add(new Vector3(-293, 196, 0));
        _ball_position_list.Add(new Vector3(-43, 150, 1));
        _ball_position_list.Add(new Vector3(165, 205, 0));
        _ball_position_list.Add(new Vector3(485, 131, 0));
        _ball_position_list.Add(new Vector3(405, 82, 1));
        _ball_position_list.Add(new Vector3(-349, -156, 0));
        _ball_position_list.Add(new Vector3(-248, -204, 1));
        _ball_position_list.Add(new Vector3(-187, -204, 0));
        _ball_position_list.Add(new Vector3(-25, -109, 1));
        _ball_position_list.Add(new Vector3(148, -200, 1));
        _ball_position_list.Add(new Vector3(224, -157, 0));
        _ball_position_list.Add(new Vector3(267, -187, 0));
    }


    /// <summary>
    /// Restores what CapturePieceLayout or SetDefaultPieceLayout stored. It sets x and y of each
    /// local position, keeping z, then the rotation, and returns the stored speed.
    /// </summary>
    public static int ApplyPieceLayout(Transform trsBallAream, Transform trsSpinner) {
        float ball_position_x = _backup_first_position.x;
        var v = trsBallAream.localPosition;
        v.x = ball_position_x;
        trsBallAream.localPosition = v;

        v = trsBallAream.localPosition;
        v.y = _backup_first_position.y;
        trsBallAream.localPosition = v;

        float ball_rotation_z = _backup_first_rotation;
        // Only the z component of the quaternion is copied, and w is rebuilt from it for a
        // rotation about z alone. The x and y components keep the transform's current values.
        var vq = trsBallAream.localRotation;
        vq.z = ball_rotation_z;
        vq.w = Mathf.Sqrt(Mathf.Max(0f, 1f - ball_rotation_z * ball_rotation_z));
        trsBallAream.localRotation = vq;

        float spinner_position_x = _backup_moving_position.x;
        v = trsSpinner.localPosition;
        v.x = spinner_position_x;
        trsSpinner.localPosition = v;

        v = trsSpinner.localPosition;
        v.y = _backup_moving_position.y;
        trsSpinner.localPosition = v;

        float spinner_rotation_z = _backup_moving_rotation;
        vq = trsSpinner.localRotation;
        vq.z = spinner_rotation_z;
        vq.w = Mathf.Sqrt(Mathf.Max(0f, 1f - spinner_rotation_z * spinner_rotation_z));
        trsSpinner.localRotation = vq;

        return _ball_speed;
    }

    public static void CapturePieceLayout(Transform trsBallAream, Transform trsSpinner, int ballSpeed)
    {
        _backup_first_position = new Vector2(trsBallAream.localPosition.x, trsBallAream.localPosition.y);
        _backup_moving_position = new Vector2(trsSpinner.localPosition.x, trsSpinner.localPosition.y);
        // The quaternion z component is saved, not an Euler angle, signed so that w is not
        // negative. ApplyPieceLayout writes it back the same way.
        _backup_first_rotation = trsBallAream.localRotation.w < 0 ? -trsBallAream.localRotation.z : trsBallAream.localRotation.z;
        _backup_moving_rotation = trsSpinner.localRotation.w < 0 ? -trsSpinner.localRotation.z : trsSpinner.localRotation.z;
        _ball_speed = ballSpeed;
    }

    /// <summary>
    /// Zero rotations give w = 1 when applied, which is the identity rotation about z.
    /// </summary>
    public static void SetDefaultPieceLayout()
    {
        _backup_first_position = new Vector2(-90, 161);
        _backup_moving_position = new Vector2(191, 141);
        _backup_first_rotation = 0;
        _backup_moving_rotation = 0;
        _ball_speed = 0;
    }

    /// <summary>
    /// With both times at the epoch, IsSessionExpired returns true whenever sessions are active.
    /// MINI_GAME_START_TIME is not written to the store.
    /// </summary>
    public static void ResetPlayTimes()
    {
        _MINI_GAME_LAST_PLAYED_TIME = new DateTime(1970, 1, 1, 0, 0, 0);
        MINI_GAME_START_TIME = new DateTime(1970, 1, 1, 0, 0, 0);
        GameDataStore.GetInstance().SetString(KEY_MINI_GAME_TIME[0], _MINI_GAME_LAST_PLAYED_TIME.ToString());        
    }

    /// <summary>
    /// LoadGameState clears this back to false.
    /// </summary>
    public static void SetEnabled(bool _bvalue) => 
        _ready_changing = _bvalue;

    public static bool IsEnabled2() => 
        _ready_changing;
}
