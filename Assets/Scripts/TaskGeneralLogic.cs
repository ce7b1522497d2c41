using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's tasks as the server sent them, built from the rows of TaskGeneralLogicData, and
/// the progress a level adds to them before it is reported.
/// </summary>
[Serializable]
public class TaskGeneralLogic
{
	// Reward kinds of the task table.
	[NonSerialized]
	public static int RewardHardCoin = 1;
	[NonSerialized]
	public static int RewardStamina = 2;
	[NonSerialized]
	public static int RewardExp = 3;
	[NonSerialized]
	public static int RewardSoftCoin = 4;

	[NonSerialized]
	private static List<TaskItem> _tasks;

	/// <summary>Progress gained in the current level, by task id.</summary>
	[NonSerialized]
	private static Dictionary<int, SafeInt> _levelProgress;

	public static void Init()
	{
		TaskGeneralLogicData.LoadTasks();
		_tasks = new List<TaskItem>();
		_levelProgress = new Dictionary<int, SafeInt>();
	}

	public static List<TaskItem> GetTaskList() => _tasks;

	private static TaskItem Find(int id)
	{
		for (int i = 0; i < _tasks.Count; i++)
		{
			if (_tasks[i].GetId() == id) return _tasks[i];
		}
		return null;
	}

	private static TaskItem Build(int id, int progress, int status, int endTime)
	{
		int row = TaskGeneralLogicData.FindTaskRow(id);
		int kind = TaskGeneralLogicData.TaskRewardIds[row];
		int amount = TaskGeneralLogicData.TaskRewardCounts[row];
		int equip = TaskGeneralLogicData.TaskExtraIds[row];
		return new TaskItem(id, progress, TaskGeneralLogicData.TaskCounts[row], status,
			equip, 0, equip != 0 ? Mathf.Max(1, TaskGeneralLogicData.TaskExtraCounts[row]) : 0,
			kind == RewardHardCoin ? amount : 0, kind == RewardStamina ? amount : 0,
			kind == RewardExp ? amount : 0, kind == RewardSoftCoin ? amount : 0,
			TaskGeneralLogicData.TaskTextIds[row], TaskGeneralLogicData.TaskParamTwos[row], TaskGeneralLogicData.TaskCategories[row],
			endTime, TaskGeneralLogicData.TaskTypes[row], TaskGeneralLogicData.TaskTargets[row], TaskGeneralLogicData.TaskParamOnes[row],
			TaskGeneralLogicData.TaskDescriptions[row]);
	}

	/// <summary>The full task list: ids with their status and progress. Ids not in the table are skipped.</summary>
	public static void ApplyTasks(short[] ids, byte[] states, int[] progress, byte[] rewardFlags)
	{
		List<TaskItem> tasks = new List<TaskItem>();
		for (int i = 0; i < ids.Length; i++)
		{
			if (TaskGeneralLogicData.FindTaskRow(ids[i]) == 0) continue;
			tasks.Add(Build(ids[i], progress[i], states[i], 0));
		}
		_tasks = tasks;
	}

	/// <summary>The reward tasks: their status and the time they are replaced.</summary>
	public static void ApplyTasks(short[] ids, byte[] states, int refreshTime)
	{
		for (int i = 0; i < ids.Length; i++)
		{
			TaskItem task = Find(ids[i]);
			if (task != null)
			{
				task.SetStatus(states[i]);
				task.SetEndTime(refreshTime);
			}
			else if (TaskGeneralLogicData.FindTaskRow(ids[i]) != 0)
			{
				_tasks.Add(Build(ids[i], 0, states[i], refreshTime));
			}
		}
	}

	/// <summary>
	/// Adds amount to each running task of this code whose level (0 for any), lowest value and
	/// type (empty for any) match.
	/// </summary>
	public static void UpdateTask(int amount, int code, int levelId, int value, string type)
	{
		for (int i = 0; i < _tasks.Count; i++)
		{
			TaskItem task = _tasks[i];
			if (task.GetSubtype() != code || task.GetStatus() > TaskGeneralLogicData.TaskKindOne) continue;
			if (task.GetProp1() != 0 && task.GetProp1() != levelId) continue;
			if (value < task.GetProp2()) continue;
			if (!string.IsNullOrEmpty(task.GetProp3()) && task.GetProp3() != type) continue;
			SafeInt gained;
			if (!_levelProgress.TryGetValue(task.GetId(), out gained))
			{
				gained = new SafeInt(0);
				_levelProgress[task.GetId()] = gained;
			}
			gained.value += amount;
		}
	}

	public static void kvm(int amount, int code, int levelId, int value, string type) => UpdateTask(amount, code, levelId, value, type);

	public static Dictionary<int, SafeInt> rhh() => _levelProgress;

	/// <summary>Whether the level's progress of this task is reported: the task is still running.</summary>
	public static bool rhi(int taskId)
	{
		TaskItem task = Find(taskId);
		return task != null && task.GetStatus() <= TaskGeneralLogicData.TaskKindOne;
	}

	/// <summary>
	/// At a level's start: tasks whose progress reached their depth become completed, and the
	/// level's counters start from zero.
	/// </summary>
	public static void CompleteTaskListByCondition()
	{
		for (int i = 0; i < _tasks.Count; i++)
		{
			if (_tasks[i].GetStatus() <= TaskGeneralLogicData.TaskKindOne && _tasks[i].GetDepth() > 0 && _tasks[i].GetClampedProgress() >= _tasks[i].GetDepth())
			{
				_tasks[i].SetStatus(TaskGeneralLogicData.TaskKindTwo);
			}
		}
		_levelProgress = new Dictionary<int, SafeInt>();
	}

	/// <summary>Tasks completed whose reward is waiting.</summary>
	public static int CountCompleted()
	{
		int count = 0;
		for (int i = 0; i < _tasks.Count; i++)
		{
			if (_tasks[i].GetStatus() == TaskGeneralLogicData.TaskKindTwo) count++;
		}
		return count;
	}

	public static int GetCompletedTaskCount() => CountCompleted();

	/// <summary>The daily sign-in bonus counts as one reward waiting until it is taken.</summary>
	public static int GetDailyLoginedCounterRewardGetCount() => DailyBonusGeneralLogic.IsDailyBonusReceived() ? 0 : 1;
}
