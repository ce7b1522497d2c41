/*
 * A breakable crate with HP from StaticObjectData that flashes when hit. Once its HP empties, it
 * explodes, plays a sound and spawns the goods in its drop list. A crate may spawn in the air,
 * fall under gravity and land after a few damped bounces. It may also have a lifetime, after which
 * it fades and is killed. Hits arrive through IsValid, which counts them only after the crate has
 * landed. Tick drives the lifetime, the flashers and the pausing of the explosion sound while the
 * level is finished. Release removes the shadow and the sound object before the base destroys the
 * model.
 */
using System;
using System.Collections.Generic;
using Combat;
using UnityEngine;
using Object = UnityEngine.Object;

// ***************************************************************************************************
// BaseContainer
// ***************************************************************************************************

[Serializable]
public class BaseContainer : BaseStaticObject, IHitInfoProvider, IAttackValidator
{
    /// <summary>
    /// Height in world units added above the ground line when a crate spawns falling.
    /// </summary>
    [NonSerialized] protected static float DropOffset = 780;
    /// <summary>
    /// Downward acceleration, in units per second squared, applied to the drop speed.
    /// </summary>
    [NonSerialized] protected static float Gravity = 4000f;
    /// <summary>
    /// A landing slower than this stops the crate instead of bouncing: -80 is above -100, so it
    /// rests, while -300 bounces.
    /// </summary>
    [NonSerialized] protected static float BounceStopSpeed = -100;
    /// <summary>
    /// Fraction of the landing speed kept, reversed upward, on a bounce: landing at -1000 bounces
    /// up at 200.
    /// </summary>
    [NonSerialized] protected static float BounceDamping = 0.2f;

    [NonSerialized] private static string ExplodeParticlePath = "Effect/" + "PureParticle/" + "ContainerExplodeParticle";

    protected Flasher         _hitFlasher;
    protected BoundedResource _HP;
    protected List<int>       _dropList;
    protected AudioSource     _explodeSound;

    protected bool          _drop;
    protected float         _dropSpeed;
    /// <summary>
    /// Each ground contact uses one, and a contact that brings it to 0 forces rest, so a crate
    /// bounces at most twice.
    /// </summary>
    protected int           _bounceTimes = 3;

    private ShadowParticle  _shadow;
    private GameObject      _particleEffect;

    protected bool          _uselifeTime;
    /// <summary>
    /// Counts down only when _uselifeTime is set, but UpdateMovement compares it with
    /// FadeOutStartTime either way.
    /// </summary>
    private float           _lifeTimeLeft = 999999;

    protected Flasher _fadeOutFlasher;

    /// <summary>
    /// Shared setup that the public constructors chain to.
    /// </summary>
    protected BaseContainer( Transform objTransform,
                             int typeID,
                             int x,
                             int z,
                             int runtimeID,
                             bool drop )
        : base( objTransform, typeID, x, z, runtimeID )
    {
        // Set before InitComponents, which reads it to decide whether to lift the crate into the
        // air.
        _drop           = drop;

        InitComponents();
    }

    public BaseContainer( Transform objTransform,
                          int typeID,
                          int x,
                          int z,
                          List<int> dropList,
                          int runtimeID,
                          bool drop )
        : this( objTransform, typeID, x, z, runtimeID, drop )
    {
        // Assigned after the chained constructor has run, because InitComponents resets _dropList
        // to null.
        _dropList       = dropList;
        // Only this constructor, and the lifetime one that chains through it, adds a ground
        // shadow; Release marks it for destruction.
        _shadow         = MonoBasicLevel.levelManager.GetParticleManager().AddShadow( _staticObjTransform );
    }

    public BaseContainer( Transform objTransform,
                          int typeID,
                          int x,
                          int z,
                          List<int> dropList,
                          int runtimeID,
                          bool drop,
                          float lifeTime )
        : this( objTransform, typeID, x, z, dropList, runtimeID, drop )
    {
        // Turns on the countdown in Tick; a zero or negative lifeTime kills the crate on its first
        // Tick, whereas SetLifeTime ignores such values.
        _uselifeTime = true;
        _lifeTimeLeft = lifeTime;
    }

    /// <summary>
    /// Runs inside the base constructor chain, before the public constructors set the drop list,
    /// shadow or lifetime.
    /// </summary>
    protected virtual void InitComponents()
    {
        _dropList     = null;
        // HP is bounded by the maximum that StaticObjectData gives for this type.
        _HP           = new BoundedResource( StaticObjectData.GetMaxHP(_typeID), false);

        _hitFlasher   = new Flasher( (Renderer)_staticObjTransform.GetComponentInChildren( typeof(Renderer) ),
                                     StaticObjectData.HitFlashColor,
                                     StaticObjectData.HitFlashUpTime,
                                     StaticObjectData.HitFlashHoldTime,
                                     StaticObjectData.HitFlashDownTime,
                                     Flasher.EmissionFlag );

        _fadeOutFlasher = new Flasher( (Renderer)_staticObjTransform.GetComponentInChildren( typeof(Renderer) ),
                                       StaticObjectData.FadeOutFlashColor,
                                       StaticObjectData.FadeOutFlashUpTime,
                                       StaticObjectData.FadeOutFlashHoldTime,
                                       StaticObjectData.FadeOutFlashDownTime,
                                       Flasher.ColorFlag );

        // Each crate gets its own sound object, which Release destroys after the clip length so a
        // started explosion can finish.
        _explodeSound = (AudioSource)( (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.ItemExplodeSound) as GameObject)).GetComponent( typeof(AudioSource) );
        _explodeSound.loop = false;

        // A dropping crate starts DropOffset above its ground line with zero speed, and the ground
        // snap is turned off so it can fall.
        if ( _drop )
        {
            _forceZY        = false;
            _staticObjTransform.position = new Vector3( _staticObjTransform.position.x, _staticObjTransform.position.y+DropOffset, _staticObjTransform.position.z );
            _dropSpeed      = 0;
        }
    }

    protected override void UpdateAnimation()
    {
    }

    protected override void UpdateMovement()
    {
        if ( _drop )
        {
            // Speed is negative when moving down and gains Gravity*dt each frame; after 0.1 s from
            // rest it is -400.
            _dropSpeed -= Time.deltaTime*Gravity;

            // The ground line is y = z*FieldOfViewTangent, the same line the base Tick snaps to.
            if ( _staticObjTransform.position.y > _staticObjTransform.position.z*LevelConstants.FieldOfViewTangent )
            {
                float nextY = _staticObjTransform.position.y + _dropSpeed * Time.deltaTime;
                Vector3 tmpPosV = _staticObjTransform.position;
                tmpPosV.y = nextY;
                _staticObjTransform.position = tmpPosV;
            }

            // Checked again after the step, so a crate that crosses the ground in this frame lands
            // in the same frame.
            if ( _staticObjTransform.position.y <= _staticObjTransform.position.z*LevelConstants.FieldOfViewTangent )
            {
                --_bounceTimes;

                // Rests when the landing is too slow to bounce or the bounce count is used up. It
                // snaps to the ground and hands the height back to the base snap.
                if ( _dropSpeed > BounceStopSpeed || _bounceTimes <= 0 )
                {
                    float tmpY = _staticObjTransform.position.z * LevelConstants.FieldOfViewTangent;
                    Vector3 tmpPosV = _staticObjTransform.position;
                    tmpPosV.y = tmpY;
                    _staticObjTransform.position = tmpPosV;
                    _drop = false;
                    _forceZY = true;
                }
                else
                {
                    // Reverses and damps the speed, then sets the crate 1 unit above the ground so
                    // next frame's above-ground check lets it rise.
                    _dropSpeed = -_dropSpeed * BounceDamping;
                    float tmpY = _staticObjTransform.position.z * LevelConstants.FieldOfViewTangent + 1;
                    Vector3 tmpPosV = _staticObjTransform.position;
                    tmpPosV.y = tmpY;
                    _staticObjTransform.position = tmpPosV;
                }
            }
        }

        // The IsFlashing check keeps the fade flash from restarting every frame while it runs.
        if ( _lifeTimeLeft <= StaticObjectData.FadeOutStartTime )
        {
            if ( !_fadeOutFlasher.IsFlashing() )
            {
                _fadeOutFlasher.Start( StaticObjectData.FadeOutFlashTimes );
            }
        }
    }

    /// <summary>
    /// A crate counts as destroyed once its HP is empty, whether from hits or from Kill.
    /// </summary>
    public override bool IsDestroyed()
    {
        return _HP.IsEmpty();
    }

    public override void Tick()
    {
        base.Tick();

        // While the level is finished, a playing explosion is paused. Afterwards a paused one,
        // with time not at zero and not playing, resumes unless sound is muted.
        if ( MonoBasicLevel.levelManager.IsFinishedState() )
        {
            if ( _explodeSound.isPlaying )
            {
                _explodeSound.Pause();
            }
        }
        else
        {
            if ( _explodeSound.time != 0 && !_explodeSound.isPlaying )
            {
                if ( !AudioGeneralLogicV2.IsSoundMuted() )
                {
                    _explodeSound.Play();
                }
            }
        }

        if ( _uselifeTime )
        {
            // Expiry only empties HP through Kill: no explosion, sound or drops happen. Returning
            // skips this frame's flasher updates.
            if ( _lifeTimeLeft <= 0 )
            {
                Kill();
                return;
            }

            // The check runs before the decrement, so expiry is seen on the frame after the time
            // passes zero.
            _lifeTimeLeft -= Time.deltaTime;
        }

        _hitFlasher.Update();
        _fadeOutFlasher.Update();
    }

    protected virtual void Explode()
    {
        // Adds the manager's explosion effect, plus a separate particle object placed 80 units
        // above the crate and 30 units lower on z.
        MonoBasicLevel.levelManager.GetParticleManager().AddContainerExplodeEffect( _staticObjTransform.position );
        _particleEffect = (GameObject)Object.Instantiate( AssetBundleDataV2.LoadAsset(ExplodeParticlePath) as GameObject );
        _particleEffect.transform.position = _staticObjTransform.position;
        _particleEffect.transform.position = new Vector3( _particleEffect.transform.position.x,
                                                          _particleEffect.transform.position.y + 80,
                                                          _particleEffect.transform.position.z - 30 );
        _particleEffect.renderer.materials[0].renderQueue = ParticleData.ParticleRenderQueue;
    }

    protected virtual void DropItems()
    {
        if ( _dropList == null )
        {
        }
        else
        {
            // A single item drops exactly at the crate; with more, each gets a random x/z offset
            // within DropScatterRadius, with the circle's y used as z.
            if ( _dropList.Count == 1 )
            {
                int id = MonoBasicLevel.levelManager.GetStaticObjectManager().AddGoodAt( _staticObjTransform.position,
                                                                                                 _dropList[0] );
            }
            else
            {
                for ( int i = 0; i < _dropList.Count; ++i )
                {
                    Vector2 randomPos       = UnityEngine.Random.insideUnitCircle*StaticObjectData.DropScatterRadius;
                    int id = MonoBasicLevel.levelManager.GetStaticObjectManager().
                        AddGoodAt( new Vector3( _staticObjTransform.position.x + randomPos.x,
                                                              _staticObjTransform.position.y,
                                                              _staticObjTransform.position.z + randomPos.y ),
                                                 _dropList[i] );
                }
            }

            // Emptying the list keeps a later call from spawning the same goods again.
            _dropList.Clear();
        }
    }

    public override void Release()
    {
        if ( _shadow != null )
        {
            _shadow.MarkForDestruction();
            _shadow = null;
        }

        // Destruction is delayed by the clip length so an explosion that has started can still be
        // heard.
        Object.Destroy( _explodeSound.gameObject, _explodeSound.clip.length );

        base.Release();
    }

    /// <summary>
    /// Accepts a hit, returning true, only while the crate is grounded and still has HP; falling or
    /// broken crates return false. HP is spent only on the local side. There, the hit that empties
    /// it explodes the crate, plays the sound, drops the items and reports the task update.
    /// </summary>
    public virtual bool IsValid( IAttackerUnit attackerObj, AttackData attackData )
    {
        // Computed on every call, even when the hit is then rejected.
        float deltaHP = DataLogicV2.CalculateIncomingDamage( this, attackData );

        if ( !_drop && !_HP.IsEmpty() )
        {
            _hitFlasher.Start( StaticObjectData.HitFlashTimes );

            if ( _isLocal )
            {
                _HP.Consume( deltaHP );

                if ( _HP.IsEmpty() )
                {
                    Explode();

                    if ( !AudioGeneralLogicV2.IsSoundMuted() )
                    {
                        _explodeSound.Play();
                    }

                    if ( _isLocal )
                    {
                        DropItems();
                    }

                    // Runs once per crate, because later hits fail the HP check above.
                    TaskGeneralLogic.UpdateTask( 1, TaskGeneralLogicData.TaskCode1012, 0, 0, string.Empty );
                }
            }

            return true;
        }

        return false;
    }

    public virtual float GetMinRange()
    {
        // Reports the current HP.
        return _HP.GetCurrent();
    }

    public virtual int GetHitLimit()
    {
        return 9999;
    }

    public virtual float GetMaxRange()
    {
        // Reports HP as a fill ratio.
        return _HP.GetFillRatio();
    }

    /// <summary>
    /// Stands the crate on raised terrain, terrainHeightY above its ground height; the ground snap
    /// and any drop are turned off so the height stays. Returns the new height.
    /// </summary>
    public virtual float ResetPositionY( float terrainHeightY )
    {
        _forceZY = false;
        _drop    = false;
        Vector3 tmpPosV = _staticObjTransform.position;
        // With z = 100 and terrainHeightY = 40, y becomes 100*FieldOfViewTangent + 40.
        tmpPosV.y = _staticObjTransform.position.z*LevelConstants.FieldOfViewTangent + terrainHeightY;
        _staticObjTransform.position = tmpPosV;
        return tmpPosV.y;
    }

    /// <summary>
    /// Empties HP without an explosion, sound or drops, so IsDestroyed turns true; the return value
    /// is always 0.
    /// </summary>
    public virtual float Kill()
    {
        _HP.SetCurrent(0);
        return 0;
    }

    /// <summary>
    /// A positive time turns on the countdown or restarts it; zero or negative leaves everything as
    /// it was. Always returns 0.
    /// </summary>
    public virtual float SetLifeTime( float time )
    {
        if ( time > 0 )
        {
            _uselifeTime = true;
            _lifeTimeLeft = time;
        }
        return 0;
    }
}
