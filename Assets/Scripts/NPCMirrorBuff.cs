/*
 * NPC buff that, once its time left reaches zero, kills the NPC in the map and then runs Release.
 * Release plays a born effect at the NPC's position and, unless sound is muted, a one-shot sound
 * that is destroyed after its clip length.
 */
using System;
using UnityEngine;

[Serializable]
public class NPCMirrorBuff : BaseNPCBuff
{

	//=============================
	public NPCMirrorBuff(BaseNPC npc, int time) : base(time, npc, BuffData.BuffTypeId06)
	{
	}


	protected override void ApplyEffect()
	{
		if (GetTimeLeft() <= 0)
		{
			KillNpc();
		}
	}

	public virtual void KillNpc()
	{
		_npc.deadInMap();
		Release();
	}

	public override void Release()
	{
		MonoBasicLevel.levelManager.GetParticleManager().AddBornEffect(_npc.GetPosition(), false);
		AudioSource sourceSound = ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.ThrowAbandonSound))).GetComponent(typeof(AudioSource)) as AudioSource;
		sourceSound.loop = false;
		if(!AudioGeneralLogicV2.IsSoundMuted())
		{
			sourceSound.Play();
			UnityEngine.Object.Destroy(sourceSound.gameObject,sourceSound.clip.length);
		}
	}
}
