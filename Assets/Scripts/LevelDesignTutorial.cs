using System;
using UnityScript.Lang;

/// <summary>
/// The first level: a short fixed script with a lent squad, and the player never drops below a
/// tenth of the HP.
/// </summary>
[Serializable]
public class LevelDesignTutorial : BaseLevelDesignExt
{
    // Costume, three weapons, three possives, then the role, as InitSquadData reads them.
    [NonSerialized]
    public static int[] TUTORIAL_SQUAD_IDS = new int[] { 1, 1, 2, 0, 1, 0, 0, 1 };

    [NonSerialized]
    public static int[] TUTORIAL_SQUAD_LEVELS = new int[] { 1, 3, 3, 0, 1, 0, 0 };

    [NonSerialized]
    private static readonly UnityScript.Lang.Array TutorialScript = new UnityScript.Lang.Array(new string[] { "wt1", "sna1", "wnl0", "wx900", "sna3", "wnl0", "sd" });

    public LevelDesignTutorial()
    {
        _sceneSuiteID = SceneData.TutorialSuite;
        _levelRightX = _cameraRightX = 1600;
        _destinationX = 1601;
        _levelLeftLock = true;
        _localPlayerBornX = -200;
        _localPlayerBornZ = (GetLevelLowerZ() + GetLevelUpperZ()) / 2;
    }

    public override void InitializeLevel()
    {
        base.InitializeLevel();
        SetMScripts(TutorialScript);
    }

    public override int GetHardLevel()
    {
        return 0;
    }

    public override float GetMinHpRatio()
    {
        return 0.1f;
    }
}
