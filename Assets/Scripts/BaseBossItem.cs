/*
 * Boss-drop pickup that uses the shared good-item particle. Collecting it runs only the BaseGood
 * behavior: the sound and the disappear state.
 */
using UnityEngine;

[System.Serializable]
public class BaseBossItem : BaseGood {
    public BaseBossItem (Transform transform, int typeID, int radius, int posX, int posY):base(transform, typeID, radius, posX, posY, "Effect/PureParticle/GoodItemParticle") {
    }
    public override void OnCollectedBy(BasicPlayer player) {
        base.OnCollectedBy(player);
    }
}
