/*
 * A pickup item that queues its outline animation. When applied, it spawns an all-attack thunder
 * at its own x and z with LightingAttack as the attack, then removes itself.
 */
using UnityEngine;

/// <summary>
/// On pickup, lightning strikes every enemy on the field once.
/// </summary>
[System.Serializable]
public class LightingItem : BaseItem {
    [System.NonSerialized]
    public static float LightingAttack = 200f;
    public LightingItem (Transform carrierTransform, int x, int y, int radius, bool needEffect):base(carrierTransform, StaticObjectData.ITEM_TYPE_LIGHTING, x, y, radius, needEffect) {
        AnimationState blinkAni = _staticObjTransform.animation.PlayQueued("item_outline");
    }
    public override string GetSoundPath() {
        return "Audio/Sound/Item/Thunder";
    }

    public override void ApplyEffect(BasicPlayer play) {
        Vector3 position = _staticObjTransform.position;
        AllAttackElectThunder thunder = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnAllAttackElectThunder((int)position.x, (int)position.z, 0f, 1f, LightingItem.LightingAttack);
        RemoveItem();
    }
}
