/*
 * Drives a close-combat enemy as a per-frame state machine over born, run, attack and die states.
 * UpdateState advances timers, steers toward the target and hands the attack state to the base
 * AttackUpdate. __n7a53cc5deb60512f3dacacc7 turns the same state into clips, faces and blinks.
 * ResetState seeds the shared state fields, the blink timer and the render queue the born state
 * restores, and TakeDamage and ApplyHit together push the NPC back and slow, then restore, the hit
 * clip.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class MeleeNpc : BaseNPC
{

    protected int NPC_TYPE;
    protected string RUN_ANI;
    protected string HIT_ANI;
    protected string ATTACK_ANI;
    protected string DIE_ANI;
    protected string BORN_ANI;
    /// <summary>
    /// Render queue captured on reset and written back when the born state ends.
    /// </summary>
    private int _defaultRenderQueue;

    protected float _flapEyeLeftTime;

    /// <summary>
    /// Builds the clip names from ClipPrefix after BaseNPC's setup; ConfigureAnimations looks those
    /// names up on the model.
    /// </summary>
    public MeleeNpc(GameObject mod, int id, int maxHP, bool interval, int score,
                   List<int> basicSoulsStar, List<int> normalSoulsStar, List<int> hardSoulsStar, List<int> hardestSoulsStar, List<int> resistMagicHardLevels,
                   bool notDieDramatically, bool canBeKilledByKnife, int lowestLevel) :
        base(mod, id, maxHP, interval, score,
              basicSoulsStar, normalSoulsStar, hardSoulsStar, hardestSoulsStar, resistMagicHardLevels,
              notDieDramatically, canBeKilledByKnife, lowestLevel)
    {
        // Clip names follow the model: stem + action.
        RUN_ANI = ClipPrefix() + "Run";
        HIT_ANI = ClipPrefix() + "Hit";
        ATTACK_ANI = ClipPrefix() + "Attack";
        DIE_ANI = ClipPrefix() + "Die";
        BORN_ANI = ClipPrefix() + "Born";
    }

    /// <summary>
    /// Upper bound, in seconds, of the random wait between blinks.
    /// </summary>
    [NonSerialized]
    protected static float FlapEyeMaxInterval = 5;

    //[base]
    public override void ConfigureAnimations()
    {
        _npcAnimation.wrapMode = WrapMode.Loop;
        // The run clip speed follows move speed, scaled again by SLOW_SPEED_RATIO while slowed.
        _npcAnimation[RUN_ANI].speed = MAX_NORMAL_MOVE_SPEED / NPC_BASE_RUN_SPEED * (IsSlowed() ? SLOW_SPEED_RATIO : 1);

        // Additive blending on its own layer lets the hit reaction play over running.
        _npcAnimation[HIT_ANI].layer = (int)AnimLayer.Hit;
        _npcAnimation[HIT_ANI].blendMode = AnimationBlendMode.Additive;
        _npcAnimation[HIT_ANI].weight = 1;
        _npcAnimation[HIT_ANI].wrapMode = WrapMode.Once;//关掉循环
        _npcAnimation[HIT_ANI].speed = 1;

        _npcAnimation[DIE_ANI].speed = 1.2f;
        _npcAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;

        _npcAnimation[BORN_ANI].wrapMode = WrapMode.ClampForever;
    }

    protected override void ResetState(bool isBorn)
    {
        _speedX = 0;
        _speedZ = 0;
        ConfigureAnimations();
        // Clears the base attack timer and flag, so a reset NPC does not resume a half-finished
        // swing.
        _attackTimeLeft = 0;
        _inCurrentAttack = false;
        _defaultRenderQueue = ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue;
        _retreatDistanceX = 0;
        _retreatDistanceZ = 0;
        // When isBorn is false the born sequence plays first; when true the NPC starts running at
        // once.
        if (!isBorn)
        {
            _currentState = BORN_STATE;
            _currentStateTimeLeft = STATE_TIME_INTERVAL[BORN_STATE];
            PlayBornEffect();
        }
        else
        {
            _currentState = RUN_STATE;
        }
        _flapEyeLeftTime = UnityEngine.Random.value * FlapEyeMaxInterval;
    }
    protected override void __n7a53cc5deb60512f3dacacc7()
    {
        int currentState = _currentState;
        if (currentState == BORN_STATE)
        {
            _npcAnimation.CrossFade(BORN_ANI);
        }
        else if (currentState == RUN_STATE)
        {
            _npcAnimation.CrossFade(RUN_ANI);

            // Blinks only tick in run state.
            if (_flapEyeLeftTime >= 0) _flapEyeLeftTime -= Time.deltaTime;

            if (_onHit == true)
            {
                bool isPlaySucceed = _npcAnimation.Play(HIT_ANI);
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
            }
            if (_flapEyeLeftTime < 0)
            {
                _flapEyeLeftTime = UnityEngine.Random.value * FlapEyeMaxInterval;
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
            }
        }
        else if (currentState == ATTACK_STATE)
        {
            _npcAnimation.CrossFade(ATTACK_ANI, 0.1f);
        }
        else if (currentState == DIE_STATE)
        {
            if (!IsFrozen())
            {
                // The overwrite persists, so later plays use the fixed clip name too.
                if(_notDieDramatically)DIE_ANI = "NPC_01Die_2";
                bool isPlaySucceed = _npcAnimation.Play(DIE_ANI);
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
            }
        }
        else
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }
    protected override void UpdateState()
    {
        int currentState = _currentState;
        if (currentState == BORN_STATE)
        {
            // True only on the first born frame, so the born sound plays once.
            if (_currentStateTimeLeft == STATE_TIME_INTERVAL[BORN_STATE])
            {
                PlaySound(BORN_SOUND_INDEX);
            }
            _currentStateTimeLeft -= Time.deltaTime;
            if (_currentStateTimeLeft <= 0)
            {
                ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue = _defaultRenderQueue;
                _currentState = RUN_STATE;
            }
        }
        else if (currentState == RUN_STATE)
        {
            UpdateRetreat();
            MoveTowardTarget();
            if (!IsBlinded() &&
                !HasSheepBuff())
            {
                // Attack start is left to the base check; blinded or sheep-transformed NPCs never
                // start one.
                if (CanStartAttack())
                {
                    _currentState = ATTACK_STATE;
                    _currentStateTimeLeft = STATE_TIME_INTERVAL[ATTACK_STATE];
                }
            }
        }
        else if (currentState == ATTACK_STATE)
        {
            AttackUpdate();
        }
        else if (currentState == DIE_STATE)
        {
            UpdateDie();
            _currentStateTimeLeft -= Time.deltaTime;
            // The death flasher starts once when the remaining time reaches ShadowTotalBlur.
            if (_currentStateTimeLeft <= NPCData.ShadowTotalBlur)
            {
                if (!_dieFlasher.IsFlashing())
                {
                    _dieFlasher.Start(NPCData.ShadowSampleCount);
                }
            }
        }
        else
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }
    protected virtual void MoveTowardTarget()
    {
        if (IsFrozen()) return;
        // Defaults to the NPC's own position, so without a player or flourite target it stays put.
        Vector3 targetPosition = _npcTransform.position;
        if (IsTargetPlayer())
        {
            targetPosition = _attackTarget.GetPosition();
        }
        else if (IsTargetFlourite())
        {
            targetPosition = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
        }
        // The sheep offset takes precedence over the blind offset.
        if (HasSheepBuff())
        {
            targetPosition = _npcTransform.position + _sheepPosition;
        }
        else if (IsBlinded())
        {
            targetPosition = _npcTransform.position + _blindPosition;
        }
        CollisionManager.MoveNpcTowards(this, targetPosition);
    }

    //[Virtual]
    protected override void ApplyHit(bool isKnife, float retreatAngle, int tmpSlowSpeed, int slowSpeedRatio, int sheepSpeed, int sheepSpeedRatio, int blindSpeed, BasicPlayer attackTarget)
    {
        if (_HP.IsEmpty()) return;//Prevent Retreat After Die 

        base.ApplyHit(isKnife, retreatAngle, tmpSlowSpeed, slowSpeedRatio, sheepSpeed, sheepSpeedRatio, blindSpeed, attackTarget);

        // Undoes the 0.3 hit clip speed that TakeDamage sets.
        _npcAnimation[HIT_ANI].speed = 1;
    }
    public override void TakeDamage(int retreatDistance, float retreatAngle)
    {
        if (_HP.IsEmpty()) return;

        // The push is scaled by the retreat ratios and resistance, then truncated; 80 with a
        // product of 0.5 becomes 40.
        retreatDistance = (int)(retreatDistance * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), GetNPCID())));
        if (_currentState != DIE_STATE)
        {
            // Any knockback cancels an attack and returns to running, so UpdateRetreat can apply
            // the accumulated push.
            _currentState = RUN_STATE;
            if (_inCurrentAttack == true)
            {
                _inCurrentAttack = false;
                StopAttack();
            }

            // Knockback from several hits adds up until UpdateRetreat applies it.
            _retreatDistanceX += retreatDistance * Mathf.Cos(retreatAngle);
            _retreatDistanceZ += retreatDistance * Mathf.Sin(retreatAngle);

            _npcAnimation[HIT_ANI].speed = 0.3f;//减慢以适应击退
        }
    }
    public override bool CanStartAttack()
    {
        return base.CanStartAttack();
    }
    public override void StopAttack()
    {
        base.StopAttack();
    }
}
