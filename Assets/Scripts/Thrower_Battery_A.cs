/*
 * Runs a thrown object that, once it lands, becomes a stationary turret with its own life
 * countdown and firing cycle. The base thrower handles the flight. OnLanded then swaps in the
 * machine view, starts the countdown and schedules the first target search. After that, each
 * UpdateState counts down both timers. It calls FindTarget and FireAtTarget when the attack timer
 * runs out, and Detonate when the countdown does. Kill and __nf25a3ecbac0116fdbb747757 always end
 * in MarkToDestroy, Detonate and ResetState do so unless _isMatched is set, and Release frees the
 * two sound objects the constructor created.
 */
using System;
using Combat;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Thrower_Battery_A : BaseThrower, IResettable
{
    protected float CAMERA_SHAKE_TIME;

    protected float CAMERA_SHAKE_RANGE;
    /// <summary>
    /// Stays false during flight. OnLanded sets it, and until then UpdateState does nothing beyond
    /// the base update.
    /// </summary>
    private bool _plantReady;

    /// <summary>
    /// Remaining life in seconds, restarted from _countDownTimeTotal on landing. Detonate runs once
    /// it drops below zero.
    /// </summary>
    private float _countDownTime;

    private float _countDownTimeTotal;

    /// <summary>
    /// Seconds until the next search or shot. UpdateState only counts it down while it is not
    /// negative, and resets it in the same frame it crosses zero.
    /// </summary>
    private float _attackTimeLeft;

    /// <summary>
    /// Nearest valid enemy from the last FindTarget, or null when none qualified or the found unit
    /// does not implement IHitInfoProvider.
    /// </summary>
    private IHitInfoProvider _attackTarget;

    private float SPEED;

    private float ATTACK_VALUE;

    private float ATTACK_CD;

    private float CRITICAL_RATE;

    private float SEEK_TARGET_CD;

    private float ATTACK_RADIUS;

    private float RETREAT_MAX;

    private float RETREAT_MIN;

    private float ATTACK_VALUE_MIN;

    protected float SHOOT_POSITION_OFFSET_X;

    protected float SHOOT_POSITION_OFFSET_Y;

    protected float SHOOT_ANIMATION_CD;

    protected AudioSource _appearSound;

    protected AudioSource _fireSound;

    /// <summary>
    /// Bullet mod name looked up by weapon ID. Two of these names make FireAtTarget spawn an ice
    /// ball instead of a rocket arrow.
    /// </summary>
    private string _bulletMod;

    private bool _turretAttackUp;

    /// <summary>
    /// Created lazily by SpawnAttackUpParticle, and a null value is what makes UpdateState create
    /// it.
    /// </summary>
    private GameObject _attackUpParticleView;

    [NonSerialized]
    private static int ObjectId = DynamicObjectData.ObjectIdEntry23;

    [NonSerialized]
    private static float PlantTiltAngle = -0.5f;

    [NonSerialized]
    private static float MaxTargetRange = 1200f;

    /// <summary>
    /// Used both for the base thrower's shadow and for the shadow re-added in OnLanded.
    /// </summary>
    [NonSerialized]
    protected static float ShadowScale = 0.8f;

    /// <summary>
    /// The rocket turret: thrown like a grenade, then planted where it lands. It lives lifeTime
    /// seconds and fires a rocket at the nearest enemy ahead every attack interval. maxCount is the
    /// owner's turret cap, applied by the spawner.
    /// </summary>
    public Thrower_Battery_A(GameObject monoRef, int runtimeID, Vector3 pos, bool inverted, Vector2 speedX, Vector2 speedY,
        Vector2 speedZ, int rotateAngleSpeed, int hitGroundNum, BasicPlayer basicPlayer, float lifeTime, int maxCount,
        float bulletSpeed, float attackValue, float attackCD, float criticalRate, float attackRadius, float retreatMax,
        float retreatMin, float attackValueMin, int weaponID, BasePlayerState playerState)
        : base(monoRef, ObjectId, runtimeID, pos, inverted, speedX, speedY, speedZ, rotateAngleSpeed, hitGroundNum,
            basicPlayer, true, -1, ShadowScale, AudioData.ThrowDExplodeSound, weaponID, playerState, false)
    {
        CAMERA_SHAKE_TIME = 0.2f;
        CAMERA_SHAKE_RANGE = 300f;
        _plantReady = false;
        _countDownTimeTotal = lifeTime;
        SPEED = bulletSpeed;
        ATTACK_VALUE = attackValue;
        ATTACK_CD = attackCD;
        CRITICAL_RATE = criticalRate;
        SEEK_TARGET_CD = 0.3f;
        ATTACK_RADIUS = attackRadius;
        RETREAT_MAX = retreatMax;
        RETREAT_MIN = retreatMin;
        ATTACK_VALUE_MIN = attackValueMin;
        SHOOT_POSITION_OFFSET_X = 80f;
        SHOOT_POSITION_OFFSET_Y = 90f;
        SHOOT_ANIMATION_CD = 0.5f;
        // Indexes the shared list by weaponID, so weaponID must be a valid index into
        // BULLET_MOD_NAME_LIST.
        _bulletMod = WeaponGeneralLogicV2.BULLET_MOD_NAME_LIST[weaponID];
        // The attack-up glow shows on turrets whose owner has a turret damage bonus.
        _turretAttackUp = basicPlayer.TURRET_MASTER_ADD_DAMAGE_RATIO.value > 0;
        // Each turret instantiates its own non-looping appear and fire sound objects, which
        // Release stops and destroys.
        _appearSound = (AudioSource)((GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("Audio/Sound/Player/Weapons/MachineAppear") as GameObject)).GetComponent(typeof(AudioSource));
        _appearSound.loop = false;
        _fireSound = (AudioSource)((GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("Audio/Sound/Player/Weapons/MachineRPGFire") as GameObject)).GetComponent(typeof(AudioSource));
        _fireSound.loop = false;
    }

    public override void __nf25a3ecbac0116fdbb747757()
    {
        // Replaces the explode sound object with the abandon sound before playing it, so this
        // removal path sounds different from Detonate and Kill.
        Object.Destroy((Object)_explodeSound.gameObject);
        _explodeSound = (AudioSource)((GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.ThrowAbandonSound) as GameObject))
            .GetComponent(typeof(AudioSource));
        _explodeSound.loop = false;
        MonoBasicLevel.levelManager.GetParticleManager().AddContainerExplodeEffect(_dynamicObjTransform.position);
        if (!AudioGeneralLogicV2.IsSoundMuted()) _explodeSound.Play();
        MarkToDestroy();
    }

    public virtual void Detonate()
    {
        // When _isMatched is set, the turret is left alone: no effect, no sound and no
        // MarkToDestroy.
        if (_isMatched) return;
        MonoBasicLevel.levelManager.GetParticleManager().AddContainerExplodeEffect(_dynamicObjTransform.position);
        if (!AudioGeneralLogicV2.IsSoundMuted()) _explodeSound.Play();
        MarkToDestroy();
    }

    protected override void OnLanded()
    {
        // Captures the landing position before the flight view is destroyed, since the new view
        // starts at the prefab's own transform.
        Vector3 position = _dynamicObjTransform.position;
        // Read from the base here because this class's IsPlayer returns the opposite.
        var _parentFlip = base.IsPlayer();
        Object.Destroy(_dynamicObjView);
        _dynamicObjView = (GameObject)Object.Instantiate(
            MonoBasicLevel.levelManager.GetDynamicObjectManager().LoadMachinePrefab(_weaponID));
        _dynamicObjAnimation = _dynamicObjView.animation;
        _dynamicObjTransform = _dynamicObjView.transform;
        float num;
        _dynamicObjTransform.localEulerAngles =
            new Vector3(_dynamicObjTransform.localEulerAngles.x, _dynamicObjTransform.localEulerAngles.y,
                num = PlantTiltAngle);
        _dynamicObjTransform.position = position;
        float z;
        // Maps landing depth into screen height: y becomes position.z times
        // LevelConstants.FieldOfViewTangent, while z keeps the landing z.
        _dynamicObjTransform.position = new Vector3(_dynamicObjTransform.position.x, z = position.z * LevelConstants.FieldOfViewTangent,
            _dynamicObjTransform.position.z);
        float x;
        // The x scale takes its sign from the base IsPlayer result: positive when it is true,
        // negative otherwise.
        _dynamicObjTransform.localScale = new Vector3(x = !_parentFlip
                ? -_dynamicObjTransform.localScale.z
                : _dynamicObjTransform.localScale.z, _dynamicObjTransform.localScale.y,
            _dynamicObjTransform.localScale.z);
        MonoBasicLevel.levelManager.GetParticleManager().AddContainerExplodeEffect(_dynamicObjTransform.position);
        _shadow = MonoBasicLevel.levelManager.GetParticleManager()
            .AddShadow(_dynamicObjTransform, ShadowScale);
        _plantReady = true;
        // Starts the life countdown and delays the first target search by SEEK_TARGET_CD (0.3 s)
        // rather than firing at once.
        _countDownTime = _countDownTimeTotal;
        _attackTimeLeft = SEEK_TARGET_CD;
        _attackTarget = null;
        if (!AudioGeneralLogicV2.IsSoundMuted()) _appearSound.Play();
    }

    public override void Tick()
    {
        base.Tick();
    }

    protected override void UpdateState()
    {
        base.UpdateState();
        if (!_plantReady) return;
        if (_turretAttackUp && _attackUpParticleView == null) SpawnAttackUpParticle();
        // While the level is in its action state, both timers freeze. The attack-up particle is
        // still spawned before this check.
        if (MonoBasicLevel.levelManager.IsInActionState()) return;
        // Counts down only while positive. Crossing below zero detonates and skips this frame's
        // attack logic.
        if (_countDownTime > 0)
        {
            _countDownTime -= Time.deltaTime;
            if (_countDownTime < 0)
            {
                Detonate();
                return;
            }
        }

        if (!(_attackTimeLeft < 0))
        {
            _attackTimeLeft -= Time.deltaTime;
            // Example: with the 0.3 s seek delay at 0.016 s per frame, the timer goes negative on
            // about the 19th frame. A found target is fired at and then waits ATTACK_CD; otherwise
            // the search repeats after 0.3 s.
            if (_attackTimeLeft < 0)
            {
                FindTarget();
                if (!RuntimeServices.EqualityOperator(_attackTarget, null))
                {
                    FireAtTarget();
                    _attackTimeLeft = ATTACK_CD;
                }
                else
                {
                    _attackTimeLeft = SEEK_TARGET_CD;
                }
            }
        }
    }

    public virtual void FindTarget()
    {
        IAttackerUnit nearest = null;
        // Candidates come from the collision manager, filtered to the target types derived from
        // the owner.
        var enemyListByType = CollisionManager.GetNearbyEntities(EntityData.GetTargetTypes(_playerOwner.__n317d6174138939d58d64b45e()));

        foreach (IAttackerUnit item in enemyListByType)
        {
            // Candidates must be within DynamicObjectData.NearRange in depth and strictly ahead
            // on the firing side within MaxTargetRange. For IsPlayer that means smaller x,
            // otherwise larger x.
            if (!item.IsAlive() ||
                Mathf.Abs(item.GetPosition().z - _dynamicObjTransform.position.z) >
                DynamicObjectData.NearRange || IsPlayer() &&
                (item.GetPosition().x - _dynamicObjTransform.position.x >= 0f ||
                 _dynamicObjTransform.position.x - item.GetPosition().x > MaxTargetRange) ||
                !IsPlayer() &&
                (item.GetPosition().x - _dynamicObjTransform.position.x <= 0f ||
                 !(item.GetPosition().x - _dynamicObjTransform.position.x <= MaxTargetRange))) continue;

            // The first accepted item becomes nearest, and later items replace it only when
            // strictly closer in x, so ties keep the earlier one. Example for IsPlayer at x=500:
            // enemies at x=300 and x=450 pass and x=450 wins, while x=520 and x=-800 (1300 away)
            // are skipped.
            if (RuntimeServices.EqualityOperator(nearest, null)) nearest = item;
            var num = Mathf.Abs(item.GetPosition().x - _dynamicObjTransform.position.x);
            var num2 = Mathf.Abs(nearest.GetPosition().x - _dynamicObjTransform.position.x);
            if (num < num2) nearest = item;
        }

        // The as-cast gives null if the nearest unit lacks IHitInfoProvider, which UpdateState
        // treats as no target.
        _attackTarget = nearest as IHitInfoProvider;
    }

    public virtual void FireAtTarget()
    {
        // flag stays true only when the target is within SHOOT_POSITION_OFFSET_X (80) in the x-z
        // plane and no more than half that (40) past the turret on its non-firing side. It is
        // passed to SpawnRpgArrow only.
        var flag = true;
        if (Vector2.Distance(
            new Vector2(_dynamicObjTransform.position.x, _dynamicObjTransform.position.z),
            new Vector2(_attackTarget.GetPosition().x,
                _attackTarget.GetPosition().z)) > SHOOT_POSITION_OFFSET_X) flag = false;
        if (IsPlayer())
        {
            if (_attackTarget.GetPosition().x >
                _dynamicObjTransform.position.x + SHOOT_POSITION_OFFSET_X * 0.5f) flag = false;
        }
        else if (_attackTarget.GetPosition().x <
                 _dynamicObjTransform.position.x - SHOOT_POSITION_OFFSET_X * 0.5f) flag = false;

        // Damage scales with the owner's turret damage ratio times the turret count the manager
        // reports. Example: ATTACK_VALUE 100, ratio 0.1 and 3 turrets give 100 × 1.3 = 130, and
        // the minimum value scales the same way.
        var num = ATTACK_VALUE * (1f + _playerOwner.TURRET_MASTER_ADD_DAMAGE_RATIO.value *
            MonoBasicLevel.levelManager.GetDynamicObjectManager().
            GetBatteryNum());
        var num2 = ATTACK_VALUE_MIN * (1f + _playerOwner.TURRET_MASTER_ADD_DAMAGE_RATIO.value *
            MonoBasicLevel.levelManager.GetDynamicObjectManager().GetBatteryNum());
        // Firing direction is -1 (toward smaller x) for IsPlayer and +1 otherwise. It signs both
        // the muzzle offset and the bullet speed.
        float num3 = !IsPlayer() ? 1 : -1;
        if (_bulletMod == "place_rpg_battery_3" || _bulletMod == "place_rpg_battery_4")
        {
            var vector = _dynamicObjTransform.position +
                new Vector3(SHOOT_POSITION_OFFSET_X * num3, SHOOT_POSITION_OFFSET_Y, 0f);
            // The ice ball takes integer x and z from the muzzle position and gets neither the
            // critical rate nor the minimum damage.
            IceBallBullet iceBall = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnIceBallBullet(
                (int)vector.x, (int)vector.z, SPEED * num3, num,
                ATTACK_RADIUS, RETREAT_MAX, RETREAT_MIN, _playerOwner, _playerOwner.__nf9535535516e208e35e9c0e7(),
                _weaponID,
                _playerState);
        }
        else
        {
            BaseRPGArrow arrow = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnRpgArrow(
                _dynamicObjTransform.position + new Vector3(
                    SHOOT_POSITION_OFFSET_X * num3, SHOOT_POSITION_OFFSET_Y,
                    0f), SPEED * num3, num, CRITICAL_RATE, ATTACK_RADIUS, RETREAT_MAX,
                RETREAT_MIN, num2, flag, _playerOwner, _playerOwner.__nf9535535516e208e35e9c0e7(), _weaponID,
                _playerState, false, 0f);
        }

        // Playback speed ties the fire animation to the attack interval: ATTACK_CD 0.25 gives
        // speed 2, and ATTACK_CD 1 gives 0.5.
        _dynamicObjAnimation["MachineRPGFireAni"].speed = SHOOT_ANIMATION_CD / ATTACK_CD;
        _dynamicObjAnimation.Play("MachineRPGFireAni");
        if (AudioGeneralLogicV2.IsSoundMuted()) return;

        // Restarts the fire sound so rapid shots each play from the beginning.
        if (_fireSound.isPlaying) _fireSound.Stop();
        _fireSound.Play();
    }

    public override void Release()
    {
        _appearSound.Stop();
        // Stops each sound, then destroys its object after a delay of one clip length.
        Object.Destroy((Object)(_appearSound.gameObject), _appearSound.clip.length);
        _fireSound.Stop();
        Object.Destroy((Object)(_fireSound.gameObject), _fireSound.clip.length);
        base.Release();
    }

    public override void Kill()
    {
        // Unlike Detonate, Kill ignores _isMatched and always explodes and marks the turret for
        // destruction.
        MonoBasicLevel.levelManager.GetParticleManager().AddContainerExplodeEffect(_dynamicObjTransform.position);
        if (!AudioGeneralLogicV2.IsSoundMuted()) _explodeSound.Play();
        MarkToDestroy();
    }

    public override void MarkToDestroy()
    {
        base.MarkToDestroy();
    }

    public override bool IsPlayer()
    {
        // Inverts the base result, so the target side, muzzle offset and bullet speed all use the
        // opposite of the base thrower's side. OnLanded reads base.IsPlayer() directly.
        return !base.IsPlayer();
    }

    public virtual void ResetState()
    {
        // Resetting removes the turret through Detonate, so turrets with _isMatched set survive a
        // reset.
        Detonate();
    }

    private void SpawnAttackUpParticle()
    {
        _attackUpParticleView = (GameObject)Object.Instantiate(
            AssetBundleDataV2.LoadAsset("Effect/PureParticle/AttackUp2Particle") as GameObject);
        // Parented at the turret's local origin, so the effect moves with the view and is
        // destroyed along with it.
        _attackUpParticleView.transform.parent = _dynamicObjTransform;
        _attackUpParticleView.transform.localPosition = Vector3.zero;
        MonoBasicLevel.levelManager.GetParticleManager()
            .SetRenderQueue(_attackUpParticleView, ParticleData.fim);
    }
}
