/*
 * Holds the firing profile that the enemy AI uses for one weapon slot: x and z ranges, hold time,
 * press cooldown, use type and a no-limit flag. The values come from WeaponAIGeneralLogicData when
 * it has an entry for the weapon, and otherwise from built-in defaults chosen by weapon kind. An
 * empty slot keeps the field initialisers and stays uninitialised, which IsInited reports to
 * EnemyPlayerAIManager.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class WeaponAIStrategy
{
    /// <summary>
    /// These initialisers stay in effect for an empty slot and for a kind that the defaults do not
    /// list.
    /// </summary>
    public float MAX_ATTACK_DISTANCE_X = 500;

    public float MIN_ATTACK_DISTANCE_X = 50;

    public float MAX_ATTACK_DISTANCE_Z = 20;

    public float KEEP_PRESS_TIME;

    public float PRESS_CD = 0.5f;

    public int USE_TYPE;

    public bool NO_LIMIT;

    private BasePlayerState _baseWeaponState;

    private bool _isInited;

    private string _weaponType;

    private string _baseType;

    public static int DpsUseType = 1;

    public static int ControlUseType = 2;

    public static int MedicUseType = 3;

    public WeaponAIStrategy(BasePlayerState weaponState)
    {
        _baseWeaponState = weaponState;
        // A null state or weapon ID 0 marks an empty slot: nothing is applied and IsInited stays
        // false.
        if (RuntimeServices.EqualityOperator(_baseWeaponState, null) || _baseWeaponState.GetWeaponId() == 0) return;
        ApplyWeaponData();
    }

    public virtual void ApplyWeaponData()
    {
        int weaponId = _baseWeaponState.GetWeaponId();
        WeaponAIData data = WeaponAIGeneralLogicData.GetWeaponAI(weaponId);
        if (RuntimeServices.EqualityOperator(data, null)) ApplyDefaultData();
        else ApplyAIData(data);
        // Kind and base type are read for every non-empty slot, whether or not the table had an
        // entry.
        _weaponType = WeaponGeneralLogicV2.WeaponKinds[weaponId];
        _baseType = WeaponGeneralLogicV2.weaponIdToBaseType[weaponId];
    }

    private void ApplyAIData(WeaponAIData data)
    {
        MAX_ATTACK_DISTANCE_X = data.MAX_ATTACK_DISTANCE_X;
        MIN_ATTACK_DISTANCE_X = data.MIN_ATTACK_DISTANCE_X;
        MAX_ATTACK_DISTANCE_Z = data.MAX_ATTACK_DISTANCE_Z;
        KEEP_PRESS_TIME = data.KEEP_PRESS_TIME;
        PRESS_CD = data.PRESS_CD;
        USE_TYPE = data.USE_TYPE;
        NO_LIMIT = data.NO_LIMIT;
        _isInited = true;
    }

    private void ApplyDefaultData()
    {
        if (_baseWeaponState == null)
        {
            _isInited = false;
            return;
        }

        string weaponType = WeaponGeneralLogicV2.WeaponKinds[_baseWeaponState.GetWeaponId()];
        SuperDebug.Log(19, weaponType);
        // Set before the switch so that every listed kind counts as initialised; an unknown kind
        // clears it again in the default case.
        _isInited = true;
        switch (weaponType)
        {
            case "pistol":
                // Arguments are max x, min x, max z, hold time and press cooldown. Only sniper
                // holds, for 1.2 s. USE_TYPE stays 0 on this path, so these weapons join none of
                // the manager's lists unless they are spray.
                SetRange(600, 20, 40, 0, 0.05f);
                break;
            case "shotgun":
                SetRange(800, 50, 50, 0, 0.1f);
                break;
            case "autogun":
                SetRange(800, 20, 40, 0, 0);
                break;
            case "sniper":
                SetRange(1000, 200, 30, 1.2f, 2f);
                break;
            case "rpg":
                SetRange(800, 100, 40, 0, 0.2f);
                break;
            case "near":
                SetRange(200, 0, 30, 0, 0.05f);
                break;
            case "special":
                SetRange(1000, 100, 20, 0, 0.5f);
                break;
            case "throw":
                SetRange(600, 200, 30, 0, 1.5f);
                break;
            case "place":
                SetRange(1000, 100, 40, 0, 2f);
                break;
            default:
                _isInited = false;
                break;
        }
    }

    private void SetRange(float maxX, float minX, float maxZ, float keepPressTime, float pressCd)
    {
        MAX_ATTACK_DISTANCE_X = maxX;
        MIN_ATTACK_DISTANCE_X = minX;
        MAX_ATTACK_DISTANCE_Z = maxZ;
        KEEP_PRESS_TIME = keepPressTime;
        PRESS_CD = pressCd;
    }

    public virtual string GetWeaponType()
    {
        return _weaponType;
    }

    public virtual string GetBaseType()
    {
        return _baseType;
    }

    public virtual bool IsInited()
    {
        return _isInited;
    }

    public virtual bool IsSpray()
    {
        // A spray base type makes EnemyPlayerAIManager treat the slot as medic whatever its
        // USE_TYPE.
        return GetBaseType() == "spray_1";
    }
}
