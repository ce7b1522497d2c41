/*
 * Pre-animated explosion effect that only sets its scale to 0.75 and its animation speed at
 * construction; all other behavior is inherited from BasePreAnimatedParticle.
 */
using System;
using UnityEngine;

[Serializable]
public class TeslaExplodeEffectParticle : BasePreAnimatedParticle
{
	private static float _generalLeftTime = 1f;

	private static float RATIO = 1f;

	public TeslaExplodeEffectParticle(Transform transform, int particleID, int globalIndex)
		: base(transform, particleID, globalIndex)
	{
		transform.localScale = Vector3.one * 0.75f;
		(_particleAnimation[ParticleData.fgu[GetTypeId()]] as AnimationState).speed = RATIO;
		_aniLeftTime /= RATIO;
	}
}
