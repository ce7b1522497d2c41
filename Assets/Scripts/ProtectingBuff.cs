/*
 * Gives a transform a damage-absorbing shield with its own HP pool. The constructor attaches a
 * hidden shield view and OnAdded attaches a particle. Each AbsorbDamage call drains the pool,
 * expires the buff once the pool is empty and flashes the view. Release destroys both objects.
 */
using UnityEngine;

[System.Serializable]
public class ProtectingBuff : BaseBuff
{
    private BoundedResource _hp;

	protected GameObject _protectingEffectView;
	
	protected GameObject _buffParticle;
	protected ParticleEmitter _buffParticleEmitter;	

    protected Transform _holdTrans;

    public ProtectingBuff(Transform trans, float hp, float time) : base (time, BuffData.ProtectingBuffTypeId)	
	{     
	    _hp = new BoundedResource(hp, false);		

		_protectingEffectView = Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/Particle/ShieldEffect")) as GameObject;			
		_protectingEffectView.transform.position = trans.position;		
		_protectingEffectView.transform.parent = trans;
		// Scale zero keeps the shield view invisible until the first hit calls
		// PlayShieldAnimation, which sets it to full size.
		_protectingEffectView.transform.localScale = Vector3.zero;
		_protectingEffectView.transform.localPosition = _protectingEffectView.transform.localPosition + new Vector3(0, 0, 1);		

        _holdTrans = trans;
	}

	public override void OnAdded()
    {
       _buffParticle = (Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/NPC130BuffParticle") as GameObject) as GameObject);        
        _buffParticleEmitter = _buffParticle.particleEmitter;
        _buffParticle.renderer.materials[0].renderQueue = ParticleData.basicParticleRenderQueue;
        _buffParticle.transform.parent = _holdTrans;
        _buffParticle.transform.localPosition = new Vector3(0, 90, 3);
    }

	protected override void ApplyEffect() {}

    public override void Release()
    {
        Object.Destroy(_protectingEffectView);

        // This uses the emitter cached in OnAdded, so OnAdded must run before Release.
        _buffParticleEmitter.emit = false;
        Object.Destroy(_buffParticle);
    }

    public virtual void AbsorbDamage(float damage)
    {
        _hp.Consume(damage);

        if (_hp.IsEmpty())
            ExpireNow();

        // The animation plays even on the hit that empties the pool and expires the buff.
        PlayShieldAnimation();
    }

    public virtual void PlayShieldAnimation()
	{
        _protectingEffectView.animation.Play("ShieldEffectAni");
        _protectingEffectView.transform.localScale = Vector3.one;

        Vector2 ranPos = Random.insideUnitCircle;
		// Random jitter around the holder: x spans -10..10 and y spans -36..24, since the
		// unit-circle y of -1..1 is shifted by -0.2 and scaled by 30.
		_protectingEffectView.transform.localPosition = new Vector3(ranPos.x * 10, (ranPos.y - 0.2f) * 30, 1);
	}
}
