/*
 * Equipment pickup that uses the shared good-item particle. Collection adds nothing beyond
 * BaseGood's sound and disappear state.
 */
using UnityEngine;

[System.Serializable]
public class BaseEquipment : BaseGood {
    public BaseEquipment (Transform transform, int typeID, int radius, int posX, int posY):base(transform, typeID, radius, posX, posY, "Effect/PureParticle/GoodItemParticle") {

    }
    public override void OnCollectedBy(BasicPlayer player) {
        base.OnCollectedBy(player);
    }
}
