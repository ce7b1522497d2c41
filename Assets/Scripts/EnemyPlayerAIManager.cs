/*
 * Drives a computer-controlled opponent by turning per-frame decisions into controller calls. The
 * constructor wraps each weapon slot in a WeaponAIStrategy, picks a first slot and sorts the slots
 * into medic, damage and control lists. UpdateAI then runs weapon choice, movement and attack in
 * that order, so movement and attack both read the weapon AI that SelectWeapon has just set. Slots
 * are numbered from 1 and index _weaponAiList after subtracting 1, and every timer is in seconds,
 * counted down by Time.deltaTime.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class EnemyPlayerAIManager
{
    protected BasicPlayer _target;

    protected EnemyPlayerController _controller;

    private int _moveState;

    public EnemyPlayerAIManager(EnemyPlayerController controller)
    {
        _target = MonoBasicLevel.levelManager.GetPlayer();
        this._controller = controller;
        _moveState = STATE_STILL;
        _moveStateLeftTime = WAIT_TIME;
        _weaponAiList = new WeaponAIStrategy[WeaponGeneralLogicDataV2.DefaultSlotCount];
        BasePlayerState[] wl = this._controller.GetPlayerState().GetWeaponStates();
        // num ends as one plus the number of empty slots (2 when only slot 1 is empty, 1 when none
        // is), and that slot is selected first.
        int num = 1;
        for (int i = 0; i < WeaponGeneralLogicDataV2.DefaultSlotCount; i++)
        {
            _weaponAiList[i] = new WeaponAIStrategy(wl[i]);
            if (RuntimeServices.EqualityOperator(wl[i], null) || wl[i].GetWeaponId() == 0)
            {
                num++;
            }
        }
        ChangeWeapon(num);
        InitWeaponData();
        // Replaces the 0.01 that ChangeWeapon may have set, so the first attack click waits 0.1 s.
        _clickButtonLeftTime = 0.1f;
        _keepPressButtonLeftTime = 0;
        _lastPositionX = this._controller.GetPlayerState().GetPosition().x;
    }

    public virtual void UpdateAI()
    {
        if (_target == null || _controller == null) return;
        SelectWeapon();
        UpdateMovement();
        UpdateAttack();
        _clickButtonLeftTime -= Time.deltaTime;
    }

    private const int STATE_RUN = 1;

    private const float STILL_TIME = 0.5f;

    private const int STATE_STILL = 0;

    private const float WAIT_TIME = 2f;

    private const float SYNC_TIME = 0.1f;

    private float _moveStateLeftTime;

    private float _moveLeftTime;

    private Vector3 _moveto;

    private int _currentWeaponId = 1;

    private float _sameWeaponLeftTime = 2f;

    private float _clickButtonLeftTime;

    private float _keepPressButtonLeftTime;

    private WeaponAIStrategy[] _weaponAiList;

    private WeaponAIStrategy _currentweaponAi;

    private int _farthestWeapon;

    private int _nearestWeapon;

    private float _controlWeaponCD = 5f;

    private float _samePositionXTime;

    private float _lastPositionX;

    private System.Collections.Generic.List<int> _medicWeapon;

    private System.Collections.Generic.List<int> _dpsWeapon;

    private System.Collections.Generic.List<int> _controlWeapon;

    private void InitWeaponData()
    {
        _farthestWeapon = 1;
        _nearestWeapon = 1;
        _medicWeapon = new System.Collections.Generic.List<int>();
        _dpsWeapon = new System.Collections.Generic.List<int>();
        _controlWeapon = new System.Collections.Generic.List<int>();
        for (int i = 0; i < WeaponGeneralLogicDataV2.DefaultSlotCount; i++)
        {
            // _farthestWeapon tracks the slot with the largest maximum x range; on a tie the lower
            // slot is kept.
            if (_weaponAiList[i].MAX_ATTACK_DISTANCE_X > _weaponAiList[_farthestWeapon - 1].MAX_ATTACK_DISTANCE_X) _farthestWeapon = i + 1;
            // _nearestWeapon moves to any slot whose maximum x range is below the current pick's
            // minimum x range.
            if (_weaponAiList[i].MAX_ATTACK_DISTANCE_X < _weaponAiList[_nearestWeapon - 1].MIN_ATTACK_DISTANCE_X) _nearestWeapon = i + 1;
            // Spray weapons count as medic whatever their use type. Slots with none of the three
            // use types join no list, and that includes empty slots, whose USE_TYPE stays 0.
            if (_weaponAiList[i].IsSpray() || _weaponAiList[i].USE_TYPE == WeaponAIStrategy.MedicUseType) _medicWeapon.Add(i + 1);
            else if (_weaponAiList[i].USE_TYPE == WeaponAIStrategy.DpsUseType) _dpsWeapon.Add(i + 1);
            else if (_weaponAiList[i].USE_TYPE == WeaponAIStrategy.ControlUseType) _controlWeapon.Add(i + 1);
        }
    }

    public virtual void SelectWeapon()
    {
        if (!MonoBasicLevel.levelManager.IsRunningState()) return;
        _sameWeaponLeftTime -= Time.deltaTime;
        Vector3 selfPos = _controller.GetPlayerState().GetPosition();
        float dis = Mathf.Abs((_target.GetPosition() - selfPos).x);
        int currentWeapon = _controller.GetPlayerState().GetCurrentPlayerState().GetWeaponIndex() + 1;
        int newWeapon = 0;
        // An uninitialised weapon or an empty magazine cuts the remaining time to 0.5 s, so the
        // rotation at the end of this method replaces it soon.
        if (!_currentweaponAi.IsInited() || _controller.GetPlayerState().GetCurrentPlayerState().GetAmmo() <= 0)
        {
            if (_sameWeaponLeftTime > 0.5f) _sameWeaponLeftTime = 0.5f;
        }

        if (_medicWeapon.Count > 0)
        {
            // Healing comes first: below half health the AI switches to a random medic slot and
            // skips every other rule this frame.
            if (_controller.GetPlayerState().GetHpFraction() < 0.5f && _currentweaponAi.USE_TYPE != WeaponAIStrategy.MedicUseType)
            {
                newWeapon = _medicWeapon[UnityEngine.Random.Range(0, _medicWeapon.Count)];
                ChangeWeapon(newWeapon);
                return;
            }
        }

        if (_controlWeapon.Count > 0)
        {
            if (_dpsWeapon.Count > 0)
            {
                if (_target.IsStunned())
                {
                    if (_currentweaponAi.USE_TYPE != WeaponAIStrategy.DpsUseType)
                    {
                        newWeapon = _dpsWeapon[UnityEngine.Random.Range(0, _dpsWeapon.Count)];
                        ChangeWeapon(newWeapon);
                        // Zeroing the cooldown lets a control weapon be picked as soon as the
                        // target stops being stunned.
                        _controlWeaponCD = 0;
                        return;
                    }
                }
                else
                {
                    // The cooldown runs only while the target is not stunned. It starts at 5 s and
                    // is set to 20 s after each control pick.
                    _controlWeaponCD -= Time.deltaTime;
                    if (_currentweaponAi.USE_TYPE != WeaponAIStrategy.ControlUseType && _controlWeaponCD <= 0)
                    {
                        newWeapon = _controlWeapon[UnityEngine.Random.Range(0, _controlWeapon.Count)];
                        ChangeWeapon(newWeapon);
                        _controlWeaponCD = 20;
                        return;
                    }
                }
            }
        }

        if (_sameWeaponLeftTime <= 0)
        {
            // Random.Range with ints excludes the upper bound, so slot 1 rotates to slot 2 or 3,
            // and any other slot returns to 1.
            if (_currentWeaponId == 1) newWeapon = UnityEngine.Random.Range(2, 4);
            else newWeapon = 1;
            // If the chosen slot is not initialised, ChangeWeapon leaves the timer at or below
            // zero, so another pick is tried on the next frame.
            ChangeWeapon(newWeapon);
        }
    }

    private void ChangeWeapon(int weapon)
    {
        _currentWeaponId = weapon;
        // The AI is switched even for an uninitialised slot; UpdateAttack then returns early while
        // SelectWeapon keeps trying other slots.
        _currentweaponAi = _weaponAiList[_currentWeaponId - 1];
        if (_currentweaponAi.IsInited())
        {
            if (weapon == 1) _sameWeaponLeftTime = 3f;
            else _sameWeaponLeftTime = 4f;
            // UpdateAttack runs in the same frame and sees 0.01 as still pending; UpdateAI then
            // subtracts the frame time, so the attack click comes on the next frame.
            _clickButtonLeftTime = 0.01f;
            _controller.PlayerClick(_currentWeaponId);
        }
    }

    public virtual void UpdateMovement()
    {
        float MAX_ATTACK_DISTANCE_X = _currentweaponAi.MAX_ATTACK_DISTANCE_X;
        float MIN_ATTACK_DISTANCE_X = _currentweaponAi.MIN_ATTACK_DISTANCE_X;
        float MAX_ATTACK_DISTANCE_Z = _currentweaponAi.MAX_ATTACK_DISTANCE_Z;
        Vector3 selfPos = _controller.GetPlayerState().GetPosition();
        Vector3 disToTarget = _target.GetPosition() - selfPos;
        float disX = Mathf.Abs(disToTarget.x);
        float disZ = Mathf.Abs(disToTarget.z);
        _moveStateLeftTime -= Time.deltaTime;
        switch (_moveState)
        {
            case STATE_STILL:
                _moveLeftTime -= Time.deltaTime;
                // Movement is decided again every 0.15 s; between decisions the last _moveto is
                // sent again each frame.
                if (_moveLeftTime <= 0)
                {
                    _moveLeftTime = 0.15f;
                    // Beyond half the maximum range the AI closes in along x; inside the minimum
                    // range it backs off by the same signed gap.
                    if (disX > MAX_ATTACK_DISTANCE_X / 2)
                    {
                        _moveto.x = disToTarget.x;
                    }
                    else if (disX < MIN_ATTACK_DISTANCE_X)
                    {
                        _moveto.x = -disToTarget.x;
                    }
                    else
                    {
                        // Inside the band: 20% approach, 10% retreat. Otherwise the AI approaches
                        // only while the side test that UpdateAttack requires fails, and stops in
                        // x once that test holds.
                        float select = UnityEngine.Random.value;
                        if (select > 0.8f)
                        {
                            _moveto.x = disToTarget.x;
                        }
                        else if (select > 0.7f)
                        {
                            _moveto.x = -disToTarget.x;
                        }
                        else if (_controller.GetPlayerState().IsPlayer() != (disToTarget.x < 0))
                        {
                            _moveto.x = disToTarget.x;
                        }
                        else
                        {
                            _moveto.x = 0;
                        }
                    }

                    float positionX = _controller.GetPlayerState().GetPosition().x;
                    // x is compared with the value stored at the end of the previous frame. Each
                    // matching check adds one frame's delta to the counter, and only while the
                    // player is not silenced.
                    if (positionX == _lastPositionX)
                    {
                        if (!_controller.GetPlayerState().IsSilenced()) _samePositionXTime += Time.deltaTime;
                    }

                    // Once the counter passes 1 s, the AI picks a random z input in [-1, 1) and
                    // restarts the count. Otherwise it closes a z gap wider than the weapon's z
                    // limit, and when neither applies _moveto.z keeps its last value.
                    if (_samePositionXTime > 1f)
                    {
                        _moveto.z = UnityEngine.Random.value * 2 - 1f;
                        _samePositionXTime = 0;
                    }
                    else if (disZ > MAX_ATTACK_DISTANCE_Z)
                    {
                        _moveto.z = disToTarget.z;
                    }
                }

                break;
            case STATE_RUN:
                _moveLeftTime -= Time.deltaTime;
                if (_moveLeftTime <= 0)
                {
                    _moveLeftTime = UnityEngine.Random.Range(STILL_TIME * 2, STILL_TIME);
                    _moveto = new Vector3(UnityEngine.Random.value * 200 - 100, 0, UnityEngine.Random.value * 200 - 100);
                }

                if (_moveStateLeftTime <= 0)
                {
                    _moveState = STATE_STILL;
                    _moveStateLeftTime = WAIT_TIME;
                }

                break;
        }

        _lastPositionX = _controller.GetPlayerState().GetPosition().x;
        _controller.PlayerMove(_moveto.x, _moveto.z);
    }

    public virtual void UpdateAttack()
    {
        if (!_currentweaponAi.IsInited()) return;
        if (!MonoBasicLevel.levelManager.IsRunningState()) return;
        float MAX_ATTACK_DISTANCE_X = _currentweaponAi.MAX_ATTACK_DISTANCE_X;
        float MIN_ATTACK_DISTANCE_X = _currentweaponAi.MIN_ATTACK_DISTANCE_X;
        float MAX_ATTACK_DISTANCE_Z = _currentweaponAi.MAX_ATTACK_DISTANCE_Z;
        float KEEP_PRESS_TIME = _currentweaponAi.KEEP_PRESS_TIME;
        Vector3 selfPos = _controller.GetPlayerState().GetPosition();
        Vector3 disToTarget = _target.GetPosition() - selfPos;
        float disX = Mathf.Abs(disToTarget.x);
        float disZ = Mathf.Abs(disToTarget.z);
        _keepPressButtonLeftTime -= Time.deltaTime;

        if (!_currentweaponAi.NO_LIMIT)
        {
            // An attack needs x strictly between the weapon's minimum and maximum, z inside its
            // limit and the side test true; weapons flagged NO_LIMIT skip all of these checks.
            if (disX < MAX_ATTACK_DISTANCE_X && disX > MIN_ATTACK_DISTANCE_X && disZ < MAX_ATTACK_DISTANCE_Z && _controller.GetPlayerState().IsPlayer() == (disToTarget.x < 0))
            {
            }
            else
            {
                return;
            }
        }

        // For weapons that are held, once the hold time has run out and the slot reports
        // GlobalVars.RetryLimitB, the button is released and nothing else is sent this frame.
        if (KEEP_PRESS_TIME > 0 && _keepPressButtonLeftTime <= 0)
        {
            if (_controller.GetWeaponState(_currentWeaponId) == GlobalVars.RetryLimitB)
            {
                _controller.PlayerClickUp();
                return;
            }
        }

        if (_clickButtonLeftTime <= 0)
        {
            // The press cooldown comes from the weapon profile, such as 0.05 s for a default
            // pistol.
            _clickButtonLeftTime = _currentweaponAi.PRESS_CD;
            if (KEEP_PRESS_TIME > 0)
            {
                if (_controller.GetWeaponState(_currentWeaponId) != GlobalVars.RetryLimitB)
                {
                    // The controller is given 1.2 times the AI's own hold time, so a default
                    // sniper's 1.2 s becomes 1.44 s.
                    _controller.PlayerClickDown(_currentWeaponId, KEEP_PRESS_TIME * 1.2f);
                    _keepPressButtonLeftTime = KEEP_PRESS_TIME;
                }
            }
            else
            {
                _controller.PlayerClick(_currentWeaponId);
            }
        }
    }
}
