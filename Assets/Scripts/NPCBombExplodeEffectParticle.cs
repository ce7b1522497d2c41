/*
 * Plays a pooled bomb-explosion effect made of a skinned bomb mesh and a ground mesh, each with
 * its own fade flasher that runs on the same ParticleData settings. The constructor switches the
 * ground to the platform colour-effect shader, and Tick starts both fades together once 0.33 s or
 * less of the animation remains. SetVariant swaps both meshes to one of three materials loaded
 * from the asset bundle, and SetOriginalScale sets a uniform scale. Deactivate is only valid while
 * active; it parks the effect at minimum camera height, rewinds and stops the clip, and resets
 * both flashers.
 */
using System;
using UnityEngine;
using Object = System.Object;


///<summary>
/// NPC炸弹爆炸特效
///</summary>
[Serializable]
public class NPCBombExplodeEffectParticle : BasePreAnimatedParticle
{
    /// <summary>
    /// 闪烁器
    /// </summary>
    protected Flasher _fadeFlasher;
    protected Flasher _groundFadeFlasher;
    [NonSerialized]
    public static int Variant1Id;
    [NonSerialized]
    static float FadeStartTime =0.33f;
    [NonSerialized]
    static float AnimationSpeed = 1;
    [NonSerialized]
    public static int Variant2Id = 1;
    [NonSerialized]
    public static int Variant3Id = 2;

    public NPCBombExplodeEffectParticle(Transform particle, int typeId, int poolIndex) : base(particle, typeId, poolIndex)
    {
        // SetOriginalScale later replaces this 1.4 default.
        particle.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        this._particleAnimation[ParticleData.fgu[base.GetTypeId()]].speed = AnimationSpeed;
        _aniLeftTime /= AnimationSpeed;

        // The renderer found by name is cast to SkinnedMeshRenderer; if it is another renderer
        // type, the cast yields null.
        this._fadeFlasher = new Flasher(this._particleTransform.Find("NPCBomb_Skin").renderer as SkinnedMeshRenderer, ParticleData.fio, ParticleData.fip, ParticleData.fiq, ParticleData.fir, Flasher.ColorFlag);
        (this._particleTransform.Find("NPCBombExplodeGround").GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
        // Built after the shader swap on the line above, so the ground flasher sees the renderer
        // already using that shader.
        this._groundFadeFlasher = new Flasher(this._particleTransform.Find("NPCBombExplodeGround").GetComponent("MeshRenderer") as MeshRenderer, ParticleData.fio, ParticleData.fip, ParticleData.fiq, ParticleData.fir, Flasher.ColorFlag);
    }

    public override void Tick()
    {
        if (base.IsActive())
        {
            _aniLeftTime -= Time.deltaTime;
            if(_aniLeftTime <= FadeStartTime)
            {
                // Only the body flasher is checked; the ground flasher is started in the same
                // step, so the two stay in step.
                if(!_fadeFlasher.IsFlashing())
                {
                    _fadeFlasher.Start(ParticleData.fis);
                    _groundFadeFlasher.Start(ParticleData.fis);
                }
            }
            this._fadeFlasher.Update();
            this._groundFadeFlasher.Update();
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
        // The clip is rewound to zero and stopped so the next activation plays from the start.
        this._particleAnimation[ParticleData.fgu[base.GetTypeId()]].time = 0;
        this._particleAnimation.Stop();
        // Both flashers are reset so a pooled instance does not carry a partial fade into its next
        // use.
        this._fadeFlasher.Reset();
        this._groundFadeFlasher.Reset();
    }

    public virtual void SetVariant(int variant)
    {
        int selected = variant;
        // The ids are checked in order and the first match wins. An id that matches none of them
        // leaves the current materials unchanged. For example, SetVariant(1) with the default ids
        // loads NPCBombEffect2.
        if (selected == Variant1Id)
        {
            // The loaded material is assigned to both the ground and the skin, so the two always
            // show the same variant.
            this._particleTransform.Find("NPCBombExplodeGround").renderer.material = AssetBundleDataV2.LoadAsset("Effect/Particle/NPCBombEffect1") as Material;
            (this._particleTransform.Find("NPCBombExplodeGround").GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
            this._particleTransform.Find("NPCBomb_Skin").renderer.material = AssetBundleDataV2.LoadAsset("Effect/Particle/NPCBombEffect1") as Material;
        }
        else
        {
            if (selected == Variant2Id)
            {
                this._particleTransform.Find("NPCBombExplodeGround").renderer.material = AssetBundleDataV2.LoadAsset("Effect/Particle/NPCBombEffect2") as Material;
                (this._particleTransform.Find("NPCBombExplodeGround").GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
                this._particleTransform.Find("NPCBomb_Skin").renderer.material = AssetBundleDataV2.LoadAsset("Effect/Particle/NPCBombEffect2") as Material;
            }
            else
            {
                if (selected == Variant3Id)
                {
                    this._particleTransform.Find("NPCBombExplodeGround").renderer.material = AssetBundleDataV2.LoadAsset("Effect/Particle/NPCBombEffect3") as Material;
                    (this._particleTransform.Find("NPCBombExplodeGround").GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
                    this._particleTransform.Find("NPCBomb_Skin").renderer.material = AssetBundleDataV2.LoadAsset("Effect/Particle/NPCBombEffect3") as Material;
                }
            }
        }
    }

    public virtual void SetOriginalScale(float param)
    {
        this._originalLocalScale = param;
		Vector3 unit = Vector3.one;
		Vector3 scale;
        // This replaces the 1.4 set in the constructor; for example, a value of 2 gives a scale of
        // (2,2,2).
        this._particleTransform.localScale = scale = unit * this._originalLocalScale;
    }
}
