/*
 * Root of the static level objects shown here. It clones the given model, places it at (x, z) on
 * the ground line y = z*FieldOfViewTangent, and answers attacker-unit and combo queries mostly
 * from StaticObjectData by type. Tick freezes every animation while the level is finished and
 * unfreezes them otherwise. While play goes on, it also runs the subclass movement and animation
 * hooks, snaps to the ground line when _forceZY is set, and counts down a short start window for
 * IsAlive. Subclasses must override UpdateMovement, UpdateAnimation and IsDestroyed, which throw
 * here.
 */
using System;
using Combat;
using UnityEngine;
using Object = UnityEngine.Object;

// ***************************************************************************************************
// BaseStaticObject
// ***************************************************************************************************

[Serializable]
public class BaseStaticObject : IAttackerUnit, IComboChain
{
    protected int _runtimeID;

    protected Animation _staticObjAnimation;
    protected Transform _staticObjTransform;
    protected int       _typeID;
    protected int       _currentState;
    protected float     _currentStateTimeLeft;

    /// <summary>
    /// When true, Tick puts y back on the ground line after movement; crates clear it while falling
    /// or standing on raised terrain.
    /// </summary>
    protected bool  _forceZY;
    /// <summary>
    /// Gates the changes that only one side should make, such as crate damage and drops; defaults
    /// to true and is changed by SetLocal.
    /// </summary>
    protected bool  _isLocal;

    public BaseStaticObject( Transform objTransform,
                             int typeID,
                             int x,
                             int z,
                             int runtimeID )
    {
        _runtimeID = runtimeID;

        // Works on a clone, so Release destroys the copy and not the passed-in model.
        _staticObjTransform = (Transform)Object.Instantiate( objTransform );
        _staticObjAnimation = _staticObjTransform.animation;
        _staticObjTransform.position = new Vector3( x, z*LevelConstants.FieldOfViewTangent, z );
        _typeID             = typeID;

        _forceZY            = true;
        _isLocal            = true;

        // Starts the short window during which IsAlive still reports false.
        _activeTimeLeft     = ActiveTimeDuration;
    }

    [NonSerialized] protected static float ActiveTimeDuration = 0.5f;

    protected float _activeTimeLeft;

    public virtual void Tick()
    {
        if ( MonoBasicLevel.levelManager.IsFinishedState() )
        {
            // Only the default clip's speed is checked, as a marker: freezing sets every state to
            // 0 once and is then skipped until play resumes.
            if ( _staticObjAnimation[_staticObjAnimation.clip.name].speed != 0 )
            {
                foreach ( AnimationState eachAniState in _staticObjAnimation )
                {
                    eachAniState.speed = 0;
                }
            }
        }
        else
        {
            if ( _staticObjAnimation[_staticObjAnimation.clip.name].speed == 0 )
            {
                foreach ( AnimationState eachAniState in _staticObjAnimation )
                {
                    eachAniState.speed = 1;
                }
            }

            UpdateMovement();
            UpdateAnimation();

            // Runs after UpdateMovement, so it overrides any height the movement set for that
            // frame.
            if ( _forceZY )
            {
                float tmpY = _staticObjTransform.position.z*LevelConstants.FieldOfViewTangent;
                Vector3 tmpPosV = _staticObjTransform.position;
                tmpPosV.y = tmpY;
                _staticObjTransform.position = tmpPosV;
            }

            // Counts down only while play goes on. IsAlive turns true once this drops below zero,
            // about 0.5 seconds after spawn.
            if ( _activeTimeLeft >= 0 )
            {
                _activeTimeLeft -= Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Hooks that every subclass must override; reaching these base versions throws.
    /// </summary>
    protected virtual void UpdateAnimation()
    {
        throw ( new Exception( MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION ) );
    }
    protected virtual void UpdateMovement()
    {
        throw ( new Exception( MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION ) );
    }

    public virtual int GetClass()
    {
        return _typeID;
    }

    public virtual Vector3 GetPosition()
    {
        return _staticObjTransform.position;
    }

    public virtual int GetBlockRadius()
    {
        // GetBlockRadius, GetTouchRadius, GetRadius, GetFaction and GetReach each return the
        // type's camp value from StaticObjectData.
        return StaticObjectData.GetCamp( _typeID );
    }

    public virtual bool IsDestroyed()
    {
        throw ( new Exception( MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION ) );
    }

    public virtual void Release()
    {
        Object.Destroy( _staticObjTransform.gameObject );
        // Release must be the last call, because Tick and the position getters read the now-null
        // transform.
        _staticObjTransform = null;
    }

    public virtual int GetHitForce()
    {
        return _runtimeID;
    }

    public virtual void SetLocal( bool isLocal )
    {
        _isLocal = isLocal;
    }

    public virtual int GetTouchRadius()
    {
        return StaticObjectData.GetCamp( _typeID );
    }

    public virtual int GetRadius()
    {
        return StaticObjectData.GetCamp( _typeID );
    }

    public virtual int GetFaction()
    {
        return StaticObjectData.GetCamp( _typeID );
    }

    public virtual int GetReach()
    {
        return StaticObjectData.GetCamp( _typeID );
    }

    public virtual bool IsAlive()
    {
        return _activeTimeLeft < 0;
    }

    public virtual bool IsPlayer()
    {
        return true;
    }

    public virtual float GetHeightValue()
    {
        return 1;
    }

    public virtual IComboChain GetNextCombo()
    {
        return this;
    }

    public virtual Transform GetTransform()
    {
        return _staticObjTransform;
    }
}
