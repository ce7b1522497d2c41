/*
 * Runs a small state machine for a fixed area on the level. After a short born delay it waits
 * until the player comes within the radius for its type, measured on the ground plane. It then
 * reports itself destroyed so the code that owns it can release it. A particle effect is spawned
 * over the area during construction and destroyed in Release.
 */
using System;

using UnityEngine;

public class BaseArea : BaseStaticObject
{
    /// <summary>
    /// Left at the default 0, so waiting is state 0, finished is 1 and born is 2.
    /// </summary>
    static protected int StateWaitingForPlayer;
    static protected int StateFinished = 1;
    static protected int StateBorn = 2;
    protected float _bornTimeLeft;
    private GameObject _particleEffect;
    protected string PARTICLE_EFFECT_RESOURCES_PATH;

    public BaseArea(Transform staticObjTransform, int typeID, int rColliderScale, int xScale, int yScale) : base(staticObjTransform, typeID, rColliderScale, xScale, yScale)
    {
        _bornTimeLeft = 0.5f;
        PARTICLE_EFFECT_RESOURCES_PATH = "Effect/PureParticle/DestinationParticle";
        InitParticleEffect();
    }

    /// <summary>
    /// The constructor calls this, so an override runs before any derived constructor body. The
    /// base version also puts the area into StateBorn.
    /// </summary>
    protected virtual void InitParticleEffect()
    {
        _currentState = StateBorn;
        _particleEffect = (GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset(PARTICLE_EFFECT_RESOURCES_PATH) as GameObject);
        _particleEffect.transform.position = _staticObjTransform.position;
        // Places the effect 500 units above the area on y, keeping the area's x and z.
        _particleEffect.transform.position = new Vector3(_particleEffect.transform.position.x, 
            _particleEffect.transform.position.y + 500, _particleEffect.transform.position.z);
        
        _particleEffect.renderer.materials[0].renderQueue = ParticleData.DEFAULT_NORMAL_RENDER_QUEUE;
    }

    protected override void UpdateAnimation()
    {
        // Areas have no animation, so a call here always throws.
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }

    protected override void UpdateMovement()
    {
        if (_currentState == StateBorn)
        {
            _bornTimeLeft -= Time.deltaTime;
            // The 0.5 s countdown uses frame time, so the switch to waiting happens on the first
            // frame that brings it to zero or below.
            if (_bornTimeLeft <= 0) _currentState = StateWaitingForPlayer;
        }
        else if (_currentState == StateWaitingForPlayer)
        {
            ListenPlayerDistance(MonoBasicLevel.levelManager.GetPlayer());
        }
    }

    private void ListenPlayerDistance(BasicPlayer player)
    {
        Vector3 playerV3 = player.GetPosition();
        float dis = Vector2.Distance(new Vector2(playerV3.x, playerV3.z), new Vector2(_staticObjTransform.position.x, _staticObjTransform.position.z));
        // Distance uses x and z only and ignores height. A distance equal to the radius counts as
        // outside: offsets of 3 and 4 give 5, which does not finish an area of radius 5.
        if (dis >= StaticObjectData.GetRadius(_typeID))
        {
            return;
        }
        MarkFinished();
    }

    public virtual void MarkFinished()
    {
        // Public, so other code can finish the area directly; IsDestroyed then returns true.
        _currentState = StateFinished;
    }

    public override bool IsDestroyed()
    {
        return _currentState == StateFinished;
    }

    public override void Release()
    {
        if (_particleEffect)
            GameObject.Destroy(_particleEffect);
        base.Release();
    }
}
