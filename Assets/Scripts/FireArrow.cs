/*
 * Flies a burning projectile along a parabola from an NPC toward a ground point and leaves an NPC
 * fire area where it lands. The constructor solves for the flight time and the speeds so that the
 * arc leaves at bornAngle and meets the ground at the target. UpdateState moves the arrow and its
 * height each frame, tilts it along its path, and calls OnLand once the flight time runs out.
 * OnLand hits nearby units, spawns the fire area and marks the arrow. Kill and Reload also mark
 * it, and a mark set before landing skips the fire area.
 */
using System;
using UnityEngine;
using Combat;

[Serializable]
public class FireArrow : BaseDynamicObject, IAttackInfo, IReloadable
{
    [NonSerialized]
    private static int BORN_DELAY = DynamicObjectData.ObjectIdEntry26;

    private bool _isToBeDestroyed;
    protected float _targetX;
    protected float _targetZ;
    protected float _speedX;
    protected float _speedZ;
    protected float _speedY;
    /// <summary>
    /// Height above the ground, tracked apart from the depth, so the screen y can be rebuilt every
    /// frame.
    /// </summary>
    protected float _currentHeight;
    protected float _leftTime;
    private float _attackValue;
    private float _retreatDistance;
    private BaseNPC _owner;

    public FireArrow(GameObject prefabObj, float pixelX, float bornHeight, float pixelZ, float bornAngle, int pixelY, int targetX, int targetZ, float size, float retreatDistance, BaseNPC owner) : base(prefabObj, BORN_DELAY, (int)(pixelX), (int)(pixelZ), pixelY, false)
    {
        if ((owner.IsBigNPC()))
        {
            _dynamicObjTransform.localScale *= ((BaseNPC.BIG_NPC_SCALE_X_ZOOM_RATIO));
        }
        _isToBeDestroyed = false;
        _targetX = targetX;
        _targetZ = targetZ;
        _attackValue = size;
        _retreatDistance = retreatDistance;
        _dynamicObjTransform.Find("FireParticle").renderer.materials[0].renderQueue = ParticleData.SHURIKEN_PARTICLE_RENDERQUEUE_DEFAULT;
        _dynamicObjTransform.position = new Vector3(pixelX, _dynamicObjTransform.position.y, pixelZ);
        // Screen y is the depth term z * FieldOfViewTangent plus the height above ground.
        _dynamicObjTransform.position = new Vector3(_dynamicObjTransform.position.x, _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent + bornHeight, _dynamicObjTransform.position.z);
        var dist = Mathf.Sqrt((_dynamicObjTransform.position.x - _targetX) * (_dynamicObjTransform.position.x - _targetX) + (_dynamicObjTransform.position.z - _targetZ) * (_dynamicObjTransform.position.z - _targetZ));
        _currentHeight = bornHeight;
        // Flight time T solves h + vy*T + g*T²/2 = 0 with vy = tan(bornAngle)*dist/T, which gives
        // T² = (2h + 2·tan(a)·dist) / -g; 0.017453292 converts degrees to radians. GravityStrength
        // has to be negative for a real root. Taking g = -200 as an example, h = 0, a = 45 and
        // dist = 100 give T = 1.
        _leftTime = Mathf.Sqrt((2 * _currentHeight + 2 * Mathf.Tan(bornAngle * 0.017453292f) * dist) / -DynamicObjectData.GravityStrength);
        // The horizontal speeds cover the full distance in T, and the vertical speed brings the
        // height to zero exactly at T. In the example above, speedY = 0 + 100 = 100, which equals
        // tan 45 times the horizontal speed of 100.
        _speedX = (_targetX - _dynamicObjTransform.position.x) / _leftTime;
        _speedZ = (_targetZ - _dynamicObjTransform.position.z) / _leftTime;
        _speedY = (-_currentHeight / _leftTime - 0.5f * DynamicObjectData.GravityStrength * _leftTime);
        if (targetX > pixelX)
        {
            _dynamicObjTransform.localScale = new Vector3(-_dynamicObjTransform.localScale.z, _dynamicObjTransform.localScale.y, _dynamicObjTransform.localScale.z);
        }
        // The arrow starts tilted to the launch angle, and UpdateState re-tilts it every frame.
        _dynamicObjTransform.localEulerAngles = new Vector3(_dynamicObjTransform.localEulerAngles.x, _dynamicObjTransform.localEulerAngles.y, -bornAngle);
        _owner = owner;
    }

    protected override void UpdateView()
    {
    }

    protected virtual void OnLand()
    {
        int[] exceptTypes = null;
        if (_owner.IsPlayerForce())
        {
            exceptTypes = EntityData.PLAYER_FORCE_TARGETS;
        }
        else
        {
            exceptTypes = EntityData.MONSTER_FORCE_TARGETS;
        }
        // The landing hit runs even when the arrow is already marked. Only the fire area spawn is
        // guarded.
        var targets = InteractiveManager.InteractAllByTags(this, exceptTypes, new int[] { InteractiveManager.Tag01, InteractiveManager.Tag48 });
        // A killed or reloaded arrow spawns no fire area, and because the flag is set right after
        // spawning, repeated calls spawn at most one.
        if (IsMarkedForDestroy() == false)
        {
            // The fire area is placed at the landing x and z, truncated to ints. Damage comes from
            // the design level index, and alive time and range come from NPCData.IdleMaxTime and
            // NPCData.ChaseMaxRange.
            var obj = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpcFireArea((int)(_dynamicObjTransform.position.x), (int)(_dynamicObjTransform.position.z), NPCData.GetAttackDamage(MonoBasicLevel.levelManager.GetDesignLevelIndex()), NPCData.IdleMaxTime, NPCData.ChaseMaxRange, _owner);
            _dynamicObjTransform.Find("FireParticle").particleEmitter.emit = false;
            _isToBeDestroyed = true;
        }
    }

    protected override void UpdateState()
    {
        _leftTime -= Time.deltaTime;
        // Landing is triggered by time alone. The last step can stop short of or past the target,
        // and the position is not snapped to it.
        if (_leftTime < 0)
        {
            OnLand();
        }
        else
        {
            var pixelPosX = _dynamicObjTransform.position.x;
            var pixelPosY = _dynamicObjTransform.position.y;
            var pixelPosZ = _dynamicObjTransform.position.z;
            _dynamicObjTransform.position = new Vector3(_dynamicObjTransform.position.x + _speedX * Time.deltaTime, _dynamicObjTransform.position.y, _dynamicObjTransform.position.z + _speedZ * Time.deltaTime);
            // Height moves with the current vertical speed before gravity updates that speed. This
            // frame-by-frame step follows the analytic arc only approximately.
            _currentHeight += _speedY * Time.deltaTime;
            _speedY += DynamicObjectData.GravityStrength * Time.deltaTime;
            _dynamicObjTransform.position = new Vector3(_dynamicObjTransform.position.x, _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent + _currentHeight, _dynamicObjTransform.position.z);
            var changedDirX = _dynamicObjTransform.position.x - pixelPosX;
            var changedDirY = _dynamicObjTransform.position.y - pixelPosY;
            var changedDirZ = _dynamicObjTransform.position.z - pixelPosZ;
            // The tilt follows the screen-space slope of this frame's movement, and 57.29578
            // converts radians to degrees.
            var currentAngle = Mathf.Atan(changedDirY / changedDirX) * 57.29578f;
            var eulerAngles = _dynamicObjTransform.localEulerAngles;
            eulerAngles.z = -currentAngle;
            _dynamicObjTransform.localEulerAngles = eulerAngles;
        }
    }

    public override bool IsMarkedForDestroy()
    {
        return _isToBeDestroyed;
    }

    public override void Tick()
    {
        base.Tick();
    }

    public override void Kill()
    {
        // Marks the arrow without landing, so OnLand is never reached and no fire area appears.
        _isToBeDestroyed = true;
    }

    public override int GetReach()
    {
        return DynamicObjectData.ArrowReach;
    }

    public virtual AttackData GetAttackInfo(IAttackerUnit target)
    {
        var targetPos = target.GetPosition();
        // Atan2(0, dx) is 0 when the target lies to the right of the arrow and π when it lies to
        // the left, so the direction passed is purely horizontal. The retreat distance goes along
        // with it.
        return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue, IsPlayer(), true, _retreatDistance, Mathf.Atan2(0, targetPos.x - _dynamicObjTransform.position.x), 1, 3, 0, 2, 0, 1));
    }

    public override IComboChain GetNextCombo()
    {
        // Null when the owner does not implement IComboChain.
        return _owner as IComboChain;
    }

    public virtual bool IsReloadReady()
    {
        // An arrow can always be reloaded, and reloading just marks it for removal.
        return true;
    }

    public virtual float GetReloadTime()
    {
        // The reload time is reported as DynamicObjectData.DragFactor.
        return DynamicObjectData.DragFactor;
    }

    public virtual void Reload()
    {
        _isToBeDestroyed = true;
    }
}
