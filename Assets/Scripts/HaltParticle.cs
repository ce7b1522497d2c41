/*
 * Shows a timed marker effect beside a parent transform, with a fading animation and a one-shot
 * sound. The constructor builds the effect object, two colour fades on its P001 and P002 renderers
 * and the sound. Play starts all three, Stop resets the fades and hides the object, and
 * UpdateEffect must run every frame to advance the fades, pause or resume the sound with the level
 * state and keep the object beside the parent. The object has no parent, so it moves only through
 * UpdateEffect.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class HaltParticle
{
    private Transform _parentTransform;

    private Transform _haltTransform;

    private Animation _haltAnimation;

    public static Color OpaqueColor = new Color(1f, 1f, 1f, 1f);

    public static Color TransparentColor = new Color(1f, 1f, 1f, 0);

    private Vector3 _haltScale = 0.8f * Vector3.one;

    public static float FadeDuration = 0.52f;

    public static int ActivateFadeValue = 1;

    private float _haltOffset;

    private string _animationName = "HaltEffectAni";

    protected Flasher _fade1Flasher;

    protected Flasher _fade2Flasher;

    [NonSerialized] public static float FadeStartTime = 0;

    private bool _isAct;

    protected AudioSource _haltSound;

    public HaltParticle(Transform parent, float animationLength)
    {
        _parentTransform = parent;
        _haltTransform = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/Particle/HaltEffect")) as GameObject).transform;
        _haltAnimation = _haltTransform.animation;

        // Both fades go from opaque to fully transparent white and are given animationLength minus
        // FadeDuration, then FadeDuration; for a 2 s animation that is 1.48 and 0.52.
        _fade1Flasher = new Flasher(_haltTransform.Find("P001").GetComponentInChildren(typeof(Renderer)) as Renderer, OpaqueColor, FadeStartTime, (animationLength - FadeDuration), FadeDuration, Flasher.ColorFlag, TransparentColor);
        _fade2Flasher = new Flasher(_haltTransform.Find("P002").GetComponentInChildren(typeof(Renderer)) as Renderer, OpaqueColor, FadeStartTime, (animationLength - FadeDuration), FadeDuration, Flasher.ColorFlag, TransparentColor);
        (_haltTransform.Find("P002").GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");

        _haltSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.HaltEffectSound))).GetComponent(typeof(AudioSource));
        _haltSound.loop = false;
        _isAct = false;
    }

    public virtual void SetScaleAndOffset(Vector3 haltScale, float haltOffset, bool isLeft)
    {
        _haltScale = haltScale;
        // Left puts the mark at +offset in x and right at -offset, so an offset of 30 gives +30 or
        // -30; UpdateEffect applies it every frame.
        _haltOffset = isLeft ? 0 + haltOffset : -haltOffset;
    }

    public virtual void Play()
    {
        _haltAnimation.Play(_animationName);
        _fade1Flasher.Start(ActivateFadeValue);
        _fade2Flasher.Start(ActivateFadeValue);
        if (!AudioGeneralLogicV2.IsSoundMuted())
        {
            _haltSound.time = 0;
            _haltSound.Play();
        }

        _isAct = true;
    }

    public virtual void Stop()
    {
        _fade1Flasher.Reset();
        _fade2Flasher.Reset();
        _haltAnimation.Stop();
        // Scale zero hides the mark; UpdateEffect writes _haltScale back only after Play.
        _haltTransform.localScale = Vector3.zero;
        _isAct = false;
    }

    public virtual void UpdateEffect()
    {
        if (MonoBasicLevel.levelManager.IsInActionState())
        {
            if (_haltSound.isPlaying) _haltSound.Pause();
        }
        else
        {
            // Resumes only a sound that was started and then paused; a sound still at time 0 is
            // left alone.
            if (_haltSound.time != 0)
                if (!AudioGeneralLogicV2.IsSoundMuted())
                    if (!_haltSound.isPlaying)
                        _haltSound.Play();
        }

        // Only the first fade's state gates both updates, because Play and Stop start and reset
        // the two fades together.
        if (_fade1Flasher.IsFlashing())
        {
            _fade1Flasher.Update();
            _fade2Flasher.Update();
        }

        if (_haltTransform != null)
        {
            if (_isAct) _haltTransform.localScale = _haltScale;
            // The mark sits one unit lower in z than the parent, shifted by the side offset.
            _haltTransform.position = _parentTransform.position + new Vector3(_haltOffset, 0, -1);
        }
    }

    public virtual void DestroyEffect()
    {
        // The effect object and the sound object each have no parent, so both are destroyed here.
        UnityEngine.Object.Destroy(_haltTransform.gameObject);
        UnityEngine.Object.Destroy(_haltSound.gameObject);
    }
}
