/*
 * Holds audio resource path strings as static tables, and builds the role-dependent ones at run
 * time. The fixed data comes in several forms. Music paths and names sit in two parallel arrays
 * indexed 0 to 14. Weapon, buff, pet, enemy and item sounds are single fields, plus a table of
 * weapon fire sounds read by position. The ClipGroup Paths arrays and the upper part of
 * AllSoundPaths start with null entries. RefreshSoundPathsFor fills them by putting a folder,
 * built from a role id and AudioGeneralLogicV2.GetCvIndex, in front of short file names such as
 * "009". Because every member is static, callers must refresh before reading those arrays, and the
 * last refresh decides what every reader sees.
 */
using ConstantVar;


[System.Serializable]
public class AudioData {

  /// <summary>
  /// Neither field has an initializer, so both hold 0 until something assigns them.
  /// </summary>
  public static int ReservedIdA;
  public static int ReservedIdB;

  /// <summary>
  /// Equals the last index of BgmPaths and BgmNames, which hold 15 entries each (slots 0 to 14).
  /// Adding a track means growing both arrays and raising this value together; otherwise an index
  /// up to this value can fall outside the arrays.
  /// </summary>
  public static int MaxBgmIndex = 14;

  /// <summary>
  /// Each BgmIndexN equals N and picks slot N of BgmPaths and BgmNames. For example, BgmIndex2 = 2
  /// gives "Audio/Music/BGM_1" and "BGM_1", because slot 0 is empty and slot 1 holds
  /// BGM_SHOPSATION.
  /// </summary>
  public static int BgmIndex1 = 1;
  public static int BgmIndex2 = 2;
  public static int BgmIndex3 = 3;
  public static int BgmIndex4 = 4;
  public static int BgmIndex5 = 5;
  public static int BgmIndex6 = 6;
  public static int BgmIndex7 = 7;
  public static int BgmIndex8 = 8;
  public static int BgmIndex9 = 9;
  public static int BgmIndex10 = 10;
  public static int BgmIndex11 = 11;
  public static int BgmIndex12 = 12;
  public static int BgmIndex13 = 13;

  /// <summary>
  /// Same value as MaxBgmIndex, so the default is the last slot, "BGM_TIGER". Slot 14 has no
  /// BgmIndexN of its own, since those stop at 13.
  /// </summary>
  public static int DefaultBgmIndex = 14;

  //---------------------------------------------------------------------------------------------------------------------

  public static string[] BgmPaths = new string[] {
      string.Empty,
      "Audio/Music/BGM_SHOPSATION",

      "Audio/Music/BGM_1",
      "Audio/Music/BGM_1_BANG",
      "Audio/Music/BGM_2",
      "Audio/Music/BGM_3",
      "Audio/Music/BGM_4",
      "Audio/Music/BGM_5",

      "Audio/Music/BGM_SONG_1",
      "Audio/Music/BGM_SONG_2",
      "Audio/Music/BGM_SONG_3",
      "Audio/Music/BGM_LIGHTING",
      "Audio/Music/BGM_MAGAZINE",
      "Audio/Music/BGM_BLACKSPACE",
      "Audio/Music/BGM_TIGER",

      };

  /// <summary>
  /// Parallel to BgmPaths: slot i here is the last path segment of slot i there. Slot 0 is empty in
  /// both, so a lookup with index 0 yields an empty string rather than a track. Reordering or
  /// inserting in one array without the other breaks the pairing.
  /// </summary>
  public static string[] BgmNames = new string[] {
      string.Empty,
            "BGM_SHOPSATION",

      "BGM_1",
      "BGM_1_BANG",
      "BGM_2",
      "BGM_3",
      "BGM_4",
      "BGM_5",

      "BGM_SONG_1",
      "BGM_SONG_2",
      "BGM_SONG_3",
      "BGM_LIGHTING",
      "BGM_MAGAZINE",
      "BGM_BLACKSPACE",
      "BGM_TIGER",

      };

  //---------------------------------------------------------------------------------------------------------------------

  public static float DefaultVolume = 0.2f;

  /// <summary>
  /// Fixed paths read directly through their fields rather than by index. Unlike the tables above
  /// and below, they need no refresh and are valid from class load.
  /// </summary>
  public static string WeaponReadySound = "Audio/Sound/Player/Weapons/WeaponReady";//player weapon
  public static string FireEmptySound = "Audio/Sound/Player/Weapons/FireEmpty";//player weapon

  public static string SniperUpSound = "Audio/Sound/Player/Weapons/SniperUp";//player weapon
  public static string SniperAimedSound = "Audio/Sound/Player/Weapons/SniperAimed";//player weapon
  public static string RpgExplodeSound = "Audio/Sound/Player/Weapons/RPGExplode";//player weapon
  public static string FreezeExplodeSound = "Audio/Sound/Player/Weapons/FreezeExplode";//player weapon

  /// <summary>
  /// The idle loop and the rev are separate files, so a caller switching between the two states has
  /// to pick the field for each.
  /// </summary>
  public static string ChainsawIdleLoopSound = "Audio/Sound/Player/Weapons/ChainsawIdleLoop";//player weapon
  public static string ChainsawRevSound = "Audio/Sound/Player/Weapons/ChainsawRev";//player weapon

  public static string StickHit2Sound = "Audio/Sound/Player/Weapons/StickHit2";//player weapon
  public static string BladeHit2Sound = "Audio/Sound/Player/Weapons/BladeHit2";//player weapon
  public static string NearWeaponWaveSound = "Audio/Sound/Player/Weapons/NearWeaponWave";//player weapon

  public static string ThrowAbandonSound = "Audio/Sound/Player/Weapons/ThrowAbandon";//player weapon
  public static string ThrowAExplodeSound = "Audio/Sound/Player/Weapons/ThrowAExplode";//player weapon
  public static string ThrowDExplodeSound = "Audio/Sound/Player/Weapons/ThrowDExplode";//player weapon
  public static string ThrowALoopSound = "Audio/Sound/Player/Weapons/ThrowALoop";//player weapon
  public static string ThrowBLoopSound = "Audio/Sound/Player/Weapons/ThrowBLoop";//player weapon

  /// <summary>
  /// This path sits under WeaponEffect rather than Player/Weapons, so the folder of a sound does
  /// not always follow its group.
  /// </summary>
  public static string BottleBreakSound = "Audio/Sound/WeaponEffect/BottleBreak";

  public static string FullyChargedSound = "Audio/Sound/WeaponEffect/FullyCharged";

  /// <summary>
  /// Read the same way as the other fields despite the different naming style; callers refer to it
  /// by this exact name.
  /// </summary>
  public static string WEAPON_THUNDER_EXPLOSION = "Audio/Sound/WeaponEffect/ThunderExplosion";

  /// <summary>
  /// Both black hole sounds live under Player/Weapons next to the other player weapon files.
  /// </summary>
  public static string BlackHoleSound = "Audio/Sound/Player/Weapons/BlackHole";//player weapon
  public static string BlackHoleExplodeSound = "Audio/Sound/Player/Weapons/BlackHoleExplode";//player weapon

  public static string WingmanFireSound = "Audio/Sound/Player/Weapons/WingmanFire";//player weapon
  public static string AutoMissleExplodeSound = "Audio/Sound/Player/Weapons/AutoMissleExplode";//player weapon

  public static string ShotgunCritSound = "Audio/Sound/Player/Weapons/ShotgunCrit";//player weapon
  /// <summary>
  /// The file name itself ends in "Sound", so the path is not the field name with the suffix
  /// removed as it is for most neighbours.
  /// </summary>
  public static string DeBlackFireSound = "Audio/Sound/Player/Weapons/DeBlackFireSound";//player weapon

  //---------------------------------------------------------------------------------------------------------------------

  public static string[] WeaponFireSounds = new string[] { 
  
    "Audio/Sound/Player/Weapons/StickHit1",
      "Audio/Sound/Player/Weapons/PistolFire","Audio/Sound/Player/Weapons/PistolFire","Audio/Sound/Player/Weapons/PistolFire","Audio/Sound/Player/Weapons/PistolFire",
      "Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire",
      "Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/BladeHit1",
      "Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/AutogunFire",
      "Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/SniperFire",
      "Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire",
      
      "Audio/Sound/Player/Weapons/PistolFire","Audio/Sound/Player/Weapons/PistolFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire",
      "Audio/Sound/Player/Weapons/StickHit1","Audio/Sound/Player/Weapons/StickHit1","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire",
      "Audio/Sound/Player/Weapons/PistolFire","Audio/Sound/Player/Weapons/PistolFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire",
      "Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/SprayFire","Audio/Sound/Player/Weapons/SprayFire",

      "Audio/Sound/Player/Weapons/MagnumFire","Audio/Sound/Player/Weapons/MagnumFire","Audio/Sound/Player/Weapons/MagnumFire","Audio/Sound/Player/Weapons/ChainsawLoop","Audio/Sound/Player/Weapons/ChainsawLoop","Audio/Sound/Player/Weapons/ChainsawLoop","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ThrowFire",
      "Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/MagnumFire",
      "Audio/Sound/Player/Weapons/MagnumFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/SniperFire",
      "Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/SniperFire",
      "Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire",
      "Audio/Sound/Player/Weapons/SprayFire","Audio/Sound/Player/Weapons/SprayFire","Audio/Sound/Player/Weapons/SprayFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/PistolFire","Audio/Sound/Player/Weapons/PistolFire",
      "Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/PistolFire","Audio/Sound/Player/Weapons/PistolFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/RPGFire",
      
      "Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/MagnumFire","Audio/Sound/Player/Weapons/MagnumFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ChainsawLoop","Audio/Sound/Player/Weapons/ChainsawLoop","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/StickHit1","Audio/Sound/Player/Weapons/StickHit1",
      "Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/MagnumFire","Audio/Sound/Player/Weapons/MagnumFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/MinigunFire","Audio/Sound/Player/Weapons/MinigunFire",

      "Audio/Sound/Player/Weapons/MagnumFire","Audio/Sound/Player/Weapons/MagnumFire","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/PistolFire","Audio/Sound/Player/Weapons/PistolFire",
      "Audio/Sound/Player/Weapons/PistolFire","Audio/Sound/Player/Weapons/MagnumFire","Audio/Sound/Player/Weapons/MagnumFire","Audio/Sound/Player/Weapons/MagnumFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/RPGFire",
      "Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ChainsawLoop","Audio/Sound/Player/Weapons/ChainsawLoop","Audio/Sound/Player/Weapons/ChainsawLoop",
      "Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/BladeHit1",
      "Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/ThrowFire",
      "Audio/Sound/Player/Weapons/StickHit1","Audio/Sound/Player/Weapons/Flame","Audio/Sound/Player/Weapons/Flame","Audio/Sound/Player/Weapons/Flame","Audio/Sound/Player/Weapons/RPGFire","Audio/Sound/Player/Weapons/RPGFire",
      "Audio/Sound/Player/Weapons/SprayFire","Audio/Sound/Player/Weapons/SprayFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/SprayFire","Audio/Sound/Player/Weapons/SprayFire",
      "Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/BladeHit2","Audio/Sound/Player/Weapons/BladeHit2","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/Flame","Audio/Sound/Player/Weapons/Flame","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ShotgunFire","Audio/Sound/Player/Weapons/ShotgunFire",
      "Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/BladeHit1","Audio/Sound/Player/Weapons/BladeHit1",
      "Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire","Audio/Sound/Player/Weapons/ThrowFire",
      "Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/SniperFire","Audio/Sound/Player/Weapons/SprayFire","Audio/Sound/Player/Weapons/SprayFire","Audio/Sound/Player/Weapons/AutogunFire","Audio/Sound/Player/Weapons/AutogunFire"

  };

  //---------------------------------------------------------------------------------------------------------------------

  public static string ReviveEffectSound = "Audio/Sound/Player/Characters/ReviveEffect";//playerbuff
  /// <summary>
  /// The buff sounds live under Player/Characters, while the pet sounds below live under
  /// WeaponEffect.
  /// </summary>
  public static string UntouchEffectSound = "Audio/Sound/Player/Characters/UntouchEffect";//playerbuff
  public static string MtEffectSound = "Audio/Sound/Player/Characters/MTEffect";//playerbuff

  /// <summary>
  /// These pet sounds share the WeaponEffect folder with BottleBreakSound and FullyChargedSound
  /// above.
  /// </summary>
  public static string DebuffSound = "Audio/Sound/WeaponEffect/Debuff";//pet
  public static string ElectShootSound = "Audio/Sound/WeaponEffect/ElectShoot";//pet
  public static string SheepSound = "Audio/Sound/WeaponEffect/Sheep";//pet
  public static string SummonSound = "Audio/Sound/WeaponEffect/Summon";//pet
  public static string LightningShieldSound = "Audio/Sound/WeaponEffect/LightningShield";//pet
  public static string MagicBoomSound = "Audio/Sound/WeaponEffect/Magicboom";//pet

  /// <summary>
  /// Two more buff paths under Player/Characters, separate from the three above only by the pet
  /// block between them.
  /// </summary>
  public static string ChaosEffectSound = "Audio/Sound/Player/Characters/ChaosEffect";//playerbuff
  public static string HaltEffectSound = "Audio/Sound/Player/Characters/HaltEffect";//playerbuff

  //---------------------------------------------------------------------------------------------------------------------

  public static string NpcBombExplodeSound = "Audio/Sound/NPC/NPCBombExplode";//enemy
  /// <summary>
  /// NPC sounds are split between the NPC and NPCEffect folders; the field name is the only guide
  /// to which folder a file is in.
  /// </summary>
  public static string NpcThrowExplodeSound = "Audio/Sound/NPC/NPCThrowExplode";//enemy
  public static string NpcThrowSound = "Audio/Sound/NPC/NPCThrow";//enemy
  public static string NpcDieSound = "Audio/Sound/NPC/NPCDie";//enemy
  /// <summary>
  /// Holds the same string as RpgExplodeSound but is its own field. Reassigning one at run time
  /// does not change the other.
  /// </summary>
  public static string RpgExplodeSoundAlias = "Audio/Sound/Player/Weapons/RPGExplode";//enemy

  /// <summary>
  /// Paths under Audio/Sound/NPC without a subfolder, like the NPC lines just above.
  /// </summary>
  public static string NpcBornSound = "Audio/Sound/NPC/NPCBorn";//enemy
  public static string NpcBiteSound = "Audio/Sound/NPC/NPCBite";//enemy
  public static string ArrowShotSound = "Audio/Sound/NPC/ArrowShot";//enemy
  public static string BowDrawSound = "Audio/Sound/NPC/BowDraw";//enemy
  public static string SwordWaveSound = "Audio/Sound/NPC/SwordWave";//enemy

  /// <summary>
  /// These five come from NPCEffect rather than NPC.
  /// </summary>
  public static string MagicSound = "Audio/Sound/NPCEffect/MagicSound";//enemy
  public static string ChainSound = "Audio/Sound/NPCEffect/Chain";//enemy
  public static string MotoLoopSound = "Audio/Sound/NPCEffect/MotoLoop";//enemy
  public static string MotoAccelerateSound = "Audio/Sound/NPCEffect/MotoAccelerate";//enemy
  public static string SplashSound = "Audio/Sound/NPCEffect/Splash";//enemy

  /// <summary>
  /// The fly NPC sounds are kept under NPC together with the other spawn and death sounds.
  /// </summary>
  public static string FlyNpcBornSound = "Audio/Sound/NPC/FlyNPCBorn";//enemy
  public static string FlyNpcDieSound = "Audio/Sound/NPC/FlyNPCDie";//enemy
  public static string FlyNpcEngineSound = "Audio/Sound/NPC/FlyNPCEngine";//enemy

  /// <summary>
  /// Points into Player/Weapons, so the enemy group plays the same RPGFire file as the RPGFire
  /// entries of WeaponFireSounds.
  /// </summary>
  public static string RpgFireSound = "Audio/Sound/Player/Weapons/RPGFire";//enemy

  /// <summary>
  /// Four fly sword sounds, all under NPCEffect.
  /// </summary>
  public static string FlySwordNearAttackSound = "Audio/Sound/NPCEffect/FlySwordNearAttack";//enemy
  public static string FlySwordFarAttackSound = "Audio/Sound/NPCEffect/FlySwordFarAttack";//enemy
  public static string FlySwordFarAttackElectSound = "Audio/Sound/NPCEffect/FlySwordFarAttackElect";//enemy
  public static string FlySwordPrepareAttackSound = "Audio/Sound/NPCEffect/FlySwordPrepareAttack";//enemy

  /// <summary>
  /// The electric and boss sounds are all under NPCEffect.
  /// </summary>
  public static string ElectGeneralSound = "Audio/Sound/NPCEffect/ElectGeneral";//enemy
  public static string BossElectShootSound = "Audio/Sound/NPCEffect/BossElectShoot";//enemy
  public static string BossElectSwirlSound = "Audio/Sound/NPCEffect/BossElectSwirl";//enemy
  public static string ElectThunderSound = "Audio/Sound/NPCEffect/ElectThunder";//enemy

  public static string BossGhostSound = "Audio/Sound/NPCEffect/BossGhost";//enemy
  public static string BossGhostChangeSound = "Audio/Sound/NPCEffect/BossGhostChange";//enemy
  public static string BossSummonSound = "Audio/Sound/NPCEffect/BossSummon";//enemy
  public static string BossSealSound = "Audio/Sound/NPCEffect/BossSeal";//enemy

  /// <summary>
  /// The NPC300 sounds are plain files in NPC, not in a subfolder as the NPC370 ones are.
  /// </summary>
  public static string Npc300BornSound = "Audio/Sound/NPC/NPC300Born";//enemy
  public static string Npc300NearAttackSound = "Audio/Sound/NPC/NPC300NearAttack";//enemy
  public static string Npc300FireAttackBeginSound = "Audio/Sound/NPC/NPC300FireAttackBegin";//enemy
  /// <summary>
  /// Same string as RpgFireSound, kept as a separate field.
  /// </summary>
  public static string RpgFireAltSound = "Audio/Sound/Player/Weapons/RPGFire";//enemy
  public static string Npc300LaserAttackSound = "Audio/Sound/NPC/NPC300LaserAttack";//enemy

  public static string Npc300SpearAttackBeginSound = "Audio/Sound/NPC/NPC300SpearAttackBegin";//enemy
  public static string Npc300SpearAttackSound = "Audio/Sound/NPC/NPC300SpearAttack";//enemy
  /// <summary>
  /// The shield hit sound sits in the same NPC folder as the other NPC300 files.
  /// </summary>
  public static string Npc300ShieldBeHitSound = "Audio/Sound/NPC/NPC300ShieldBeHit";//enemy
  /// <summary>
  /// Same string as FlyNpcDieSound, kept as a separate field.
  /// </summary>
  public static string FlyNpcDieAltSound = "Audio/Sound/NPC/FlyNPCDie";//enemy

  /// <summary>
  /// The NPC370 sounds sit in their own NPC/NPC370 subfolder, unlike the other NPC paths.
  /// </summary>
  public static string Npc370FoxClawSound = "Audio/Sound/NPC/NPC370/NPC370FoxClaw";//enemy
  public static string Npc370FoxEarthRoarSound = "Audio/Sound/NPC/NPC370/NPC370FoxEarthRoar";//enemy
  public static string Npc370FoxEarthSingleSound = "Audio/Sound/NPC/NPC370/NPC370FoxEarthSingle";//enemy
  public static string Npc370FoxFireBallBeginSound = "Audio/Sound/NPC/NPC370/NPC370FoxFireBallBegin";//enemy
  public static string Npc370FoxFireBallExplodeSound = "Audio/Sound/NPC/NPC370/NPC370FoxFireBallExplode";//enemy
  public static string Npc370FoxFireShockExplodeSound = "Audio/Sound/NPC/NPC370/NPC370FoxFireShockExplode";//enemy
  public static string Npc370FoxFireShockStartSound = "Audio/Sound/NPC/NPC370/NPC370FoxFireShockStart";//enemy
  public static string Npc370FoxRoarSound = "Audio/Sound/NPC/NPC370/NPC370FoxRoar";//enemy
  public static string Npc370FoxStoneExplodeSound = "Audio/Sound/NPC/NPC370/NPC370FoxStoneExplode";//enemy
  public static string Npc370FoxStoneGroundSound = "Audio/Sound/NPC/NPC370/NPC370FoxStoneGround";//enemy
  public static string Npc370FoxStoneHeartSound = "Audio/Sound/NPC/NPC370/NPC370FoxStoneHeart";//enemy
  public static string Npc370GirlClawSound = "Audio/Sound/NPC/NPC370/NPC370GirlClaw";//enemy
  public static string Npc370GirlSealSound = "Audio/Sound/NPC/NPC370/NPC370GirlSeal";//enemy
  public static string Npc370GirlSealBeginSound = "Audio/Sound/NPC/NPC370/NPC370GirlSealBegin";//enemy
  public static string Npc370GirlStrikeSound = "Audio/Sound/NPC/NPC370/NPC370GirlStrike";//enemy
  public static string Npc370GirlStrikeBlockSound = "Audio/Sound/NPC/NPC370/NPC370GirlStrikeBlock";//enemy
  public static string Npc370FoxFlameExhaleSound = "Audio/Sound/NPC/NPC370/NPC370FoxFlameExhale";//enemy
  public static string Npc370FoxFlameInhaleSound = "Audio/Sound/NPC/NPC370/NPC370FoxFlameInhale";//enemy
  public static string Npc370FoxRoarLightSound = "Audio/Sound/NPC/NPC370/NPC370FoxRoarLight";//enemy
  public static string Npc370GirlStrikeFlashSound = "Audio/Sound/NPC/NPC370/NPC370GirlStrikeFlash";//enemy

  /// <summary>
  /// Like the NPC300 files, these sit directly in NPC.
  /// </summary>
  public static string Npc320FlightLaughSound = "Audio/Sound/NPC/NPC320FlightLaugh";//enemy
  public static string Npc340LaserSound = "Audio/Sound/NPC/NPC340Laser";//enemy

  //---------------------------------------------------------------------------------------------------------------------

  public static string ItemExplodeSound = "Audio/Sound/Item/ItemExplode";//item
  /// <summary>
  /// Same string as ItemExplodeSound, kept as a separate field.
  /// </summary>
  public static string ItemExplodeAltSound = "Audio/Sound/Item/ItemExplode";//item

  /// <summary>
  /// Read by position. Slots 2 and 10 give Ammo, slot 4 gives Medic, and slots 3, 9 and 11 to 14
  /// give Money. Slots 0, 1 and 5 to 8 are empty strings, so a caller must treat an empty result as
  /// no sound. The table has 15 entries, so index 15 or more is out of range.
  /// </summary>
  public static string[] ItemSounds = new string[] { 
      string.Empty, 
      string.Empty, 
      "Audio/Sound/Item/Ammo", 
      "Audio/Sound/Item/Money", 
      "Audio/Sound/Item/Medic", 
      string.Empty, 
      string.Empty, 
      string.Empty, 
      string.Empty,   
      "Audio/Sound/Item/Money",   
      "Audio/Sound/Item/Ammo",   
      "Audio/Sound/Item/Money",   
      "Audio/Sound/Item/Money",   
      "Audio/Sound/Item/Money",   
      "Audio/Sound/Item/Money",   
  
  };

  //---------------------------------------------------------------------------------------------------------------------

  public static int ClipGroup1Count = 1;

  /// <summary>
  /// Starts as one null entry and is filled by RefreshSoundPathsFor with one full path per name in
  /// ClipGroup1Files. Its length matches ClipGroup1Count.
  /// </summary>
  public static string[] ClipGroup1Paths = new string[1];
  /// <summary>
  /// Short file names with no folder. The folder is put in front at refresh time, so the same names
  /// resolve to different files for different roles. Each Files array must be no longer than its
  /// Paths array, because the refresh loop writes Paths[i] for every i of Files.
  /// </summary>
  private static string[] ClipGroup1Files = new string[1] { "001", };

  //---------------------------------------------------------------------------------------------------------------------

  public static int ClipGroup2Count = 3;

  /// <summary>
  /// The duration and delay are stored next to the group's paths for whatever plays them; this
  /// class only stores them and never reads them.
  /// </summary>
  public static float ClipGroup2Duration = 2f;
  public static float ClipGroup2Delay = 0.4f;

  /// <summary>
  /// Three slots, one per name in ClipGroup2Files. For example, with folder F, slot 0 becomes F
  /// followed by "009" after a refresh.
  /// </summary>
  public static string[] ClipGroup2Paths = new string[3];
  static string[] ClipGroup2Files = new string[3] { "009", "010", "011" };

  /// <summary>
  /// The Count fields are set by hand and not taken from the array length, so a change to a Files
  /// array needs the Count and the Paths size updated with it.
  /// </summary>
  public static int ClipGroup3Count = 3;

  public static float ClipGroup3Duration = 3f;
  public static float ClipGroup3Delay = 0.7f;

  /// <summary>
  /// Null until the refresh; then it holds folder plus "012", "013" and "014" in slots 0 to 2.
  /// </summary>
  public static string[] ClipGroup3Paths = new string[3];
  static string[] ClipGroup3Files = new string[3] { "012", "013", "014" };

  //---------------------------------------------------------------------------------------------------------------------

  public static int ClipGroup4Count = 4;

  /// <summary>
  /// This group has a duration but no delay field, unlike groups 2 and 3.
  /// </summary>
  public static float ClipGroup4Duration = 2f;

  /// <summary>
  /// Four slots, matching ClipGroup4Count and the four names below.
  /// </summary>
  public static string[] ClipGroup4Paths = new string[4];
  static string[] ClipGroup4Files = new string[4] { "022", "023", "024", "025" };

  //--------------------------------------------------------------------------------------------------------------------- 

  public static int ClipGroup5Count = 4;

  /// <summary>
  /// Shortest duration of the groups that have one.
  /// </summary>
  public static float ClipGroup5Duration = 1f;

  public static string[] ClipGroup5Paths = new string[4];
  /// <summary>
  /// The names skip "018", which is in ClipGroup6Files instead, so the numbering is split across
  /// groups 5 and 6.
  /// </summary>
  static string[] ClipGroup5Files = new string[4] { "015", "016", "017", "019" };

  public static int ClipGroup6Count = 3;

  /// <summary>
  /// Written as 1.5f, half a unit more than group 5.
  /// </summary>
  public static float ClipGroup6Duration = 1.5f;

  public static string[] ClipGroup6Paths = new string[3];
  static string[] ClipGroup6Files = new string[3] { "018", "020", "021" };

  //---------------------------------------------------------------------------------------------------------------------

  public static int ClipGroup7Count = 1;
  /// <summary>
  /// Groups 7 and 8 carry only a count and paths, with no duration or delay.
  /// </summary>
  public static string[] ClipGroup7Paths = new string[1];
  static string[] ClipGroup7Files = new string[1] { "035" };

  public static int ClipGroup8Count = 3;
  public static string[] ClipGroup8Paths = new string[3];
  /// <summary>
  /// Follows group 7's "035" with the names just below it, "032" to "034".
  /// </summary>
  static string[] ClipGroup8Files = new string[3] { "032", "033", "034" };

  //---------------------------------------------------------------------------------------------------------------------

  public static int ClipGroup9Count = 1;

  /// <summary>
  /// Written as the int literal 5, which C# converts to 5f for the float field.
  /// </summary>
  public static float ClipGroup9Duration = 5;
  public static string[] ClipGroup9Paths = new string[1];
  static string[] ClipGroup9Files = new string[1] { "026" };

  public static int ClipGroup10Count = 1;

  /// <summary>
  /// Same duration as group 9, with its own single file "027".
  /// </summary>
  public static float ClipGroup10Duration = 5;
  public static string[] ClipGroup10Paths = new string[1];
  static string[] ClipGroup10Files = new string[1] { "027" };

  public static int ClipGroup11Count = 2;

  /// <summary>
  /// The only group in this block with two files, so its Paths array has two slots.
  /// </summary>
  public static float ClipGroup11Duration = 5;
  public static string[] ClipGroup11Paths = new string[2];
  static string[] ClipGroup11Files = new string[2] { "028", "029" };

  public static int ClipGroup12Count = 1;

  public static float ClipGroup12Duration = 5;
  /// <summary>
  /// Groups 12 and 13 share the same duration and delay and differ only in their file.
  /// </summary>
  public static float ClipGroup12Delay = 0.3f;
  public static string[] ClipGroup12Paths = new string[1];
  static string[] ClipGroup12Files = new string[1] { "030" };

  public static int ClipGroup13Count = 1;

  public static float ClipGroup13Duration = 5;
  /// <summary>
  /// Matches ClipGroup12Delay.
  /// </summary>
  public static float ClipGroup13Delay = 0.3f;
  public static string[] ClipGroup13Paths = new string[1];
  static string[] ClipGroup13Files = new string[1] { "031" };

  //---------------------------------------------------------------------------------------------------------------------

  public static int TotalClipCount = 29;

  /// <summary>
  /// SoundIndexN equals N and picks slot N of AllSoundPaths. For example, SoundIndex10 reads
  /// "Audio/Sound/Level/WinMusic" once refreshed. Slot 0 has no named index here.
  /// </summary>
  public static int SoundIndex1 = 1;
  public static int SoundIndex2 = 2;
  public static int SoundIndex3 = 3;
  public static int SoundIndex4 = 4;
  public static int SoundIndex5 = 5;
  public static int SoundIndex6 = 6;
  public static int SoundIndex7 = 7;
  public static int SoundIndex8 = 8;
  public static int SoundIndex9 = 9;

  /// <summary>
  /// Slots 10 to 15 are still fixed paths that the refresh copies through unchanged.
  /// </summary>
  public static int SoundIndex10 = 10;
  public static int SoundIndex11 = 11;
  public static int SoundIndex12 = 12;
  public static int SoundIndex13 = 13;
  public static int SoundIndex14 = 14;
  public static int SoundIndex15 = 15;
  /// <summary>
  /// SoundIndex16 is the split point of AllSoundPaths. Slots below it are copied verbatim by the
  /// refresh; slots from it upward get the role folder in front.
  /// </summary>
  public static int SoundIndex16 = 16;

  /// <summary>
  /// These lines must stay after SoundIndex16. Static initializers run in text order, so moved
  /// above it they would read 0 and shift every derived index down by 16.
  /// </summary>
  public static int UiSoundStartIndex = SoundIndex16;
  /// <summary>
  /// Each equals 16 plus an offset, giving 17 to 28. SoundIndex28 = 28 is the last slot of the
  /// 29-entry table.
  /// </summary>
  public static int SoundIndex17 = SoundIndex16 + 1;
  public static int SoundIndex18 = SoundIndex16 + 2;
  public static int SoundIndex19 = SoundIndex16 + 3;
  public static int SoundIndex20 = SoundIndex16 + 4;
  /// <summary>
  /// SoundIndex21 = 21 is the first slot holding one of the 037 to 042 names.
  /// </summary>
  public static int SoundIndex21 = SoundIndex16 + 5;
  public static int SoundIndex22 = SoundIndex16 + 6;
  public static int SoundIndex23 = SoundIndex16 + 7;
  public static int SoundIndex24 = SoundIndex16 + 8;
  public static int SoundIndex25 = SoundIndex16 + 9;
  /// <summary>
  /// SoundIndex26, 27 and 28 all land on "042" entries.
  /// </summary>
  public static int SoundIndex26 = SoundIndex16 + 10;
  public static int SoundIndex27 = SoundIndex16 + 11;
  public static int SoundIndex28 = SoundIndex16 + 12;

  //---------------------------------------------------------------------------------------------------------------------

  public static string[] AllSoundPaths = new string[TotalClipCount];

  /// <summary>
  /// Holds 29 entries, matching TotalClipCount: 16 full paths in slots 0 to 15, then 13 short names
  /// in slots 16 to 28 that become paths only once the folder is put in front. Slots 26, 27 and 28
  /// all hold "042", so SoundIndex26 to SoundIndex28 resolve to the same file. Entries beyond
  /// TotalClipCount would make the refresh index past the end of AllSoundPaths.
  /// </summary>
  static string[] AllSoundFiles = new string[] {
      "Audio/Sound/UI/GeneralClick",
      "Audio/Sound/UI/UIBack",
      "Audio/Sound/UI/GeneralBuy",
      "Audio/Sound/UI/WeaponEquip",
      "Audio/Sound/UI/UIWeaponSwitch",
      "Audio/Sound/UI/UISnapShoot",
      "Audio/Sound/UI/CGPage",
      "Audio/Sound/UI/Cheer",
      "Audio/Sound/UI/PushMachine",
      "Audio/Sound/Level/BossAlert",
      "Audio/Sound/Level/WinMusic",
      "Audio/Sound/UI/PowerUp",
      "Audio/Sound/UI/ShowNewWeapon",
      "Audio/Sound/Level/Train",
      "Audio/Sound/UI/LiveMusicNote",
      "Audio/Sound/UI/WorldBossSound",

      "004", "005", "006", "007", "008",
      "037", "038", "039", "040", "041", "042", "042", "042"
      };

  //-----------------------------------------
  public static string BuildSoundFolder(int roleId, int cvIndex) {
    // The result ends with a slash so file names can be appended by plain concatenation. For
    // example, if MiscData.doLevelName returned X, the folder is "Audio/Sound/X/", and "009"
    // becomes "Audio/Sound/X/009".
    return string.Format("Audio/Sound/{0}/", MiscData.doLevelName(roleId, cvIndex));
  }

  /// <summary>
  /// Has the same effect as calling RefreshSoundPathsFor with the id returned by
  /// PlayerGeneralLogicV2.GetRoleIid().
  /// </summary>
  public static void RefreshSoundPaths() {
    // The id is read at call time, so calling this again after that id changes rebuilds the paths
    // for the new value.
    RefreshSoundPathsFor(PlayerGeneralLogicV2.GetRoleIid());
  }

  /// <summary>
  /// Rebuilds every role-dependent path in place. Nothing is cleared first, but each slot is
  /// overwritten, so a call for another role fully replaces the previous role's paths. All readers
  /// share these static arrays and see the change at once.
  /// </summary>
  public static void RefreshSoundPathsFor(int roleId) {

    // The folder is computed once and reused by every loop below. Both inputs to BuildSoundFolder
    // come from the same roleId, so all groups switch role together.
    string path = BuildSoundFolder(roleId, AudioGeneralLogicV2.GetCvIndex(roleId));

    // One counter serves all loops; each loop resets it in its own initializer.
    int cnt = 0;
    // Bounded by the Files length, not by the Paths length or ClipGroup1Count, so all three must
    // agree.
    for (cnt = 0; cnt < ClipGroup1Files.Length; cnt++) {
      ClipGroup1Paths[cnt] = path + ClipGroup1Files[cnt];
    }

    // With folder F this writes F plus "009", "010" and "011" into slots 0 to 2.
    for (cnt = 0; cnt < ClipGroup2Files.Length; cnt++) {
      ClipGroup2Paths[cnt] = path + ClipGroup2Files[cnt];
    }
    for (cnt = 0; cnt < ClipGroup3Files.Length; cnt++) {
      ClipGroup3Paths[cnt] = path + ClipGroup3Files[cnt];
    }

    // Same pattern for four names; a Paths array shorter than its Files array would throw here.
    for (cnt = 0; cnt < ClipGroup4Files.Length; cnt++) {
      ClipGroup4Paths[cnt] = path + ClipGroup4Files[cnt];
    }


    // Group 5 gets "015", "016", "017" and "019", and group 6 gets the rest of that run.
    for (cnt = 0; cnt < ClipGroup5Files.Length; cnt++) {
      ClipGroup5Paths[cnt] = path + ClipGroup5Files[cnt];
    }
    for (cnt = 0; cnt < ClipGroup6Files.Length; cnt++) {
      ClipGroup6Paths[cnt] = path + ClipGroup6Files[cnt];
    }

    // Single-entry groups still go through a loop, so growing a Files array later needs no change
    // here beyond the Paths size and count.
    for (cnt = 0; cnt < ClipGroup7Files.Length; cnt++) {
      ClipGroup7Paths[cnt] = path + ClipGroup7Files[cnt];
    }

    for (cnt = 0; cnt < ClipGroup8Files.Length; cnt++) {
      ClipGroup8Paths[cnt] = path + ClipGroup8Files[cnt];
    }


    // Groups 9 to 13 finish the clip groups; after this every ClipGroup Paths slot holds a full
    // path.
    for (cnt = 0; cnt < ClipGroup9Files.Length; cnt++) {
      ClipGroup9Paths[cnt] = path + ClipGroup9Files[cnt];
    }

    for (cnt = 0; cnt < ClipGroup10Files.Length; cnt++) {
      ClipGroup10Paths[cnt] = path + ClipGroup10Files[cnt];
    }

    for (cnt = 0; cnt < ClipGroup11Files.Length; cnt++) {
      ClipGroup11Paths[cnt] = path + ClipGroup11Files[cnt];
    }
    // Group 12 and group 13 each fill one slot.
    for (cnt = 0; cnt < ClipGroup12Files.Length; cnt++) {
      ClipGroup12Paths[cnt] = path + ClipGroup12Files[cnt];
    }

    for (cnt = 0; cnt < ClipGroup13Files.Length; cnt++) {
      ClipGroup13Paths[cnt] = path + ClipGroup13Files[cnt];
    }


    //--------------------------------------

    for (cnt = 0; cnt < SoundIndex16; cnt++)
      AllSoundPaths[cnt] = AllSoundFiles[cnt];

    // The loop before this one copies slots 0 to 15 unchanged. This loop runs from 16 up to
    // AllSoundFiles.Length (29), putting the folder in front, so slot 16 "004" becomes the folder
    // followed by "004". It writes into AllSoundPaths, which is sized by TotalClipCount, so
    // AllSoundFiles cannot grow past 29 entries unless TotalClipCount grows with it.
    for (cnt = SoundIndex16; cnt < AllSoundFiles.Length; cnt++)
      AllSoundPaths[cnt] = path + AllSoundFiles[cnt];

  }

}
