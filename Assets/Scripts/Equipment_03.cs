/*
 * Equipment pickup of the ITEM_TYPE_EQUIPMENT_03 type. It stores the equipment's type, ID and
 * level in SafeInt wrappers, plus a plain star value.
 */
using UnityEngine;

[System.Serializable]
public class Equipment_03 : BaseEquipment {
    [System.NonSerialized]
    private static int ITEMTYPE = StaticObjectData.ITEM_TYPE_EQUIPMENT_03;
    private SafeInt _type;
    private SafeInt _id;
    private SafeInt _level;
    private int _star;
    public Equipment_03 (Transform transform, int type, int id, int level, int star, int radius, int posX, int posY):base(transform, ITEMTYPE, radius, posX, posY) {
        _type = new SafeInt(type);
        _id = new SafeInt(id);
        _level = new SafeInt(level);
        _star = star;
    }
    public override void OnCollectedBy(BasicPlayer player) {
        base.OnCollectedBy(player);
        // This runs after base collection, so the record is added once the sound and disappear
        // state are already set.
        LevelScorer.AddRecord(_type.value, _id.value, _level.value, _star);
    }
}
