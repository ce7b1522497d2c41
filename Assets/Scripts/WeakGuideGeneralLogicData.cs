using System;
using UnityEngine;

#pragma warning disable 414

[System.Serializable]
public class WeakGuideGeneralLogicData
{
	[NonSerialized]
	public static int GuideCount;
	[NonSerialized]
	public static int[] GuideIds;
	[NonSerialized]
	public static int[] GuideGroupIds;
	[NonSerialized]
	public static int[] GuideStepIndices;
	[NonSerialized]
	public static int[] GuideTriggerIds;
	[NonSerialized]
	public static string[] GuideTitles;
	[NonSerialized]
	public static int[] GuideTriggerTypes;
	[NonSerialized]
	public static string[] GuideTargetNames;
	[NonSerialized]
	public static bool[] HasTargetPath;
	[NonSerialized]
	public static string[] TargetPaths;
	[NonSerialized]
	public static bool[] HasDelay;
	[NonSerialized]
	public static string[] DelayKeys;
	[NonSerialized]
	public static float[] DelayTimes;
	[NonSerialized]
	public static bool[] HasHighlight;
	[NonSerialized]
	public static float[] HighlightXValues;
	[NonSerialized]
	public static float[] HighlightYValues;
	[NonSerialized]
	public static string[] HighlightTargets;
	[NonSerialized]
	public static string WeakGuideDataPath = "Data/WeakGuideData";
	
	public static void LoadGuides()
	{
		int index;
			
	    TextAsset dataHandler = AssetBundleData.LoadAsset(WeakGuideDataPath) as TextAsset;
	    string[] data = dataHandler.text.Split(GlobalVars.NewlineToken[0]);
	    for (index = 0; index < data.Length; index++) {
	        if (data[index].Length < 1)
	        	break;
	    }
	    // The header line is excluded from the count: a header plus 5 rows before the first empty
	    // line gives GuideCount 5 and arrays of length 6.
	    GuideCount = index - 1;
	    GuideIds = new int[GuideCount+1];
	    GuideGroupIds = new int[GuideCount+1];
	    GuideStepIndices = new int[GuideCount+1];
	    GuideTriggerIds = new int[GuideCount+1];
		GuideTitles = new string[GuideCount+1];
		GuideTriggerTypes = new int[GuideCount+1];
		GuideTargetNames = new string[GuideCount+1];
		HasTargetPath = new bool[GuideCount+1];
		TargetPaths = new string[GuideCount+1];
		HasDelay = new bool[GuideCount+1];
		DelayKeys = new string[GuideCount+1];
		DelayTimes = new float[GuideCount+1];
		HasHighlight = new bool[GuideCount+1];
		HighlightXValues = new float[GuideCount+1];
		HighlightYValues = new float[GuideCount+1];
		HighlightTargets = new string[GuideCount+1];
		
	    string[] dataline = null;
	    for (int i = 1; i <= GuideCount; i++) {
	        dataline = data[i].Split(GlobalVars.TabToken[0]);
	        // Rows with fewer than 16 columns are skipped, and their slots keep default values of
	        // 0, null and false.
	        if (dataline.Length >= 16) {
		        GuideIds[i] = int.Parse(dataline[0]);
		        GuideGroupIds[i] = int.Parse(dataline[1]);
				GuideStepIndices[i] = int.Parse(dataline[2]);
				GuideTriggerIds[i] = int.Parse(dataline[3]);
				GuideTitles[i] = dataline[4];
				GuideTriggerTypes[i] = int.Parse(dataline[5]);
				GuideTargetNames[i] = dataline[6];
				// Optional fields are read only when their flag column equals exactly 1. Otherwise
				// they stay null or 0, even if those columns hold text.
				HasTargetPath[i] = (int.Parse(dataline[7]) == 1);
		        if (HasTargetPath[i])
					TargetPaths[i] = dataline[8];        
				HasDelay[i] = (int.Parse(dataline[9]) == 1);
		        if (HasDelay[i])
				{
					DelayKeys[i] = dataline[10];
					// These floats parse with the current culture, unlike the invariant-culture
					// rate parsing in the VIP loader.
					DelayTimes[i] = float.Parse(dataline[11]);
				}
				HasHighlight[i] = (int.Parse(dataline[12]) == 1);
				if (HasHighlight[i])
				{
					HighlightXValues[i] = float.Parse(dataline[13]);
					HighlightYValues[i] = float.Parse(dataline[14]);
					HighlightTargets[i] = dataline[15];
				}
			}			
	    }
	}
}
