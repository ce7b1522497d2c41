using System.Collections.Generic;
using CompilerGenerated;
using UnityEngine;

/// <summary>
/// A barrel that is hit until its HP runs out and then explodes, hurting everything around it.
/// </summary>
[System.Serializable]
public class BombBarrelItem : BaseAttackeeItem {
    [System.NonSerialized]
    public static float ExplosionDamage = 300f;
    [System.NonSerialized]
    public static float ExplosionRange = 250f;
    public BombBarrelItem (Transform carrierTransform, int x, int y, int radius, bool needEffect):base(carrierTransform, StaticObjectData.ITEM_TYPE_BOMBBARREL, x, y, radius, needEffect) {
    }
    public override string GetSoundPath() {
        return "Audio/Sound/Item/Bomb";
    }

    /// <summary>
    /// The explosion belongs to the current player, as a fire-area explosion does, so its kills
    /// count for that player.
    /// </summary>
    public override void ApplyEffect(BasicPlayer play) {
        MonoBasicLevel.levelManager.GetParticleManager().AddBombEffect(_staticObjTransform.position);
        var exceptTypes = new List<int>();
        MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnBaseExplosion(_staticObjTransform.position, MonoBasicLevel.levelManager.GetPlayer(), (BasePlayerState)null, exceptTypes, BombBarrelItem.ExplosionDamage, 0, BombBarrelItem.ExplosionRange, 0, 0, BombBarrelItem.ExplosionDamage, 0, 0, 0.3f, 3, new ParticleCallback(((ShurikenParticleManager)MonoBasicLevel.levelManager.GetShurikenParticleManager()).SpawnHighlighted));
        RemoveItem();
    }
}
