/*
 * Runs the menu bar of the inside-world ranking screen. It has two tabs, ModeOne and ModeTwo, and
 * a back button. Awake sets the bar's height by screen category, builds the buttons and a percent
 * line, and creates the rank box page manager if the scene has none. Each tab callback stores the
 * tab in the static currentPage, updates the highlight, and tells the box page manager to redraw
 * and request data. currentPage outlives any one bar, so a rebuilt bar opens on the last tab until
 * BackCallBack resets it. Update passes input to the buttons only when no sync request is pending
 * and none of the listed dialogs is open.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MonoInsideWorldRankMenuBar : MonoBehaviour
{
	private BackButton _backButton;

	private int ALL_RANK_TEXT_ID;

	private int ALL_RANK_INFINITE_TEXT_ID;

	private int MY_RANK_TEXT_ID;

	private int RANK_PERCENT_TEXT_ID;

	/// <summary>
	/// Static, so the chosen tab survives this bar being destroyed and rebuilt. Only the two tab
	/// callbacks and BackCallBack change it, and GetPage exposes it without a reference to the bar.
	/// </summary>
	[NonSerialized]
	private static int currentPage;

	[NonSerialized]
	private static int TOP_OFFSET;

	[NonSerialized]
	private static int TOP_OFFSET_IPAD;

	[NonSerialized]
	private static int TOP_OFFSET_IPHONE_5;

	private TabbedShortFunctionButton _buttonAllRank;

	private TabbedShortFunctionButton _buttonMyRank;

	private GameObject _rankPercentView;

	private TextFrame _textFrame;

	public MonoInsideWorldRankMenuBar()
	{
		ALL_RANK_TEXT_ID = 10907;
		ALL_RANK_INFINITE_TEXT_ID = 10913;
		MY_RANK_TEXT_ID = 10914;
		RANK_PERCENT_TEXT_ID = 10840;
	}

	/// <summary>
	/// The cast truncates 175.5f to 175, so the default and ultra-wide offsets are both 175 and
	/// only the standard category uses 182.
	/// </summary>
	static MonoInsideWorldRankMenuBar()
	{
		currentPage = InsideWorldGeneralLogic.ModeOne;
		TOP_OFFSET = (int)175.5f;
		TOP_OFFSET_IPAD = 182;
		TOP_OFFSET_IPHONE_5 = (int)175.5f;
	}

	public virtual void Awake()
	{
		// The bar's y becomes half the aspect height minus the category's offset. For example, a
		// height of 960 in the standard category gives 480 - 182 = 298. The position is copied,
		// edited and written back because transform.position returns a Vector3 value, not a
		// reference.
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
		// The percent line is an instance of the friend-list content prefab, renamed, with its
		// DespText tinted grey. It is placed at x = half the width, y = minus half the height, z =
		// 150. UpdateRankPercent shows it only on the ModeTwo tab.
		_rankPercentView = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendListContent")) as GameObject;
		_rankPercentView.name = "RankPercentView";
		GameObject gameObject = _rankPercentView;
		Component component = gameObject.transform.Find("DespText");
		Type typeFromHandle = typeof(TextMesh);
		Component component2 = component.GetComponent(typeFromHandle);
		((TextMesh)component2).color = CommonMenuUIData.ColorGrayMedium;
		_rankPercentView.transform.position = new Vector3(GlobalVars.GetScreenWidthForAspect() / 2, -GlobalVars.GetScreenHeightForAspect() / 2, 150f);
		Transform transform = base.transform;
		Transform transform2 = transform.Find("AllRank");
		// Both tab buttons wrap existing children of this transform. Their callbacks run from
		// ProcessInput inside Update.
		CompilerGenerated.ButtonCallback allRankCallBack = new CompilerGenerated.ButtonCallback(AllRankCallBack);
		_buttonAllRank = new TabbedShortFunctionButton(transform2, (ICallable)allRankCallBack);
		Transform transform3 = base.transform;
		Transform transform4 = transform3.Find("MyRank");
		CompilerGenerated.ButtonCallback myRankCallBack = new CompilerGenerated.ButtonCallback(MyRankCallBack);
		_buttonMyRank = new TabbedShortFunctionButton(transform4, (ICallable)myRankCallBack);
		// The back button is a separate instance, not a child of this object. Destroy therefore
		// releases it through DestroyButton instead of relying on this object's destruction.
		GameObject gameObject2 = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
		Transform transform5 = gameObject2.transform;
		CompilerGenerated.ButtonCallback backCallBack = new CompilerGenerated.ButtonCallback(BackCallBack);
		_backButton = new BackButton(transform5, backCallBack);
		Transform transform6 = base.transform;
		Transform transform7 = transform6.Find("MyRank/ButtonText");
		Color color = CommonMenuUIData.ColorWhite;
		CommonMenuUIData.SetTextById(transform7, MY_RANK_TEXT_ID, color, true);
		// The manager is created only when no object with this exact name exists, so reopening the
		// bar does not duplicate it. The callbacks and Destroy find it by the same name.
		GameObject gameObject3 = GameObject.Find("InsideWorldRankBoxPageManager");
		if (gameObject3 == null)
		{
			UnityEngine.Object obj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InsideWorld/InsideWorldRankBoxPageManager"));
			obj.name = "InsideWorldRankBoxPageManager";
		}
		// The All tab's label depends on the rank box page manager's static IsInfiniteRank check.
		if (MonoInsideWorldRankBoxPageManager.IsInfiniteRank())
		{
			CommonMenuUIData.SetTextById(base.transform.Find("AllRank/ButtonText"), ALL_RANK_INFINITE_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		}
		else
		{
			CommonMenuUIData.SetTextById(base.transform.Find("AllRank/ButtonText"), ALL_RANK_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		}
	}

	public virtual void Start()
	{
		// The highlight and percent line are restored from the static currentPage, so a rebuilt
		// bar shows the tab last chosen.
		SetTab(currentPage);
	}

	public virtual void Update()
	{
		// Buttons only react while no rank sync request is pending, and only while none
		// of the listed dialogs is open, so taps do not pass through a dialog.
		if (!RequestStatusManager.IsPending(RequestStatusManager.SyncInsideWorldRankRequest))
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
									// The back button is handled last, so a tab tap in the same
									// frame is processed before BackCallBack can tear the bar
									// down.
									_buttonAllRank.ProcessInput();
									_buttonMyRank.ProcessInput();
									_backButton.ProcessInput();
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Switches to ModeOne and refreshes the highlight. If the box page manager exists, it redraws
	/// for the all-rank world line and then requests ModeOne data for that line. If the manager is
	/// missing, only the highlight changes.
	/// </summary>
	public virtual void AllRankCallBack()
	{
		currentPage = InsideWorldGeneralLogic.ModeOne;
		SetTab(currentPage);
		GameObject gameObject = GameObject.Find("InsideWorldRankBoxPageManager");
		if (!(gameObject != null))
		{
			return;
		}
		MonoBehaviour behaviour = (MonoBehaviour)(object)gameObject.GetComponent(typeof(MonoInsideWorldRankBoxPageManager));
		MonoInsideWorldRankBoxPageManager obj = (MonoInsideWorldRankBoxPageManager)behaviour;
		int allRankWorldLineID = MonoInsideWorldRankBoxPageManager.GetAllRankWorldLineID();
		obj.UpdateDisplay(allRankWorldLineID);
		GameObject gameObject2 = GameObject.Find("InsideWorldRankBoxPageManager");
		MonoBehaviour behaviour2 = (MonoBehaviour)(object)gameObject2.GetComponent(typeof(MonoInsideWorldRankBoxPageManager));
		int allRankWorldLineID2 = MonoInsideWorldRankBoxPageManager.GetAllRankWorldLineID();
		((MonoInsideWorldRankBoxPageManager)behaviour2).RequestRankData(currentPage, allRankWorldLineID2);
	}

	/// <summary>
	/// Same flow as AllRankCallBack, but for ModeTwo and the player's own world line from
	/// InsideWorldGeneralLogic.GetWorldLine.
	/// </summary>
	public virtual void MyRankCallBack()
	{
		currentPage = InsideWorldGeneralLogic.ModeTwo;
		SetTab(currentPage);
		GameObject gameObject = GameObject.Find("InsideWorldRankBoxPageManager");
		if (!(gameObject != null))
		{
			return;
		}
		MonoBehaviour behaviour = (MonoBehaviour)(object)gameObject.GetComponent(typeof(MonoInsideWorldRankBoxPageManager));
		((MonoInsideWorldRankBoxPageManager)behaviour).UpdateDisplay(InsideWorldGeneralLogic.GetWorldLine());
		GameObject gameObject2 = GameObject.Find("InsideWorldRankBoxPageManager");
		MonoBehaviour behaviour2 = (MonoBehaviour)(object)gameObject2.GetComponent(typeof(MonoInsideWorldRankBoxPageManager));
		((MonoInsideWorldRankBoxPageManager)behaviour2).RequestRankData(currentPage, InsideWorldGeneralLogic.GetWorldLine());
	}

	/// <summary>
	/// Highlights the chosen tab and dims the other. A page that matches neither mode leaves both
	/// shaders as they were but still refreshes the percent line.
	/// </summary>
	private void SetTab(int page)
	{
		if (page == InsideWorldGeneralLogic.ModeOne)
		{
			_buttonAllRank.ApplyHighlightShader();
			_buttonMyRank.ApplyTransparentShader();
		}
		else if (page == InsideWorldGeneralLogic.ModeTwo)
		{
			_buttonAllRank.ApplyTransparentShader();
			_buttonMyRank.ApplyHighlightShader();
		}
		UpdateRankPercent();
	}

	public virtual void UpdateRankPercent()
	{
		// The view is hidden first, so it stays hidden for any page other than ModeTwo.
		_rankPercentView.SetActive(false);
		if (currentPage == InsideWorldGeneralLogic.ModeTwo)
		{
			_rankPercentView.SetActive(true);
			string a = LocalizationGeneralLogicData.GetText(RANK_PERCENT_TEXT_ID);
			// The #1 placeholder in the localized text is replaced by the progress value. For
			// example, a progress of 42 turns "#1" into "42".
			a = a.Replace("#1", InsideWorldGeneralLogic.GetProgress().ToString());
			Color color = CommonMenuUIData.ColorGrayLight;
			CommonMenuUIData.SetTextWithFont(_rankPercentView.transform.Find("DespText"), a, color, true);
		}
	}

	public virtual void BackCallBack()
	{
		// The tab resets to ModeOne, so the next visit opens on the all-rank tab.
		currentPage = InsideWorldGeneralLogic.ModeOne;
		// Unity's Object.Destroy takes effect at the end of the frame, so the rest of this method
		// still runs on a live object.
		Destroy();
		MonoInsideWorldRankBoxPageManager.ClearScrollPositions();
		GameObject gameObject = GameObject.Find("MapPageManager");
		if (gameObject == null)
		{
			UnityEngine.Object obj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/MapPageManager"));
			obj.name = "MapPageManager";
			// The new instance is looked up by tag, so the MapPageManager prefab must carry the
			// MapPageManager tag for Init to be reached.
			MonoBehaviour behaviour = (MonoBehaviour)(object)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager));
			((MonoMapPageManager)behaviour).Init(MonoMapPageManager.FROM_TOP_TO_INSIDE_WORLD_MAP);
		}
	}

	/// <summary>
	/// Tears down everything the bar created: both tab transforms, the back button, the percent
	/// view and this object. The box page manager is destroyed through its own Destroy, and only if
	/// it is found by name.
	/// </summary>
	public virtual void Destroy()
	{
		_buttonAllRank.DestroyTransform();
		_buttonMyRank.DestroyTransform();
		_backButton.DestroyButton();
		UnityEngine.Object.Destroy(_rankPercentView);
		UnityEngine.Object.Destroy(gameObject);
		GameObject boxPageManager = GameObject.Find("InsideWorldRankBoxPageManager");
		if (boxPageManager != null)
		{
			MonoBehaviour behaviour = (MonoBehaviour)(object)boxPageManager.GetComponent(typeof(MonoInsideWorldRankBoxPageManager));
			((MonoInsideWorldRankBoxPageManager)behaviour).Destroy();
		}
	}

	public static int GetPage()
	{
		return currentPage;
	}
}
