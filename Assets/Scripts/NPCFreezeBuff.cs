/*
 * Freezes an NPC inside an ice shape chosen by the NPC's class and the status value. OnAdded
 * flattens the NPC model to zero height, attaches the shape, freezes the NPC and disables four
 * states. While the buff runs, the shape follows the NPC and shakes during the last second.
 * Release restores the model's height, unfreezes the NPC, destroys the shape, spawns the freeze
 * effect and re-enables the states.
 */
using System;
using UnityEngine;
using Combat;
[Serializable]
public class NPCFreezeBuff : BaseNPCBuff
{
    [NonSerialized]
    protected static float ShakeDuration = 1f;
    [NonSerialized]
    protected static float ShakeRange = 10;
    [NonSerialized]
    private static float FREEZE_SCALE_SIZE = 0.96f;
    protected Transform _freezeShape;
    //2/12兼容措施，用于区分是波比冰冻的NPC还是斗士冰冻的NPC
    private int _status;

    public NPCFreezeBuff(BaseNPC npc, float persistTime, int status)
        : base(persistTime, npc, BuffData.BuffTypeId03)
    {
        _status = status;
    }

    public override void OnAdded()
    {
        _freezeShape = ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(NPCData.GetFreezeEffectPath(_npc.GetClass(), _status))))
                            .transform;
        _freezeShape.position = _npc.GetPosition();
        Vector3 angles = _freezeShape.localEulerAngles;
        // Rotates the shape 180 degrees about y.
        angles.y = 180;
        _freezeShape.localEulerAngles = angles;
        // A boss gets a uniform 0.96 scale; any other NPC gets a uniform scale equal to the
        // shape's own z scale.
        _freezeShape.localScale = Vector3.one * (_npc.IsBoss() ? FREEZE_SCALE_SIZE : _freezeShape.localScale.z);
        _npc.AttachFreezeShape(_freezeShape);
        // For non-player NPCs the shape is mirrored on x by negating its z scale.
        if (!_npc.IsPlayer()) { Vector3 shapeScale = _freezeShape.localScale; shapeScale.x = -_freezeShape.localScale.z; _freezeShape.localScale = shapeScale; }
        Vector3 npcScale = _npc.GetTransform().localScale;
        // Hides the NPC model by flattening it; Release restores y from z, which assumes uniform
        // scale.
        npcScale.y = 0;
        _npc.GetTransform().localScale = npcScale;
        _npc.Freeze();
        if (_npc.GetStateController() != null)
        {
            // These states are turned off while frozen and turned back on in Release.
            _npc.GetStateController().DisableStates(new int[] {
                NPCData.KindIndex24,
                NPCData.KindIndex25,
                NPCData.KindIndex26,
                NPCData.KindIndex27});
        }
    }

    protected override void ApplyEffect()
    {
        // On death the shape is hidden by a zero scale and the buff ends without waiting for the
        // shake.
        if (_npc.IsKilled()){_freezeShape.localScale = Vector3.zero; ExpireNow();return;}
        if (GetTimeLeft() <= ShakeDuration)
        {
            Vector3 shakePosition = _freezeShape.position;
            // During the last second the shape's x jitters around the NPC by a random amount
            // between -5 and 5.
            shakePosition.x = _npc.GetPosition().x + (0.5f - UnityEngine.Random.value) * ShakeRange;
            _freezeShape.position = shakePosition;
        }
        else
            _freezeShape.position = _npc.GetPosition();
    }

    public override void Release()
    {
        Vector3 npcScale = _npc.GetTransform().localScale;
        // Height is restored by copying the z scale back into y.
        npcScale.y = _npc.GetTransform().localScale.z;
        _npc.GetTransform().localScale = npcScale;
        _npc.Unfreeze();
        Vector3 shapeScale = _freezeShape.localScale;
        shapeScale.y = 0;
        _freezeShape.localScale = shapeScale;
        shapeScale = _freezeShape.localScale;
        shapeScale.x = 0;
        _freezeShape.localScale = shapeScale;
        UnityEngine.Object.Destroy(_freezeShape.gameObject); 
        // The freeze effect is spawned at the NPC's position, with the NPC's player flag passed
        // along.
        MonoBasicLevel.levelManager.GetParticleManager().AddFreezeEffect(_npc.GetPosition(), _npc.IsPlayer());
        if (_npc.GetStateController() != null)
        {
            _npc.GetStateController().EnableStates(new int[] {
                NPCData.KindIndex24,
                NPCData.KindIndex25,
                NPCData.KindIndex26,
                NPCData.KindIndex27});
        }
    }
}
