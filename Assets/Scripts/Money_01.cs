/*
 * Coin pickup for the ITEM_TYPE_GOLD_COIN_NEW type that awards soft coins to the level scorer on
 * collection.
 */
using UnityEngine;

[System.Serializable]
public class Money_01 : BaseMoney {
    [System.NonSerialized]
    private static int ITEMTYPE = StaticObjectData.ITEM_TYPE_GOLD_COIN_NEW;
    public Money_01 (Transform transform, int radius, int posX, int posY):base(transform, ITEMTYPE, radius, posX, posY) {
    }
    public override void OnCollectedBy(BasicPlayer player) {
        base.OnCollectedBy(player);
        // The money variable holds the level ID, which getMoneyAmountOfMoneyItemNew maps to the
        // coin amount to add.
        int money = MonoBasicLevel.levelManager.GetLevelID();
        MonoBasicLevel.levelManager.GetLevelScorer().AddSoftCoins(StaticObjectData.getMoneyAmountOfMoneyItemNew(money), true);
    }
}
