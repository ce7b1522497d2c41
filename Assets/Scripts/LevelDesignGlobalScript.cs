using System;

/// <summary>
/// Builds the level design of the level about to start, and gives the weapon buff that a level
/// grants at each progress step.
/// </summary>
[Serializable]
public class LevelDesignGlobalScript
{
    // Weapon attack-up buff (PossiveGeneralLogicDataV2 rank) granted by progress steps 1 to 8.
    [NonSerialized]
    private static int[] ProgressBuffIds = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };

    [NonSerialized]
    private static float[] ProgressBuffRatios = new float[] { 0f, 0.05f, 0.08f, 0.1f, 0.12f, 0.15f, 0.18f, 0.2f, 0.25f };

    public static BaseLevelDesign GenerateLevelDesign()
    {
        int levelId = LevelGeneralLogicV2.GetLevelId();
        int levelType = LevelGeneralLogicV2.GetLevelType();
        int variant = LevelGeneralLogicV2.GetLevelVariant();
        if (LevelGeneralLogicV2.GetIsSpecialLevel())
        {
            return new TestPvPLevel();
        }
        if (levelId == MapGeneralLogicDataV2.FIRST_LEVEL_ID)
        {
            return new LevelDesignTutorial();
        }
        if (levelType == MapGeneralLogicDataV2.izt)
        {
            return new LevelDesignWorldBoss(levelId, LevelGeneralLogicV2.GetDifficulty());
        }
        if (levelType == MapGeneralLogicDataV2.izu)
        {
            return new LevelDesignChallengeV3(levelId, LevelGeneralLogicV2.GetLevelMode(), LevelGeneralLogicV2.GetProgress(), LevelGeneralLogicV2.GetDynamicHardLevel());
        }
        if (levelType == MapGeneralLogicDataV2.izq)
        {
            return new LevelDesignEndless(0, variant);
        }
        if (levelType == MapGeneralLogicDataV2.izs)
        {
            return new LevelDesignV3A("Data/Levels/Community/Level" + variant, LevelGeneralLogicV2.GetDynamicHardLevel());
        }
        if (levelType == MapGeneralLogicDataV2.izv)
        {
            return new LevelDesignV3C(levelId, variant);
        }
        return new LevelDesignSuperV3A(levelId, variant, LevelGeneralLogicV2.GetDifficulty(), LevelGeneralLogicV2.GetDynamicHardLevel());
    }

    public static int GetLevelBuffID(int levelId, int progress)
    {
        if (progress <= 0)
        {
            return 0;
        }
        // The weapon favoured moves on with the level, so neighbouring levels favour different
        // weapons.
        return ProgressBuffIds[1 + (levelId + progress - 1) % (ProgressBuffIds.Length - 1)];
    }

    public static float GetLevelBuffRatio(int levelId, int progress)
    {
        return ProgressBuffRatios[UnityEngine.Mathf.Clamp(progress, 0, ProgressBuffRatios.Length - 1)];
    }
}
