/*
 * Runs the menu bar of the inside-world reward screen: three world-line tabs and a back button,
 * whose callbacks fire from ProcessInput in Update. Awake sets the bar's height by screen
 * category, labels the tabs, creates the reward box page manager if missing, and starts on the
 * player's current world line. Start may replace that page with an index handed over by the
 * equipment detail page. Choosing a page highlights its tab and has the box page manager rebuild
 * its list, which calls back GetTextFrame for the title. Back tears everything down and rebuilds
 * the map page manager if none exists.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MonoInsideWorldRewardMenuBar : MonoBehaviour
{
	private BackButton _backButton;

	private int WORLD_LINE_TEXT_ID;

	private int CUR_WORLD_LINE_TEXT_ID;

	[NonSerialized]
	private static int TOP_OFFSET;

	[NonSerialized]
	private static int TOP_OFFSET_IPAD;

	[NonSerialized]
	private static int TOP_OFFSET_IPHONE_5;

	/// <summary>
	/// Holds the tabs in the order WorldLine01, 02, 03. HighlightButton relies on this order, with
	/// index 0 matching page 1.
	/// </summary>
	private List<TabbedShortFunctionButton> _worldLineButtonList;

	private int _page;

	/// <summary>
	/// The title frame given to the box page manager. Each GetTextFrame call replaces it, and
	/// Destroy removes it.
	/// </summary>
	private TextFrame _textFrame;

	public MonoInsideWorldRewardMenuBar()
	{
		WORLD_LINE_TEXT_ID = 10886;
		CUR_WORLD_LINE_TEXT_ID = 10890;
	}

	static MonoInsideWorldRewardMenuBar()
	{
		// The cast truncates 175.5f to 175, so only the standard category uses a different offset,
		// 182.
		TOP_OFFSET = (int)175.5f;
		TOP_OFFSET_IPAD = 182;
		TOP_OFFSET_IPHONE_5 = (int)175.5f;
	}

	public virtual void Awake()
	{
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			int num = GlobalVars.GetScreenHeightForAspect() / 2 - TOP_OFFSET_IPAD;
			Vector3 position = base.transform.position;
			float num2 = (position.y = num);
			Vector3 vector2 = (base.transform.position = position);
		}
		else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
		{
			int num3 = GlobalVars.GetScreenHeightForAspect() / 2 - TOP_OFFSET_IPHONE_5;
			Vector3 position2 = base.transform.position;
			float num2 = (position2.y = num3);
			Vector3 vector2 = (base.transform.position = position2);
		}
		else
		{
			int num4 = GlobalVars.GetScreenHeightForAspect() / 2 - TOP_OFFSET;
			Vector3 position3 = base.transform.position;
			float num2 = (position3.y = num4);
			Vector3 vector2 = (base.transform.position = position3);
		}
		_worldLineButtonList = new List<TabbedShortFunctionButton>();
		Transform transform = base.transform;
		Transform transform2 = transform.Find("WorldLine01");
		CompilerGenerated.ButtonCallback worldLine01CallBack = new CompilerGenerated.ButtonCallback(WorldLine01CallBack);
		TabbedShortFunctionButton item = new TabbedShortFunctionButton(transform2, (Boo.Lang.ICallable)worldLine01CallBack);
		_worldLineButtonList.Add(item);
		Transform transform3 = base.transform;
		Transform transform4 = transform3.Find("WorldLine02");
		CompilerGenerated.ButtonCallback worldLine02CallBack = new CompilerGenerated.ButtonCallback(WorldLine02CallBack);
		TabbedShortFunctionButton item2 = new TabbedShortFunctionButton(transform4, (Boo.Lang.ICallable)worldLine02CallBack);
		_worldLineButtonList.Add(item2);
		Transform transform5 = base.transform;
		Transform transform6 = transform5.Find("WorldLine03");
		CompilerGenerated.ButtonCallback worldLine03CallBack = new CompilerGenerated.ButtonCallback(WorldLine03CallBack);
		TabbedShortFunctionButton item3 = new TabbedShortFunctionButton(transform6, (Boo.Lang.ICallable)worldLine03CallBack);
		_worldLineButtonList.Add(item3);
		GameObject gameObject = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
		Transform transform7 = gameObject.transform;
		CompilerGenerated.ButtonCallback backCallBack = new CompilerGenerated.ButtonCallback(BackCallBack);
		_backButton = new BackButton(transform7, backCallBack);
		Transform transform8 = base.transform;
		Transform transform9 = transform8.Find("WorldLine01/ButtonText");
		Color color = CommonMenuUIData.ColorWhite;
		// The tab labels use WORLD_LINE_TEXT_ID, +1 and +2, the same ids GetTextFrame uses for
		// pages 1 to 3 when they are not the current line.
		CommonMenuUIData.SetTextById(transform9, WORLD_LINE_TEXT_ID, color, true);
		Transform transform10 = base.transform;
		Transform transform11 = transform10.Find("WorldLine02/ButtonText");
		int num5 = WORLD_LINE_TEXT_ID;
		Color color2 = CommonMenuUIData.ColorWhite;
		CommonMenuUIData.SetTextById(transform11, num5 + 1, color2, true);
		Transform transform12 = base.transform;
		Transform transform13 = transform12.Find("WorldLine03/ButtonText");
		int num6 = WORLD_LINE_TEXT_ID;
		Color color3 = CommonMenuUIData.ColorWhite;
		CommonMenuUIData.SetTextById(transform13, num6 + 2, color3, true);
		GameObject gameObject2 = GameObject.Find("InsideWorldRewardBoxPageManager");
		if (gameObject2 == null)
		{
			UnityEngine.Object obj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InsideWorld/InsideWorldRewardBoxPageManager"));
			obj.name = "InsideWorldRewardBoxPageManager";
		}
		// By default the screen opens on the player's current world line.
		_page = InsideWorldGeneralLogic.GetWorldLine();
	}

	public virtual void Start()
	{
		// A nonzero hand-over index overrides the page and is then reset to 0, so it applies only
		// once.
		if (MonoEquipmentDetailPageManager.FROM_INSIDEWORLD_RANKREWARD_INDEX != 0)
		{
			_page = MonoEquipmentDetailPageManager.FROM_INSIDEWORLD_RANKREWARD_INDEX;
			MonoEquipmentDetailPageManager.FROM_INSIDEWORLD_RANKREWARD_INDEX = 0;
		}
		// _page must be set before ShowRewardList, because the box page manager's ShowRankList
		// calls GetTextFrame, which reads _page.
		HighlightButton(_page);
		ShowRewardList(_page);
	}

	public virtual void Update()
	{
		GameObject gameObject = GameObject.FindWithTag("ConnectionDialog");
		if (!(gameObject != null))
		{
			GameObject gameObject2 = GameObject.FindWithTag("ErrorDialog");
			if (!(gameObject2 != null))
			{
				GameObject gameObject3 = GameObject.FindWithTag("ExceptionAlertDialog");
				if (!(gameObject3 != null))
				{
					GameObject gameObject4 = GameObject.FindWithTag("ViewPlayerDetailDialog");
					if (!(gameObject4 != null))
					{
						GameObject gameObject5 = GameObject.FindWithTag("GeneralSingleButtonDialog");
						if (!(gameObject5 != null))
						{
							GameObject gameObject6 = GameObject.FindWithTag("GeneralDoubleButtonDialog");
							if (!(null != gameObject6))
							{
								int i = 0;
								for (int count = _worldLineButtonList.Count; i < count; i++)
								{
									_worldLineButtonList[i].ProcessInput();
								}
								_backButton.ProcessInput();
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Each tab callback sets _page before redrawing. HighlightButton compares the page to 1, 2 and
	/// 3, so a tab lights only if the line constants equal those values.
	/// </summary>
	public virtual void WorldLine01CallBack()
	{
		_page = InsideWorldGeneralLogic.LineOne;
		HighlightButton(_page);
		ShowRewardList(_page);
	}

	public virtual void WorldLine02CallBack()
	{
		_page = InsideWorldGeneralLogic.LineTwo;
		HighlightButton(_page);
		ShowRewardList(_page);
	}

	public virtual void WorldLine03CallBack()
	{
		_page = InsideWorldGeneralLogic.LineThree;
		HighlightButton(_page);
		ShowRewardList(_page);
	}

	/// <summary>
	/// Does nothing when the box page manager is missing. The world line doubles as the rank type
	/// that indexes the manager's four-slot scroll array.
	/// </summary>
	private void ShowRewardList(int worldLine)
	{
		GameObject gameObject = GameObject.Find("InsideWorldRewardBoxPageManager");
		if (gameObject != null)
		{
			MonoBehaviour behaviour = (MonoBehaviour)(object)gameObject.GetComponent(typeof(MonoInsideWorldRewardBoxPageManager));
			((MonoInsideWorldRewardBoxPageManager)behaviour).ShowRankList(worldLine);
		}
	}

	/// <summary>
	/// Highlights only the tab whose position plus one equals the page. For example, page 2
	/// highlights index 1 and dims indexes 0 and 2. A page outside 1 to 3 dims all three.
	/// </summary>
	private void HighlightButton(int page)
	{
		int i = 0;
		for (int count = _worldLineButtonList.Count; i < count; i++)
		{
			if (page == i + 1)
			{
				_worldLineButtonList[i].ApplyHighlightShader();
			}
			else
			{
				_worldLineButtonList[i].ApplyTransparentShader();
			}
		}
	}

	public virtual void BackCallBack()
	{
		// Destroy saves the scroll position of the current list, and ClearScrollPositions then
		// wipes every slot, so the next visit starts at the top.
		Destroy();
		MonoInsideWorldRewardBoxPageManager.ClearScrollPositions();
		GameObject gameObject = GameObject.Find("MapPageManager");
		if (gameObject == null)
		{
			UnityEngine.Object obj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/MapPageManager"));
			obj.name = "MapPageManager";
			MonoBehaviour behaviour = (MonoBehaviour)(object)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager));
			((MonoMapPageManager)behaviour).Init(MonoMapPageManager.FROM_TOP_TO_INSIDE_WORLD_MAP);
		}
	}

	/// <summary>
	/// Removes the tab transforms, the back button and this object, then the box page manager
	/// through its own Destroy if found, and the title view last.
	/// </summary>
	public virtual void Destroy()
	{
		int i = 0;
		for (int count = _worldLineButtonList.Count; i < count; i++)
		{
			_worldLineButtonList[i].DestroyTransform();
		}
		_backButton.DestroyButton();
		UnityEngine.Object.Destroy(gameObject);
		GameObject boxPageManager = GameObject.Find("InsideWorldRewardBoxPageManager");
		if (boxPageManager != null)
		{
			MonoBehaviour behaviour = (MonoBehaviour)(object)boxPageManager.GetComponent(typeof(MonoInsideWorldRewardBoxPageManager));
			((MonoInsideWorldRewardBoxPageManager)behaviour).Destroy();
		}
		// The title frame exists only after GetTextFrame has run at least once, hence the null
		// check.
		if (!RuntimeServices.EqualityOperator(_textFrame, null))
		{
			_textFrame.DestroyView();
		}
	}

	public virtual int GetPage()
	{
		return _page;
	}

	public virtual TextFrame GetTextFrame()
	{
		// The previous title view is destroyed first, so repeated list rebuilds do not leave old
		// titles behind.
		if (!RuntimeServices.EqualityOperator(_textFrame, null))
		{
			_textFrame.DestroyView();
		}
		if (_page == InsideWorldGeneralLogic.GetWorldLine())
		{
			int textId = CUR_WORLD_LINE_TEXT_ID;
			_textFrame = new TextFrame(LocalizationGeneralLogicData.GetText(textId));
		}
		else
		{
			// Pages other than the current line reuse the tab label ids. For example, _page 3
			// gives WORLD_LINE_TEXT_ID + 2, the WorldLine03 label.
			int textId2 = WORLD_LINE_TEXT_ID + _page - 1;
			_textFrame = new TextFrame(LocalizationGeneralLogicData.GetText(textId2));
		}
		return _textFrame;
	}
}
