/*
 * Stores level progress rows parsed from string columns and answers lookups keyed by level id and
 * team level. ParseLevelRow turns one row into a CLevelProgressLevel and appends it to that
 * level's list, so one level can hold several rows. Each getter scans that list in parse order. It
 * returns a field of the first ranged row that contains the team level, and otherwise the field of
 * the last unranged row. GetMinLv instead falls back to 1. The constructor's size must cover every
 * level id before rows are parsed.
 */
using UnityEngine;

using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

/// <summary>
/// One row of a level's progress table; a row with no "min-max" range is used as the fallback for
/// any team level.
/// </summary>
[Serializable]
public class CLevelProgressLevel
{
    public int recommendedLv;
    public int softcoinAward;
    public int expAward;
    public int dropID;
    public float dropPos;
    public int mapID;

    /// <summary>
    /// Inclusive bounds taken from column 8; both stay 0 on an unranged row.
    /// </summary>
    public int minLv;
    public int maxLv;
    /// <summary>
    /// Decides whether the row competes by range or serves as a fallback row.
    /// </summary>
    public bool ranged;
    
    public bool useDynamicHardlevel;
    public int staticHardLevel;

    public int levelIDV3;
    public int levelModeV3;
}

[Serializable]
public class CLevelMetaData 
{
    /// <summary>
    /// Indexed by level id. Row order in each list matters: an earlier ranged row wins when ranges
    /// overlap, and a later unranged row replaces an earlier one as the fallback.
    /// </summary>
    private List<CLevelProgressLevel>[] progressLevels;

    /// <summary>
    /// Slots 1 through size are created and level ids index them directly, so slot 0 stays null.
    /// </summary>
    public CLevelMetaData(int size)
    {
        // Size plus 1 lets the id equal to size fit: size 5 gives indexes 0 to 5.
        progressLevels = new List<CLevelProgressLevel>[size+1];
        
        for(int i = 1; i <= size; ++i)
            progressLevels[i] = new List<CLevelProgressLevel>();
    }

    /// <summary>
    /// lineData needs at least 13 columns, and column 0 is not read. A non-numeric value in a
    /// parsed column throws FormatException, and nothing is added for that row.
    /// </summary>
    public void ParseLevelRow(string[] lineData)
    {
        // Level id 0 points at the null slot, so the Add at the end throws NullReferenceException.
        int levelID = int.Parse(lineData[1]);

        CLevelProgressLevel newCLevelProgressLevel = new CLevelProgressLevel(); 
        newCLevelProgressLevel.recommendedLv = int.Parse(lineData[2]);
        newCLevelProgressLevel.softcoinAward = int.Parse(lineData[3]);
        newCLevelProgressLevel.expAward = int.Parse(lineData[4]);
        newCLevelProgressLevel.dropID = int.Parse(lineData[5]);
        // InvariantCulture makes "0.5" parse with a dot on any device locale; the int columns use
        // the current culture.
        newCLevelProgressLevel.dropPos = float.Parse(lineData[6], System.Globalization.CultureInfo.InvariantCulture);
        newCLevelProgressLevel.mapID = int.Parse(lineData[7]);
        
        // Column 8 holds a range such as "10-20", and both ends are inclusive; any other text
        // makes the row unranged and leaves min and max at 0.
        Regex re = new Regex(@"(\d+)-(\d+)");
        // The pattern is not anchored, so "10-20-30" matches its first pair. A reversed pair such
        // as "20-10" is stored as it is, and no team level falls inside it.
        Match match = re.Match(lineData[8]);
        if (match.Success)
        {        
            newCLevelProgressLevel.minLv = int.Parse(match.Groups[1].Value);
            newCLevelProgressLevel.maxLv = int.Parse(match.Groups[2].Value);
            newCLevelProgressLevel.ranged = true;
        }
        else
        {
            newCLevelProgressLevel.ranged = false;
        }

        // Any positive number turns the flag on; 0 or a negative number leaves it off.
        newCLevelProgressLevel.useDynamicHardlevel = (int.Parse(lineData[9]) > 0);
        // Column 10 is stored whatever column 9 says, so a row keeps a static value even when its
        // dynamic flag is on.
        newCLevelProgressLevel.staticHardLevel = int.Parse(lineData[10]);

        newCLevelProgressLevel.levelIDV3 = int.Parse(lineData[11]);
        newCLevelProgressLevel.levelModeV3 = int.Parse(lineData[12]);

        // A level id above the size given to the constructor throws IndexOutOfRange.
        progressLevels[levelID].Add(newCLevelProgressLevel);
    }

    /// <summary>
    /// The first ranged row that holds the team level wins; otherwise the last unranged row is
    /// used. With neither, tempLevel is null and this throws. The getters below use the same rule.
    /// </summary>
    public int GetRecommendedLv(int levelID, int teamLevel)
    {
        List<CLevelProgressLevel> clevelProgressLevel = progressLevels[levelID];
        CLevelProgressLevel tempLevel = null;

        // Example rows [unranged A, ranged 10-20 B, unranged C]: team level 15 returns B's value,
        // and team level 25 returns C's value because C overwrote A as the fallback.
        for(int i = 0; i < clevelProgressLevel.Count; ++i)
        {
            if( clevelProgressLevel[i].ranged &&
                teamLevel <= clevelProgressLevel[i].maxLv &&
                teamLevel >= clevelProgressLevel[i].minLv)
            {
                // Returning here stops the scan, so a later unranged row is never looked at once a
                // range matches.
                return clevelProgressLevel[i].recommendedLv;
            }
            
            else if(!clevelProgressLevel[i].ranged)
                tempLevel = clevelProgressLevel[i];
        }

        return tempLevel.recommendedLv;
    }
    
    /// <summary>
    /// Each getter repeats the full scan, so reading several fields for one level walks the list
    /// once per field.
    /// </summary>
    public int GetSoftcoinAward(int levelID, int teamLevel)
    {
        List<CLevelProgressLevel> clevelProgressLevel = progressLevels[levelID];
        CLevelProgressLevel tempLevel = null;

        for(int i = 0; i < clevelProgressLevel.Count; ++i)
        {
            if( clevelProgressLevel[i].ranged &&
                teamLevel <= clevelProgressLevel[i].maxLv &&
                teamLevel >= clevelProgressLevel[i].minLv)
            {
                return clevelProgressLevel[i].softcoinAward;
            }
            
            else if(!clevelProgressLevel[i].ranged)
                tempLevel = clevelProgressLevel[i];
        }

        return tempLevel.softcoinAward;
    }

    public int GetExpAward(int levelID, int teamLevel)
    {
        List<CLevelProgressLevel> clevelProgressLevel = progressLevels[levelID];
        CLevelProgressLevel tempLevel = null;

        for(int i = 0; i < clevelProgressLevel.Count; ++i)
        {
            if( clevelProgressLevel[i].ranged &&
                teamLevel <= clevelProgressLevel[i].maxLv &&
                teamLevel >= clevelProgressLevel[i].minLv)
            {
                return clevelProgressLevel[i].expAward;
            }
            
            else if(!clevelProgressLevel[i].ranged)
                tempLevel = clevelProgressLevel[i];
        }

        return tempLevel.expAward;
    }

    /// <summary>
    /// The drop id comes from column 5 of the chosen row.
    /// </summary>
    public int GetDropId(int levelID, int teamLevel)
    {
        List<CLevelProgressLevel> clevelProgressLevel = progressLevels[levelID];
        CLevelProgressLevel tempLevel = null;

        for(int i = 0; i < clevelProgressLevel.Count; ++i)
        {
            if( clevelProgressLevel[i].ranged &&
                teamLevel <= clevelProgressLevel[i].maxLv &&
                teamLevel >= clevelProgressLevel[i].minLv)
            {
                return clevelProgressLevel[i].dropID;
            }
            
            else if(!clevelProgressLevel[i].ranged)
                tempLevel = clevelProgressLevel[i];
        }

        return tempLevel.dropID;
    }
    
    /// <summary>
    /// Returns the fractional value from column 6 without rounding.
    /// </summary>
    public float GetDropPos(int levelID, int teamLevel)
    {
        List<CLevelProgressLevel> clevelProgressLevel = progressLevels[levelID];
        CLevelProgressLevel tempLevel = null;

        for(int i = 0; i < clevelProgressLevel.Count; ++i)
        {
            if( clevelProgressLevel[i].ranged &&
                teamLevel <= clevelProgressLevel[i].maxLv &&
                teamLevel >= clevelProgressLevel[i].minLv)
            {
                return clevelProgressLevel[i].dropPos;
            }

            else if(!clevelProgressLevel[i].ranged)
                tempLevel = clevelProgressLevel[i];
        }

        return tempLevel.dropPos;
    }

    /// <summary>
    /// The map id comes from column 7 of the chosen row.
    /// </summary>
    public int GetMapId(int levelID, int teamLevel)
    {
        List<CLevelProgressLevel> clevelProgressLevel = progressLevels[levelID];
        CLevelProgressLevel tempLevel = null;

        for(int i = 0; i < clevelProgressLevel.Count; ++i)
        {
            if( clevelProgressLevel[i].ranged &&
                teamLevel <= clevelProgressLevel[i].maxLv &&
                teamLevel >= clevelProgressLevel[i].minLv)
            {
                return clevelProgressLevel[i].mapID;
            }
            
            else if(!clevelProgressLevel[i].ranged)
                tempLevel = clevelProgressLevel[i];
        }

        return tempLevel.mapID;
    }

    /// <summary>
    /// With no matching range and no unranged row this throws rather than returning false.
    /// </summary>
    public bool IsDynamicHardLevel(int levelID, int teamLevel)
    {
        List<CLevelProgressLevel> clevelProgressLevel = progressLevels[levelID];
        CLevelProgressLevel tempLevel = null;

        for(int i = 0; i < clevelProgressLevel.Count; ++i)
        {
            if( clevelProgressLevel[i].ranged &&
                teamLevel <= clevelProgressLevel[i].maxLv &&
                teamLevel >= clevelProgressLevel[i].minLv)
            {
                return clevelProgressLevel[i].useDynamicHardlevel;
            }
            
            else if(!clevelProgressLevel[i].ranged)
                tempLevel = clevelProgressLevel[i];
        }

        return tempLevel.useDynamicHardlevel;
    }

    /// <summary>
    /// Callers pick between this and the dynamic flag; both come from the same chosen row for equal
    /// arguments.
    /// </summary>
    public int GetStaticHardLevel(int levelID, int teamLevel)
    {
        List<CLevelProgressLevel> clevelProgressLevel = progressLevels[levelID];
        CLevelProgressLevel tempLevel = null;

        for(int i = 0; i < clevelProgressLevel.Count; ++i)
        {
            if( clevelProgressLevel[i].ranged &&
                teamLevel <= clevelProgressLevel[i].maxLv &&
                teamLevel >= clevelProgressLevel[i].minLv)
            {
                return clevelProgressLevel[i].staticHardLevel;
            }
            
            else if(!clevelProgressLevel[i].ranged)
                tempLevel = clevelProgressLevel[i];
        }

        return tempLevel.staticHardLevel;
    }

    /// <summary>
    /// The row choice is the same as in GetLevelModeV3, so calls with the same arguments give an id
    /// and mode from one row.
    /// </summary>
    public int GetLevelIdV3(int levelID, int teamLevel)
    {
        List<CLevelProgressLevel> clevelProgressLevel = progressLevels[levelID];
        CLevelProgressLevel tempLevel = null;

        for(int i = 0; i < clevelProgressLevel.Count; ++i)
        {
            if( clevelProgressLevel[i].ranged &&
                teamLevel <= clevelProgressLevel[i].maxLv &&
                teamLevel >= clevelProgressLevel[i].minLv)
            {
                return clevelProgressLevel[i].levelIDV3;
            }
            
            else if(!clevelProgressLevel[i].ranged)
                tempLevel = clevelProgressLevel[i];
        }

        return tempLevel.levelIDV3;
    }

    /// <summary>
    /// Reads column 12 of the chosen row.
    /// </summary>
    public int GetLevelModeV3(int levelID, int teamLevel)
    {
        List<CLevelProgressLevel> clevelProgressLevel = progressLevels[levelID];
        CLevelProgressLevel tempLevel = null;

        for(int i = 0; i < clevelProgressLevel.Count; ++i)
        {
            if( clevelProgressLevel[i].ranged &&
                teamLevel <= clevelProgressLevel[i].maxLv &&
                teamLevel >= clevelProgressLevel[i].minLv)
            {
                return clevelProgressLevel[i].levelModeV3;
            }
            
            else if(!clevelProgressLevel[i].ranged)
                tempLevel = clevelProgressLevel[i];
        }

        return tempLevel.levelModeV3;
    }

    /// <summary>
    /// Unlike the getters above, this ignores unranged rows and returns 1 when no range matches.
    /// </summary>
    public int GetMinLv(int levelID, int teamLevel)
    {
        // Team level 15 with a row "10-20" returns 10. A level that has only unranged rows still
        // returns 1, not those rows' stored 0.
        List<CLevelProgressLevel> clevelProgressLevel = progressLevels[levelID];
        for(int i = 0; i < clevelProgressLevel.Count; ++i)
        {
            if( clevelProgressLevel[i].ranged &&
                teamLevel <= clevelProgressLevel[i].maxLv &&
                teamLevel >= clevelProgressLevel[i].minLv)
            {
                return clevelProgressLevel[i].minLv;
            }
        }

        return 1;
    }
    
    
}
