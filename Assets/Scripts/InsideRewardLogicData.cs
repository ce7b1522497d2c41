/*
 * Reads InsideRewardData into three parallel lists indexed by row from 1, holding the item id,
 * count and chance from columns 0, 1 and 2.
 */
using System;
using UnityEngine;

[Serializable]
public class InsideRewardLogicData
{
	public static SafeList<int> RewardItemIds;
	
	public static SafeList<int> RewardCounts;
	
	public static SafeList<int> RewardChances;
	
	public static void LoadInsideRewards ()
	{
		TextAsset asset =AssetBundleData.LoadAsset ("Data/InsideRewardData") as TextAsset;
		string[] lines =asset.text.Split (new char[] {
			GlobalVars.NewlineToken [0]
		});
		int lineCount =lines.Length;
		// Sized to the full line count rather than the counted rows, so indices past rewardCount
		// stay 0.
		RewardItemIds =new SafeList<int> (lineCount);
		RewardCounts =new SafeList<int> (lineCount);
		RewardChances =new SafeList<int> (lineCount);
		int index =0;
		for (; index < lines.Length; index++) {
			// The first empty, untrimmed line ends the table. Every counted row needs three
			// numeric columns, or parsing throws.
			if (lines [index].Length < 1) {
				break;
			}
		}
		int rewardCount =index - 1;
		string[] columns =null;
		for (int row =1; row <= rewardCount; row++) {
			columns =lines [row].Split (new char[] {
				GlobalVars.TabToken [0]
			});
			RewardItemIds [row] =int.Parse (columns [0]);
			RewardCounts [row] =int.Parse (columns [1]);
			RewardChances [row] =int.Parse (columns [2]);
		}
	}
}
