/*
 * Tracks two story counters: the main storyProgress and the inside-world insideStoryProgress. It
 * also keeps the set of extra stories already seen, persisted as an int array under
 * "SeenStoryExtIds". TryPlayPendingStory chooses a story table by the current stage number and
 * opens the StoryDialog prefab for the first entry whose unlock condition holds. Each dialog
 * receives a closure over a small context object, and that closure runs when the dialog calls
 * back. It either advances a counter, which also sends that counter to the network manager, or
 * marks an extra story as seen.
 */
using System;
using System.Collections.Generic;
using ICallable = Boo.Lang.ICallable;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class StoryGeneralLogic
{
	[NonSerialized]
	private static int storyProgress;

	[NonSerialized]
	private static int insideStoryProgress;

	[NonSerialized]
	private static string[] savedKeys = new string[1] { "SeenStoryExtIds" };

	public static void ResetStoryState()
	{
		StoryGeneralLogicData.LoadAllStories();
		storyProgress = 201314;
		insideStoryProgress = 0;
	}

	/// <summary>
	/// Deletes every key in savedKeys and then saves the store once. This clears the seen-story
	/// list that HasSeenStory reads.
	/// </summary>
	public static void LoadStoryData()
	{
		int num = 0;
		while (true)
		{
			if (num < savedKeys.Length)
			{
				GameDataStore.GetInstance().DeleteKey(savedKeys[num]);
				num++;
				continue;
			}
			break;
		}
		GameDataStore.GetInstance().Save();
	}

	public static int GetStoryProgress()
	{
		return storyProgress;
	}

	/// <summary>
	/// Sends a progress packet on every call, even when the value has not changed.
	/// </summary>
	public static void SetStoryProgress(int progress)
	{
		storyProgress = progress;
		SendStoryProgress(storyProgress);
	}

	/// <summary>
	/// Replaces the progress only while it still holds the sentinel, so only the first call after
	/// ResetStoryState takes effect. If the result is 0 and SPGeneralLogic.ksz() returns false, the
	/// progress falls back to the default of 2, and that value is sent.
	/// </summary>
	public static void InitStoryProgress(int progress)
	{
		if (storyProgress == 201314)
		{
			storyProgress = progress;
		}
		if (IsStoryUnset())
		{
			if (!SPGeneralLogic.ksz())
			{
				SetDefaultStoryProgress();
			}
		}
	}

	public static bool IsStoryUnset()
	{
		return storyProgress == 0;
	}

	/// <summary>
	/// Has an effect only when the progress is 0. It then sets the progress to 2 and sends it
	/// through SetStoryProgress.
	/// </summary>
	public static void SetDefaultStoryProgress()
	{
		if (storyProgress == 0)
		{
			storyProgress = 2;
			SetStoryProgress(storyProgress);
		}
	}

	/// <summary>
	/// Scans the whole stored array without stopping early. With no stored key, it returns false.
	/// </summary>
	public static bool HasSeenStory(int storyIndex)
	{
		bool result = false;
		if (GameDataStore.GetInstance().HasKey("SeenStoryExtIds"))
		{
			int[] intArray = PlayerPrefsX.GetIntArray("SeenStoryExtIds");
			int num = 0;
			while (true)
			{
				if (num < intArray.Length)
				{
					if (intArray[num] == storyIndex)
					{
						result = true;
					}
					num++;
					continue;
				}
				break;
			}
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Adds the index only when it is not already stored, so this path never writes duplicates. The
	/// store is saved after each addition.
	/// </summary>
	private static void MarkStorySeen(int storyIndex)
	{
		if (!HasSeenStory(storyIndex))
		{
			List<int> list = null;
			if (GameDataStore.GetInstance().HasKey("SeenStoryExtIds"))
			{
				int[] intArray = PlayerPrefsX.GetIntArray("SeenStoryExtIds");
				list = new List<int>(intArray);
				list.Add(storyIndex);
				PlayerPrefsX.SetIntArray("SeenStoryExtIds", list.ToArray());
			}
			else
			{
				list = new List<int>();
				list.Add(storyIndex);
				PlayerPrefsX.SetIntArray("SeenStoryExtIds", list.ToArray());
			}
			GameDataStore.GetInstance().Save();
		}
	}

	/// <summary>
	/// Stages below jah use the main story table. Stages from jaq to jar, both inclusive, use the
	/// inside-world table. All other stages use the extra-story table.
	/// </summary>
	public static void TryPlayPendingStory()
	{
		int currentStage = MapGeneralLogicV2.GetCurrentStageNumber();
		if (currentStage < MapGeneralLogicDataV2.jah)
		{
			TryPlayMainStory();
		}
		else
		{
			if (currentStage >= MapGeneralLogicDataV2.jaq && currentStage <= MapGeneralLogicDataV2.jar)
			{
				TryPlayInsideWorldStory();
			}
			else
			{
				TryPlayExtStory();
			}
		}
	}

	/// <summary>
	/// Valid progress runs from 1 to Length-1, and index 0 is never played. Only the first unlock
	/// level ID is checked, and that level must lie on the current stage. StoryKindOne plays when
	/// flag jbp is not set on the level. StoryKindTwo plays when status jbp is set. Any other kind
	/// never plays. The dialog gets level ID 0, so closing it starts no level.
	/// </summary>
	private static void TryPlayMainStory()
	{
		int num = StoryGeneralLogicData.StoryItems.Length - 1;
		if (storyProgress >= 1 && storyProgress <= num)
		{
			StoryItem storyItem = StoryGeneralLogicData.StoryItems[storyProgress];
			int num2 = storyItem._unlockLevelIDs[0];
			int unlockType = storyItem._unlockType;
			if (num2 > 0 && MapGeneralLogicDataV2.mapMetaData[num2].GetLvStage() == MapGeneralLogicV2.GetCurrentStageNumber())
			{
				bool flag = false;
				int num3 = unlockType;
				if (num3 == StoryGeneralLogicData.StoryKindOne)
				{
					flag = !MapGeneralLogicV2.IsLevelFlagSet(num2, MapGeneralLogicDataV2.jbp);
				}
				else if (num3 == StoryGeneralLogicData.StoryKindTwo)
				{
					flag = MapGeneralLogicV2.IsLevelStatusSet(num2, MapGeneralLogicDataV2.jbp);
				}
				if (flag)
				{
					ShowStoryDialog(storyProgress, MonoStoryDialog.STORY_IN_MAP, 0);
				}
			}
		}
	}

	/// <summary>
	/// Loops over the current levels and, for each one, over extra-story indices 1 to Length-1. It
	/// looks for an unseen story unlocked by that level. The first story whose condition holds is
	/// played, and the method returns, so each call opens at most one dialog.
	/// </summary>
	private static void TryPlayExtStory()
	{
		List<LevelMetaDataV2> levels = MapGeneralLogicV2.GetCurrentLevels();
		int num = StoryGeneralLogicData.StoryExtItems.Length - 1;
		bool flag = false;
		int num2 = 0;
		while (true)
		{
			if (num2 < levels.Count)
			{
				for (int i = 1; i <= num; i++)
				{
					if (StoryGeneralLogicData.StoryExtItems[i]._unlockLevelIDs.Contains(levels[num2].GetLvMetaId()) && !HasSeenStory(i))
					{
						int levelID = levels[num2].GetLvMetaId();
						int unlockType = StoryGeneralLogicData.StoryExtItems[i]._unlockType;
						if (unlockType == StoryGeneralLogicData.StoryKindOne)
						{
							flag = !MapGeneralLogicV2.IsLevelFlagSet(levelID, MapGeneralLogicDataV2.jbp);
						}
						else if (unlockType == StoryGeneralLogicData.StoryKindTwo)
						{
							flag = MapGeneralLogicV2.IsLevelStatusSet(levelID, MapGeneralLogicDataV2.jbp);
						}
						if (flag)
						{
							PlayStoryById(i, MonoStoryDialog.STORY_IN_MAP);
							return;
						}
					}
				}
				num2++;
				continue;
			}
			break;
		}
	}

	/// <summary>
	/// Plays only while the story has not been passed. For example, with progress 5 and index 5 the
	/// dialog shows, and closing it sets progress to 6, so a second call with index 5 shows
	/// nothing.
	/// </summary>
	public static void TryPlayStoryInLevel(int storyIndex, int levelId)
	{
		if (storyProgress <= storyIndex)
		{
			ShowStoryDialog(storyIndex, MonoStoryDialog.STORY_IN_LEVEL, levelId);
		}
	}

	/// <summary>
	/// Uses the main StoryItems table. The closure advances storyProgress to index + 1 and, when
	/// LevelId is positive, hands that level ID to the current level design.
	/// </summary>
	public static void ShowStoryDialog(int storyIndex, int dialogMode, int levelId)
	{
		StoryGeneralLogic.EnterStoryContext context = new StoryGeneralLogic.EnterStoryContext();
		context.LevelId = levelId;
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/StoryDialog") as GameObject);
		gameObject.name = "StoryDialog";
		context.StoryIndex = storyIndex;
		StoryItem storyItem = StoryGeneralLogicData.StoryItems[context.StoryIndex];
		List<int> roleIDs = storyItem._roleIDs;
		List<string> textIDs = storyItem._textIDs;
		((MonoStoryDialog)gameObject.GetComponent(typeof(MonoStoryDialog))).Init(roleIDs, textIDs, dialogMode, new CompilerGenerated.ButtonCallback(new StoryGeneralLogic.EnterStoryClosure(context).RunEnterStory));
	}

	/// <summary>
	/// Opens an extra story with no follow-up callback.
	/// </summary>
	public static void PlayStoryById(int storyIndex, int dialogMode)
	{
		ShowStoryDialogWithCallback(storyIndex, dialogMode, null);
	}

	/// <summary>
	/// Uses the StoryExtItems table. The closure marks the story seen and then calls the callback,
	/// if one was given.
	/// </summary>
	public static void ShowStoryDialogWithCallback(int storyIndex, int dialogMode, ICallable callback)
	{
		StoryGeneralLogic.MapStoryContext context = new StoryGeneralLogic.MapStoryContext();
		context.StoryIndex = storyIndex;
		context.Callback = callback;
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/StoryDialog") as GameObject);
		gameObject.name = "StoryDialog";
		StoryItem storyItem = StoryGeneralLogicData.StoryExtItems[context.StoryIndex];
		List<int> roleIDs = storyItem._roleIDs;
		List<string> textIDs = storyItem._textIDs;
		((MonoStoryDialog)gameObject.GetComponent(typeof(MonoStoryDialog))).Init(roleIDs, textIDs, dialogMode, new CompilerGenerated.ButtonCallback(new StoryGeneralLogic.MapStoryClosure(context).RunMapStory));
	}

	/// <summary>
	/// Logs the value and sends a StoryProgressWritePacket through the network manager.
	/// </summary>
	private static void SendStoryProgress(int progress)
	{
		SuperDebug.Log(1, RuntimeServices.op_Addition("Send Story Progress:", progress));
		StoryProgressWritePacket basePack = new StoryProgressWritePacket(progress);
		MonoNetworkManagerV2.GetInstance().SendPack(basePack);
	}

	public static int GetInsideStoryProgress()
	{
		return insideStoryProgress;
	}

	/// <summary>
	/// Stores the value and sends a SyncInsideWorldStoryWritePacket.
	/// </summary>
	public static void SetInsideStoryProgress(int progress)
	{
		insideStoryProgress = progress;
		SyncInsideWorldStoryWritePacket basePack = new SyncInsideWorldStoryWritePacket(insideStoryProgress);
		MonoNetworkManagerV2.GetInstance().SendPack(basePack);
	}

	/// <summary>
	/// Stores the value without sending any packet.
	/// </summary>
	public static void SetInsideStoryProgressLocal(int progress)
	{
		insideStoryProgress = progress;
	}

	/// <summary>
	/// Only the current inside-world item is examined. All of its unlock level IDs are checked in
	/// order, against the array of all levels indexed by level ID. Null entries and levels on other
	/// stages are skipped. The first level that meets the kind rule opens the dialog and ends the
	/// search.
	/// </summary>
	private static void TryPlayInsideWorldStory()
	{
		LevelMetaDataV2[] levels = MapGeneralLogicV2.GetAllLevels();
		int num = StoryGeneralLogicData.StoryInsideItems.Length - 1;
		if (insideStoryProgress >= 1 && insideStoryProgress <= num)
		{
			StoryItem storyItem = StoryGeneralLogicData.StoryInsideItems[insideStoryProgress];
			int num2 = 0;
			while (num2 < storyItem._unlockLevelIDs.Count)
			{
				int num3 = storyItem._unlockLevelIDs[num2];
				int unlockType = storyItem._unlockType;
				if (num3 > 0 && !RuntimeServices.EqualityOperator(levels[num3], null) && levels[num3].GetLvStage() == MapGeneralLogicV2.GetCurrentStageNumber())
				{
					bool flag = false;
					int num4 = unlockType;
					if (num4 == StoryGeneralLogicData.StoryKindOne)
					{
						flag = !MapGeneralLogicV2.IsLevelFlagSet(num3, MapGeneralLogicDataV2.jbp);
					}
					else if (num4 == StoryGeneralLogicData.StoryKindTwo)
					{
						flag = MapGeneralLogicV2.IsLevelStatusSet(num3, MapGeneralLogicDataV2.jbp);
					}
					if (flag)
					{
						ShowInsideStoryDialog(insideStoryProgress, MonoStoryDialog.STORY_IN_MAP, null);
						return;
					}
				}
				num2++;
			}
		}
	}

	/// <summary>
	/// Uses the StoryInsideItems table. The closure sets insideStoryProgress to index + 1, which
	/// also sends the packet, and then runs the callback.
	/// </summary>
	private static void ShowInsideStoryDialog(int storyIndex, int dialogMode, ICallable callback)
	{
		StoryGeneralLogic.InsideStoryContext context = new StoryGeneralLogic.InsideStoryContext();
		context.Callback = callback;
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/StoryDialog") as GameObject);
		gameObject.name = "StoryDialog";
		context.StoryIndex = storyIndex;
		StoryItem storyItem = StoryGeneralLogicData.StoryInsideItems[context.StoryIndex];
		List<int> roleIDs = storyItem._roleIDs;
		List<string> textIDs = storyItem._textIDs;
		((MonoStoryDialog)gameObject.GetComponent(typeof(MonoStoryDialog))).Init(roleIDs, textIDs, dialogMode, new CompilerGenerated.ButtonCallback(new StoryGeneralLogic.InsideStoryClosure(context).RunInsideStory));
	}

	/// <summary>
	/// Shows the dialog only while insideStoryProgress is no greater than the index, that is, while
	/// the story has not been passed.
	/// </summary>
	public static void TryPlayInsideStoryInLevel(int storyIndex, ICallable callback)
	{
		if (insideStoryProgress <= storyIndex)
		{
			ShowInsideStoryDialog(storyIndex, MonoStoryDialog.STORY_IN_LEVEL, callback);
		}
	}

	/// <summary>
	/// Opens inside story 0. Closing it sets the progress to 1, the lowest index that
	/// TryPlayInsideWorldStory accepts.
	/// </summary>
	public static void PlayInsideMapStory(ICallable callback)
	{
		ShowInsideStoryDialog(0, MonoStoryDialog.STORY_IN_MAP, callback);
	}

	/// <summary>
	/// A progress of 3 means stories 0, 1 and 2 count as passed, and story 3 does not.
	/// </summary>
	public static bool HasPassedInsideStory(int storyIndex)
	{
		return insideStoryProgress > storyIndex;
	}

	/// <summary>
	/// Returns null for an unknown figure ID instead of throwing.
	/// </summary>
	public static StoryFigureSettingItem GetStoryFigureSetting(int figureId)
	{
		if (!StoryGeneralLogicData.FigureSettings.ContainsKey(figureId))
		{
			return null;
		}
		return StoryGeneralLogicData.FigureSettings[figureId];
	}

	[Serializable]
	internal sealed class EnterStoryContext
	{
		internal int StoryIndex;

		internal int LevelId;
	}

	[Serializable]
	internal sealed class MapStoryContext
	{
		internal int StoryIndex;

		internal ICallable Callback;
	}

	[Serializable]
	internal sealed class InsideStoryContext
	{
		internal int StoryIndex;

		internal ICallable Callback;
	}

	[Serializable]
	internal sealed class EnterStoryClosure
	{
		internal StoryGeneralLogic.EnterStoryContext Context;

		public EnterStoryClosure(StoryGeneralLogic.EnterStoryContext context)
		{
			Context = context;
		}

		public void RunEnterStory()
		{
			StoryGeneralLogic.SetStoryProgress(Context.StoryIndex + 1);
			if (Context.LevelId > 0)
			{
				MonoBasicLevel.levelManager.GetLevelDesign().__nef6cbd2161eaea7943ce8693(Context.LevelId);
			}
		}
	}

	[Serializable]
	internal sealed class MapStoryClosure
	{
		internal StoryGeneralLogic.MapStoryContext Context;

		public MapStoryClosure(StoryGeneralLogic.MapStoryContext context)
		{
			Context = context;
		}

		public void RunMapStory()
		{
			StoryGeneralLogic.MarkStorySeen(Context.StoryIndex);
			if (Context.Callback != null)
			{
				Context.Callback.Call(new object[0]);
			}
		}
	}

	[Serializable]
	internal sealed class InsideStoryClosure
	{
		internal StoryGeneralLogic.InsideStoryContext Context;

		public InsideStoryClosure(StoryGeneralLogic.InsideStoryContext context)
		{
			Context = context;
		}

		public void RunInsideStory()
		{
			StoryGeneralLogic.SetInsideStoryProgress(Context.StoryIndex + 1);
			if (Context.Callback != null)
			{
				Context.Callback.Call(new object[0]);
			}
		}
	}
}
