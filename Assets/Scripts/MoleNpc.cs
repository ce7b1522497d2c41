/*
 * Drives a mole-type NPC through four states (born, run, attack, die) on top of BaseNPC.
 * UpdateState advances timers and changes state each frame. __n7a53cc5deb60512f3dacacc7 picks the
 * animation clip and face for whatever state is current. ResetState must run only once
 * _npcAnimation and _npcView exist, because it configures clips and reads the renderer's queue.
 * TakeDamage turns scaled hit power into accumulated retreat distance and forces any living state
 * back to run.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class MoleNpc : BaseNPC
{
    public MoleNpc(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
    	List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
    	: base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
    {
        // Clip names follow the model: stem + action.
        RUN_ANI = ClipPrefix() + "Run";
        HIT_ANI = ClipPrefix() + "Hit";
        ATTACK_ANI = ClipPrefix() + "Attack";
        BORN_ANI = ClipPrefix() + "Born";
    
    }

    protected int NPC_TYPE;
    protected string RUN_ANI;
    protected string HIT_ANI;
    protected string ATTACK_ANI;
    protected string DieAnimation;
    protected string BORN_ANI;
    /// <summary>
    /// Captured in ResetState and written back to the renderer when the born phase ends.
    /// </summary>
    private int _defaultRenderQueue;
    [NonSerialized]
    protected static float FlapEyeInterval = 5f;
    /// <summary>
    /// Counts down only during the run state; once it drops below zero, the mole switches to face
    /// A2.
    /// </summary>
    protected float _flapEyeLeftTime;

    public override void ConfigureAnimations()
    {
        _npcAnimation.wrapMode = UnityEngine.WrapMode.Loop;
        string runAnimation = RUN_ANI;
        UnityEngine.AnimationState item = _npcAnimation[runAnimation];
        // For example, a max normal speed of 6 and a move speed of 4 give 1.5, which is then
        // multiplied by the slow factor.
        float speedRatio = MAX_NORMAL_MOVE_SPEED / _moveSpeed;
        float speedFactor;
        // The run clip is scaled by the move-speed ratio, and by BaseNPC.SLOW_SPEED_RATIO only while this check
        // holds, so the leg cycle keeps pace with the actual speed.
        if (__n5ced918db4058273981bf7ae())
        {
            speedFactor = BaseNPC.SLOW_SPEED_RATIO;
        }
        else
        {
            speedFactor = 1f;
        }

        item.speed = speedRatio * speedFactor;
        string hitAnimation = HIT_ANI;
        // The hit clip sits on layer 3 with additive blending and full weight, so it overlays the
        // looping run cycle instead of replacing it.
        _npcAnimation[hitAnimation].layer = 3;
        _npcAnimation[HIT_ANI].blendMode = UnityEngine.AnimationBlendMode.Additive;
        _npcAnimation[HIT_ANI].weight = 1f;
        _npcAnimation[HIT_ANI].wrapMode = UnityEngine.WrapMode.Once;
        _npcAnimation[HIT_ANI].speed = 1f;
        _npcAnimation[DieAnimation].speed = 1.2f;
        // ClampForever holds the last frame of the die and born clips after they finish.
        _npcAnimation[DieAnimation].wrapMode = UnityEngine.WrapMode.ClampForever;
        _npcAnimation[BORN_ANI].wrapMode = UnityEngine.WrapMode.ClampForever;
    }

    protected override void ResetState(bool skipBorn)
    {
        _speedX = 0;
        _speedZ = 0;
        ConfigureAnimations();
        _attackTimeLeft = 0;
        _inCurrentAttack = false;
        // Reads the first material of the first Renderer found under the view.
        _defaultRenderQueue = ((UnityEngine.Renderer)_npcView.GetComponentInChildren(typeof(UnityEngine.Renderer))).materials[0].renderQueue;
        _retreatDistanceX = 0;
        _retreatDistanceZ = 0;
        if (!skipBorn)
        {
            _currentState = BORN_STATE;
            // The born timer starts at exactly the table value, which UpdateState compares against
            // to detect its first frame.
            _currentStateTimeLeft = STATE_TIME_INTERVAL[BORN_STATE];
            PlayBornEffect();
        }
        else
        {
            _currentState = RUN_STATE;
        }

        // A random start staggers blinking across moles spawned together.
        _flapEyeLeftTime = UnityEngine.Random.value * FlapEyeInterval;
    }

    protected override void __n7a53cc5deb60512f3dacacc7()
    {
        int currentState = _currentState;
        if (currentState == BORN_STATE)
        {
            string bornAnimation = BORN_ANI;
            _npcAnimation.CrossFade(bornAnimation);
            return;
        }

        if (currentState == RUN_STATE)
        {
            string runAnimation = RUN_ANI;
            _npcAnimation.CrossFade(runAnimation);
            // The timer only counts down while it is non-negative, then gets redrawn below.
            if (_flapEyeLeftTime >= 0)
            {
                _flapEyeLeftTime -= UnityEngine.Time.deltaTime;
            }

            if (_onHit)
            {
                _npcAnimation.Play(HIT_ANI);
                // Runs on every frame that _onHit holds, so the hit clip and face A3 are reapplied
                // each frame.
                int type = CharacterFaceData.FaceOptionA3;
                _faceMgr.SwitchFace(type);
            }

            // This check comes after the hit branch, so a blink that falls on a hit frame leaves
            // face A2 showing.
            if (_flapEyeLeftTime < 0)
            {
                _flapEyeLeftTime = UnityEngine.Random.value * FlapEyeInterval;
                int type2 = CharacterFaceData.FaceOptionA2;
                _faceMgr.SwitchFace(type2);
            }

            return;
        }

        if (currentState == ATTACK_STATE)
        {
            string attackAnimation = ATTACK_ANI;
            // A short 0.1-second crossfade makes the attack start almost at once.
            _npcAnimation.CrossFade(attackAnimation, 0.1f);
            return;
        }

        if (currentState == DIE_STATE)
        {
            if (!__n07589b8f4ca8f3637634d614())
            {
                _npcAnimation.Play(DieAnimation);
                int type3 = CharacterFaceData.FaceOptionA4;
                _faceMgr.SwitchFace(type3);
            }

            return;
        }

        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }

    protected override void UpdateState()
    {
        int currentState = _currentState;
        if (currentState == BORN_STATE)
        {
            // Exact float equality works because nothing has been subtracted yet on the first born
            // frame, so the sound plays once.
            if (_currentStateTimeLeft == STATE_TIME_INTERVAL[BORN_STATE])
            {
                __n39cc92c170c478c2de707cba(BORN_SOUND_INDEX);
            }

            _currentStateTimeLeft -= UnityEngine.Time.deltaTime;
            // The frame on which the timer runs out only restores the queue and switches state;
            // movement starts on the next frame.
            if (_currentStateTimeLeft <= 0f)
            {
                ((UnityEngine.Renderer)_npcView.GetComponentInChildren(typeof(UnityEngine.Renderer))).materials[0]
                    .renderQueue = _defaultRenderQueue;
                _currentState = RUN_STATE;
            }

            return;
        }

        if (currentState == RUN_STATE)
        {
            // Retreat is applied before movement. An attack can start only when neither
            // __ne46547bc05b1d4fd1cba7bae nor __n94190f0fcbf8b25e62422658 holds.
            UpdateRetreat();
            MoveTowardTarget();
            if (!__ne46547bc05b1d4fd1cba7bae())
            {
                if (!__n94190f0fcbf8b25e62422658())
                {
                    if (CanStartAttack())
                    {
                        _currentState = ATTACK_STATE;
                        _currentStateTimeLeft = STATE_TIME_INTERVAL[ATTACK_STATE];
                    }
                }
            }

            return;
        }

        if (currentState == ATTACK_STATE)
        {
            AttackUpdate();
            return;
        }

        if (currentState == DIE_STATE)
        {
            UpdateDie();
            _currentStateTimeLeft -= UnityEngine.Time.deltaTime;
            // The IsFlashing check keeps the flasher from restarting every frame once the timer
            // falls to the threshold.
            if (_currentStateTimeLeft <= NPCData.ShadowTotalBlur && !_dieFlasher.IsFlashing())
            {
                _dieFlasher.Start(NPCData.ShadowSampleCount);
            }

            return;
        }

        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }

    protected virtual void MoveTowardTarget()
    {
        if (__n86cf384458ee22739ac999ee())
        {
            return;
        }

        // The default target is the mole's own position. Later checks override earlier ones, so
        // the sheep offset beats the blind offset, and both beat the attack target or player.
        UnityEngine.Vector3 targetPosition = _npcTransform.position;
        if (__n38b8bc5c86db41a80615b2f4())
        {
            targetPosition = _attackTarget.GetPosition();
        }
        else if (__n653b3bb3e18ef84d5b1e8ff9())
        {
            targetPosition = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
        }

        if (__n94190f0fcbf8b25e62422658())
        {
            targetPosition = _npcTransform.position + _sheepPosition;
        }
        else if (__ne46547bc05b1d4fd1cba7bae())
        {
            targetPosition = _npcTransform.position + _blindPosition;
        }

        CollisionManager.MoveNpcTowards(this, targetPosition);
    }

    protected override void ApplyHit(bool useHitPos, float hitPosDegree, int otherPowerSkillId,
        int hitEffectSkillId, int attackId, int hitAniType, int playerSkillId, BasicPlayer atker)
    {
        // Hits on a mole with empty HP are ignored entirely.
        if (_HP.IsEmpty())
        {
            return;
        }

        base.ApplyHit(useHitPos, hitPosDegree, otherPowerSkillId, hitEffectSkillId, attackId,
            hitAniType, playerSkillId, atker);
        // Restores normal hit-clip speed after the base handling, undoing the 0.3 set by
        // TakeDamage.
        _npcAnimation[HIT_ANI].speed = 1f;
    }

    public override void TakeDamage(int hitPower, float radians)
    {
        if (_HP.IsEmpty())
        {
            return;
        }

        // The product is truncated to an int. For example, power 10 times a combined factor of
        // 0.45 gives 4.5, which becomes 4.
        hitPower = (int)(hitPower * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO * NPC_70_Data.Seed7 *
                                     NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(),
                                         __n5ed9f33e4b004682e03bed14())));
        // In the die state the scaled power is computed but unused. Born and attack states are cut
        // short back to run.
        if (_currentState != DIE_STATE)
        {
            _currentState = RUN_STATE;
            if (_inCurrentAttack)
            {
                _inCurrentAttack = false;
                StopAttack();
            }

            // Retreat is added as a polar vector: radians 0 puts all of it on X, and π/2 puts all
            // of it on Z.
            _retreatDistanceX += hitPower * UnityEngine.Mathf.Cos(radians);
            _retreatDistanceZ += hitPower * UnityEngine.Mathf.Sin(radians);
            _npcAnimation[HIT_ANI].speed = 0.3f;
        }
    }

    public override bool CanStartAttack()
    {
        return base.CanStartAttack();
    }

    /// <summary>
    /// TakeDamage calls this only after clearing _inCurrentAttack.
    /// </summary>
    public override void StopAttack()
    {
        base.StopAttack();
    }
}
