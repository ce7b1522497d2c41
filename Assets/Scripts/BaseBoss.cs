/*
 * Boss enemy built on BaseNPC that replaces the per-NPC update with its own four-state machine
 * (Idle, Move, Dying, Attack), driven by an Animator and a BaseBossAI. Each frame,
 * UpdateAnimationState freezes or resumes the animator and sounds, runs base movement, lets the AI
 * act, then advances the current state, HP bar and buffs. The AI or subclasses steer the boss
 * through SetMoveTarget, SetBossAGMoveSpeed and TryStartAction. UpdateAttack,
 * UpdateSpecialBehavior and IsBornAnimationPlaying throw here, so a subclass has to provide them.
 * The HP bar is split into sectors: a big bar shows the whole sectors and a small bar shows the
 * current one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using Combat;

[Serializable]
public class BaseBoss : BaseNPC
{
    private Animation _npcAnimation;

    private float NORMAL_MOVE_ANIMATION_SPEED;

    private float MAX_NORMAL_MOVE_SPEED;

    private float MAX_MOVE_INTERACT_RADIUS;

    private float MIN_MOVE_INTERACT_RADIUS;

    private float MOVE_K_PUSH_FACTOR;

    private float HARDSKIN_ATK_REDUCE_RATIO;

    private float HARD_SKIN_RETREAT_RATIO;

    private int RETREAT_DISTANCE;

    private float HP_RATIO;

    private float EXP_RATIO;

    private float STRONG_RETREAT_RATIO;

    private float STRONG_SLOW_RATIO;

    private EliteManager _eliteMgr;

    private List<int> _eliteTypeList;

    private float ATTACK_RANGE_Z_RATIO;

    private float RUSH_ATTACK_RADIUS;

    private float _attackTimeLeft;

    private bool _isAttacking;

    private float ATTACK_FREEZING_TIME;

    private float NEAR_ATTACK_RADIUS;

    private float FAR_ATTACK_RADIUS;

    private float RUSH_TO_ATTACK_SPEED;

    private float ATTACK_VALUE;

    private float PLAYER_SPEED_RATIO_UNDER_ATTACK;

    [NonSerialized]
    private static int W_BORN_STATE;

    float _attackFreezeTimeLeft;

    bool _isUnderStab;

    private int _hardLevel;

    protected Animator _bossAnimator;

    /// <summary>
    /// IdleState has no initializer, so it holds the default 0. With MoveState 1, DyingState 2 and
    /// AttackState 3 below, the state numbers also serve as indices into BOSS_STATE_TIME_INTERVAL
    /// for Idle and Dying.
    /// </summary>
    [NonSerialized]
    public static int IdleState;

    /// <summary>
    /// Per-state durations in seconds, indexed by state number; they stand in for the base
    /// STATE_TIME_INTERVAL, which the constructor sets to null.
    /// </summary>
    protected float[] BOSS_STATE_TIME_INTERVAL;

    protected BaseBossAI _bossAI;

    /// <summary>
    /// Id of the action started by TryStartAction; it is reset to NoActionId whenever the boss
    /// returns to Move.
    /// </summary>
    protected int _currentActionID;

    /// <summary>
    /// Also left at the default 0, meaning no action is running.
    /// </summary>
    [NonSerialized]
    protected static int NoActionId;

    /// <summary>
    /// The destination and speed (next field) are set by SetMoveTarget and SetBossAGMoveSpeed and
    /// read by MoveTowardTarget on every Move frame.
    /// </summary>
    protected Vector3 _bossMoveTargetPosition;

    protected float _bossMoveSpeed;

    protected Mesh _smallHPBarInner;

    /// <summary>
    /// UV x values at the small bar's empty and full ends, read once in CreateHPBar before any
    /// update rewrites the mesh.
    /// </summary>
    protected float _smallHPBarInnerUVXMAX;

    protected float _smallHPBarInnerUVXMIN;

    /// <summary>
    /// Number of equal HP sectors used by UpdateHPBar to split the ratio into whole sectors and a
    /// remainder.
    /// </summary>
    protected int _HPSectorNum;

    public BaseBoss(GameObject gameObj, int posidx, int randseed, bool original_speed, int original_hp, List<int> init_item_types, List<int> init_item_nums, List<int> init_item_ratios, List<int> final_item_types, List<int> final_item_ratios, bool final_item_exist, bool vertical_move, int enamy_speed, int hardLevel)
        : base(gameObj, posidx, randseed, original_speed, original_hp, init_item_types, init_item_nums, init_item_ratios, final_item_types, final_item_ratios, final_item_exist, vertical_move, enamy_speed)
    {
        // Idle lasts 0.9 s before the boss starts moving; Dying lasts 3.4 s before IsReadyToRemove
        // turns true.
        BOSS_STATE_TIME_INTERVAL = new float[] { 0.9f, 0.0f, 3.4f };
        _hardLevel = hardLevel;
        // All animation changes below go through this animator's integer "State" parameter.
        _bossAnimator = (Animator)_npcView.GetComponent(typeof(Animator));
        ApplyLayerWeights();
        _bossAnimator.SetInteger("State", IdleState);
        STATE_TIME_INTERVAL = null;
        _currentActionID = NoActionId;
    }

    [NonSerialized]
    private static int W_RUN_STATE = 1;

    [NonSerialized]
    private static int W_DIE_STATE = 2;

    [NonSerialized]
    private static int W_RUSH_STATE = 3;

    [NonSerialized]
    public static int MoveState = 1;

    [NonSerialized]
    public static int DyingState = 2;

    [NonSerialized]
    public static int AttackState = 3;

    public override void UpdateAnimationState()
    {
        // The first call only sets the flag. From the second call on, a zero scale left by
        // PrepareBoss is restored to the original size unless the boss is frozen or a sheep.
        if (!_firstUpdate)
            _firstUpdate = true;
        else if (_npcTransform.localScale == Vector3.zero)
            if (!IsColdOrSheep()) _npcTransform.localScale = Vector3.one * _originLocalScale;
        // While the level is in its action state, the animator is stopped and playing sounds are
        // paused once. The rest of the frame's update, including the state machine and HP bar, is
        // skipped.
        if (MonoBasicLevel.levelManager.IsInActionState()) {
            if (_bossAnimator.speed != 0) {
                _bossAnimator.speed = 0;
                for (int i = 0; i < _soundList.Count; i++)
                if (_soundList[i].isPlaying) _soundList[i].Pause();
            }
            return;
        }
        else {
        if (!IsStunned () && !IsColdOrSheep ()) {
            // On resuming from a freeze, layer weights are reapplied and each sound with a nonzero
            // playback time, meaning one paused midway, is played again.
            if (_bossAnimator.speed == 0) {
                _bossAnimator.speed = 1.0f;
                ApplyLayerWeights();
                for (int i = 0; i < _soundList.Count; i++)
                if (_soundList[i].time != 0) PlaySound(i);
            }
        }
        else if (_bossAnimator.speed != 0) {
            _bossAnimator.speed = 0;
            for (int i = 0; i < _soundList.Count; i++)
            if (_soundList[i].isPlaying) _soundList[i].Pause();
        }
        // Base movement runs before the AI and the state machine.
        UpdateNpcBase();
        // The state machine runs only when the boss is not teleporting, frozen, a sheep or
        // stunned. In the last three cases only the local instance applies pending knockback;
        // while teleporting, neither runs.
        if (!_inTeleport && !IsColdOrSheep () && !IsStunned ())
            UpdateStateMachine();
        else if (IsColdOrSheep () || IsStunned ())
            if (_isLocal)
                UpdateRetreat();
        UpdateSpecialBehavior();
        if (!RuntimeServices.EqualityOperator(_faceMgr, null))
            _faceMgr.UpdateFace();
        _buffManager.UpdateBuffs();
        UpdateHPBar();
        if (_bubbleFace != null)
            UpdateBubbleFacePosition();
        Flash();
        // Drops fly texts that have been destroyed. i is stepped back so the element that shifted
        // into slot i is checked too.
        for (int i = 0; i < _continuesHurtFlyText.Count; i++)
        if (_continuesHurtFlyText[i] == null) {
            _continuesHurtFlyText.RemoveAt(i);
            i--;
        }
        }
    }

    public override void PrepareBoss()
    {
        // The boss is brought to full size while the HP bar is created and parented, then hidden
        // with a zero scale until UpdateAnimationState restores it.
        _npcTransform.localScale = Vector3.one * _originLocalScale;
        _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA1);
        CreateHPBar();
        _npcTransform.localScale = Vector3.zero;
    }

    protected virtual void CreateHPBar()
    {
        // MeshFilter.mesh gives this bar its own mesh instance. uv[0].x and uv[1].x are read as
        // each bar's empty and full UV ends before UpdateHPBar rewrites uv[1].
        _HPBar = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(InLevelUIData.BossHpBarPath)) as GameObject;
        _HPBarInner = ((MeshFilter)((Component)_HPBar.transform.Find("BigHPBarInner")).GetComponent(typeof(MeshFilter))).mesh;
        _HPBarInnerUVXMIN = _HPBarInner.uv[0].x;
        _HPBarInnerUVXMAX = _HPBarInner.uv[1].x;
        _smallHPBarInner = ((MeshFilter)((Component)_HPBar.transform.Find("SmallHPBarInner")).GetComponent(typeof(MeshFilter))).mesh;
        _smallHPBarInnerUVXMIN = _smallHPBarInner.uv[0].x;
        _smallHPBarInnerUVXMAX = _smallHPBarInner.uv[1].x;
        // Parented to the boss so it follows it, and placed 300 units above the boss's position.
        _HPBar.transform.parent = _npcTransform;
        _HPBar.transform.position = _npcTransform.position + new Vector3(0, 300, 0);
    }

    protected override void UpdateHPBar()
    {
        _hitFlasher.Update();
        _dieFlasher.Update();
        if (!_HP.IsEmpty()) {
            // Splits the HP ratio into whole sectors and a remainder. For example, ratio 0.55 with
            // 4 sectors gives 2.2, so hpSector is 2, hpSectorRest is about 0.2 and HPSectorRatio
            // is 2/3.
            int hpSector = (int)(GetHpRatio() * _HPSectorNum);
            float hpSectorRest = GetHpRatio() * _HPSectorNum - hpSector;
            float HPSectorRatio = ((float)hpSector + 0.0f) / (_HPSectorNum - 1);
            // On an exact boundary, such as ratio 0.5 with 4 sectors, the remainder is 0. The
            // small bar is then drawn full (1) rather than empty, as long as any HP is left.
            if (hpSectorRest == 0) {
                if (GetHpRatio() != 0)
                    hpSectorRest = 1.0f;
            }
            Vector3[] tempVerticesArray = _HPBarInner.vertices;
            // The moving edge's x runs from +W/2 at ratio 0 to -W/2 at ratio 1. Vertex 1 always
            // moves, plus vertex 3 in the small remote-bar mode or vertex 2 otherwise. Mesh arrays
            // come back as copies, so they are edited and then assigned back.
            tempVerticesArray[1].x = -HPSectorRatio * BaseNPC.HP_BAR_WIDTH + BaseNPC.HP_BAR_WIDTH / 2;
            if (GlobalVars.RemoteHpBarMode == GlobalVars.HpBarModeSmall)
                tempVerticesArray[3].x = -HPSectorRatio * BaseNPC.HP_BAR_WIDTH + BaseNPC.HP_BAR_WIDTH / 2;
            else
                tempVerticesArray[2].x = -HPSectorRatio * BaseNPC.HP_BAR_WIDTH + BaseNPC.HP_BAR_WIDTH / 2;
            _HPBarInner.vertices = tempVerticesArray;
            Vector2[] tempUVArray = _HPBarInner.uv;
            // UV x is interpolated the same way between the ends captured in CreateHPBar, so the
            // texture is cropped along with the edge rather than squeezed.
            tempUVArray[1].x = _HPBarInnerUVXMIN + (_HPBarInnerUVXMAX - _HPBarInnerUVXMIN) * HPSectorRatio;
            if (GlobalVars.RemoteHpBarMode == GlobalVars.HpBarModeSmall)
                tempUVArray[3].x = _HPBarInnerUVXMIN + (_HPBarInnerUVXMAX - _HPBarInnerUVXMIN) * HPSectorRatio;
            else
                tempUVArray[2].x = _HPBarInnerUVXMIN + (_HPBarInnerUVXMAX - _HPBarInnerUVXMIN) * HPSectorRatio;
            _HPBarInner.uv = tempUVArray;

            // The small bar gets the same edge and UV mapping, driven by the current sector's
            // remainder.
            Vector3[] tempSmallHPBarInnerVerticesArray = _smallHPBarInner.vertices;
            tempSmallHPBarInnerVerticesArray[1].x = -hpSectorRest * BaseNPC.HP_BAR_WIDTH + BaseNPC.HP_BAR_WIDTH / 2;
            if (GlobalVars.RemoteHpBarMode == GlobalVars.HpBarModeSmall)
                tempSmallHPBarInnerVerticesArray[3].x = -hpSectorRest * BaseNPC.HP_BAR_WIDTH + BaseNPC.HP_BAR_WIDTH / 2;
            else
                tempSmallHPBarInnerVerticesArray[2].x = -hpSectorRest * BaseNPC.HP_BAR_WIDTH + BaseNPC.HP_BAR_WIDTH / 2;
            _smallHPBarInner.vertices = tempSmallHPBarInnerVerticesArray;
            Vector2[] tempSmallHPBarinnerUVArray = _smallHPBarInner.uv;
            tempSmallHPBarinnerUVArray[1].x = _smallHPBarInnerUVXMIN + (_smallHPBarInnerUVXMAX - _smallHPBarInnerUVXMIN) * hpSectorRest;
            if (GlobalVars.RemoteHpBarMode == GlobalVars.HpBarModeSmall)
                tempSmallHPBarinnerUVArray[3].x = _smallHPBarInnerUVXMIN + (_smallHPBarInnerUVXMAX - _smallHPBarInnerUVXMIN) * hpSectorRest;
            else
                tempSmallHPBarinnerUVArray[2].x = _smallHPBarInnerUVXMIN + (_smallHPBarInnerUVXMAX - _smallHPBarInnerUVXMIN) * hpSectorRest;
            _smallHPBarInner.uv = tempSmallHPBarinnerUVArray;
            {
                // Because the bar is a child of the boss, a flipped boss (negative x scale) would
                // mirror it. A matching sign on the bar's x scale cancels that, with the magnitude
                // taken from z. A zero boss scale leaves the bar as it is.
                if (_npcTransform.localScale.x < 0) {
                    if (_HPBar != null) {
                        Vector3 barScale = _HPBar.transform.localScale;
                        barScale.x = -barScale.z;
                        _HPBar.transform.localScale = barScale;
                    }
                }
                else {
                    if (_npcTransform.localScale.x > 0) {
                        if (_HPBar != null) {
                            Vector3 barScale = _HPBar.transform.localScale;
                            barScale.x = barScale.z;
                            _HPBar.transform.localScale = barScale;
                        }
                    }
                }
            }
        }
    }

    public override bool IsBornAnimationPlaying()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public override int GetCreateCollisionRadius()
    {
        return CREATE_COLLISION_RADIUS;
    }

    public override int GetShootingCollisionRadius()
    {
        return SHOOTING_COLLISION_RADIUS;
    }

    public override int GetKillExp()
    {
        return KILL_NPC_EXP;
    }

    public override void TakeDamage(int retreatDistance, float retreatAngle)
    {
        if (_HP.IsEmpty())
            return;
        // Knockback is scaled by the retreat resistance for this design level and NPC type, then
        // truncated; for example, 50 × 0.33 = 16.5 becomes 16.
        retreatDistance = (int)(retreatDistance * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), GetNpcType()));
        // Knockback accumulates only in Move, where UpdateStateMachine calls UpdateRetreat; it is
        // dropped in Idle, Attack and Dying. The angle is in radians.
        if (_currentState == MoveState) {
            _retreatDistanceX += retreatDistance * Mathf.Cos(retreatAngle);
            _retreatDistanceZ += retreatDistance * Mathf.Sin(retreatAngle);
        }
    }

    protected override void HandleDeath(bool killedByPlayer, bool expFlag)
    {
        _onHit = false;
        // A frozen or sheep boss keeps its stopped animator and current face, and gets the frozen
        // death effect below.
        if (!IsColdOrSheep ()) {
            _bossAnimator.SetInteger("State", DyingState);
            _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
        }
        _currentState = DyingState;
        // Dying lasts BOSS_STATE_TIME_INTERVAL[2], 3.4 s, which UpdateStateMachine counts down
        // until IsReadyToRemove holds.
        _currentStateTimeLeft = BOSS_STATE_TIME_INTERVAL[DyingState];
        UnityEngine.Object.Destroy(_HPBar);
        PlaySound(BaseNPC.DIE_SOUND_INDEX);
        DropItems(killedByPlayer);
        if (IsColdOrSheep ())
            PlayFrozenDeath();
        else {
            PlayDeathEffect();
            ShowKillReward(killedByPlayer);
        }
        ReportDeath();
        MonoBasicLevel.levelManager.GetLevelScorer().AddLocalKill(GetKillExp(), expFlag);
    }

    protected virtual void UpdateSpecialBehavior()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    protected virtual void ApplyLayerWeights()
    {
        // Layer 1 is set to full weight only when it exists. This is called from the constructor
        // and whenever the animator resumes.
        if (_bossAnimator.layerCount >= 2)
            _bossAnimator.SetLayerWeight(1, 1f);
    }

    protected virtual void UpdateStateMachine()
    {
        // The AI acts first and the state is read afterwards, so a change the AI makes, such as
        // through TryStartAction, is handled in this same frame.
        _bossAI.UpdateByState();
        int cacheCurrentState = _currentState;
        if (cacheCurrentState == IdleState)
        {
            _currentStateTimeLeft -= Time.deltaTime;
            if (_currentStateTimeLeft <= 0)
            {
                _currentState = MoveState;
                _bossAnimator.SetInteger("State", MoveState);
            }
        }
        else
        {
            // Move applies pending knockback first, then steps toward the target.
            if (cacheCurrentState == MoveState)
            {
                UpdateRetreat();
                MoveTowardTarget();
            }
            else
            {
                if (cacheCurrentState == DyingState)
                {
                    UpdateDie();
                    _currentStateTimeLeft -= Time.deltaTime;
                    // Once the time left falls to NPCData.ShadowTotalBlur, the die flasher is
                    // started, and only if it is not already flashing.
                    if (_currentStateTimeLeft <= (NPCData.ShadowTotalBlur))
                        if (!_dieFlasher.IsFlashing())
                        _dieFlasher.Start(NPCData.ShadowSampleCount);
                }
                else
                {
                    if (cacheCurrentState == AttackState)
                    {
                        // The subclass's UpdateAttack runs until the time given to TryStartAction
                        // runs out; the boss then returns to Move with no action.
                        UpdateAttack();
                        _currentStateTimeLeft -= Time.deltaTime;
                        if (_currentStateTimeLeft <= 0)
                        {
                            _currentState = MoveState;
                            _currentActionID = NoActionId;
                        }
                    }
                    else
                        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
                }
            }
        }
    }

    public override bool IsReadyToRemove()
    {
        // The boss is removable once flagged for destruction or once the dying timer reaches 0.
        return _toBeDestroyed || (_currentState == DyingState && _currentStateTimeLeft <= 0);
    }

    public override bool IsBusy()
    {
        // The boss counts as busy only in Move or Attack, and TryStartAction relies on this to
        // refuse idle or dying bosses.
        return (_currentState == DyingState || _currentState == IdleState) ? false : true;
    }

    protected override void UpdateDie()
    {
        // Elapsed dying time is the total minus the time left, e.g. 3.4 - 3.0 = 0.4 s. For the
        // first NPCData.ColliderRadiusScale seconds, the body keeps sliding along x at its last
        // _speedX.
        if (BOSS_STATE_TIME_INTERVAL[DyingState] - _currentStateTimeLeft <= NPCData.ColliderRadiusScale)
        {
            float tempFloatX = _npcTransform.position.x + _speedX * Time.deltaTime;
            Vector3 tempVec3ForX = _npcTransform.position;
            tempVec3ForX.x = tempFloatX;
            _npcTransform.position = tempVec3ForX;
        }
    }

    public virtual void SetMoveTarget(Vector3 targetPosition)
    {
        _bossMoveTargetPosition = targetPosition;
    }

    public virtual void SetBossAGMoveSpeed(float moveSpeed)
    {
        // Negative speeds throw; zero is accepted and stops movement.
        if (moveSpeed < 0)
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        _bossMoveSpeed = moveSpeed;
    }

    protected virtual void MoveTowardTarget()
    {
        if (IsCurrentVanishing ())
            return;
        Vector3 targetPosition = _bossMoveTargetPosition;
        // A sheep buff replaces the target with an offset from the current position and takes
        // precedence over blindness, which does the same with its own offset.
        if (HasSheepBuff ())
            targetPosition = _npcTransform.position + _sheepPosition;
        else
            if (IsBlinded ())
            targetPosition = _npcTransform.position + _blindPosition;
        // The velocity points at the target with length _bossMoveSpeed. For example, delta (30,
        // 40) at speed 10 gives distance 50 and velocity (6, 8). A zero distance gives zero
        // velocity rather than a division by zero.
        float deltaPositionX = targetPosition.x - _npcTransform.position.x;
        float deltaPositionZ = targetPosition.z - _npcTransform.position.z;
        float normalizingRatio = (float)(Mathf.Sqrt(deltaPositionX * deltaPositionX + deltaPositionZ * deltaPositionZ));
        _speedX = normalizingRatio > 0 ? deltaPositionX * _bossMoveSpeed / normalizingRatio : 0;
        _speedZ = normalizingRatio > 0 ? deltaPositionZ * _bossMoveSpeed / normalizingRatio : 0;
        int[] exceptEntitys = new int[] { EntityData.gzy, EntityData.gzw };
        // The collision adjustment ignores the two listed entity types and may change the
        // velocity.
        Vector3 alternativeMoveSpeed = CollisionManager.AdjustForCollisions((IAttackerUnit)this, exceptEntitys, new Vector3(_speedX, 0, _speedZ));
        _speedX = alternativeMoveSpeed.x;
        _speedZ = alternativeMoveSpeed.z;
        // Slow scaling: with speed rate 0.6 and slow weight 0.5 the factor is 1 - 0.4 × 0.5 = 0.8,
        // which is then multiplied by 1 - SHEEP_SLOW_RATIO.
        float dx = (_speedX * Time.deltaTime * (1 - (1 - GetSpeedRate()) * GetSlowWeight()) * (1 - SHEEP_SLOW_RATIO));
        float dz = (_speedZ * Time.deltaTime * (1 - (1 - GetSpeedRate()) * GetSlowWeight()) * (1 - SHEEP_SLOW_RATIO));

        // Facing is the sign of the x scale: negative while moving toward +x, positive while
        // moving toward -x, with the magnitude taken from the z scale.
        if (deltaPositionX > 0 && _npcTransform.localScale.x > 0) {
            Vector3 flippedScale = _npcTransform.localScale;
            flippedScale.x = -flippedScale.z;
            _npcTransform.localScale = flippedScale;
        } else if (deltaPositionX < 0 && _npcTransform.localScale.x < 0) {
            Vector3 flippedScale = _npcTransform.localScale;
            flippedScale.x = flippedScale.z;
            _npcTransform.localScale = flippedScale;
        }

        // Each axis step is capped at the remaining distance, so the boss stops on the target
        // instead of overshooting.
        if (Mathf.Abs(dx) > Mathf.Abs(deltaPositionX))
            dx = deltaPositionX;
        if (Mathf.Abs(dz) > Mathf.Abs(deltaPositionZ))
            dz = deltaPositionZ;
        // Height is derived from depth through the field-of-view tangent, so it always follows z.
        _npcTransform.position = new Vector3(_npcTransform.position.x + dx, (_npcTransform.position.z + dz) * LevelConstants.FieldOfViewTangent, _npcTransform.position.z + dz);
        // Depth is clamped to the level's upper and lower z bounds.
        if (_npcTransform.position.z > MonoBasicLevel.levelManager.GetUpperZ()) {
            int maxZ = MonoBasicLevel.levelManager.GetUpperZ();
            Vector3 clampedPosition = _npcTransform.position;
            clampedPosition.z = maxZ;
            _npcTransform.position = clampedPosition;
        }
        else {
            if (_npcTransform.position.z < MonoBasicLevel.levelManager.GetLowerZ()) {
                int minZ = MonoBasicLevel.levelManager.GetLowerZ();
                Vector3 clampedPosition = _npcTransform.position;
                clampedPosition.z = minZ;
                _npcTransform.position = clampedPosition;
            }
        }
        
    }

    protected virtual void UpdateAttack()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    protected virtual void UpdateNpcBase()
    {
        // Calls BaseNPC's movement directly because this class's UpdateMovement override throws.
        base.UpdateMovement();
    }

    public virtual int GetCurrentState()
    {
        return _currentState;
    }

    public virtual bool TryStartAction(int actionId, float actionTime)
    {
        // Actions start only from Move, or from Attack once its timer has dropped below zero; Idle
        // and Dying always refuse. On success the boss enters Attack for actionTime seconds.
        if (!IsBusy()) return false;
        if (_currentState == AttackState && _currentStateTimeLeft >= 0) return false;
        _currentState = AttackState;
        _currentStateTimeLeft = actionTime;
        _currentActionID = actionId;
        return true;
    }

    public virtual int GetCurrentActionId()
    {
        return _currentActionID;
    }

    public override bool IsAlwaysTargetable()
    {
        return true;
    }

    public override bool IsImmuneToKnockback()
    {
        return false;
    }

    public override void ResetToIdle(float time)
    {
        base.ResetToIdle(time);
        // After the base reset, the boss is put back in Move with no action rather than into Idle.
        _currentState = MoveState;
        _currentActionID = NoActionId;
    }

    /// <summary>
    /// A boss runs in its own Move state; one put in Idle stays there until its idle time runs out.
    /// </summary>
    public override void StartRun()
    {
        if (_currentState == IdleState) return;
        _currentState = MoveState;
        _bossAnimator.SetInteger("State", MoveState);
    }

    public override void InterruptAction(float time)
    {
        // An interruption ends any action and returns the boss to Move.
        base.InterruptAction(time);
        _currentState = MoveState;
        _currentActionID = NoActionId;
    }

    #region UnForceEnabled

    protected override void UpdateMovement()
    {
        // The per-NPC update paths in this region throw if reached; the boss's
        // UpdateAnimationState and UpdateNpcBase route around them.
        throw new Exception(MoleExceptions.FORBIDDENED_FUNCTION_EXCEPTION);
    }

    protected override void UpdateState()
    {
        throw new Exception(MoleExceptions.FORBIDDENED_FUNCTION_EXCEPTION);
    }

    protected override void UpdateIdleMotion()
    {
        throw new Exception(MoleExceptions.FORBIDDENED_FUNCTION_EXCEPTION);
    }

    public virtual void OnHitByBullet(bool hitFlag, float damage, BasicPlayer attacker)
    {
        throw new Exception(MoleExceptions.FORBIDDENED_FUNCTION_EXCEPTION);
    }

    protected override void UpdateHitState()
    {
        throw new Exception(MoleExceptions.FORBIDDENED_FUNCTION_EXCEPTION);
    }

    protected override void UpdateDefend()
    {
        throw new Exception(MoleExceptions.FORBIDDENED_FUNCTION_EXCEPTION);
    }

    public virtual void OnEnterRage()
    {
        throw new Exception(MoleExceptions.FORBIDDENED_FUNCTION_EXCEPTION);
    }

    public virtual void OnPlayerAction()
    {
        throw new Exception(MoleExceptions.FORBIDDENED_FUNCTION_EXCEPTION);
    }

    public override void OnDeathEnd()
    {
        return;
    }

    protected virtual void UpdateShock()
    {
        throw new Exception(MoleExceptions.FORBIDDENED_FUNCTION_EXCEPTION);
    }

    protected override bool IsInEvasion()
    {
        return false;
    }

    protected override void UpdateEvasion()
    {
        throw new Exception(MoleExceptions.FORBIDDENED_FUNCTION_EXCEPTION);
    }

    protected override void ApplyBuffEffect()
    {
        throw new Exception(MoleExceptions.FORBIDDENED_FUNCTION_EXCEPTION);
    }

    public override int GetBossTypeId()
    {
        return 1;
    }
    #endregion

    public virtual int GetHardLevel()
    {
        return _hardLevel;
    }

    /// <summary>
    /// These skill hooks are empty here, so calls have no effect unless a subclass overrides them.
    /// </summary>
    public virtual void AddSkill(BaseBossSkill skill)
    {
    }

    public virtual void AddSkillByName(string skillName, int level)
    {
    }
}
