/*
 * Plays a pooled sword effect at 0.2 scale and fades it out during the last half-second of its
 * animation. Its fade flasher uses the same ParticleData fields (fic to fif, count fig) as
 * FreezeSmokeEffectParticle, so changing those fields changes both effects. Deactivate is only
 * valid on an active instance; it moves the effect to minimum camera height, rewinds and stops the
 * clip, and resets the flasher.
 */
using System;
using UnityEngine;
using Object = System.Object;


///<summary>
/// NPC290剑特效
///</summary>
[Serializable]
public class NPC290SwordEffectParticle : BasePreAnimatedParticle
{
    /// <summary>
    /// 闪烁器
    /// </summary>
    protected Flasher _fadeFlasher;
    [NonSerialized]
    static float FadeStartTime = 0.5f;
    [NonSerialized]
    static float AnimationSpeed = 1;

    public NPC290SwordEffectParticle(Transform particle, int typeId, int poolIndex) : base(particle, typeId, poolIndex)
    {
        particle.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        this._particleAnimation[ParticleData.fgu[base.GetTypeId()]].speed = AnimationSpeed;
        // This keeps the countdown in real seconds when AnimationSpeed changes; at 1 it has no
        // effect.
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
                // The fade starts only when the flasher is idle once 0.5 s or less remains, so it
                // is not restarted each frame.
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
        // The clip is rewound to zero and then stopped so a reused instance plays from its first
        // frame.
        this._particleAnimation[ParticleData.fgu[base.GetTypeId()]].time = 0;
        this._particleAnimation.Stop();
        this._fadeFlasher.Reset();
    }
}
