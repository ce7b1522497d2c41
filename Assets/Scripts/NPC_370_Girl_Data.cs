/*
 * Holds static per-level tuning tables for a boss NPC, along with fixed constants and arrays of
 * Vector2 coordinates. LoadLevelParams sizes every table from NUM_BOSS_LEVELS and fills them in
 * one aligned pass. Each getter routes a level through FindLevelIndex to pick the slot shared by
 * all tables. GetDamageScale combines the private DamageScaleRatio with an entry from NPCData.bng.
 * The tables are null until LoadLevelParams runs, so it must be called before any getter.
 */
using UnityEngine;

/// <summary>
/// NPC 370 流血魔女  数据文件 
/// </summary>

[System.Serializable]
public class NPC_370_Girl_Data
{
    /// <summary>
    /// Holds the level thresholds. FindLevelIndex returns the first slot whose threshold is at
    /// least the requested level, and every other table is read at that slot.
    /// </summary>
    public static SafeList<int> BossHardLevels;

    public static SafeList<float> BossHpMaxValues;
    public static SafeList<float> SkillStrikeCd;
    public static SafeList<float> SkillStrikeStartCd;
    public static SafeList<float> SkillNormalCd;
    public static SafeList<float> SkillNormalStartCd;

    public static SafeList<float> SkillDarkSealCd;
    public static SafeList<float> SkillDarkSealStartCd;
    public static SafeList<float> SkillDarkWaveCd;
    public static SafeList<float> SkillDarkWaveStartCd;
    public static SafeList<float> NormalAttackValues;
    public static SafeList<float> NormalAttackRanges;
    public static SafeList<float> NormalRetreatDistances;

    public static SafeList<float> StrikeAttackValues;
    public static SafeList<float> StrikeAttackRanges;
    public static SafeList<float> StrikeRetreatDistances;
    public static SafeList<float> StrikeMaxDistances;
    public static SafeList<float> StrikeCurrentHpAttackRatios;

    /// <summary>
    /// WaveNums is the only table here besides BossHardLevels that holds ints. Its values are
    /// truncated from floats when loaded.
    /// </summary>
    public static SafeList<int> WaveNums;
    public static SafeList<float> WaveMaxAngles;
    public static SafeList<float> WaveSpeeds;
    public static SafeList<float> WaveMinSpeeds;
    public static SafeList<float> WaveRanges;
    public static SafeList<float> WaveAttackValues;
    public static SafeList<float> WaveRetreatDistances;
    public static SafeList<float> WaveCurrentHpAttackRatios;

    public static SafeList<float> SealMinRadiuses;
    public static SafeList<float> SealMaxRadiuses;
    public static SafeList<float> SealShrinkSpeeds;
    public static SafeList<float> ImprisonTimes;
    public static SafeList<float> HardSkinDamageReduces;

    /// <summary>
    /// Private, so within this class it is reached only through GetDamageScale, which uses it as
    /// the multiplier.
    /// </summary>
    private static float DamageScaleRatio;
    public static int ExtraIntOne;
    public static int ExtraIntTwo;

    /// <summary>
    /// These values are public static and not readonly, so a write from any code changes what every
    /// later reader gets.
    /// </summary>
    public static float ConfigValueA = 190;
    public static float ConfigValueB = 130f;
    public static float ConfigValueC = 1300f;
    public static float ConfigRatio = 0.8f;
    public static int State4 = 4;
    public static int State5 = 5;
    public static int State6 = 6;
    public static int State7 = 7;

    public static float SmallRatio = 0.1f;

    /// <summary>
    /// Each UvFrameSet array stores its Vector2 entries in groups of four. Sets A, D, E and F hold
    /// one group, B holds two, and C holds four.
    /// </summary>
    public static Vector2[] UvFrameSetA = new Vector2[] { new Vector2(0.609375f, 0.009765625f), new Vector2(0.87109375f, 0.25585938f), new Vector2(0.87109375f, 0.009765625f), new Vector2(0.609375f, 0.25585938f) };
    public static int FrameCountA = 18;
    public static float[] FrameValuesA = new float[1];
    public static int[] FrameIndicesA = new int[1];
    public static float FrameStepA = 0.125f;

    public static Vector2[] UvFrameSetB = new Vector2[] { new Vector2(0.44921875f, 0.5097656f), new Vector2(0.7109375f, 0.7558594f), new Vector2(0.7109375f, 0.5097656f), new Vector2(0.44921875f, 0.7558594f), new Vector2(0.32617188f, 0.25976562f), new Vector2(0.5878906f, 0.5058594f), new Vector2(0.5878906f, 0.25976562f), new Vector2(0.32617188f, 0.5058594f) };
    public static int FrameCountB = 18;
    public static float[] FrameValuesB = new float[] { 0f, 0.1f };
    public static int[] FrameIndicesB = new int[1];
    public static float FrameStepB = 1f;

    public static Vector2[] UvFrameSetC = new Vector2[] { new Vector2(0.5917969f, 0.25976562f), new Vector2(0.8535156f, 0.5058594f), new Vector2(0.8535156f, 0.25976562f), new Vector2(0.5917969f, 0.5058594f), new Vector2(0.44921875f, 0.5097656f), new Vector2(0.7109375f, 0.7558594f), new Vector2(0.7109375f, 0.5097656f), new Vector2(0.44921875f, 0.7558594f), new Vector2(0.32617188f, 0.25976562f), new Vector2(0.5878906f, 0.5058594f), new Vector2(0.5878906f, 0.25976562f), new Vector2(0.32617188f, 0.5058594f), new Vector2(0.44921875f, 0.5097656f), new Vector2(0.7109375f, 0.7558594f), new Vector2(0.7109375f, 0.5097656f), new Vector2(0.44921875f, 0.7558594f) };
    public static int FrameCountC = 18;
    public static float[] FrameValuesC = new float[] { 0f, 0.85f, 0.9f, 0.975f };
    public static int[] FrameIndicesC = new int[] { 0, 1, 2, 3 };
    public static float FrameLimitC = 99999f;

    public static Vector2[] UvFrameSetD = new Vector2[] { new Vector2(0.71484375f, 0.5097656f), new Vector2(0.9765625f, 0.7558594f), new Vector2(0.9765625f, 0.5097656f), new Vector2(0.71484375f, 0.7558594f) };
    public static int FrameCountD = 18;
    public static float[] FrameValuesD = new float[1];
    public static int[] FrameIndicesD = new int[1];

    /// <summary>
    /// IdA and IdB are followed by their own frame count, limit, value and index arrays (the E and
    /// F groups). Each array is a separate object, so editing one set leaves the others untouched.
    /// </summary>
    public static int IdA = 101;
    public static int FrameCountE = 18;
    public static float FrameLimitE = 99999f;
    public static float[] FrameValuesE = new float[1];
    public static int[] FrameIndicesE = new int[1];
    public static Vector2[] UvFrameSetE = new Vector2[] { new Vector2(0.44921875f, 0.5097656f), new Vector2(0.7109375f, 0.7558594f), new Vector2(0.7109375f, 0.5097656f), new Vector2(0.44921875f, 0.7558594f) };

    public static int IdB = 102;
    public static int FrameCountF = 18;
    public static float FrameLimitF = 99999f;
    public static float[] FrameValuesF = new float[1];
    public static int[] FrameIndicesF = new int[1];
    public static Vector2[] UvFrameSetF = new Vector2[] { new Vector2(0.32617188f, 0.25976562f), new Vector2(0.5878906f, 0.5058594f), new Vector2(0.5878906f, 0.25976562f), new Vector2(0.32617188f, 0.5058594f) };

    /// <summary>
    /// length is NUM_BOSS_LEVELS plus one, so with NUM_BOSS_LEVELS = 2 each JSON array is read at
    /// indices 0, 1 and 2. Every table is recreated at that same length, which keeps the result of
    /// FindLevelIndex a valid index for all of them.
    /// </summary>
    public static void LoadLevelParams(SimpleJSON.JSONNode itemJson)
    {
        int length; length = default(int);
        int i; i = default(int);

        length = (itemJson["NUM_BOSS_LEVELS"].AsInt + 1);
        // New lists replace any left from an earlier load; nothing is merged.
        BossHardLevels = new SafeList<int>(length);
        BossHpMaxValues = new SafeList<float>(length);
        SkillStrikeCd = new SafeList<float>(length);
        SkillStrikeStartCd = new SafeList<float>(length);
        SkillNormalCd = new SafeList<float>(length);
        SkillNormalStartCd = new SafeList<float>(length);
        SkillDarkSealCd = new SafeList<float>(length);
        SkillDarkSealStartCd = new SafeList<float>(length);
        SkillDarkWaveCd = new SafeList<float>(length);
        SkillDarkWaveStartCd = new SafeList<float>(length);
        NormalAttackValues = new SafeList<float>(length);
        NormalAttackRanges = new SafeList<float>(length);
        NormalRetreatDistances = new SafeList<float>(length);
        StrikeAttackValues = new SafeList<float>(length);
        StrikeAttackRanges = new SafeList<float>(length);
        StrikeRetreatDistances = new SafeList<float>(length);
        StrikeMaxDistances = new SafeList<float>(length);
        StrikeCurrentHpAttackRatios = new SafeList<float>(length);
        WaveNums = new SafeList<int>(length);
        WaveMaxAngles = new SafeList<float>(length);
        WaveSpeeds = new SafeList<float>(length);
        WaveMinSpeeds = new SafeList<float>(length);
        WaveRanges = new SafeList<float>(length);
        WaveAttackValues = new SafeList<float>(length);
        WaveRetreatDistances = new SafeList<float>(length);
        WaveCurrentHpAttackRatios = new SafeList<float>(length);
        SealMinRadiuses = new SafeList<float>(length);
        SealMaxRadiuses = new SafeList<float>(length);
        SealShrinkSpeeds = new SafeList<float>(length);
        ImprisonTimes = new SafeList<float>(length);
        HardSkinDamageReduces = new SafeList<float>(length);

        i = 0;
        // Slot i of each table is filled from element i of its JSON array in the same iteration,
        // keeping all tables aligned by level slot.
        for (; (i < length); i++)
        {
            BossHardLevels[i] = itemJson["BOSS_LEVEL_HARDLEVEL"][i].AsInt;

            BossHpMaxValues[i] = itemJson["BOSS_HP_MAX_VALUES"][i].AsFloat;
            SkillStrikeCd[i] = itemJson["SKILL_STRIKE_CD"][i].AsFloat;
            SkillStrikeStartCd[i] = itemJson["SKILL_STRIKE_START_CD"][i].AsFloat;
            SkillNormalCd[i] = itemJson["SKILL_NORMAL_CD"][i].AsFloat;
            SkillNormalStartCd[i] = itemJson["SKILL_NORMAL_START_CD"][i].AsFloat;
            SkillDarkSealCd[i] = itemJson["SKILL_DARK_SEAL_CD"][i].AsFloat;
            SkillDarkSealStartCd[i] = itemJson["SKILL_DARK_SEAL_START_CD"][i].AsFloat;
            SkillDarkWaveCd[i] = itemJson["SKILL_DARK_WAVE_CD"][i].AsFloat;
            SkillDarkWaveStartCd[i] = itemJson["SKILL_DARK_WAVE_START_CD"][i].AsFloat;
            NormalAttackValues[i] = itemJson["NORMAL_ATTACK_VALUE"][i].AsFloat;
            NormalAttackRanges[i] = itemJson["NORMAL_ATTACK_RANGE"][i].AsFloat;
            NormalRetreatDistances[i] = itemJson["NORMAL_RETREAT_DISTANCE"][i].AsFloat;
            StrikeAttackValues[i] = itemJson["STRIKE_ATTACK_VALUE"][i].AsFloat;
            StrikeAttackRanges[i] = itemJson["STRIKE_ATTACK_RANGE"][i].AsFloat;
            StrikeRetreatDistances[i] = itemJson["STRIKE_RETREAT_DISTANCE"][i].AsFloat;
            StrikeMaxDistances[i] = itemJson["STRIKE_MAX_DISTANCE"][i].AsFloat;
            StrikeCurrentHpAttackRatios[i] = itemJson["STRIKE_CURRENT_HP_ATTACK_RATIO"][i].AsFloat;
            // WAVE_NUM is read as a float and cast, which truncates toward zero: 2.9 becomes 2 and
            // -1.5 becomes -1.
            WaveNums[i] = (int)itemJson["WAVE_NUM"][i].AsFloat;
            WaveMaxAngles[i] = itemJson["WAVE_MAX_ANGLE"][i].AsFloat;
            WaveSpeeds[i] = itemJson["WAVE_SPEED"][i].AsFloat;
            WaveMinSpeeds[i] = itemJson["WAVE_MIN_SPEED"][i].AsFloat;
            WaveRanges[i] = itemJson["WAVE_RANGE"][i].AsFloat;
            WaveAttackValues[i] = itemJson["WAVE_ATTACK_VALUE"][i].AsFloat;
            WaveRetreatDistances[i] = itemJson["WAVE_RETREAT_DISTANCE"][i].AsFloat;
            WaveCurrentHpAttackRatios[i] = itemJson["WAVE_CURRENT_HP_ATTACK_RATIO"][i].AsFloat;
            SealMinRadiuses[i] = itemJson["SEAL_MIN_RADIUS"][i].AsFloat;
            SealMaxRadiuses[i] = itemJson["SEAL_MAX_RADIUS"][i].AsFloat;
            SealShrinkSpeeds[i] = itemJson["SEAL_SHRINK_SPEED"][i].AsFloat;
            ImprisonTimes[i] = itemJson["IMPRISON_TIME"][i].AsFloat;
            HardSkinDamageReduces[i] = itemJson["HARD_SKIN_DAMAGE_REDUCE"][i].AsFloat;
        }
    }
    /// <summary>
    /// Each getter resolves lv through FindLevelIndex and returns the stored value unchanged. A
    /// level between thresholds therefore takes the values of the next higher threshold.
    /// </summary>
    public static float GetBossHpMax(int lv)
    {
        var index = FindLevelIndex(lv);
        return BossHpMaxValues[index];
    }

    public static float GetSkillStrikeCd(int lv)
    {
        var index = FindLevelIndex(lv);
        return SkillStrikeCd[index];
    }

    public static float GetSkillStrikeStartCd(int lv)
    {
        var index = FindLevelIndex(lv);
        return SkillStrikeStartCd[index];
    }

    public static float GetSkillNormalCd(int lv)
    {
        var index = FindLevelIndex(lv);
        return SkillNormalCd[index];
    }

    public static float GetSkillNormalStartCd(int lv)
    {
        var index = FindLevelIndex(lv);
        return SkillNormalStartCd[index];
    }

    public static float GetSkillDarkSealCd(int lv)
    {
        var index = FindLevelIndex(lv);
        return SkillDarkSealCd[index];
    }

    public static float GetSkillDarkSealStartCd(int lv)
    {
        var index = FindLevelIndex(lv);
        return SkillDarkSealStartCd[index];
    }

    public static float GetSkillDarkWaveCd(int lv)
    {
        var index = FindLevelIndex(lv);
        return SkillDarkWaveCd[index];
    }

    public static float GetSkillDarkWaveStartCd(int lv)
    {
        var index = FindLevelIndex(lv);
        return SkillDarkWaveStartCd[index];
    }

    public static float GetNormalAttackValue(int lv)
    {
        var index = FindLevelIndex(lv);
        return NormalAttackValues[index];
    }

    public static float GetNormalAttackRange(int lv)
    {
        var index = FindLevelIndex(lv);
        return NormalAttackRanges[index];
    }

    public static float GetNormalRetreatDistance(int lv)
    {
        var index = FindLevelIndex(lv);
        return NormalRetreatDistances[index];
    }

    public static float GetStrikeAttackValue(int lv)
    {
        var index = FindLevelIndex(lv);
        return StrikeAttackValues[index];
    }

    public static float GetStrikeAttackRange(int lv)
    {
        var index = FindLevelIndex(lv);
        return StrikeAttackRanges[index];
    }

    public static float GetStrikeRetreatDistance(int lv)
    {
        var index = FindLevelIndex(lv);
        return StrikeRetreatDistances[index];
    }

    public static float GetStrikeMaxDistance(int lv)
    {
        var index = FindLevelIndex(lv);
        return StrikeMaxDistances[index];
    }

    public static float GetStrikeCurrentHpAttackRatio(int lv)
    {
        var index = FindLevelIndex(lv);
        return StrikeCurrentHpAttackRatios[index];
    }

    /// <summary>
    /// Returns the int already truncated at load time, so no rounding happens here.
    /// </summary>
    public static int GetWaveNum(int lv)
    {
        var index = FindLevelIndex(lv);
        return WaveNums[index];
    }

    public static float GetWaveMaxAngle(int lv)
    {
        var index = FindLevelIndex(lv);
        return WaveMaxAngles[index];
    }

    public static float GetWaveSpeed(int lv)
    {
        var index = FindLevelIndex(lv);
        return WaveSpeeds[index];
    }

    public static float GetWaveMinSpeed(int lv)
    {
        var index = FindLevelIndex(lv);
        return WaveMinSpeeds[index];
    }

    public static float GetWaveRange(int lv)
    {
        var index = FindLevelIndex(lv);
        return WaveRanges[index];
    }

    public static float GetWaveAttackValue(int lv)
    {
        var index = FindLevelIndex(lv);
        return WaveAttackValues[index];
    }

    public static float GetWaveRetreatDistance(int lv)
    {
        var index = FindLevelIndex(lv);
        return WaveRetreatDistances[index];
    }

    public static float GetWaveCurrentHpAttackRatio(int lv)
    {
        var index = FindLevelIndex(lv);
        return WaveCurrentHpAttackRatios[index];
    }

    public static float GetSealMinRadius(int lv)
    {
        var index = FindLevelIndex(lv);
        return SealMinRadiuses[index];
    }

    public static float GetSealMaxRadius(int lv)
    {
        var index = FindLevelIndex(lv);
        return SealMaxRadiuses[index];
    }

    public static float GetSealShrinkSpeed(int lv)
    {
        var index = FindLevelIndex(lv);
        return SealShrinkSpeeds[index];
    }

    public static float GetImprisonTime(int lv)
    {
        var index = FindLevelIndex(lv);
        return ImprisonTimes[index];
    }

    /// <summary>
    /// As with every getter here, a level above all thresholds reads the last slot.
    /// </summary>
    public static float GetHardSkinDamageReduce(int lv)
    {
        var index = FindLevelIndex(lv);
        return HardSkinDamageReduces[index];
    }

    /// <summary>
    /// Scans BossHardLevels from slot 0 for the first threshold that is at least lv. Example with
    /// thresholds [1, 5, 9]: lv 0 or 1 gives 0, lv 6 gives 2, and lv 12 matches none and falls back
    /// to 2. The thresholds must ascend for the next-higher rule to hold.
    /// </summary>
    public static int FindLevelIndex(int lv)
    {
        int index; index = default(int);
        index = 0;

        while (index < BossHardLevels.length)
        {
            if (lv <= BossHardLevels[index])
            {
                return index;
            }
            else
            {
                index++;
            }
        }

        // Clamps levels above every threshold to the last slot. An empty table gives -1.
        return (BossHardLevels.length - 1);
    }

    /// <summary>
    /// Multiplies DamageScaleRatio by the entry of NPCData.bng at id and casts the product to int,
    /// which truncates toward zero. Example: a ratio of 0.5 and an entry of 7 give 3.5, which
    /// becomes 3. id must be a valid index into NPCData.bng.
    /// </summary>
    public static int GetDamageScale(int id)
    {
        return (int)(DamageScaleRatio * NPCData.bng[id]);
    }
}
