/*
 * Grows a particle effect on an NPC's head with a bouncing scale loop and drives two flashers, one
 * on the effect and one on the NPC. The constructor instantiates the prefab at zero scale, so
 * nothing shows until Activate is called and SetDestScale has given a non-zero target.
 * UpdateEffect must run every frame: it deactivates the effect when the NPC's
 * __n1e41fa5a397c649fafed65ef() returns true, updates both flashers and sets the scale. Deactivate
 * starts a one-shot fade and keeps the bounce running until that fade ends; DestroyEffect resets
 * both flashers and destroys the instance.
 */
using System;
using UnityEngine;

///<summary>
///
///boss专属特效
///
///</summary>
[Serializable]
public class EvilKingEyeEffectParticle
{
    private BaseNPC _npc;

    GameObject _particle;

    /// <summary>
    /// Flashes the NPC's own renderer for as long as the effect is active; Activate starts it with
    /// a count of 999 and Deactivate resets it.
    /// </summary>
    Flasher _npcFlasher;
    [NonSerialized]
    static float FadeThreshold = 0.33f;
    [NonSerialized]
    static Color NpcFlashColor = new Color(0.658f, 0f, 0.867f, 1) * 10;
    [NonSerialized]
    static float NpcFlashFadeTime = 0.2f;
    [NonSerialized]
    static float NpcFlashHoldTime = 1;
    [NonSerialized]
    static float NpcFlashWaitTime;
    [NonSerialized]
    static int NpcFlashCount = 999;

    /// <summary>
    /// Flashes the effect's own MeshRenderer toward a colour with zero alpha. While it is flashing
    /// after Deactivate, the effect stays visible.
    /// </summary>
    Flasher _fadeFlasher;
    [NonSerialized]
    static Color FadeColor = new Color(1, 1, 1, 0);
    [NonSerialized]
    static float FadeTime = 0.2f;
    [NonSerialized]
    static float FadeHoldTime = 1;
    [NonSerialized]
    static float FadeWaitTime;
    [NonSerialized]
    static int FadeCount = 1;

    bool _active;
    float _pastTime;
    /// <summary>
    /// Controls how far the bounce overshoots; 5 is set in the constructor.
    /// </summary>
    float _bounceRatio;
    /// <summary>
    /// After the first pass, time wraps back to this value rather than to zero, so later passes
    /// only repeat the tail of the curve.
    /// </summary>
    float _bounceCirleStartTime;
    float _bounceCirleEndTime;
    /// <summary>
    /// Target scale at the end of each bounce pass; it stays the zero vector until SetDestScale is
    /// called.
    /// </summary>
    Vector3 _destScale;

    public EvilKingEyeEffectParticle(BaseNPC npc)
    {
        _bounceRatio = 5;
        _bounceCirleStartTime = 0.1f;
        _bounceCirleEndTime = 0.5f;

        _npc = npc;

        GameObject prefab = (AssetBundleDataV2.LoadAsset("Effect/Particle/EvilKingsEyeEffect") as GameObject);
        _particle = (GameObject)UnityEngine.Object.Instantiate(prefab);
        _particle.transform.parent = npc.__n58691fae609bc279e385057c();
        // Starts at zero scale so the instance stays hidden until it is activated.
        _particle.transform.localScale = Vector3.zero;
        _particle.transform.localPosition = NPCData.GetHeadOffset(_npc.__n9652595f37edd08c51dfa265());
        _fadeFlasher = new Flasher(_particle.transform.GetComponent(typeof(MeshRenderer)) as MeshRenderer, FadeColor, FadeTime, FadeHoldTime, FadeWaitTime, Flasher.ColorFlag);
        _npcFlasher = new Flasher(_npc.__n8ee1a3c3b090eb0882d86423(), NpcFlashColor, NpcFlashFadeTime, NpcFlashHoldTime, NpcFlashWaitTime, Flasher.ColorFlag);
    }

    public virtual void SetDestScale(Vector3 scale)
    {
        _destScale = scale;
    }

    public virtual void UpdateEffect()
    {
        if (_npc.__n1e41fa5a397c649fafed65ef())
        {
            if(_active)
            {
                Deactivate();
            }
        }
        _npcFlasher.Update ();
        _fadeFlasher.Update ();
        if(_active || _fadeFlasher.IsFlashing())
        {
            _pastTime += Time.deltaTime;
            // Time never exceeds the end time, so progress below stays within -1 to 0.
            _pastTime = _pastTime <= _bounceCirleEndTime ? _pastTime : _bounceCirleStartTime;

            float progress = _pastTime / _bounceCirleEndTime - 1;
            float ratio = _bounceRatio;
            // This is a back-ease-out curve with ratio 5. At t=0 the progress is -1 and the factor
            // is 0. At t=0.1 the progress is -0.8 and the factor is 1.128. At t=0.3 the factor is
            // 1.416. At t=0.5 the factor is 1. After the first pass from zero, the scale cycles
            // between 1.128 and 1.416 times _destScale and back to 1.
            Vector3 scale = (((ratio + 1) * progress + ratio) * progress * progress + 1) * _destScale;
            _particle.transform.localScale = scale;
        }
        else
        {
            // Once the effect is inactive and the fade flasher has finished, the effect is
            // collapsed to zero scale instead of being destroyed.
            _particle.transform.localScale = Vector3.zero;
        }

    }

    public virtual void Activate()
    {
        _active = true;
        // Restarting from zero replays the full grow-in from zero scale, not the shorter looping
        // tail.
        _pastTime = 0;

        _npcFlasher.Start(NpcFlashCount);
        // Any fade left over from an earlier Deactivate is cleared so it cannot keep the effect
        // visible.
        _fadeFlasher.Reset();
    }

    public virtual void Deactivate()
    {
        _active = false;

        _npcFlasher.Reset();
        // The fade runs once. UpdateEffect keeps the bounce going until IsFlashing turns false,
        // and then zeroes the scale.
        _fadeFlasher.Start(FadeCount);
    }

    public virtual void DestroyEffect()
    {
        _active = false;

        _npcFlasher.Reset();
        _fadeFlasher.Reset();

        UnityEngine.Object.Destroy(_particle);
    }
}
