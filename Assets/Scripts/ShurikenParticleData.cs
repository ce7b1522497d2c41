/*
 * Static lookup tables for effects, keyed by effect id. fsc turns an effect id into a view, and
 * fqy turns that view into a prefab path. particleNumOnScene, also indexed by effect id, gives the
 * pool size. Every array starts with an unused slot 0, so each holds one more entry than it has
 * ids, and ids start at 1. For example, LaserFocus is 7: fsc[7] is 7, fqy[7] is the LaserFocus
 * prefab, and particleNumOnScene[7] allows 4 instances at once.
 */
using System;
using UnityEngine;

/// <summary>
/// The pooled particle-system effects: effect ids 1..fqz, the pool size of each, the loaded prefab
/// (view 1..fqx) each effect is cloned from, and the prefab path of each view.
/// </summary>
[Serializable]
public class ShurikenParticleData
{
    /// <summary>
    /// Effect ids. Each one indexes fsc and particleNumOnScene directly, so a new id needs a slot
    /// at that index in both arrays, and fqy needs a new path if the id gets its own view.
    /// </summary>
    [NonSerialized] public static int fra = 1;
    [NonSerialized] public static int frb = 2;
    [NonSerialized] public static int frc = 3;
    [NonSerialized] public static int frd = 4;
    [NonSerialized] public static int frh = 5;
    [NonSerialized] public static int frn = 6;
    [NonSerialized] public static int LaserFocus = 7;
    [NonSerialized] public static int ChainLightningMuzzle = 8;
    [NonSerialized] public static int HalloweenPumpkinParticle = 9;
    [NonSerialized] public static int GROW_SHURIKEN_TYPE = 10;
    [NonSerialized] public static int LightningBallParticle = 11;
    [NonSerialized] public static int CHRISTMAS_SNOW = 12;
    [NonSerialized] public static int IMPRISON_AREA_GLOW = 13;
    [NonSerialized] public static int FIRE_SHOCK = 14;
    [NonSerialized] public static int BlackFireExplosion = 15;
    [NonSerialized] public static int fireBall2ID = 16;
    [NonSerialized] public static int fireBall2ExplodeID = 17;
    [NonSerialized] public static int FIRE_BALL = 18;
    /// <summary>
    /// This effect allows 8 instances at once, the largest pool in the table.
    /// </summary>
    [NonSerialized] public static int EFFECT_NORMAL_BULLET_STUCK = 19;
    [NonSerialized] public static int LiveMusicParticle = 20;
    [NonSerialized] public static int EFFECT_107_BOMB_FLEEZE = 21;
    [NonSerialized] public static int EFFECT_620_curse_boss = 22;
    [NonSerialized] public static int IceBlessingParticle = 23;
    [NonSerialized] public static int EFFECT_1006_host_thunder2 = 24;
    /// <summary>
    /// Not a new id: it reuses id 1 from fra, so both names share one pool and the BlackHole
    /// prefab.
    /// </summary>
    [NonSerialized] public static int BlackHoleParticle = fra;
    // Number of effect ids and of loaded views.
    [NonSerialized] public static int fqz = 24;
    /// <summary>
    /// Counts views, the entries of fqy after slot 0. It matches fqz only because fsc maps each
    /// effect id to the view with the same number.
    /// </summary>
    [NonSerialized] public static int fqx = 24;
    // View of each effect id (index 0 unused).
    [NonSerialized] public static int[] fsc = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };
    // Instances of each effect that may be on screen at once.
    [NonSerialized] public static int[] particleNumOnScene = new int[] { 0, 2, 4, 6, 6, 4, 4, 4, 6, 2, 3, 4, 2, 4, 6, 6, 6, 6, 4, 8, 2, 4, 2, 4, 4 };
    // Prefab of each view.
    [NonSerialized] public static string[] fqy = new string[] { "",
        "Effect/Shuriken/BlackHole",
        "Effect/Shuriken/ElevatedSpark",
        "Effect/Shuriken/MissileHit",
        "Effect/Shuriken/GlowBall",
        "Effect/Shuriken/ConjureEffect",
        "Effect/Shuriken/HighlightSpark",
        "Effect/Shuriken/LaserFocus",
        "Effect/Shuriken/ChainLightningMuzzle",
        "Effect/Shuriken/HalloweenPumpkin",
        "Effect/Shuriken/GrowEffect",
        "Effect/Shuriken/LightningBall",
        "Effect/Shuriken/ChristmasSnow",
        "Effect/Shuriken/ImprisonAreaGlow",
        "Effect/Shuriken/FireShock",
        "Effect/Shuriken/BlackFireExplosion",
        "Effect/Shuriken/FireBall2",
        "Effect/Shuriken/FireBall2Explode",
        "Effect/Shuriken/FireBall",
        "Effect/Shuriken/NormalBulletStuck",
        "Effect/Shuriken/LiveMusic",
        "Effect/Shuriken/BombFreeze",
        "Effect/Shuriken/CurseBoss",
        "Effect/Shuriken/IceBlessing",
        "Effect/Shuriken/HostThunder2",
    };
}
