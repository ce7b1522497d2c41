/*
 * Drives a car-shaped NPC toward its target with the legacy Animation component instead of an
 * Animator. ResetState sets up the clips, picks birth or run and seeds the blink timer. On each
 * frame UpdateState moves the state machine along: birth counts down into run, run applies retreat
 * and movement and can switch to attack, and death counts down toward the fade.
 * __n7a53cc5deb60512f3dacacc7 picks the clip and face for the current state. TakeDamage scales
 * knockback down, adds it to the retreat distances and forces the run state, which is where
 * UpdateRetreat is called.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class RunnerCarNpc : BaseNPC
{
    public RunnerCarNpc(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
    	List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
    	: base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
    {
        // Clip names follow the model: stem + action.
        RUN_ANI = ClipPrefix() + "Run";
        HIT_ANI = ClipPrefix() + "Hit";
        ATTACK_ANI = ClipPrefix() + "Attack";
        DIE_ANI = ClipPrefix() + "Die";
        BORN_ANI = ClipPrefix() + "Born";
    
    }

    protected int NPC_TYPE;
    
    protected string RUN_ANI;
    
    protected string HIT_ANI;
    
    protected string ATTACK_ANI;
    
    protected string DIE_ANI;
    
    protected string BORN_ANI;

    /// <summary>
    /// Render queue of the first material on the first child Renderer, read in ResetState and
    /// written back when birth ends, so the material leaves birth on the queue it had at reset.
    /// </summary>
    private int _defaultRenderQueue;

    /// <summary>
    /// Seconds until the next blink face; it counts down only in the run state.
    /// </summary>
    protected float _flapEyeLeftTime;

    [NonSerialized]
    protected static float FlapEyeInterval = 5f;
    
    /// <summary>
    /// Playback speed of the run clip is the max speed over the move speed, so a max of 4 with
    /// _moveSpeed 5 gives 0.8x, scaled again by SLOW_SPEED_RATIO when the check at this call holds.
    /// </summary>
    public override void ConfigureAnimations () {
        // Loop is the default for clips not set below, which includes the attack clip.
        _npcAnimation.wrapMode = WrapMode.Loop;
        _npcAnimation[RUN_ANI].speed = MAX_NORMAL_MOVE_SPEED / _moveSpeed * (!__n5ced918db4058273981bf7ae() ? 1 : SLOW_SPEED_RATIO);
        // The hit clip plays once on layer 3 with additive blending, so it overlays the run clip
        // rather than replacing it.
        _npcAnimation[HIT_ANI].layer = 3;
        _npcAnimation[HIT_ANI].blendMode = AnimationBlendMode.Additive;
        _npcAnimation[HIT_ANI].weight = 1f;
        _npcAnimation[HIT_ANI].wrapMode = WrapMode.Once;
        _npcAnimation[HIT_ANI].speed = 1f;
        // ClampForever holds the last frame, so the death and birth clips stay on their final pose
        // instead of looping.
        _npcAnimation[DIE_ANI].speed = 1.2f;
        _npcAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
        _npcAnimation[BORN_ANI].wrapMode = WrapMode.ClampForever;
    }
    
    protected override void  ResetState (bool a) {
        _speedX = 0;
        _speedZ = 0;
        // Called on every reset, so hit and run speeds changed at runtime go back to their set
        // values.
        ConfigureAnimations ();
        _attackTimeLeft = 0;
        _inCurrentAttack = false;
        // Throws if the view has no child Renderer.
        _defaultRenderQueue = ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue;
        _retreatDistanceX = 0;
        _retreatDistanceZ = 0;
        
        // When a is true the runner skips birth and starts running at once.
        if (!a) { 
            _currentState = BORN_STATE;
            _currentStateTimeLeft = STATE_TIME_INTERVAL[BORN_STATE];
            PlayBornEffect ();
        }
        else {
         _currentState = RUN_STATE;
        }
          // A random first delay keeps runners that spawn together from blinking in step.
          _flapEyeLeftTime = UnityEngine.Random.value * FlapEyeInterval;
    }
    
    /// <summary>
    /// Picks the clip for the current state on every frame; repeating CrossFade on a clip that is
    /// already playing keeps it running, and any unknown state throws.
    /// </summary>
    protected override void  __n7a53cc5deb60512f3dacacc7 () {
        int v = _currentState;
        if (v == BORN_STATE) {
            _npcAnimation.CrossFade(BORN_ANI);
        }
        else if (v == RUN_STATE) {
            _npcAnimation.CrossFade(RUN_ANI);
            if (_flapEyeLeftTime >= 0) {
                _flapEyeLeftTime -= Time.deltaTime;
            }
            if (_onHit) {
                // While _onHit holds, the additive hit clip on layer 3 is played over the run
                // cross-fade.
                bool u = _npcAnimation.Play(HIT_ANI);
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
            }
            if (_flapEyeLeftTime < 0) {
                _flapEyeLeftTime = UnityEngine.Random.value * FlapEyeInterval;
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
            }
        }
        else if (v == ATTACK_STATE) {
            // A 0.1 s fade makes the switch into the attack clip quicker than the default
            // cross-fade.
            _npcAnimation.CrossFade(ATTACK_ANI, 0.1f);
        }
        else if (v == DIE_STATE) {
            // The death clip and face are applied only while this check is false.
            if (!__n07589b8f4ca8f3637634d614()) {
                _npcAnimation.Play(DIE_ANI);
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
            }
        }
        else {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }
    
    protected override void  UpdateState () {
        int p = _currentState;
        if (p == BORN_STATE) {
            // Runs on the first birth frame only, while the timer still holds its full value.
            if (_currentStateTimeLeft == STATE_TIME_INTERVAL[BORN_STATE]) {
                __n39cc92c170c478c2de707cba (BORN_SOUND_INDEX);
            }
            _currentStateTimeLeft -= Time.deltaTime;
            if (_currentStateTimeLeft <= 0) {
                ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue = _defaultRenderQueue;
                _currentState = RUN_STATE;
            }
        }
        else if (p == RUN_STATE) {
            // Retreat is applied before Move, so knockback moves the runner before it steps toward
            // its target.
            UpdateRetreat ();
            Move ();
            if (!__ne46547bc05b1d4fd1cba7bae()) {
                if (!__n94190f0fcbf8b25e62422658()) {
                    // The runner moves into attack only when its retreat is blocked and neither
                    // check above holds; this class defers that test to the base class.
                    if (IsRetreatBlocked()) {
                        _currentState = ATTACK_STATE;
                        _currentStateTimeLeft = STATE_TIME_INTERVAL[ATTACK_STATE];
                    }
                }
            }
        }
        else if (p == ATTACK_STATE) {
            // The attack state has no timed exit here; it only calls TryAttack.
            TryAttack ();
        }
        else if (p == DIE_STATE) {
            UpdateDie ();
            _currentStateTimeLeft -= Time.deltaTime;
            if (_currentStateTimeLeft <= NPCData.ShadowTotalBlur && !_dieFlasher.IsFlashing())
            {
                _dieFlasher.Start(NPCData.ShadowSampleCount);
            }
        }
        else {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }
    
    /// <summary>
    /// With no target and no fallback, targetPos stays at the runner's own position.
    /// </summary>
    protected virtual void Move () {
        if (__n86cf384458ee22739ac999ee()) {
            return;
        }
        Vector3 targetPos = _npcTransform.position;
        // Later checks override earlier ones: the offsets at 611 and 614 win over the target and
        // over the fallback target.
        if (__n38b8bc5c86db41a80615b2f4()) {
            targetPos = _attackTarget.GetPosition();
        }
        else if (__n653b3bb3e18ef84d5b1e8ff9()) {
            targetPos = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
        }
        if (__n94190f0fcbf8b25e62422658()) {
            targetPos = _npcTransform.position + _sheepPosition;
        }
        else if (__ne46547bc05b1d4fd1cba7bae()) {
            targetPos = _npcTransform.position + _blindPosition;
        }
        // The step toward targetPos and any collision handling are left to CollisionManager.
        CollisionManager.MoveNpcTowards(this, targetPos);
    }
    
    protected override void ApplyHit (bool dizzled, float angle, int playerSkillType, int playerX, int playerZ, int playerPhysicalAttackValue, int playerMagicAttackValue, BasicPlayer player) {
        // A runner whose HP is empty ignores hits.
        if (_HP.IsEmpty()) {
            return;
        }
        base.ApplyHit (dizzled, angle, playerSkillType, playerX, playerZ, playerPhysicalAttackValue, playerMagicAttackValue, player);
        // Puts the hit clip back to normal speed after a knockback slowed it.
        _npcAnimation[HIT_ANI].speed = 1f;
    }
    
    public override void TakeDamage(int retreatValue, float retreatAngle)
    {
        if (_HP.IsEmpty())
        {
            return;
        }
        // Knockback is multiplied by every resistance factor and truncated, for example 100 with a
        // combined factor of 0.45 gives 45.
        retreatValue = (int)(retreatValue * STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO
            * NPC_170_Data.MaxShield * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), ((BaseNPC)this).__n5ed9f33e4b004682e03bed14()));
        if (_currentState != BaseNPC.DIE_STATE)
        {
             // Knockback forces the runner back into the run state, which cuts short birth or an
             // attack.
             _currentState = RUN_STATE;
                // A push during an attack clears the current retreat before the new one is added.
                if (_inCurrentAttack)
                {
                    _inCurrentAttack = false;
                    ResetRetreat();
                }
                // Slows the flinch clip to 0.3x while the runner is being knocked back.
                _npcAnimation[HIT_ANI].speed = 0.3f;
                // Pushes add up, with the angle in radians; an angle of 0 puts all of the push on
                // x and pi/2 puts it all on z.
                _retreatDistanceX += (retreatValue * Mathf.Cos(retreatAngle));
                _retreatDistanceZ += (retreatValue * Mathf.Sin(retreatAngle));
        }
    }

    public override bool IsRetreatBlocked()
    {
        return base.IsRetreatBlocked();
    }
    
    public override void ResetRetreat()
    {
        base.ResetRetreat();
    }
}
