/*
 * Runs a pooled freeze-explosion effect with two fade flashers, one for the main body and one for
 * the child named Ground. Each Tick counts down the remaining animation time, and once 1.25 s or
 * less is left it starts both fades together. SetOriginalScale sets a uniform scale on the whole
 * effect, and Activate copies that value onto the Ground child. Deactivate must only be called on
 * an active instance; it parks the effect at the minimum camera height, rewinds and stops the
 * clip, and resets both flashers for reuse.
 */
using System;
using UnityEngine;
using Object = System.Object;


///<summary>
/// 冰冻炸裂特效
///</summary>
[Serializable]
public class FreezeExplodeEffectParticle : BasePreAnimatedParticle
{
    /// <summary>
    /// 闪烁器
    /// </summary>
    protected Flasher _fadeFlasher;
    protected Flasher _groundFadeFlasher;
    [NonSerialized]
    static float FadeStartTime = 1.25f;
    [NonSerialized]
    static float AnimationSpeed =1f;

    public FreezeExplodeEffectParticle(Transform particle, int typeId, int poolIndex) : base(particle, typeId, poolIndex)
    {
        particle.localScale = Vector3.one * 0.9f;
        this._particleAnimation[ParticleData.fgu[base.GetTypeId()]].speed = AnimationSpeed;
        // The remaining time is divided by the playback speed so it stays in real seconds. At
        // speed 1 it is unchanged, and at speed 2 a 1.5 s clip would leave 0.75 s.
        _aniLeftTime /= AnimationSpeed;
        this._fadeFlasher = new Flasher(this._particleTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, ParticleData.fhx, ParticleData.fhy, ParticleData.fhz, ParticleData.fia, Flasher.ColorFlag);

        (this._particleTransform.Find("Ground").GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");

        
        // The shader is replaced before this flasher is built, so the flasher gets the ground
        // renderer already set to the platform colour-effect shader.
        this._groundFadeFlasher = new Flasher(this._particleTransform.Find("Ground").GetComponent("MeshRenderer") as MeshRenderer, ParticleData.fih, ParticleData.fii, ParticleData.fij, ParticleData.fik, Flasher.ColorFlag);
    }

    public override void Tick()
    {
        if (base.IsActive())
        {
            _aniLeftTime -= Time.deltaTime;
            if(_aniLeftTime <= FadeStartTime)
            {
                // Both fades are started only when the body flasher is not flashing, which keeps
                // them from restarting every frame below the threshold.
                if(!_fadeFlasher.IsFlashing())
                {
                    _fadeFlasher.Start(ParticleData.fib);
                    _groundFadeFlasher.Start(ParticleData.fil);
                }
            }
            this._fadeFlasher.Update();
            this._groundFadeFlasher.Update();
        }
    }

    public override void Deactivate()
    {
        // A second Deactivate throws, so callers must track whether the instance is active.
        if(!_isActive)throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        this._isActive = false;
        Vector3 position = this._particleTransform.position;
        int minZ = GlobalVars.MinCameraHeight;
        float newZ;
        // Only z changes. Moving the effect to the minimum camera height takes it out of view
        // without changing x or y.
        position.z = newZ = minZ;
        Vector3 newPosition;
        this._particleTransform.position = newPosition = position;
        // The clip is rewound before stopping so the next activation plays it from the start.
        this._particleAnimation[ParticleData.fgu[base.GetTypeId()]].time = 0;
        this._particleAnimation.Stop();
        this._fadeFlasher.Reset();
        this._groundFadeFlasher.Reset();
    }

    public virtual void SetOriginalScale(float param)
    {
        this._originalLocalScale = param;
		Vector3 unit = Vector3.one;
		Vector3 scale;
        // This overrides the 0.9 scale set in the constructor.
        this._particleTransform.localScale = scale = unit * this._originalLocalScale;
    }

    public override void Activate(Vector3 param, Boolean flip)
    {
        base.Activate(param, flip);
        Vector3 unit = Vector3.one;
        Vector3 groundScale;
        // The Ground child takes the same value as a local scale on top of the parent's scale. For
        // example, a value of 0.9 on both gives the ground an effective 0.81.
        this._particleTransform.Find("Ground").localScale = groundScale = unit * this._originalLocalScale;
    }
}
