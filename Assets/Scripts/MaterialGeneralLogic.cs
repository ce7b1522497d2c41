/*
 * Loads a tab-separated material table from an asset into parallel static columns, where each
 * row's position in the file is its index, and computes level-scaled numbers from two of its float
 * pairs. Load counts rows up to the first empty line and sizes every column to that count plus
 * one, so index 0 stays unused. It then parses each row into the columns. Reload reruns Load,
 * replacing every column. The value getters read these columns, so Load must run before them.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class MaterialGeneralLogic
{
    [System.NonSerialized]
    public static int Count;

    [System.NonSerialized]
    public static string[] Names;

    [System.NonSerialized]
    public static SafeList<int> Kinds;

    [System.NonSerialized]
    public static SafeList<int> Values;

    [System.NonSerialized]
    public static SafeList<int> Rarities;

    [System.NonSerialized]
    public static SafeList<int> Prices;

    [System.NonSerialized]
    public static SafeList<int> IconIds;

    [System.NonSerialized]
    public static SafeList<float> FirstBase;

    [System.NonSerialized]
    public static SafeList<float> FirstGrowth;

    [System.NonSerialized]
    public static SafeList<float> SecondBase;

    [System.NonSerialized]
    public static SafeList<float> SecondGrowth;

    [System.NonSerialized]
    public static SafeList<int> MaxLevels;

    [System.NonSerialized]
    public static int[] Column11;

    [System.NonSerialized]
    public static int[] Column12;

    [System.NonSerialized]
    public static int[] Column13;

    [System.NonSerialized]
    public static int[] Column14;

    [System.NonSerialized]
    public static int[] Column16;

    [System.NonSerialized]
    public static SafeList<int> CurrentValues;

    /// <summary>
    /// Rarity after evolution; it starts as the table rarity and EquipmentGeneralLogicData raises
    /// it.
    /// </summary>
    [System.NonSerialized]
    public static SafeList<int> FinalRarities;

    /// <summary>
    /// Meta IDs (3000 + row) in table order from index 1; index 0 is unused.
    /// </summary>
    [System.NonSerialized]
    public static int[] materilaIDArray;

    /// <summary>
    /// Text IDs of the drop hint: the title is the material's name (column 12), the description
    /// column 14.
    /// </summary>
    [System.NonSerialized]
    public static int[] TitleTextIds;

    [System.NonSerialized]
    public static int[] DescTextIds;

    [System.NonSerialized]
    public static string DataPath = "Data/MaterialData";

    public static void Load()
    {
        int i = 0;
        int excelId = 0;
        TextAsset data = AssetBundleData.LoadAsset(DataPath) as TextAsset;
        // The text is split on the first character of GlobalVars.NewlineToken only.
        string[] array = data.text.Split(new char[] { GlobalVars.NewlineToken[0] });
        i = 0;
        // This stops i at the first empty line, or at the line count if there is none. For lines
        // "h", "a", "b", "" it gives i = 3, num2 = 2, columns of length 3, and parsed rows 1 and
        // 2. The line at index 0 is never parsed.
        while (i < array.Length)
        {
            if (array[i].Length < 1)
            {
                break;
            }
            i += 1;
        }
        // An empty first line gives num2 = -1, so Count is -1 and no row is parsed.
        int num2 = (i - 1);
        Names = new string[num2 + 1];
        Kinds = new SafeList<int>(num2 + 1);
        Values = new SafeList<int>(num2 + 1);
        Rarities = new SafeList<int>(num2 + 1);
        Prices = new SafeList<int>(num2 + 1);
        IconIds = new SafeList<int>(num2 + 1);
        FirstBase = new SafeList<float>(num2 + 1);
        FirstGrowth = new SafeList<float>(num2 + 1);
        SecondBase = new SafeList<float>(num2 + 1);
        SecondGrowth = new SafeList<float>(num2 + 1);
        MaxLevels = new SafeList<int>(num2 + 1);
        Column11 = new int[num2 + 1];
        Column12 = new int[num2 + 1];
        Column13 = new int[num2 + 1];
        Column14 = new int[num2 + 1];
        Column16 = new int[num2 + 1];
        CurrentValues = new SafeList<int>(num2 + 1);
        FinalRarities = new SafeList<int>(num2 + 1);
        materilaIDArray = new int[num2 + 1];
        // These are the same array objects as Column12 and Column14, not copies, so a write
        // through either name shows in both.
        TitleTextIds = Column12;
        DescTextIds = Column14;
        Count = num2;
        string[] array2 = null;
        i = 1;
        while (i <= num2)
        {
            array2 = array[i].Split(new char[] { GlobalVars.TabToken[0] });
            // A row with fewer than 17 fields leaves its plain-array columns at 0 and its name
            // null, but the copies below still run for that index. Field 15 is never read.
            if (array2.Length >= 17)
            {
                Names[i] = array2[0];
                Kinds[i] = UnityBuiltins.parseInt(array2[1]);
                Values[i] = UnityBuiltins.parseInt(array2[2]);
                Rarities[i] = UnityBuiltins.parseInt(array2[3]);
                Prices[i] = UnityBuiltins.parseInt(array2[4]);
                IconIds[i] = UnityBuiltins.parseInt(array2[5]);
                FirstBase[i] = UnityBuiltins.parseFloat(array2[6]);
                FirstGrowth[i] = UnityBuiltins.parseFloat(array2[7]);
                SecondBase[i] = UnityBuiltins.parseFloat(array2[8]);
                SecondGrowth[i] = UnityBuiltins.parseFloat(array2[9]);
                MaxLevels[i] = UnityBuiltins.parseInt(array2[10]);
                Column11[i] = UnityBuiltins.parseInt(array2[11]);
                Column12[i] = UnityBuiltins.parseInt(array2[12]);
                Column13[i] = UnityBuiltins.parseInt(array2[13]);
                Column14[i] = UnityBuiltins.parseInt(array2[14]);
                Column16[i] = UnityBuiltins.parseInt(array2[16]);
            }
            // The working value and final rarity start from the table values, so later changes
            // leave Values and Rarities as loaded.
            CurrentValues[i] = Values[i];
            FinalRarities[i] = Rarities[i];
            materilaIDArray[i] = 3000 + i;
            i += 1;
        }
    }

    /// <summary>
    /// Every column is replaced by new arrays, so changes to CurrentValues or FinalRarities are
    /// lost.
    /// </summary>
    public static void Reload()
    {
        Load();
    }

    /// <summary>
    /// The result is base plus (s - 1) growth steps, truncated toward zero by the cast. For
    /// example, base 10, growth 1.5 and s = 2 give 11.5, which becomes 11. When s = 1 the result is
    /// the base alone.
    /// </summary>
    public static int GetFirstValue(int i, int s) =>
        (int)(FirstBase[i] + (s - 1) * FirstGrowth[i]);

    /// <summary>
    /// This uses the same formula as GetFirstValue, applied to the second base and growth columns.
    /// </summary>
    public static int GetSecondValue(int i, int s) =>
        (int)(SecondBase[i] + (s - 1) * SecondGrowth[i]);
}
