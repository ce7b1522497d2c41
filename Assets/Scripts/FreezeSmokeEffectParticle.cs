/*
 * Runs a pooled freeze-smoke effect that fades out during the last second of its animation. The
 * constructor sets a 1.3 scale and builds a fade flasher on the first child Renderer. Tick counts
 * down the remaining time and starts the fade once at most 1 s is left, and Activate can then
 * replace the whole scale with a caller-supplied vector. Deactivate, valid only while active,
 * parks the effect at minimum camera height, rewinds and stops the clip, and resets the flasher.
 */
using System;
using UnityEngine;
using Object = System.Object;


///<summary>
/// 冰冻烟雾特效
///</summary>
[Serializable]
public class FreezeSmokeEffectParticle : BasePreAnimatedParticle
{
    /// <summary>
    /// 闪烁器
    /// </summary>
    protected Flasher _fadeFlasher;
    [NonSerialized]
    static float FadeStartTime =1f;
    [NonSerialized]
    static float AnimationSpeed = 1f;

    public FreezeSmokeEffectParticle(Transform particle, int typeId, int poolIndex) : base(particle, typeId, poolIndex)
    {
        particle.localScale = Vector3.one * 1.3f;
        this._particleAnimation[ParticleData.fgu[base.GetTypeId()]].speed = AnimationSpeed;
        // This keeps the countdown in real seconds; it has no effect while the speed is 1.
        _aniLeftTime /= AnimationSpeed;
        this._fadeFlasher = new Flasher(this._particleTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, ParticleData.fic, ParticleData.fid, ParticleData.fie, ParticleData.fif, Flasher.ColorFlag);
    }

    public override void Tick()
    {
        if (base.IsActive())
        {
            _aniLeftTime -= Time.deltaTime;
            if(_aniLeftTime <= FadeStartTime)
            {
                // The fade is started only when the flasher is idle, so it is not restarted every
                // frame during the last second.
                if(!_fadeFlasher.IsFlashing())this._fadeFlasher.Start(ParticleData.fig);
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
        // The clip is rewound to zero before stopping so a reused instance plays from the start.
        this._particleAnimation[ParticleData.fgu[base.GetTypeId()]].time = 0;
        this._particleAnimation.Stop();
        this._fadeFlasher.Reset();
    }

    public override void Activate(Vector3 param, Boolean flip, Vector3 param2)
    {
        base.Activate(param, flip);
        Vector3 destScale = param2;
        Vector3 scale;
        // This replaces the 1.3 scale from the constructor; for example, passing (2,2,2) makes the
        // smoke 2 units in every axis.
        this._particleTransform.localScale = scale = destScale;
    }
}
