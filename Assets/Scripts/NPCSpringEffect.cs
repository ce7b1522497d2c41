/*
 * Plays a pooled spring effect that follows an NPC and fades out near the end of its animation.
 * The constructor sets a 0.85 scale, a 1.2 playback speed, a render queue and a fade flasher on
 * the spring's skinned mesh. After SetNpcTransform, every Tick places the effect 90 units above
 * the NPC and 10 units lower in z, counts down the remaining time and starts the fade once 0.25 s
 * or less is left. Deactivate is valid only while active; it parks the effect at minimum camera
 * height, rewinds and stops the clip, and resets the flasher.
 */
using System;
using UnityEngine;
using Object = System.Object;


///<summary>
/// NPC弹簧特效
///</summary>
[Serializable]
public class NPCSpringEffect : BasePreAnimatedParticle
{
    /// <summary>
    /// 闪烁器
    /// </summary>
    protected Flasher _fadeFlasher;
    /// <summary>
    /// The transform to follow. It is not cleared by Deactivate, so a reused instance follows its
    /// old target until SetNpcTransform is called again.
    /// </summary>
    private Transform _npcTransform;
    [NonSerialized]
    static float FadeStartTime =0.25f;
    [NonSerialized]
    static float AnimationSpeed = 1.2f;

    public NPCSpringEffect(Transform particle, int typeId, int poolIndex) : base(particle, typeId, poolIndex)
    {
        particle.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        this._particleAnimation[ParticleData.fgu[base.GetTypeId()]].speed = AnimationSpeed;
        // At 1.2 times speed the clip finishes sooner, so the remaining time shrinks to match; for
        // example, 1.2 s becomes 1.0 s.
        _aniLeftTime /= AnimationSpeed;

        // The render queue on the spring skin's material is set from ParticleData.fim before the
        // flasher is built on the same renderer.
        this._particleTransform.Find("NPCSpringSkin").renderer.material.renderQueue = ParticleData.fim;
        this._fadeFlasher = new Flasher(this._particleTransform.Find("NPCSpringSkin").GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer, ParticleData.flv, ParticleData.flw, ParticleData.flx, ParticleData.fly, Flasher.ColorFlag);
    }

    public virtual void SetNpcTransform(Transform t)
    {
        this._npcTransform = t;
    }

    public override void Tick()
    {
        if (base.IsActive())
        {
            ///特效贴在NPC头上
            if((Boolean)this._npcTransform)this._particleTransform.position = new Vector3(this._npcTransform.position.x, this._npcTransform.position.y + 90, this._npcTransform.position.z - 10);
            _aniLeftTime -= Time.deltaTime;
            if(_aniLeftTime <= FadeStartTime)
            {
                // Once 0.25 real seconds or less remain, the fade starts only when the flasher is
                // idle, so it is not restarted every frame.
                if(!_fadeFlasher.IsFlashing())this._fadeFlasher.Start(ParticleData.flz);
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
        // The clip is rewound and stopped so a reused spring plays from its first frame.
        this._particleAnimation[ParticleData.fgu[base.GetTypeId()]].time = 0;
        this._particleAnimation.Stop();
        this._fadeFlasher.Reset();
    }
}
