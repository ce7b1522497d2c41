/*
 * Shows the task list as vertically scrolling TaskFrameButton frames. Awake builds the scroller
 * with bounds taken from the screen size and aspect category. Init then runs Refresh, which
 * matches the tasks from TaskGeneralLogic against the existing frames, and restores the scroll
 * offset kept in a static field across instances. Newly seen tasks are added as pending frames and
 * accepted in one network packet, and Destroy saves the offset before tearing down the frames.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MonoTaskBoxPageManager : MonoBehaviour
{
	/// <summary>
	/// Places and scrolls the frames; Refresh hands each frame to it as pending, inserted or queued
	/// for deletion.
	/// </summary>
	private AniVerticalScroller _scroller;

	/// <summary>
	/// One frame per displayed task, kept in step with the task list by Refresh.
	/// </summary>
	private List<TaskFrameButton> _taskFrameList;

	[NonSerialized]
	public static int TOP_RESTRICT;

	[NonSerialized]
	public static int TOP_RESTRICT_IPAD;

	[NonSerialized]
	public static int TOP_RESTRICT_IPHONE_5;

	[NonSerialized]
	public static float MOVE_RATIO;

	[NonSerialized]
	private static int FRAME_SPACING;

	[NonSerialized]
	private static int TOP_MARGIN;

	[NonSerialized]
	private static int TOP_MARGIN_STANDARD;

	[NonSerialized]
	private static int TOP_MARGIN_ULTRA_WIDE;

	[NonSerialized]
	private static int BOTTOM_MARGIN;

	[NonSerialized]
	private static int BOTTOM_MARGIN_STANDARD;

	[NonSerialized]
	private static int BOTTOM_MARGIN_ULTRA_WIDE;

	[NonSerialized]
	private static int TITLE_TEXT_ID;

	/// <summary>
	/// Static, so the offset outlives this object: Destroy writes it and the next instance's Init
	/// reads it.
	/// </summary>
	[NonSerialized]
	private static int _savedScrollY;

	public MonoTaskBoxPageManager()
	{
	}

	static MonoTaskBoxPageManager()
	{
		FRAME_SPACING = 135;
		TOP_RESTRICT = 290;
		TOP_RESTRICT_IPAD = 290;
		TOP_RESTRICT_IPHONE_5 = 290;
		MOVE_RATIO = 1f;
		TOP_MARGIN = 200;
		TOP_MARGIN_STANDARD = 208;
		TOP_MARGIN_ULTRA_WIDE = 200;
		BOTTOM_MARGIN = 20;
		BOTTOM_MARGIN_STANDARD = 20;
		BOTTOM_MARGIN_ULTRA_WIDE = 20;
		TITLE_TEXT_ID = 10291;
	}

	public virtual void Awake()
	{
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			// Every bound comes from half the screen size. Example: for a 1536-high standard
			// screen, the first bound is 768 - 290 = 478, the top margin 768 - 208 = 560 and the
			// bottom -768 + 20 = -748, with frames spaced 135 apart.
			_scroller = new AniVerticalScroller(base.transform, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT_IPAD, -GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_MARGIN_STANDARD, -GlobalVars.GetScreenHeightForAspect() / 2 + BOTTOM_MARGIN_STANDARD, MOVE_RATIO, FRAME_SPACING);
		}
		else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
		{
			_scroller = new AniVerticalScroller(base.transform, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT_IPHONE_5, -GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_MARGIN_ULTRA_WIDE, -GlobalVars.GetScreenHeightForAspect() / 2 + BOTTOM_MARGIN_ULTRA_WIDE, MOVE_RATIO, FRAME_SPACING);
		}
		else
		{
			_scroller = new AniVerticalScroller(base.transform, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT, -GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_MARGIN, -GlobalVars.GetScreenHeightForAspect() / 2 + BOTTOM_MARGIN, MOVE_RATIO, FRAME_SPACING);
		}
		_taskFrameList = new List<TaskFrameButton>();
	}

	public virtual void Init()
	{
		// Refresh runs before the restore, so the saved offset is applied after this pass has
		// added its frames.
		Refresh();
		RestoreScrollPosition();
	}

	public virtual void Refresh()
	{
		List<int> list = new List<int>();
		List<TaskItem> list2 = TaskGeneralLogic.GetTaskList();
		for (int i = 0; i < list2.Count; i++)
		{
			int j;
			// Looks for an existing frame with this task id. Example: with frames [A, B] and task
			// B now TaskKindThree, B matches at j = 1, is queued for deletion and removed, j drops
			// to 0, and after the break j is below the new Count of 1, so no frame is recreated.
			for (j = 0; j < _taskFrameList.Count; j++)
			{
				if (_taskFrameList[j].GetTaskId() == list2[i].GetId())
				{
					_taskFrameList[j].RefreshFrame();
					if (list2[i].GetStatus() == TaskGeneralLogicData.TaskKindThree)
					{
						_scroller.QueueDeletingFrame(_taskFrameList[j]);
						_taskFrameList.RemoveAt(j);
						j--;
					}
					break;
				}
			}
			// j equals Count only when the inner loop found no frame, and a TaskKindThree task
			// never gets a new frame.
			if (j == _taskFrameList.Count && list2[i].GetStatus() != TaskGeneralLogicData.TaskKindThree)
			{
				TaskFrameButton taskFrameButton = new TaskFrameButton(list2[i]);
				taskFrameButton.SetIconTexture(list2[i].GetIconId());
				// Tasks with the new status enter as pending frames and their ids are collected
				// for acceptance; all other tasks are inserted directly.
				if (list2[i].GetStatus() == TaskGeneralLogicData.TaskStatusNew)
				{
					_scroller.AddPendingFrame(taskFrameButton);
					list.Add(list2[i].GetId());
				}
				else
				{
					_scroller.InsertFrame(taskFrameButton);
				}
				_taskFrameList.Add(taskFrameButton);
			}
		}
		// Nothing is sent when this pass saw no new task.
		if (list.Count == 0)
		{
			return;
		}
		AcceptTaskPacket acceptTaskPacket = new AcceptTaskPacket();
		int num = 0;
		while (num < list.Count)
		{
			// Every collected id goes into one packet, narrowed to short, so the ids are expected
			// to fit that range.
			acceptTaskPacket.AddTaskId((short)list[num]);
			SuperDebug.Log(1, "Accept Task " + list[num]);
			num++;
		}
		MonoNetworkManagerV2.GetInstance().SendPack(acceptTaskPacket);
	}

	public virtual void Update()
	{
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("GeneralSingleButtonDialog") != null || GameObject.FindWithTag("ViewEmblemDetailDialog") != null || RequestStatusManager.IsNetworkBusy())
		{
			return;
		}
		// Frames take input only while the scroller is not busy and reports that it is in range.
		if (_scroller != null)
		{
			_scroller.UpdateScroll();
			if (!_scroller.IsBusy() && _scroller.IsInRange())
			{
				for (int i = 0; i < _taskFrameList.Count; i++)
				{
					_taskFrameList[i].ProcessInput();
				}
			}
		}
	}

	public virtual void OnDrawGizmos()
	{
		if (_scroller != null)
		{
			_scroller.DrawGizmos();
		}
	}

	public virtual void Destroy()
	{
		// Saved first, while _scroller still holds the current position.
		SaveScrollPosition();
		for (int i = 0; i < _taskFrameList.Count; i++)
		{
			_taskFrameList[i].DestroyFrame();
		}
		UnityEngine.Object.Destroy(gameObject);
		// Also removes a separate object named TaskContent, if one exists.
		if (GameObject.Find("TaskContent") != null)
		{
			UnityEngine.Object.Destroy(GameObject.Find("TaskContent"));
		}
	}

	private void SaveScrollPosition()
	{
		_savedScrollY = (int)_scroller.GetScrollY();
	}

	private void RestoreScrollPosition()
	{
		// Stores the value that setPosition returns, which may differ from the requested one.
		_savedScrollY = (int)_scroller.setPosition(_savedScrollY);
	}
}
