/*
 * Keeps static tables for every enemy kind and answers per-kind and per-level queries from them.
 * The hard-coded arrays (model, face and bone paths, offsets, scales, hitboxes, state indices)
 * each hold 42 rows in the order of NpcIds. FindNpcIndex turns an enemy id into a row, and most
 * getters just index the matching table with it. LoadNpcData must run before any level-curve,
 * resistance or per-kind resistance getter: it fills those arrays from four JSON text assets and
 * passes boss and world-boss sections to their own data classes. Level values multiply a base by a
 * curve entry, and resistances add a rank bonus to a clamped level curve. Everything is static, so
 * all callers share one copy, and a second load replaces the loaded values for all of them.
 */
using SimpleJSON;
using UnityEngine;
using System;

/// <summary>
/// NPCData 是储存关于 NPC 相关的资料
/// <br/> 方便动态读取,达到动态平衡的游戏性
/// </summary>
[Serializable]
public class NPCData
{
    [NonSerialized]
    public static float SpawnChanceRate;
    [NonSerialized]
    public static int SpareCount;

    // ---------- 等级曲线

    [NonSerialized]
    public static float[] HpRatioList;
    /// <summary>
    /// Level curve read by LoadNpcData from hard_level_attack_ratio_list, and null until then.
    /// Every level getter except GetEliteHpScale multiplies its base by an entry of this curve,
    /// indexed by level with no clamping, so a level at or past its length throws.
    /// </summary>
    [NonSerialized]
    public static float[] AttackRatioList;
    [NonSerialized]
    public static float[] ExpRatioList;
    [NonSerialized]
    public static float[] MoneyRatioList;
    /// <summary>
    /// Curve read by GetEliteHpScale at index level. It is then multiplied by a per-kind factor
    /// between 0.4 and 0.8, or left as it is for kinds with no factor.
    /// </summary>
    [NonSerialized]
    public static float[] StrongEliteHpRatioList;

    // ---------- 抗性 ( 等级曲线 / 阶级加成 )

    [NonSerialized]
    public static float[] ImmobilizeResistance;
    /// <summary>
    /// In this block each plain array is a level curve, and each Ratio array holds four rank
    /// bonuses in the slots normal, elite, unique and boss. LoadNpcData fills both arrays of a pair
    /// from the same JSON key, and ComputeResistance adds the chosen bonus to the curve value for
    /// the level.
    /// </summary>
    [NonSerialized]
    public static float[] ImmobilizeResistanceRatio;
    [NonSerialized]
    public static float[] SummonResistance;
    [NonSerialized]
    public static float[] SummonResistanceRatio;
    [NonSerialized]
    public static float[] SlowResistance;
    [NonSerialized]
    public static float[] SlowResistanceRatio;
    [NonSerialized]
    public static float[] FreezeResistance;
    [NonSerialized]
    public static float[] FreezeResistanceRatio;
    [NonSerialized]
    public static float[] FireResistance;
    [NonSerialized]
    public static float[] FireResistanceRatio;
    [NonSerialized]
    public static float[] BleedResistance;
    [NonSerialized]
    public static float[] BleedResistanceRatio;
    [NonSerialized]
    public static float[] WeakResistance;
    [NonSerialized]
    public static float[] WeakResistanceRatio;
    [NonSerialized]
    public static float[] FragileResistance;
    [NonSerialized]
    public static float[] FragileResistanceRatio;
    [NonSerialized]
    public static float[] InstantKillResistance;
    [NonSerialized]
    public static float[] InstantKillResistanceRatio;
    [NonSerialized]
    public static float[] DeeliteResistance;
    [NonSerialized]
    public static float[] DeeliteResistanceRatio;
    [NonSerialized]
    public static float[] ThunderResistance;
    [NonSerialized]
    public static float[] ThunderResistanceRatio;
    [NonSerialized]
    public static float[] TransformResistance;
    [NonSerialized]
    public static float[] TransformResistanceRatio;
    [NonSerialized]
    public static float[] SheepResistance;
    [NonSerialized]
    public static float[] SheepResistanceRatio;
    [NonSerialized]
    public static float[] BlindResistance;
    [NonSerialized]
    public static float[] BlindResistanceRatio;
    [NonSerialized]
    public static float[] FreezeTimeResistance;
    [NonSerialized]
    public static float[] FreezeTimeResistanceRatio;
    [NonSerialized]
    public static float[] RetreatResistance;
    [NonSerialized]
    public static float[] RetreatResistanceRatio;
    [NonSerialized]
    public static float[] BlackholeResistance;
    [NonSerialized]
    public static float[] BlackholeResistanceRatio;
    [NonSerialized]
    public static float[] HaltResistance;
    [NonSerialized]
    public static float[] HaltResistanceRatio;

    // ---------- 每个怪物的伤害抗性

    [NonSerialized]
    private static float[] PureDamageResistances;
    /// <summary>
    /// Per-kind damage resistance tables, one slot per NpcKeys entry, filled by LoadNpcData. They
    /// are private, so outside code reads them through the Get...DamageResistance getters, which
    /// index them by FindNpcIndex. That only lines up while NpcKeys and NpcIds have the same length
    /// and order.
    /// </summary>
    [NonSerialized]
    private static float[] BleedDamageResistances;
    [NonSerialized]
    private static float[] IceDamageResistances;
    [NonSerialized]
    private static float[] LightDamageResistances;
    [NonSerialized]
    private static float[] FireDamageResistances;
    [NonSerialized]
    private static float[] PowerDamageResistances;

    // ---------- 每个怪物的 buff 抗性

    [NonSerialized]
    private static float[] BleedBuffResistances;
    /// <summary>
    /// Per-kind buff resistance tables, filled in the same loop as the damage tables. When a kind's
    /// JSON object lacks its own key, each one falls back to a group ratio for physical, elemental
    /// or special buffs.
    /// </summary>
    [NonSerialized]
    private static float[] IceBuffResistances;
    [NonSerialized]
    private static float[] LightBuffResistances;
    [NonSerialized]
    private static float[] FireBuffResistances;
    [NonSerialized]
    private static float[] PowerBuffResistances;
    [NonSerialized]
    private static float[] SlowBuffResistances;
    [NonSerialized]
    private static float[] FragileBuffResistances;
    [NonSerialized]
    private static float[] WeakBuffResistances;
    [NonSerialized]
    private static float[] SheepBuffResistances;
    [NonSerialized]
    private static float[] BlindBuffResistances;

    // ---------- id

    [NonSerialized]
    public static int NpcBaseId = EntityData.gzr;
    /// <summary>
    /// Each kind id is copied from an EntityData constant when the type initializes.
    /// GetFreezeEffectPath compares masked ids against these exact values, while FindNpcIndex and
    /// the scale getters test class membership with EntityClassifier.IsOfClass, so a change to the
    /// id scheme affects both kinds of lookup.
    /// </summary>
    [NonSerialized]
    public static int Npc01Id = EntityData.hdq;
    [NonSerialized]
    public static int Npc10Id = EntityData.hdr;
    [NonSerialized]
    public static int Npc20Id = EntityData.hds;
    [NonSerialized]
    public static int Npc30Id = EntityData.hdt;
    [NonSerialized]
    public static int Npc40Id = EntityData.hdu;
    [NonSerialized]
    public static int Npc50Id = EntityData.hdv;
    [NonSerialized]
    public static int Npc60Id = EntityData.hdw;
    [NonSerialized]
    public static int Npc70Id = EntityData.hdx;
    [NonSerialized]
    public static int Npc80Id = EntityData.hdy;
    [NonSerialized]
    public static int Npc90Id = EntityData.hdz;
    [NonSerialized]
    public static int Npc100Id = EntityData.hea;
    [NonSerialized]
    public static int Npc110Id = EntityData.heb;
    [NonSerialized]
    public static int Npc120Id = EntityData.hec;
    [NonSerialized]
    public static int Npc130Id = EntityData.hed;
    [NonSerialized]
    public static int Npc140Id = EntityData.hee;
    [NonSerialized]
    public static int Npc150Id = EntityData.hef;
    [NonSerialized]
    public static int Npc160Id = EntityData.heg;
    [NonSerialized]
    public static int Npc170Id = EntityData.heh;
    [NonSerialized]
    public static int Npc180Id = EntityData.hei;
    [NonSerialized]
    public static int Npc190Id = EntityData.hej;
    [NonSerialized]
    public static int Npc200Id = EntityData.hek;
    [NonSerialized]
    public static int Npc210Id = EntityData.hel;
    [NonSerialized]
    public static int Npc220Id = EntityData.hem;
    [NonSerialized]
    public static int Npc230Id = EntityData.hen;
    [NonSerialized]
    public static int Npc240Id = EntityData.heo;
    [NonSerialized]
    public static int Npc250Id = EntityData.hep;
    [NonSerialized]
    public static int Npc260Id = EntityData.heq;
    [NonSerialized]
    public static int Npc270Id = EntityData.her;
    [NonSerialized]
    public static int Npc280Id = EntityData.hes;
    [NonSerialized]
    public static int Npc290Id = EntityData.het;
    [NonSerialized]
    public static int Npc300Id = EntityData.heu;
    [NonSerialized]
    public static int Npc310Id = EntityData.hev;
    [NonSerialized]
    public static int Npc320Id = EntityData.hew;
    [NonSerialized]
    public static int Npc330Id = EntityData.hex;
    [NonSerialized]
    public static int Npc340Id = EntityData.hey;
    [NonSerialized]
    public static int Npc350Id = EntityData.hez;
    [NonSerialized]
    public static int Npc360Id = EntityData.hfa;
    [NonSerialized]
    public static int Npc370Id = EntityData.hfb;
    /// <summary>
    /// The three fox ids close the table. IsNormalNpc reports Fox1 and Fox2 as not normal,
    /// GetFreezeEffectPath returns an empty path for all three, and their face and bone paths are
    /// empty strings.
    /// </summary>
    [NonSerialized]
    public static int Npc370Fox0Id = EntityData.hfc;
    [NonSerialized]
    public static int Npc370Fox1Id = EntityData.hfd;
    /// <summary>
    /// This is the last id that NpcIds lists. C# runs static field initializers in text order, so
    /// every id must stay declared above NpcIds. An id moved below it would be read there as 0.
    /// </summary>
    [NonSerialized]
    public static int Npc370Fox2Id = EntityData.hfe;

    /// <summary>
    /// 怪物储存 NPC data 的 id 号
    /// </summary>
    [NonSerialized]
    public static int[] NpcIds = { NpcBaseId, Npc01Id, Npc10Id,
        Npc20Id, Npc30Id, Npc40Id, Npc50Id, Npc60Id,
        Npc70Id, Npc80Id, Npc90Id, Npc100Id, Npc110Id,
        Npc120Id, Npc130Id, Npc140Id, Npc150Id, Npc160Id, Npc170Id, Npc180Id,
        Npc190Id, Npc200Id, Npc210Id, Npc220Id, Npc230Id, Npc240Id, Npc250Id,
        Npc260Id, Npc270Id, Npc280Id, Npc290Id, Npc300Id, Npc310Id, Npc320Id,
        Npc330Id, Npc340Id, Npc350Id, Npc360Id, Npc370Id,
        Npc370Fox0Id, Npc370Fox1Id, Npc370Fox2Id
    };

    /// <summary>
    /// 对应怪物的 name
    /// </summary>
    [NonSerialized]
    public static string[] NpcKeys = { string.Empty,   "npc_01", "npc_10" ,
        "npc_20", "npc_30", "npc_40", "npc_50", "npc_60", 
        "npc_70", "npc_80", "npc_90" , "npc_100", "npc_110",
        "npc_120","npc_130","npc_140","npc_150", "npc_160", "npc_170", "npc_180","npc_190","npc_200","npc_210","npc_220",
        "npc_230","npc_240","npc_250","npc_260", "npc_270", "npc_280", "npc_290","npc_300","npc_310","npc_320","npc_330",
        "npc_340","npc_350","npc_360","npc_370","npc_370fox0","npc_370fox1","npc_370fox2"};

    /// <summary>
    /// 对应怪物的 prefab path
    /// </summary>
    [NonSerialized]
    public static string[] NpcModelPaths = { string.Empty,  "NPC/NPC_01_Step_07" ,"NPC/NPC_10_Step_02" ,
        "NPC/NPC_20_Step_01", "NPC/NPC_30_Step_01", "NPC/NPC_40_Step_01", "NPC/NPC_50_Step_01", "NPC/NPC_60_Step_02", 
        "NPC/NPC_70_Step_01", "NPC/NPC_80_Step_01",
        "NPC/NPC_90_Step_01","NPC/NPC_100_Step_01", "NPC/NPC_110_Step_01", "NPC/NPC_120_Step_01", "NPC/NPC_130_Step_01",
        "NPC/NPC_140", "NPC/NPC_150", "NPC/NPC_160", "NPC/NPC_170", "NPC/NPC_180", "NPC/NPC_190", "NPC/NPC_200",
        "NPC/NPC_210", "NPC/NPC_220", "NPC/NPC_230", "NPC/NPC_240", "NPC/NPC_250", "NPC/NPC_260", "NPC/NPC_270",
        "NPC/NPC_280", "NPC/NPC_290", "NPC/NPC_300", "NPC/NPC_310", "NPC/NPC_320", "NPC/NPC_330", "NPC/NPC_340",
        "NPC/NPC_350", "NPC/NPC_360", "NPC/NPC_370" , "NPC/NPC_370Fox0" , "NPC/NPC_370Fox1","NPC/NPC_370Fox2"};

    /// <summary>
    /// 对应怪物的 face sprite name
    /// </summary>
    [NonSerialized]
    public static string[] NpcFacePaths = { string.Empty,   "NPC/NPC_01_Face", "NPC/NPC_10_Face", "NPC/NPC_20_Face" ,
        "NPC/NPC_30_Face", "NPC/NPC_40_Face", "NPC/NPC_50_Face", "NPC/NPC_60_Face", "NPC/NPC_70_Face", "NPC/NPC_80_Face", "NPC/NPC_90_Face",
        "NPC/NPC_100_Face","NPC/NPC_110_Face","NPC/NPC_120_Face","NPC/NPC_130_Face","NPC/NPC_140_Face","NPC/NPC_150_Face","NPC/NPC_160_Face",
        "NPC/NPC_170_Face","NPC/NPC_180_Face","NPC/NPC_190_Face","NPC/NPC_200_Face","NPC/NPC_210_Face","NPC/NPC_220_Face","NPC/NPC_230_Face",
        "NPC/NPC_240_Face","NPC/NPC_250_Face","NPC/NPC_260_Face","NPC/NPC_270_Face","NPC/NPC_280_Face","NPC/NPC_290_Face","NPC/NPC_300_Face",
        "NPC/NPC_310_Face","NPC/NPC_320_Face","NPC/NPC_330_Face","NPC/NPC_340_Face","NPC/NPC_350_Face","NPC/NPC_360_Face" , string.Empty , string.Empty , string.Empty ,string.Empty };

    /// <summary>
    /// 对应怪物的头部骨骼路径
    /// </summary>
    [NonSerialized]
    public static string[] NpcBonePaths = { string.Empty,   "NPC_01_Body/Head/NPC_01_Head", "NPC_10 1/Head/Head 1" ,
        "Body/UpBody/Head/Face","Body/UpBody/Head/Head 1","NPC_01_Body/Head/NPC_01_Head","Body/UpBody/Head/Face","Body/UpBody/Head/Head 1",
        "Body/BodyJ/TopBody/TopHead/TopHead 1",
        "BodyRoot/UpBody/Head/Face/FaceJoint","BodyRoot/UpBody/Head/Face/FaceJoint","Body/UpBody/Head/Head 1","NPC_10/Head/Head 1",
        "Body/UpBody/Head/Face","NPC_01_Body/Head/NPC_01_Head","Body/UpBody/Head","WholeBody/BodyBike/Body/Head",
        "WholeBody/TotalBody/I_Body/I_UpperBody/I_Head","Body/BodyJ/TopBody/TopHead/TopHead 1","Body/BodyJ/TopBody/TopHead/TopHead 1",
        "NPC_01_Body/Head/NPC_01_Head","NPC_10 1/Head/Head 1" , "Body/UpBody/Head/Face" ,"NPC_01_Body/Head/NPC_01_Head",
        "Body/UpBody/Head/Face" , "NPC_10/Head/Head 1" , "Body/UpBody/Head/Face","NPC_01_Body/Head/NPC_01_Head",
        "Body/Head/HeadJ","Body/Head/HeadJ" , "Body/Head/HeadJ" , "Body_All/G_Body/G_UpBodyAll/G_Head/G_HeadJ","Body/Head/HeadJ",
        "BodyRoot/UpBody/Head/Face/Face_J","BodyRoot/UpBody/Head/Face/Face_J","BodyRoot/UpBody/Head/Face/Face_J" 
        , "BodyRoot/UpBody/Head/Face/Face_J", "NPC_01_Body/Head/NPC_01_Head"
        , string.Empty , string.Empty , string.Empty,string.Empty
    };

    // ---------- 种类 index

    [NonSerialized]
    public static int KindIndex01 = 1;
    /// <summary>
    /// Each kind index holds the number in its name, so KindIndex08 is 8, and the field bit near
    /// the end copies that value at type initialization. The declarations run 01 to 14, then 24 to
    /// 38, then 15 to 23; callers get the values, whatever the declaration order.
    /// </summary>
    [NonSerialized]
    public static int KindIndex02 = 2;
    [NonSerialized]
    public static int KindIndex03 = 3;
    [NonSerialized]
    public static int KindIndex04 = 4;
    [NonSerialized]
    public static int KindIndex05 = 5;
    [NonSerialized]
    public static int KindIndex06 = 6;
    [NonSerialized]
    public static int KindIndex07 = 7;
    [NonSerialized]
    public static int KindIndex08 = 8;
    [NonSerialized]
    public static int KindIndex09 = 9;
    [NonSerialized]
    public static int KindIndex10 = 10;
    [NonSerialized]
    public static int KindIndex11 = 11;
    [NonSerialized]
    public static int KindIndex12 = 12;
    [NonSerialized]
    public static int KindIndex13 = 13;
    [NonSerialized]
    public static int KindIndex14 = 14;
    [NonSerialized]
    public static int KindIndex24 = 24;
    [NonSerialized]
    public static int KindIndex25 = 25;
    [NonSerialized]
    public static int KindIndex26 = 26;
    [NonSerialized]
    public static int KindIndex27 = 27;
    [NonSerialized]
    public static int KindIndex28 = 28;
    [NonSerialized]
    public static int KindIndex29 = 29;
    [NonSerialized]
    public static int KindIndex30 = 30;
    [NonSerialized]
    public static int KindIndex31 = 31;
    [NonSerialized]
    public static int KindIndex32 = 32;
    [NonSerialized]
    public static int KindIndex33 = 33;
    [NonSerialized]
    public static int KindIndex34 = 34;
    [NonSerialized]
    public static int KindIndex35 = 35;
    [NonSerialized]
    public static int KindIndex36 = 36;
    [NonSerialized]
    public static int KindIndex37 = 37;
    [NonSerialized]
    public static int KindIndex38 = 38;
    [NonSerialized]
    public static int KindIndex15 = 15;
    [NonSerialized]
    public static int KindIndex16 = 16;
    [NonSerialized]
    public static int KindIndex17 = 17;
    [NonSerialized]
    public static int KindIndex18 = 18;
    [NonSerialized]
    public static int KindIndex19 = 19;
    [NonSerialized]
    public static int KindIndex20 = 20;
    [NonSerialized]
    public static int KindIndex21 = 21;
    [NonSerialized]
    public static int KindIndex22 = 22;
    [NonSerialized]
    public static int KindIndex23 = 23;

    // ---------- 数值

    [NonSerialized]
    public static float ScaleA03 = 0.3f;
    [NonSerialized]
    public static float ScaleA05 = 0.5f;
    /// <summary>
    /// Starting armor multiplier for GetArmorScale. Combined with the per-kind factors it yields
    /// 0.27, 0.45, 0.54, 0.603, or 0.9 for kinds with no factor.
    /// </summary>
    [NonSerialized]
    private static float ArmorScaleBase = 0.9f;
    [NonSerialized]
    public static float ScaleB10 = 1.0f;
    [NonSerialized]
    public static float RangeMaxA = 210f;
    /// <summary>
    /// Base of GetAttackValue: 4 times the attack curve entry for the level, so a ratio of 1 gives
    /// 4.
    /// </summary>
    [NonSerialized]
    private static float AttackBase = 4f;
    [NonSerialized]
    public static float ScaleC05 = 0.5f;
    [NonSerialized]
    public static float ReachBase = 3.5f;
    /// <summary>
    /// White with alpha 0.05, so anything tinted with it is close to fully transparent.
    /// </summary>
    [NonSerialized]
    public static Color FadeColor = new Color(1.0f, 1.0f, 1.0f, 0.05f);
    /// <summary>
    /// Computed once from ReachBase at type initialization: 3.5 - 0.1 = 3.4. It relies on ReachBase
    /// being declared above it, and a later change to ReachBase does not update it.
    /// </summary>
    [NonSerialized]
    public static float ReachAdjusted = NPCData.ReachBase - 0.1f;
    [NonSerialized]
    public static float ScaleD10 = 1.0f;
    [NonSerialized]
    public static int CountA = 1;
    [NonSerialized]
    public static int CountB = 150;
    [NonSerialized]
    public static float ScaleE05 = 0.5f;
    [NonSerialized]
    public static float TimeA12 = 12;
    [NonSerialized]
    public static float TimeB3 = 3.0f;
    /// <summary>
    /// Holds the same value as MinSpawnDistance further down, and RangeB180 the same as
    /// MaxSpawnDistance. They are separate fields, so editing one leaves the other as it is.
    /// </summary>
    [NonSerialized]
    public static float RangeA80 = 80;
    [NonSerialized]
    public static float RangeB180 = 180;
    /// <summary>
    /// Holds the same value as ArcAngleA, and ArcAngleD the same as ArcAngleB. They are independent
    /// fields, so changing one pair does not change the other.
    /// </summary>
    [NonSerialized]
    public static float ArcAngleC = 1.8849556f;
    [NonSerialized]
    public static float ArcAngleD = 4.3982296f;
    [NonSerialized]
    public static float RangeC250 = 250;
    /// <summary>
    /// Starting value of GetRankDamageScale. It stays 9 for most kinds and drops to 3.6 for kinds
    /// 320 and 330 and to 5.4 for 340 and 350.
    /// </summary>
    [NonSerialized]
    public static float BaseDamageScale = 9.0f;
    [NonSerialized]
    public static float ScaleF14 = 1.4f;
    [NonSerialized]
    public static float ScaleG10 = 1.0f;
    [NonSerialized]
    public static float ScaleH05 = 0.5f;
    [NonSerialized]
    public static float ScaleI10 = 1f;
    [NonSerialized]
    public static float ScaleJ100 = 10f;
    [NonSerialized]
    public static float ScaleK2 = 2f;
    [NonSerialized]
    public static float RangeD500 = 500;
    [NonSerialized]
    public static float ScaleL4 = 4f;
    /// <summary>
    /// Same value as ProjectileSpread further down, held in its own field.
    /// </summary>
    [NonSerialized]
    public static float ScaleM133 = 1.333333f;
    [NonSerialized]
    public static float RangeE500 = 500;
    [NonSerialized]
    public static float ScaleN6 = 6f;
    [NonSerialized]
    public static float ScaleO3 = 3f;
    [NonSerialized]
    public static float ScaleP015 = 0.15f;
    [NonSerialized]
    public static float ScaleQ4 = 4f;
    [NonSerialized]
    public static int CountC = 4;
    [NonSerialized]
    public static float ScaleR05 = 0.5f;
    [NonSerialized]
    public static float RangeF400 = 400f;
    [NonSerialized]
    public static float RangeG200 = 200f;
    [NonSerialized]
    public static float RangeH160 = 160;
    /// <summary>
    /// Base of GetAggroValue, multiplied by the attack curve entry for the level: a ratio of 1.2
    /// gives 108.
    /// </summary>
    [NonSerialized]
    private static float AggroBase = 90;
    /// <summary>
    /// Base of GetLeashValue: a ratio of 1.2 gives 12.
    /// </summary>
    [NonSerialized]
    private static float LeashBase = 10;
    [NonSerialized]
    public static float ScaleS3 = 3f;
    [NonSerialized]
    public static float ScaleT2 = 2f;
    [NonSerialized]
    public static int CountD = 3;
    [NonSerialized]
    public static float ScaleU02 = 0.2f;
    [NonSerialized]
    public static float RangeI1200 = 1200f;
    [NonSerialized]
    public static float RangeJ480 = 480f;
    [NonSerialized]
    public static float RangeK80 = 80f;
    [NonSerialized]
    public static float RangeL100 = 100;
    /// <summary>
    /// Base of GetHpOffsetValue: 12 times the attack curve entry, so 1.5 gives 18.
    /// </summary>
    [NonSerialized]
    private static float HpOffsetBase = 12;
    /// <summary>
    /// Base of GetSightValue: 8 times the attack curve entry, so 1.5 gives 12.
    /// </summary>
    [NonSerialized]
    private static float SightBase = 8;
    [NonSerialized]
    public static float RangeM240 = 240f;
    [NonSerialized]
    public static float ScaleV06 = 0.6f;
    [NonSerialized]
    public static float ScaleW1 = 1f;
    /// <summary>
    /// HeightNeg2500B further down holds the same -2500 in a separate field.
    /// </summary>
    [NonSerialized]
    public static float HeightNeg2500 = -2500f;
    [NonSerialized]
    public static float ScaleX8 = 8f;
    [NonSerialized]
    public static int CountE = 2;
    [NonSerialized]
    public static float ScaleY4 = 4f;
    [NonSerialized]
    public static float ScaleZ1 = 1f;
    [NonSerialized]
    public static float ScaleAa05 = 0.5f;
    [NonSerialized]
    public static float ScaleAb5 = 5;
    [NonSerialized]
    public static float ScaleAc2 = 2;
    [NonSerialized]
    public static float ScaleAd03 = 0.3f;
    [NonSerialized]
    public static float ScaleAe1 = 1;
    [NonSerialized]
    public static float ScaleAf05 = 0.5f;
    [NonSerialized]
    public static float ScaleAg10 = 10;
    [NonSerialized]
    public static int CountF = 10;
    [NonSerialized]
    public static float ScaleAh20 = 20;
    [NonSerialized]
    public static float TimeC120 = 120;
    [NonSerialized]
    public static float ScaleAi20 = 20;
    [NonSerialized]
    public static float ScaleAj10 = 10;
    [NonSerialized]
    public static float ScaleAk5 = 5;
    [NonSerialized]
    public static float ScaleAl30 = 30;
    [NonSerialized]
    public static float ScaleAm8 = 8;
    [NonSerialized]
    public static float ScaleAn4 = 4;
    [NonSerialized]
    public static float ScaleAo02 = 0.2f;
    [NonSerialized]
    public static float ScaleAp8 = 8;
    [NonSerialized]
    public static float ScaleAq20 = 20;
    [NonSerialized]
    public static float ScaleAr5 = 5;
    [NonSerialized]
    public static int CountG300 = 300;

    /// <summary>
    /// A single resource path in the same folder-relative form as NpcModelPaths. Unlike those, it
    /// is not indexed per kind.
    /// </summary>
    [NonSerialized]
    public static string EliteEffectPath = "Effect/Elite/Elite";

    /// <summary>
    /// 对应怪物的 spawn effect localPos
    /// </summary>
    [NonSerialized]
    public static Vector3[] PositionOffsets = {Vector3.zero,
        new Vector3(0, 240, 0), new Vector3(0, 240, 0), new Vector3(0, 240, 0), new Vector3(0, 240, 0),
        new Vector3(0, 240, 0), new Vector3(0, 240, 0), new Vector3(0, 240, 0), new Vector3(0, 320, 0),
        new Vector3(0, 320, 0), new Vector3(0, 320, 0), new Vector3(0, 240, 0), new Vector3(0, 240, 0),
        new Vector3(0, 240, 0), new Vector3(0, 240, 0), new Vector3(0, 240, 0), new Vector3(0, 240, 0),
        new Vector3(0, 240, 0), new Vector3(0, 320, 0), new Vector3(0, 240, 0), new Vector3(0, 240, 0),
        new Vector3(0, 240, 0), new Vector3(0, 240, 0), new Vector3(0, 240, 0), new Vector3(0, 240, 0),
        new Vector3(0, 240, 0), new Vector3(0, 240, 0), new Vector3(0, 240, 0), new Vector3(0, 240, 0),
        new Vector3(0, 240, 0), new Vector3(0, 240, 0), new Vector3(0, 240, 0), new Vector3(0, 240, 0),
        new Vector3(0, 270, 0), new Vector3(0, 270, 0), new Vector3(0, 240, 0), new Vector3(0, 240, 0),
        new Vector3(0, 240, 0), new Vector3(0, 240, 0), new Vector3(0, 240, 0), new Vector3(0, 240, 0),
        new Vector3(0, 240, 0) };

    /// <summary>
    /// Twelve slot offsets laid out in rows of three: centre, left and right at x 0, -50 and 50,
    /// with rows at y 0, 50, 100 and 150. Example: slot 4 is (-50, 50, 0), the left slot of the
    /// second row.
    /// </summary>
    [NonSerialized]
    public static Vector3[] GroupSlotOffsets = { new Vector3(0, 0, 0),
        new Vector3(-50, 0, 0), new Vector3(50, 0, 0), new Vector3(0, 50, 0), new Vector3(-50, 50, 0),
        new Vector3(50, 50, 0), new Vector3(0, 100, 0), new Vector3(-50, 100, 0), new Vector3(50, 100, 0),
        new Vector3(0, 150, 0), new Vector3(-50, 150, 0), new Vector3(50, 150, 0) };

    /// <summary>
    /// Formation offsets for one to four members, each set symmetric about x 0. The single member
    /// sits at the origin.
    /// </summary>
    [NonSerialized]
    public static Vector3[] SingleOffset = { new Vector3(0, 0, 0) };

    [NonSerialized]
    public static Vector3[] PairOffsets = { new Vector3(-30, 0, 0), new Vector3(30, 0, 0) };

    [NonSerialized]
    public static Vector3[] TripleOffsets = { new Vector3(-60, 0, 0), new Vector3(0, 0, 0), new Vector3(60, 0, 0) };

    /// <summary>
    /// Pairs sit at plus and minus 30 and triples 60 apart. Quads are spaced 50 apart at -75, -25,
    /// 25 and 75, so the outer members span 60, 120 and 150 units for two, three and four members.
    /// </summary>
    [NonSerialized]
    public static Vector3[] QuadOffsets = { new Vector3(-75, 0, 0), new Vector3(-25, 0, 0), new Vector3(25, 0, 0), new Vector3(75, 0, 0) };

    [NonSerialized]
    public static float SpreadDistance = 50;
    [NonSerialized]
    public static float AggroRange = 120f;
    [NonSerialized]
    public static float MoveSpeedRatio = 0.6f;
    [NonSerialized]
    public static float TurnSpeedRatio = 0.4f;

    /// <summary>
    /// Rows follow NpcIds. Most are (0, 205, 2), with taller heads for some kinds. Example: kind
    /// 160 at index 17 gives (0, 400, -2), kind 320 at index 33 gives (0, 145, 2), and the four 370
    /// rows give (0, 305, 2).
    /// </summary>
    [NonSerialized]
    public static Vector3[] HeadOffsets = { new Vector3(0, 0, 0),
        new Vector3(-25, 205, 2), new Vector3(0, 205, 2), new Vector3(0, 205, 2), new Vector3(0, 205, 2),
        new Vector3(0, 205, 2), new Vector3(0, 205, 2), new Vector3(0, 205, 2), new Vector3(0, 285, 2),
        new Vector3(0, 285, 2), new Vector3(0, 285, 2), new Vector3(0, 205, 2), new Vector3(0, 205, 2),
        new Vector3(0, 205, 2), new Vector3(0, 205, 2), new Vector3(0, 305, 2), new Vector3(0, 320, -2),
        new Vector3(0, 400, -2), new Vector3(0, 285, 2), new Vector3(0, 205, 2), new Vector3(0, 205, 2),
        new Vector3(0, 205, 2), new Vector3(0, 205, 2), new Vector3(0, 205, 2), new Vector3(0, 205, 2),
        new Vector3(0, 205, 2), new Vector3(0, 205, 2), new Vector3(0, 205, 2), new Vector3(0, 205, 2),
        new Vector3(0, 205, 2), new Vector3(0, 205, 2), new Vector3(0, 205, 2), new Vector3(0, 205, 2),
        new Vector3(0, 145, 2), new Vector3(0, 145, 2), new Vector3(0, 205, 2), new Vector3(0, 205, 2),
        new Vector3(0, 205, 2), new Vector3(0, 305, 2), new Vector3(0, 305, 2), new Vector3(0, 305, 2),
        new Vector3(0, 305, 2) };

    /// <summary>
    /// Rows follow NpcIds and most are (0, 235, -2). Example: kind 60 at index 7 gives (0, 180,
    /// -2). The fox0 row at index 39 is the only one with x -70.
    /// </summary>
    [NonSerialized]
    public static Vector3[] BodyOffsets = { new Vector3(0, 0, 0),
        new Vector3(-25, 235, -2), new Vector3(0, 235, -2), new Vector3(0, 235, -2), new Vector3(0, 235, -2),
        new Vector3(0, 235, -2), new Vector3(0, 235, -2), new Vector3(0, 180, -2), new Vector3(0, 315, -2),
        new Vector3(0, 345, -2), new Vector3(0, 345, -2), new Vector3(0, 235, -2), new Vector3(0, 235, -2),
        new Vector3(0, 235, -2), new Vector3(-25, 235, -2), new Vector3(0, 250, -2), new Vector3(0, 270, -2),
        new Vector3(0, 270, -2), new Vector3(0, 315, -2), new Vector3(0, 235, -2), new Vector3(-25, 235, -2),
        new Vector3(0, 235, -2), new Vector3(0, 235, -2), new Vector3(0, 235, -2), new Vector3(0, 235, -2),
        new Vector3(0, 235, -2), new Vector3(0, 235, -2), new Vector3(-25, 235, -2), new Vector3(0, 270, -2),
        new Vector3(0, 270, -2), new Vector3(0, 270, -2), new Vector3(0, 380, -2), new Vector3(0, 270, -2),
        new Vector3(0, 250, -2), new Vector3(0, 250, -2), new Vector3(0, 235, -2), new Vector3(0, 235, -2),
        new Vector3(-25, 235, -2), new Vector3(0, 280, -2), new Vector3(-70, 320, -2), new Vector3(0, 280, -2),
        new Vector3(0, 335, -2) };

    /// <summary>
    /// Row 0 is a zero vector like the base row of the other tables. Most kinds scale 0.8 on each
    /// axis. Kinds 70 and 170 use 1, kind 150 uses 0.9, and kind 160 uses (0.9, 0.8, 0.8).
    /// </summary>
    [NonSerialized]
    public static Vector3[] ModelScales = { new Vector3(0, 0, 0),
        new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f),
        new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(1f, 1f, 1f),
        new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f),
        new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.9f, 0.9f, 0.9f),
        new Vector3(0.9f, 0.8f, 0.8f), new Vector3(1f, 1f, 1f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f),
        new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f),
        new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f),
        new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f),
        new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f),
        new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0.8f, 0.8f, 0.8f),
        new Vector3(0.8f, 0.8f, 0.8f) };

    /// <summary>
    /// This is indexed in parallel with NpcIds and must keep one entry per enemy.
    /// </summary>
    [NonSerialized]
    public static int[] StateIndices = { 0, 26, 0, 0, 0, 17, 0, 0, 0, 0, 0, 0, 0, 0, 30, 0, 0, 26, 0, 0, 26,
        0, 0, 17, 0, 0, 0, 26, 0, 0, 0, 0, 0, 0, 0, 0, 0, 30, 0, 0, 0, 0 };

    [NonSerialized]
    public static float BurstDelay = 2f;
    [NonSerialized]
    public static float BurstInterval = 2f;
    /// <summary>
    /// Unity's Color times a float scales all four channels, alpha included, so this holds (2,
    /// 0.156, 0.33, 2).
    /// </summary>
    [NonSerialized]
    public static Color AlertColor = new Color(1f, 0.078f, 0.165f, 1f) * 2;
    /// <summary>
    /// ShadowFadeA, B and C all hold 0.04 but are separate fields.
    /// </summary>
    [NonSerialized]
    public static float ShadowFadeA = 0.04f;
    [NonSerialized]
    public static float ShadowFadeB = 0.04f;
    [NonSerialized]
    public static float ShadowFadeC = 0.04f;
    [NonSerialized]
    public static int ActiveStateA = 1;
    /// <summary>
    /// Scaled by 10 in every channel: (6.58, 0, 8.67, 10).
    /// </summary>
    [NonSerialized]
    public static Color GlowColorA = new Color(0.658f, 0, 0.867f, 1f) * 10;
    /// <summary>
    /// The same scaling gives (9.8, 7.8, 0, 10).
    /// </summary>
    [NonSerialized]
    public static Color GlowColorB = new Color(0.98f, 0.78f, 0, 1f) * 10;
    [NonSerialized]
    public static float FadeDuration = 0.5f;
    [NonSerialized]
    public static float FadeStrength = 1f;
    [NonSerialized]
    public static float HitStopTime = 0.5f;
    [NonSerialized]
    public static int UnlimitedCount = 9999999;
    /// <summary>
    /// White at alpha 0.1, twice the alpha of FadeColor.
    /// </summary>
    [NonSerialized]
    public static Color GhostColor = new Color(1, 1, 1, 0.1f);
    /// <summary>
    /// The three blur parts and the sample count must stay declared above ShadowTotalBlur. Static
    /// initializers run in text order, so a part moved below it would be read as 0 in the sum.
    /// </summary>
    [NonSerialized]
    public static float ShadowBlurX = 0.04f;
    [NonSerialized]
    public static float ShadowBlurY = 0.04f;
    [NonSerialized]
    public static float ShadowBlurZ = 0.04f;
    [NonSerialized]
    public static int ShadowSampleCount = 6;
    /// <summary>
    /// The sum of the three blur values times the sample count: (0.04 * 3) * 6 = 0.72. The result
    /// is computed once, at type initialization, so changing the parts later does not update it.
    /// </summary>
    [NonSerialized]
    public static float ShadowTotalBlur = (ShadowBlurX + ShadowBlurY + ShadowBlurZ) * ShadowSampleCount;
    [NonSerialized]
    public static int ScanRadius = 500;
    [NonSerialized]
    public static float ColliderRadiusScale = 0.127f;

    /// <summary>
    /// Every row but row 0 is (-10, 20). GetHitboxOffset still reads the kind's own row, so editing
    /// one row changes only that kind.
    /// </summary>
    [NonSerialized]
    public static Vector2[] HitboxOffsets = { new Vector2(0, 0),
        new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20),
        new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20),
        new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20),
        new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20),
        new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20),
        new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20),
        new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20),
        new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20), new Vector2(-10, 20),
        new Vector2(-10, 20) };

    /// <summary>
    /// Most rows are 70 by 120, and row 0 is zero. GetHitboxSize returns whichever row FindNpcIndex
    /// picks, e.g. kind 40 at index 5 gives (70, 120).
    /// </summary>
    [NonSerialized]
    public static Vector2[] HitboxSizes = { new Vector2(0, 0),
        new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120),
        new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120),
        new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120),
        new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(-30, 20), new Vector2(70, 120),
        new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120),
        new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120),
        new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120),
        new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120),
        new Vector2(70, 120) };

    [NonSerialized]
    public static float HitboxScaleFactor = 2.4f;

    /// <summary>
    /// Every row after row 0 is 60 by 80, smaller on both axes than the usual 70 by 120 of
    /// HitboxSizes.
    /// </summary>
    [NonSerialized]
    public static Vector2[] HitboxSizesB = { new Vector2(0, 0),
        new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80),
        new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80),
        new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80),
        new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80),
        new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80),
        new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80),
        new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80),
        new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80), new Vector2(60, 80),
        new Vector2(60, 80) };

    /// <summary>
    /// Holds the same values as HitboxSizes row for row, but as its own array, so editing one does
    /// not change the other.
    /// </summary>
    [NonSerialized]
    public static Vector2[] HitboxSizesC = { new Vector2(0, 0),
        new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120),
        new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120),
        new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120),
        new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(-30, 20), new Vector2(70, 120),
        new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120),
        new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120),
        new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120),
        new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120), new Vector2(70, 120),
        new Vector2(70, 120) };

    [NonSerialized]
    public static float ReachDistanceA = 14.2f;
    [NonSerialized]
    public static float ReachDistanceB = 6.2f;
    [NonSerialized]
    public static float ReachDistanceC = 8.6f;
    [NonSerialized]
    public static float ReachDistanceD = 4.2f;
    [NonSerialized]
    public static float ReachDistanceE = 4.4f;
    [NonSerialized]
    public static float ReachDistanceF = 3.6f;
    [NonSerialized]
    public static float ReachDistanceG = 5.2f;
    [NonSerialized]
    public static float ReachDistanceH = 3.2f;
    [NonSerialized]
    public static int SightRange = 110;
    [NonSerialized]
    public static float AlertRadius = 50f;

    /// <summary>
    /// Every row after row 0 is (0, 120, -10), read through GetEyeOffset by kind index.
    /// </summary>
    [NonSerialized]
    public static Vector3[] EyeOffsets = { new Vector3(0, 0, 0),
        new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10),
        new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10),
        new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10),
        new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10),
        new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10),
        new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10),
        new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10),
        new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10), new Vector3(0, 120, -10),
        new Vector3(0, 120, -10) };

    [NonSerialized]
    public static float PatrolRange = 200;
    [NonSerialized]
    public static float PatrolSpeed = 5.5f;
    [NonSerialized]
    public static float IdleDuration = 0.5f;
    [NonSerialized]
    public static float IdleMaxTime = 5;
    [NonSerialized]
    public static float ChaseMaxRange = 220;
    /// <summary>
    /// Base of GetAttackDamage. It holds the same 4 as AttackBase, so GetAttackDamage and
    /// GetAttackValue return equal numbers as long as the two bases stay equal.
    /// </summary>
    [NonSerialized]
    private static float AttackDamageBase = 4;
    [NonSerialized]
    public static float ChaseTriggerRange = 300;
    [NonSerialized]
    public static float AnimationSpeed = 1f;
    [NonSerialized]
    public static float TurnRate = 0.4f;
    [NonSerialized]
    public static float HealthRegenRate = 1f;
    [NonSerialized]
    public static float MaxHeight = 410f;
    /// <summary>
    /// Base of GetGuardValue: 5 times the attack curve entry, e.g. a ratio of 2 gives 10.
    /// </summary>
    [NonSerialized]
    private static float GuardBase = 5f;
    [NonSerialized]
    public static float KnockbackResist = 0.5f;
    [NonSerialized]
    public static float StunDuration = 2.25f;
    [NonSerialized]
    public static float MinSpawnDistance = 80;
    [NonSerialized]
    public static float MaxSpawnDistance = 180;
    [NonSerialized]
    public static float ArcAngleA = 1.8849556f;
    [NonSerialized]
    public static float ArcAngleB = 4.3982296f;
    [NonSerialized]
    public static float LeashRange = 350;
    [NonSerialized]
    public static float AttackWindup = 0.5f;
    [NonSerialized]
    public static float ShockwaveRadius = 6f;
    [NonSerialized]
    public static float ShockwaveDelay = 2f;
    [NonSerialized]
    public static float MaxAggroDistance = 500;
    [NonSerialized]
    public static float ProjectileSpeed = 4f;
    [NonSerialized]
    public static float ProjectileSpread = 1.333333f;
    [NonSerialized]
    public static float MaxProjectileRange = 500;
    [NonSerialized]
    public static float SummonInterval = 6f;
    [NonSerialized]
    public static float SummonCount = 3f;
    [NonSerialized]
    public static float ScaleBa02 = 0.2f;
    [NonSerialized]
    public static float ScaleBb4 = 4f;
    [NonSerialized]
    public static int CountH = 12;
    [NonSerialized]
    public static float ScaleBc05 = 0.5f;
    [NonSerialized]
    public static float RangeN400 = 400f;
    [NonSerialized]
    public static float RangeO200 = 200f;
    [NonSerialized]
    public static float RangeP160 = 160;
    /// <summary>
    /// Base of GetSpeedValue, 90 like AggroBase: a ratio of 2 gives 180.
    /// </summary>
    [NonSerialized]
    private static float SpeedBase = 90;
    /// <summary>
    /// Base of GetRangeValue, 10 like LeashBase: a ratio of 2 gives 20.
    /// </summary>
    [NonSerialized]
    private static float RangeBase = 10;
    [NonSerialized]
    public static float ScaleBd3 = 3f;
    [NonSerialized]
    public static float ScaleBe2 = 2f;
    [NonSerialized]
    public static int CountI = 5;
    [NonSerialized]
    public static float ScaleBf02 = 0.2f;
    [NonSerialized]
    public static float RangeQ1200 = 1200f;
    [NonSerialized]
    public static float RangeR480 = 480f;
    [NonSerialized]
    public static float RangeS80 = 80f;
    [NonSerialized]
    public static float RangeT100 = 100;
    [NonSerialized]
    private static float ExpBase = 12;
    [NonSerialized]
    private static float MoneyBase = 8;
    [NonSerialized]
    public static float RangeU300 = 300f;
    [NonSerialized]
    public static float ScaleBg06 = 0.6f;
    [NonSerialized]
    public static float ScaleBh1 = 1f;
    [NonSerialized]
    public static float HeightNeg2500B = -2500f;
    [NonSerialized]
    public static float ScaleBi12 = 12f;
    [NonSerialized]
    public static int CountJ = 2;
    [NonSerialized]
    public static float ScaleBj8 = 8f;

    // ---------- data path

    [NonSerialized]
    public static string NpcDataPath = "Data/NPCData";
    /// <summary>
    /// LoadNpcData passes these four paths to AssetBundleData.LoadAsset in the order NPC data, boss
    /// data, world boss data and earth burst data.
    /// </summary>
    [NonSerialized]
    public static string BossDataPath = "Data/BossData";
    [NonSerialized]
    public static string WorldBossDataPath = "Data/WorldBossData";
    [NonSerialized]
    public static string EarthBurstDataPath = "Data/NPC370EarthBurstData";


    // --------------------------------
    // 查询

    /// <summary>
    /// 取得怪物在各个列表中的 index
    /// </summary>
    public static int FindNpcIndex(int npcId)
    {
        // Index 0 holds NpcBaseId and has empty or zero rows in every parallel table. A match on
        // it returns blank paths and zero offsets rather than throwing. NpcBaseId is the NPC
        // group, which every NPC id is of, so an id's own row is looked for first.
        int own = Array.IndexOf(NpcIds, npcId);
        // Array.IndexOf returns -1 when no entry equals npcId, and 0 when npcId is NpcBaseId
        // itself. The > 0 test sends both cases on to the class scan, while an exact match on a
        // real kind returns its row at once.
        if (own > 0) return own;
        // The scan starts at index 0, so IsOfClass is tested against NpcBaseId before any specific
        // kind, and a true result there returns row 0.
        for (int i = 0; i < NpcIds.Length; i++)
        {
            // Matching goes through EntityClassifier.gzl rather than ==, and the first table entry
            // that matches wins. The order of NpcIds therefore matters: if two ids both match one
            // npcId, the earlier index is returned.
            if (EntityClassifier.IsOfClass(npcId, NpcIds[i]))
                return i;
        }
        // An id that is in no table throws here. Every per-enemy getter below relies on this, so
        // an unknown enemy fails loudly instead of reading a wrong row.
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }

    /// <summary>
    /// Returns the prefab path in the kind's row. Example: kind 40 at index 5 gives
    /// NPC/NPC_40_Step_01.
    /// </summary>
    public static string GetModelPath(int npcId)
    {
        // This goes through the same index lookup, so an unknown id throws here instead of
        // returning a path.
        return NpcModelPaths[FindNpcIndex(npcId)];
    }

    /// <summary>
    /// Example: kind 90 at index 10 gives NPC/NPC_90_Face.
    /// </summary>
    public static string GetFacePath(int npcId)
    {
        // The last four entries of NpcFacePaths are empty, so the 370 kinds get an empty face
        // path.
        return NpcFacePaths[FindNpcIndex(npcId)];
    }

    /// <summary>
    /// 冰冻特效 prefab path
    /// </summary>
    public static string GetFreezeEffectPath(int npcId, int variant)
    {
        // Only the four 370 kinds leave this empty. Every other kind either gets a path assigned
        // or throws.
        string path = string.Empty;
        // Masking with EntityData.hfq reduces the id to its kind before comparing. This differs
        // from the gzl match used elsewhere.
        int kind = npcId & EntityData.hfq;

        // Kinds are compared one at a time against exact kind values, and the first equal one sets
        // the path.
        if (kind == Npc01Id) path = "NPC/NPC_Freeze_01";
        else if (kind == Npc10Id) path = "NPC/NPC_Freeze_10";
        else if (kind == Npc20Id) path = "NPC/NPC_Freeze_20";
        else if (kind == Npc30Id) path = "NPC/NPC_Freeze_30";
        else if (kind == Npc40Id)
        {
            // Only kinds 40, 220, 340 and 350 read variant, which must be 1, 2 or 3. The path gets
            // the suffix _1, _2 or _3, and any other variant throws. Example: kind 220 with
            // variant 2 gives NPC/NPC_Freeze_220_2. Every other kind ignores variant.
            if (variant == 1) path = "NPC/NPC_Freeze_40_1";
            else if (variant == 2) path = "NPC/NPC_Freeze_40_2";
            else if (variant == 3) path = "NPC/NPC_Freeze_40_3";
            else throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        else if (kind == Npc50Id) path = "NPC/NPC_Freeze_50";
        else if (kind == Npc60Id) path = "NPC/NPC_Freeze_60";
        else if (kind == Npc70Id) path = "NPC/NPC_Freeze_70";
        else if (kind == Npc80Id) path = "NPC/NPC_Freeze_80";
        else if (kind == Npc90Id) path = "NPC/NPC_Freeze_90";
        else if (kind == Npc100Id) path = "NPC/NPC_Freeze_100";
        else if (kind == Npc110Id) path = "NPC/NPC_Freeze_110";
        else if (kind == Npc120Id) path = "NPC/NPC_Freeze_120";
        else if (kind == Npc130Id) path = "NPC/NPC_Freeze_130";
        else if (kind == Npc140Id) path = "NPC/NPC_Freeze_140";
        else if (kind == Npc150Id) path = "NPC/NPC_Freeze_150";
        else if (kind == Npc160Id) path = "NPC/NPC_Freeze_160";
        else if (kind == Npc170Id) path = "NPC/NPC_Freeze_170";
        else if (kind == Npc180Id) path = "NPC/NPC_Freeze_180";
        else if (kind == Npc190Id) path = "NPC/NPC_Freeze_190";
        else if (kind == Npc200Id) path = "NPC/NPC_Freeze_200";
        else if (kind == Npc210Id) path = "NPC/NPC_Freeze_210";
        else if (kind == Npc220Id)
        {
            if (variant == 1) path = "NPC/NPC_Freeze_220_1";
            else if (variant == 2) path = "NPC/NPC_Freeze_220_2";
            else if (variant == 3) path = "NPC/NPC_Freeze_220_3";
            else throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        else if (kind == Npc230Id) path = "NPC/NPC_Freeze_230";
        else if (kind == Npc240Id) path = "NPC/NPC_Freeze_240";
        else if (kind == Npc250Id) path = "NPC/NPC_Freeze_250";
        else if (kind == Npc260Id) path = "NPC/NPC_Freeze_260";
        else if (kind == Npc270Id) path = "NPC/NPC_Freeze_270";
        else if (kind == Npc280Id) path = "NPC/NPC_Freeze_280";
        else if (kind == Npc290Id) path = "NPC/NPC_Freeze_290";
        else if (kind == Npc300Id) path = "NPC/NPC_Freeze_300";
        else if (kind == Npc310Id) path = "NPC/NPC_Freeze_310";
        else if (kind == Npc320Id) path = "NPC/NPC_Freeze_320";
        else if (kind == Npc330Id) path = "NPC/NPC_Freeze_330";
        else if (kind == Npc340Id)
        {
            if (variant == 1) path = "NPC/NPC_Freeze_340_1";
            else if (variant == 2) path = "NPC/NPC_Freeze_340_2";
            else if (variant == 3) path = "NPC/NPC_Freeze_340_3";
            else throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        else if (kind == Npc350Id)
        {
            if (variant == 1) path = "NPC/NPC_Freeze_350_1";
            else if (variant == 2) path = "NPC/NPC_Freeze_350_2";
            else if (variant == 3) path = "NPC/NPC_Freeze_350_3";
            else throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        else if (kind == Npc360Id) path = "NPC/NPC_Freeze_360";
        else if (kind != Npc370Id && kind != Npc370Fox0Id && kind != Npc370Fox1Id && kind != Npc370Fox2Id)
        {
            // Reached by any kind that matched no branch and is not one of the 370 kinds,
            // NpcBaseId itself included.
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }

        // Example: a 370 or fox kind falls through every branch and returns the empty string set
        // at the start.
        return path;
    }

    /// <summary>
    /// Returns a transform path relative to the model. Example: kind 20 at index 3 gives
    /// Body/UpBody/Head/Face.
    /// </summary>
    public static string GetBonePath(int npcId)
    {
        // The 370 kinds get an empty bone path, so callers that search for a bone must handle an
        // empty string.
        return NpcBonePaths[FindNpcIndex(npcId)];
    }

    /// <summary>
    /// Scales armor by class membership. Example: an id of class 150 gives 0.9 * 0.3 = 0.27, class
    /// 250 gives 0.54, and class 230 gives 0.603.
    /// </summary>
    public static float GetArmorScale(int npcId, int level)
    {
        float scale = ArmorScaleBase;
        // The chains are checked in order and the first match wins, so an id appears in at most
        // one multiplier. Example: kind 20 gives 0.9 * 0.5 = 0.45. Unlisted kinds keep 0.9. The
        // level argument is not used.
        if (EntityClassifier.IsOfClass(npcId, Npc150Id) || EntityClassifier.IsOfClass(npcId, Npc160Id)) scale *= 0.3f;
        else if (EntityClassifier.IsOfClass(npcId, Npc20Id) || EntityClassifier.IsOfClass(npcId, Npc210Id)) scale *= 0.5f;
        else if (EntityClassifier.IsOfClass(npcId, Npc120Id) || EntityClassifier.IsOfClass(npcId, Npc250Id)) scale *= 0.6f;
        else if (EntityClassifier.IsOfClass(npcId, Npc50Id) || EntityClassifier.IsOfClass(npcId, Npc230Id)) scale *= 0.67f;
        return scale;
    }

    public static float GetAttackValue(int level)
    {
        // Several level getters below scale their base by AttackRatioList, not by the HP, exp or
        // money curves. Level indexes the curve directly with no clamping. Example: base 4 with a
        // ratio of 2.5 gives 10.
        return AttackBase * AttackRatioList[level];
    }

    /// <summary>
    /// Kinds that match none of the branches, kind 10 for one, return the curve value unchanged.
    /// </summary>
    public static float GetEliteHpScale(int npcId, int level)
    {
        // The base value comes from the strong-elite curve at level, with no clamping. A level at
        // or past the curve length throws. Example: curve value 3 for kind 40 gives 3 * 0.55 =
        // 1.65.
        float scale = StrongEliteHpRatioList[level];
        // Branches are tried in order, and only the first match multiplies. Example: with curve
        // value 5, kind 120 gives 2, kind 70 gives 3, kind 280 gives 3.5 and kind 270 gives 3.25.
        if (EntityClassifier.IsOfClass(npcId, Npc120Id) || EntityClassifier.IsOfClass(npcId, Npc130Id) || EntityClassifier.IsOfClass(npcId, Npc250Id)
            || EntityClassifier.IsOfClass(npcId, Npc260Id) || EntityClassifier.IsOfClass(npcId, Npc320Id) || EntityClassifier.IsOfClass(npcId, Npc330Id)
            || EntityClassifier.IsOfClass(npcId, Npc360Id)) scale *= 0.4f;
        else if (EntityClassifier.IsOfClass(npcId, Npc70Id) || EntityClassifier.IsOfClass(npcId, Npc170Id) || EntityClassifier.IsOfClass(npcId, Npc340Id)
            || EntityClassifier.IsOfClass(npcId, Npc350Id)) scale *= 0.6f;
        else if (EntityClassifier.IsOfClass(npcId, Npc40Id) || EntityClassifier.IsOfClass(npcId, Npc220Id)) scale *= 0.55f;
        else if (EntityClassifier.IsOfClass(npcId, Npc50Id) || EntityClassifier.IsOfClass(npcId, Npc230Id)) scale *= 0.8f;
        else if (EntityClassifier.IsOfClass(npcId, Npc280Id)) scale *= 0.7f;
        else if (EntityClassifier.IsOfClass(npcId, Npc270Id) || EntityClassifier.IsOfClass(npcId, Npc310Id)) scale *= 0.65f;
        else if (EntityClassifier.IsOfClass(npcId, Npc290Id)) scale *= 0.6f;
        return scale;
    }

    /// <summary>
    /// Scales the base damage of 9 per kind. Kinds other than 320, 330, 340 and 350 get 9.
    /// </summary>
    public static float GetRankDamageScale(int npcId, int rank)
    {
        float scale = BaseDamageScale;
        // Example: kind 320 gives 9 * 0.4 = 3.6. The rank argument does not change the result.
        if (EntityClassifier.IsOfClass(npcId, Npc320Id) || EntityClassifier.IsOfClass(npcId, Npc330Id)) scale *= 0.4f;
        else if (EntityClassifier.IsOfClass(npcId, Npc340Id) || EntityClassifier.IsOfClass(npcId, Npc350Id)) scale *= 0.6f;
        // Example: kind 350 returns 9 * 0.6 = 5.4.
        return scale;
    }

    /// <summary>
    /// Follows the same base-times-curve shape as GetAttackValue, as do the next three getters.
    /// </summary>
    public static float GetAggroValue(int level)
    {
        // Example: 90 * ratio. A level outside the curve throws.
        return AggroBase * AttackRatioList[level];
    }

    /// <summary>
    /// Example: an attack ratio of 3 gives 30.
    /// </summary>
    public static float GetLeashValue(int level)
    {
        return LeashBase * AttackRatioList[level];
    }

    /// <summary>
    /// Example: an attack ratio of 3 gives 36.
    /// </summary>
    public static float GetHpOffsetValue(int level)
    {
        return HpOffsetBase * AttackRatioList[level];
    }

    /// <summary>
    /// Example: an attack ratio of 3 gives 24.
    /// </summary>
    public static float GetSightValue(int level)
    {
        return SightBase * AttackRatioList[level];
    }

    // ---------- 抗性 ( 等级 , 阶级 )

    public static float GetImmobilizeResistance(int level, int rank)
    {
        // All eighteen rank-aware getters, from here to GetHaltResistance, pass one curve and its
        // rank list to ComputeResistance. They differ only in which pair they pass, and all of
        // them need LoadNpcData to have run first.
        return ComputeResistance(level, rank, ImmobilizeResistance, ImmobilizeResistanceRatio);
    }

    public static float GetSummonResistance(int level, int rank)
    {
        return ComputeResistance(level, rank, SummonResistance, SummonResistanceRatio);
    }

    public static float GetSlowResistance(int level, int rank)
    {
        return ComputeResistance(level, rank, SlowResistance, SlowResistanceRatio);
    }

    public static float GetFreezeResistance(int level, int rank)
    {
        return ComputeResistance(level, rank, FreezeResistance, FreezeResistanceRatio);
    }

    public static float GetFireResistance(int level, int rank)
    {
        return ComputeResistance(level, rank, FireResistance, FireResistanceRatio);
    }

    public static float GetBleedResistance(int level, int rank)
    {
        return ComputeResistance(level, rank, BleedResistance, BleedResistanceRatio);
    }

    public static float GetWeakResistance(int level, int rank)
    {
        return ComputeResistance(level, rank, WeakResistance, WeakResistanceRatio);
    }

    public static float GetFragileResistance(int level, int rank)
    {
        return ComputeResistance(level, rank, FragileResistance, FragileResistanceRatio);
    }

    public static float GetInstantKillResistance(int level, int rank)
    {
        return ComputeResistance(level, rank, InstantKillResistance, InstantKillResistanceRatio);
    }

    public static float GetDeeliteResistance(int level, int rank)
    {
        return ComputeResistance(level, rank, DeeliteResistance, DeeliteResistanceRatio);
    }

    public static float GetThunderResistance(int level, int rank)
    {
        return ComputeResistance(level, rank, ThunderResistance, ThunderResistanceRatio);
    }

    public static float GetTransformResistance(int level, int rank)
    {
        return ComputeResistance(level, rank, TransformResistance, TransformResistanceRatio);
    }

    public static float GetSheepResistance(int level, int rank)
    {
        return ComputeResistance(level, rank, SheepResistance, SheepResistanceRatio);
    }

    public static float GetBlindResistance(int level, int rank)
    {
        return ComputeResistance(level, rank, BlindResistance, BlindResistanceRatio);
    }

    public static float GetFreezeTimeResistance(int level, int rank)
    {
        return ComputeResistance(level, rank, FreezeTimeResistance, FreezeTimeResistanceRatio);
    }

    public static float GetRetreatResistance(int level, int rank)
    {
        return ComputeResistance(level, rank, RetreatResistance, RetreatResistanceRatio);
    }

    public static float GetBlackholeResistance(int level, int rank)
    {
        return ComputeResistance(level, rank, BlackholeResistance, BlackholeResistanceRatio);
    }

    public static float GetHaltResistance(int level, int rank)
    {
        return ComputeResistance(level, rank, HaltResistance, HaltResistanceRatio);
    }

    /// <summary>
    /// 等级曲线值 + 阶级加成 , 超过曲线长度时取最后一个值
    /// </summary>
    public static float ComputeResistance(int level, int rank, float[] levelList, float[] rankList)
    {
        // rankList is indexed only inside a matching branch, and the boss branch needs four slots,
        // which readIfCurveListRate always makes. Example: curve {0.1, 0.2, 0.3} with elite bonus
        // 0.15 gives 0.35 at level 1, and 0.45 at level 9 after clamping to the last entry.
        float rankAdd = 0;
        // The rank bonus is chosen by matching rank against four BaseNPC constants in the order
        // normal, elite, unique, boss, which is the order readIfCurveListRate fills. A rank that
        // matches none of them gets no bonus, only the level curve value.
        if (rank == BaseNPC.hjw) rankAdd = rankList[0];
        else if (rank == BaseNPC.hjx) rankAdd = rankList[1];
        else if (rank == BaseNPC.hjy) rankAdd = rankList[2];
        else if (rank == BaseNPC.hjz) rankAdd = rankList[3];

        // Levels past the end of the curve clamp to its last entry, so a curve of 50 values
        // answers level 80 with entry 49 plus the rank bonus. A negative level is not clamped and
        // indexes out of range. An empty curve also throws, because Length - 1 is -1.
        return level <= levelList.Length - 1 ? levelList[level] + rankAdd : levelList[levelList.Length - 1] + rankAdd;
    }

    // ---------- 每个怪物的抗性

    public static float GetPureDamageResistance(int npcId)
    {
        // This table is filled only by LoadNpcData. Calling it before the load runs dereferences a
        // null array.
        return PureDamageResistances[FindNpcIndex(npcId)];
    }

    /// <summary>
    /// Like GetPureDamageResistance, each getter down to GetBlindBuffResistance reads its row
    /// through FindNpcIndex. Kinds whose JSON object lacks a key already hold the group fallback
    /// chosen in LoadNpcData, e.g. bleed damage takes the physical ratio.
    /// </summary>
    public static float GetBleedDamageResistance(int npcId)
    {
        return BleedDamageResistances[FindNpcIndex(npcId)];
    }

    public static float GetIceDamageResistance(int npcId)
    {
        return IceDamageResistances[FindNpcIndex(npcId)];
    }

    public static float GetLightDamageResistance(int npcId)
    {
        return LightDamageResistances[FindNpcIndex(npcId)];
    }

    public static float GetFireDamageResistance(int npcId)
    {
        return FireDamageResistances[FindNpcIndex(npcId)];
    }

    public static float GetPowerDamageResistance(int npcId)
    {
        return PowerDamageResistances[FindNpcIndex(npcId)];
    }

    /// <summary>
    /// Buff getters follow the same pattern. Their fallbacks were applied at load time, so the
    /// value read here is final.
    /// </summary>
    public static float GetBleedBuffResistance(int npcId)
    {
        return BleedBuffResistances[FindNpcIndex(npcId)];
    }

    public static float GetIceBuffResistance(int npcId)
    {
        return IceBuffResistances[FindNpcIndex(npcId)];
    }

    public static float GetLightBuffResistance(int npcId)
    {
        return LightBuffResistances[FindNpcIndex(npcId)];
    }

    public static float GetFireBuffResistance(int npcId)
    {
        return FireBuffResistances[FindNpcIndex(npcId)];
    }

    public static float GetPowerBuffResistance(int npcId)
    {
        return PowerBuffResistances[FindNpcIndex(npcId)];
    }

    public static float GetSlowBuffResistance(int npcId)
    {
        return SlowBuffResistances[FindNpcIndex(npcId)];
    }

    public static float GetFragileBuffResistance(int npcId)
    {
        return FragileBuffResistances[FindNpcIndex(npcId)];
    }

    public static float GetWeakBuffResistance(int npcId)
    {
        return WeakBuffResistances[FindNpcIndex(npcId)];
    }

    public static float GetSheepBuffResistance(int npcId)
    {
        return SheepBuffResistances[FindNpcIndex(npcId)];
    }

    public static float GetBlindBuffResistance(int npcId)
    {
        return BlindBuffResistances[FindNpcIndex(npcId)];
    }

    // ---------- 每个怪物的位置 , 大小

    public static Vector3 GetPositionOffset(int npcId)
    {
        // All of the position and size tables must have one row per NpcIds entry, in the same
        // order. A shorter table throws for the enemies at the end.
        return PositionOffsets[FindNpcIndex(npcId)];
    }

    /// <summary>
    /// Example: kind 160 sits at index 17 and returns (0, 400, -2).
    /// </summary>
    public static Vector3 GetHeadOffset(int npcId)
    {
        return HeadOffsets[FindNpcIndex(npcId)];
    }

    /// <summary>
    /// Example: kind 60 at index 7 returns (0, 180, -2), the lowest body height among the non-base
    /// rows.
    /// </summary>
    public static Vector3 GetBodyOffset(int npcId)
    {
        return BodyOffsets[FindNpcIndex(npcId)];
    }

    /// <summary>
    /// Example: kind 150 at index 16 returns 0.9 on each axis, and kind 160 returns (0.9, 0.8,
    /// 0.8).
    /// </summary>
    public static Vector3 GetModelScale(int npcId)
    {
        return ModelScales[FindNpcIndex(npcId)];
    }

    /// <summary>
    /// Example: kind 01 at index 1 returns 26. Most kinds return 0.
    /// </summary>
    public static int GetStateIndex(int npcId)
    {
        return StateIndices[FindNpcIndex(npcId)];
    }

    public static Vector2 GetHitboxOffset(int npcId)
    {
        return HitboxOffsets[FindNpcIndex(npcId)];
    }

    /// <summary>
    /// HitboxSizes, HitboxSizesB and HitboxSizesC are read the same way through the kind's row and
    /// differ only in their stored values.
    /// </summary>
    public static Vector2 GetHitboxSize(int npcId)
    {
        return HitboxSizes[FindNpcIndex(npcId)];
    }

    public static Vector2 GetHitboxSizeB(int npcId)
    {
        return HitboxSizesB[FindNpcIndex(npcId)];
    }

    public static Vector2 GetHitboxSizeC(int npcId)
    {
        return HitboxSizesC[FindNpcIndex(npcId)];
    }

    public static Vector3 GetEyeOffset(int npcId)
    {
        return EyeOffsets[FindNpcIndex(npcId)];
    }

    // ---------- 等级数值

    public static float GetAttackDamage(int level)
    {
        return AttackDamageBase * AttackRatioList[level];
    }

    public static float GetGuardValue(int level)
    {
        return GuardBase * AttackRatioList[level];
    }

    public static float GetSpeedValue(int level)
    {
        return SpeedBase * AttackRatioList[level];
    }

    public static float GetRangeValue(int level)
    {
        return RangeBase * AttackRatioList[level];
    }

    /// <summary>
    /// This scales by AttackRatioList even though ExpRatioList is loaded. Example: 12 * 1.5 = 18.
    /// </summary>
    public static float GetExpValue(int level)
    {
        return ExpBase * AttackRatioList[level];
    }

    /// <summary>
    /// This scales by AttackRatioList even though MoneyRatioList is loaded. Example: 8 * 1.5 = 12.
    /// </summary>
    public static float GetMoneyValue(int level)
    {
        return MoneyBase * AttackRatioList[level];
    }

    // --------------------------------
    // JSON


    /// <summary>
    /// 读取怪物等级曲线与抗性资料
    /// </summary>
    public static void LoadNpcData()
    {

        // Loop counter for the per-kind pass below.
        int i;


        // The asset is cast with "as", so a missing or wrong-typed asset leaves bindata null and
        // the next line throws. All four data files must load for this method to finish.
        TextAsset bindata = AssetBundleData.LoadAsset(NPCData.NpcDataPath) as TextAsset;
        // The first file holds every level curve, every resistance curve with its rank bonuses,
        // and the per-kind resistance objects.
        JSONNode rootNode = JSON.Parse(bindata.text);

        // Each curve key may hold a bare array or an object wrapping one, and readIfCurveList
        // accepts both. The position of each value is the level it applies to.
        NPCData.HpRatioList = readIfCurveList(rootNode["hard_level_hp_ratio_list"]);
        NPCData.AttackRatioList = readIfCurveList(rootNode["hard_level_attack_ratio_list"]);
        NPCData.ExpRatioList = readIfCurveList(rootNode["hard_level_exp_ratio_list"]);
        NPCData.MoneyRatioList = readIfCurveList(rootNode["hard_level_money_ratio_list"]);
        NPCData.StrongEliteHpRatioList = readIfCurveList(rootNode["hard_level_strong_elite_hp_ratio_list"]);


        // Resistance keys are read twice: here for the level curve under hard_level_ratio_list,
        // and again below for the four rank bonuses stored in the same object.
        NPCData.ImmobilizeResistance = readIfCurveList(rootNode["immobilize_resistance"]);
        NPCData.SummonResistance = readIfCurveList(rootNode["summon_resistance"]);
        NPCData.SlowResistance = readIfCurveList(rootNode["slow_resistance"]);
        NPCData.FreezeResistance = readIfCurveList(rootNode["freeze_resistance"]);
        NPCData.FireResistance = readIfCurveList(rootNode["fire_resistance"]);
        NPCData.BleedResistance = readIfCurveList(rootNode["bleed_resistance"]);
        NPCData.WeakResistance = readIfCurveList(rootNode["weak_resistance"]);
        NPCData.FragileResistance = readIfCurveList(rootNode["fragile_resistance"]);
        NPCData.InstantKillResistance = readIfCurveList(rootNode["instant_kill_resistance"]);
        NPCData.DeeliteResistance = readIfCurveList(rootNode["deelite_resistance"]);
        NPCData.ThunderResistance = readIfCurveList(rootNode["thunder_resistance"]);
        NPCData.TransformResistance = readIfCurveList(rootNode["transform_resistance"]);
        NPCData.SheepResistance = readIfCurveList(rootNode["sheep_resistance"]);
        NPCData.BlindResistance = readIfCurveList(rootNode["blind_resistance"]);
        NPCData.FreezeTimeResistance = readIfCurveList(rootNode["freeze_time_resistance"]);
        NPCData.RetreatResistance = readIfCurveList(rootNode["retreat_resistance"]);
        NPCData.BlackholeResistance = readIfCurveList(rootNode["blackhole_resistance"]);
        NPCData.HaltResistance = readIfCurveList(rootNode["halt_resistance"]);


        // 抗性 ratio

        NPCData.ImmobilizeResistanceRatio = readIfCurveListRate(rootNode["immobilize_resistance"]);
        NPCData.SummonResistanceRatio = readIfCurveListRate(rootNode["summon_resistance"]);
        NPCData.SlowResistanceRatio = readIfCurveListRate(rootNode["slow_resistance"]);
        NPCData.FreezeResistanceRatio = readIfCurveListRate(rootNode["freeze_resistance"]);
        NPCData.FireResistanceRatio = readIfCurveListRate(rootNode["fire_resistance"]);
        NPCData.BleedResistanceRatio = readIfCurveListRate(rootNode["bleed_resistance"]);
        NPCData.WeakResistanceRatio = readIfCurveListRate(rootNode["weak_resistance"]);
        NPCData.FragileResistanceRatio = readIfCurveListRate(rootNode["fragile_resistance"]);
        NPCData.InstantKillResistanceRatio = readIfCurveListRate(rootNode["instant_kill_resistance"]);
        NPCData.DeeliteResistanceRatio = readIfCurveListRate(rootNode["deelite_resistance"]);
        NPCData.ThunderResistanceRatio = readIfCurveListRate(rootNode["thunder_resistance"]);
        NPCData.TransformResistanceRatio = readIfCurveListRate(rootNode["transform_resistance"]);
        NPCData.SheepResistanceRatio = readIfCurveListRate(rootNode["sheep_resistance"]);
        NPCData.BlindResistanceRatio = readIfCurveListRate(rootNode["blind_resistance"]);
        NPCData.FreezeTimeResistanceRatio = readIfCurveListRate(rootNode["freeze_time_resistance"]);
        NPCData.RetreatResistanceRatio = readIfCurveListRate(rootNode["retreat_resistance"]);
        NPCData.BlackholeResistanceRatio = readIfCurveListRate(rootNode["blackhole_resistance"]);
        NPCData.HaltResistanceRatio = readIfCurveListRate(rootNode["halt_resistance"]);


        // 每个怪物的抗性

        NPCData.PureDamageResistances = new float[NpcKeys.Length];
        // These sixteen tables are new zeroed arrays on every call, sized by NpcKeys.Length. A
        // second load therefore drops any value that the new file no longer sets.
        NPCData.BleedDamageResistances = new float[NpcKeys.Length];
        NPCData.IceDamageResistances = new float[NpcKeys.Length];
        NPCData.LightDamageResistances = new float[NpcKeys.Length];
        NPCData.FireDamageResistances = new float[NpcKeys.Length];
        NPCData.PowerDamageResistances = new float[NpcKeys.Length];
        NPCData.BleedBuffResistances = new float[NpcKeys.Length];
        NPCData.IceBuffResistances = new float[NpcKeys.Length];
        NPCData.LightBuffResistances = new float[NpcKeys.Length];
        NPCData.FireBuffResistances = new float[NpcKeys.Length];
        NPCData.PowerBuffResistances = new float[NpcKeys.Length];
        NPCData.SlowBuffResistances = new float[NpcKeys.Length];
        NPCData.FragileBuffResistances = new float[NpcKeys.Length];
        NPCData.WeakBuffResistances = new float[NpcKeys.Length];
        NPCData.SheepBuffResistances = new float[NpcKeys.Length];
        NPCData.BlindBuffResistances = new float[NpcKeys.Length];

        // The loop starts at 1 to skip the empty key at index 0, so every resistance array keeps 0
        // at that slot.
        i = 1;
        while (i < NpcKeys.Length)
        {

            // Builds the JSON key from the kind name. Example: npc_40 becomes npc_40_resistance,
            // and npc_370fox1 becomes npc_370fox1_resistance.
            string NPCDataBuffName = NpcKeys[i] + "_resistance";

            // An enemy with no "<key>_resistance" object keeps all of its damage and buff
            // resistances at 0, the default of a fresh float array.
            if (rootNode.ContainsKey(NPCDataBuffName) == true)
            {

                // Group fallbacks work like this. Pure and bleed damage default to the physical
                // ratio, and ice, light, fire and power default to the elemental ratio. If the
                // group is also missing, the value is 0. Example: physical 0.2 with no pure key
                // gives pure resistance 0.2.
                float physical = (rootNode[NPCDataBuffName].ContainsKey("physical_damage_resistance_ratio") == false) ?
                0 : rootNode[NPCDataBuffName]["physical_damage_resistance_ratio"].AsFloat;

                float elemental = (rootNode[NPCDataBuffName].ContainsKey("elemental_damage_resistance_ratio") == false) ?
                0 : rootNode[NPCDataBuffName]["elemental_damage_resistance_ratio"].AsFloat;

                // Example: an object with physical 0.2 and pure 0.5 gives pure 0.5 and bleed 0.2,
                // because only the missing key falls back.
                NPCData.PureDamageResistances[i] = (rootNode[NPCDataBuffName].ContainsKey("pure_damage_resistance_ratio") == false) ?
                physical : rootNode[NPCDataBuffName]["pure_damage_resistance_ratio"].AsFloat;

                NPCData.BleedDamageResistances[i] = (rootNode[NPCDataBuffName].ContainsKey("bleed_damage_resistance_ratio") == false) ?
                physical : rootNode[NPCDataBuffName]["bleed_damage_resistance_ratio"].AsFloat;

                // Example: elemental 0.3 with fire set to 0 gives fire 0 and ice, light and power
                // 0.3. A key that is present always wins, even when its value is 0.
                NPCData.IceDamageResistances[i] = (rootNode[NPCDataBuffName].ContainsKey("ice_damage_resistance_ratio") == false) ?
                elemental : rootNode[NPCDataBuffName]["ice_damage_resistance_ratio"].AsFloat;

                NPCData.LightDamageResistances[i] = (rootNode[NPCDataBuffName].ContainsKey("light_damage_resistance_ratio") == false) ?
                elemental : rootNode[NPCDataBuffName]["light_damage_resistance_ratio"].AsFloat;

                NPCData.FireDamageResistances[i] = (rootNode[NPCDataBuffName].ContainsKey("fire_damage_resistance_ratio") == false) ?
                elemental : rootNode[NPCDataBuffName]["fire_damage_resistance_ratio"].AsFloat;

                NPCData.PowerDamageResistances[i] = (rootNode[NPCDataBuffName].ContainsKey("power_damage_resistance_ratio") == false) ?
                elemental : rootNode[NPCDataBuffName]["power_damage_resistance_ratio"].AsFloat;



                // Buff group ratios are read under their own keys, so a physical damage ratio does
                // not carry over to bleed buff resistance.
                float buffPhysical = (rootNode[NPCDataBuffName].ContainsKey("physical_buff_resistance_ratio") == false) ?
                 0 : rootNode[NPCDataBuffName]["physical_buff_resistance_ratio"].AsFloat;

                float buffElemental = (rootNode[NPCDataBuffName].ContainsKey("elemental_buff_resistance_ratio") == false) ?
                 0 : rootNode[NPCDataBuffName]["elemental_buff_resistance_ratio"].AsFloat;


                // Slow, fragile, weak, sheep and blind buff resistances fall back to this special
                // ratio. Bleed falls back to physical, and ice, light, fire and power fall back to
                // elemental.
                float buffSpecial = (rootNode[NPCDataBuffName].ContainsKey("special_buff_resistance_ratio") == false) ?
                0 : rootNode[NPCDataBuffName]["special_buff_resistance_ratio"].AsFloat;


                // Example: buff physical 0.25 and no bleed_buff_resistance_ratio key give bleed
                // buff 0.25.
                NPCData.BleedBuffResistances[i] = (rootNode[NPCDataBuffName].ContainsKey("bleed_buff_resistance_ratio") == false) ?
                buffPhysical : rootNode[NPCDataBuffName]["bleed_buff_resistance_ratio"].AsFloat;

                NPCData.IceBuffResistances[i] = (rootNode[NPCDataBuffName].ContainsKey("ice_buff_resistance_ratio") == false) ?
                buffElemental : rootNode[NPCDataBuffName]["ice_buff_resistance_ratio"].AsFloat;

                NPCData.LightBuffResistances[i] = (rootNode[NPCDataBuffName].ContainsKey("light_buff_resistance_ratio") == false) ?
                buffElemental : rootNode[NPCDataBuffName]["light_buff_resistance_ratio"].AsFloat;

                NPCData.FireBuffResistances[i] = (rootNode[NPCDataBuffName].ContainsKey("fire_buff_resistance_ratio") == false) ?
                buffElemental : rootNode[NPCDataBuffName]["fire_buff_resistance_ratio"].AsFloat;

                NPCData.PowerBuffResistances[i] = (rootNode[NPCDataBuffName].ContainsKey("power_buff_resistance_ratio") == false) ?
                buffElemental : rootNode[NPCDataBuffName]["power_buff_resistance_ratio"].AsFloat;

                // Example: special 0.4, with only sheep_buff_resistance_ratio set to 1, gives
                // sheep 1 and slow, fragile, weak and blind 0.4.
                NPCData.SlowBuffResistances[i] = (rootNode[NPCDataBuffName].ContainsKey("slow_buff_resistance_ratio") == false) ?
                buffSpecial : rootNode[NPCDataBuffName]["slow_buff_resistance_ratio"].AsFloat;

                NPCData.FragileBuffResistances[i] = (rootNode[NPCDataBuffName].ContainsKey("fragile_buff_resistance_ratio") == false) ?
                buffSpecial : rootNode[NPCDataBuffName]["fragile_buff_resistance_ratio"].AsFloat;

                NPCData.WeakBuffResistances[i] = (rootNode[NPCDataBuffName].ContainsKey("weak_buff_resistance_ratio") == false) ?
                buffSpecial : rootNode[NPCDataBuffName]["weak_buff_resistance_ratio"].AsFloat;

                NPCData.SheepBuffResistances[i] = (rootNode[NPCDataBuffName].ContainsKey("sheep_buff_resistance_ratio") == false) ?
                buffSpecial : rootNode[NPCDataBuffName]["sheep_buff_resistance_ratio"].AsFloat;

                NPCData.BlindBuffResistances[i] = (rootNode[NPCDataBuffName].ContainsKey("blind_buff_resistance_ratio") == false) ?
                buffSpecial : rootNode[NPCDataBuffName]["blind_buff_resistance_ratio"].AsFloat;

            }

            // Advances on every pass, whether or not the kind had a resistance object.
            i++;

        }



        // The second file holds boss sections, each handed to that enemy's own data class.
        TextAsset bindata2 = AssetBundleData.LoadAsset(BossDataPath) as TextAsset;
        JSONNode rootNode2 = JSON.Parse(bindata2.text);
        // Boss and world-boss sections are optional. A section that is absent is skipped, and the
        // data for that enemy is left as it was.
        if (!ReferenceEquals(rootNode2["NPC_80"], null))
        {

            NPC_80_Data.fam(rootNode2["NPC_80"]);

        }
        // ReferenceEquals checks the C# reference itself and does not use the JSONNode equality
        // overload that readIfCurveList relies on.
        if (!ReferenceEquals(rootNode2["NPC_90"], null))
        {

            NPC_90_Data.feh(rootNode2["NPC_90"]);

        }
        if (!ReferenceEquals(rootNode2["NPC_300"], null))
        {

            NPC_300_Data.dnd(rootNode2["NPC_300"]);

        }


        // 世界 BOSS 专用

        TextAsset bindata3 = AssetBundleData.LoadAsset(WorldBossDataPath) as TextAsset;
        // The third file holds world-boss sections for the three fox kinds and NPC_370_Girl. The
        // girl has no row in NpcIds or in the per-kind tables, so her data lives only in her own
        // class.
        JSONNode rootNode3 = JSON.Parse(bindata3.text);

        if (!ReferenceEquals(rootNode3["NPC_370_Fox0"], null))
        {

            NPC_370_Fox0_Data.Load(rootNode3["NPC_370_Fox0"]);

        }
        if (!ReferenceEquals(rootNode3["NPC_370_Fox1"], null))
        {

            NPC_370_Fox1_Data.Load(rootNode3["NPC_370_Fox1"]);

        }
        if (!ReferenceEquals(rootNode3["NPC_370_Fox2"], null))
        {

            // Fox2 loads only its level params here. Its iterate info comes from the fourth file.
            NPC_370_Fox2_Data.LoadLevelParams(rootNode3["NPC_370_Fox2"]);

        }
        if (!ReferenceEquals(rootNode3["NPC_370_Girl"], null))
        {

            NPC_370_Girl_Data.LoadLevelParams(rootNode3["NPC_370_Girl"]);

        }

        // The fourth file is read last, and only its earthBurstIterateType node is used.
        TextAsset bindata4 = AssetBundleData.LoadAsset(EarthBurstDataPath) as TextAsset;
        JSONNode rootNode4 = JSON.Parse(bindata4.text);

        // The iterate type for NPC_370_Fox2 is read from its own file, and it is read after the
        // world-boss section that loads that enemy's level params.
        JSONNode earthBurstIterateTypeOption = rootNode4["earthBurstIterateType"];

        if (!ReferenceEquals(earthBurstIterateTypeOption, null))
            NPC_370_Fox2_Data.LoadIterateInfo(earthBurstIterateTypeOption);


    }



    // --------------------------------
    // private


    /// <summary>
    /// 怪物指数曲线内容
    /// </summary>
    private static float[] readIfCurveList(JSONNode STRATjson)
    {
        // A curve node may be a bare array or an object wrapping the array under
        // "hard_level_ratio_list". The wrapped form is unwrapped first. This comparison goes
        // through SimpleJSON's overloaded == for JSONNode, not a plain reference check.
        if (STRATjson["hard_level_ratio_list"] != null)
            STRATjson = STRATjson["hard_level_ratio_list"];


        // A missing key yields a node whose Count is 0, which gives an empty curve. Any level
        // lookup on an empty curve then throws.
        float[] STRA = new float[STRATjson.Count];
        // Copies values in order, so entry i is the ratio for level i. Example: [1, 1.2, 1.5]
        // answers level 2 with 1.5.
        for (int i = 0; i < STRATjson.Count; i++)
        {
            STRA[i] = STRATjson[i].AsFloat;
        }
        return STRA;
    }


    /// <summary>
    /// 怪物抗性阶级加成 ( normal , elite , unique , boss )
    /// </summary>
    private static float[] readIfCurveListRate(JSONNode STRATjson)
    {

        // Slots are 0 normal, 1 elite, 2 unique, 3 boss, matching the branches in
        // ComputeResistance. A missing field reads as 0 through AsFloat.
        float[] STRA = new float[4];

        // Example: normal 0, elite 0.1, unique 0.2 and boss 0.3 give those bonuses to
        // ComputeResistance in that slot order.
        STRA[0] = STRATjson["normal_add_ratio"].AsFloat;
        STRA[1] = STRATjson["elite_add_ratio"].AsFloat;
        STRA[2] = STRATjson["unique_add_ratio"].AsFloat;
        STRA[3] = STRATjson["boss_add_ratio"].AsFloat;

        return STRA;
    }


    public static bool IsNormalNpc(int npcId)
    {
        // Every other id, including one unknown to the tables, is reported normal.
        bool isNormal = true;
        // This uses exact == rather than EntityClassifier.gzl, so only these two ids exactly are
        // treated as not normal. Npc370Fox0Id is normal.
        if (npcId == Npc370Fox1Id || npcId == Npc370Fox2Id)
            isNormal = false;

        return isNormal;
    }



    // ---------- Per-level tables and kind ids used by the NPC kinds, elites and level designs

    // The eighth elite kind, in the order the debug panel lists the elites.
    public static int bit = KindIndex08;

    // Attribute a level design adds to make a spawned enemy an elite.
    public static int EliteMark = 40;

    // Attribute a level design adds to make an enemy carry the level's item.
    public static int ITEM_CARRIER = 41;

    // Custom AI id that spawns the shield bearer (kind 40).
    public static int npc40 = Npc40Id;

    // Seconds a thunder called by a world boss stays.
    public static float bmr = 1.5f;

    // Multipliers by design level: enemy hit points (elite powers scale their damage by it), and
    // the speed, spread and animation of the enemy kinds' attacks.
    public static float[] HP_MULTIPLES = LevelCurve(1f, 0.05f);
    /// <summary>
    /// HP_MULTIPLES above is 1 + 0.05 * level, so level 20 gives 2 and level 200 gives 11. This
    /// curve is 1 + 0.02 * level: level 50 gives 2 and level 200 gives 5, up to float rounding.
    /// </summary>
    public static float[] bne = LevelCurve(1f, 0.02f);
    /// <summary>
    /// 1 + 0.01 * level: level 100 gives 2 and level 200 gives 3.
    /// </summary>
    public static float[] bnf = LevelCurve(1f, 0.01f);
    /// <summary>
    /// 1 + 0.015 * level: level 200 gives 4.
    /// </summary>
    public static float[] bng = LevelCurve(1f, 0.015f);

    // Compensation of player skills by player level (0 to 30): power, hit and bomb cost.
    public static float[] mPower = LevelCurve(1f, 0.1f, 31);
    /// <summary>
    /// mPower above runs from 1 to 4 over player levels 0 to 30. This one is 4 + 0.2 * level, so
    /// level 30 gives 10.
    /// </summary>
    public static float[] mHit = LevelCurve(4f, 0.2f, 31);
    /// <summary>
    /// 10 + level: 10 at level 0 and 40 at level 30.
    /// </summary>
    public static float[] mBcost = LevelCurve(10f, 1f, 31);
    /// <summary>
    /// 1 + 0.05 * level: 2.5 at level 30.
    /// </summary>
    public static float[] driftingBonus = LevelCurve(1f, 0.05f, 31);

    // By hard level: strength of level hazards and the size of the small gas clouds.
    public static float[] HardLevelPowerScale = { 1f, 1.2f, 1.4f, 1.6f, 1.8f, 2f, 2.2f, 2.4f, 2.6f, 2.8f, 3f };
    /// <summary>
    /// Eleven entries from 0.5 to 1 in steps of 0.05, matching the eleven entries of
    /// HardLevelPowerScale from 1 to 3 in steps of 0.2. Both are indexed 0 to 10, and an index of
    /// 11 or more throws.
    /// </summary>
    public static float[] NPC_SMALL_RADIUS_RATIOS = { 0.5f, 0.55f, 0.6f, 0.65f, 0.7f, 0.75f, 0.8f, 0.85f, 0.9f, 0.95f, 1f };

    // Bubble shots of kind 320 by bubble size: angle, warning angle and frame-height ratio.
    public static float[] BUBBLEft = { 1f, 1.25f, 1.5f, 1.75f, 2f };
    /// <summary>
    /// Five sizes, indexed 0 to 4. BUBBLEft steps by 0.25, this one by 0.2 and BUBBLEh by 0.5, so
    /// the largest bubble gets 2, 1.8 and 3.
    /// </summary>
    public static float[] BUBBLEr = { 1f, 1.2f, 1.4f, 1.6f, 1.8f };
    public static float[] BUBBLEh = { 1f, 1.5f, 2f, 2.5f, 3f };

    /// <summary>
    /// The default length of 201 covers indices 0 to 200, the range the design-level curves above
    /// use.
    /// </summary>
    private static float[] LevelCurve(float start, float step)
    {
        return LevelCurve(start, step, 201);
    }

    private static float[] LevelCurve(float start, float step, int count)
    {
        // A count of 0 gives an empty array, and a negative count throws OverflowException here.
        float[] curve = new float[count];
        // Each entry is computed from start and step directly, not by adding step again and again,
        // so rounding does not build up along the curve.
        for (int i = 0; i < count; i++) curve[i] = start + step * i;
        return curve;
    }
}
