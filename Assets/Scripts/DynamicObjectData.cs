/*
 * Maps dynamic-object ids to path strings through two parallel arrays, and holds shared tuning
 * numbers and colors for those objects. Each id is copied from an EntityData field into an
 * ObjectIdEntry field and then into ObjectIdTable. GetObjectPath finds the id's position with
 * IndexOfObjectId and reads the same position in ObjectPathTable. An id that is not in the table
 * throws instead of returning a path. The two arrays must keep the same length and order.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DynamicObjectData {
    
    /// <summary>
    /// Copies the int value of the EntityData field once, during type initialization, so later
    /// changes to that EntityData field are not seen here.
    /// </summary>
    [NonSerialized]
    public static int ObjectIdEntry01 = EntityData.gzr;
    
    [NonSerialized]
    public static int ObjectIdEntry02 = EntityData.hbp;
    
    [NonSerialized]
    public static int ObjectIdEntry03 = EntityData.hby;
    
    [NonSerialized]
    public static int ObjectIdEntry04 = EntityData.hcd;
    
    [NonSerialized]
    public static int ObjectIdEntry05 = EntityData.hbv;
    
    [NonSerialized]
    public static int ObjectIdEntry06 = EntityData.hbx;
    
    [NonSerialized]
    public static int ObjectIdEntry07 = EntityData.hdi;
    
    [NonSerialized]
    public static int ObjectIdEntry08 = EntityData.hdj;
    
    [NonSerialized]
    public static int ObjectIdEntry09 = EntityData.hdk;
    
    [NonSerialized]
    public static int ObjectIdEntry10 = EntityData.hbw;
    
    [NonSerialized]
    public static int ObjectIdEntry11 = EntityData.hbz;
    
    [NonSerialized]
    public static int ObjectIdEntry12 = EntityData.hca;
    
    [NonSerialized]
    public static int ObjectIdEntry13 = EntityData.hbq;
    
    [NonSerialized]
    public static int ObjectIdEntry14 = EntityData.hbs;
    
    [NonSerialized]
    public static int ObjectIdEntry15 = EntityData.hbt;
    
    [NonSerialized]
    public static int ObjectIdEntry16 = EntityData.hcc;
    
    [NonSerialized]
    public static int ObjectIdEntry17 = EntityData.hbr;
    
    [NonSerialized]
    public static int ObjectIdEntry18 = EntityData.hcb;
    
    [NonSerialized]
    public static int ObjectIdEntry19 = EntityData.hbu;
    
    [NonSerialized]
    public static int ObjectIdEntry20 = EntityData.hce;
    
    [NonSerialized]
    public static int ObjectIdEntry21 = EntityData.hcf;
    
    [NonSerialized]
    public static int ObjectIdEntry22 = EntityData.hcg;
    
    [NonSerialized]
    public static int ObjectIdEntry23 = EntityData.hdl;
    
    [NonSerialized]
    public static int ObjectIdEntry24 = EntityData.hdm;
    
    [NonSerialized]
    public static int ObjectIdEntry25 = EntityData.hdn;
    
    [NonSerialized]
    public static int ObjectIdEntry26 = EntityData.hch;
    
    [NonSerialized]
    public static int ObjectIdEntry27 = EntityData.hci;
    
    [NonSerialized]
    public static int ObjectIdEntry28 = EntityData.hcj;
    
    [NonSerialized]
    public static int ObjectIdEntry29 = EntityData.hck;
    
    [NonSerialized]
    public static int ObjectIdEntry30 = EntityData.hcl;
    
    [NonSerialized]
    public static int ObjectIdEntry31 = EntityData.hcn;
    
    [NonSerialized]
    public static int ObjectIdEntry32 = EntityData.hco;
    
    [NonSerialized]
    public static int ObjectIdEntry33 = EntityData.hcp;
    
    [NonSerialized]
    public static int ObjectIdEntry34 = EntityData.hcq;
    
    [NonSerialized]
    public static int ObjectIdEntry35 = EntityData.hcr;
    
    [NonSerialized]
    public static int ObjectIdEntry36 = EntityData.hcs;
    
    [NonSerialized]
    public static int ObjectIdEntry37 = EntityData.hct;
    
    [NonSerialized]
    public static int ObjectIdEntry38 = EntityData.hcu;
    
    [NonSerialized]
    public static int ObjectIdEntry39 = EntityData.hdo;
    
    [NonSerialized]
    public static int ObjectIdEntry40 = EntityData.hdp;
    
    [NonSerialized]
    public static int ObjectIdEntry41 = EntityData.hcv;
    
    [NonSerialized]
    public static int ObjectIdEntry42 = EntityData.hcw;
    
    [NonSerialized]
    public static int ObjectIdEntry43 = EntityData.hcx;
    
    [NonSerialized]
    public static int ObjectIdEntry44 = EntityData.hcy;
    
    [NonSerialized]
    public static int ObjectIdEntry45 = EntityData.hcz;
    
    [NonSerialized]
    public static int ObjectIdEntry46 = EntityData.hda;
    
    [NonSerialized]
    public static int ObjectIdEntry47 = EntityData.hdb;
    
    [NonSerialized]
    public static int ObjectIdEntry48 = EntityData.hdc;
    
    [NonSerialized]
    public static int ObjectIdEntry49 = EntityData.hdd;
    
    [NonSerialized]
    public static int ObjectIdEntry50 = EntityData.hde;
    
    [NonSerialized]
    public static int ObjectIdEntry51 = EntityData.hdf;
    
    [NonSerialized]
    public static int ObjectIdEntry52 = EntityData.hdg;
    
    [NonSerialized]
    public static int ObjectIdEntry53 = EntityData.hdh;
    
    /// <summary>
    /// Holds 52 ids: entries 01 through 53 without entry 25. C# runs static initializers in textual
    /// order, so this array must stay below the ObjectIdEntry fields, or it would read their
    /// default zeros. The array stores copies, so reassigning an ObjectIdEntry field later does not
    /// change it. Position matters: index 24 holds ObjectIdEntry26, which pairs with
    /// ObjectPathTable[24].
    /// </summary>
    [NonSerialized]
    public static int[] ObjectIdTable = new int[]{ObjectIdEntry01, ObjectIdEntry02, ObjectIdEntry03, ObjectIdEntry04, ObjectIdEntry05, ObjectIdEntry06, ObjectIdEntry07, ObjectIdEntry08, ObjectIdEntry09, ObjectIdEntry10, ObjectIdEntry11, ObjectIdEntry12, ObjectIdEntry13, ObjectIdEntry14, ObjectIdEntry15, ObjectIdEntry16, ObjectIdEntry17, ObjectIdEntry18, ObjectIdEntry19, ObjectIdEntry20, ObjectIdEntry21, ObjectIdEntry22, ObjectIdEntry23, ObjectIdEntry24, ObjectIdEntry26, ObjectIdEntry27, ObjectIdEntry28, ObjectIdEntry29, ObjectIdEntry30, ObjectIdEntry31, ObjectIdEntry32, ObjectIdEntry33, ObjectIdEntry34, ObjectIdEntry35, ObjectIdEntry36, ObjectIdEntry37, ObjectIdEntry38, ObjectIdEntry39, ObjectIdEntry40, ObjectIdEntry41, ObjectIdEntry42, ObjectIdEntry43, ObjectIdEntry44, ObjectIdEntry45, ObjectIdEntry46, ObjectIdEntry47, ObjectIdEntry48, ObjectIdEntry49, ObjectIdEntry50, ObjectIdEntry51, ObjectIdEntry52, ObjectIdEntry53};
    
    /// <summary>
    /// Parallel to ObjectIdTable with 52 entries, where index i is the path for ObjectIdTable[i].
    /// Some entries are string.Empty, so callers of GetObjectPath can receive an empty path.
    /// Several ids share one path, such as "DynamicObject/ArrowFireArea" at indexes 25, 28 and 30.
    /// </summary>
    [NonSerialized]
    public static string[] ObjectPathTable = new string[]{string.Empty, "DynamicObject/Arrow", "DynamicObject/Gas", string.Empty, "DynamicObject/Gas", "DynamicObject/FreezeArrow", string.Empty, string.Empty, string.Empty, "DynamicObject/FireArea", "DynamicObject/NPCBomb", "DynamicObject/NPCThrow", "DynamicObject/BossElectBullet", "DynamicObject/BossThunder", "DynamicObject/BossGhost", "DynamicObject/BossSealArea", "DynamicObject/BossElectSwirl", "DynamicObject/BossElectBullet", "DynamicObject/BossSpirit", "DynamicObject/HPArea", "DynamicObject/ViolentArea", "DynamicObject/WeaponThunder", string.Empty, string.Empty, "DynamicObject/FireArrow", "DynamicObject/ArrowFireArea", "DynamicObject/NPC160Throw", "DynamicObject/NPC270Bullet", "DynamicObject/ArrowFireArea", "DynamicObject/NPC300Bullet", "DynamicObject/ArrowFireArea", "DynamicObject/EmptyParticleObject", "DynamicObject/ClusterBomb", "DynamicObject/Kianan", "DynamicObject/EmptyParticleObject", "DynamicObject/BaseExplosion", "DynamicObject/BlackArrow", "DynamicObject/NPC320Flight", "DynamicObject/NPC330Flight", "DynamicObject/SwordWave", "DynamicObject/IceBallBullet", "DynamicObject/EmptyParticleObject", "DynamicObject/EmptyParticleObject", "DynamicObject/NPC370Stone", "DynamicObject/NPC370SwordWave", "DynamicObject/EmptyParticleObject", "DynamicObject/NPC370FirePillar", "DynamicObject/EmptyParticleObject", "DynamicObject/NPC370EarthBurst", "DynamicObject/EmptyParticleObject", "DynamicObject/EmptyParticleObject", "DynamicObject/EmptyParticleObject"};
    
    [NonSerialized]
    public static int ArrowReach = 50;
    
    [NonSerialized]
    public static int NearRange = 100;
    /// <summary>
    /// Scans ObjectIdTable from index 0 and returns the first position whose value equals objectId,
    /// taking up to 52 comparisons. If two entries hold equal ids, the later one is never returned.
    /// When no entry matches, it throws a System.Exception whose message is
    /// MoleExceptions.INVALID_STATE_EXCEPTION, rather than returning -1.
    /// </summary>
    public static int IndexOfObjectId(int objectId){int index = 0;for(;index < ObjectIdTable.Length;){if(objectId == ObjectIdTable[index]){return index;}index++;}throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);}
    /// <summary>
    /// Example: for ObjectIdEntry02, the scan stops at index 1 (if no earlier entry is equal) and
    /// returns "DynamicObject/Arrow". An unknown id lets the exception from IndexOfObjectId
    /// propagate, and some known ids return string.Empty.
    /// </summary>
    public static string GetObjectPath(int objectId){return ObjectPathTable[IndexOfObjectId(objectId)];}
    
    [NonSerialized]
    public static int ObjectLifetimeLong = 2400;
    
    [NonSerialized]
    public static int ObjectLifetimeMedium = 1000;
    
    [NonSerialized]
    public static int ObjectLifetimeShort = 180;
    
    [NonSerialized]
    public static int ObjectCapacityA = 100;
    
    [NonSerialized]
    public static int ObjectCapacityB = 100;
    
    /// <summary>
    /// Color components run from 0 to 1 in red, green, blue, alpha order, so this is an opaque
    /// color with full red, high green and lower blue.
    /// </summary>
    [NonSerialized]
    public static Color HighlightColor = new Color(1f, 0.941f, 0.427f, 1f);
    
    [NonSerialized]
    public static float StepSizeA = 0.04f;
    
    [NonSerialized]
    public static float StepSizeB = 0.04f;
    
    [NonSerialized]
    public static float StepSizeC = 0.04f;
    
    [NonSerialized]
    public static int DefaultLayer = 1;
    
    [NonSerialized]
    public static float DefaultIntensity = 1f;
    
    [NonSerialized]
    public static float DefaultSpeed = 250f;
    
    [NonSerialized]
    public static float DefaultDuration = 3f;
    
    [NonSerialized]
    public static float DefaultRadius = 0.5f;
    
    /// <summary>
    /// Opaque white, which leaves colors unchanged when they are multiplied by it.
    /// </summary>
    [NonSerialized]
    public static Color TintColorA = new Color(1f, 1f, 1f, 1f);
    
    /// <summary>
    /// Same white as TintColorA but with alpha 0, so it is fully transparent. It can serve as an
    /// end point for fading to TintColorA.
    /// </summary>
    [NonSerialized]
    public static Color TintColorB = new Color(1f, 1f, 1f, (float)0);
    
    [NonSerialized]
    public static float DefaultMultiplier = 2f;
    
    [NonSerialized]
    public static float MaxDistance = 1E+09f;
    
    /// <summary>
    /// Has no initializer, so it starts at 0f until some code assigns it.
    /// </summary>
    [NonSerialized]
    public static float DefaultObjectScale;
    
    [NonSerialized]
    public static int DefaultCount = 1;
    
    [NonSerialized]
    public static float DefaultHeight = 3f;
    
    [NonSerialized]
    public static int DefaultAngle = 80;
    
    [NonSerialized]
    public static int DefaultRange = 2400;
    
    [NonSerialized]
    public static float ThresholdA = 0.25f;
    
    [NonSerialized]
    public static float ThresholdB = 0.12f;
    
    [NonSerialized]
    public static float ThresholdC = 0.3f;
    
    [NonSerialized]
    public static int DefaultDamage = 100;
    
    [NonSerialized]
    public static float DamageFactor = 0.6f;
    
    /// <summary>
    /// Holds the same value as GravityStrengthAlt. The two fields are separate, so changing one
    /// does not change the other.
    /// </summary>
    [NonSerialized]
    public static float GravityStrength = -2000f;
    
    [NonSerialized]
    public static float DragFactor = 0.2f;
    
    [NonSerialized]
    public static float ForceA = (float)250;
    
    [NonSerialized]
    public static float ForceB = (float)500;
    
    [NonSerialized]
    public static float ForceC = (float)200;
    
    [NonSerialized]
    public static float RecoilFactor = 0.6f;
    
    [NonSerialized]
    public static float GravityStrengthAlt = -2000f;
    
    /// <summary>
    /// Cast from the integer 100, so its value is exactly 100f.
    /// </summary>
    [NonSerialized]
    public static float DefaultCooldown = (float)100;
}
