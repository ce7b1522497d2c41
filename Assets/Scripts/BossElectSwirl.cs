/*
 * Runs a boss swirl hazard that drifts sideways across the level while its depth (z) swings along
 * a sine wave between the level's lower and upper z bounds, hitting tagged units at fixed
 * intervals. Each frame UpdateState counts down its lifetime and starts a fade flash when only the
 * fade window remains. It then has UpdateMovement pick a target point and speed, _UpdateMove step
 * toward that point, and _AttackUpdate query nearby units from the new position. A looping sound
 * pauses while the level is in action state and fades out over the last part of the lifetime.
 * Release tells the owning NPC the swirl is gone and destroys the sound object.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BossElectSwirl : BaseDynamicObject, Combat.IAttackInfo, Combat.IProjectileLauncher
{
    [System.NonSerialized]
    private static int Type = DynamicObjectData.ObjectIdEntry17;
    bool _isToBeDestroyed = false;
    float _existTimeTotal;
    float _existTimeLeft;
    /// <summary>
    /// Countdown to the start of the fade flash, set to the total lifetime minus the fade window.
    /// </summary>
    float _fadeOutTimeLeft;
    Combat.IHitInfoProvider _attackTarget;
    float _speedX = 0;
    float _speedZ = 0;

    float _attackValue;
    float _attackTimeLeft = 0;
    float _retreatDistance;
    float _attackRadius;

    protected AudioSource _loopSound;
    protected Flasher _fadeFlasher;
    /// <summary>
    /// Together with UpdateView, the two times below bound the looped part of the clip: once
    /// playback passes 1.317 s it is rewound to 0.283 s, so the part before 0.283 s plays only
    /// once.
    /// </summary>
    string SWIRL_ANI_NAME = "BossSwirlEffect";
    float SWIRL_ANI_LOOP_START_TIME = 0.283f;
    float SWIRL_ANI_LOOP_END_TIME = 1.317f;

    Vector3 _moveTargetPosition;
    float _moveSpeed;
    /// <summary>
    /// Makes the first movement call only record direction and path state; UpdateSwirlPath and
    /// UpdateInitialMove both clear it.
    /// </summary>
    bool _isFirstUpdate = true;
    float _directionX;
    float _directionZ;
    float _rangeZMin;
    float _rangeZMax;

    /// <summary>
    /// Phase of the sine that maps to depth: z = sin(_angle) × half the z range + the z midpoint.
    /// </summary>
    float _angle;
    float _angleRotateDirection;
    float _xMoveSpeed;
    float _rotateSpeed;
    [System.NonSerialized]
    static float _rotateSpeedAccelerate = (float)(30.0 * System.Math.PI / 180.0); // Should never change.
    [System.NonSerialized]
    static float _xMoveSpeedInit = 100.0f; // Should never change.

    public BossElectSwirl(GameObject perfab, int owner, int spriteType, int entityID, float att, float retreatDis, float radius) : base(perfab, Type, owner, spriteType, entityID)
    {
        _isToBeDestroyed = false;
        // The player is taken once as the target whose side sets the starting x and z directions.
        _attackTarget = MonoBasicLevel.levelManager.GetPlayer();
        _speedX = 0;
        _speedZ = 0;
        _attackValue = att;
        _attackTimeLeft = 0;
        _retreatDistance = retreatDis;
        _attackRadius = radius;
        _existTimeTotal = NPC_80_Data.GetAttribute_ExistTime(MonoBasicLevel.levelManager.GetDesignLevelIndex());
        _existTimeLeft = _existTimeTotal;
        // For example, with a 10 s lifetime and a 2 s fade window the flash starts after 8 s.
        _fadeOutTimeLeft = _existTimeLeft - NPC_80_Data.SWIRL_FADE_TIME;
        _fadeFlasher = new Flasher(_dynamicObjTransform.Find("BossSwirlEffect_Skin").GetComponent(typeof(SkinnedMeshRenderer)) as Renderer,
                                  NPC_80_Data.SWIRL_TOTAL_FLASH_TIMES,
                                  NPC_80_Data.SWIRL_FADE_TIME,
                                  NPC_80_Data.SWIRL_INITIAL_ALPHA,
                                  NPC_80_Data.SWIRL_ENDED_ALPHA,
                                  Flasher.ColorFlag);
        var result = _dynamicObjAnimation.Play(SWIRL_ANI_NAME);

        _isFirstUpdate = true;
        // The sound lives on its own instantiated object, which Release stops and destroys.
        _loopSound = (Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.BossElectSwirlSound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
        _loopSound.loop = true;
        // If sound is muted here the loop never starts, because the resume branch in UpdateState
        // needs a nonzero play time.
        if(!AudioGeneralLogicV2.IsSoundMuted())
            _loopSound.Play();
    }

    protected override void UpdateView()
    {
        // Rewinds into the loop section instead of letting the clip play to its end.
        if (_dynamicObjAnimation[SWIRL_ANI_NAME].time > SWIRL_ANI_LOOP_END_TIME)
        {
            _dynamicObjAnimation[SWIRL_ANI_NAME].time = SWIRL_ANI_LOOP_START_TIME;
        }
    }

    protected override void UpdateState()
    {
        // In action state the animation and sound pause, but the lifetime countdown below keeps
        // running.
        if (MonoBasicLevel.levelManager.IsInActionState() == true)
        {
            _dynamicObjAnimation[SWIRL_ANI_NAME].speed = 0;
            if(_loopSound.isPlaying)
                _loopSound.Pause();
        }
        else
        {
            _dynamicObjAnimation[SWIRL_ANI_NAME].speed = 1;

            // Resumes only a sound that was paused partway through; a nonzero time marks that it
            // has played before.
            if (_loopSound.time != 0 && AudioGeneralLogicV2.IsSoundMuted() == false
                && _loopSound.isPlaying == false)
                _loopSound.Play();
        }
        // Volume ramps down linearly over the fade window, for example to 0.5 with 1 s left of a 2
        // s window.
        if (_existTimeLeft < NPC_80_Data.SWIRL_FADE_TIME)
            if (_loopSound.isPlaying)
                _loopSound.volume = _existTimeLeft / NPC_80_Data.SWIRL_FADE_TIME;
        

        // Once the counter reaches zero the swirl is marked for destruction, and movement and
        // attack stop.
        if (_existTimeLeft >= 0)
            _existTimeLeft -= Time.deltaTime;
        if (_existTimeLeft <= 0)
        {
            _isToBeDestroyed = true;
        }
        else
        {
			// The flash starts only once, on the frame this countdown crosses below zero.
			if (_fadeOutTimeLeft >= 0)
			{
				_fadeOutTimeLeft -= Time.deltaTime;
				if (_fadeOutTimeLeft < 0)
				{
					if (_fadeFlasher.IsFlashing() == false)
					{
						_fadeFlasher.Start(NPC_80_Data.SWIRL_FADE_FLASH_COUNT);
					}
				}
			}
            _fadeFlasher.Update();
            // The order matters: the path step sets _moveTargetPosition and _moveSpeed,
            // _UpdateMove applies them, and the attack then uses the updated position.
            UpdateMovement();
            _UpdateMove();
            _AttackUpdate();
        }
    }

    public virtual void UpdateMovement() { UpdateSwirlPath(); }
    /// <summary>
    /// Cuts the remaining life to the fade window: with _fadeOutTimeLeft at 0, the next UpdateState
    /// pushes it below zero and starts the flash, and the swirl is destroyed SWIRL_FADE_TIME later.
    /// </summary>
    public virtual void ResetLifetime()
    {
        _fadeOutTimeLeft = 0;
        _existTimeLeft = NPC_80_Data.SWIRL_FADE_TIME;
    }

    /// <summary>
    /// Aims one unit ahead on each axis, toward the side of the target fixed on the first call, at
    /// a fixed speed of 5 × SPEED_FACTOR; for example, a target to the left and below gives offsets
    /// (-1, -1).
    /// </summary>
    public virtual void UpdateInitialMove()
    {
        Vector3 targetPos = _attackTarget.GetPosition();
        Vector3 curPos = _dynamicObjTransform.position;

        if (_isFirstUpdate)
        {
            _directionX = 1;
            _directionZ = 1;
            if (targetPos.x < curPos.x)
                _directionX = -1;
            if (targetPos.z < curPos.z)
                _directionZ = -1;
            _isFirstUpdate = false;
        }

        Vector3 TargetRelativePos = curPos;
        TargetRelativePos.x += _directionX;
        TargetRelativePos.z += _directionZ;

        _moveTargetPosition = TargetRelativePos;
        _moveSpeed = 5 * NPC_80_Data.SPEED_FACTOR;
    }

    /// <summary>
    /// The first call only sets up the phase, turn direction and drift direction; each later call
    /// advances the phase and moves x by a fixed drift, and sets a speed that reaches that point in
    /// exactly one frame.
    /// </summary>
    public virtual void UpdateSwirlPath()
    {
        Vector3 curPos = _dynamicObjTransform.position;
        Vector3 targetPos = _attackTarget.GetPosition();

        float yPos = curPos.z;
        float sinResult;
        float xResult;

        float leftDistance = MonoBasicLevel.levelManager.GetLeftX();
        float rightDistance = MonoBasicLevel.levelManager.GetRightX();
        if (_isFirstUpdate)
        {
            _rangeZMin = MonoBasicLevel.levelManager.GetLowerZ();
            _rangeZMax = MonoBasicLevel.levelManager.GetUpperZ();

            // Turns the current z into a sine value; with z bounds 0 and 100 and z = 75 this gives
            // (75 − 50) / 100 × 2 = 0.5, so _angle = asin(0.5) ≈ 0.524 and the path starts at the
            // swirl's own depth.
            sinResult = (yPos - (_rangeZMax + _rangeZMin) / 2) / (_rangeZMax - _rangeZMin) * 2;
            sinResult = Mathf.Clamp(sinResult, -1, 1);
            _angle = Mathf.Asin(sinResult);

            _rotateSpeed = _rotateSpeedAccelerate;
            // A negative turn rate makes sin(_angle) fall first, so the swirl first heads toward a
            // target with lower z.
            if (targetPos.z < curPos.z)
                _rotateSpeed = -_rotateSpeed;

            _xMoveSpeed = _xMoveSpeedInit;
            if (targetPos.x < curPos.x)
                _xMoveSpeed = -_xMoveSpeed;

            _isFirstUpdate = false;
        }
        else
        {
            // Phase advances by time, so the depth cycle does not depend on frame rate.
            _angle += _rotateSpeed * Time.deltaTime;
            var xApart = _xMoveSpeed * Time.deltaTime;
            sinResult = Mathf.Sin(_angle);
            Vector3 TargetRelativePos = curPos;
            TargetRelativePos.z = sinResult * (_rangeZMax - _rangeZMin) / 2 + (_rangeZMax + _rangeZMin) / 2;
            TargetRelativePos.x = curPos.x + xApart;
            _moveTargetPosition = TargetRelativePos;
            // Distance divided by frame time, so that _UpdateMove covers the whole step in this
            // frame.
            float speed = LDUtils.GetDistance(TargetRelativePos, curPos) / Time.deltaTime;
            _moveSpeed = speed;

            // Logs a message when the per-frame speed exceeds 800.
            const int maximumRangeCheckingValue = 800;
            if (speed > maximumRangeCheckingValue)
            {
                speed = maximumRangeCheckingValue;
                SuperDebug.Log(9, "Swirl Speed OVER RANGE!");
            }

            
            // Reverses drift for later frames when the next point leaves the level's x bounds; the
            // current step is still taken.
            if (TargetRelativePos.x < leftDistance || TargetRelativePos.x > rightDistance)
                _xMoveSpeed = -_xMoveSpeed;
        }
    }

    void _UpdateMove()
    {
        float relativeDx = _moveTargetPosition.x - _dynamicObjTransform.position.x;
        float relativeDz = _moveTargetPosition.z - _dynamicObjTransform.position.z;

        float l = Mathf.Sqrt(relativeDx*relativeDx + relativeDz*relativeDz);

        // Scales the unit direction toward the target by _moveSpeed.
        _speedX = relativeDx * _moveSpeed / l;
        _speedZ = relativeDz * _moveSpeed / l;

        float dx = _speedX * Time.deltaTime;
        float dz = _speedZ * Time.deltaTime;

        // Flips x scale to face the direction of travel, using the z scale's size with sign
        // negative for rightward travel and positive for leftward.
        if (relativeDx > 0)
            if (_dynamicObjTransform.localScale.x > 0)
            {
                var flipx = -_dynamicObjTransform.localScale.z;
                var scale = _dynamicObjTransform.localScale;
                scale.x = flipx;
                _dynamicObjTransform.localScale = scale;
            }
        if (relativeDx < 0)
            if (_dynamicObjTransform.localScale.x < 0)
            {
                var flipx = _dynamicObjTransform.localScale.z;
                var scale = _dynamicObjTransform.localScale;
                scale.x = flipx;
                _dynamicObjTransform.localScale = scale;
            }

        // Caps each axis step at the remaining distance so the swirl does not pass the target
        // point.
        if (Mathf.Abs(dx) > Mathf.Abs(relativeDx))
            dx = relativeDx;

        if (Mathf.Abs(dz) > Mathf.Abs(relativeDz))
            dz = relativeDz;

        // Height is derived from depth as z × FieldOfViewTangent, so y always follows the new z.
        _dynamicObjTransform.position = new Vector3(_dynamicObjTransform.position.x + dx,
                                                    (_dynamicObjTransform.position.z + dz) * LevelConstants.FieldOfViewTangent,
                                                    _dynamicObjTransform.position.z + dz);

        // Keeps z inside the level's depth bounds after the step.
        if (_dynamicObjTransform.position.z > MonoBasicLevel.levelManager.GetUpperZ())
            _dynamicObjTransform.position = new Vector3(_dynamicObjTransform.position.x, _dynamicObjTransform.position.y, MonoBasicLevel.levelManager.GetUpperZ());
        else if (_dynamicObjTransform.position.z < MonoBasicLevel.levelManager.GetLowerZ())
            _dynamicObjTransform.position = new Vector3(_dynamicObjTransform.position.x, _dynamicObjTransform.position.y, MonoBasicLevel.levelManager.GetLowerZ());
    }

    /// <summary>
    /// While the timer is above zero nothing is queried; once it expires the query repeats every
    /// frame until at least one unit is returned, and then the timer resets to the attack interval.
    /// </summary>
    void _AttackUpdate()
    {
        if (_attackTimeLeft >= 0)
            _attackTimeLeft -= Time.deltaTime;

        if (_attackTimeLeft <= 0)
        {
            // Passes this object as the attack source against units carrying either tag.
            List<Combat.IAttackerUnit> sprites = InteractiveManager.InteractAllByTags(this, EntityData.LIFE_MAX_VALUE, new int[] { InteractiveManager.Tag01, InteractiveManager.Tag04 });
            if (sprites.Count > 0)
                _attackTimeLeft = NPC_80_Data.SWIRL_ATTACK_INTERVAL;
        }
    }

    public virtual void SetMoveTarget(Vector3 targetPosition) { _moveTargetPosition = targetPosition; }
    public virtual void SetMoveSpeed(float speed) { _moveSpeed = speed; }
    public virtual Combat.IHitInfoProvider GetAttackTarget() { return _attackTarget; }

    public virtual void MarkToDestroy() { _isToBeDestroyed = true; }
    public override bool IsMarkedForDestroy() { return _isToBeDestroyed; }
    public override void Tick() { base.Tick(); }
    public override void Kill() { MarkToDestroy(); }
    public override Vector3 GetPosition() { return _dynamicObjTransform.position; }

    public override void Release()
    {
        // Looks up the owner by id; the notice is skipped when that NPC is no longer found.
        NpcEntity owner = MonoBasicLevel.levelManager.GetNpcManager().FindNPCById(_ownerID) as NpcEntity;
        if (owner != null)
            owner.OnRemoveBossElectSwirl(this);

        if (_loopSound != null)
        {
            _loopSound.Stop();
            GameObject.Destroy(_loopSound.gameObject);
        }
        base.Release();
    }
    /// <summary>
    /// Returns the attack radius truncated to int as the reach.
    /// </summary>
    public override int GetReach() { return (int)_attackRadius; }
    public override float GetHeightValue() { return 1; }
    /// <summary>
    /// Knockback points from the swirl to the target in the x–z plane; for example, a target 3
    /// units to the left at the same depth gives forceLeft true and an angle of π.
    /// </summary>
    public virtual AttackData GetAttackInfo(Combat.IAttackerUnit target)
    {
        Vector3 pos = target.GetPosition();
        return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(),              //ownerCharacter
                                                                    _attackValue,                      //attackValue
                                                                    target.GetPosition().x - _dynamicObjTransform.position.x < 0,  //forceLeft
                                                                    true,                              //useForceInteraction
                                                                    _retreatDistance,                  //forceLength
                                                                    Mathf.Atan2(pos.z - _dynamicObjTransform.position.z, pos.x - _dynamicObjTransform.position.x),            //forceAngle
                                                                    1,                                 //forceMoveNumber
                                                                    4,                                 //forceInteractionDelayFrame
                                                                    3,                                 //forceDeclineCount
                                                                    2,                                 //forceDeclineTestFrame
                                                                    0,             //forceDeclineRelativeSpeed
                                                                    1));                               //forceDeclineRelativeTakingEffect
    }
    public virtual float GetFireRate() { return NPC_80_Data.THUNDER_ATK_SPRINT_DEFENCE; }
    public virtual float GetProjectileSpeed() { return 0; }
    public virtual bool CanLaunch(float targetHp) { return true; }
    /// <summary>
    /// The owning NPC is used as the ownerCharacter of the attack data.
    /// </summary>
    public override Combat.IComboChain GetNextCombo() { return MonoBasicLevel.levelManager.GetNpcManager().FindNPCById(_ownerID); }
}
