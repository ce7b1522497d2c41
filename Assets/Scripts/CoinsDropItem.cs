using UnityEngine;

/// <summary>
/// A money bag that is hit until its HP runs out and then scatters coins around it.
/// </summary>
[System.Serializable]
public class CoinsDropItem : BaseAttackeeItem {
    [System.NonSerialized]
    public static int CoinsAmount = 8;
    public CoinsDropItem (Transform carrierTransform, int x, int y, int radius, bool needEffect):base(carrierTransform, StaticObjectData.ITEM_TYPE_COINSDROP, x, y, radius, needEffect) {
        AnimationState blinkAni = _staticObjTransform.animation.PlayQueued("item_outline");
    }
    public override string GetSoundPath() {
        return "Audio/Sound/Item/Coins";
    }

    /// <summary>
    /// The coins land in a random circle on the ground plane, as a broken crate scatters its drops.
    /// </summary>
    public override void ApplyEffect(BasicPlayer play) {
        for (int i = 0; i < CoinsDropItem.CoinsAmount; i++) {
            Vector2 randomPos = Random.insideUnitCircle * StaticObjectData.DropScatterRadius;
            int id = MonoBasicLevel.levelManager.GetStaticObjectManager().AddGoodAt(new Vector3(_staticObjTransform.position.x + randomPos.x, _staticObjTransform.position.y, _staticObjTransform.position.z + randomPos.y), StaticObjectData.STATIC_OBJECT_TYPE_MONEY_01);
        }
        RemoveItem();
    }
}
