/*
 * Shows the scrollable list of achievement frames and a summary of overall progress. Awake creates
 * the vertical scroller with bounds chosen by screen aspect. Init adds one AchievementFrameButton
 * per sorted item, stacking each at the next slot, then restores the scroll offset and writes the
 * progress summary. Refresh redraws the existing frames without adding new ones. Update passes
 * input to the frames only when no blocking dialog or network request is active, and Destroy saves
 * the scroll offset in a static field so that the next Init returns to it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Object = UnityEngine.Object;

[Serializable]
public class MonoAchievementBoxPageManager : MonoBehaviour
{
	/// <summary>
	/// Vertical distance between consecutive frames.
	/// </summary>
	private static int FrameSpacing = 135;

	public static int TOP_RESTRICT = 290;

	public static int TOP_RESTRICT_IPAD = 290;

	public static int TOP_RESTRICT_IPHONE_5 = 290;

	public static float MOVE_RATIO = 1f;

	private static int TopMargin = 200;

	private static int TopMarginStandard = 208;

	private static int TopMarginUltraWide = 200;

	private static int BottomMargin = 20;

	private static int BottomMarginStandard = 20;

	private static int BottomMarginUltraWide = 20;

	private static int ProgressTextId = 10291;

	private VerticalScrollerBase _scroller = default(VerticalScrollerBase);

	/// <summary>
	/// Never assigned here, so both are 0 and frames stack from the local origin.
	/// </summary>
	private static int FrameStartX;

	private static int FrameStartY;

	/// <summary>
	/// Static, so the offset outlives this component between Destroy and the next Init.
	/// </summary>
	private static int ScrollPosition;

	private List<AchievementFrameButton> _achievementFrameList = default(List<AchievementFrameButton>);

	public virtual void Awake()
	{
		// The three branches pass the same argument shapes with per-aspect margins; with an aspect
		// height of 768 in the standard case, the second argument is 384 - 290 = 94 and the fifth
		// is 384 - 208 = 176.
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			_scroller = new VerticalScrollerBase(((Component)this).transform, (GlobalVars.GetScreenHeightForAspect() / 2) - TOP_RESTRICT_IPAD, -GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenWidthForAspect() / 2, (GlobalVars.GetScreenHeightForAspect() / 2) - TopMarginStandard, (-GlobalVars.GetScreenHeightForAspect() / 2) + BottomMarginStandard, MOVE_RATIO);
		}
		else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
		{
			_scroller = new VerticalScrollerBase(((Component)this).transform, (GlobalVars.GetScreenHeightForAspect() / 2) - TOP_RESTRICT_IPHONE_5, -GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenWidthForAspect() / 2, (GlobalVars.GetScreenHeightForAspect() / 2) - TopMarginUltraWide, (-GlobalVars.GetScreenHeightForAspect() / 2) + BottomMarginUltraWide, MOVE_RATIO);
		}
		else
		{
			_scroller = new VerticalScrollerBase(((Component)this).transform, (GlobalVars.GetScreenHeightForAspect() / 2) - TOP_RESTRICT, -GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenWidthForAspect() / 2, (GlobalVars.GetScreenHeightForAspect() / 2) - TopMargin, (-GlobalVars.GetScreenHeightForAspect() / 2) + BottomMargin, MOVE_RATIO);
		}
		_achievementFrameList = new List<AchievementFrameButton>();
	}

	public virtual void Init()
	{
		List<AchievementItem> list = AchievementGeneralLogic.GetSortedItems();
		for (int i = 0; i < list.Count; i++)
		{
			// Items whose id text already matches a scroller frame are skipped, so calling Init
			// again adds only new items.
			if (_scroller.HasFrame(Convert.ToString(string.Empty) + Convert.ToString(list[i].GetId())))
			{
				continue;
			}
			AchievementFrameButton achievementFrameButton = new AchievementFrameButton(list[i]);
			achievementFrameButton.SetIconUv(list[i].GetIconId());
			AddFrame(achievementFrameButton);
		}
		// Restored after the frames are added.
		RestoreScrollPosition();
		ShowContent();
	}

	public virtual void Refresh()
	{
		for (int i = 0; i < _achievementFrameList.Count; i++)
		{
			_achievementFrameList[i].UpdateDisplay();
		}
		ShowContent();
	}

	public virtual void ShowContent()
	{
		// Average of the per-item percentages, truncated at each step: ratios 0.5 and 0.333 give
		// 50, then 83, and 83 / 2 = 41.
		int i = 0;
		for (int j = 0; j < _achievementFrameList.Count; j++)
		{
			i = (int)(i + (_achievementFrameList[j].GetAchievementItem().GetProgressRatio() * 100f));
		}
		i /= _achievementFrameList.Count;
		// The summary object is shared by name: it is reused if found, and otherwise created at
		// (half width, minus half height, 150).
		GameObject gameObject = GameObject.Find("AchievementContent");
		if (gameObject == null)
		{
			gameObject = (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Achievement/AchievementContent")) as GameObject);
			gameObject.name = "AchievementContent";
			gameObject.transform.position = new Vector3(GlobalVars.GetScreenWidthForAspect() / 2, -GlobalVars.GetScreenHeightForAspect() / 2, 150f);
		}
		CommonMenuUIData.SetTextWithFont(gameObject.transform.Find("DespText"), Convert.ToString(Convert.ToString(Convert.ToString(LocalizationGeneralLogicData.GetText(ProgressTextId)) + Convert.ToString(" ")) + Convert.ToString(i)) + Convert.ToString("%"), CommonMenuUIData.ColorOrange, true);
	}

	public virtual void Update()
	{
		// While any of these dialogs is up or a request is pending, neither scrolling nor frame
		// input runs.
		if ((((GameObject.FindWithTag("ConnectionDialog") != null) || (GameObject.FindWithTag("ErrorDialog") != null)) || (GameObject.FindWithTag("ExceptionAlertDialog") != null)) || (GameObject.FindWithTag("GeneralSingleButtonDialog") != null) || RequestStatusManager.IsNetworkBusy())
		{
			return;
		}
		if (_scroller != null)
		{
			_scroller.UpdateScroll();
			// Frames take taps only while the scroller is still and in range, so taps made while
			// scrolling are ignored.
			if (!_scroller.IsBusy())
			{
				if (_scroller.IsInRange())
				{
					for (int i = 0; i < _achievementFrameList.Count; i++)
					{
						_achievementFrameList[i].ProcessInput();
					}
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
		// Saved first, while the scroller still exists.
		SaveScrollPosition();
		for (int i = 0; i < _achievementFrameList.Count; i++)
		{
			_achievementFrameList[i].DestroyFrame();
		}
		Object.Destroy(((Component)this).gameObject);
		if ((bool)GameObject.Find("AchievementContent"))
		{
			// Removed by name, since it was instantiated without a parent.
			Object.Destroy(GameObject.Find("AchievementContent"));
		}
	}

	private void AddFrame(AchievementFrameButton f)
	{
		_achievementFrameList.Add(f);
		int index = _achievementFrameList.Count - 1;
		// Frame n sits at y = n * 135, so the third frame (index 2) goes to y 270.
		Vector3 localPos = new Vector3(FrameStartX, index * FrameSpacing + FrameStartY, 0f);
		_scroller.AddFrameAtPosition(f, localPos);
	}

	private void SaveScrollPosition()
	{
		ScrollPosition = (int)_scroller.GetScrollY();
	}

	private void RestoreScrollPosition()
	{
		// The scroller's return value replaces the saved offset.
		ScrollPosition = (int)_scroller.setPosition(ScrollPosition);
	}
}
