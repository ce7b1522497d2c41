/*
 * Wraps a pooled Shuriken particle system. The constructor forces a render queue on the renderers
 * in the hierarchy and leaves the system cleared and stopped. Activation plays the system,
 * optionally with an immediate burst. It counts as finished only when it is stopped and has no
 * live particles. ReturnToPool hands it back to the level's ShurikenParticleManager under its type
 * id.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BaseShurikenParticle : BaseParticle
{
	public BaseShurikenParticle(Transform transform, int particleID, int globalIndex)
		: base(transform, particleID, globalIndex)
	{
		// The true flag includes inactive children, and the search also returns this transform
		// itself, so the root's renderer is covered too.
		Component[] componentsInChildren = _particleTransform.GetComponentsInChildren(typeof(Transform), true);
		int start = 0;
		while (start < Extensions.get_length(componentsInChildren))
		{
			Transform transform2 = componentsInChildren[start] as Transform;
			if ((bool)transform2 && (bool)transform2.renderer)
			{
				// Only the first material of each renderer gets the queue value.
				transform2.renderer.materials[0].renderQueue = ParticleData.fim;
			}
			start++;
		}
		// Cleared and stopped so a freshly built instance shows nothing until one of the Activate
		// methods plays it.
		_particleTransform.particleSystem.Clear();
		_particleTransform.particleSystem.Stop();
	}

	public override void Dispose()
	{
		base.Dispose();
	}

	public override void Tick()
	{
		base.Tick();
	}

	public override bool IsFinished()
	{
		return _particleTransform.particleSystem.isStopped && _particleTransform.particleSystem.particleCount <= 0;
	}

	public override Transform GetTransform()
	{
		return _particleTransform;
	}

	public override void Activate(Vector3 startPosition)
	{
		base.Activate(startPosition);
		_particleTransform.particleSystem.Play();
	}

	public virtual void ActivateAndEmit(Vector3 startPosition, int emitCount)
	{
		base.Activate(startPosition);
		_particleTransform.particleSystem.Play();
		// Emit adds emitCount particles at once, on top of whatever the playing system emits by
		// itself.
		_particleTransform.particleSystem.Emit(emitCount);
	}

	public override void Deactivate()
	{
		base.Deactivate();
		_particleTransform.particleSystem.Stop();
	}

	public virtual void ReturnToPool()
	{
		MonoBasicLevel.levelManager.GetShurikenParticleManager().ReturnParticle(GetTypeId(), this);
		_particleTransform.particleSystem.Clear();
	}

	public virtual void StopEmission()
	{
		_particleTransform.particleSystem.Stop();
	}
}
