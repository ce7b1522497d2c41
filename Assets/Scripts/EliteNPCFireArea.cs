/*
 * Burns a patch of ground for a limited time around an NPC-owned spot, pulsing area attacks at
 * units on the side opposite the owner. The constructor spawns a standalone particle effect and a
 * looping sound at the object's position. UpdateState handles pausing and resuming the sound, the
 * damage pulses and the life timer, while Tick runs the ground flash. Both paths read
 * _existTimeLeft: once it drops below FIRE_FADE_FLASH_UP_TIME, the sound fades, emission stops and
 * the ground flashes out. When the timer passes zero the object is marked for destruction, and
 * Release then destroys the effect and sound objects.
 */
using System;
using UnityEngine;
using Combat;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;

[Serializable]
public class EliteNPCFireArea : BaseDynamicObject, IAttackInfo
{
    [NonSerialized]
    private static int BORN_DELAY = DynamicObjectData.ObjectIdEntry27;

    [NonSerialized]
    private static string FIRE_AREA_PARTICLE_FILENAME_CN = "Effect/PureParticle/EliteFireParticle";

    [NonSerialized]
    protected static float VolumeScale = 0.4f;

    private bool _isToBeDestroyed;
    private float _existTimeLeft;
    /// <summary>
    /// Damage value placed into every AttackData this area builds; it comes from the constructor's
    /// size argument.
    /// </summary>
    private float _attackValue;
    protected float FIRE_ATTACK_CD;
    /// <summary>
    /// Seconds until the next damage pulse. It starts at 0, so the very first UpdateState goes
    /// below zero and pulses at once.
    /// </summary>
    private float _attackCD;
    private float _fireRange;
    protected BaseNPC _owner;
    protected GameObject _particleEffect;
    private Flasher _fadeOutFlasher;
    protected Color FIRE_FADE_FLASH_COLOR;
    protected float FIRE_FADE_FLASH_UP_TIME;
    protected float FIRE_FADE_FLASH_HOLD_TIME;
    protected float FIRE_FADE_FLASH_DOWN_TIME;
    protected int FIRE_FADE_FLASH_TIMES;
    protected AudioSource _loopSound;
    protected float _originalVolume;

    public EliteNPCFireArea(GameObject prefabObj, int pixelX, int pixelY, int pixelZ, float size, float aliveTime, float fireRange, BaseNPC owner)
        : base(prefabObj, BORN_DELAY, pixelX, pixelY, pixelZ)
    {
        FIRE_ATTACK_CD = (float)(0.5f);
        FIRE_FADE_FLASH_COLOR = new Color((float)(1), (float)(1), (float)(1), 0.05f);
        FIRE_FADE_FLASH_UP_TIME = (float)(1);
        FIRE_FADE_FLASH_HOLD_TIME = 0.1f;
        FIRE_FADE_FLASH_TIMES = 1;
        _attackValue = size;
        _attackCD = (float)(0);
        _isToBeDestroyed = false;
        _existTimeLeft = aliveTime;
        _fireRange = fireRange;
        _owner = owner;
        // The effect is instantiated with no parent, so it does not follow the dynamic object and
        // has to be destroyed separately in Release.
        _particleEffect = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(FIRE_AREA_PARTICLE_FILENAME_CN) as GameObject);
        _particleEffect.transform.position = _dynamicObjTransform.position;
        _particleEffect.transform.Find("FireFireParticle").renderer.materials[0].renderQueue = ParticleData.SHURIKEN_PARTICLE_RENDERQUEUE_DEFAULT;
        // The flasher works on the ground mesh but is not started here; Tick starts it only once
        // the fade period begins.
        _fadeOutFlasher = new Flasher((MeshRenderer)_particleEffect.transform.Find("FireGround").GetComponentInChildren(typeof(MeshRenderer)), FIRE_FADE_FLASH_COLOR, FIRE_FADE_FLASH_UP_TIME, FIRE_FADE_FLASH_HOLD_TIME, FIRE_FADE_FLASH_DOWN_TIME, Flasher.ColorFlag);
        ((MeshRenderer)_particleEffect.transform.Find("FireGround").GetComponentInChildren(typeof(MeshRenderer))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
        _loopSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.ThrowBLoopSound) as GameObject)).GetComponent(typeof(AudioSource));
        _loopSound.loop = true;
        // Playback starts only when sound is not muted. A source that never played keeps time 0,
        // and UpdateState then never resumes it.
        if (AudioGeneralLogicV2.IsSoundMuted() == false)
        {
            _loopSound.Play();
        }
        // The prefab volume is scaled down, so a volume of 1.0 becomes 0.4. The scaled value is
        // also the base that the final fade works from.
        _originalVolume = _loopSound.volume * VolumeScale;
        _loopSound.volume = _originalVolume;
    }

    protected override void UpdateView()
    {
    }

    protected override void UpdateState()
    {
        // The loop is paused while the level reports an action state. Otherwise it resumes only if
        // it has played before (time is not zero) and sound is not muted.
        if (MonoBasicLevel.levelManager.IsInActionState() == true)
        {
            if (_loopSound.isPlaying == true)
            {
                _loopSound.Pause();
            }
        }
        else
        {
            if (_loopSound.time != 0)
            {
                if (AudioGeneralLogicV2.IsSoundMuted() == false)
                {
                    if (_loopSound.isPlaying == false)
                    {
                        _loopSound.Play();
                    }
                }
            }
        }
        // The fade is linear over the final second. With FIRE_FADE_FLASH_UP_TIME of 1 and
        // _originalVolume of 0.4, 0.25 s left gives a volume of 0.1.
        if (_existTimeLeft < FIRE_FADE_FLASH_UP_TIME)
        {
            if (_loopSound.isPlaying == true)
            {
                _loopSound.volume = _existTimeLeft / FIRE_FADE_FLASH_UP_TIME * _originalVolume;
            }
        }
        _attackCD -= Time.deltaTime;
        // Once the cooldown drops below zero, it is reset to FIRE_ATTACK_CD (0.5 s). Pulses
        // therefore land about every 0.5 s of frame time, with the leftover fraction of a frame
        // dropped.
        if (_attackCD < 0)
        {
            _attackCD = FIRE_ATTACK_CD;
            int[] targetTypes = null;
            // Without an owner the fire hits players. A player-force owner makes it hit monsters,
            // and any other owner makes it hit players.
            if (RuntimeServices.EqualityOperator(_owner, null) == false)
            {
                if (_owner.IsPlayerForce())
                {
                    targetTypes = EntityData.MONSTERS;
                }
                else
                {
                    targetTypes = EntityData.PLAYERS;
                }
            }
            else
            {
                targetTypes = EntityData.PLAYERS;
            }
            var targets = InteractiveManager.InteractAllByTags(this, targetTypes, new int[] { InteractiveManager.Tag01 });
        }
        // Life is counted down after the pulse check, so the last frame can still deal damage
        // before the object is marked.
        _existTimeLeft -= Time.deltaTime;
        if (_existTimeLeft < 0)
        {
            _isToBeDestroyed = true;
        }
        else
        {
            // Emission stops only during the fade period, so particles already emitted can play
            // out while the ground flashes.
            if (_existTimeLeft < FIRE_FADE_FLASH_UP_TIME)
            {
                _particleEffect.transform.Find("FireFireParticle").particleEmitter.emit = false;
            }
        }
    }

    public override bool IsMarkedForDestroy()
    {
        return _isToBeDestroyed;
    }

    public override void Tick()
    {
        base.Tick();
        // The flash starts when the fade period begins and is restarted if it ends while the area
        // still exists. Update advances it on every tick, flashing or not.
        if (_existTimeLeft < FIRE_FADE_FLASH_UP_TIME)
        {
            if (_fadeOutFlasher.IsFlashing() == false)
            {
                _fadeOutFlasher.Start(FIRE_FADE_FLASH_TIMES);
            }
        }
        _fadeOutFlasher.Update();
    }

    public override void Release()
    {
        // Null checks let Release run even when either standalone object is already gone. Base
        // release comes last, after the sound is stopped.
        if (_particleEffect != null)
        {
            UnityEngine.Object.Destroy(_particleEffect);
        }
        if (_loopSound != null)
        {
            _loopSound.Stop();
            UnityEngine.Object.Destroy(_loopSound.gameObject);
        }
        base.Release();
    }

    public override int GetReach()
    {
        // The range is reported as the reach, truncated toward zero, so 2.9 gives 2.
        return (int)(_fireRange);
    }

    public override float GetHeightValue()
    {
        return 3.030303f;
    }

    public virtual AttackData GetAttackInfo(IAttackerUnit target)
    {
        // The third argument is true when the target is not a player. The combo chain is the
        // owner, or null when the owner is missing or is not an IComboChain.
        return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue, false == target.IsPlayer(), false, 0, 0, 1, 3, 2, 2, 0, 1));
    }

    public override IComboChain GetNextCombo()
    {
        return _owner as IComboChain;
    }

    public virtual float GetExistTimeLeft()
    {
        return _existTimeLeft;
    }

    public virtual void SetExistTimeLeft(float value)
    {
        // A value below FIRE_FADE_FLASH_UP_TIME starts the fade on the next update. A value at or
        // below zero marks the area on the next UpdateState.
        _existTimeLeft = value;
    }
}
