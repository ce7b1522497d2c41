/*
 * Animator-driven NPC. The constructor builds full state paths for its born, run, attack and three
 * death clips, sets the extra animator layers to full weight and starts in the born state. Each
 * frame, UpdateAnimationState freezes the animator and pauses sounds during the level's action
 * state or while stunned, frozen or a sheep. Otherwise it runs movement, idle motion or knockback,
 * state, damage over time, the HP bar, buffs and effects. Hits with zero damage are ignored.
 * Knockback taken while running is flagged in _retreatHit, which the next real hit clears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class BaseNPCG : BaseNPC
{
    protected Animator _npcAnimator;

    protected string BORN_ANI_NAME;

    protected string RUN_ANI_NAME;

    protected string ATTACK_ANI_NAME;

    protected string DIE_1_ANI_NAME;

    protected string DIE_2_ANI_NAME;

    protected string DIE_3_ANI_NAME;

    protected bool _retreatHit;

    public BaseNPCG(GameObject gameObj, int posidx, int randseed, bool original_speed, int original_hp, List<int> init_item_types, List<int> init_item_nums, List<int> init_item_ratios, List<int> final_item_types, List<int> final_item_ratios, bool final_item_exist, bool vertical_move, int enamy_speed)
        : base(gameObj, posidx, randseed, original_speed, original_hp, init_item_types, init_item_nums, init_item_ratios, final_item_types, final_item_ratios, final_item_exist, vertical_move, enamy_speed)
    {
        // Clip names follow the model: stem + action.
        BORN_ANI_NAME = "BaseLayer." + ClipPrefix() + "Born";
        RUN_ANI_NAME = "BaseLayer." + ClipPrefix() + "Run";
        ATTACK_ANI_NAME = "BaseLayer." + ClipPrefix() + "Attack";
        DIE_1_ANI_NAME = "BaseLayer." + ClipPrefix() + "Die1";
        DIE_2_ANI_NAME = "BaseLayer." + ClipPrefix() + "Die2";
        DIE_3_ANI_NAME = "BaseLayer." + ClipPrefix() + "Die3";
        _npcAnimator = (Animator)_npcView.GetComponent(typeof(Animator));
        ApplyLayerWeights();
        _npcAnimator.SetInteger("State", BORN_STATE);
        // Replaces the base per-state durations with six entries indexed by state number.
        STATE_TIME_INTERVAL = new float[] { 0.6f, 0f, 0f, 3.4f, 3.4f, 3.4f };
    }

    /// <summary>
    /// Subclasses number their own states consecutively from S_DERIVED_STA.
    /// </summary>
    [NonSerialized]
    protected static int FirstDerivedState = S_DERIVED_STA;

    [NonSerialized]
    protected static int SecondDerivedState = S_DERIVED_STA + 1;

    [NonSerialized]
    protected static int ThirdDerivedState = S_DERIVED_STA + 2;

    /// <summary>
    /// Layers 1 and 2 are forced to full weight only when present, so a controller with a single
    /// layer is left untouched.
    /// </summary>
    /// <summary>Sends the animator to the given state without changing the logic state.</summary>
    protected virtual void __n7eddc22b5fb2e3edcb7fbd4f(int state)
    {
        _npcAnimator.SetInteger("State", state);
    }

    /// <summary>
    /// Called by the constructor and whenever the animator resumes from a freeze.
    /// </summary>
    public virtual void ApplyLayerWeights()
    {
        if (_npcAnimator.layerCount >= 2)
            _npcAnimator.SetLayerWeight(1, 1f);
        if (_npcAnimator.layerCount >= 3)
            _npcAnimator.SetLayerWeight(2, 1f);
    }

    public override void UpdateAnimationState()
    {
        // On later frames, a zero scale is restored unless the NPC is frozen, a sheep or in an
        // earthquake.
        if (!_firstUpdate)
            _firstUpdate = true;
        else if (_npcTransform.localScale == Vector3.zero && !IsColdOrSheep () && !isInEarthQuake ())
            _npcTransform.localScale = Vector3.one * _originLocalScale;

        // During the level's action state, the animator is stopped, sounds are paused and nothing
        // else updates this frame.
        if (MonoBasicLevel.levelManager.IsInActionState()) {
            if (_npcAnimator.speed != 0) {
                _npcAnimator.speed = 0;
                for (int i = 0; i < _soundList.Count; i++)
                if (_soundList[i].isPlaying) _soundList[i].Pause();
            }
            return;
        }
        else {

        if (!IsStunned () && !IsColdOrSheep ()) {
            // On resuming, layer weights are reapplied and sounds paused midway (nonzero time) are
            // played again.
            if (_npcAnimator.speed == 0)
            {
                _npcAnimator.speed = 1.0f;
                ApplyLayerWeights();
                for (int i = 0; i < _soundList.Count; i++)
                if (_soundList[i].time != 0) PlaySound(i);
            }
        }
        else if (_npcAnimator.speed != 0) {
            _npcAnimator.speed = 0;
            for (int i = 0; i < _soundList.Count; i++)
            if (_soundList[i].isPlaying) _soundList[i].Pause();
        }

        UpdateMovement();
        // While either HasBuffTypeId04 or HasBuffTypeId24 is true, idle motion is skipped and only
        // the local instance applies knockback. While teleporting without those buffs, neither
        // runs.
        if (!_inTeleport && !_buffManager.HasBuffTypeId04() && !_buffManager.HasBuffTypeId24())
            UpdateIdleMotion();
        else if (_buffManager.HasBuffTypeId04() || _buffManager.HasBuffTypeId24())
            if (_isLocal)
                UpdateRetreat();
        UpdateState();
        UpdateDotState();
        UpdateHPBar();
        _buffManager.UpdateBuffs();
        if (!RuntimeServices.EqualityOperator(_iceCoffinEffect, null))
            _iceCoffinEffect.UpdateEffect();
        if (_bubbleFace != null)
            UpdateBubbleFacePosition();
        if (_evilKingEyeEffect != null)
            _evilKingEyeEffect.UpdateEffect();
        Flash();
        }
    }

    public override bool IsBornAnimationPlaying()
    {
        // Compares layer 0's current state hash with the full "BaseLayer." path, so the built name
        // must match the controller's state exactly.
        return _npcAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash(BORN_ANI_NAME);
    }

    protected override void ApplyHit(bool hitFlag, float damage, int hitType, int weaponType, int skillType, int effectType, int comboIndex, BasicPlayer attacker)
    {
        // Empty HP or zero damage skips the hit entirely; a real hit clears the retreat flag.
        if (!_HP.IsEmpty() && damage != 0) {
            base.ApplyHit(hitFlag, damage, hitType, weaponType, skillType, effectType, comboIndex, attacker);
            _retreatHit = false;
        }
    }

    public override void TakeDamage(int retreatDistance, float retreatAngle)
    {
        if (_HP.IsEmpty())
            return;
        base.TakeDamage(retreatDistance, retreatAngle);
        // Only knockback received while in the run state is flagged.
        if (_currentState == RUN_STATE)
            _retreatHit = true;
    }
}
