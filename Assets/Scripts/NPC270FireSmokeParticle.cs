/*
 * Plays a pooled fire-smoke effect at 0.6 scale and fades it out near the end of its animation.
 * Tick counts down the remaining animation time and, with 0.334 s or less left, starts the fade
 * flasher whenever it is not already flashing. Deactivate is valid only while active; it parks the
 * effect at minimum camera height, rewinds and stops the clip, and resets the flasher so the
 * pooled instance can be reused.
 */
using System;
using UnityEngine;
using Object = System.Object;


///<summary>
/// 火烟特效
///</summary>
[Serializable]
public class NPC270FireSmokeParticle : BasePreAnimatedParticle
{
    /// <summary>
    /// 闪烁器
    /// </summary>
    protected Flasher _fadeFlasher;
    [NonSerialized]
    static float FadeStartTime =0.334f;
    [NonSerialized]
    static float AnimationSpeed = 1;

    public NPC270FireSmokeParticle(Transform particle, int typeId, int poolIndex) : base(particle, typeId, poolIndex)
    {
        particle.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        this._particleAnimation[ParticleData.fgu[base.GetTypeId()]].speed = AnimationSpeed;
        // The remaining time is divided by the playback speed to keep it in real seconds; at speed
        // 1 it is unchanged.
        _aniLeftTime /= AnimationSpeed;
        this._fadeFlasher = new Flasher(this._particleTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, ParticleData.flb, ParticleData.flc, ParticleData.fld, ParticleData.fle, Flasher.ColorFlag);
    }

    public override void Tick()
    {
        if (base.IsActive())
        {
            _aniLeftTime -= Time.deltaTime;
            if(_aniLeftTime <= FadeStartTime)
            {
                // Guarding on IsFlashing keeps the fade from being restarted every frame once
                // below the threshold.
                if(!_fadeFlasher.IsFlashing())this._fadeFlasher.Start(ParticleData.flf);
            }
            this._fadeFlasher.Update();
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
        // The clip is rewound before stopping so the next activation starts at frame zero.
        this._particleAnimation[ParticleData.fgu[base.GetTypeId()]].time = 0;
        this._particleAnimation.Stop();
        this._fadeFlasher.Reset();
    }
}
