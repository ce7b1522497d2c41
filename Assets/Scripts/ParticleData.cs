/*
 * Holds, in static tables, what the particle pools need for each effect type. A type id from 1 to
 * 49 indexes the pool sizes, variant counts, clip names and clip lengths. Through PARTICLE_CAST,
 * the same id also picks one of 40 shared view prefabs listed in PARTICLE_HIERARCHY. Several names
 * copy the same id, array or queue number, so one effect is reachable under different names. The
 * remaining fields are tuning: fade flash settings per effect, launch, speed, scale and gravity
 * ranges for drops and shards, fade-out times and material render queues.
 */
using System;
using UnityEngine;

/// <summary>
/// The pooled particle effects: type ids 1..AMOUNT_PARTICLE_TYPE (each with its pool size, variant
/// count, clip name and clip length), the shared view objects they are built from, the blood and
/// shard launch ranges, the fade flashes of each effect and the render queues of effect materials.
/// </summary>
[Serializable]
public class ParticleData
{
    // Particle type ids; the named ids are the same types under the names the spawners use.
    [NonSerialized] public static int feu = 1;
    /// <summary>
    /// Ids run without gaps from 1 upward in declaration order, and the per-type arrays below are
    /// indexed by these numbers directly, so renumbering one id moves it onto another type's pool
    /// size, clip and view.
    /// </summary>
    [NonSerialized] public static int fev = 2;
    [NonSerialized] public static int few = 3;
    [NonSerialized] public static int fex = 4;
    [NonSerialized] public static int fey = 5;
    [NonSerialized] public static int fez = 6;
    [NonSerialized] public static int ffa = 7;
    [NonSerialized] public static int ffb = 8;
    [NonSerialized] public static int ffc = 9;
    [NonSerialized] public static int ffd = 10;
    [NonSerialized] public static int ffe = 11;
    [NonSerialized] public static int fff = 12;
    [NonSerialized] public static int ffg = 13;
    [NonSerialized] public static int ffh = 14;
    [NonSerialized] public static int ffi = 15;
    [NonSerialized] public static int ffj = 16;
    [NonSerialized] public static int ffk = 17;
    [NonSerialized] public static int ffl = 18;
    [NonSerialized] public static int ffm = 19;
    [NonSerialized] public static int ffn = 20;
    [NonSerialized] public static int ffo = 21;
    [NonSerialized] public static int ffp = 22;
    [NonSerialized] public static int ffq = 23;
    [NonSerialized] public static int ffr = 24;
    [NonSerialized] public static int ffs = 25;
    [NonSerialized] public static int fft = 26;
    [NonSerialized] public static int ffu = 27;
    [NonSerialized] public static int ffv = 28;
    [NonSerialized] public static int ffw = 29;
    [NonSerialized] public static int ffx = 30;
    [NonSerialized] public static int ffy = 31;
    [NonSerialized] public static int ffz = 32;
    [NonSerialized] public static int fga = 33;
    [NonSerialized] public static int fgb = 34;
    [NonSerialized] public static int fgc = 35;
    [NonSerialized] public static int fgd = 36;
    [NonSerialized] public static int fge = 37;
    [NonSerialized] public static int fgf = 38;
    [NonSerialized] public static int fgg = 39;
    [NonSerialized] public static int fgh = 40;
    [NonSerialized] public static int fgi = 41;
    [NonSerialized] public static int fgj = 42;
    [NonSerialized] public static int fgk = 43;
    [NonSerialized] public static int fgl = 44;
    [NonSerialized] public static int fgm = 45;
    [NonSerialized] public static int fgn = 46;
    [NonSerialized] public static int fgo = 47;
    [NonSerialized] public static int fgp = 48;
    [NonSerialized] public static int fgq = 49;
    /// <summary>
    /// Equals the last id, fgq, and is one less than the length of fgs, fgt, fgu, fgv and
    /// PARTICLE_CAST, which all hold 50 entries because slot 0 is left unused; a new type needs a
    /// new id, a higher count and one more entry at the end of each of those arrays.
    /// </summary>
    [NonSerialized] public static int AMOUNT_PARTICLE_TYPE = 49;
    /// <summary>
    /// Static field initializers run in declaration order and copy the int, so PLAYER_WOUND holds 1
    /// from the start; reassigning feu later leaves it at 1, and moving any of these copies above
    /// the field it reads would leave it at 0.
    /// </summary>
    [NonSerialized] public static int PLAYER_WOUND = feu;
    [NonSerialized] public static int PLAYER_BORN = fev;
    [NonSerialized] public static int PLAYER_WOUND_EXTRA = few;
    [NonSerialized] public static int PLAYER_GROUND = fex;
    [NonSerialized] public static int PLAYER_SOLID = fey;
    [NonSerialized] public static int PLAYER_WEAPON_EXPLODE = fez;
    [NonSerialized] public static int NPC_FX_BORN = ffa;
    [NonSerialized] public static int CONTAINER_EXPLODE = ffb;
    [NonSerialized] public static int PLAYER_BOMB = ffc;
    [NonSerialized] public static int PLAYER_RPG_SMOKE = ffd;
    [NonSerialized] public static int SHADOW = ffe;
    [NonSerialized] public static int PLAYER_WEAPON_HIT = fff;
    [NonSerialized] public static int PLAYER_ICE_ARROW_SHARD = ffg;
    [NonSerialized] public static int PLAYER_FREEZE_SMOKE = ffh;
    [NonSerialized] public static int PLAYER_ICE_ARROW_EXPLODE = ffi;
    [NonSerialized] public static int PLAYER_SMOKE_02 = ffj;
    [NonSerialized] public static int PLAYER_TESLA_BOMB = ffk;
    [NonSerialized] public static int PLAYER_INDUCE_01 = ffl;
    [NonSerialized] public static int NPC_BOMB_EXPLODE = ffm;
    [NonSerialized] public static int NPC_BOMB_SHARD = ffn;
    [NonSerialized] public static int NPC_BOMB_LIQUID = ffo;
    [NonSerialized] public static int BOSS_SELF_ELECT = ffp;
    [NonSerialized] public static int PLAYER_IMMOBILIZE = ffq;
    [NonSerialized] public static int BOSS_SUMMON = ffr;
    [NonSerialized] public static int BOSS_SEAL = ffs;
    [NonSerialized] public static int BOSS_TRANSFORM = fft;
    [NonSerialized] public static int PLAYER_ELECT_SHOT = ffu;
    [NonSerialized] public static int PLAYER_INDUCE_02 = ffv;
    [NonSerialized] public static int PLAYER_INDUCE_03 = ffw;
    [NonSerialized] public static int PLAYER_SUMMON = ffx;
    [NonSerialized] public static int PLAYER_BLIND = ffy;
    [NonSerialized] public static int PLAYER_INSTANT_KILL = ffz;
    [NonSerialized] public static int PLAYER_INDUCE_04 = fga;
    [NonSerialized] public static int PLAYER_INDUCE_05 = fgb;
    [NonSerialized] public static int PLAYER_WEAPON_DIE_EXPLODE = fgc;
    [NonSerialized] public static int NPC_FIRE_SMOKE = fgd;
    [NonSerialized] public static int NPC_SWORD = fge;
    [NonSerialized] public static int BOSS_LASER = fgf;
    [NonSerialized] public static int BOSS_SPEAR = fgg;
    [NonSerialized] public static int PLAYER_DECAPITATE = fgh;
    [NonSerialized] public static int NPC_SPRING = fgi;
    [NonSerialized] public static int NPC_LASER = fgj;
    [NonSerialized] public static int PLAYER_SMOKE_03 = fgk;
    [NonSerialized] public static int PLAYER_SMOKE_04 = fgl;
    [NonSerialized] public static int PLAYER_INDUCE_06 = fgm;
    [NonSerialized] public static int PLAYER_INDUCE_SUMMON_01 = fgn;
    [NonSerialized] public static int PLAYER_INDUCE_SUMMON_02 = fgo;
    [NonSerialized] public static int PLAYER_ELECT_SMOKE = fgp;
    [NonSerialized] public static int NPC_REFLEX_DAMAGE = fgq;
    /// <summary>
    /// These copy named ids that are themselves copies, so BossLaser and PA_BOSS_LASER hold 38 and
    /// NpcLaser holds 42, and the same declaration order rule applies one step further down.
    /// </summary>
    [NonSerialized] public static int BossLaser = BOSS_LASER;
    [NonSerialized] public static int PA_BOSS_LASER = BOSS_LASER;
    [NonSerialized] public static int NpcLaser = NPC_LASER;
    /// <summary>
    /// summonLeftTime holds the type id 30, while dieTime and PLAYER_ELECT_ARRAY_IID both hold 23,
    /// the id whose view is BossPlayerElectEffect through PARTICLE_CAST[23] = 14.
    /// </summary>
    [NonSerialized] public static int summonLeftTime = PLAYER_SUMMON;
    [NonSerialized] public static int dieTime = PLAYER_IMMOBILIZE;
    [NonSerialized] public static int PLAYER_ELECT_ARRAY_IID = PLAYER_IMMOBILIZE;
    /// <summary>
    /// Both resolve to 31, the blind type: its clip NPCBlind runs 3.0 s in fgv and its view is
    /// NPCBlindEffect, reached through PARTICLE_CAST[31] = 22.
    /// </summary>
    [NonSerialized] public static int BlindEffectIndex = PLAYER_BLIND;
    [NonSerialized] public static int NPC_STUN_BLIND = PLAYER_BLIND;
    // Pool size of each type (index 0 unused).
    [NonSerialized] public static int[] fgs = new int[] { 0, 30, 8, 8, 20, 20, 20, 6, 4, 6, 6, 60, 20, 20, 6, 4, 6, 4, 4, 4, 16, 16, 2, 4, 2, 2, 2, 4, 4, 4, 6, 6, 4, 4, 4, 4, 6, 4, 2, 4, 4, 4, 6, 6, 6, 4, 4, 4, 6, 4 };
    // Number of child variants (_01, _02...) a pool cycles through.
    [NonSerialized] public static int[] fgt = new int[] { 0, 2, 1, 3, 1, 3, 3, 1, 1, 1, 1, 1, 2, 3, 1, 1, 1, 1, 1, 1, 3, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
    // Clip each type plays; empty for the effects that move by code.
    [NonSerialized] public static string[] fgu = new string[] { "", "", "CenterBlood", "ShootBlood", "", "", "", "BornEffect", "ContainerExplode", "BombExplode", "RPGSmoke", "", "", "", "FreezeSmoke", "FreezeExplode", "SpraySmoke", "TeslaExplode", "InduceExplode", "NPCBombExplode", "", "", "BossSelfElect", "BossPlayerElect", "BossSummon", "BossSeal", "BossTransform", "ElectSniper", "InduceExplode", "InduceExplode", "NPCSummoned", "NPCBlind", "InstantKill", "InduceExplode", "InduceExplode", "WeaponDieExplode", "NPC270FireSmoke", "NPC290Sword", "BossLaser", "BossSpear", "Decapitate", "NPCSpring", "NPCLaser", "SpraySmoke", "SpraySmoke", "InduceExplode", "InduceSummon", "InduceSummon", "SpraySmoke", "ReflexDamage" };
    // Clip length in seconds, which is how long an effect stays active; buffs that hold an effect
    // for their own time write it here before spawning.
    [NonSerialized] public static float[] fgv = new float[] { 0f, 0f, 0.5f, 0.45f, 0f, 0f, 0f, 1.2f, 1.1f, 1.0f, 0.8f, 0f, 0f, 0f, 0.9f, 1.0f, 0.6f, 0.9f, 0.8f, 1.0f, 0f, 0f, 1.5f, 1.5f, 1.6f, 1.6f, 2.0f, 0.7f, 0.8f, 0.8f, 3.0f, 3.0f, 0.9f, 0.8f, 0.8f, 1.0f, 0.8f, 0.6f, 2.0f, 1.0f, 0.8f, 0.7f, 1.5f, 0.6f, 0.6f, 0.8f, 1.0f, 1.0f, 0.6f, 0.5f };
    /// <summary>
    /// These four names refer to the very array object fgv holds, not to copies, so a length
    /// written through any of them is what all five return until that slot is written again;
    /// assigning a new array to fgv later would leave these four on the old one.
    /// </summary>
    [NonSerialized] public static float[] ParticleDurations = fgv;
    [NonSerialized] public static float[] PARTICLE_LIFE_TIME = fgv;
    [NonSerialized] public static float[] particleRates = fgv;
    [NonSerialized] public static float[] effectLeftTimes = fgv;
    // Shared view object of each type (index 0 unused) and the prefab of each view.
    [NonSerialized] public static int AMOUNT_PARTICLE_DATA = 40;
    /// <summary>
    /// Maps each type id to a view index into PARTICLE_HIERARCHY, from 1 to AMOUNT_PARTICLE_DATA.
    /// Traced for NPC_LASER, id 42: PARTICLE_CAST[42] is 33, the NPCLaserEffect prefab, and the
    /// same id gives a pool of 6 in fgs, 1 variant in fgt and the clip NPCLaser in fgu lasting 1.5
    /// s in fgv. Ids 1 to 6, 12, 13, 20 and 21 all map to 2, so those types share the BloodParticle
    /// view.
    /// </summary>
    [NonSerialized] public static int[] PARTICLE_CAST = new int[] { 0, 2, 2, 2, 2, 2, 2, 1, 3, 4, 5, 6, 2, 2, 7, 8, 9, 10, 11, 12, 2, 2, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40 };
    /// <summary>
    /// Holds 41 entries, the empty slot 0 plus AMOUNT_PARTICLE_DATA paths in view index order, so
    /// every value in PARTICLE_CAST must stay between 0 and 40, and a new view is appended here and
    /// counted there.
    /// </summary>
    [NonSerialized] public static string[] PARTICLE_HIERARCHY = new string[] { "",
        "Effect/Particle/BornEffect",
        "Effect/Particle/BloodParticle",
        "Effect/Particle/ExplodeEffect",
        "Effect/Particle/BombExplodeEffect",
        "Effect/Particle/RPGSmokeEffect",
        "Effect/Particle/ShadowParticle",
        "Effect/Particle/FreezeSmokeEffect",
        "Effect/Particle/FreezeExplodeEffect",
        "Effect/Particle/SpraySmokeEffect02",
        "Effect/Particle/TeslaExplodeEffect",
        "Effect/Particle/InduceEffect01",
        "Effect/Particle/NPCBombExplodeEffect",
        "Effect/Particle/BossSelfElectEffect",
        "Effect/Particle/BossPlayerElectEffect",
        "Effect/Particle/BossSummonEffect",
        "Effect/Particle/BossSealEffect",
        "Effect/Particle/BossTransformEffect",
        "Effect/Particle/ElectSniperEffect",
        "Effect/Particle/InduceEffect02",
        "Effect/Particle/InduceEffect03",
        "Effect/Particle/NPCSummonedEffect",
        "Effect/Particle/NPCBlindEffect",
        "Effect/Particle/InstantKillEffect",
        "Effect/Particle/InduceEffect04",
        "Effect/Particle/InduceEffect05",
        "Effect/Particle/WeaponDieExplodeEffect",
        "Effect/Particle/NPC270FireSmoke",
        "Effect/Particle/NPC290SwordEffect",
        "Effect/Particle/BossLaserEffect",
        "Effect/Particle/BossSpearEffect",
        "Effect/Particle/DecapitateEffect",
        "Effect/Particle/NPCSpringEffect",
        "Effect/Particle/NPCLaserEffect",
        "Effect/Particle/SpraySmokeEffect03",
        "Effect/Particle/SpraySmokeEffect04",
        "Effect/Particle/InduceEffect06",
        "Effect/Particle/InduceSummonEffect01",
        "Effect/Particle/InduceSummonEffect02",
        "Effect/Particle/ElectSmokeEffect",
        "Effect/Particle/ReflexDamageEffect",
    };
    // Fade flash of each effect near its end: colour, up, hold and down times, and flash count.
    // BornEffectParticle
    [NonSerialized] public static Color fhn = new Color(0.392f, 0.392f, 0.392f, 0f);
    /// <summary>
    /// Read in the order given above, the born flash rises over 0.4 s, holds 0.1 s and falls over
    /// 0.2 s, 0.7 s in all; every colour in these groups has alpha 0 and every count given is 1.
    /// </summary>
    [NonSerialized] public static float fho = 0.4f;
    [NonSerialized] public static float fhp = 0.1f;
    [NonSerialized] public static float fhq = 0.2f;
    [NonSerialized] public static int fhr = 1;
    // ContainerExplodeEffectParticle
    [NonSerialized] public static Color fhs = new Color(1f, 1f, 1f, 0f);
    /// <summary>
    /// The container flash is quicker: 0.35 s up, 0.05 s held and 0.1 s down, 0.5 s in all.
    /// </summary>
    [NonSerialized] public static float fht = 0.35f;
    [NonSerialized] public static float fhu = 0.05f;
    [NonSerialized] public static float fhv = 0.1f;
    [NonSerialized] public static int fhw = 1;
    // BombExplodeEffectParticle and FreezeExplodeEffectParticle
    [NonSerialized] public static Color fhx = new Color(1f, 0.9f, 0.7f, 0f);
    /// <summary>
    /// One group serves both explosions, so a change here alters both at once.
    /// </summary>
    [NonSerialized] public static float fhy = 0.3f;
    [NonSerialized] public static float fhz = 0.05f;
    [NonSerialized] public static float fia = 0.1f;
    [NonSerialized] public static int fib = 1;
    // smoke, induce and sword effects
    [NonSerialized] public static Color fic = new Color(1f, 1f, 1f, 0f);
    /// <summary>
    /// These four values are shared by every smoke, induce and sword effect, so tuning one of those
    /// effects alone needs a group of its own.
    /// </summary>
    [NonSerialized] public static float fid = 0.25f;
    [NonSerialized] public static float fie = 0.05f;
    [NonSerialized] public static float fif = 0.1f;
    [NonSerialized] public static int fig = 1;
    // FreezeExplodeEffectParticle ice
    [NonSerialized] public static Color fih = new Color(0.8f, 0.95f, 1f, 0f);
    /// <summary>
    /// The ice group rises over 0.3 s and holds for 0.1 s, longer than the 0.05 s hold of the
    /// explosion group before it.
    /// </summary>
    [NonSerialized] public static float fii = 0.3f;
    [NonSerialized] public static float fij = 0.1f;
    [NonSerialized] public static float fik = 0.1f;
    [NonSerialized] public static int fil = 1;
    // NPCBombExplodeEffectParticle
    [NonSerialized] public static Color fio = new Color(0.6f, 1f, 0.4f, 0f);
    [NonSerialized] public static float fip = 0.3f;
    [NonSerialized] public static float fiq = 0.05f;
    [NonSerialized] public static float fir = 0.1f;
    [NonSerialized] public static int fis = 1;
    // BossSwirlEffectParticle
    [NonSerialized] public static Color fit = new Color(0.7f, 0.8f, 1f, 0f);
    [NonSerialized] public static float fiu = 0.5f;
    [NonSerialized] public static float fiv = 0.1f;
    [NonSerialized] public static float fiw = 0.2f;
    [NonSerialized] public static int fix = 1;
    // BossSelfElectEffectParticle
    [NonSerialized] public static Color fiy = new Color(0.6f, 0.8f, 1f, 0f);
    [NonSerialized] public static float fiz = 0.4f;
    [NonSerialized] public static float fja = 0.1f;
    [NonSerialized] public static float fjb = 0.2f;
    [NonSerialized] public static int fjc = 1;
    // BossPlayerElectEffectParticle
    [NonSerialized] public static Color fjd = new Color(0.6f, 0.8f, 1f, 0f);
    [NonSerialized] public static float fje = 0.35f;
    [NonSerialized] public static float fjf = 0.1f;
    [NonSerialized] public static float fjg = 0.15f;
    [NonSerialized] public static int fjh = 1;
    // BossSummonEffectParticle
    [NonSerialized] public static Color fji = new Color(0.8f, 0.5f, 1f, 0f);
    [NonSerialized] public static float fjj = 0.5f;
    [NonSerialized] public static float fjk = 0.1f;
    [NonSerialized] public static float fjl = 0.2f;
    [NonSerialized] public static int fjm = 1;
    // BossSealEffectParticle
    [NonSerialized] public static Color fjn = new Color(1f, 0.85f, 0.4f, 0f);
    [NonSerialized] public static float fjo = 0.5f;
    [NonSerialized] public static float fjp = 0.1f;
    [NonSerialized] public static float fjq = 0.2f;
    [NonSerialized] public static int fjr = 1;
    // BossTransformEffectParticle
    [NonSerialized] public static Color fjs = new Color(1f, 0.6f, 0.6f, 0f);
    /// <summary>
    /// The transform flash has the longest rise of all the groups, 0.6 s, which makes 0.9 s with
    /// its hold and fall.
    /// </summary>
    [NonSerialized] public static float fjt = 0.6f;
    [NonSerialized] public static float fju = 0.1f;
    [NonSerialized] public static float fjv = 0.2f;
    [NonSerialized] public static int fjw = 1;
    // ElectSniperEffectParticle
    [NonSerialized] public static Color fjx = new Color(0.5f, 0.9f, 1f, 0f);
    [NonSerialized] public static float fjy = 0.25f;
    [NonSerialized] public static float fjz = 0.05f;
    [NonSerialized] public static float fka = 0.1f;
    [NonSerialized] public static int fkb = 1;
    // NPCSummonedEffectParticle
    [NonSerialized] public static Color fkc = new Color(0.9f, 0.6f, 1f, 0f);
    [NonSerialized] public static float fkd = 0.4f;
    [NonSerialized] public static float fke = 0.1f;
    [NonSerialized] public static float fkf = 0.2f;
    [NonSerialized] public static int fkg = 1;
    // NPCBlindEffectParticle
    [NonSerialized] public static Color fkh = new Color(0.4f, 0.4f, 0.4f, 0f);
    [NonSerialized] public static float fki = 0.4f;
    [NonSerialized] public static float fkj = 0.1f;
    [NonSerialized] public static float fkk = 0.2f;
    [NonSerialized] public static int fkl = 1;
    // DecapitateEffectParticle
    [NonSerialized] public static Color fkm = new Color(1f, 0.3f, 0.3f, 0f);
    [NonSerialized] public static float fkn = 0.3f;
    [NonSerialized] public static float fko = 0.05f;
    [NonSerialized] public static float fkp = 0.1f;
    [NonSerialized] public static int fkq = 1;
    // InstantKillEffectParticle
    [NonSerialized] public static Color fkr = new Color(1f, 0.2f, 0.2f, 0f);
    /// <summary>
    /// Decapitate and instant kill use the same 0.3, 0.05 and 0.1 s timings and count, as do
    /// several other groups here; they differ only in colour.
    /// </summary>
    [NonSerialized] public static float fks = 0.3f;
    [NonSerialized] public static float fkt = 0.05f;
    [NonSerialized] public static float fku = 0.1f;
    [NonSerialized] public static int fkv = 1;
    // WeaponDieExplodeEffectParticle
    [NonSerialized] public static Color fkw = new Color(1f, 0.8f, 0.5f, 0f);
    [NonSerialized] public static float fkx = 0.3f;
    [NonSerialized] public static float fky = 0.05f;
    [NonSerialized] public static float fkz = 0.1f;
    [NonSerialized] public static int fla = 1;
    // NPC270FireSmokeParticle
    [NonSerialized] public static Color flb = new Color(0.5f, 0.5f, 0.5f, 0f);
    [NonSerialized] public static float flc = 0.3f;
    [NonSerialized] public static float fld = 0.05f;
    [NonSerialized] public static float fle = 0.1f;
    [NonSerialized] public static int flf = 1;
    // BossLaserEffectParticle
    [NonSerialized] public static Color fll = new Color(1f, 0.4f, 0.9f, 0f);
    /// <summary>
    /// The laser flash takes 0.4 s up, 0.05 s held and 0.15 s down, 0.6 s in all, against the 2.0 s
    /// that fgv gives the boss laser clip, type 38.
    /// </summary>
    [NonSerialized] public static float flm = 0.4f;
    [NonSerialized] public static float fln = 0.05f;
    [NonSerialized] public static float flo = 0.15f;
    [NonSerialized] public static int flp = 1;
    // BossSpearEffectParticle
    [NonSerialized] public static Color flq = new Color(1f, 0.9f, 0.5f, 0f);
    [NonSerialized] public static float flr = 0.3f;
    [NonSerialized] public static float fls = 0.05f;
    [NonSerialized] public static float flt = 0.1f;
    [NonSerialized] public static int flu = 1;
    // NPCSpringEffect
    [NonSerialized] public static Color flv = new Color(0.7f, 1f, 0.8f, 0f);
    [NonSerialized] public static float flw = 0.3f;
    [NonSerialized] public static float flx = 0.05f;
    [NonSerialized] public static float fly = 0.1f;
    [NonSerialized] public static int flz = 1;
    // ReflexDamageEffectParticle
    [NonSerialized] public static Color fmk = new Color(1f, 0.5f, 0.2f, 0f);
    /// <summary>
    /// The reflex flash is the shortest group: 0.2 s up, 0.05 s held and 0.1 s down, 0.35 s in all.
    /// </summary>
    [NonSerialized] public static float fml = 0.2f;
    [NonSerialized] public static float fmm = 0.05f;
    [NonSerialized] public static float fmn = 0.1f;
    // Launch ranges of the blood drops and shards: the start index picks the horizontal range,
    // the end index the vertical one.
    [NonSerialized] public static int BLOOD_START_Y_01 = 0;
    /// <summary>
    /// Each index must stay within 0 to 2, the three entries of moveRangeX and moveRangeY. Traced:
    /// BLOOD_START_Y_02 picks moveRangeX[1], 60 to 160, and BLOOD_END_Y_03 picks moveRangeY[2], 350
    /// to 550.
    /// </summary>
    [NonSerialized] public static int BLOOD_START_Y_02 = 1;
    [NonSerialized] public static int BLOOD_START_Y_03 = 2;
    [NonSerialized] public static int BLOOD_END_Y_01 = 0;
    [NonSerialized] public static int BLOOD_END_Y_02 = 1;
    [NonSerialized] public static int BLOOD_END_Y_03 = 2;
    [NonSerialized] public static Vector2[] moveRangeX = new Vector2[] { new Vector2(20f, 80f), new Vector2(60f, 160f), new Vector2(100f, 260f) };
    [NonSerialized] public static Vector2[] moveRangeY = new Vector2[] { new Vector2(150f, 250f), new Vector2(250f, 400f), new Vector2(350f, 550f) };
    /// <summary>
    /// Every Vector2 range in this block puts its lower bound in x and its upper bound in y; this
    /// depth range and DepthSpeedRange straddle 0, so values taken from them can be negative or
    /// positive.
    /// </summary>
    [NonSerialized] public static Vector2 moveRangeZ = new Vector2(-40f, 40f);
    [NonSerialized] public static int rotateAngleSpeed = 540;
    [NonSerialized] public static int hitGroundTotalCount = 2;
    [NonSerialized] public static Vector2 scaleRangeY = new Vector2(0.5f, 0.9f);
    [NonSerialized] public static Vector2 scaleRange = new Vector2(0.8f, 1.3f);
    [NonSerialized] public static float scaleIncreaseSpeedY = 2.5f;
    [NonSerialized] public static float bounceSlow = 0.45f;
    /// <summary>
    /// The gravity values are negative, pulling along Unity's minus y, which is down;
    /// gravityAccelY, Gravity and the thrower gravity fhi are separate fields with different
    /// strengths, -1200, -1000 and -1500.
    /// </summary>
    [NonSerialized] public static float gravityAccelY = -1200f;
    /// <summary>
    /// A second set of three speed ranges, indexed 0 to 2 like the launch ranges above; in each
    /// set, every later entry starts higher than the one before it.
    /// </summary>
    [NonSerialized] public static Vector2[] HorizontalSpeedRanges = new Vector2[] { new Vector2(10f, 60f), new Vector2(40f, 120f), new Vector2(80f, 200f) };
    [NonSerialized] public static Vector2[] VerticalSpeedRanges = new Vector2[] { new Vector2(100f, 200f), new Vector2(200f, 320f), new Vector2(300f, 450f) };
    [NonSerialized] public static Vector2 DepthSpeedRange = new Vector2(-30f, 30f);
    /// <summary>
    /// StartScaleRange lies wholly below FinalScaleRange, because 0.8 is less than 0.9, so any
    /// start scale taken from it is smaller than any final scale.
    /// </summary>
    [NonSerialized] public static Vector2 StartScaleRange = new Vector2(0.4f, 0.8f);
    [NonSerialized] public static Vector2 FinalScaleRange = new Vector2(0.9f, 1.4f);
    [NonSerialized] public static float FloorStayTime = 2.5f;
    [NonSerialized] public static float Gravity = -1000f;
    [NonSerialized] public static float ScaleGrowthRate = 3f;
    // Throwers: gravity and the speed kept after a bounce when no ratio is given.
    [NonSerialized] public static float fhi = -1500f;
    /// <summary>
    /// fhl applies only when a thrower gives no ratio of its own; with 0.5, a speed of 400 becomes
    /// 200 after a bounce.
    /// </summary>
    [NonSerialized] public static float fhl = 0.5f;
    // Textures of the blood effects when the alternative blood is shown.
    [NonSerialized] public static string fes = "Effect/Particle/Texture/ShootBloodAlt";
    [NonSerialized] public static string AltBloodTexturePath = "Effect/Particle/Texture/SingleBloodAlt";
    // Fade-out times of the blind and stun effects, and frames a block effect stays unticked.
    [NonSerialized] public static float BlindFadeOutTime = 0.5f;
    [NonSerialized] public static float NPC_STUN_FADE_OUT_TIME = 0.4f;
    /// <summary>
    /// Counted in frames, not seconds, so the time it covers depends on the frame rate: at 60
    /// frames per second, 30 frames are half a second.
    /// </summary>
    [NonSerialized] public static int MAX_LAST_FRAME = 30;
    // Render queues of effect materials (transparent geometry draws from 3000).
    [NonSerialized] public static int fim = 3100;
    [NonSerialized] public static int BaseRenderQueue = 3000;
    /// <summary>
    /// Three names hold 3000 and two hold 3050, so materials on the NPC particle queues draw after
    /// plain transparent materials on 3000.
    /// </summary>
    [NonSerialized] public static int _RENDER_QUEUE_NORMAL = 3000;
    [NonSerialized] public static int DEFAULT_NORMAL_RENDER_QUEUE = 3000;
    [NonSerialized] public static int NPC_PARTICLE_DEFAULT_RENDER_QUEUE = 3050;
    [NonSerialized] public static int ORDINARY_NPC_PARTICLE_RENDER_QUEUE = 3050;
    [NonSerialized] public static int ParticleRenderQueue = 3100;
    [NonSerialized] public static int particleRenderQueue = 3100;
    [NonSerialized] public static int PARTICLE_RENDER_QUEUE = 3100;
    [NonSerialized] public static int basicParticleRenderQueue = 3100;
    /// <summary>
    /// From here the queues rise in steps of 10 up to 3240, so each later name draws after the
    /// earlier ones; two names share 3120 and two share 3140.
    /// </summary>
    [NonSerialized] public static int PureParticleRenderQueue = 3110;
    [NonSerialized] public static int SHURIKEN_PARTICLE_RENDERQUEUE_DEFAULT = 3120;
    [NonSerialized] public static int BlastWaveParticle = 3120;
    [NonSerialized] public static int RENDER_QUEUE = 3130;
    [NonSerialized] public static int RENDER_QUEUE_EFFECT = 3140;
    [NonSerialized] public static int EXPLOSION_RENDER_QUEUE = 3140;
    [NonSerialized] public static int CHAOS_RENDERQUEUE = 3150;
    [NonSerialized] public static int MATERIAL_ATTACK = 3160;
    [NonSerialized] public static int PARTICLE_RENDERQUEUE_BLACK = 3170;
    [NonSerialized] public static int RENDER_QUEUE_PRIORITY_MIDDLE = 3180;
    [NonSerialized] public static int RENDER_QUEUE_PRIORITY_UPPER = 3190;
    [NonSerialized] public static int PlayerRenderQueue = 3200;
    [NonSerialized] public static int playerFrontLayer = 3210;
    [NonSerialized] public static int FRONT_EFFECT_PARTICLE_LAYER = 3220;
    [NonSerialized] public static int GOOD_ITEM_EFF_QUEUE = 3230;
    [NonSerialized] public static int DROP_PARTICLE_QUEUE = 3240;
    /// <summary>
    /// No name here uses 3250 to 3280, and the top value, 3330, stays well under Unity's Overlay
    /// queue of 4000.
    /// </summary>
    [NonSerialized] public static int BEHIND_UI_RENDER_QUEUE = 3290;
    [NonSerialized] public static int DEFAULT_UI_RENDER_QUEUE = 3300;
    [NonSerialized] public static int EffectRenderQueue = 3310;
    [NonSerialized] public static int MonoEffectParticleRenderQueue = 3320;
    /// <summary>
    /// The highest queue here, so these materials draw after every other queue named in this class.
    /// </summary>
    [NonSerialized] public static int FRIEND_RENDER_QUEUE = 3330;
}
