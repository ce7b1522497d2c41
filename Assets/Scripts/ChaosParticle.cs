/*
 * Builds and drives a ring of three spinning stars, a particle burst that follows the target and a
 * one-shot sound, all tied to a target transform. The constructor creates every object and leaves
 * the effect idle. Activate and Deactivate switch star visibility, emission and sound on or off.
 * UpdateEffect must run every frame: it keeps the burst on the target, pauses or resumes the sound
 * with the level state and, only while active, spins and rescales the stars.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ChaosParticle
{
    private GameObject _view;

    private Transform _transform;

    private Transform _playerTransform;

    private const int STAR_COUNT = 3;

    private Transform[] _starList;

    private GameObject _chaosParticle;

    private ParticleEmitter _chaosParticleEmitter;

    protected AudioSource _chaosSound;

    private const float DISTANCE = 50;

    private const float ROTATE_SPEED = 240;

    private const float STAR_ROTATE_SPEED = 360;

    private const float STAR_START_SCALE = 0.6f;

    private const float STAR_END_SCALE = 0.4f;

    private bool _isAct;

    public ChaosParticle(Transform target)
    {
        _playerTransform = target;
        _view = new GameObject();
        _transform = _view.transform;
        // The ring holder starts 210 units above the target and is then parented to it, so it
        // follows the target from here on.
        _transform.position = _playerTransform.position + new Vector3(0, 210, 0);
        _transform.localScale = new Vector3(-1, 1, 1);
        _transform.parent = _playerTransform;

        _starList = new Transform[STAR_COUNT];
        // Integer division gives 120 for three stars, so the stars sit at 0, 120 and 240 degrees.
        float offsetAngle = 360 / STAR_COUNT;
        for (int i = 0; i < STAR_COUNT; i++)
        {
            GameObject newStar = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/Particle/ChaosEffect")) as GameObject;
            _starList[i] = newStar.transform;
            _starList[i].transform.position = _transform.position;
            _starList[i].transform.parent = _transform;
            float angleOffset = offsetAngle * i;
            // Moves each star DISTANCE units from the centre in the XZ plane; 0.0174532924
            // converts degrees to radians, so the star at 120 degrees shifts about -25 in x and
            // +43 in z.
            newStar.transform.position = new Vector3(newStar.transform.position.x + DISTANCE * Mathf.Cos(angleOffset * 0.0174532924f), newStar.transform.position.y, newStar.transform.position.z + DISTANCE * Mathf.Sin(angleOffset * 0.0174532924f));
        }

        _chaosParticle = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset("Effect/PureParticle/ChaosPlayerParticle") as GameObject));
        _chaosParticleEmitter = _chaosParticle.particleEmitter;
        _chaosParticleEmitter.emit = false;
        _chaosParticle.renderer.materials[0].renderQueue = ParticleData.CHAOS_RENDERQUEUE;
        _chaosParticle.transform.parent = _playerTransform;
        _chaosSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.ChaosEffectSound))).GetComponent(typeof(AudioSource));
        _chaosSound.loop = false;
        _isAct = false;
    }

    public virtual void Activate()
    {
        _isAct = true;
        for (int i = 0; i < STAR_COUNT; i++) _starList[i].transform.localScale = Vector3.one;
        _chaosParticleEmitter.emit = true;
        if (!AudioGeneralLogicV2.IsSoundMuted())
        {
            _chaosSound.time = 0;
            _chaosSound.Play();
        }
    }

    public virtual void Deactivate()
    {
        _isAct = false;
        // Zero scale hides the stars, and since UpdateEffect rescales only while active, they stay
        // hidden until Activate.
        for (int i = 0; i < STAR_COUNT; i++) _starList[i].transform.localScale = Vector3.zero;
        _chaosParticleEmitter.emit = false;
    }

    public virtual void UpdateEffect()
    {
        // The burst is repositioned every frame, active or not, to 100 units above the target and
        // 10 lower in z.
        _chaosParticle.transform.position = _playerTransform.position + new Vector3(0, 100, -10);

        if (MonoBasicLevel.levelManager.IsInActionState())
        {
            if (_chaosSound.isPlaying) _chaosSound.Pause();
        }
        else
        {
            // A non-zero playback time marks a sound that was started and then paused, so it
            // resumes once the level leaves the action state; a sound still at time 0 is not
            // started here.
            if (_chaosSound.time != 0)
                if (!AudioGeneralLogicV2.IsSoundMuted() && !_chaosSound.isPlaying)
                    _chaosSound.Play();
        }

        if (_isAct)
        {
            // The ring and every star share one yaw step of 240 degrees per second, and each star
            // also spins on its own z axis at 360 degrees per second.
            float offset = ROTATE_SPEED * Time.deltaTime;
            _transform.localEulerAngles = new Vector3(_transform.localEulerAngles.x, _transform.localEulerAngles.y + offset, _transform.localEulerAngles.z);
            for (int i = 0; i < _starList.Length; i++)
            {
                _starList[i].localEulerAngles = new Vector3(_starList[i].localEulerAngles.x, _starList[i].localEulerAngles.y + offset, _starList[i].localEulerAngles.z);
                _starList[i].localEulerAngles = new Vector3(_starList[i].localEulerAngles.x, _starList[i].localEulerAngles.y, _starList[i].localEulerAngles.z - STAR_ROTATE_SPEED * Time.deltaTime);

                // Scale is 0.5 minus 0.1 times the star's z offset from the ring centre divided by
                // DISTANCE: a star 50 units ahead in z gets 0.4, one 50 behind gets 0.6, one level
                // with the centre 0.5. This replaces the unit scale set by Activate.
                float scale = (STAR_START_SCALE + STAR_END_SCALE) / 2 - (STAR_START_SCALE - STAR_END_SCALE) / 2 * (_starList[i].position.z - _transform.position.z) / DISTANCE;
                _starList[i].localScale = new Vector3(scale, scale, scale);
            }
        }
    }

    public virtual void DestroyEffect()
    {
        UnityEngine.Object.Destroy(_view);
        UnityEngine.Object.Destroy(_chaosParticle);
        // The sound object has no parent, so it is destroyed on its own; destroying _view also
        // removes the stars under it.
        UnityEngine.Object.Destroy(_chaosSound.gameObject);
    }
}
