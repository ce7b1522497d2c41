/*
 * Shows a pooled instant-kill effect that bounces in from zero scale and fades out near the end of
 * its lifetime. Activate sets the facing by yaw and starts a 0.5 s bounce toward a scale of 0.45
 * with ratio 5. Tick counts down the remaining time, updates the fade flasher, starts the fade
 * once 0.33 s or less is left, and advances the bounce. Deactivate throws unless the instance is
 * active, then parks it at minimum camera height and resets the flasher.
 */
using System;
using UnityEngine;
using Object = System.Object;


///<summary>
/// 秒杀特效
///</summary>
[Serializable]
public class InstantKillEffectParticle : BasePreAnimatedParticle
{
    /// <summary>
    /// 闪烁器
    /// </summary>
    protected Flasher _fadeFlasher;
    /// <summary>
    /// Animates the transform's scale from zero to BounceScale; Tick must call it every frame or
    /// the scale stops changing.
    /// </summary>
    protected Bounce _bounce;
    [NonSerialized]
    static float FadeStartTime = 0.33f;
    [NonSerialized]
    protected static float BounceDuration = 0.5f;
    [NonSerialized]
    protected static Vector3 BounceScale = new Vector3(0.45f, 0.45f, 0.45f);
    [NonSerialized]
    protected static float BounceRatio = 5;

    public InstantKillEffectParticle(Transform particle, int typeId, int poolIndex) : base(particle, typeId, poolIndex)
    {
        this._fadeFlasher = new Flasher(this._particleTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, ParticleData.fkr, ParticleData.fks, ParticleData.fkt, ParticleData.fku, Flasher.ColorFlag);
        this._bounce = new Bounce();
    }

    public override void Tick()
    {
        if (base.IsActive())
        {
            _aniLeftTime -= Time.deltaTime;
            ///闪烁
            this._fadeFlasher.Update();
            // The fade is started only when the flasher is idle. Because Update runs before this
            // check, a fade started here is first advanced on the next frame's Tick.
            if(_aniLeftTime <= FadeStartTime)
            {
                if(!_fadeFlasher.IsFlashing()) {
                    _fadeFlasher.Start(ParticleData.fkv);
                }
            }
            _bounce.Tick();
        }
    }

    public override void Activate(Vector3 param, Boolean flip)
    {
        base.Activate(param, flip);
        // flip=true gives yaw 0, and flip=false turns the effect 180° around y to face the other
        // way.
        int tempVal = !flip ? 180 : 0;
        Vector3 angles = this._particleTransform.localEulerAngles;
        float angleY;
        angles.y = angleY = tempVal;
        Vector3 newAngles;
        this._particleTransform.localEulerAngles = newAngles = angles;
        // Each activation restarts the bounce from a zero vector, so a reused instance always
        // grows in again.
        _bounce.Begin(base.GetTransform().gameObject, BounceDuration, new Vector3(0f, 0f, 0f), BounceScale, BounceRatio);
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
        // Only z is moved, to the minimum camera height, which hides the effect while leaving x
        // and y as they were.
        this._particleTransform.position = newPosition = position;
        this._fadeFlasher.Reset();
    }
}
