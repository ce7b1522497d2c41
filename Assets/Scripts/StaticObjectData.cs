/*
 * Every member is static, and the values come from field initializers, which run in the order they
 * are written. Two numberings sit side by side. Placement types (1 to 17, plus items from 101 to
 * 114) are what GetPrefabName turns into object names, and the drop fields reuse them. Entity
 * classes are what GetMaxHP, GetRadius and GetSoundID read. Many fields only copy another field,
 * so several names share one value and a test against any of them matches the same objects. Each
 * lookup tests exact values in turn and ends in a default, so an unlisted type gets that default
 * rather than an error.
 */
using System;
using UnityEngine;

/// <summary>
/// The static objects of a level: the placement types the manager builds (containers, goods,
/// barriers, the destination and the items), the entity classes those objects answer, the drops,
/// and the flash, fade, radius and HP values of each kind.
/// </summary>
[Serializable]
public class StaticObjectData
{
    // Placement types.
    [NonSerialized] public static int STATIC_OBJECT_TYPE_ERROR = -1;
    /// <summary>
    /// Placement types run from 1 to 17 with no gaps or repeats, so the checks in GetPrefabName
    /// could come in any order.
    /// </summary>
    [NonSerialized] public static int STATIC_OBJECT_TYPE_CONTAINER_01 = 1;
    [NonSerialized] public static int STATIC_OBJECT_TYPE_CONTAINER_02 = 2;
    [NonSerialized] public static int STATIC_OBJECT_TYPE_CONTAINER_03 = 3;
    [NonSerialized] public static int STATIC_OBJECT_TYPE_CONTAINER_DESK = 4;
    [NonSerialized] public static int STATIC_OBJECT_TYPE_AMMO_01 = 5;
    [NonSerialized] public static int STATIC_OBJECT_TYPE_MONEY_01 = 6;
    [NonSerialized] public static int STATIC_OBJECT_TYPE_MONEY_02 = 7;
    [NonSerialized] public static int STATIC_OBJECT_TYPE_MEDIC_01 = 8;
    [NonSerialized] public static int STATIC_OBJECT_TYPE_MAPITEM_01 = 9;
    [NonSerialized] public static int STATIC_OBJECT_TYPE_BOSSITEM_01 = 10;
    [NonSerialized] public static int STATIC_OBJECT_TYPE_EQUIPMENT_01 = 11;
    [NonSerialized] public static int STATIC_OBJECT_TYPE_EQUIPMENT_02 = 12;
    [NonSerialized] public static int STATIC_OBJECT_TYPE_EQUIPMENT_03 = 13;
    [NonSerialized] public static int STATIC_OBJECT_TYPE_BARRIER = 14;
    [NonSerialized] public static int STATIC_OBJECT_TYPE_BARRIER_INVISIBLE = 15;
    [NonSerialized] public static int STATIC_OBJECT_TYPE_BARRIER_ICEBERG = 16;
    [NonSerialized] public static int STATIC_OBJECT_TYPE_DESTINATION = 17;
    // Item types; each item answers its type as its class.
    [NonSerialized] public static int ITEM_TYPE_CRITICAL = 101;
    [NonSerialized] public static int ITEM_TYPE_COINSDROP = 102;
    [NonSerialized] public static int ITEM_TYPE_REVIVE_PUSH = 103;
    [NonSerialized] public static int ITEM_TYPE_MOVE_SPEED = 104;
    [NonSerialized] public static int ITEM_TYPE_ATTACK_SPEED = 105;
    [NonSerialized] public static int ITEM_TYPE_SWITCH_PLAYER = 106;
    [NonSerialized] public static int ITEM_TYPE_BOMBBARREL = 107;
    [NonSerialized] public static int ITEM_TYPE_UNLIMIT_AMMO = 108;
    [NonSerialized] public static int ITEM_TYPE_LIGHTING = 109;
    [NonSerialized] public static int ITEM_TYPE_NPCHALT = 110;
    [NonSerialized] public static int ITEM_TYPE_BLACKHOLE = 111;
    [NonSerialized] public static int ITEM_TYPE_SHOWER = 112;
    [NonSerialized] public static int ITEM_TYPE_SPEED_RUSH = 113;
    /// <summary>
    /// Item types run from 101 to 114, and GetPrefabName names them Item_01 to Item_14 by their
    /// offset from ITEM_TYPE_CRITICAL.
    /// </summary>
    [NonSerialized] public static int ITEM_TYPE_INFINITE = 114;
    // The ammo good's class: one of the static classes that no NPC answers.
    [NonSerialized] public static int ITEM_TYPE_BULLET_SINGLE = 12;
    // Categories packed into the entity ids.
    [NonSerialized] public static int STATIC_OBJECT_CATEGORY_CONTAINER = 1;
    [NonSerialized] public static int STATIC_OBJECT_CATEGORY_GOOD = 2;
    [NonSerialized] public static int STATIC_OBJECT_CATEGORY_BARRIER = 3;
    [NonSerialized] public static int STATIC_OBJECT_CATEGORY_AREA = 4;
    [NonSerialized] public static int STATIC_OBJECT_CATEGORY_ITEM = 5;
    // Classes of the placed objects.
    [NonSerialized] public static int Barrier01Type = EntityData.BarrierClass;
    [NonSerialized] public static int BarrierInvisibleType = EntityData.ObstacleClass;
    /// <summary>
    /// 18 is a class, not placement type 16, and GetMaxHP gives it 200.
    /// </summary>
    [NonSerialized] public static int BarrierIcebergType = 18;
    /// <summary>
    /// The container classes 24 to 27 are, with 18, the only classes that GetMaxHP gives their own
    /// HP: 30, 45, 80 and 60 in turn.
    /// </summary>
    [NonSerialized] public static int Container01Type = 24;
    [NonSerialized] public static int Container02Type = 25;
    [NonSerialized] public static int Container03Type = 26;
    [NonSerialized] public static int ContainerDeskType = 27;
    [NonSerialized] public static int Destination01Type = 28;
    /// <summary>
    /// Ammo01Type is a class, not a placement type. Passed to GetPrefabName, the same 12 would give
    /// Equipment_02, while GetRadius reads it as 40 and GetSoundID as 0.
    /// </summary>
    [NonSerialized] public static int Ammo01Type = ITEM_TYPE_BULLET_SINGLE;
    /// <summary>
    /// REVIVE_POT copies this 19, so both get radius 40 from the first check in GetRadius.
    /// </summary>
    [NonSerialized] public static int ITEM_TYPE_MEDIC = 19;
    /// <summary>
    /// Static fields start in the order written, so a copy like this has to stay below the field it
    /// reads; moved above it, it would get 0. Being 12, it shares radius 40 and sound 0 with the
    /// ammo good.
    /// </summary>
    [NonSerialized] public static int HP_BOTTLE = Ammo01Type;
    [NonSerialized] public static int ITEM_TYPE_GOLD_COIN = EntityData.ENTITY_ID_GOOD_MONEY;
    /// <summary>
    /// It has the same value as ITEM_TYPE_GOLD_COIN, so GOLD_COIN and LIMIT_GOLD_COIN below are
    /// equal too and both meet the gold coin checks in GetRadius and GetSoundID.
    /// </summary>
    [NonSerialized] public static int ITEM_TYPE_GOLD_COIN_NEW = EntityData.ENTITY_ID_GOOD_MONEY;
    [NonSerialized] public static int GOLD_COIN = ITEM_TYPE_GOLD_COIN;
    [NonSerialized] public static int LIMIT_GOLD_COIN = ITEM_TYPE_GOLD_COIN_NEW;
    /// <summary>
    /// All three equipment classes share one value, so GetRadius gives each of them the same
    /// answer.
    /// </summary>
    [NonSerialized] public static int ITEM_TYPE_EQUIPMENT_01 = EntityData.ENTITY_ID_EQUIPMENT;
    [NonSerialized] public static int ITEM_TYPE_EQUIPMENT_02 = EntityData.ENTITY_ID_EQUIPMENT;
    [NonSerialized] public static int ITEM_TYPE_EQUIPMENT_03 = EntityData.ENTITY_ID_EQUIPMENT;
    [NonSerialized] public static int ITEM_TYPE_BOSS_ITEM_01 = 29;
    /// <summary>
    /// The classes 29 to 34 match no check in GetMaxHP, so each of them gets 9999 from it.
    /// </summary>
    [NonSerialized] public static int AD_DRUG = 30;
    [NonSerialized] public static int BORN_DRUG = 31;
    [NonSerialized] public static int DELAY_DRUG = 32;
    [NonSerialized] public static int INVISIBLE_DRUG = 33;
    [NonSerialized] public static int SLOW_DRUG = 34;
    [NonSerialized] public static int REVIVE_POT = ITEM_TYPE_MEDIC;
    // The goods a player picks up by walking over them: EntityData.GOOD_TYPE_ID stands for them.
    [NonSerialized] public static int[] entityGroupGoods = new int[] { HP_BOTTLE, GOLD_COIN, LIMIT_GOLD_COIN, REVIVE_POT, AD_DRUG, BORN_DRUG, DELAY_DRUG, INVISIBLE_DRUG, SLOW_DRUG };
    /// <summary>
    /// These copy item types, so GetPrefabName(ItemMoveSpeed) gives Item_04, from 104 - 101 + 1.
    /// </summary>
    [NonSerialized] public static int ItemMoveSpeed = ITEM_TYPE_MOVE_SPEED;
    [NonSerialized] public static int ItemRevivePush = ITEM_TYPE_REVIVE_PUSH;
    [NonSerialized] public static int ItemShower = ITEM_TYPE_SHOWER;
    [NonSerialized] public static int ItemSwitchPlayer = ITEM_TYPE_SWITCH_PLAYER;
    [NonSerialized] public static int ItemUnlimitAmmo = ITEM_TYPE_UNLIMIT_AMMO;
    // Effects of a retrieved pickup.
    [NonSerialized] public static int RETRIEVED_GEM = 1;
    /// <summary>
    /// The retrieve effects reuse 1 to 8, the same numbers as placement types, so an int on its own
    /// does not say which table it comes from.
    /// </summary>
    [NonSerialized] public static int RETRIEVED_HEART = 2;
    [NonSerialized] public static int RETRIEVED_EQUIPMENT = 3;
    [NonSerialized] public static int RETRIEVED_UNTREASURED_EQUIPMENT = 4;
    [NonSerialized] public static int RETRIEVED_SPECIAL_ITEM1 = 5;
    [NonSerialized] public static int RETRIEVED_SPECIAL_ITEM2 = 6;
    [NonSerialized] public static int RETRIEVED_SPECIAL_ITEM3 = 7;
    [NonSerialized] public static int RETRIEVED_SPECIAL_ITEM4 = 8;
    // What containers and carriers drop.
    [NonSerialized] public static int Medic = STATIC_OBJECT_TYPE_MEDIC_01;
    /// <summary>
    /// The drop fields hold placement types, so GetPrefabName names them: Ammo and ESW_SMALL_FOAM
    /// give Ammo_01; Coin, ESW_CORAL and ItemDropCommon give Money_01; GunSkinDrop, ESW_HYPER_FOAM
    /// and ItemDropUncommon give Money_02; Medic, ExtraDrop and ItemDropRare give Medic_01.
    /// </summary>
    [NonSerialized] public static int Ammo = STATIC_OBJECT_TYPE_AMMO_01;
    [NonSerialized] public static int Coin = STATIC_OBJECT_TYPE_MONEY_01;
    [NonSerialized] public static int GunSkinDrop = STATIC_OBJECT_TYPE_MONEY_02;
    [NonSerialized] public static int ExtraDrop = STATIC_OBJECT_TYPE_MEDIC_01;
    [NonSerialized] public static int ESW_SMALL_FOAM = STATIC_OBJECT_TYPE_AMMO_01;
    [NonSerialized] public static int ESW_CORAL = STATIC_OBJECT_TYPE_MONEY_01;
    [NonSerialized] public static int ESW_HYPER_FOAM = STATIC_OBJECT_TYPE_MONEY_02;
    [NonSerialized] public static int ItemDropCommon = STATIC_OBJECT_TYPE_MONEY_01;
    [NonSerialized] public static int ItemDropUncommon = STATIC_OBJECT_TYPE_MONEY_02;
    [NonSerialized] public static int ItemDropRare = STATIC_OBJECT_TYPE_MEDIC_01;
    // Equipment kind of a level drop.
    [NonSerialized] public static int Drop = 1;
    /// <summary>
    /// Exit is 17 and BossBox is 3, so GetPrefabName gives Destination_01 and Container_03 for
    /// them.
    /// </summary>
    [NonSerialized] public static int Exit = STATIC_OBJECT_TYPE_DESTINATION;
    [NonSerialized] public static int BossBox = STATIC_OBJECT_TYPE_CONTAINER_03;
    [NonSerialized] public static int fsm = STATIC_OBJECT_TYPE_CONTAINER_01;
    [NonSerialized] public static int fsp = STATIC_OBJECT_TYPE_BARRIER;
    /// <summary>
    /// ftb to ftm copy the item types in a different order and take each of 101 to 112 once; ftf,
    /// for example, is 108, the same as ItemUnlimitAmmo.
    /// </summary>
    [NonSerialized] public static int ftb = ITEM_TYPE_CRITICAL;
    [NonSerialized] public static int ftc = ITEM_TYPE_COINSDROP;
    [NonSerialized] public static int ftd = ITEM_TYPE_MOVE_SPEED;
    [NonSerialized] public static int fte = ITEM_TYPE_ATTACK_SPEED;
    [NonSerialized] public static int ftf = ITEM_TYPE_UNLIMIT_AMMO;
    [NonSerialized] public static int ftg = ITEM_TYPE_LIGHTING;
    [NonSerialized] public static int fth = ITEM_TYPE_SWITCH_PLAYER;
    [NonSerialized] public static int fti = ITEM_TYPE_REVIVE_PUSH;
    [NonSerialized] public static int ftj = ITEM_TYPE_BOMBBARREL;
    [NonSerialized] public static int ftk = ITEM_TYPE_NPCHALT;
    [NonSerialized] public static int ftl = ITEM_TYPE_BLACKHOLE;
    [NonSerialized] public static int ftm = ITEM_TYPE_SHOWER;
    // Flashes and fades.
    [NonSerialized] public static Color ftv = new Color(1f, 0.9f, 0.6f, 1f);
    [NonSerialized] public static float ftw = 0.05f;
    [NonSerialized] public static float ftx = 0.05f;
    [NonSerialized] public static float fty = 0.1f;
    [NonSerialized] public static int ftz = 2;
    /// <summary>
    /// The up, hold and down times of the hit flash add up to 0.2 s, and HitFlashTimes is 1.
    /// </summary>
    [NonSerialized] public static Color HitFlashColor = new Color(1f, 1f, 1f, 1f);
    [NonSerialized] public static float HitFlashUpTime = 0.04f;
    [NonSerialized] public static float HitFlashHoldTime = 0.06f;
    [NonSerialized] public static float HitFlashDownTime = 0.1f;
    [NonSerialized] public static int HitFlashTimes = 1;
    /// <summary>
    /// The fade-out flash's up, hold and down times add up to 0.3 s. With FadeOutFlashTimes at 5,
    /// that makes 1.5 s if each repeat takes the full sum.
    /// </summary>
    [NonSerialized] public static Color FadeOutFlashColor = new Color(0.3f, 0.3f, 0.3f, 1f);
    [NonSerialized] public static float FadeOutFlashUpTime = 0.1f;
    [NonSerialized] public static float FadeOutFlashHoldTime = 0.08f;
    [NonSerialized] public static float FadeOutFlashDownTime = 0.12f;
    [NonSerialized] public static int FadeOutFlashTimes = 5;
    [NonSerialized] public static float FadeOutStartTime = 2f;
    [NonSerialized] public static Color FadeStartColor = new Color(1f, 1f, 1f, 1f);
    [NonSerialized] public static float FadeStartTime = 1.2f;
    [NonSerialized] public static float FadeEndColor = 0.3f;
    [NonSerialized] public static float FadeEndTime = 0.8f;
    [NonSerialized] public static Color ITEM_FADEFLASH_COLOR1 = new Color(0.5f, 0.5f, 0.5f, 1f);
    [NonSerialized] public static float ITEM_FADEFLASH_COLOR2 = 0.15f;
    [NonSerialized] public static float ITEM_FADEFLASH_FREQ1 = 0.1f;
    [NonSerialized] public static float ITEM_FADEFLASH_FREQ2 = 0.15f;
    [NonSerialized] public static Color ITEMBEATK_FLASH_COLOR_1 = new Color(1f, 0.3f, 0.3f, 1f);
    [NonSerialized] public static float ITEMBEATK_FLASH_COLOR_2 = 0.03f;
    [NonSerialized] public static float ITEMBEATK_FLASH_FREQ = 0.05f;
    [NonSerialized] public static float ITEMBEATK_FLASH_FREQ_2 = 0.08f;
    [NonSerialized] public static int ITEMBEATK_FlashTimes = 2;
    // Life of a dropped good.
    [NonSerialized] public static float GOOD_ITEM_LIFE_TIME = 12f;
    [NonSerialized] public static float GOOD_ITEM_FADE_TIME = 3f;
    [NonSerialized] public static int GOOD_ITEM_FADEOUT_FLASH_TIMES = 6;
    [NonSerialized] public static float CollisionMargin = 5f;
    [NonSerialized] public static float DropScatterRadius = 40f;
    [NonSerialized] public static float HP_MEDIC = 0.25f;
    [NonSerialized] public static float Ammo01Ratio = 0.2f;
    [NonSerialized] public static string STATIC_OBJECT_MAIN_NAME = "StaticObject/StaticObjectMain";
    [NonSerialized] public static string STATIC_OBJECT_ITEM_NAME = "StaticObject/StaticObjectItem";
    // Random containers and their chances.
    [NonSerialized] public static int[] RANDOM_GENERATE_LIST = new int[] { STATIC_OBJECT_TYPE_CONTAINER_01, STATIC_OBJECT_TYPE_CONTAINER_02, STATIC_OBJECT_TYPE_CONTAINER_03 };
    /// <summary>
    /// The three chances add up to 1 (0.5 + 0.3 + 0.2), one for each container in
    /// RANDOM_GENERATE_LIST, listed in the same order.
    /// </summary>
    [NonSerialized] public static float[] RANDOM_GENERATE_POSSIBILITIES = new float[] { 0.5f, 0.3f, 0.2f };
    // Static objects belong to no side.
    [NonSerialized] public static int CampNeutral = 3;

    // Name of the object under the static object view, e.g. "Container_01".
    public static string GetPrefabName(int type)
    {
        // Each placement type has its own name; STATIC_OBJECT_TYPE_MONEY_02 (7), for example,
        // gives Money_02.
        if (type == STATIC_OBJECT_TYPE_CONTAINER_01) return "Container_01";
        if (type == STATIC_OBJECT_TYPE_CONTAINER_02) return "Container_02";
        if (type == STATIC_OBJECT_TYPE_CONTAINER_03) return "Container_03";
        if (type == STATIC_OBJECT_TYPE_CONTAINER_DESK) return "Container_Desk";
        if (type == STATIC_OBJECT_TYPE_AMMO_01) return "Ammo_01";
        if (type == STATIC_OBJECT_TYPE_MONEY_01) return "Money_01";
        if (type == STATIC_OBJECT_TYPE_MONEY_02) return "Money_02";
        if (type == STATIC_OBJECT_TYPE_MEDIC_01) return "Medic_01";
        if (type == STATIC_OBJECT_TYPE_MAPITEM_01) return "MapItem_01";
        if (type == STATIC_OBJECT_TYPE_BOSSITEM_01) return "BossItem_01";
        if (type == STATIC_OBJECT_TYPE_EQUIPMENT_01) return "Equipment_01";
        if (type == STATIC_OBJECT_TYPE_EQUIPMENT_02) return "Equipment_02";
        if (type == STATIC_OBJECT_TYPE_EQUIPMENT_03) return "Equipment_03";
        if (type == STATIC_OBJECT_TYPE_BARRIER) return "Barrier_01";
        if (type == STATIC_OBJECT_TYPE_BARRIER_INVISIBLE) return "Barrier_Invisible";
        if (type == STATIC_OBJECT_TYPE_BARRIER_ICEBERG) return "Barrier_Iceberg";
        if (type == STATIC_OBJECT_TYPE_DESTINATION) return "Destination_01";
        // Every other value is read as an item type: ITEM_TYPE_CRITICAL (101) gives Item_01 and
        // ITEM_TYPE_INFINITE (114) gives Item_14. Values outside 101 to 199 still produce a name,
        // such as Item_-101 for STATIC_OBJECT_TYPE_ERROR (-1), and 200 or more gives three digits.
        return "Item_" + (type - ITEM_TYPE_CRITICAL + 1).ToString("00");
    }

    /// <summary>
    /// Ignores typeId and returns CampNeutral (3) for every type.
    /// </summary>
    public static int GetCamp(int typeId)
    {
        return CampNeutral;
    }

    /// <summary>
    /// Only the four container classes and the iceberg barrier get their own HP; 26, for example,
    /// gives 80, and any other class gives 9999.
    /// </summary>
    public static float GetMaxHP(int typeId)
    {
        if (typeId == Container01Type) return 30f;
        if (typeId == Container02Type) return 45f;
        if (typeId == Container03Type) return 80f;
        if (typeId == ContainerDeskType) return 60f;
        if (typeId == BarrierIcebergType) return 200f;
        return 9999f;
    }

    // Reach of an object: goods are picked up, items touched, barriers and containers block.
    public static int GetRadius(int typeId)
    {
        // The exact checks come before the range test, so a listed class keeps its own radius
        // whatever its value; 12 always gives 40.
        if (typeId == Ammo01Type || typeId == ITEM_TYPE_MEDIC || typeId == ITEM_TYPE_GOLD_COIN) return 40;
        if (typeId == ITEM_TYPE_EQUIPMENT_01) return 50;
        // A class of 101 or more that matched none of the checks above gets 60.
        if (typeId >= ITEM_TYPE_CRITICAL) return 60;
        if (typeId == Barrier01Type || typeId == BarrierIcebergType) return 55;
        // Anything left gets 45; this is where the container classes land when no earlier check
        // equals them.
        return 45;
    }

    public static int GetSoundID(int typeId)
    {
        // The first match wins; 12, and so HP_BOTTLE, gives 0, and any class not listed gives 3.
        if (typeId == Ammo01Type) return 0;
        if (typeId == ITEM_TYPE_GOLD_COIN) return 1;
        if (typeId == ITEM_TYPE_MEDIC) return 2;
        return 3;
    }

    // Coins of a money pickup, growing with the level id; the newer table pays more.
    public static float getMoneyAmountOfMoneyItem(int levelId)
    {
        // levelId / 5 is integer division done before the float result, so the remainder is
        // dropped: level 23 gives 10 + 4 = 14, levels 0 to 4 all give 10, and -7 gives 9 because
        // the division truncates toward zero.
        return 10 + levelId / 5;
    }

    public static float getMoneyAmountOfMoneyItemNew(int levelId)
    {
        // The same pattern with base 15 and step 4: level 23 gives 15 + 5 = 20, and every fourth
        // level adds one coin.
        return 15 + levelId / 4;
    }
}
