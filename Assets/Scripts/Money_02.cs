/*
 * Coin pickup for the ITEM_TYPE_GOLD_COIN type that awards soft coins to the level scorer on
 * collection.
 */
using UnityEngine;

[System.Serializable]
public class Money_02 : BaseMoney {
    [System.NonSerialized]
    private static int ITEMTYPE = StaticObjectData.ITEM_TYPE_GOLD_COIN;
    public Money_02 (Transform transform, int radius, int posX, int posY):base(transform, ITEMTYPE, radius, posX, posY) {
    }
    public override void OnCollectedBy(BasicPlayer player) {
        base.OnCollectedBy(player);
        // The money variable holds the level ID, which getMoneyAmountOfMoneyItem maps to the coin
        // amount to add.
        int money = MonoBasicLevel.levelManager.GetLevelID();
        MonoBasicLevel.levelManager.GetLevelScorer().AddSoftCoins(StaticObjectData.getMoneyAmountOfMoneyItem(money), true);
    }
}
