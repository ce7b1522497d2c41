/*
 * NPC buff that stops the NPC, holds a damage-add ratio on it while active, and shows an optional
 * electric particle and buff icons. OnAdded sets up the particle, its facing and the icons.
 * ApplyEffect writes the ratio on each call until the NPC is killed. Release zeroes the ratio,
 * takes the particle off the NPC, hands it to the particle manager and removes the icons.
 */
using UnityEngine;
using System;
/// <summary>
/// NPC 定身buff.
/// </summary>
[Serializable]
public class NPCImmobilizeBuff : BaseNPCBuff
{
	protected BossPlayerElectEffectParticle _npcElect;
	private float _time = 0f;
	private float _damageRatio = 0f;
	private bool _showParticle = true;

	public NPCImmobilizeBuff(BaseNPC npc, float time, float damageCD, bool showParticle)
		: base(time, npc, BuffData.BuffTypeId04)
	{
		this._time = time;
		// The damageCD argument is stored and used as the damage-add ratio, not as a cooldown.
		this._damageRatio = damageCD;
		this._showParticle = showParticle;
	}

	public override void OnAdded()
	{
		_npc.StopMoving();
		//斩杀时间要与buff时间一样
		ParticleData.effectLeftTimes[ParticleData.dieTime] = _time;
		// With showParticle false, _npcElect stays null and every particle step below is skipped.
		if (_showParticle)
			_npcElect=MonoBasicLevel.levelManager.GetParticleManager().AddBossPlayerElectEffect(_npc.GetTransform());
		if (_npcElect != null)
		{
			// Mirrors the particle's X scale when the NPC faces left.
			float tempScaleX = _npc.IsFacingLeft() ? -_npcElect.GetTransform().localScale.x : _npcElect.GetTransform().localScale.x;
			_npcElect.GetTransform().localScale = new Vector3(tempScaleX, _npcElect.GetTransform().localScale.y, _npcElect.GetTransform().localScale.z);
		}
		if (_npc.getHPBar() != null)
			_npc.getHPBar().setBuffIcon(new int[]{NPCData.KindIndex04,NPCData.KindIndex16,NPCData.KindIndex24,
			NPCData.KindIndex25,NPCData.KindIndex26,NPCData.KindIndex27});
	}
	protected override void ApplyEffect()
	{
		if (_npc.IsKilled())
			ExpireNow();
		else
		{
			_npc.IMMOB_DAMAGE_ADD_RATIO = _damageRatio;
		}
	}
	public override void Release()
	{
		_npc.IMMOB_DAMAGE_ADD_RATIO = 0;
		if (_npcElect != null)
		{
			//启动 Buff倒计时
			if (_npcElect.GetTransform().parent == _npc.GetTransform())
			{
				// Moves the particle up to the NPC's parent before release, so it no longer
				// follows the NPC's transform.
				_npcElect.GetTransform().parent = _npcElect.GetTransform().parent.parent;
			}
			MonoBasicLevel.levelManager.GetParticleManager().ReleaseParticle(ParticleData.dieTime, _npcElect);
			_npcElect = null;
		}

		if (_npc.getHPBar() != null)
			_npc.getHPBar().removeBuffIcon(new int[]{NPCData.KindIndex04,NPCData.KindIndex16,NPCData.KindIndex24,NPCData.KindIndex25,
			NPCData.KindIndex26,NPCData.KindIndex27});
	}
}
