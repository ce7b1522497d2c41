using System;
using Combat;

/// <summary>
/// One attack on its way from the attacker to a target: who attacks, the damage, the side it
/// comes from, the knockback, and the kind, element, weapon, category, mode and hit type of the
/// hit. ApplyAttackModifiers scales the damage; the target reads the rest when it is hit.
/// </summary>
[Serializable]
public class AttackData
{
    // Attack categories: 0 and 1 melee, 2 and 3 ranged, 4 burning.
    public enum AttackCauseType { MELEE = 0, MELEE_HEAVY = 1, RANGED = 2, RANGED_HEAVY = 3, BURN = 4 }

    // Hit types: NONE lands once, the others keep hurting over time.
    public enum OverTimeTxType { NONE = 1, BLEED = 2, BURN = 3, FREEZE = 4 }

    protected IComboChain _attacker;

    protected float _damage;

    protected bool _fromRight;

    protected bool _canRetreat;

    protected float _retreatDistance;

    protected float _retreatAngle;

    protected int _damageKind;

    protected int _elementType;

    protected int _weaponType;

    protected int _attackCategory;

    protected int _damageMode;

    protected int _hitType;

    public AttackData(IComboChain attacker, float damage, bool fromRight, bool canRetreat)
        : this(attacker, damage, fromRight, canRetreat, 0, 0, 0, 0, 0)
    {
    }

    public AttackData(IComboChain attacker, float damage, bool fromRight, bool canRetreat, float retreatDistance, float retreatAngle,
                      int damageKind, int elementType, int weaponType)
        : this(attacker, damage, fromRight, canRetreat, retreatDistance, retreatAngle, damageKind, elementType, weaponType, 0, 0, 1)
    {
    }

    /// <summary>
    /// The last six numbers are the damage kind, element, weapon type, attack category, damage mode
    /// and hit type; callers that name them use the names below.
    /// </summary>
    public AttackData(IComboChain attacker, float damage, bool isAttackerFacingRight, bool isImpact, float retreatDistance, float impactAngle,
                      int attackAnimationXtx, int attackAnimationYtx, int attackAnimationPriority, int attackCauseType, int attackCameraMilliSec, int overTimeTxType)
    {
        _attacker = attacker;
        _damage = damage;
        _fromRight = isAttackerFacingRight;
        _canRetreat = isImpact;
        _retreatDistance = retreatDistance;
        _retreatAngle = impactAngle;
        _damageKind = attackAnimationXtx;
        _elementType = attackAnimationYtx;
        _weaponType = attackAnimationPriority;
        _attackCategory = attackCauseType;
        _damageMode = attackCameraMilliSec;
        _hitType = overTimeTxType;
    }

    public virtual IComboChain GetAttacker()
    {
        return _attacker;
    }

    public virtual float GetDamage()
    {
        return _damage;
    }

    public virtual float GetValue()
    {
        return _damage;
    }

    public virtual float GetAtkDmg()
    {
        return _damage;
    }

    public virtual void SetDamage(float damage)
    {
        _damage = damage;
    }

    public virtual bool IsFromRight()
    {
        return _fromRight;
    }

    /// <summary>
    /// A secondary hit comes from the right side; effects shown for it are the mirrored ones.
    /// </summary>
    public virtual bool IsSecondaryHit()
    {
        return _fromRight;
    }

    public virtual bool EffectNoRetreat()
    {
        return !_canRetreat || _retreatDistance <= 0;
    }

    public virtual bool EffectNoHurt()
    {
        return _damage <= 0;
    }

    public virtual float RetreatRatio()
    {
        return _retreatDistance;
    }

    public virtual float RetreatRatio2()
    {
        return _retreatAngle;
    }

    public virtual int GetDamageKind()
    {
        return _damageKind;
    }

    public virtual int getDamageType()
    {
        return _damageKind;
    }

    public virtual int GetElementType()
    {
        return _elementType;
    }

    public virtual int GetWeaponType()
    {
        return _weaponType;
    }

    public virtual int WeaponType()
    {
        return _weaponType;
    }

    public virtual int GetAttackCategory()
    {
        return _attackCategory;
    }

    public virtual int GetDamageMode()
    {
        return _damageMode;
    }

    public virtual int HurtType()
    {
        return _damageMode;
    }

    public virtual int HitType()
    {
        return _hitType;
    }

    public virtual void SetHitType(int hitType)
    {
        _hitType = hitType;
    }

    public virtual int TriggerPower()
    {
        return _attackCategory;
    }

    /// <summary>
    /// The GetRadius of the attacker when it is a unit (0 for a player), else -1.
    /// </summary>
    public virtual int GetOwnerId()
    {
        IAttackerUnit unit = _attacker as IAttackerUnit;
        return unit != null ? unit.GetRadius() : -1;
    }

    public virtual int getAttackEntityID()
    {
        IAttackerUnit unit = _attacker as IAttackerUnit;
        return unit != null ? unit.GetReach() : -1;
    }

    public virtual int __n2f0fd1e89b8de1d57292742e()
    {
        return _attacker != null ? _attacker.GetClass() : 0;
    }

    public virtual int __n4bf5122f344554c53bde2ebb()
    {
        return _damageKind;
    }
}
