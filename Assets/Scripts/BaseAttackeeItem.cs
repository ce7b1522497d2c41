/*
 * Item that takes hits instead of being picked up. Its HP comes from its type's max HP, every
 * accepted hit flashes its renderer's emission and drains HP, and the hit that empties HP triggers
 * the item. Tick drives the flasher each frame, and Release resets the flasher before base
 * cleanup.
 */
using UnityEngine;
using Combat;

[System.Serializable]
public class BaseAttackeeItem : BaseItem, IHitInfoProvider, IAttackValidator {
    protected Flasher _hitFlasher;
    protected BoundedResource _HP;
    protected float ACTIVATE_DESTROY_DELAY = 0.1f;
    protected BaseAttackeeItem (Transform carrierTransform, int itemTypeID, int x, int y, int radius, bool needEffect) :base(carrierTransform, itemTypeID, x, y, radius, needEffect) {}
    protected override void InitializeVisuals() {
        base.InitializeVisuals();
        _HP = new BoundedResource(StaticObjectData.GetMaxHP(_typeID), false);
        _hitFlasher = new Flasher((Renderer)(_staticObjTransform.GetComponentInChildren(typeof(Renderer))), StaticObjectData.ITEMBEATK_FLASH_COLOR_1, StaticObjectData.ITEMBEATK_FLASH_COLOR_2, StaticObjectData.ITEMBEATK_FLASH_FREQ, StaticObjectData.ITEMBEATK_FLASH_FREQ_2, Flasher.EmissionFlag);
    }

    public override void Tick() {
        base.Tick();
        _hitFlasher.Update();
    }

    public override void Release() {
        _hitFlasher.Reset();
        base.Release();
    }
    public override bool CanBeDestroyed() {
        return false;
    }
    public virtual bool IsValid(IAttackerUnit sp, AttackData damage)
    {
        float realDamage = DataLogicV2.CalculateIncomingDamage((IAttackerUnit)this, damage);
        // The hit is rejected only when the item is both out of the attackable state and already
        // at zero HP; in every other case the hit lands.
        if (_currentState != BaseItem.BaseItemState_attackable && _HP.IsEmpty()) return false;
        _hitFlasher.Start(StaticObjectData.ITEMBEATK_FlashTimes);
        _HP.Consume(realDamage);
        // On the hit that empties HP, the item triggers itself with null as the source.
        if (_HP.IsEmpty()) TriggerItem(null);
        return true;
    }
    public virtual float GetMinRange()
    {
        return _HP.GetCurrent();
    }
    public virtual int GetHitLimit () {
        return 9999;
    }
    public virtual float GetMaxRange ()
    {
        return _HP.GetFillRatio();
    }
}
