/*
 * Drives a flying enemy that spawns, chases its target with sideways offsets, attacks on a
 * cooldown, then plays a death animation and flashes before it is removed. UpdateState runs a born
 * → run → attack → die state machine on per-frame time. __n7a53cc5deb60512f3dacacc7 reads the
 * Animator's current state and sets its parameters and the face to match. A screen-space shadow
 * and a ClashAttacker are rebuilt on each reset, revive or respawn and dropped on death, trap or
 * attach. Subclasses must override OnReset, OnDespawn and OnAnimationUpdated, because these
 * lifecycle paths call them and the base versions throw.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BaseFlyNPC : BaseNPCG
{
    /// <summary>
    /// Run-state attack cooldown, reduced by deltaTime each run frame; an attack may start only
    /// once it is below zero.
    /// </summary>
    protected float _attackCDTimeLeft;

    [NonSerialized]
    protected static float MaxFlapEyeTime=5.0f;
    
    /// <summary>
    /// Seconds left until the next eye flap. It is re-rolled in [0, MaxFlapEyeTime) on each reset
    /// and after each flap.
    /// </summary>
    protected float _flapEyeLeftTime;
    
    /// <summary>
    /// Distance from the target that the movement checks compare against, and also the smaller x
    /// offset used for the aim point.
    /// </summary>
    protected float MOVE_MIN_RADIUS;
    
    /// <summary>
    /// Larger x offset that UpdateMovement adds to or subtracts from the target position.
    /// </summary>
    protected float MOVE_MAX_RADIUS;
    
    protected float MOVE_LOWER_Z;
    
    protected float MOVE_UPPER_Z;
    
    protected ClashAttacker _clashAttacker;
    protected ShadowParticle _shadow;
    
    protected float CLASH_ATTACK_VALUE;
    
    protected float CLASH_ATTACK_CD_TIME;
    
    protected float CLASH_ATTACK_RADIUS;
    
    /// <summary>
    /// Seconds the die timer may run below zero before the NPC is removed, passed to
    /// _CheckNPCDestroyed as its threshold.
    /// </summary>
    [NonSerialized]
    protected static int DieFlashRate=4;
    
    public BaseFlyNPC(GameObject npcObj, int pSkillId, int pNeedHP, bool pHP, int pMoveSpeed, List<int> pDropItemProbList, List<int> pDropItemIdList, List<int> pDropItemLvList, List<int> pDropItemCountList, List<int> pDropFrequencyList, bool pDropCoin, bool pDropExp, int pCoinNum)
        :
        base(npcObj, pSkillId, pNeedHP, pHP, pMoveSpeed, pDropItemProbList, pDropItemIdList, pDropItemLvList, pDropItemCountList, pDropFrequencyList, pDropCoin, pDropExp, pCoinNum)
    {
        // These Z limits are only reported through GetMinZ and GetMaxZ.
        MOVE_LOWER_Z=50;
        MOVE_UPPER_Z=900;
        // Each fly-specific clip replaces the base sound at the same index. The old AudioSource's
        // GameObject is destroyed first so it is not left in the scene.
        var audioBorn=((GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.FlyNpcBornSound) as GameObject)).GetComponent(typeof(AudioSource));
        (audioBorn as AudioSource).loop=false;
        UnityEngine.Object.Destroy(_soundList[BaseNPC.BORN_SOUND_INDEX].gameObject);
        _soundList[BaseNPC.BORN_SOUND_INDEX]=audioBorn as AudioSource;
        var audioDie=((GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.FlyNpcDieSound) as GameObject)).GetComponent(typeof(AudioSource));
        (audioDie as AudioSource).loop=false;
        UnityEngine.Object.Destroy(_soundList[BaseNPC.DIE_SOUND_INDEX].gameObject);
        _soundList[BaseNPC.DIE_SOUND_INDEX]=audioDie as AudioSource;
        // The engine hum loops for the NPC's life and starts only when sound is not muted. Add
        // puts it at the end of _soundList, after the base entries.
        var audioFly=((GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.FlyNpcEngineSound) as GameObject)).GetComponent(typeof(AudioSource));
        (audioFly as AudioSource).loop=true;
        if(!AudioGeneralLogicV2.IsSoundMuted()){
            (audioFly as AudioSource).Play();
        }
        _soundList.Add(audioFly as AudioSource);
        return;
    }
    protected override void ResetState(bool pIsSummoned)
    {
        // The random start spreads out the eye flaps so NPCs spawned together do not blink in
        // sync.
        _flapEyeLeftTime=((UnityEngine.Random.value) * MaxFlapEyeTime);
        // Summoned NPCs skip the born timer and effect and enter run directly. Others wait out the
        // born interval first.
        if(!pIsSummoned)
        {
            // UpdateState plays the born sound when the timer still equals this exact value, so it
            // must be set here before the first update.
            _currentState=BORN_STATE;
            _currentStateTimeLeft=((float)(STATE_TIME_INTERVAL[BORN_STATE]));
            PlayBornEffect();
        }
        else
        {
            ((Animator)_npcAnimator).SetInteger("State", RUN_STATE);
            _currentState=RUN_STATE;
        }
        // Runs on every reset. OnReset then lets the subclass set itself up, and a new
        // ClashAttacker replaces any earlier one.
        _LoadShadow(_npcTransform.Find("Body"));
        OnReset();
        _InitClashAttacker();
        return;
    }
    private void _LoadShadow(Transform pTransform)
    {
        // The previous shadow is marked for destruction first, so repeated loads from reset,
        // revive or respawn do not leave extra shadows behind.
        if(_shadow!=null){
            _shadow.MarkForDestruction();
        }
        _shadow=((ScreenSpaceShadowManager)MonoBasicLevel.levelManager._GetScreenSpaceShadowManager())._CreateSpriteShadow(pTransform, 1f, true);
        return;
    }
    private void _UpdateShadowVisibility()
    {
        // IsOutOfBounds is false for a dead NPC, so a dying NPC that lacks a shadow gets one
        // again.
        if((IsOutOfBounds()) && (_shadow!=null)){
            _RemoveShadow();
        }else if(!(IsOutOfBounds()) && (RuntimeServices.EqualityOperator(_shadow, null))){
            _LoadShadow(_npcTransform.Find("Body"));
        }
        return;
    }
    /// <summary>Once the die time and the flash after it are over, the NPC is removed.</summary>
    protected void _CheckNPCDestroyed(float flashRate)
    {
        // Example: with flashRate 4, removal happens once the die timer reaches -4, which is four
        // seconds after it passed zero.
        if (_currentStateTimeLeft <= -flashRate)
            NPCNeedDestroyed();
        return;
    }
    private void _RemoveShadow()
    {
        if(_shadow!=null){
            _shadow.MarkForDestruction();
            _shadow=null;
        }
        return;
    }
    protected virtual void OnReset()
    {
        // Throws unless overridden. ResetState, OnRevive and OnRespawn all call it.
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }
    protected virtual void OnAnimationUpdated()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }
    protected virtual void OnDespawn()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }
    protected virtual void _InitClashAttacker()
    {
        // Reads the CLASH_ATTACK_* fields when called, so they must be set before a reset.
        _clashAttacker = new ClashAttacker(this, CLASH_ATTACK_VALUE, CLASH_ATTACK_RADIUS, CLASH_ATTACK_CD_TIME);
        return;
    }
    protected virtual void UpdateClashAttacker()
    {
        if(_clashAttacker!=null){
            _clashAttacker._Update();
        }
        return;
    }
    protected virtual void DestroyClashAttacker()
    {
        // Once this is null, UpdateClashAttacker does nothing until _InitClashAttacker runs on the
        // next reset, revive or respawn.
        _clashAttacker=null;
        return;
    }
    protected override void __n7a53cc5deb60512f3dacacc7()
    {
        // While the animation is paused, the Animator speed and parameters are left as they are.
        if(IsAnimationPaused())
        {
            return;
        }
        // Speed is reset to 1 each call; only the run animation below overrides it.
        _npcAnimator.speed=1;
        int hashCurrStateName=((Animator)_npcAnimator).GetCurrentAnimatorStateInfo(0).nameHash;
        // The born animation needs no parameter changes. Any state hash not matched by a branch
        // below throws.
        if(hashCurrStateName==Animator.StringToHash(BORN_ANI_NAME))
        {
        }
        else if(hashCurrStateName==Animator.StringToHash(RUN_ANI_NAME))
        {
            if(_currentState!=ATTACK_STATE && _currentState!=DIE_STATE)
            {
                // Animation speed scales with move speed. For example, a max normal speed of 10
                // and a move speed of 5 give 2, and this is further multiplied by SLOW_SPEED_RATIO
                // while slowed.
                _npcAnimator.speed=((float)((MAX_NORMAL_MOVE_SPEED / _moveSpeed) * ((!(IsSlowed()) ? 1 : SLOW_SPEED_RATIO))));
                _npcAnimator.SetInteger("State", BaseNPC.RUN_STATE);
            }
            if(_currentState!=DIE_STATE)
            {
                if(_onHit)
                {
                    if(_retreatHit){
                        ((Animator)_npcAnimator).SetBool("OnHitRetreat", true);
                    }else{
                        ((Animator)_npcAnimator).SetBool("OnHit", true);
                    }
                    _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
                }
                else
                {
                    ((Animator)_npcAnimator).SetBool("OnHit", false);
                    ((Animator)_npcAnimator).SetBool("OnHitRetreat", false);
                }
                // The flap timer counts down only while it is non-negative. Example: at 0.01 with
                // a deltaTime of 0.02 it becomes -0.01, and the next check rolls a new time and
                // switches to the flap face in the same call.
                if(!(_flapEyeLeftTime < 0))
                {
                    _flapEyeLeftTime -= UnityEngine.Time.deltaTime;
                }
                if(!(_flapEyeLeftTime >= 0))
                {
                    _flapEyeLeftTime=((UnityEngine.Random.value) * MaxFlapEyeTime);
                    _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
                }
            }
        }
        else if(hashCurrStateName==Animator.StringToHash(DIE_1_ANI_NAME) || hashCurrStateName==Animator.StringToHash(DIE_2_ANI_NAME))
        {
            ((Animator)_npcAnimator).SetInteger("State", -1);
            // A frozen NPC keeps its current face while the die animation plays.
            if(!(IsFrozen()))
            {
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
            }
        }
        else if(hashCurrStateName==Animator.StringToHash(ATTACK_ANI_NAME))
        {
            // Setting State back to run after an attack sends the Animator out of the attack
            // animation, unless the NPC has died.
            if(_currentState!=DIE_STATE)
            {
                ((Animator)_npcAnimator).SetInteger("State", BaseNPC.RUN_STATE);
            }
        }
        else
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        OnAnimationUpdated();
        return;
    }
    protected override void UpdateState()
    {
        int valState=_currentState;
        if(valState==BORN_STATE)
        {
            // Works only because the decrement comes after this check, so the sound plays on the
            // first born frame alone.
            if(_currentStateTimeLeft==((float)(STATE_TIME_INTERVAL[BORN_STATE])))
            {
                PlaySound(BaseNPC.BORN_SOUND_INDEX);
            }
            _currentStateTimeLeft -= UnityEngine.Time.deltaTime;
            if(!(_currentStateTimeLeft > 0))
            {
                _currentState=RUN_STATE;
                ((Animator)_npcAnimator).SetInteger("State", RUN_STATE);
            }
        }
        else if(valState==RUN_STATE)
        {
            _attackCDTimeLeft -= UnityEngine.Time.deltaTime;
            // Retreat runs before movement, and movement runs before the attack check, in each run
            // frame.
            UpdateRetreat();
            UpdateMovement();
            if(!(IsBlinded()) && !(HasSheepBuff()))
            {
                if(CanStartAttack() && !(_attackCDTimeLeft >= 0))
                {
                    _currentState=ATTACK_STATE;
                    _currentStateTimeLeft=((float)(STATE_TIME_INTERVAL[ATTACK_STATE]));
                    ((Animator)_npcAnimator).SetInteger("State", ATTACK_STATE);
                }
            }
        }
        else if(valState==ATTACK_STATE)
        {
            AttackUpdate();
            _currentStateTimeLeft -= UnityEngine.Time.deltaTime;
            if(!(_currentStateTimeLeft >= 0))
            {
                // When the attack time ends with HP empty, the state stays ATTACK.
                if(!_HP.IsEmpty())
                {
                    _currentState=RUN_STATE;
                }
            }
        }
        else if(valState==DIE_STATE)
        {
            UpdateDie();
            _currentStateTimeLeft -= UnityEngine.Time.deltaTime;
            if(!(_currentStateTimeLeft>NPCData.ShadowTotalBlur))
            {
                // The IsFlashing guard starts the flasher once rather than on every frame below
                // the threshold.
                if(!_dieFlasher.IsFlashing())
                {
                    _dieFlasher.Start(NPCData.ShadowSampleCount);
                }
            }
            _CheckNPCDestroyed(DieFlashRate);
        }
        else
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        return;
    }
    protected virtual void UpdateMovement()
    {
        // A disabled NPC also skips the shadow-visibility and clash-attacker updates at the end of
        // this method.
        if(IsDisabled())
        {
            return;
        }
        Vector3 posTarget=_npcTransform.position;
        if(HasAttackTarget())
        {
            posTarget=_attackTarget.GetPosition();
        }
        else if(IsTargetPlayer())
        {
            posTarget=MonoBasicLevel.levelManager.GetPlayer().GetPosition();
        }
        else
        {
            posTarget=MonoBasicLevel.levelManager.GetPlayer().GetPosition();
        }
        float xDiff=_npcTransform.position.x - posTarget.x;
        float zDiff=_npcTransform.position.z - posTarget.z;
        float distToTarget=UnityEngine.Mathf.Sqrt(xDiff*xDiff + zDiff*zDiff);
        Vector3 posMove=posTarget;
        // The aim point is the target pushed sideways along x. The offset depends on which side of
        // the target the NPC is on (signs of xDiff and zDiff), its current speed signs, and
        // whether it is inside MOVE_MIN_RADIUS. The first matching branch wins. Example: the NPC
        // is at or above the target in z and at or left of it in x, with both speeds non-negative,
        // so it aims at target.x + MOVE_MAX_RADIUS. If no branch matches, it heads for the target
        // itself.
        if((zDiff >= 0 && xDiff <= 0 && _speedX>=0 && _speedZ>=0) || (zDiff >= 0 && xDiff >= 0 && ((_speedX >=0 && _speedZ >=0 && distToTarget <= MOVE_MIN_RADIUS) || distToTarget >= MOVE_MIN_RADIUS)))
        {
            posMove.x += MOVE_MAX_RADIUS;
        }
        else if((zDiff <= 0 && xDiff >= 0 && _speedX<=0 && _speedZ<=0) || (zDiff <= 0 && xDiff <= 0 && ((_speedX <=0 && _speedZ <=0 && distToTarget <= MOVE_MIN_RADIUS) || distToTarget >= MOVE_MIN_RADIUS)))
        {
            posMove.x -= MOVE_MAX_RADIUS;
        }
        else if((zDiff >=0 && xDiff >=0 && _speedX>=0 && _speedZ<=0) || (zDiff >= 0 && xDiff <=0 && ((_speedX>=0 && _speedZ>=0 && distToTarget <= MOVE_MIN_RADIUS) || distToTarget >= MOVE_MIN_RADIUS)))
        {
            posMove.x += MOVE_MIN_RADIUS;
            
        }
        else if((zDiff <=0 && xDiff <=0 && _speedX<=0 && _speedZ>=0) || (zDiff <= 0 && xDiff >=0 && ((_speedX<=0 && _speedZ>=0 && distToTarget <= MOVE_MIN_RADIUS) || distToTarget >= MOVE_MIN_RADIUS)))
        {
            posMove.x -= MOVE_MIN_RADIUS;
        }
        if(HasSheepBuff())
        {
            // A sheep-buffed NPC drifts by _sheepPosition from where it is. That move skips
            // separation and the ground-block rollback below.
            posMove=_npcTransform.position + _sheepPosition;
            CollisionManager.MoveNpcTowards(this, posMove);
        }
        else
        {
            if(IsBlinded())
            {
                posMove=_npcTransform.position + _blindPosition;
            }
            Vector3 valOldPos=_npcTransform.position;
            // The move is applied first and then checked. If it ends touching a ground block
            // within CollisionManager.HeightCheck, the position is restored, so the NPC stays
            // still this frame instead.
            CollisionManager.MoveNpcWithSeparation(this, posMove);
            var valHitBlock=CollisionManager.FindFirstHit(this, new int[]{EntityData.GROUND_BLOCK_TAG_ID}, CollisionManager.HeightCheck);
            if(!RuntimeServices.EqualityOperator(valHitBlock, null))
            {
                _npcTransform.position=valOldPos;
            }
            // The NPC is mirrored by setting scale x from scale z, negated when the target is to
            // its right. x becomes -z on the left of the target and z on the right, so the size
            // stays the same and only the facing changes. Equal x leaves the scale as it is.
            if(_npcTransform.position.x < posTarget.x)
            {
                if(_npcTransform.localScale.x > 0)
                {
                    float valScaleX=((float)(((float)(0-_npcTransform.localScale.z))));
                    Vector3 localScale5=_npcTransform.localScale;
                    Vector3 valVec=localScale5;
                    float valFloat=valScaleX;
                    valVec.x=valFloat;
                    Vector3 localScale6=valVec;
                    _npcTransform.localScale= localScale6;
                }
            }
            else if(_npcTransform.position.x > posTarget.x)
            {
                if(_npcTransform.localScale.x < 0)
                {
                    float valScaleX=((float)(((float)(_npcTransform.localScale.z))));
                    Vector3 localScale5=_npcTransform.localScale;
                    Vector3 valVec=localScale5;
                    float valFloat=valScaleX;
                    valVec.x=valFloat;
                    Vector3 localScale6=valVec;
                    _npcTransform.localScale = localScale6;
                }
            }
        }
        _UpdateShadowVisibility();
        UpdateClashAttacker();
        return;
    }
    protected override void HandleDeath(bool pByChar, bool pRetreat)
    {
        base.HandleDeath(pByChar, pRetreat);
        if(!(IsFrozen()))
        {
            // Random.value is in [0, 1]. A roll at or above 0.55 picks the first derived die
            // state, and a lower roll picks the second. Example: 0.7 gives the first and 0.3 the
            // second. _notDieDramatically always forces the second.
            int valState=0;
            float valRandVal = UnityEngine.Random.value;
            if(valRandVal >= 0.55f)
            {
                valState=BaseNPCG.FirstDerivedState;
            }
            else
            {
                valState=BaseNPCG.SecondDerivedState;
            }
            if(_notDieDramatically)
            {
                valState=BaseNPCG.SecondDerivedState;
            }
            _npcAnimator.SetInteger("State", valState);
        }
        // OnDespawn and clearing the clash attacker also run when the NPC is frozen, since only
        // the die-animation choice is skipped then.
        OnDespawn();
        DestroyClashAttacker();
        return;
    }
    public override void OnRevive(float pOffsetX, float pOffsetY)
    {
        base.OnRevive(pOffsetX, pOffsetY);
        _LoadShadow(_npcTransform.Find("Body"));
        OnReset();
        _InitClashAttacker();
        return;
    }
    public override void OnTrapped(Transform pPortal)
    {
        base.OnTrapped(pPortal);
        OnDespawn();
        DestroyClashAttacker();
        return;
    }
    public override void OnAttachedTo(Transform pPortal)
    {
        base.OnAttachedTo(pPortal);
        // The shadow is attached to the portal transform rather than to the NPC's Body.
        _LoadShadow(pPortal);
        OnDespawn();
        DestroyClashAttacker();
        return;
    }
    public override void OnRespawn()
    {
        base.OnRespawn();
        OnReset();
        _InitClashAttacker();
        _LoadShadow(_npcTransform.Find("Body"));
        return;
    }
    public override void SetAttackTarget(Combat.IHitInfoProvider pAttackable)
    {
        // During an attack only the target field is replaced, and the base handling is skipped.
        if(_currentState!=ATTACK_STATE)
        {
            base.SetAttackTarget(pAttackable);
        }
        else
        {
            _attackTarget=pAttackable;
        }
        return;
    }
    public override bool CanStartAttack()
    {
        // An NPC outside the Z band cannot start an attack, whatever the base checks decide.
        if(IsOutOfBounds())
        {
            return false;
        }
        return base.CanStartAttack();
    }
    protected virtual bool IsOutOfBounds()
    {
        // True only while alive and more than 30 units below the row's min Z or more than 40 above
        // its max Z. For a row spanning 100 to 500, Z of 69 or 541 counts as out of bounds.
        return IsAlive() && (((_npcTransform.position.z < ((float)(MonoBasicLevel.levelManager.GetLowerZ()-30))) || ((_npcTransform.position.z > ((float)(MonoBasicLevel.levelManager.GetUpperZ()+40))))));
    }
    public override float GetMaxZ()
    {
        // Returns the band set in the constructor (900 for the upper limit, 50 for the lower), not
        // the level's Z limits that IsOutOfBounds uses.
        return MOVE_UPPER_Z;
    }
    public override float GetMinZ()
    {
        return MOVE_LOWER_Z;
    }
}
