/*
 * NPC buff that sets the NPC's SLOW_RATIO to its slow value on each ApplyEffect call and back to 1
 * on Release, with a particle chosen by the slow type. Type JIU_YING_WU_SHUANG spawns a particle
 * under the NPC and stops its emitter on Release. NPC_SLOW_GENERAL reuses a child named
 * AstrictEffect or spawns one, and sets its Animator state to 2 on add and to 1 on Release. Other
 * type values get no particle.
 */
using UnityEngine;
using System;

/// <summary>
/// NPC减速buff.
/// </summary>
[Serializable]
public class NPCSlowBuff : BaseNPCBuff
{
	[NonSerialized]
	private static int JIU_YING_WU_SHUANG = 0;
	[NonSerialized]
	private static int NPC_SLOW_GENERAL = 1;
	private float _slowValue = 0f;
	private int _slowType = 0;
	protected GameObject _slowParticle;

	public NPCSlowBuff(BaseNPC npc, float slowValue, float time, int slowType) : base(time, npc, BuffData.BuffTypeId02)
	{
		this._slowValue = slowValue;
		this._slowType = slowType;
	}

	public override void OnAdded()
	{
		if (_slowType == JIU_YING_WU_SHUANG)
		{
			_slowParticle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/SlowNPCParticle"));
			_slowParticle.renderer.materials[0].renderQueue = ParticleData.playerFrontLayer;
			_slowParticle.transform.parent = _npc.GetTransform();
			_slowParticle.transform.localPosition = new Vector3(0, 0, -5);
		}
		else if (_slowType == NPC_SLOW_GENERAL)
		{
			Transform _particle = _npc.GetTransform().Find("AstrictEffect");
			if (_particle != null)
			{
				_slowParticle = _particle.gameObject;
				// When this buff is a replacement, the existing effect's animation state is left
				// as it is.
				if (!IsReplacement())
					((Animator)_slowParticle.GetComponent(typeof(Animator))).SetInteger("state", 2);
			}
			else
			{
				_slowParticle = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/Particle/AstrictEffect")) as GameObject;
				_slowParticle.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
				_slowParticle.transform.position = _npc.GetTransform().position + new Vector3(0, 77, -5);
				_slowParticle.transform.parent = _npc.GetTransform();
				// The name lets a later slow buff find and reuse this object through Find.
				_slowParticle.name = "AstrictEffect";
			}
		}
	}

	protected override void ApplyEffect()
	{
		_npc.SLOW_RATIO = _slowValue;
	}

	public override void Release()
	{
		_npc.SLOW_RATIO = 1;
		if (_slowType == JIU_YING_WU_SHUANG)
		{
			_slowParticle.particleEmitter.emit = false;
		}
		else if (_slowType == NPC_SLOW_GENERAL)
		{
		 if(_slowParticle != null)
			if (!IsBeingReplaced())
				((Animator)_slowParticle.GetComponent(typeof(Animator))).SetInteger("state", 1);
		}
	}
}
