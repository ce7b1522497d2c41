/*
 * An enemy NPC that carries a shield, which soaks up hits before its health does, and fires a
 * charged laser at targets in a box-shaped range. UpdateState runs a per-frame state machine:
 * BORN, then RUN, then either ATTACK (chase, then close-range run) or ShootState, then
 * RecoverState, then back to RUN, with DIE at the end. The shared _SHILD_HP resource decides three
 * things: whether ApplyHit absorbs a hit, whether a shot can start, and which visual stage
 * UpdateShield shows. ResetHpValues must create _SHILD_HP before any update or hit code runs,
 * because those paths dereference it. Pooled laser and focus particles are handed back in three
 * places: ResetAttackFlags, HandleDeath and Cleanup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Implements Combat.IAttackResultHandler through OnAttackResult and AcceptsOwner, so attack
/// results can be routed into the shield pool.
/// </summary>
[Serializable]
public class ShieldLaserNpc : BaseNPCG, Combat.IAttackResultHandler
{
    // attack
    protected int NPC_TYPE;
    // Running at the target after closing in, and the time until the run speed turns again.
    protected bool _isRun;
    protected float _speedTurnLeftTime;
    // A strong weapon carried by the NPC shortens freezes.
    protected GameObject _strongWeapon;
    /// <summary>
    /// Countdown to the next blink face. It is refilled with a random value in [0, FlapEyeInterval)
    /// each time it runs out.
    /// </summary>
    protected float _flapEyeLeftTime;
    /// <summary>
    /// Captured in ResetState from the first material of the first Renderer found under _npcView.
    /// </summary>
    protected int _defaultRenderQueue;
    /// <summary>
    /// These two attack clip names only matter in the animation check, where a match counts as a
    /// known state instead of throwing.
    /// </summary>
    protected string ATTACK_ANI_NAME_1;
    protected string ATTACK_ANI_NAME_2;

    // shoot
    [NonSerialized]
    protected static float RetreatAttackValue;
    [NonSerialized]
    protected static float InteractRange;
    [NonSerialized]
    protected static float AttackRangeX;
    [NonSerialized]
    protected static float EnragedRetreatDistance;
    [NonSerialized]
    public static Vector2 LaserOriginOffset;
    [NonSerialized]
    public static float AttackRangeZ;
    [NonSerialized]
    public static float ShootDuration;
    [NonSerialized]
    public static float AfterShootDuration;

    protected string SHOOT_BEGIN_ANI_NAME;
    protected string SHOOT_LOOP_ANI_NAME;
    protected string SHOOT_END_ANI_NAME;
    /// <summary>
    /// Only counts down in RUN on the local side, so time spent shooting or recovering does not
    /// shorten the cooldown. It starts at the field default of 0, which allows a shot at once.
    /// </summary>
    protected float _shootTimeLeft;
    /// <summary>
    /// Time left until the next damage sweep during RecoverState.
    /// </summary>
    protected float _shootHitCD;
    /// <summary>
    /// Released to the BossLaser pool on death if it is set.
    /// </summary>
    protected BossLaserEffectParticle _shootEffect;

    // shield
    protected BoundedResource _SHILD_HP;
    protected float SHILD_HP_MAX_VALUE;
    [NonSerialized]
    protected static int ShieldStateIntact = 0;
    /// <summary>
    /// Current shield stage. It only moves forward between resets: intact, then damaged at half
    /// fill, then broken when empty.
    /// </summary>
    protected int _ShildState;
    /// <summary>
    /// Tested through Unity's object-to-bool conversion, so a missing or destroyed material skips
    /// the glow code.
    /// </summary>
    protected Material _shildGlowMaterial;
    /// <summary>
    /// Set to 1 when a shot starts. UpdateShield counts it down to drive a fade-in/fade-out of the
    /// glow alpha.
    /// </summary>
    protected float _shildGlowTime;
    // laser beam
    protected string _lastFreezePath;
    /// <summary>
    /// Tint applied to both the laser effect and the focusing particle.
    /// </summary>
    public Color _laserColor;
    /// <summary>
    /// Must be non-null for PlayShieldHitEffect, which every absorbed hit calls. Cleanup destroys
    /// it.
    /// </summary>
    protected GameObject _shieldEffectView;
    /// <summary>
    /// Pooled laser instance. It is always returned to the pool before a new one is taken or when
    /// the field is cleared.
    /// </summary>
    protected NPCLaserEffect _laserEffect;
    protected BaseShurikenParticle _focusingEffect;
    /// <summary>
    /// Remaining play time of the focusing particle, counted down in UpdateShield.
    /// </summary>
    protected float _focusingEffectLeftTime;

    [NonSerialized]
    protected static float FlapEyeInterval = 5f;
    [NonSerialized]
    protected static int ShootState = 4;
    [NonSerialized]
    protected static int RecoverState = 5;
    [NonSerialized]
    protected static float ShieldBreakRatio = 0.5f;
    [NonSerialized]
    protected static int ShieldStateDamaged = 1;
    [NonSerialized]
    protected static int ShieldStateBroken = 2;
    [NonSerialized]
    protected static string ShieldEffectAniName = "ShieldEffectAni";
    [NonSerialized]
    protected static int ShootActionId = 4;

    /// <summary>
    /// The "BaseLayer." prefix makes these full state paths, whose hashes are compared against the
    /// animator's current state. A path that did not match any playing state would let the
    /// animation check fall through to its throw.
    /// </summary>
    public ShieldLaserNpc(GameObject npcObj, int id, int level, bool exp, int sp, List<int> valuesA, List<int> valuesB, List<int> valuesC, List<int> valuesD, List<int> valuesE, bool isRarity, bool isBoss, int type)
        : base(npcObj, id, level, exp, sp, valuesA, valuesB, valuesC, valuesD, valuesE, isRarity, isBoss, type) {
        // Clip names follow the model: stem + action.
        SHOOT_BEGIN_ANI_NAME = "BaseLayer." + ClipPrefix() + "ShootBegin";
        SHOOT_LOOP_ANI_NAME = "BaseLayer." + ClipPrefix() + "ShootLoop";
        SHOOT_END_ANI_NAME = "BaseLayer." + ClipPrefix() + "ShootEnd";
    }

    // Each turn of the run draws a new pace around the walking speed.
    protected virtual void RandomizeSpeed()
    {
        // Float Random.Range is inclusive, so a base walk speed of 100 gives a pace anywhere from
        // 80 to 120.
        _moveSpeed = BASE_WALK_SPEED * UnityEngine.Random.Range(0.8f, 1.2f);
    }

    protected override void ResetState(bool skipBorn)
    {
        // Starts the blink timer at a random point in [0, FlapEyeInterval).
        _flapEyeLeftTime = UnityEngine.Random.value * FlapEyeInterval;

        //---init value
        _speedX = 0;
        _speedZ = 0;
        _speedTurnLeftTime = 0;
        _isRun = false;
        // Throws if _npcView has no Renderer in its children, because the cast result is used
        // directly.
        _defaultRenderQueue = ((UnityEngine.Renderer)_npcView.GetComponentInChildren(typeof(UnityEngine.Renderer))).materials[0].renderQueue;
        _retreatDistanceX = 0;
        _retreatDistanceZ = 0;

        // Only the stage is reset here. The shield amount itself is refilled by ResetHpValues.
        _ShildState = ShieldStateIntact;

        // skipBorn skips the spawn effect and the born timer and goes straight to RUN.
        if (!skipBorn)
        {
            _currentState = BaseNPC.BORN_STATE;
            _currentStateTimeLeft = STATE_TIME_INTERVAL[BaseNPC.BORN_STATE];
            PlayBornEffect();
        }
        else
        {
            _currentState = BaseNPC.RUN_STATE;
            _npcAnimator.SetInteger("State", BaseNPC.RUN_STATE);
        }

        // The animator's "Shild" flag stays true until UpdateShield sees the shield empty and
        // clears it.
        _npcAnimator.SetBool("Shild", true);
    }

    public override void ResetHpValues()
    {
        base.ResetHpValues();
        // Shield capacity scales with the same HP_RATIO as health; for example, 200 * 1.5 gives
        // 300.
        _SHILD_HP = new BoundedResource(SHILD_HP_MAX_VALUE * HP_RATIO, false);
    }

    public override void Cleanup()
    {
        // The pooled laser is handed back before base cleanup runs.
        if (_shieldEffectView != null) UnityEngine.Object.Destroy(_shieldEffectView);
        if (_laserEffect != null)
        {
            MonoBasicLevel.levelManager.GetParticleManager().ReleaseParticle(ParticleData.NpcLaser, _laserEffect);
            _laserEffect = null;
        }
        base.Cleanup();
    }

    protected override void UpdateState()
    {
        if (_currentState == BaseNPC.BORN_STATE)
        {
            // The exact equality only holds on the first BORN frame, before the first decrement,
            // so the spawn sound plays once.
            if (_currentStateTimeLeft == STATE_TIME_INTERVAL[BaseNPC.BORN_STATE]) PlaySound(BaseNPC.BORN_SOUND_INDEX);

            _currentStateTimeLeft -= UnityEngine.Time.deltaTime;
            if (_currentStateTimeLeft <= 0)
            {
                _currentState = BaseNPC.RUN_STATE;
                _npcAnimator.SetInteger("State", BaseNPC.RUN_STATE);
            }
        }
        else if (_currentState == RUN_STATE)
        {
            // walk
            if (_isLocal)
            {
                // Order matters here: knockback and movement are applied first. A run left over
                // from ATTACK is then cancelled, which also puts the state back to RUN and
                // releases effects.
                UpdateRetreat();
                UpdateTrackTarget();
                if (_isRun) ResetAttackFlags();

                _shootTimeLeft -= UnityEngine.Time.deltaTime;

                if (!IsDisabled() &&
                !HasSheepBuff())
                {
                    // The shot check below runs in the same frame and, when its conditions hold,
                    // replaces the ATTACK state just set.
                    if (CanStartAttack())
                    {
                        _currentState = BaseNPC.ATTACK_STATE;
                        _currentStateTimeLeft = STATE_TIME_INTERVAL[BaseNPC.ATTACK_STATE];
                        _npcAnimator.SetInteger("State", BaseNPC.ATTACK_STATE);
                    }

                    //---boss shield begin
                    if (!IsDisabled() &&
                        _shootTimeLeft <= 0 &&
                        HasAttackTarget() &&
                        !_SHILD_HP.IsEmpty())
                    {
                        if (Mathf.Abs(_attackTarget.GetPosition().z - _npcTransform.position.z) < AttackRangeZ &&
                            Mathf.Abs(_attackTarget.GetPosition().x - _npcTransform.position.x) < AttackRangeX &&
                            !IsCharmed())
                        {
                            // flip scaleX, turn face to target
                            float facingValue = _attackTarget.GetPosition().x - _npcTransform.position.x;
                            // Negative X scale faces right and positive faces left. A target at
                            // exactly the same X leaves the scale unchanged.
                            if (facingValue > 0)
                            {
                                if (_npcTransform.localScale.x > 0)
                                    _npcTransform.localScale = new Vector3(-_npcTransform.localScale.z, _npcTransform.localScale.y, _npcTransform.localScale.z);
                            }
                            else if (facingValue < 0)
                            {
                                if (_npcTransform.localScale.x < 0)
                                    _npcTransform.localScale = new Vector3(_npcTransform.localScale.z, _npcTransform.localScale.y, _npcTransform.localScale.z);
                            }

                            // be prepared
                            _shootTimeLeft = ShieldLaserNpc.ShootDuration;
                            _currentState = ShieldLaserNpc.ShootState;
                            _currentStateTimeLeft = STATE_TIME_INTERVAL[ShieldLaserNpc.ShootState];
                            _npcAnimator.SetInteger("State", ShieldLaserNpc.ShootState);

                            // Spawn offsets mirror by side through IsPlayer. Height is 92 units,
                            // flipped by CHARACTER_IS_RIGHT_FACTOR when the model is flipped.
                            float posFactor0 = IsPlayer() ? -75 : 75;
                            Vector3 effectPosition = new Vector3(posFactor0, 92 * (IsFlipped() ? BaseNPC.CHARACTER_IS_RIGHT_FACTOR : 1), -10.0f);

                            // Any earlier laser goes back to the pool first, so at most one
                            // instance is held.
                            if (_laserEffect != null)
                            {
                                MonoBasicLevel.levelManager.GetParticleManager().ReleaseParticle(ParticleData.NpcLaser, _laserEffect);
                                _laserEffect = null;
                            }

                            // The laser's lifetime spans the whole shot plus the recovery that
                            // follows.
                            _laserEffect = MonoBasicLevel.levelManager.GetParticleManager().AddNPCLaserEffect(_npcTransform.position + effectPosition, IsPlayer(), STATE_TIME_INTERVAL[ShieldLaserNpc.ShootState] + ShieldLaserNpc.AfterShootDuration, _laserColor);

                            float posFactor1 = IsPlayer() ? -115 : 115;
                            Vector3 fEffectPosition = new Vector3(posFactor1, 92 * (IsFlipped() ? BaseNPC.CHARACTER_IS_RIGHT_FACTOR : 1), -10.0f);

                            // A focus particle still fading from an earlier shot is reused rather
                            // than duplicated. SpawnParticle may return null, so the setup is
                            // guarded.
                            if (_focusingEffect == null)
                            {
                                _focusingEffect = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnParticle(ShurikenParticleData.LaserFocus, _npcTransform.position + fEffectPosition);
                                if (_focusingEffect != null)
                                {
                                    // Lasts the shot interval. UpdateShield then stops it and
                                    // returns it to the pool.
                                    _focusingEffectLeftTime = STATE_TIME_INTERVAL[ShieldLaserNpc.ShootState];
                                    _focusingEffect.GetTransform().particleSystem.startColor = _laserColor;
                                }
                            }

                            // Starts the glow pulse; see the alpha formula in UpdateShield.
                            if (_shildGlowMaterial) _shildGlowTime = 1;
                            PlaySound(ShootActionId);
                        }
                    }
                }
            }
        }
        else if (_currentState == BaseNPC.ATTACK_STATE)
        {
            // Movement during ATTACK is only computed on the local side.
            if (_isLocal)
                UpdateChase();
        }
        else if (_currentState == ShieldLaserNpc.ShootState)
        {
            // After STATE_TIME_INTERVAL[ShootState] the laser moves into its damaging recovery
            // phase, which lasts AfterShootDuration.
            _currentStateTimeLeft -= UnityEngine.Time.deltaTime;
            if (_currentStateTimeLeft <= 0)
            {
                _currentState = ShieldLaserNpc.RecoverState;
                _npcAnimator.SetInteger("State", ShieldLaserNpc.RecoverState);
                _currentStateTimeLeft = ShieldLaserNpc.AfterShootDuration;
            }
        }
        else if (_currentState == ShieldLaserNpc.RecoverState)
        {
            // On leaving recovery, knockback built up during the shot is dropped so it is not
            // replayed in RUN.
            _currentStateTimeLeft -= UnityEngine.Time.deltaTime;
            if (_currentStateTimeLeft <= 0)
            {
                _currentState = BaseNPC.RUN_STATE;
                _npcAnimator.SetInteger("State", BaseNPC.RUN_STATE);

                _retreatDistanceX = 0;
                _retreatDistanceZ = 0;
            }

            // Damage sweeps run every recovery frame, including the one that switches back to RUN.
            // If the NPC becomes disabled, sheep-buffed or loses its shield, ResetAttackFlags ends
            // the shot at once and releases its effects.
            if (!IsDisabled() &&
            !HasSheepBuff() &&
            !_SHILD_HP.IsEmpty())
                UpdateShootHit();
            else
                ResetAttackFlags();
        }
        else if (_currentState == BaseNPC.DIE_STATE)
        {
            UpdateDie();
            _currentStateTimeLeft -= UnityEngine.Time.deltaTime;
            // The death flash starts once the remaining time falls to ShadowTotalBlur. The
            // IsFlashing check stops it from restarting each frame.
            if (_currentStateTimeLeft <= NPCData.ShadowTotalBlur)
            {
                if (!_dieFlasher.IsFlashing()) _dieFlasher.Start(NPCData.ShadowSampleCount);
            }
        }
        else
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }

    /// <summary>
    /// The destination is the attack target if there is one, otherwise the player. A sheep buff
    /// replaces it with a fixed offset from the current position. CollisionManager performs the
    /// actual move.
    /// </summary>
    protected virtual void UpdateTrackTarget()
    {
        if (IsDisabled())
            return;

        UnityEngine.Vector3 result = _npcTransform.position;

        if (HasAttackTarget())
            result = _attackTarget.GetPosition();
        else if (IsCharmed())
            result = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
        else
            result = MonoBasicLevel.levelManager.GetPlayer().GetPosition();

        if (HasSheepBuff())
            result = _npcTransform.position + _sheepPosition;
        else if (IsDisabled())
            result = _npcTransform.position + _blindPosition;

        CollisionManager.MoveNpcTowards(this, result);
    }

    protected virtual void UpdateShootHit()
    {
        // The sweep fires when the timer expires and the timer is then refilled, so damage is
        // applied in ticks rather than every frame.
        _shootHitCD -= UnityEngine.Time.deltaTime;
        if (_shootHitCD <= 0)
        {
            _shootHitCD = NPC_340_Data.HalfWidth;
            // When charmed, the sweep targets NPC types instead of player types.
            int[] attackCharacter = !IsCharmed() ? EntityData.PlayerTargetTypes : EntityData.NpcTargetTypes;
            List<Combat.IAttackerUnit> entityList = InteractiveManager.InteractAllAround(this, ShieldLaserNpc.InteractRange, ShieldLaserNpc.AttackRangeX, attackCharacter, new int[] { InteractiveManager.Tag01 });
        }
    }

    protected override void ApplyHit(bool fromPlayerSide, float damage, int attackKind, int attackIndex, int damageType, int extra, int criticalFlag, BasicPlayer attacker)
    {
        // Hits on a dead NPC are ignored entirely.
        if (_HP.IsEmpty()) return;

        // The hit flash only shows once the shield is gone. Absorbed hits use PlayShieldHitEffect
        // instead.
        if (_SHILD_HP.IsEmpty())
            _hitFlasher.Start(NPCData.ActiveStateA);// color effect

        if (_isLocal)
        {
            // The shield absorbs a hit only if all of these hold: it comes from the opposing side,
            // shield remains, the NPC is not busy, damageType is not 4 and attackKind is not 1.
            // Absorbed hits return early, so health, _onHit and base hit handling are untouched.
            if (fromPlayerSide != IsPlayer() && !_SHILD_HP.IsEmpty() && !IsBusy() && damageType != 4 && attackKind != 1)
            {
                _SHILD_HP.Consume(damage);

                PlayShieldHitEffect();
                if (criticalFlag == 1)
                {
                    GameObject numbers = MonoBasicLevel.levelManager.GetInLevelUI().ShowNumber(damageType, (int)damage, _npcTransform.position, true);
                    // start number fly
                    if (_continuesHurtFlyText.Count > 0)
                    {
                        // distance is the gap between the newest critical number and a point 90
                        // units above the NPC. A destroyed newest entry yields exactly the limit,
                        // which causes no shift.
                        float distance = _continuesHurtFlyText[_continuesHurtFlyText.Count - 1] != null ? _continuesHurtFlyText[_continuesHurtFlyText.Count - 1].transform.position.y - GetPosition().y - 90 : ShieldLaserNpc.CONTINUES_FLY_TEXT_DISTANCE;
                        // With a limit of 40 and a gap of 10, every living number is raised by 30,
                        // so the new number lands 40 below the previous one.
                        if (distance < ShieldLaserNpc.CONTINUES_FLY_TEXT_DISTANCE)
                        {
                            for (int i = 0; i < _continuesHurtFlyText.Count; i++)
                                if (_continuesHurtFlyText[i])
                                {
                                    Vector3 buffer = _continuesHurtFlyText[i].transform.position;
                                    buffer.y = _continuesHurtFlyText[i].transform.position.y + (ShieldLaserNpc.CONTINUES_FLY_TEXT_DISTANCE - distance);
                                    _continuesHurtFlyText[i].transform.position = buffer;
                                }
                        }
                    }
                    _continuesHurtFlyText.Add(numbers);
                    // end number fly
                }
                else
                {
                    GameObject valueUnder = MonoBasicLevel.levelManager.GetInLevelUI().ShowNumber(damageType, (int)damage, _npcTransform.position, false);
                }
                return;
            }

            // Hits the shield does not take set _onHit, which drives the hurt animation, and then
            // go through base handling. Non-local hits do nothing here.
            _onHit = true;
            base.ApplyHit(fromPlayerSide, damage, attackKind, attackIndex, damageType, extra, criticalFlag, attacker);
        }
    }

    public override void TakeDamage(int retreatDistance, float angle)
    {
        if (_HP.IsEmpty()) return;

        // Knockback is scaled by three factors and truncated to int. For example, 100 * (0.5 * 0.8
        // * 1.0) gives 40.
        retreatDistance = (int)(retreatDistance * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), GetNpcType())));

        if (_currentState != BaseNPC.DIE_STATE)
        {
            // Being knocked back cancels a close-range run.
            if (_isRun)
            {
                _isRun = false;
                ResetAttackFlags();
            }

            // Knockback builds up as a vector from the angle in radians, and UpdateRetreat
            // consumes it.
            _retreatDistanceX += retreatDistance * Mathf.Cos(angle);
            _retreatDistanceZ += retreatDistance * Mathf.Sin(angle);
            _retreatHit = true;
        }
    }

    protected override void HandleDeath(bool notify, bool dropReward)
    {
        // Base death handling runs first. The die animation is only forced when the NPC is not
        // busy.
        base.HandleDeath(notify, dropReward);

        if (!IsBusy())
        {
            _npcAnimator.SetInteger("State", BaseNPC.DIE_STATE);
            _currentStateTimeLeft = STATE_TIME_INTERVAL[BaseNPC.DIE_STATE];
        }

        if (_shootEffect != null)
        {
            MonoBasicLevel.levelManager.GetParticleManager().ReleaseParticle(ParticleData.BossLaser, _shootEffect);
            _shootEffect = null;
        }
        if (_laserEffect != null)
        {
            MonoBasicLevel.levelManager.GetParticleManager().ReleaseParticle(ParticleData.NpcLaser, _laserEffect);
            _laserEffect = null;
        }

        // Hides the glow immediately rather than waiting for the pulse to finish.
        if (_shildGlowMaterial)
            _shildGlowMaterial.color = new UnityEngine.Color(1, 1, 1, 0);

        if (_focusingEffect != null)
        {
            MonoBasicLevel.levelManager.GetShurikenParticleManager().ReturnParticle(ShurikenParticleData.LaserFocus, _focusingEffect);
            _focusingEffect = null;
        }

        StopSound(ShootActionId);
    }

    /// <summary>
    /// Syncs animator flags and face swaps with the clip that is currently playing, then updates
    /// the shield visuals. While animation is paused it returns early, so the shield stage, glow
    /// and focus countdown also pause.
    /// </summary>
    protected override void __n7a53cc5deb60512f3dacacc7()
    {
        if (IsAnimationPaused())
            return;

        _npcAnimator.speed = 1f;

        UnityEngine.AnimatorStateInfo stateInfo = _npcAnimator.GetCurrentAnimatorStateInfo(0);

        // String hashes are computed fresh on every comparison. Any clip not listed here throws.
        if (stateInfo.nameHash == UnityEngine.Animator.StringToHash(BORN_ANI_NAME))
        {
        }
        else if (stateInfo.nameHash == UnityEngine.Animator.StringToHash(RUN_ANI_NAME))
        {
            if (_currentState < BaseNPC.ATTACK_STATE) _npcAnimator.SetInteger("State", BaseNPC.RUN_STATE);

            if (_currentState != BaseNPC.DIE_STATE)
            {
                // play hurt ani
                if (_onHit)
                {
                    // A knockback hit picks the retreat hurt clip; a plain hit picks the normal
                    // one.
                    if (_retreatHit) _npcAnimator.SetBool("OnHitRetreat", true);
                    else _npcAnimator.SetBool("OnHit", true);
                    _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
                }
                else
                {
                    _npcAnimator.SetBool("OnHit", false);
                    _npcAnimator.SetBool("OnHitRetreat", false);
                }

                // eye control
                if (_flapEyeLeftTime >= 0) _flapEyeLeftTime -= UnityEngine.Time.deltaTime;
                if (_flapEyeLeftTime < 0)
                {
                    _flapEyeLeftTime = UnityEngine.Random.value * FlapEyeInterval;
                    _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
                }
            }
        }
        else if (stateInfo.nameHash == UnityEngine.Animator.StringToHash(DIE_1_ANI_NAME) || stateInfo.nameHash == UnityEngine.Animator.StringToHash(DIE_2_ANI_NAME))
        {
            _npcAnimator.SetInteger("State", -1);
            if (!IsBusy()) _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
        }
        else if (stateInfo.nameHash == UnityEngine.Animator.StringToHash(ATTACK_ANI_NAME_1) ||
            stateInfo.nameHash == UnityEngine.Animator.StringToHash(ATTACK_ANI_NAME_2) ||
            stateInfo.nameHash == UnityEngine.Animator.StringToHash(SHOOT_BEGIN_ANI_NAME) ||
            stateInfo.nameHash == UnityEngine.Animator.StringToHash(SHOOT_LOOP_ANI_NAME) ||
            stateInfo.nameHash == UnityEngine.Animator.StringToHash(SHOOT_END_ANI_NAME))
        {
        }
        else
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

        //---boss shield
        UpdateShield();
    }

    protected virtual void UpdateShield()
    {
        // shield
        if (!_SHILD_HP.IsEmpty())
        {
            // Runs once, on the frame the fill ratio first reaches ShieldBreakRatio. It swaps one
            // sprite quad on this NPC's mesh to the damaged look.
            if (_SHILD_HP.GetFillRatio() <= ShieldBreakRatio &&
                _ShildState == ShieldStateIntact)
            {
                _ShildState = ShieldStateDamaged;

                // This edits a copy of the shared mesh, so the UV change reaches only this
                // renderer. Each sprite frame is a quad of 4 UVs, starting at index frame*4.
                SkinnedMeshRenderer aSkin = _npcView.transform.Find("NPC_Skin").renderer as SkinnedMeshRenderer;
                Mesh aMesh = UnityEngine.Object.Instantiate(aSkin.sharedMesh) as Mesh;
                aSkin.sharedMesh = aMesh;
                // The faces are bound to the copy too, so they keep showing on this renderer.
                _faceMgr = CreateFaceManager();
                Vector2[] auvs = aMesh.uv;
                // The four UVs of the quad at index NPC_340_Data.DeathFrameCount are overwritten.
                // The array is reassigned to aMesh.uv because Mesh.uv returns a copy.
                for (int i = 0; i < 4; i++)
                {
                    auvs[NPC_340_Data.DeathFrameCount * 4 + i] = NPC_340_Data.SpriteUvsDeath[i];
                }
                aMesh.uv = auvs;
            }

            // 护盾相关
            if (_shildGlowTime > 0)
                if (_shildGlowMaterial)
                {
                    _shildGlowTime -= UnityEngine.Time.deltaTime;
                    // The alpha rises and falls as a triangle over one second: t=1 gives 0, t=0.75
                    // gives 0.5, t=0.5 gives 1, and t=0 gives 0.
                    _shildGlowMaterial.color = new UnityEngine.Color(1, 1, 1, 1 - 2 * Mathf.Abs(_shildGlowTime - 0.5f));
                }

            // The focus particle retires over several frames: first its timer runs out, then its
            // emission is stopped, and it goes back to the pool only once the system is no longer
            // alive.
            if (_focusingEffect != null)
                if (_focusingEffectLeftTime > 0) _focusingEffectLeftTime -= UnityEngine.Time.deltaTime;
                else
                {
                    if (_focusingEffect.GetTransform().particleSystem.IsAlive()) _focusingEffect.GetTransform().particleSystem.Stop();
                    else
                    {
                        MonoBasicLevel.levelManager.GetShurikenParticleManager().ReturnParticle(ShurikenParticleData.LaserFocus, _focusingEffect);
                        _focusingEffect = null;
                    }
                }
        }
        else
        {
            // Runs once when the shield empties. It clears the animator flag and collapses the
            // shield bones to zero scale, so these transform paths must exist on the model.
            if (_ShildState != ShieldStateBroken)
            {
                _ShildState = ShieldStateBroken;
                _npcAnimator.SetBool("Shild", false);
                _npcTransform.Find("BodyRoot/UpBody/Shiled/Shiled_J").localScale = new UnityEngine.Vector3(0, 0, 0);
                _npcTransform.Find("BodyRoot/UpBody/Shiled/ShiledDecorate/ShiledDecorate_Up/ShiledDecorate_Up_J").localScale = new UnityEngine.Vector3(0, 0, 0);
                _npcTransform.Find("BodyRoot/UpBody/Shiled/ShiledDecorate/ShiledDecorate_Down/ShiledDecorate_Down_J").localScale = new UnityEngine.Vector3(0, 0, 0);
            }
        }
    }

    /// <summary>
    /// Works in two phases. First the NPC walks straight at the target at BASE_WALK_SPEED until
    /// within ATTACK_START_DISTANCE plus the target's radius. After that it runs at a randomized
    /// pace until the target is beyond ATTACK_KEEP_DISTANCE plus its radius.
    /// </summary>
    protected virtual void UpdateChase()
    {
        // No target no move.
        if (!HasAttackTarget())
            return;

        UnityEngine.Vector3 buffer = _attackTarget.GetPosition();

        if (_isRun)
        {
            float distance0X = buffer.x - _npcTransform.position.x;
            // flip scaleX, turn face to target
            if (distance0X > 0)
            {
                if (_npcTransform.localScale.x > 0)
                    _npcTransform.localScale = new UnityEngine.Vector3(-_npcTransform.localScale.z, _npcTransform.localScale.y, _npcTransform.localScale.z);
            }
            else if (distance0X < 0)
            {
                if (_npcTransform.localScale.x < 0)
                    _npcTransform.localScale = new UnityEngine.Vector3(_npcTransform.localScale.z, _npcTransform.localScale.y, _npcTransform.localScale.z);
            }

            // Each time the timer expires, the pace is redrawn and the hit sound plays unless it
            // is already playing.
            _speedTurnLeftTime -= UnityEngine.Time.deltaTime;

            if (_speedTurnLeftTime <= 0)
            {
                // reload new random speed
                _speedTurnLeftTime = SPEED_TURN_TIME;
                RandomizeSpeed();
                if (!_soundList[BaseNPC.HIT_SOUND_INDEX].isPlaying) PlaySound(BaseNPC.HIT_SOUND_INDEX);
            }

            // Distances weight Z by VERTICAL_DISTANCE_FACTOR, and the threshold grows with the target's
            // owner id. The chase ends once the target is farther than the keep distance.
            if (!HasAttackTarget() ||
                Vector2.Distance(new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(buffer.x - _npcTransform.position.x,
                            (buffer.z - _npcTransform.position.z) * VERTICAL_DISTANCE_FACTOR)) > ATTACK_KEEP_DISTANCE + _attackTarget.GetRadius())
                ResetAttackFlags();
        }
        else
        {
            // Normalizing a zero vector yields zero, so an NPC already on the target does not
            // move.
            UnityEngine.Vector2 normalV2 = new UnityEngine.Vector2(buffer.x - _npcTransform.position.x, buffer.z - _npcTransform.position.z);
            float speedDist = normalV2.normalized.x * BASE_WALK_SPEED * UnityEngine.Time.deltaTime;
            float speedDistZ = normalV2.normalized.y * BASE_WALK_SPEED * UnityEngine.Time.deltaTime;

            // move
            _npcTransform.position = new Vector3(
                this._npcTransform.position.x + speedDist,
                (this._npcTransform.position.z + speedDistZ) * LevelConstants.FieldOfViewTangent,
                this._npcTransform.position.z + speedDistZ);

            // Z is weighted before measuring: dx 30, dz 20 and a factor of 2 give sqrt(900 + 1600)
            // = 50.
            if (Vector2.Distance(new Vector2(0, 0), new Vector2(buffer.x - _npcTransform.position.x,
                            (buffer.z - _npcTransform.position.z) * VERTICAL_DISTANCE_FACTOR)) < ATTACK_START_DISTANCE + _attackTarget.GetRadius())
            {
                // Entering the run also resets the pace timer, so the first redraw waits a full
                // SPEED_TURN_TIME.
                _isRun = true;
                _speedTurnLeftTime = SPEED_TURN_TIME;
                StartRun();
            }
        }
    }

    // freeze
    public virtual void ApplyFreeze(float freezeD)
    {
        // Achievement counters are bumped for every freeze applied to a living NPC, before any
        // scaling.
        if (_HP.IsEmpty()) return;

        AchievementGeneralLogic.AddToCounter(1, AchievementGeneralLogicData.AchievementId116);
        AchievementGeneralLogic.AddToCounter(1, AchievementGeneralLogicData.AchievementId135);
        // A carried strong weapon and the level's resistance table both scale the duration. For
        // example, 2 s * 0.5 * 0.8 gives 0.8 s.
        if (_strongWeapon != null) freezeD *= STRONG_WEAPON_FREEZE_RATIO;
        freezeD *= NPCData.GetFreezeTimeResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), GetNpcType());
        // The freeze buff gets the shield stage plus one: 1 intact, 2 damaged, 3 broken.
        _buffManager.TryAddBuff(new NPCFreezeBuff(this, freezeD, _ShildState + 1));
    }

    protected virtual void PlayShieldHitEffect()
    {
        bool played = _shieldEffectView.animation.Play(ShieldLaserNpc.ShieldEffectAniName);
        _shieldEffectView.transform.localScale = UnityEngine.Vector3.one;
        UnityEngine.Vector2 offset = UnityEngine.Random.insideUnitCircle;
        // The X offset falls in [-10, 10] and the Y offset in [-116, -56], from (y - 0.2) * 30 -
        // 80 with y in [-1, 1].
        _shieldEffectView.transform.localPosition = new UnityEngine.Vector3(offset.x * 10, (offset.y - 0.2f) * 30 - 80, 1);
    }

    public virtual void OnAttackResult(AttackData attackData)
    {
        if (_isLocal)
        {
            // On the local side, the whole attack value goes to the shield. It shows as a
            // non-critical number of type 1.
            _SHILD_HP.Consume(attackData.GetValue());
            GameObject damage = MonoBasicLevel.levelManager.GetInLevelUI().ShowNumber(1, (int)attackData.GetValue(), _npcTransform.position, false);
        }
    }

    /// <summary>An attack's result comes back to the shield only from the side it can absorb (owner 0 is the players').</summary>
    public virtual bool AcceptsOwner(int ownerId)
    {
        return CanShieldAbsorb(ownerId == 0);
    }

    /// <summary>
    /// Uses the same side, shield and busy tests as the absorb check in ApplyHit, but without the
    /// damageType and attackKind filters.
    /// </summary>
    public virtual bool CanShieldAbsorb(bool fromPlayerSide)
    {
        bool result = fromPlayerSide != IsPlayer();
        if (result) result = !_SHILD_HP.IsEmpty();
        if (result) result = !IsBusy();
        return result;
    }

    /// <summary>
    /// Health and shield are pooled into one ratio: HP 50/100 with the shield at 0/100 gives 50/200
    /// = 0.25.
    /// </summary>
    public override float GetHpRatio() { return (GetHpFraction().GetCurrent() + _SHILD_HP.GetCurrent()) / (GetHpFraction().GetMax() + _SHILD_HP.GetMax()); }
    public override bool CanStartAttack() { return base.CanStartAttack(); }

    /// <summary>
    /// Ends any close-range run or laser. Unless dead, it returns the NPC to RUN. It is called
    /// every RUN frame while _isRun is set, and during recovery once the shield is gone.
    /// </summary>
    public override void ResetAttackFlags()
    {
        base.ResetAttackFlags();
        _isRun = false;
        _speedTurnLeftTime = 0;
        if (!_HP.IsEmpty())
        {
            if (_currentState != BaseNPC.DIE_STATE)
            {
                _currentState = BaseNPC.RUN_STATE;
                _currentStateTimeLeft = STATE_TIME_INTERVAL[RUN_STATE];
                _npcAnimator.SetInteger("State", RUN_STATE);
            }
        }

        // Only an active laser is returned to the pool here. An inactive one stays referenced
        // until the next shot or cleanup.
        if (_laserEffect != null && _laserEffect.IsActive())
        {
            MonoBasicLevel.levelManager.GetParticleManager().ReleaseParticle(ParticleData.NpcLaser, _laserEffect);
            _laserEffect = null;
        }

        if (_shildGlowMaterial)
            _shildGlowMaterial.color = new UnityEngine.Color(1, 1, 1, 0);

        if (_focusingEffect != null)
        {
            MonoBasicLevel.levelManager.GetShurikenParticleManager().ReturnParticle(ShurikenParticleData.LaserFocus, _focusingEffect);
            _focusingEffect = null;
        }

        StopSound(ShootActionId);
    }

    /// <summary>
    /// Returns the live resource, so callers that change it change this NPC's shield.
    /// </summary>
    public virtual BoundedResource GetShieldHp() { return _SHILD_HP; }

    public override BaseNPC Clone()
    {
        ShieldLaserNpc result = base.Clone() as ShieldLaserNpc;
        // Carries the current shield amount onto the clone's shield resource after base cloning.
        result.GetShieldHp().SetCurrent(_SHILD_HP.GetCurrent());
        return result;
    }

    public override AttackData BuildAttackData(Combat.IAttackerUnit target)
    {
        UnityEngine.Vector3 buffer = target.GetPosition();

        float value = _attackValue;
        int type = 0;
        float distance = RETREAT_DISTANCE;
        // During recovery the laser hits with RetreatAttackValue, attack type 2 and the enraged
        // knockback distance.
        if (_currentState == ShieldLaserNpc.RecoverState)
        {
            value = RetreatAttackValue;
            type = 2;
            distance = EnragedRetreatDistance;
        }

        // The angle is atan2(dz, dx) in radians, the same convention TakeDamage uses with cos and
        // sin.
        return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), value, IsPlayer(), true, distance,
                    Mathf.Atan2((buffer.z - _npcTransform.position.z), buffer.x - _npcTransform.position.x), 0, 0, 0, type, 0, 1));
    }


    public virtual SkinnedMeshRenderer GetSkinMeshRenderer()
    {
        // Same lookup as UpdateShield. The result is null if the child has no renderer or it is
        // not skinned.
        return _npcView.transform.Find("NPC_Skin").renderer as SkinnedMeshRenderer;
    }
}
