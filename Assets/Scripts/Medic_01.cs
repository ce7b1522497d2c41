using UnityEngine;
using Combat;

[System.Serializable]
public class Medic_01 : BaseMedic {
    [System.NonSerialized]
    private static int ITEMTYPE = StaticObjectData.ITEM_TYPE_MEDIC;
    public Medic_01 (Transform transform, int radius, int posX, int posY):base(transform, ITEMTYPE, radius, posX, posY) {
    }
    public override void OnCollectedBy(BasicPlayer player) {
        base.OnCollectedBy(player);
        // The medic passes itself as the source, so its GetHealRatio and GetHealValue values apply
        // to the interaction.
        InteractiveManager.ApplyInteraction((IAttackerUnit)this, (IAttackerUnit)player, new int[]{InteractiveManager.Tag09});
    }
    public override float GetHealRatio() {
        // The medic heals the HP_MEDIC fraction of max HP.
        return StaticObjectData.HP_MEDIC;
    }

    public override float GetHealValue() {
        return 0;
    }
}
