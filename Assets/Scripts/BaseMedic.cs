/*
 * Medic pickup base that uses the shared good-item particle and declares heal queries.
 */
using UnityEngine;
using Combat;

[System.Serializable]
public class BaseMedic : BaseGood, IAimSource {
    public BaseMedic (Transform transform, int typeID, int radius, int posX, int posY):base(transform, typeID, radius, posX, posY, "Effect/PureParticle/GoodItemParticle") {
    }
    public override void OnCollectedBy(BasicPlayer player) {
        base.OnCollectedBy(player);
    }
    /// <summary>
    /// Both heal queries throw here, so every concrete medic must override them.
    /// </summary>
    public virtual float GetHealRatio() {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }

    public virtual float GetHealValue() {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
}
