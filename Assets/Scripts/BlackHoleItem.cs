/*
 * A pickup that, when applied, spawns an unowned black-hole area at its ground position and then
 * removes itself.
 */
using UnityEngine;

/// <summary>
/// On pickup, opens a black hole at the item that pulls in and hurts the enemies near it.
/// </summary>
[System.Serializable]
public class BlackHoleItem : BaseItem {
    [System.NonSerialized]
    public static float BlackHoleAttack = 40f;
    [System.NonSerialized]
    public static float BlackHoleDuration = 5f;
    [System.NonSerialized]
    public static float BlackHoleRange = 300f;
    public BlackHoleItem (Transform carrierTransform, int x, int y, int radius, bool needEffect):base(carrierTransform, StaticObjectData.ITEM_TYPE_BLACKHOLE, x, y, radius, needEffect) {
        // The outline animation is queued after whatever the item's animation is already playing.
        AnimationState blinkAni = _staticObjTransform.animation.PlayQueued("item_outline");
    }
    public override string GetSoundPath() {
        return "Audio/Sound/Item/BlackHole";
    }

    public override void ApplyEffect(BasicPlayer play) {
        Vector3 position = _staticObjTransform.position;
        // Only x and z, truncated to ints, place the area; its attack, duration and range come
        // from the static fields.
        BlackHoleArea area = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnUnownedBlackHoleArea((int)position.x, (int)position.z, BlackHoleItem.BlackHoleAttack, BlackHoleItem.BlackHoleDuration, BlackHoleItem.BlackHoleRange);
        RemoveItem();
    }
}
