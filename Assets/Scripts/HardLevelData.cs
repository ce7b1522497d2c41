/*
 * Reads HardLevelData into HardLevelBonuses, indexed by row from 1 with row 0 as the header.
 * HardLevelCount holds the number of data rows.
 */
using System;
using UnityEngine;

[Serializable]
public class HardLevelData
{
	public static string HardLevelDataPath ="Data/HardLevelData";
	
	public static int HardLevelCount;
	
	public static SafeList<int> HardLevelBonuses;
	
	public static void LoadHardLevels ()
	{
		TextAsset asset =AssetBundleData.LoadAsset (HardLevelDataPath) as TextAsset;
		string[] lines =asset.text.Split (new char[] {
			GlobalVars.NewlineToken [0]
		});
		int index =0;
		for (; index < lines.Length; index++) {
			// Only a truly empty line stops the count. Whitespace is not trimmed, so a line of
			// only spaces counts as a row.
			if (lines [index].Length < 1) {
				break;
			}
		}
		HardLevelCount =index - 1;
		HardLevelBonuses =new SafeList<int> (HardLevelCount + 1);
		string[] columns =null;
		for (int row =1; row <= HardLevelCount; row++) {
			columns =lines [row].Split (new char[] {
				GlobalVars.TabToken [0]
			});
			// Every counted row needs column 1, or this throws IndexOutOfRangeException.
			HardLevelBonuses [row] =int.Parse (columns [1]);
		}
	}
}
