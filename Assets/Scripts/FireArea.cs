/*
 * Burns a patch of ground spawned for a player, pulsing damage at the player's target types and
 * possibly setting off explosions on the units it hits. The constructor creates a standalone
 * particle effect and looping sound at the object's position. UpdateState handles the sound, the
 * damage pulses and the life timer, and Tick runs the ground flash during the final
 * FIRE_FADE_FLASH_UP_TIME seconds. Release destroys the standalone objects before the base
 * release. ResetState, from IResettable, cuts the remaining life down to the fade period so the
 * area fades out right away.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Combat;
using CompilerGenerated;
using System.Collections.Generic;

[Serializable]
public class FireArea : BaseDynamicObject, IAttackInfo, IResettable
{
    [NonSerialized]
    private static int BORN_DELAY = DynamicObjectData.ObjectIdEntry10;

    [NonSerialized]
    private static string FIRE_AREA_PARTICLE_FILENAME_CN = "Effect/PureParticle/FireParticle";

    private bool _isToBeDestroyed;
    private float _existTimeLeft;
    private float _attackValue;
    protected float FIRE_ATTACK_CD;
    private float _attackCD;
    private float _fireRange;
    /// <summary>
    /// This player's stats drive ExplodeTargets: explosion ratio, damage and range. The player also
    /// serves as the combo chain for every attack.
    /// </summary>
    protected BasicPlayer _playerOwner;
    private GameObject _particleEffect;
    private Flasher _fadeOutFlasher;
    protected Color FIRE_FADE_FLASH_COLOR;
    protected float FIRE_FADE_FLASH_UP_TIME;
    protected float FIRE_FADE_FLASH_HOLD_TIME;
    protected float FIRE_FADE_FLASH_DOWN_TIME;
    protected int FIRE_FADE_FLASH_TIMES;
    protected AudioSource _loopSound;
    protected float _originalVolume;

    public FireArea(GameObject prefabObj, int pixelX, int pixelY, int pixelZ, float size, float aliveTime, float fireRange, BasicPlayer owner)
        : base(prefabObj, BORN_DELAY, pixelX, pixelY, pixelZ)
    {
        FIRE_ATTACK_CD = 0.5f;
        FIRE_FADE_FLASH_COLOR = new Color((float)(1), (float)(1), (float)(1), 0.05f);
        FIRE_FADE_FLASH_UP_TIME = (float)(1);
        FIRE_FADE_FLASH_HOLD_TIME = 0.1f;
        FIRE_FADE_FLASH_TIMES = 1;
        _attackValue = size;
        _attackCD = (float)(0);
        _isToBeDestroyed = false;
        _existTimeLeft = aliveTime;
        _fireRange = fireRange;
        _playerOwner = owner;
        // The effect is instantiated with no parent, so it stays where it was placed and must be
        // destroyed in Release.
        _particleEffect = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(FIRE_AREA_PARTICLE_FILENAME_CN) as GameObject);
        _particleEffect.transform.position = _dynamicObjTransform.position;
        _particleEffect.transform.Find("FireFireParticle").renderer.materials[0].renderQueue = ParticleData.SHURIKEN_PARTICLE_RENDERQUEUE_DEFAULT;
        _fadeOutFlasher = new Flasher((MeshRenderer)_particleEffect.transform.Find("FireGround").GetComponentInChildren(typeof(MeshRenderer)), FIRE_FADE_FLASH_COLOR, FIRE_FADE_FLASH_UP_TIME, FIRE_FADE_FLASH_HOLD_TIME, FIRE_FADE_FLASH_DOWN_TIME, Flasher.ColorFlag);
        ((MeshRenderer)_particleEffect.transform.Find("FireGround").GetComponentInChildren(typeof(MeshRenderer))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
        _loopSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.ThrowBLoopSound) as GameObject)).GetComponent(typeof(AudioSource));
        _loopSound.loop = true;
        if (AudioGeneralLogicV2.IsSoundMuted() == false)
        {
            _loopSound.Play();
        }
        // This keeps the unscaled prefab volume as the base for the final fade.
        _originalVolume = _loopSound.volume;
    }

    protected override void UpdateView()
    {
    }

    protected override void UpdateState()
    {
        // The loop is paused during the level's action state. Otherwise it resumes only if it has
        // played before (time is not zero) and sound is not muted.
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
        // The fade is linear over the final second. With 0.3 s left and an original volume of 1,
        // the loop plays at 0.3.
        if (_existTimeLeft < FIRE_FADE_FLASH_UP_TIME)
        {
            if (_loopSound.isPlaying == true)
            {
                _loopSound.volume = _existTimeLeft / FIRE_FADE_FLASH_UP_TIME * _originalVolume;
            }
        }
        _attackCD -= Time.deltaTime;
        // The cooldown starts at 0, so the first update pulses at once. After that it refills to
        // 0.5 s, giving roughly two pulses per second.
        if (_attackCD < 0)
        {
            _attackCD = FIRE_ATTACK_CD;
            // Target types come from the owner's IsSpecialType flag. The list of units hit is kept
            // so it can feed ExplodeTargets.
            var targets = InteractiveManager.InteractAllByTags(this, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), new int[] { InteractiveManager.Tag01 });
            // Explosions are rolled only when the owner exists and has a positive explosion ratio.
            // A ratio of 0 skips the loop entirely.
            if ((RuntimeServices.EqualityOperator(_playerOwner, null) == false) && _playerOwner.FIRE_AREA_EXPLOSION_RATIO.value > 0)
            {
                ExplodeTargets(targets);
            }
        }
        _existTimeLeft -= Time.deltaTime;
        // Below zero the area is marked for removal. During the fade period only emission stops,
        // and the area keeps existing and dealing damage.
        if (_existTimeLeft < 0)
        {
            _isToBeDestroyed = true;
        }
        else if (_existTimeLeft < FIRE_FADE_FLASH_UP_TIME)
        {
            _particleEffect.transform.Find("FireFireParticle").particleEmitter.emit = false;
        }
    }

    public override bool IsMarkedForDestroy()
    {
        return _isToBeDestroyed;
    }

    public override void Tick()
    {
        base.Tick();
        // The ground flash starts with the fade period and is restarted if it ends before removal.
        // Update runs on every tick.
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
        // Null checks let Release run even when the effect or sound object is already gone. The
        // sound is stopped before its object is destroyed.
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
        // The fire range is the reach, truncated to an int.
        return (int)(_fireRange);
    }

    public override float GetHeightValue()
    {
        return 3.030303f;
    }

    public virtual AttackData GetAttackInfo(IAttackerUnit target)
    {
        // The third argument is true when the target is not a player. The owning player is passed
        // as the combo chain.
        return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue, false == target.IsPlayer(), false, 0, 0, 1, 3, 15, 2, 0, 1));
    }

    public override IComboChain GetNextCombo()
    {
        return _playerOwner;
    }

    protected virtual void ExplodeTargets(List<IAttackerUnit> targets)
    {
        // Each target rolls on its own, so with a ratio of 0.25 about one in four units hit gets
        // an explosion at its own position. Each explosion excludes Tag01, takes its damage and
        // range from the owner's stats, and uses SpawnHighlighted as its particle callback.
        foreach (IAttackerUnit target in targets)
        {
            if (UnityEngine.Random.value < _playerOwner.FIRE_AREA_EXPLOSION_RATIO.value)
            {
                var exceptTypes = new List<int>();
                exceptTypes.Add(InteractiveManager.Tag01);
                MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnBaseExplosion(target.GetPosition(), _playerOwner, (BasePlayerState)null, exceptTypes, _playerOwner.FIRE_AREA_EXPLOSION_DAMAGE.value, 0, _playerOwner.FIRE_AREA_EXPLOSION_RANGE.value, 0, 0, _playerOwner.FIRE_AREA_EXPLOSION_DAMAGE.value, 0, 0, 0.3f, 3, new ParticleCallback(((ShurikenParticleManager)MonoBasicLevel.levelManager.GetShurikenParticleManager()).SpawnHighlighted));
            }
        }
    }

    public virtual void ResetState()
    {
        // This only ever shortens life. A remaining 4.2 s becomes 1 s, so the fade starts on the
        // next update, while 0.6 s left is kept as it is.
        if (_existTimeLeft > FIRE_FADE_FLASH_UP_TIME)
        {
            _existTimeLeft = FIRE_FADE_FLASH_UP_TIME;
        }
    }
}
