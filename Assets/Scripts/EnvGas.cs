/*
 * Keeps a damaging cloud over an area for a limited time after a start-up delay, and it hits only
 * units of EntityData.PLAYER_SIGN. UpdateState holds everything back until _bornTimeLeft runs out.
 * After that it probes for players whenever its cooldown has run down and counts down its life.
 * Tick only advances the flasher, which the constructor starts.
 */
using System;
using Combat;
using UnityEngine;

[Serializable]
public class EnvGas : BaseDynamicObject, IAttackInfo
{
    [NonSerialized]
    private static int BORN_DELAY = DynamicObjectData.ObjectIdEntry05;

    private bool _isToBeDestroyed;
    /// <summary>
    /// Start-up delay, taken from DynamicObjectData.DefaultIntensity. Until it reaches zero, the
    /// gas makes no attacks and its life timer does not run.
    /// </summary>
    private float _bornTimeLeft;
    private float _attackValue;
    private float _attackCD;
    private Flasher _fadeOutFlasher;
    private float _existTimeLeft;

    public EnvGas(GameObject prefabObj, int pixelX, int pixelY, int pixelZ, float size, float aliveTime)
        : base(prefabObj, BORN_DELAY, pixelX, pixelY, pixelZ)
    {
        _attackValue = size;
        _attackCD = (float)(0);
        _isToBeDestroyed = false;
        _bornTimeLeft = DynamicObjectData.DefaultIntensity;
        _existTimeLeft = aliveTime;
        _fadeOutFlasher = new Flasher(_dynamicObjTransform.Find("Gas/Gas_Skin").renderer as SkinnedMeshRenderer, DynamicObjectData.TintColorA, DynamicObjectData.DefaultMultiplier, DynamicObjectData.MaxDistance, DynamicObjectData.DefaultObjectScale, Flasher.ColorFlag, DynamicObjectData.TintColorB);
        // The flash is started right away for DynamicObjectData.DefaultCount runs and updated once
        // so it takes effect before the first Tick.
        _fadeOutFlasher.Start(DynamicObjectData.DefaultCount);
        _fadeOutFlasher.Update();
    }

    protected override void UpdateView()
    {
    }

    protected override void UpdateState()
    {
        _bornTimeLeft -= Time.deltaTime;
        if (_bornTimeLeft <= 0)
        {
            // The cooldown only counts down while it is zero or above, so it stops just past zero
            // instead of falling further.
            if (_attackCD >= 0)
            {
                _attackCD -= Time.deltaTime;
            }
            if (_attackCD <= 0)
            {
                var targets = InteractiveManager.InteractAllByTags(this, new int[] { EntityData.PLAYER_SIGN }, new int[] { InteractiveManager.Tag01 });
                // The cooldown is reset only when a player was hit. With no player in the cloud,
                // the gas checks again on every update.
                if (targets.Count > 0)
                {
                    _attackCD = DynamicObjectData.DefaultRadius;
                }
            }
            _existTimeLeft -= Time.deltaTime;
            if (_existTimeLeft < 0)
            {
                _isToBeDestroyed = true;
            }
        }
    }

    public override bool IsMarkedForDestroy()
    {
        return _isToBeDestroyed;
    }

    public override void Tick()
    {
        base.Tick();
        _fadeOutFlasher.Update();
    }

    public override int GetReach()
    {
        return (int)(DynamicObjectData.DefaultSpeed);
    }

    public override float GetHeightValue()
    {
        return (float)1;
    }

    public virtual AttackData GetAttackInfo(IAttackerUnit target)
    {
        // EnvGas keeps no owner, so the combo chain comes from the base GetNextCombo. The third
        // argument is true for non-player targets.
        return DataLogicV2.ApplyAttackModifiers(new AttackData(((BaseDynamicObject)this).GetNextCombo(), _attackValue, false == target.IsPlayer(), false, 0, 0, 0, 0, 4, 2, 0, 1));
    }

    public virtual void MarkForDestruction()
    {
        _isToBeDestroyed = true;
    }
}
