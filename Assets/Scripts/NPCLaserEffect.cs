/*
 * Drives a pooled laser effect whose animation loops a middle section until the caller-given
 * lifetime nears its end. Activate sets the facing by the sign of x scale, plays the clip, takes
 * the lifetime from the caller and sets the emission colour on the gun mesh. Tick freezes the clip
 * and the countdown while the level manager is in its action state. Otherwise it resumes at speed
 * 1, jumps back from 0.68 to 0.55 of the clip while enough time remains, and counts down.
 * Deactivate is valid only while active; it parks the effect at minimum camera height and rewinds
 * and stops the clip.
 */
using System;
using UnityEngine;
using Object = System.Object;


///<summary>
/// NPC激光特效
///</summary>
[Serializable]
public class NPCLaserEffect : BasePreAnimatedParticle
{
    /// <summary>
    /// 动画状态
    /// </summary>
    protected AnimationState _animation;
    [NonSerialized]
    static float AnimationSpeed =1f;
    [NonSerialized]
    static float LoopStartTime =0.55f;
    [NonSerialized]
    static float LoopEndTime = 0.68f;

    public NPCLaserEffect(Transform particle, int typeId, int poolIndex) : base(particle, typeId, poolIndex)
    {

        // The clip's state is cached once so Tick can change its speed and time without looking it
        // up by name every frame.
        _animation = this._particleAnimation[ParticleData.fgu[base.GetTypeId()]];
        _animation.speed = AnimationSpeed;
        _aniLeftTime /= AnimationSpeed;
    }

    public override void Activate(Vector3 param, Boolean flip, float param2, Color color)
    {
        base.Activate(param);
        // flip=true keeps a positive x scale, while flip=false negates it and mirrors the laser
        // horizontally. The y and z scales are left untouched.
        if(flip)
        {
            float scaleX = this._originalLocalScale;
            Vector3 scale = this._particleTransform.localScale;
            float newScaleX;
            scale.x = newScaleX = scaleX;
            Vector3 newScale;
            this._particleTransform.localScale = newScale = scale;
        }
        else
        {
            float flippedScaleX = -this._originalLocalScale;
            Vector3 flippedScale = this._particleTransform.localScale;
            float newFlippedScaleX;
            flippedScale.x = newFlippedScaleX = flippedScaleX;
            Vector3 newFlippedScale;
            this._particleTransform.localScale = newFlippedScale = flippedScale;
        }
        // An empty clip name skips the play call.
        if(!String.IsNullOrEmpty(ParticleData.fgu[base.GetTypeId()]))
        {
            Boolean played = this._particleAnimation.Play(ParticleData.fgu[base.GetTypeId()]);
        }
        // This overwrites the time computed in the constructor, so the caller's value is the
        // lifetime the loop logic counts against.
        this._aniLeftTime = param2;
        this._particleTransform.Find("BossLaserGun_Skin").renderer.material.SetColor("_Emission", color);
    }

    public override void Tick()
    {
        if (base.IsActive())
        {
            if(MonoBasicLevel.levelManager.IsInActionState())
            {
                // The cast checks that the cached state still exists before setting it. The
                // countdown below is also skipped here, so the lifetime pauses too.
                if((Boolean)_animation)_animation.speed = 0;
            }
            else
            {
                if((Boolean)_animation)_animation.speed = 1;
                if(_animation.time > LoopEndTime)
                {
                    // While the remaining time is above fgv[type] × 0.32, the clip jumps back to
                    // 0.55 and the 0.55–0.68 section repeats. For example, an entry of 2 gives a
                    // limit of 0.64 s; below that, the clip plays through to its end.
                    if(!(_aniLeftTime <= ParticleData.fgv[base.GetTypeId()] * (1f - LoopEndTime)))_animation.time = LoopStartTime;
                }
                _aniLeftTime -= Time.deltaTime;
            }
        }
    }

    public override void Deactivate()
    {
        if(!_isActive)throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        this._isActive = false;
        Vector3 position = this._particleTransform.position;
        int minZ = GlobalVars.MinCameraHeight;
        float newZ;
        position.z = newZ = minZ;
        Vector3 newPosition;
        this._particleTransform.position = newPosition = position;
        this._particleAnimation[ParticleData.fgu[base.GetTypeId()]].time = 0;
        this._particleAnimation.Stop();
    }
}
