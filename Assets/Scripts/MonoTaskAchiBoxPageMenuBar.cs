/*
 * Runs the two-tab menu bar above the task and achievement screens. Awake positions it like the
 * other top bars, and Init builds the tab and back buttons and opens the task screen. Switching
 * tabs destroys the other screen's manager and instantiates and initialises the one for the new
 * tab. Update blocks input while a listed dialog is open or the network is busy, and otherwise
 * updates the attention badges on both tabs every frame. Back tears down the bar and the current
 * manager and always returns to the map.
 */
using System;
using CompilerGenerated;
using UnityEngine;

[Serializable]
public class MonoTaskAchiBoxPageMenuBar : MonoBehaviour
{
	/// <summary>
	/// Text ids for the two tab labels, passed to CommonMenuUIData.SetTextById.
	/// </summary>
	[NonSerialized]
	private static int TASK_TEXT_ID;

	[NonSerialized]
	private static int ACHIEVEMENT_TEXT_ID;

	/// <summary>
	/// Selected tab: 0 for tasks, 1 for achievements; no other value is ever assigned.
	/// </summary>
	private int _page;

	private GameObject _bg;

	private BackButton _backButton;

	private TabbedShortFunctionButton _taskPageButton;

	private TabbedShortFunctionButton _achiPageButton;

	/// <summary>
	/// Badge transforms under each tab; Update shows or hides them by setting their scale to one or
	/// zero.
	/// </summary>
	private Transform _taskAttention;

	private Transform _achiAttention;

	/// <summary>
	/// Same offsets as the rank bar: 175 after truncating 175.5f, and 182 on standard screens.
	/// </summary>
	[NonSerialized]
	private static int TOP_OFFSET;

	[NonSerialized]
	private static int TOP_OFFSET_STANDARD;

	[NonSerialized]
	private static int TOP_OFFSET_ULTRA_WIDE;

	public MonoTaskAchiBoxPageMenuBar()
	{
	}

	static MonoTaskAchiBoxPageMenuBar()
	{
		float num = 175.5f;
		TASK_TEXT_ID = 22503;
		ACHIEVEMENT_TEXT_ID = 10288;
		TOP_OFFSET = (int)num;
		TOP_OFFSET_STANDARD = 182;
		TOP_OFFSET_ULTRA_WIDE = (int)num;
	}

	public virtual void Awake()
	{
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			// y is half the screen height minus the offset; for example, a height of 1536 on a
			// standard screen gives 768 - 182 = 586.
			int num = GlobalVars.GetScreenHeightForAspect() / 2 - TOP_OFFSET_STANDARD;
			Vector3 position = base.transform.position;
			position.y = num;
			base.transform.position = position;
		}
		else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
		{
			int num3 = GlobalVars.GetScreenHeightForAspect() / 2 - TOP_OFFSET_ULTRA_WIDE;
			Vector3 position2 = base.transform.position;
			position2.y = num3;
			base.transform.position = position2;
		}
		else
		{
			int num5 = GlobalVars.GetScreenHeightForAspect() / 2 - TOP_OFFSET;
			Vector3 position3 = base.transform.position;
			position3.y = num5;
			base.transform.position = position3;
		}
	}

	/// <summary>
	/// Expects Awake to have run. _page is still at its default 0 on the first call, so the task
	/// tab is highlighted and its manager created; the achievement branch runs only if _page is
	/// already 1.
	/// </summary>
	public virtual void Init()
	{
		_taskPageButton = new TabbedShortFunctionButton(base.transform.Find("TaskButton"), new ButtonCallback(TaskPageCallBack));
		_achiPageButton = new TabbedShortFunctionButton(base.transform.Find("AchievementButton"), new ButtonCallback(AchiPageCallBack));
		// Update scales and fills these every frame, so each tab needs an AttentionMark child.
		_taskAttention = base.transform.Find("TaskButton/AttentionMark");
		_achiAttention = base.transform.Find("AchievementButton/AttentionMark");
		CommonMenuUIData.SetTextById(base.transform.Find("TaskButton/ButtonText"), TASK_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		CommonMenuUIData.SetTextById(base.transform.Find("AchievementButton/ButtonText"), ACHIEVEMENT_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		GameObject gameObject = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
		_backButton = new BackButton(gameObject.transform, new ButtonCallback(BackCallBack));
		_bg = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/TaskAchiBoxPageBG")) as GameObject;
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			_bg.transform.localScale = Vector3.one * 1.2f;
		}
		if (_page == 0)
		{
			_taskPageButton.ApplyHighlightShader();
			// A manager that already exists under this name is reused, and Init is not called on
			// it again.
			if (GameObject.Find("TaskBoxPageManager") == null)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/TaskBoxPageManager")).name = "TaskBoxPageManager";
				((MonoTaskBoxPageManager)GameObject.Find("TaskBoxPageManager").GetComponent(typeof(MonoTaskBoxPageManager))).Init();
			}
		}
		else if (_page == 1)
		{
			_achiPageButton.ApplyHighlightShader();
			if (GameObject.Find("AchievementBoxPageManager") == null)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/AchievementBoxPageManager")).name = "AchievementBoxPageManager";
				((MonoAchievementBoxPageManager)GameObject.Find("AchievementBoxPageManager").GetComponent(typeof(MonoAchievementBoxPageManager))).Init();
			}
		}
	}

	/// <summary>
	/// Does nothing when the task tab is already shown. Otherwise the highlight moves, the
	/// achievement manager is destroyed if present, and a task manager is created and initialised
	/// unless one already exists.
	/// </summary>
	public virtual void TaskPageCallBack()
	{
		if (_page != 0)
		{
			_page = 0;
			_taskPageButton.ApplyHighlightShader();
			_achiPageButton.ApplyTransparentShader();
			if (GameObject.Find("AchievementBoxPageManager") != null)
			{
				((MonoAchievementBoxPageManager)GameObject.Find("AchievementBoxPageManager").GetComponent(typeof(MonoAchievementBoxPageManager))).Destroy();
			}
			if (GameObject.Find("TaskBoxPageManager") == null)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/TaskBoxPageManager")).name = "TaskBoxPageManager";
				((MonoTaskBoxPageManager)GameObject.Find("TaskBoxPageManager").GetComponent(typeof(MonoTaskBoxPageManager))).Init();
			}
		}
	}

	/// <summary>
	/// Mirror of TaskPageCallBack for the achievement tab.
	/// </summary>
	public virtual void AchiPageCallBack()
	{
		if (_page != 1)
		{
			_page = 1;
			_achiPageButton.ApplyHighlightShader();
			_taskPageButton.ApplyTransparentShader();
			if (GameObject.Find("TaskBoxPageManager") != null)
			{
				((MonoTaskBoxPageManager)GameObject.Find("TaskBoxPageManager").GetComponent(typeof(MonoTaskBoxPageManager))).Destroy();
			}
			if (GameObject.Find("AchievementBoxPageManager") == null)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/AchievementBoxPageManager")).name = "AchievementBoxPageManager";
				((MonoAchievementBoxPageManager)GameObject.Find("AchievementBoxPageManager").GetComponent(typeof(MonoAchievementBoxPageManager))).Init();
			}
		}
	}

	/// <summary>
	/// Destroys only the manager that matches _page, since switching tabs has already destroyed the
	/// other one.
	/// </summary>
	public virtual void Destroy()
	{
		if (_page == 0)
		{
			if (GameObject.Find("TaskBoxPageManager") != null)
			{
				((MonoTaskBoxPageManager)GameObject.Find("TaskBoxPageManager").GetComponent(typeof(MonoTaskBoxPageManager))).Destroy();
			}
		}
		else if (_page == 1 && GameObject.Find("AchievementBoxPageManager") != null)
		{
			((MonoAchievementBoxPageManager)GameObject.Find("AchievementBoxPageManager").GetComponent(typeof(MonoAchievementBoxPageManager))).Destroy();
		}
		_backButton.DestroyButton();
		UnityEngine.Object.Destroy(gameObject);
		UnityEngine.Object.Destroy(_bg);
	}

	public virtual void Update()
	{
		// Unlike the rank bar, this also skips ticking while RequestStatusManager.IsNetworkBusy()
		// returns true.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("GeneralSingleButtonDialog") != null || GameObject.FindWithTag("ViewEmblemDetailDialog") != null || RequestStatusManager.IsNetworkBusy())
		{
			return;
		}
		_backButton.ProcessInput();
		_taskPageButton.ProcessInput();
		_achiPageButton.ProcessInput();
		// Badge rule: 0 hides the mark, 1 to 9 shows the digit, and 10 or more shows "N". For
		// example, 3 completed tasks show "3" and 12 show "N". The count is read again on every
		// frame that is not blocked.
		int num = TaskGeneralLogic.CountCompleted();
		if (num != 0)
		{
			_taskAttention.localScale = Vector3.one;
			CommonMenuUIData.SetTextWithFont(_taskAttention.Find("AttentionText"), (num >= 10) ? "N" : num.ToString(), CommonMenuUIData.ColorGrayMedium, false);
		}
		else
		{
			_taskAttention.localScale = Vector3.zero;
		}
		// The achievement badge follows the same rule, using its own count.
		int num2 = AchievementGeneralLogic.CountCompleted();
		if (num2 != 0)
		{
			_achiAttention.localScale = Vector3.one;
			CommonMenuUIData.SetTextWithFont(_achiAttention.Find("AttentionText"), (num2 >= 10) ? "N" : num2.ToString(), CommonMenuUIData.ColorGrayMedium, false);
		}
		else
		{
			_achiAttention.localScale = Vector3.zero;
		}
	}

	/// <summary>
	/// Unlike the rank bar, this does not skip an existing MapPageManager: Init runs on it either
	/// way, with the page from MapGeneralLogicV2.GetReturnMapPage.
	/// </summary>
	public virtual void BackCallBack()
	{
		Destroy();
		if (GameObject.Find("MapPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/MapPageManager")).name = "MapPageManager";
		}
		((MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))).Init(MapGeneralLogicV2.GetReturnMapPage());
	}
}
