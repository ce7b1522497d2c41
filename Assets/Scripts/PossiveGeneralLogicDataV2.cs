/*
 * Holds shared tuning values as public static fields and derives two level-scaled integer bonuses
 * from them. Both bonus methods read the player's experience level and cap it at 30. They look up
 * a float multiplier in NPCData.driftingBonus at that level, scale a private per-level base by it
 * and truncate the product to an int. The fields are plain mutable statics, so a value changed at
 * runtime is seen by every later reader, including the two methods.
 */
using System;
using UnityEngine;
using SimpleJSON;

[Serializable()]
public class PossiveGeneralLogicDataV2 {
   
    //Some general attribution
    [NonSerialized] public static float BaseMultiplier = 1;
    [NonSerialized] public static float SlotWidth = 20;
    [NonSerialized] public static float SlotHeight = 20;
    [NonSerialized] public static float PanelMarginLeft = 20;
    [NonSerialized] public static float PanelMarginRight = 20;
    [NonSerialized] public static float PanelMarginTop = 20;
    [NonSerialized] public static float PanelMaxHeight = 150;
    [NonSerialized] public static float ItemPaddingX = 20;
    [NonSerialized] public static float ItemPaddingY = 20;
    [NonSerialized] public static float IconSizeSmall = 20;
    [NonSerialized] public static float IconSizeLarge = 20;
    [NonSerialized] public static float LabelOffset = 20;
    [NonSerialized] public static float ScrollAreaHeight = 280;
    [NonSerialized] public static float BounceDuration = 5;
    [NonSerialized] public static float FadeInDuration = 5;
    [NonSerialized] public static float FadeOutDuration = 5;
    [NonSerialized] public static float ShakeIntensity = 5;
    [NonSerialized] public static float ShakeDuration = 5;
    [NonSerialized] public static float ZoomStep = 1;
    [NonSerialized] public static float PulseDuration = 5;
    [NonSerialized] public static float PulseScale = 5;
    [NonSerialized] public static float TransitionDelay = 5;
    [NonSerialized] public static float TransitionSpeed = 5;
    [NonSerialized] public static float ExitDelay = 5;
    [NonSerialized] public static float ExitScale = 1;
    [NonSerialized] public static float HudOffsetX = 20;
    [NonSerialized] public static float HudOffsetY = 20;
    [NonSerialized] public static float HudSpacing = 20;
    [NonSerialized] public static float HudPadding = 20;
    [NonSerialized] public static float HudMargin = 20;
    [NonSerialized] public static float HudScale = 1;
    [NonSerialized] public static float TooltipOffsetX = 20;
    [NonSerialized] public static float TooltipOffsetY = 20;
    [NonSerialized] public static float TooltipWidth = 20;
    [NonSerialized] public static float TooltipHeight = 20;
    [NonSerialized] public static float TooltipPadding = 20;
    [NonSerialized] public static int MaxRetryCount = 5;
    [NonSerialized] public static float RetryIntervalSeconds = 9;
    [NonSerialized] public static int SessionTimeoutSeconds = 600;
    /// <summary>
    /// Set 50 seconds below SessionTimeoutSeconds.
    /// </summary>
    [NonSerialized] public static int WarningTimeoutSeconds = 550;
    [NonSerialized] public static int ReconnectBatchSize = 50;
    /// <summary>
    /// Base value multiplied in ComputeHighTierBonus; staticHPRegenPerLvl below plays the same role
    /// in ComputeLowTierBonus.
    /// </summary>
    [NonSerialized] private static  int staticHPPerLvl = 3;
    [NonSerialized] private static int staticHPRegenPerLvl = 1;
    
    [NonSerialized] public static int RankOne = 1;
    [NonSerialized] public static int RankTwo = 2;
    [NonSerialized] public static int RankThree = 3;
    [NonSerialized] public static int RankFour = 4;
    [NonSerialized] public static int RankFive = 5;
    [NonSerialized] public static int RankSix = 6;
    [NonSerialized] public static int RankSeven = 7;
    [NonSerialized] public static int RankEight = 8;

    /// <summary>
    /// Slot 0 holds 0 and slots 1 through 8 line up with the values of RankOne to RankEight, so a
    /// rank value can index the table directly as long as those fields keep their initial values.
    /// </summary>
    [NonSerialized] public static int [] ItemIdTable = {
                0, 13055, 13056, 13057, 13058, 13059, 13060, 13061, 13062
    };
    
    public static int ComputeHighTierBonus() {
        // Levels above 30 all use the entry at index 30, so driftingBonus needs at least 31
        // entries; the level is not clamped from below.
        int playerLvl = Mathf.Min(PlayerGeneralLogicV2.GetExpLevel(), 30);
	    float strBonus = NPCData.driftingBonus[playerLvl];
	    // The cast truncates toward zero: for example a multiplier of 1.5 gives 3 * 1.5 = 4.5 and
	    // a result of 4.
	    return (int)(staticHPPerLvl * strBonus);
    }
    public static int ComputeLowTierBonus() {
        int playerLvl = Mathf.Min(PlayerGeneralLogicV2.GetExpLevel(), 30);
	    float driftingBonus = NPCData.driftingBonus[playerLvl];
	    // With the regen base at 1 the result is just the truncated multiplier, so 2.7 yields 2.
	    return (int)(staticHPRegenPerLvl * driftingBonus);
    }
}
