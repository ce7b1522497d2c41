/*
 * Shows a pooled blindness effect that bounces in on activation and returns itself to the particle
 * manager after an explicit fade-out. Unlike the timed effects, it keeps no countdown; it stays up
 * until BeginFadeOut is called. Tick updates the flasher, releases the particle under
 * ParticleData.ffy once a requested fade has finished, and advances the bounce. Activate clears
 * the fade request so a reused instance is not released at once.
 */
using System;
using UnityEngine;
using Object = System.Object;


///<summary>
/// 失明特效
///</summary>
[Serializable]
public class NPCBlindEffectParticle : BasePreAnimatedParticle
{
    /// <summary>
    /// 闪烁器
    /// </summary>
    protected Flasher _fadeFlasher;

    /// <summary>
    /// Set by BeginFadeOut; Tick uses it to tell a finished fade apart from a flasher that was
    /// never started.
    /// </summary>
    protected bool _faded;

    protected Bounce _bounce;

    [NonSerialized]
    static float FadeStartTime =0.33f;
    [NonSerialized]
    protected static float BounceDuration = 0.5f;
    [NonSerialized]
    protected static float BounceRatio = 3;

    public NPCBlindEffectParticle(Transform particle, int typeId, int poolIndex) : base(particle, typeId, poolIndex)
    {
        this._fadeFlasher = new Flasher(this._particleTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, ParticleData.fkh, ParticleData.fki, ParticleData.fkj, ParticleData.fkk, Flasher.ColorFlag);
        this._bounce = new Bounce();
    }

    public virtual void BeginFadeOut()
    {
        // The flasher is started before the flag is set, so on the next Tick IsFlashing is already
        // true and the release waits for the fade to end.
        _fadeFlasher.Start(ParticleData.fkl);
        _faded = true;
    }

    public override void Tick()
    {
        if (base.IsActive())
        {
            this._fadeFlasher.Update();
            // Both conditions are needed: without _faded, an idle flasher on a freshly activated
            // effect would release it on the first frame.
            if(!_fadeFlasher.IsFlashing() && _faded)
            MonoBasicLevel.levelManager.GetParticleManager().ReleaseParticle(ParticleData.ffy, this);
            _bounce.Tick();
        }
    }

    public override void Activate(Vector3 param, Boolean flip, Vector3 dest)
    {
        base.Activate(param, flip);
        // The bounce grows from a zero vector to the caller's dest with ratio 3 over 0.5 s.
        _bounce.Begin(base.GetTransform().gameObject, BounceDuration, new Vector3(0f, 0f, 0f), dest, BounceRatio);
        // The flag is cleared because a pooled instance keeps its value from its last use.
        _faded = false;
    }

    public override void Deactivate()
    {
        if (!_isActive)
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        this._isActive = false;
        Vector3 position = this._particleTransform.position;
        int minZ = GlobalVars.MinCameraHeight;
        float newZ;
        position.z = newZ = minZ;
        Vector3 newPosition;
        this._particleTransform.position = newPosition = position;
        this._fadeFlasher.Reset();
    }
}
