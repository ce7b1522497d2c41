/*
 * Holds fixed tuning values and sprite UV tables for six NPC classes, all as static fields, so no
 * instance is needed and each class has one shared copy that any caller can read or overwrite.
 * Most values are plain constants. The level-based getters multiply a private per-class factor by
 * the entry that NPCData's mPower, mHit or mBcost yields for the lev argument, so their results
 * follow whatever NPCData holds at call time. Each UV table lists rectangles as four corner points
 * and sits beside timing and index arrays. The methods only read these statics and never write
 * them, so call order does not matter.
 */
using UnityEngine;
using System;

//=================================================================== NPC180데이터/주노 ==================================================================
[Serializable]
public class NPC_180_Data
{
  /// <summary>
  /// Every member here is static, so this value is shared by all code that uses NPC_180_Data, and
  /// assigning it anywhere changes what every later reader sees.
  /// </summary>
  [NonSerialized]
  public static float BaseScale = 1.0f;
  [NonSerialized]
  public static float ShadowScale = 1.0f;
  [NonSerialized]
  public static float ViewDistance = 120.0f;
  [NonSerialized]
  public static float SpeedMultiplier = 1.0f;

  [NonSerialized]
  public static float ScreenHeight = 866.0f;

  /// <summary>
  /// Vector3 is a struct, so copying CameraOffset into a local and editing that copy leaves this
  /// field unchanged. Only assigning the field itself, or one of its components through the field,
  /// alters it.
  /// </summary>
  [NonSerialized]
  public static Vector3 CameraOffset = new Vector3(0.0f, 140.0f, -5.0f);

  [NonSerialized]
  public static float StepInterval = 0.11f;

  [NonSerialized]
  public static int FrameRate = 60;

  [NonSerialized]
  public static int MaxFrames = 100;

  /// <summary>
  /// The four private factors are reachable only through the getters at the end of the class. This
  /// one scales GetSightRange, skill_Power_Compensation1 scales GetWalkSpeed,
  /// skill_Power_Compensation2 is the lev &gt; 2 result of GetIdleDelay, and gauageBombCompensation
  /// scales GetAttackCount.
  /// </summary>
  [NonSerialized]
  private static float SKILL_ATTACK_COMPENSATION = 40.0f;

  [NonSerialized]
  private static float skill_Power_Compensation1 = 0.75f;

  [NonSerialized]
  private static float skill_Power_Compensation2 = 0.33333f;

  [NonSerialized]
  private static float  gauageBombCompensation = 4.0f;

  [NonSerialized]
  public static float  HitRadius = 0.1f;

  /// <summary>
  /// Each group of four entries is one rectangle, given as (min x, min y), (max x, min y), (min x,
  /// max y), (max x, max y). Here x spans 0.34570312 to 0.68359375 and y spans 0.3359375 to
  /// 0.6640625. Every UV table in this file follows the same corner order.
  /// </summary>
  [NonSerialized]
  public static Vector2[] WalkFrameUvs = new Vector2[] {         //NPC UV값
     new Vector2(0.34570312f, 0.3359375f),
     new Vector2(0.68359375f, 0.3359375f),
     new Vector2(0.34570312f, 0.6640625f),
     new Vector2(0.68359375f, 0.6640625f)
           };

  [NonSerialized]
  public static int FrameLoopCount = 2;

  /// <summary>
  /// Holds one entry only. FrameIndices below is also a one-element array, which C# fills with 0.
  /// </summary>
  [NonSerialized]
  public static float[] FrameDurations = new float[] {  //모션 uv 테이블
    0.0f
          };

  [NonSerialized]
  public static int[] FrameIndices = new int[1];  //NPC 모션정보 테이블

  [NonSerialized]
  public static float FrameStep = 0.125f;

  /// <summary>
  /// Eight entries make two rectangles. The first equals the third rectangle of IdleFrameUvs, and
  /// the second equals its second and fourth. These are separate arrays, so editing one table does
  /// not update the other.
  /// </summary>
  [NonSerialized]
  public static Vector2[] AttackFrameUvs = new Vector2[] {
     new Vector2(0.00390625f, 0.66796875f), 
     new Vector2(0.34179688f, 0.66796875f), 
     new Vector2(0.00390625f, 0.99609375f), 
     new Vector2(0.34179688f, 0.99609375f), 
					
     new Vector2(0.34570312f, 0.66796875f),   	       
     new Vector2(0.68359375f, 0.66796875f), 
     new Vector2(0.34570312f, 0.99609375f),    
     new Vector2(0.68359375f, 0.99609375f)
            };

  [NonSerialized]
  public static int AttackFrameCount = 2;

  /// <summary>
  /// Two timings, one per rectangle in AttackFrameUvs, while AttackIndices keeps a single zeroed
  /// element.
  /// </summary>
  [NonSerialized]
  public static float[] AttackTimings = new float[] {  
    0.0f, 0.1f
          };

  [NonSerialized]
  public static int[] AttackIndices = new int[1];  


  [NonSerialized]
  public static float AttackSpeed = 1.0f;

  /// <summary>
  /// Sixteen entries make four rectangles, and the second and fourth are the same rectangle. Only
  /// the first uses the 0.3359375 to 0.6640625 y span shared with WalkFrameUvs.
  /// </summary>
  [NonSerialized]
  public static Vector2[] IdleFrameUvs = new Vector2[] {
     new Vector2(0.00390625f, 0.3359375f), 
     new Vector2(0.34179688f, 0.3359375f), 
     new Vector2(0.00390625f, 0.6640625f), 
     new Vector2(0.34179688f, 0.6640625f), 
					
     new Vector2(0.34570312f, 0.66796875f), 
     new Vector2(0.68359375f, 0.66796875f),   	       
     new Vector2(0.34570312f, 0.99609375f), 
     new Vector2(0.68359375f, 0.99609375f),
					
     new Vector2(0.00390625f, 0.66796875f), 
     new Vector2(0.34179688f, 0.66796875f), 
     new Vector2(0.00390625f, 0.99609375f), 
     new Vector2(0.34179688f, 0.99609375f), 
					
     new Vector2(0.34570312f, 0.66796875f),   	       
     new Vector2(0.68359375f, 0.66796875f), 
     new Vector2(0.34570312f, 0.99609375f),    
     new Vector2(0.68359375f, 0.99609375f)
            };

  [NonSerialized]
  public static int IdleFrameCount = 2;

  /// <summary>
  /// Four ascending values from 0.0 up to 0.975, matching in count the four entries of IdleIndices
  /// and the four rectangles of IdleFrameUvs.
  /// </summary>
  [NonSerialized]
  public static float[] IdleTimings = new float[] {  
    0.0f  ,0.85f,0.9f ,0.975f
          };

  [NonSerialized]
  public static int[] IdleIndices = new int[] {  0      ,    1,   2,    3  };  

  [NonSerialized]
  public static float NoTargetDistance = 99999.0f;

  /// <summary>
  /// A single rectangle, and the only table in this class whose y span starts at 0.00390625.
  /// </summary>
  [NonSerialized]
  public static Vector2[] DeathFrameUvs = new Vector2[] {
     new Vector2(0.00390625f, 0.00390625f), 
     new Vector2(0.34179688f, 0.00390625f), 
     new Vector2(0.00390625f, 0.33203125f), 
     new Vector2(0.34179688f, 0.33203125f)
            };

  [NonSerialized]
  public static int DeathFrameCount = 2;

  [NonSerialized]
  public static float[] DeathDurations = new float[] {  
    0.0f
          };

  [NonSerialized]
  public static int[] DeathIndices = new int[1]; 

  /// <summary>
  /// Multiplies 40 by NPCData.mPower at index lev, with no clamping, so an mPower entry of 2 gives
  /// 80. The result depends entirely on NPCData at call time, and lev has to be a valid index
  /// there.
  /// </summary>
  public static float GetSightRange(int lev)
  {
    float dmg = SKILL_ATTACK_COMPENSATION * NPCData.mPower[lev]; 
    return dmg;
  }

  /// <summary>
  /// Returns 0.75 times NPCData.mHit[lev], so an entry of 10 gives 7.5 and an entry of 0 gives 0.
  /// </summary>
  public static float GetWalkSpeed(int lev)
  {
    float dmg = skill_Power_Compensation1 * NPCData.mHit[lev];
    return dmg;
  }

  /// <summary>
  /// lev is only compared, never used as an index, so any int is accepted. Levels of 2 or below,
  /// including zero and negatives, get 0.66666, and 3 or above get skill_Power_Compensation2
  /// (0.33333). For example, lev 2 returns 0.66666 and lev 3 returns 0.33333.
  /// </summary>
  public static float GetIdleDelay(int lev)
  {
    float FirePoin1 = 0.66666f;

    if (lev > 2)
      FirePoin1 = skill_Power_Compensation2;

    return FirePoin1;
  }

  /// <summary>
  /// Scales NPCData.mBcost[lev] by 4 and casts to int, which drops any fractional part toward zero.
  /// An entry of 3 gives 12, and a product of 10.4 would become 10.
  /// </summary>
  public static int GetAttackCount(int lev)
  {
    int mTarget = (int)(gauageBombCompensation * NPCData.mBcost[lev]);
    return mTarget;
  }

}

//=================================================================== NPC190데이터/이니브 ==================================================================
[Serializable]
public class NPC_190_Data
{
  /// <summary>
  /// BodyHeight and HeadHeight both start at 66. As statics they are shared by every reader of
  /// NPC_190_Data and are independent of same-named fields in other classes.
  /// </summary>
  [NonSerialized]
  public static float BodyHeight = 66.00f;

  [NonSerialized]
  public static float HeadHeight = 66.00f;

  [NonSerialized]
  public static float ViewDistance = 120.0f;
  [NonSerialized]
  public static float SpeedMultiplier = 1.0f;

  [NonSerialized]
  public static float ScreenHeight = 866.0f;

  [NonSerialized]
  public static float StepInterval = 0.11f;	  

  [NonSerialized]
  public static float PatrolRange = 90.0f;

  [NonSerialized]
  public static float TurnAngle = 45.0f;
  [NonSerialized]
  public static float AlertRange = 100.0f;
  [NonSerialized]
  public static float ChaseSpeedScale = 0.8f;
  [NonSerialized]
  public static float MaxChaseDistance = 800.0f;

  [NonSerialized]
  public static int FrameRate = 60;

  [NonSerialized]
  public static int MaxFrames = 100;

  /// <summary>
  /// The factor values match NPC_180_Data (40, 0.75, 0.33333, 4), so the getters of the two classes
  /// return equal results for the same lev and NPCData contents.
  /// </summary>
  [NonSerialized]
  private static float SKILL_ATTACK_COMPENSATION = 40.0f;                

  [NonSerialized]
  private static float skill_Power_Compensation1 = 0.75f;

  [NonSerialized]
  private static float skill_Power_Compensation2 = 0.33333f;

  [NonSerialized]
  private static float  gauageBombCompensation = 4.0f;

  /// <summary>
  /// GetIdleDelay declares a local named FirePoin1 that hides this field, so that method neither
  /// reads nor changes it. The field is only reached as NPC_190_Data.FirePoin1.
  /// </summary>
  [NonSerialized]
  public static float  FirePoin1 = 0.1f;

  /// <summary>
  /// The same single rectangle as NPC_180_Data's WalkFrameUvs, but a separate array, so changing
  /// one leaves the other as it is.
  /// </summary>
  [NonSerialized]
  public static Vector2[] WalkFrameUvs = new Vector2[] {
     new Vector2(0.34570312f, 0.3359375f), 
     new Vector2(0.68359375f, 0.3359375f), 
     new Vector2(0.34570312f, 0.6640625f), 
     new Vector2(0.68359375f, 0.6640625f)
            };

  /// <summary>
  /// All four frame counts in this class are 10, against 2 in NPC_180_Data. UV_NUMBER3 is the one
  /// placed after AttackFrameUvs.
  /// </summary>
  [NonSerialized]
  public static int WalkFrameCount = 10;

  [NonSerialized]
  public static float[] WalkDurations = new float[] {  
    0.0f
          };

  [NonSerialized]
  public static int[] WalkIndices = new int[1];  

  [NonSerialized]
  public static float FrameStep = 0.125f;

  /// <summary>
  /// Two rectangles, equal in value to NPC_180_Data's AttackFrameUvs. The first reappears as the
  /// third rectangle of IdleFrameUvs below, and the second as its second and fourth.
  /// </summary>
  [NonSerialized]
  public static Vector2[] AttackFrameUvs = new Vector2[] {
     new Vector2(0.00390625f, 0.66796875f), 
     new Vector2(0.34179688f, 0.66796875f), 
     new Vector2(0.00390625f, 0.99609375f), 
     new Vector2(0.34179688f, 0.99609375f), 
					
     new Vector2(0.34570312f, 0.66796875f),   	       
     new Vector2(0.68359375f, 0.66796875f), 
     new Vector2(0.34570312f, 0.99609375f),    
     new Vector2(0.68359375f, 0.99609375f)
            };

  [NonSerialized]
  public static int UV_NUMBER3 = 10;

  [NonSerialized]
  public static float[] AttackTimings = new float[] {  
    0.0f, 0.1f
          };

  [NonSerialized]
  public static int[] AttackIndices = new int[1];  

  [NonSerialized]
  public static float AttackSpeed = 1.0f;

  [NonSerialized]
  public static Vector2[] IdleFrameUvs = new Vector2[] {
     new Vector2(0.00390625f, 0.3359375f), 
     new Vector2(0.34179688f, 0.3359375f), 
     new Vector2(0.00390625f, 0.6640625f), 
     new Vector2(0.34179688f, 0.6640625f), 
					
     new Vector2(0.34570312f, 0.66796875f), 
     new Vector2(0.68359375f, 0.66796875f),   	       
     new Vector2(0.34570312f, 0.99609375f), 
     new Vector2(0.68359375f, 0.99609375f),
					
     new Vector2(0.00390625f, 0.66796875f), 
     new Vector2(0.34179688f, 0.66796875f), 
     new Vector2(0.00390625f, 0.99609375f), 
     new Vector2(0.34179688f, 0.99609375f), 
					
     new Vector2(0.34570312f, 0.66796875f),   	       
     new Vector2(0.68359375f, 0.66796875f), 
     new Vector2(0.34570312f, 0.99609375f),    
     new Vector2(0.68359375f, 0.99609375f)
            };

  [NonSerialized]
  public static int IdleFrameCount = 10;

  /// <summary>
  /// Rises 0.0, 0.85, 0.9, 0.975 and lines up entry for entry with IdleIndices 0 to 3.
  /// </summary>
  [NonSerialized]
  public static float[] IdleTimings = new float[] {  
    0.0f  ,0.85f,0.9f ,0.975f
          };

  [NonSerialized]
  public static int[] IdleIndices = new int[] {  0      ,    1,   2,    3  };  

  [NonSerialized]
  public static float NoTargetDistance = 99999.0f;

  [NonSerialized]
  public static Vector2[] DeathFrameUvs = new Vector2[] {
     new Vector2(0.00390625f, 0.00390625f), 
     new Vector2(0.34179688f, 0.00390625f), 
     new Vector2(0.00390625f, 0.33203125f), 
     new Vector2(0.34179688f, 0.33203125f)
            };

  [NonSerialized]
  public static int DeathFrameCount = 10;

  [NonSerialized]
  public static float[] DeathDurations = new float[] {  
    0.0f
          };

  [NonSerialized]
  public static int[] DeathIndices = new int[1]; 

  /// <summary>
  /// Computes 40 × NPCData.mPower[lev], so an entry of 3 yields 120.
  /// </summary>
  public static float GetSightRange(int lev)
  {
    float dmg = SKILL_ATTACK_COMPENSATION * NPCData.mPower[lev]; 
    return dmg;
  }

  /// <summary>
  /// Computes 0.75 × NPCData.mHit[lev], so an entry of 4 gives 3.
  /// </summary>
  public static float GetWalkSpeed(int lev)
  {
    float dmg = skill_Power_Compensation1 * NPCData.mHit[lev];
    return dmg;
  }
  /// <summary>
  /// Branches on lev only: 2 or any lower value returns 0.66666, and 3 or above returns 0.33333.
  /// The local FirePoin1 is distinct from the static field of that name.
  /// </summary>
  public static float GetIdleDelay(int lev)
  {
    float FirePoin1 = 0.66666f;

    if (lev > 2)
      FirePoin1 = skill_Power_Compensation2;

    return FirePoin1;
  }

  /// <summary>
  /// Computes (int)(4 × NPCData.mBcost[lev]), truncated toward zero, so an entry of 5 gives 20.
  /// </summary>
  public static int GetAttackCount(int lev)
  {
    int mTarget = (int)(gauageBombCompensation * NPCData.mBcost[lev]);
    return mTarget;
  }


}

//=================================================================== NPC200데이터/헤라 ==================================================================
[Serializable]
public class NPC_200_Data
{
  /// <summary>
  /// Has no initializer, so it holds the C# default of 0f until something assigns it.
  /// </summary>
  [NonSerialized]
  public static float ActiveThreshold;

  [NonSerialized]
  public static float BodyWidth = 50.00f; 

  [NonSerialized]
  public static float BodyHeight = 50.00f;

  [NonSerialized]
  public static float ViewDistance = 120.0f;
  [NonSerialized]
  public static float SpeedMultiplier = 1.0f;

  [NonSerialized]
  public static float ScreenHeight = 866.0f;

  [NonSerialized]
  public static float StepInterval = 0.11f;	               

  [NonSerialized]
  public static float DetectRange = 90.0f;

  [NonSerialized]
  public static float AlertRange = 65.0f;

  [NonSerialized]
  public static float ChaseRange = 100.0f;
  [NonSerialized]
  public static float ChaseSpeedScale = 0.8f;

  [NonSerialized]
  public static float MaxChaseDistance = 800.0f;

  [NonSerialized]
  public static int FrameRate = 60;

  [NonSerialized]
  public static int MAX_DESIGN_LEVEL = 100;

  /// <summary>
  /// These factors differ from the 180 and 190 classes: 50 for sight, 0.8 for walk speed, 0.666666
  /// returned by GetIdleDelay at every level, and 5 for attack count.
  /// </summary>
  [NonSerialized]
  private static float SKILL_ATTACK_COMPENSATION = 50.0f;
  [NonSerialized]
  private static float skill_Power_Compensation1 = 0.8f;
  [NonSerialized]
  private static float skill_Power_Compensation2 = 0.666666f;
  [NonSerialized]
  private static float gauageBombCompensation = 5.0f;
  /// <summary>
  /// Read only by GetDecayedCooldown, where it is the full value returned at a = 1 before the decay
  /// scales it down.
  /// </summary>
  [NonSerialized]
  private static float HomingCreateCompensation   = 3.0f;
  [NonSerialized]
  public static float DashForce = 1.916f;
  [NonSerialized]
  public static float DashDecay = 0.834f;
  /// <summary>
  /// Read only by GetAlertRange, as the multiplier on NPCData.mHit.
  /// </summary>
  [NonSerialized]
  private static float HomingBulletCompensation   = 13.5f;
  [NonSerialized]
  public static float MaxHealthScale          = 2000.0f;
  [NonSerialized]
  public static float JumpHeight          = 0.5f;
  [NonSerialized]
  public static float GravityLimit          = 2400.0f;
  [NonSerialized]
  public static float LandingScale          = 0.8f;
  [NonSerialized]
  public static float KnockbackForce          = 550.0f;
  [NonSerialized]
  public static float HitRadius            = 0.1f;

  /// <summary>
  /// One rectangle spanning x 0.66015625 to 0.984375 and y 0.125 to 0.44726562.
  /// </summary>
  [NonSerialized]
  public static Vector2[] IdleFrameUvs = new Vector2[] {
     new Vector2(0.66015625f,0.125f), 
     new Vector2(0.984375f, 0.125f), 
     new Vector2(0.66015625f, 0.44726562f), 
     new Vector2(0.984375f, 0.44726562f)
            };

  [NonSerialized]
  public static int IdleFrameCount = 10;

  [NonSerialized]
  public static float[] IdleDurations = new float[] {  
    0.0f
          };

  [NonSerialized]
  public static int[] IdleIndices = new int[1];  

  [NonSerialized]
  public static float FrameStep = 0.125f;

  /// <summary>
  /// Two rectangles. The first reappears as the third rectangle of AttackFrameUvs, and the second
  /// as its second and fourth.
  /// </summary>
  [NonSerialized]
  public static Vector2[] WalkFrameUvs = new Vector2[] {
     new Vector2(0.00390625f, 0.140625f), 
     new Vector2(0.328125f, 0.140625f), 
     new Vector2(0.00390625f, 0.46289062f  ), 
     new Vector2(0.328125f, 0.46289062f), 

     new Vector2(0.15625f, 0.6738281f), 
     new Vector2(0.48046875f, 0.6738281f),   	       
     new Vector2(0.15625f, 0.99609375f), 
     new Vector2(0.48046875f, 0.99609375f)

            };


  [NonSerialized]
  public static int WalkFrameCount = 10;

  /// <summary>
  /// Two timings for the two walk rectangles, while WalkIndices holds a single 0.
  /// </summary>
  [NonSerialized]
  public static float[] WalkTimings = new float[] {  
    0.0f , 0.1f
          };

  [NonSerialized]
  public static int[] WalkIndices = new int[1];  


  [NonSerialized]
  public static float AttackSpeed = 1.0f;

  /// <summary>
  /// Four rectangles, and only the first is not also in WalkFrameUvs. AttackTimings and
  /// AttackIndices below each have four entries.
  /// </summary>
  [NonSerialized]
  public static Vector2[] AttackFrameUvs = new Vector2[] {
     new Vector2(0.484375f, 0.6738281f), 
     new Vector2(0.80859375f, 0.6738281f), 
     new Vector2(0.484375f, 0.99609375f), 
     new Vector2(0.80859375f, 0.99609375f),

     new Vector2(0.15625f, 0.6738281f), 
     new Vector2(0.48046875f, 0.6738281f), 
     new Vector2(0.15625f, 0.99609375f), 
     new Vector2(0.48046875f, 0.99609375f), 
					
					
     new Vector2(0.00390625f, 0.140625f), 
     new Vector2(0.328125f, 0.140625f), 
     new Vector2(0.00390625f, 0.46289062f  ), 
     new Vector2(0.328125f, 0.46289062f),

     new Vector2(0.15625f, 0.6738281f), 
     new Vector2(0.48046875f, 0.6738281f),   	       
     new Vector2(0.15625f, 0.99609375f), 
     new Vector2(0.48046875f, 0.99609375f)
            };

  [NonSerialized]
  public static int AttackFrameCount = 10;

  [NonSerialized]
  public static float[] AttackTimings = new float[] {  
    0.0f  ,0.85f,0.9f ,0.975f
          };

  [NonSerialized]
  public static int[] AttackIndices = new int[] {  0      ,    1,   2,    3  };  

  [NonSerialized]
  public static float NoTargetDistance = 99999.0f;

  [NonSerialized]
  public static Vector2[] DeathFrameUvs = new Vector2[] {    
     new Vector2(0.33203125f, 0.24414062f), 
     new Vector2(0.65625f   , 0.24414062f), 
     new Vector2(0.33203125f, 0.56640625f), 
     new Vector2(0.65625f   , 0.56640625f)
            };

  [NonSerialized]
  public static int DeathFrameCount = 10;

  [NonSerialized]
  public static float[] DeathDurations = new float[] {  
    0.0f
        };

  [NonSerialized]
  public static int[] DeathIndices = new int[1]; 

  /// <summary>
  /// Computes 50 × NPCData.mPower[lev], so an mPower entry of 2 gives 100 here, against 80 in
  /// NPC_180_Data.
  /// </summary>
  public static float GetSightRange(int lev)
  {
    float dmg = SKILL_ATTACK_COMPENSATION * NPCData.mPower[lev]; 
    return dmg;
  }

  /// <summary>
  /// Computes 0.8 × NPCData.mHit[lev], so an entry of 10 gives 8.
  /// </summary>
  public static float GetWalkSpeed(int lev)
  {
    float dmg = skill_Power_Compensation1 * NPCData.mHit[lev];
    return dmg;
  }

  /// <summary>
  /// Ignores lev and returns 0.666666 at every level; unlike the 180 and 190 classes, there is no
  /// lev &gt; 2 branch here.
  /// </summary>
  public static float GetIdleDelay(int lev)
  {
    float FirePoin1 = skill_Power_Compensation2;

    return FirePoin1;
  }

  /// <summary>
  /// Computes (int)(5 × NPCData.mBcost[lev]) with the fractional part dropped, so an entry of 3
  /// gives 15.
  /// </summary>
  public static int GetAttackCount(int lev)
  {
    int mTarget = (int)(gauageBombCompensation * NPCData.mBcost[lev]);
    return mTarget;
  }

  /// <summary>
  /// Decays linearly with a, which the subtraction turns into a float. ch is 1 at a = 1 and falls
  /// by 1/70 per step until it is clamped at 0.1 from about a = 64 on; the result is 3 × ch.
  /// Traced: a = 1 gives 3.0, a = 36 gives 1.5, and a = 100 clamps to 0.3. There is no upper clamp,
  /// so a = 0 gives about 3.04 and negative values go higher.
  /// </summary>
  public static float GetDecayedCooldown(int a)
  {
    float ch = -(a - 1.0f) / 70.0f + 1;

    if (ch < 0.1f) ch = 0.1f;

    float statCompensation = HomingCreateCompensation * ch;
    return  statCompensation;
  }

  /// <summary>
  /// Computes 13.5 × NPCData.mHit[lev]. It reads mHit, not the AlertRange field above, so an entry
  /// of 4 returns 54 whatever AlertRange holds.
  /// </summary>
  public static float GetAlertRange(int lev)
  {
    float dmg = HomingBulletCompensation * NPCData.mHit[lev];
    return dmg;
  }

}

//=================================================================== NPC20데이터/이니브 ==================================================================
[Serializable]
public class NPC_20_Data
{
  /// <summary>
  /// PushTime, ShootingTime and UpTime are private and reach callers only through GetFixedRange
  /// (125) and GetNearOrFarRange (180 or 150).
  /// </summary>
  [NonSerialized]
  private static float PushTime = 125.0f;

  [NonSerialized]
  private static float ShootingTime = 180.0f;

  [NonSerialized]
  private static float UpTime = 150.0f;

  [NonSerialized]
  public static float ViewDistance = 120.0f;

  [NonSerialized]
  public static float SpeedMultiplier = 1.0f;

  [NonSerialized]
  public static float ScreenHeight = 866.0f;

  [NonSerialized]
  public static float StepInterval = 0.11f;	

  [NonSerialized]
  public static float DetectRange = 60.0f;

  [NonSerialized]
  public static float AlertRange = 50.0f;
  [NonSerialized]
  public static float ChaseRange = 100.0f;
  [NonSerialized]
  public static float ChaseSpeedScale = 0.8f;
  [NonSerialized]
  public static float MaxChaseDistance = 800.0f;

   [NonSerialized]
  public static int FrameRate = 60;

  [NonSerialized]
  public static int MaxFrames = 100;

  /// <summary>
  /// The factors here are 30 for sight, 0.5 for walk speed, 0.666667 returned by GetIdleDelay at
  /// every level, and 3 for attack count.
  /// </summary>
  [NonSerialized]
  private static float SKILL_ATTACK_COMPENSATION = 30.0f;         

  [NonSerialized]
  private static float skill_Power_Compensation1 = 0.5f;            

  [NonSerialized]
  private static float skill_Power_Compensation2 = 0.666667f;

  [NonSerialized]
  private static float gauageBombCompensation = 3.0f;              

  [NonSerialized]
  public static float HitRadius = 0.1f;

  /// <summary>
  /// One rectangle spanning x 0.63671875 to 0.94921875 and y 0.32421875 to 0.6582031.
  /// </summary>
  [NonSerialized]
  public static Vector2[] IdleFrameUvs = new Vector2[] {  //NPC UV값
     new Vector2(0.63671875f, 0.32421875f), 
     new Vector2(0.94921875f, 0.32421875f), 
     new Vector2(0.63671875f, 0.6582031f  ), 
     new Vector2(0.94921875f, 0.6582031f)
           };

  [NonSerialized]
  public static int IdleFrameCount = 12;

  [NonSerialized]
  public static float[] IdleDurations = new float[] {  //모션 uv 테이블
    0.0f
          };

  [NonSerialized]
  public static int[] IdleIndices = new int[1];  //NPC 모션정보 테이블

  [NonSerialized]
  public static float FrameStep = 0.125f;

  /// <summary>
  /// Two rectangles. Both recur in AttackFrameUvs, the second of them twice.
  /// </summary>
  [NonSerialized]
  public static Vector2[] WalkFrameUvs = new Vector2[] {
     new Vector2(0.00390625f, 0.296875f), 
     new Vector2(0.31640625f, 0.296875f), 
     new Vector2(0.00390625f, 0.6308594f  ), 
     new Vector2(0.31640625f, 0.6308594f), 
					
     new Vector2(0.2890625f, 0.6621094f),   	       
     new Vector2(0.6015625f, 0.6621094f), 
     new Vector2(0.2890625f, 0.99609375f),    
     new Vector2(0.6015625f, 0.99609375f)
            };

  [NonSerialized]
  public static int WalkFrameCount = 12;

  [NonSerialized]
  public static float[] WalkTimings = new float[] {  
    0.0f, 0.1f
          };

  [NonSerialized]
  public static int[] WalkIndices = new int[1];  


  [NonSerialized]
  public static float AttackSpeed = 1.0f;

  /// <summary>
  /// The first rectangle is the only one not taken from WalkFrameUvs. The second and fourth equal
  /// the second walk rectangle, and the third equals the first.
  /// </summary>
  [NonSerialized]
  public static Vector2[] AttackFrameUvs = new Vector2[] {
    new Vector2(0.3203125f, 0.32421875f), 
    new Vector2(0.6328125f, 0.32421875f), 
    new Vector2(0.3203125f, 0.6582031f  ), 
    new Vector2(0.6328125f, 0.6582031f), 
					

    new Vector2(0.2890625f, 0.6621094f),   	       
    new Vector2(0.6015625f, 0.6621094f), 
    new Vector2(0.2890625f, 0.99609375f),    
    new Vector2(0.6015625f, 0.99609375f),

    new Vector2(0.00390625f, 0.296875f), 
    new Vector2(0.31640625f, 0.296875f), 
    new Vector2(0.00390625f, 0.6308594f  ), 
    new Vector2(0.31640625f, 0.6308594f), 
					
    new Vector2(0.2890625f, 0.6621094f),   	       
    new Vector2(0.6015625f, 0.6621094f), 
    new Vector2(0.2890625f, 0.99609375f),    
    new Vector2(0.6015625f, 0.99609375f)
            };

  [NonSerialized]
  public static int AttackFrameCount = 12;

  [NonSerialized]
  public static float[] AttackTimings = new float[] {  
    0.0f  ,0.85f,0.9f ,0.975f
          };

  [NonSerialized]
  public static int[] AttackIndices = new int[] {  0      ,    1,   2,    3  };  


  [NonSerialized]
  public static float NoTargetDistance = 99999.0f;

  [NonSerialized]
  public static Vector2[] DeathFrameUvs = new Vector2[] {
     new Vector2(0.60546875f, 0.6621094f), 
     new Vector2(0.91796875f, 0.6621094f),   	       
     new Vector2(0.60546875f, 0.99609375f), 
     new Vector2(0.91796875f, 0.99609375f)

            };

  [NonSerialized]
  public static int DeathFrameCount = 12;

  /// <summary>
  /// Holds a single 0.0 under the name Motion_UV_TABLE4, in the slot where the other classes keep
  /// DeathDurations.
  /// </summary>
  [NonSerialized]
  public static float[] Motion_UV_TABLE4 = new float[] {  
    0.0f
          };

  [NonSerialized]
  public static int[] DeathIndices = new int[1]; 

  /// <summary>
  /// The local ShootingTime hides the static field of that name, so this returns PushTime, 125,
  /// whatever a is, and leaves the static ShootingTime untouched.
  /// </summary>
  public static float GetFixedRange(int a)
  {

    float ShootingTime = PushTime; 
    return ShootingTime;
  }

   /// <summary>
   /// Returns ShootingTime (180) when a is above 4 and UpTime (150) otherwise. So a = 5 gives 180,
   /// while a = 4, 0 or any negative value gives 150.
   /// </summary>
   public static float GetNearOrFarRange(int a)
  {
    
    if (a>4)
        return ShootingTime;

    return UpTime;
  }

  /// <summary>
  /// Computes 30 × NPCData.mPower[lev], so an entry of 4 gives 120.
  /// </summary>
  public static float GetSightRange(int lev)
  {
    float dmg = SKILL_ATTACK_COMPENSATION * NPCData.mPower[lev]; 
    return dmg;
  }

  /// <summary>
  /// Computes 0.5 × NPCData.mHit[lev], so an entry of 6 gives 3.
  /// </summary>
  public static float GetWalkSpeed(int lev)
  {
    float FirePoin3 = skill_Power_Compensation1 * NPCData.mHit[lev];
    return FirePoin3;
  }

  /// <summary>
  /// Returns 0.666667 at every lev.
  /// </summary>
  public static float GetIdleDelay(int lev)
  {
    float FirePoin3 = skill_Power_Compensation2;
    return FirePoin3;
  }

  /// <summary>
  /// Computes (int)(3 × NPCData.mBcost[lev]), truncated toward zero, so an entry of 7 gives 21.
  /// </summary>
  public static int GetAttackCount(int lev)
  {
    int mTarget = (int)(gauageBombCompensation * NPCData.mBcost[lev]);
    return mTarget;
  }
}


//=================================================================== NPC210데이터/디우드그왈 ==================================================================
[Serializable]
public class NPC_210_Data
{
  /// <summary>
  /// Every value and method body here matches NPC_20_Data, with uvBoxCoords1 in place of
  /// WalkFrameUvs and DeathDurations in place of Motion_UV_TABLE4. The arrays are separate
  /// instances, so edits to one class do not carry over to the other.
  /// </summary>
  [NonSerialized]
  private static float PushTime = 125.0f;

  [NonSerialized]
  private static float ShootingTime = 180.0f;

  [NonSerialized]
  private static float UpTime = 150.0f;

  [NonSerialized]
  public static float ViewDistance = 120.0f;

  [NonSerialized]
  public static float SpeedMultiplier = 1.0f;

  [NonSerialized]
  public static float ScreenHeight = 866.0f;

  [NonSerialized]
  public static float StepInterval = 0.11f;	

  [NonSerialized]
  public static float DetectRange = 60.0f;

  [NonSerialized]
  public static float AlertRange = 50.0f;
  [NonSerialized]
  public static float ChaseRange = 100.0f;
  [NonSerialized]
  public static float ChaseSpeedScale = 0.8f;
  [NonSerialized]
  public static float MaxChaseDistance = 800.0f;


  [NonSerialized]
  public static int FrameRate = 60;

  [NonSerialized]
  public static int MaxFrames = 100;

  [NonSerialized]
  private static float SKILL_ATTACK_COMPENSATION = 30.0f;

  [NonSerialized]
  private static float skill_Power_Compensation1 = 0.5f;

  [NonSerialized]
  private static float skill_Power_Compensation2 = 0.666667f;

  [NonSerialized]
  private static float gauageBombCompensation = 3.0f;

  [NonSerialized]
  public static float HitRadius = 0.1f;

  [NonSerialized]
  public static Vector2[] IdleFrameUvs = new Vector2[] {  //NPC UV값
     new Vector2(0.63671875f, 0.32421875f), 
     new Vector2(0.94921875f, 0.32421875f), 
     new Vector2(0.63671875f, 0.6582031f  ), 
     new Vector2(0.94921875f, 0.6582031f)
           };

  [NonSerialized]
  public static int IdleFrameCount = 12;

  [NonSerialized]
  public static float[] IdleDurations = new float[] {  //모션 uv 테이블
    0.0f
          };

  [NonSerialized]
  public static int[] IdleIndices = new int[1];  //NPC 모션정보 테이블

  [NonSerialized]
  public static float FrameStep = 0.125f;

  /// <summary>
  /// The same two rectangles as NPC_20_Data's WalkFrameUvs, stored under the name uvBoxCoords1.
  /// Both recur in AttackFrameUvs below.
  /// </summary>
  [NonSerialized]
  public static Vector2[] uvBoxCoords1 = new Vector2[] {
     new Vector2(0.00390625f, 0.296875f), 
     new Vector2(0.31640625f, 0.296875f), 
     new Vector2(0.00390625f, 0.6308594f  ), 
     new Vector2(0.31640625f, 0.6308594f), 
					
     new Vector2(0.2890625f, 0.6621094f),   	       
     new Vector2(0.6015625f, 0.6621094f), 
     new Vector2(0.2890625f, 0.99609375f),    
     new Vector2(0.6015625f, 0.99609375f)
            };

  [NonSerialized]
  public static int WalkFrameCount = 12;

  [NonSerialized]
  public static float[] WalkTimings = new float[] {  
    0.0f, 0.1f
          };

  [NonSerialized]
  public static int[] WalkIndices = new int[1];  


  [NonSerialized]
  public static float AttackSpeed = 1.0f;

  [NonSerialized]
  public static Vector2[] AttackFrameUvs = new Vector2[] {
    new Vector2(0.3203125f, 0.32421875f), 
    new Vector2(0.6328125f, 0.32421875f), 
    new Vector2(0.3203125f, 0.6582031f  ), 
    new Vector2(0.6328125f, 0.6582031f), 
					

    new Vector2(0.2890625f, 0.6621094f),   	       
    new Vector2(0.6015625f, 0.6621094f), 
    new Vector2(0.2890625f, 0.99609375f),    
    new Vector2(0.6015625f, 0.99609375f),

    new Vector2(0.00390625f, 0.296875f), 
    new Vector2(0.31640625f, 0.296875f), 
    new Vector2(0.00390625f, 0.6308594f  ), 
    new Vector2(0.31640625f, 0.6308594f), 
					
    new Vector2(0.2890625f, 0.6621094f),   	       
    new Vector2(0.6015625f, 0.6621094f), 
    new Vector2(0.2890625f, 0.99609375f),    
    new Vector2(0.6015625f, 0.99609375f)

            };

  [NonSerialized]
  public static int AttackFrameCount = 12;

  [NonSerialized]
  public static float[] AttackTimings = new float[] {  
    0.0f  ,0.85f,0.9f ,0.975f
          };

  [NonSerialized]
  public static int[] AttackIndices = new int[] {  0      ,    1,   2,    3  };  


  [NonSerialized]
  public static float NoTargetDistance = 99999.0f;

  [NonSerialized]
  public static Vector2[] DeathFrameUvs = new Vector2[] {
     new Vector2(0.60546875f, 0.6621094f), 
     new Vector2(0.91796875f, 0.6621094f),   	       
     new Vector2(0.60546875f, 0.99609375f), 
     new Vector2(0.91796875f, 0.99609375f)

            };

  [NonSerialized]
  public static int DeathFrameCount = 12;

  [NonSerialized]
  public static float[] DeathDurations = new float[] {  
    0.0f
          };

  [NonSerialized]
  public static int[] DeathIndices = new int[1]; 

  /// <summary>
  /// Returns PushTime, 125, for every a. The local ShootingTime shadows the static field and does
  /// not change it.
  /// </summary>
  public static float GetFixedRange(int a)
  {

    float ShootingTime = PushTime; 
    return ShootingTime;
  }

   /// <summary>
   /// Returns 180 for a above 4 and 150 for 4 or anything lower.
   /// </summary>
   public static float GetNearOrFarRange(int a)
  {
    
    if (a>4)
        return ShootingTime;

    return UpTime;
  }

  /// <summary>
  /// Computes 30 × NPCData.mPower[lev].
  /// </summary>
  public static float GetSightRange(int lev)
  {
    float dmg = SKILL_ATTACK_COMPENSATION * NPCData.mPower[lev]; 
    return dmg;
  }

  /// <summary>
  /// Computes 0.5 × NPCData.mHit[lev].
  /// </summary>
  public static float GetWalkSpeed(int lev)
  {
    float FirePoin3 = skill_Power_Compensation1 * NPCData.mHit[lev];
    return FirePoin3;
  }

  public static float GetIdleDelay(int lev)
  {
    float FirePoin3 = skill_Power_Compensation2;
    return FirePoin3;
  }

  /// <summary>
  /// Computes (int)(3 × NPCData.mBcost[lev]), with any fraction dropped.
  /// </summary>
  public static int GetAttackCount(int lev)
  {
    int mTarget = (int)(gauageBombCompensation * NPCData.mBcost[lev]);
    return mTarget;
  }

}

//=================================================================== NPC220데이터/불그스 ==================================================================
[Serializable]
public class NPC_220_Data
{
  /// <summary>
  /// BodyHeight and ShootingTime are both public and start at 66. This ShootingTime is unrelated to
  /// the private 180 value in NPC_20_Data.
  /// </summary>
  [NonSerialized]
  public static float BodyHeight = 66.00f; 

  [NonSerialized]
  public static float ShootingTime = 66.00f; 

  [NonSerialized]
  public static float ViewDistance = 120.0f;

  [NonSerialized]
  public static float SpeedMultiplier = 1.0f;

  [NonSerialized]
  public static float ScreenHeight = 866.0f;

  [NonSerialized]
  public static float StepInterval = 0.11f;

  [NonSerialized]
  public static float PatrolRange = 90.0f;

  [NonSerialized]
  public static float TurnAngle = 45.0f;
  [NonSerialized]
  public static float ChaseRange = 100.0f;
  [NonSerialized]
  public static float ChaseSpeedScale = 0.8f;

  [NonSerialized]
  public static float MaxChaseDistance = 800.0f;

  [NonSerialized]
  public static int FrameRate = 60;

  [NonSerialized]
  public static int MaxFrames = 100;

  [NonSerialized]
  public static float DashDuration = 2.0f;

  /// <summary>
  /// Sight uses 70 and hearing uses 50 on the same NPCData.mPower entry, so for one lev
  /// GetHearingRange is always 5/7 of GetSightRange.
  /// </summary>
  [NonSerialized]
  private static float SKILL_ATTACK_COMPENSATION = 70.0f;

  [NonSerialized]
  private static float HEARING_COMPENSATION = 50.0f;

  [NonSerialized]
  private static float skill_Power_Compensation1 = 0.75f;

  [NonSerialized]
  private static float skill_Power_Compensation2 = 0.33333f;

  /// <summary>
  /// At 12 this is the largest attack-count factor in the file, three times that of the 180 and 190
  /// classes.
  /// </summary>
  [NonSerialized]
  private static float gauageBombCompensation = 12.0f;  

  [NonSerialized]
  public static float  HitRadius = 0.1f;

  /// <summary>
  /// One rectangle spanning x 0.50390625 to 0.8378906 and y 0.3359375 to 0.6640625.
  /// </summary>
  [NonSerialized]
  public static Vector2[] IdleFrameUvs = new Vector2[] {         //NPC UV값
     new Vector2(0.50390625f, 0.3359375f),
     new Vector2(0.8378906f, 0.3359375f),
     new Vector2(0.50390625f, 0.6640625f  ),
     new Vector2(0.8378906f, 0.6640625f)
           };

  [NonSerialized]
  public static int IdleFrameCount = 10;

  [NonSerialized]
  public static float[] IdleDurations = new float[] {  //모션 uv 테이블
    0.0f
          };

  [NonSerialized]
  public static int[] IdleIndices = new int[1];  //NPC 모션정보 테이블

  [NonSerialized]
  public static float FrameStep = 0.125f;

  /// <summary>
  /// Two rectangles. The first recurs as the third rectangle of AttackFrameUvs, and the second as
  /// its second and fourth.
  /// </summary>
  [NonSerialized]
  public static Vector2[] WalkFrameUvs = new Vector2[] {
     new Vector2(0.31445312f, 0.66796875f), 
     new Vector2(0.6484375f, 0.66796875f), 
     new Vector2(0.31445312f, 0.99609375f  ), 
     new Vector2(0.6484375f, 0.99609375f), 
					
     new Vector2(0.65234375f, 0.66796875f),   	       
     new Vector2(0.9863281f, 0.66796875f), 
     new Vector2(0.65234375f, 0.99609375f),    
     new Vector2(0.9863281f, 0.99609375f)
            };

  [NonSerialized]
  public static int WalkFrameCount = 10;

  [NonSerialized]
  public static float[] WalkTimings = new float[] {  
    0.0f, 0.1f
          };

  [NonSerialized]
  public static int[] WalkIndices = new int[1];  


  [NonSerialized]
  public static float AttackSpeed = 1.0f;

  /// <summary>
  /// Only the first rectangle is new; the rest repeat WalkFrameUvs, and AttackTimings and
  /// AttackIndices below each have four entries.
  /// </summary>
  [NonSerialized]
  public static Vector2[] AttackFrameUvs = new Vector2[] {
     new Vector2(0.16601562f, 0.3359375f), 
     new Vector2(0.5f, 0.3359375f), 
     new Vector2(0.16601562f, 0.6640625f  ), 
     new Vector2(0.5f, 0.6640625f), 
					
     new Vector2(0.65234375f, 0.66796875f),   	       
     new Vector2(0.9863281f, 0.66796875f), 
     new Vector2(0.65234375f, 0.99609375f),    
     new Vector2(0.9863281f, 0.99609375f),
					
     new Vector2(0.31445312f, 0.66796875f), 
     new Vector2(0.6484375f, 0.66796875f), 
     new Vector2(0.31445312f, 0.99609375f  ), 
     new Vector2(0.6484375f, 0.99609375f), 
					
     new Vector2(0.65234375f, 0.66796875f),   	       
     new Vector2(0.9863281f, 0.66796875f), 
     new Vector2(0.65234375f, 0.99609375f),    
     new Vector2(0.9863281f, 0.99609375f)
            };

  [NonSerialized]
  public static int AttackFrameCount = 10;

  [NonSerialized]
  public static float[] AttackTimings = new float[] {  
    0.0f  ,0.85f,0.9f ,0.975f
          };

  [NonSerialized]
  public static int[] AttackIndices = new int[] {  0      ,    1,   2,    3  };  


  [NonSerialized]
  public static float NoTargetDistance = 99999.0f;

  /// <summary>
  /// A single rectangle with a y span of 0.00390625 to 0.33203125.
  /// </summary>
  [NonSerialized]
  public static Vector2[] DeathFrameUvs = new Vector2[] {
     new Vector2(0.31445312f, 0.00390625f), 
     new Vector2(0.6484375f, 0.00390625f), 
     new Vector2(0.31445312f, 0.33203125f  ), 
     new Vector2(0.6484375f, 0.33203125f), 
            };

  [NonSerialized]
  public static int DeathFrameCount = 10;

  [NonSerialized]
  public static float[] DeathDurations = new float[] {  
    0.0f
          };

  [NonSerialized]
  public static int[] DeathIndices = new int[1]; 

  /// <summary>
  /// Computes 70 × NPCData.mPower[lev], so an entry of 2 gives 140.
  /// </summary>
  public static float GetSightRange(int lev)
  {
    float dmg = SKILL_ATTACK_COMPENSATION * NPCData.mPower[lev]; 
    return dmg;
  }

  /// <summary>
  /// Computes 50 × the same mPower entry, so an entry of 2 gives 100.
  /// </summary>
  public static float GetHearingRange(int lev)
  {
    float dmg = HEARING_COMPENSATION * NPCData.mPower[lev]; 
    return dmg;
  }

  /// <summary>
  /// Computes 0.75 × NPCData.mHit[lev], so an entry of 8 gives 6.
  /// </summary>
  public static float GetWalkSpeed(int lev)
  {
    float dmg = skill_Power_Compensation1 * NPCData.mHit[lev];
    return dmg;
  }

  /// <summary>
  /// Returns 0.33333 at every lev. The 180 and 190 classes share this factor, but here there is no
  /// branch returning 0.66666 for low levels.
  /// </summary>
  public static float GetIdleDelay(int lev)
  {
    float FirePoin1 = skill_Power_Compensation2;

    return FirePoin1;
  }

  /// <summary>
  /// Computes (int)(12 × NPCData.mBcost[lev]), truncated toward zero, so an entry of 2 gives 24.
  /// </summary>
  public static int GetAttackCount(int lev)
  {
    int mTarget = (int)(gauageBombCompensation * NPCData.mBcost[lev]);
    return mTarget;
  }
}
