/*
 * Blinds an NPC by attaching an effect to its head and feeding it a random offset that changes
 * every 1 to 1.5 seconds, while forcing a set face each frame. When the NPC is killed or the buff
 * nears its end, the effect is detached so it can fade out. Release clears the offset and returns
 * any effect still held to the particle manager.
 */
using System;
using UnityEngine;
using Combat;
[Serializable]
public class NPCBlindBuff : BaseNPCBuff
{
    /// <summary>
    /// Base seconds between new random offsets; up to half a second of randomness is added.
    /// </summary>
    protected const float CHANGE_POSITION_TIME = 1;
    protected Vector3 _randPosition;
    protected float _changePositionTime;
    protected NPCBlindEffectParticle _npcBlind;
    protected float _time;

    public NPCBlindBuff(BaseNPC npc, float persistTime) : base(persistTime, npc, BuffData.BuffTypeId13) { _time = persistTime; }
    public override void OnAdded()
    {
        _changePositionTime = 0;
        // Each component falls between -100 and 100.
        _randPosition = new Vector3(UnityEngine.Random.value * 200 - 100, UnityEngine.Random.value * 200 - 100, UnityEngine.Random.value * 200 - 100);
        // Writes this buff's duration into the shared duration table before spawning, so the
        // spawned effect takes this duration.
        ParticleData.ParticleDurations[ParticleData.BlindEffectIndex] = _time;
        _npcBlind = MonoBasicLevel.levelManager.GetParticleManager().AddNPCBlindEffect(_npc.GetTransform());
        if (_npcBlind != null)
            _npcBlind.GetTransform().localPosition = NPCData.GetHeadOffset(_npc.GetClass());
    }
    protected override void ApplyEffect()
    {
        // Detaching begins once less than the fade-out time remains, so the fade can finish before
        // the buff ends.
        if (_npc.IsKilled() || GetTimeLeft() < ParticleData.BlindFadeOutTime)
        {
            if(_npcBlind!=null)
                DetachBlindEffect();
        }
        else
        {
            _changePositionTime -= Time.deltaTime;
            if (_changePositionTime < 0)
            {
                _changePositionTime = CHANGE_POSITION_TIME + UnityEngine.Random.value / 2;
                _randPosition = new Vector3(UnityEngine.Random.value * 200 - 100, UnityEngine.Random.value * 200 - 100, UnityEngine.Random.value * 200 - 100);
            }
            // The offset is re-sent every frame, not only when it changes.
            _npc.SetSecondaryRandomPosition(_randPosition);
            _npc.GetFaceManager().SwitchFace(CharacterFaceData.FaceOptionA3);
        }
    }

    protected virtual void DetachBlindEffect()
    {
        // Looks the effect up by its clone name. If it is not found, _npcBlind is kept and the
        // detach is tried again on the next frame.
        Transform tranB = _npc.GetTransform().Find("BlindEffect(Clone)(Clone)");
        if (tranB)
        {
            // Moving the effect to the NPC's parent lets it fade out in place instead of following
            // the NPC.
            tranB.parent = tranB.parent.parent;
            _npcBlind.BeginFadeOut();
            _npcBlind = null;
        }
    }

    public override void Release()
    {
        // Zero clears the random offset on the NPC.
        _npc.SetSecondaryRandomPosition(Vector3.zero);
        if (_npcBlind != null)
        {
            // Reparents only when the effect is still a child of the NPC.
            if(_npcBlind.GetTransform().parent== _npc.GetTransform())
            _npcBlind.GetTransform().parent = _npcBlind.GetTransform().parent.parent;
            MonoBasicLevel.levelManager.GetParticleManager().ReleaseParticle(ParticleData.BlindEffectIndex, _npcBlind);
            _npcBlind = null;
        }
    }
}
