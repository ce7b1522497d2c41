/*
 * Coin pickup that uses the shared good-item particle; each subclass adds its own coin award on
 * collection.
 */
using UnityEngine;

[System.Serializable]
public class BaseMoney : BaseGood {
    public BaseMoney (Transform transform, int typeID, int radius, int posX, int posY):base(transform, typeID, radius, posX, posY, "Effect/PureParticle/GoodItemParticle") {
    }
    public override void OnCollectedBy(BasicPlayer player) {
        base.OnCollectedBy(player);
    }
}
