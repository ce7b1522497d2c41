/*
 * Holds layout numbers and path strings for the in-level interface and HP bars as public static
 * fields. Most values are constants. PanelHeight is instead picked from the screen aspect category
 * reported by GlobalVars. Paths are split between the "InLevelUI" and "InLevelUI_V3" folders, so
 * each one must be kept in step with where its asset lives.
 */
using UnityEngine;
using System;

[System.Serializable]
public class InLevelUIData {
    
    [NonSerialized]
    public static int PanelOffsetX = 75;
    
    [NonSerialized]
    public static int PanelOffsetY = 320;
    /// <summary>
    /// Returns 400 when GlobalVars reports ScreenCategoryWide and 500 for every other category.
    /// </summary>
    private static int ComputePanelHeight(){return (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide)?((int)400):((int)500);}
    
    /// <summary>
    /// Computed once during type initialization, so it keeps the aspect category seen at that
    /// moment. A later change in screen shape does not update it unless some code reassigns the
    /// field.
    /// </summary>
    [NonSerialized]
    public static int PanelHeight = ComputePanelHeight();
    
    /// <summary>
    /// Matches PanelSizeB and PanelSizeC at 223 by 100. They are separate Vector2 fields, so
    /// changing one leaves the others unchanged.
    /// </summary>
    [NonSerialized]
    public static Vector2 PanelSizeA = new Vector2((float)223, (float)100);
    
    [NonSerialized]
    public static Vector2 PanelSizeB = new Vector2((float)223, (float)100);
    
    [NonSerialized]
    public static Vector2 PanelSizeC = new Vector2((float)223, (float)100);
    
    [NonSerialized]
    public static Vector2 IconSize = new Vector2((float)100, (float)100);
    
    /// <summary>
    /// Lies on the 0 to 1 alpha scale, where 0.8 gives partial transparency.
    /// </summary>
    [NonSerialized]
    public static float PanelAlpha = 0.8f;
    
    [NonSerialized]
    public static string BasicCameraPath = "Common/BasicCamera";
    
    [NonSerialized]
    public static string FpsIndicatorPath = "Miscs/FPSIndicator";
    
    [NonSerialized]
    public static string InLevelUIPath = "InLevelUI_V3/InLevelUI_V3";
    
    [NonSerialized]
    public static string HpBarPath = "InLevelUI_V3/HPBar";
    
    [NonSerialized]
    public static string AmmoUiPath = "InLevelUI/AmmoUI";
    
    [NonSerialized]
    public static string KillUiPath = "InLevelUI_V3/KillUI";
    
    [NonSerialized]
    public static string HeadTextPath = "InLevelUI_V3/HeadText";
    
    [NonSerialized]
    public static string ScoreTextPath = "InLevelUI/ScoreText";
    
    [NonSerialized]
    public static string PauseDialogPath = "InLevelUI/LevelPauseDialog";
    
    [NonSerialized]
    public static string QuitDialogPath = "InLevelUI/LevelQuitDialog";
    
    [NonSerialized]
    public static string EndDialogPath = "InLevelUI/LevelEndDialog";
    
    [NonSerialized]
    public static string ChargeDialogPath = "InLevelUI/LevelChargeDialog";
    
    [NonSerialized]
    public static string DialogItemPath = "InLevelUI/DialogItem";
    
    [NonSerialized]
    public static string BossWinEndDialogPath = "InLevelUI/BossLevelWinEndDialog";
    
    [NonSerialized]
    public static string RemindDialogPath = "InLevelUI/LevelRemindDialog";
    
    [NonSerialized]
    public static string SnapShootPath = "InLevelUI_V3/InLevelSnapShoot";
    
    [NonSerialized]
    public static string SnapShootWithPhotoPath = "InLevelUI_V3/InLevelSnapShootWithPhoto";
    
    [NonSerialized]
    public static string EliteHpBarPath = "Effect/Elite/EliteHPBar";
    
    [NonSerialized]
    public static string BossHpBarPath = "Effect/Elite/BossHPBar";
    
    [NonSerialized]
    public static string RemotePlayerHpBarPath = "Player/RemotePlayerHPBar";
    
    [NonSerialized]
    public static string EnemyPlayerHpBarPath = "Player/EnemyPlayerHPBar";
}
