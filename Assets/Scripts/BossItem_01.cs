/*
 * Boss-drop pickup fixed to the ITEM_TYPE_BOSS_ITEM_01 type. It keeps an item ID and a count from
 * its constructor, but collecting it runs only the base pickup behavior.
 */
using UnityEngine;

[System.Serializable]
public class BossItem_01 : BaseBossItem {
    [System.NonSerialized]
    private static int ITEMTYPE = StaticObjectData.ITEM_TYPE_BOSS_ITEM_01;
    private int _itemID;
    private int _num;
    public BossItem_01 (Transform transform, int itemID, int num, int radius, int posX, int posY):base(transform, ITEMTYPE, radius, posX, posY) {
        _itemID = itemID;
        _num = num;
    }
    public override void OnCollectedBy(BasicPlayer player) {
        base.OnCollectedBy(player);
    }
}
