/*
 * Drives the four-tab menu bar of the community ranking screen. Awake places the bar near the top
 * edge for the current aspect category. Init must run next: it builds the tab and back buttons,
 * spawns a background and, if no ranking manager exists yet, creates one and opens the requested
 * tab. The tab callbacks move the highlight and ask that one manager object to show another rank
 * type, instead of creating new managers. Update passes input to the buttons only while none of
 * the listed dialogs is open, and going back tears everything down and rebuilds the page recorded
 * in _scanior.
 */
using System;
using CompilerGenerated;
using UnityEngine;

[Serializable]
public class MonoCommunityRankBoxPageMenuBar : MonoBehaviour
{
	/// <summary>
	/// Origin values stored in _scanior and checked by BackCallBack; the static constructor sets
	/// them to 1 and 2.
	/// </summary>
	[NonSerialized]
	public static int FROM_MAP_PAGE;

	[NonSerialized]
	public static int FROM_MY_COMMUNITY_PAGE;

	/// <summary>
	/// The static constructor never assigns this one, so it keeps the default 0 and stays distinct
	/// from the other three page values (1, 2, 3).
	/// </summary>
	[NonSerialized]
	public static int ALL_RANK_PAGE;

	[NonSerialized]
	public static int MY_RANK_PAGE;

	[NonSerialized]
	public static int COMMUNITY_LEVEL_RANK_PAGE;

	[NonSerialized]
	public static int MEMBER_PROGRESS_RANK_PAGE;

	/// <summary>
	/// Which screen opened this bar, as FROM_MAP_PAGE or FROM_MY_COMMUNITY_PAGE; it decides where
	/// BackCallBack returns.
	/// </summary>
	private int _scanior;

	/// <summary>
	/// Currently selected tab as one of the *_RANK_PAGE values; the callbacks compare against it so
	/// that tapping the tab already shown does nothing.
	/// </summary>
	private int _page;

	/// <summary>
	/// Background instantiated on its own in Init, not as a child of this bar, so Destroy has to
	/// remove it explicitly.
	/// </summary>
	private GameObject _bg;

	private BackButton _backButton;

	private TabbedShortFunctionButton _allRankPageButton;

	private TabbedShortFunctionButton _myRankPageButton;

	private TabbedShortFunctionButton _communityLevelRankPageButton;

	private TabbedShortFunctionButton _memberProgressRankPageButton;

	/// <summary>
	/// Text ids passed to CommonMenuUIData.SetTextById for the four tab labels.
	/// </summary>
	[NonSerialized]
	private static int ALL_RANK_TEXT_ID;

	[NonSerialized]
	private static int MY_RANK_TEXT_ID;

	[NonSerialized]
	private static int COMMUNITY_LEVEL_RANK_TEXT_ID;

	[NonSerialized]
	private static int MEMBER_PROGRESS_RANK_TEXT_ID;

	/// <summary>
	/// Distance subtracted from half the screen height in Awake to place the bar; standard screens
	/// use 182 and the other categories 175.
	/// </summary>
	[NonSerialized]
	private static int TOP_OFFSET;

	[NonSerialized]
	private static int TOP_OFFSET_STANDARD;

	[NonSerialized]
	private static int TOP_OFFSET_ULTRA_WIDE;

	public MonoCommunityRankBoxPageMenuBar()
	{
	}

	static MonoCommunityRankBoxPageMenuBar()
	{
		float num = 175.5f;
		ALL_RANK_TEXT_ID = 10675;
		MY_RANK_TEXT_ID = 10676;
		COMMUNITY_LEVEL_RANK_TEXT_ID = 10767;
		MEMBER_PROGRESS_RANK_TEXT_ID = 10768;
		FROM_MAP_PAGE = 1;
		FROM_MY_COMMUNITY_PAGE = 2;
		MY_RANK_PAGE = 1;
		COMMUNITY_LEVEL_RANK_PAGE = 2;
		MEMBER_PROGRESS_RANK_PAGE = 3;
		// The int cast truncates 175.5f, so TOP_OFFSET and TOP_OFFSET_ULTRA_WIDE both become 175.
		TOP_OFFSET = (int)num;
		TOP_OFFSET_STANDARD = 182;
		TOP_OFFSET_ULTRA_WIDE = (int)num;
	}

	public virtual void Awake()
	{
		// Only y changes; x and z keep their values. Example: if GetScreenHeightForAspect returns
		// 1536 on a standard screen, y = 768 - 182 = 586, and the other categories give 768 - 175
		// = 593.
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			int num = GlobalVars.GetScreenHeightForAspect() / 2 - TOP_OFFSET_STANDARD;
			// transform.position returns a Vector3 struct copy, so the copy is edited and then
			// written back whole.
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
	/// Must run after Awake and before Update, because Update calls ProcessInput on the buttons
	/// created here. scanior is kept for BackCallBack. When no rank manager exists yet, page must
	/// be one of the four rank page values, or the method throws.
	/// </summary>
	public virtual void Init(int scanior, int page)
	{
		_scanior = scanior;
		_page = page;
		// Each tab wraps a child transform found by name under this bar and sends its press to the
		// matching callback.
		_allRankPageButton = new TabbedShortFunctionButton(base.transform.Find("AllRankButton"), new ButtonCallback(AllRankPageCallBack));
		_myRankPageButton = new TabbedShortFunctionButton(base.transform.Find("MyRankButton"), new ButtonCallback(MyRankPageCallBack));
		_communityLevelRankPageButton = new TabbedShortFunctionButton(base.transform.Find("CommunityLevelRankButton"), new ButtonCallback(CommunityRankPageCallBack));
		_memberProgressRankPageButton = new TabbedShortFunctionButton(base.transform.Find("ProgressRankButton"), new ButtonCallback(MemberProgressRankPageCallBack));
		CommonMenuUIData.SetTextById(base.transform.Find("AllRankButton/ButtonText"), ALL_RANK_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		CommonMenuUIData.SetTextById(base.transform.Find("MyRankButton/ButtonText"), MY_RANK_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		CommonMenuUIData.SetTextById(base.transform.Find("CommunityLevelRankButton/ButtonText"), COMMUNITY_LEVEL_RANK_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		CommonMenuUIData.SetTextById(base.transform.Find("ProgressRankButton/ButtonText"), MEMBER_PROGRESS_RANK_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		// The back button is its own instantiated prefab, and Destroy releases it through
		// _backButton.DestroyButton.
		GameObject gameObject = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
		_backButton = new BackButton(gameObject.transform, new ButtonCallback(BackCallBack));
		_bg = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/TaskAchiBoxPageBG")) as GameObject;
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			// Standard screens get the background scaled up by 1.2 on every axis.
			_bg.transform.localScale = Vector3.one * 1.2f;
		}
		// The manager is created and a tab highlighted only when no object with this name exists.
		// If one is already there, no tab is highlighted and the manager keeps the rank type it
		// had.
		if (GameObject.Find("CommunityRankBoxPageManager") == null)
		{
			// Renaming the clone removes Unity's "(Clone)" suffix, so later GameObject.Find calls
			// by this name locate it.
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/CommunityRankBoxPageManager")).name = "CommunityRankBoxPageManager";
			int num = _page;
			// The manager is then fetched by tag, so the prefab has to carry the
			// CommunityRankBoxPageManager tag for this lookup to return it.
			if (num == ALL_RANK_PAGE)
			{
				_allRankPageButton.ApplyHighlightShader();
				((MonoCommunityRankBoxPageManager)GameObject.FindWithTag("CommunityRankBoxPageManager").GetComponent(typeof(MonoCommunityRankBoxPageManager))).ShowRankType(CommunityGeneralLogic.RankTypeAll);
			}
			else if (num == MY_RANK_PAGE)
			{
				_myRankPageButton.ApplyHighlightShader();
				((MonoCommunityRankBoxPageManager)GameObject.FindWithTag("CommunityRankBoxPageManager").GetComponent(typeof(MonoCommunityRankBoxPageManager))).ShowRankType(CommunityGeneralLogic.RankTypeMine);
			}
			else if (num == COMMUNITY_LEVEL_RANK_PAGE)
			{
				_communityLevelRankPageButton.ApplyHighlightShader();
				((MonoCommunityRankBoxPageManager)GameObject.FindWithTag("CommunityRankBoxPageManager").GetComponent(typeof(MonoCommunityRankBoxPageManager))).ShowRankType(CommunityGeneralLogic.RankTypeCommunityLevel);
			}
			else
			{
				// A page value outside the four rank pages is rejected, and by this point the
				// manager object has already been created.
				if (num != MEMBER_PROGRESS_RANK_PAGE)
				{
					throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
				}
				_memberProgressRankPageButton.ApplyHighlightShader();
				((MonoCommunityRankBoxPageManager)GameObject.FindWithTag("CommunityRankBoxPageManager").GetComponent(typeof(MonoCommunityRankBoxPageManager))).ShowRankType(CommunityGeneralLogic.RankTypeMemberProgress);
			}
		}
	}

	/// <summary>
	/// Once the tab changes, the chosen tab is highlighted and the other three made transparent. If
	/// a manager is found, it switches to all ranks; _page changes even when no manager is found.
	/// </summary>
	public virtual void AllRankPageCallBack()
	{
		if (_page != ALL_RANK_PAGE)
		{
			_page = ALL_RANK_PAGE;
			_allRankPageButton.ApplyHighlightShader();
			_myRankPageButton.ApplyTransparentShader();
			_communityLevelRankPageButton.ApplyTransparentShader();
			_memberProgressRankPageButton.ApplyTransparentShader();
			if (GameObject.Find("CommunityRankBoxPageManager") != null)
			{
				((MonoCommunityRankBoxPageManager)GameObject.FindWithTag("CommunityRankBoxPageManager").GetComponent(typeof(MonoCommunityRankBoxPageManager))).ShowRankType(CommunityGeneralLogic.RankTypeAll);
			}
		}
	}

	/// <summary>
	/// Same pattern as AllRankPageCallBack but for RankTypeMine, and the manager is fetched by name
	/// here instead of by tag.
	/// </summary>
	public virtual void MyRankPageCallBack()
	{
		if (_page != MY_RANK_PAGE)
		{
			_page = MY_RANK_PAGE;
			_myRankPageButton.ApplyHighlightShader();
			_allRankPageButton.ApplyTransparentShader();
			_communityLevelRankPageButton.ApplyTransparentShader();
			_memberProgressRankPageButton.ApplyTransparentShader();
			if (GameObject.Find("CommunityRankBoxPageManager") != null)
			{
				((MonoCommunityRankBoxPageManager)GameObject.Find("CommunityRankBoxPageManager").GetComponent(typeof(MonoCommunityRankBoxPageManager))).ShowRankType(CommunityGeneralLogic.RankTypeMine);
			}
		}
	}

	/// <summary>
	/// Same pattern, switching the manager to RankTypeCommunityLevel.
	/// </summary>
	public virtual void CommunityRankPageCallBack()
	{
		if (_page != COMMUNITY_LEVEL_RANK_PAGE)
		{
			_page = COMMUNITY_LEVEL_RANK_PAGE;
			_communityLevelRankPageButton.ApplyHighlightShader();
			_myRankPageButton.ApplyTransparentShader();
			_allRankPageButton.ApplyTransparentShader();
			_memberProgressRankPageButton.ApplyTransparentShader();
			if (GameObject.Find("CommunityRankBoxPageManager") != null)
			{
				((MonoCommunityRankBoxPageManager)GameObject.Find("CommunityRankBoxPageManager").GetComponent(typeof(MonoCommunityRankBoxPageManager))).ShowRankType(CommunityGeneralLogic.RankTypeCommunityLevel);
			}
		}
	}

	/// <summary>
	/// Same pattern, switching the manager to RankTypeMemberProgress.
	/// </summary>
	public virtual void MemberProgressRankPageCallBack()
	{
		if (_page != MEMBER_PROGRESS_RANK_PAGE)
		{
			_page = MEMBER_PROGRESS_RANK_PAGE;
			_memberProgressRankPageButton.ApplyHighlightShader();
			_communityLevelRankPageButton.ApplyTransparentShader();
			_myRankPageButton.ApplyTransparentShader();
			_allRankPageButton.ApplyTransparentShader();
			if (GameObject.Find("CommunityRankBoxPageManager") != null)
			{
				((MonoCommunityRankBoxPageManager)GameObject.Find("CommunityRankBoxPageManager").GetComponent(typeof(MonoCommunityRankBoxPageManager))).ShowRankType(CommunityGeneralLogic.RankTypeMemberProgress);
			}
		}
	}

	/// <summary>
	/// Tears down in this order: the rank manager through its own Destroy, then the back button,
	/// this bar's GameObject and the background. Unity defers Object.Destroy to the end of the
	/// frame, so this component's fields stay readable for the rest of BackCallBack.
	/// </summary>
	public virtual void Destroy()
	{
		if (GameObject.Find("CommunityRankBoxPageManager") != null)
		{
			((MonoCommunityRankBoxPageManager)GameObject.Find("CommunityRankBoxPageManager").GetComponent(typeof(MonoCommunityRankBoxPageManager))).Destroy();
		}
		_backButton.DestroyButton();
		UnityEngine.Object.Destroy(gameObject);
		UnityEngine.Object.Destroy(_bg);
	}

	public virtual void Update()
	{
		// While any of these tagged dialogs exists, neither the back button nor any tab receives
		// input.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("GeneralSingleButtonDialog") != null || GameObject.FindWithTag("GeneralDoubleButtonDialog") != null || GameObject.FindWithTag("ViewCommunityDetailDialog") != null)
		{
			return;
		}
		_backButton.ProcessInput();
		_allRankPageButton.ProcessInput();
		_myRankPageButton.ProcessInput();
		_communityLevelRankPageButton.ProcessInput();
		_memberProgressRankPageButton.ProcessInput();
	}

	/// <summary>
	/// Destroy runs before the next page is built. _scanior can still be read afterwards because
	/// the component is only scheduled for destruction.
	/// </summary>
	public virtual void BackCallBack()
	{
		Destroy();
		int num = _scanior;
		// Coming from the community page, a MyCommunityPageManager is created and initialised only
		// if none is found by tag; an existing one is left untouched.
		if (num == FROM_MY_COMMUNITY_PAGE)
		{
			if (GameObject.FindWithTag("MyCommunityPageManager") == null)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/MyCommunityPageManager")).name = "MyCommunityPageManager";
				((MonoMyCommunityPageManager)GameObject.FindWithTag("MyCommunityPageManager").GetComponent(typeof(MonoMyCommunityPageManager))).Init();
			}
		}
		else
		{
			// Any origin other than the two known values throws, after this bar has already been
			// torn down.
			if (num != FROM_MAP_PAGE)
			{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
			if (GameObject.Find("MapPageManager") == null)
			{
				// The map reopens in normal or special mode, chosen by
				// MapGeneralLogicV2.IsNormalMode at the moment of going back.
				int mapState = (!MapGeneralLogicV2.IsNormalMode()) ? MonoMapPageManager.FROM_TOP_TO_SPECIAL_MAP : MonoMapPageManager.FROM_TOP_TO_NORMAL_MAP;
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/MapPageManager")).name = "MapPageManager";
				((MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))).Init(mapState);
			}
		}
	}

	/// <summary>
	/// Lets other code read which screen opened this bar.
	/// </summary>
	public virtual int GetScanior()
	{
		return _scanior;
	}
}
