/*
 * Runs the main menu screen. It builds five tab buttons, shows a queue of startup popups one at a
 * time, and then each frame either enters a level or lets the tabs update. The popups are held in
 * PRE_RUN_FUNCTIONS. _preRunFunctionProgress is the index of the step to run next, and
 * _lastFunctionDone lets Update start that step. Every Show method ends by calling
 * SetLastFunctionDone, either at once when it has nothing to show or later as the close callback
 * it gives the dialog it opens. While steps remain, Update does nothing else; the static
 * _showMapDirectly makes later menus skip the queue and open the map tab.
 */
using System;
using System.Text.RegularExpressions;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using CompilerGenerated;

[Serializable]
public class MonoMainMenuTab : MonoBaseState
{
	private TabManagerBase _tabManager;

	private UIAudioManager _UIAudioManager;

	/// <summary>
	/// Static, so it outlives this component when the menu is destroyed and made again. It is false
	/// only until the first Start or until SetShowMapDireclty(false) is called.
	/// </summary>
	[NonSerialized]
	private static bool _showMapDirectly;

	/// <summary>
	/// Startup steps in run order, each called with no arguments. Every step must end in
	/// SetLastFunctionDone, directly or through a dialog callback, or the queue stalls and the tabs
	/// never get input.
	/// </summary>
	private ICallable[] PRE_RUN_FUNCTIONS;

	/// <summary>
	/// Index of the step Update runs next. Any value at or past the array length means the queue is
	/// over; -1 is only a start value that SetLastFunctionDone turns into 0.
	/// </summary>
	private int _preRunFunctionProgress;

	/// <summary>
	/// Set by SetLastFunctionDone and cleared just before Update calls a step, so each step is
	/// called once even though Update runs every frame.
	/// </summary>
	private bool _lastFunctionDone;

	public MonoMainMenuTab()
	{
		// The popups appear in this order; BindCallBack skips every step that comes after
		// ShowBindNotify.
		PRE_RUN_FUNCTIONS = new ICallable[8]
		{
			new ButtonCallback(this.ShowRegisterRealName),
			new ButtonCallback(this.ShowDailyBonus),
			new ButtonCallback(this.ShowOffLineFriendPoints),
			new ButtonCallback(this.ShowNewMemberNotify),
			new ButtonCallback(this.ShowNewMessageNotify),
			new ButtonCallback(this.ShowBindNotify),
			new ButtonCallback(this.ShowCommentAwardNotify),
			new ButtonCallback(this.ShowWebView)
		};
	}

	/// <summary>
	/// Base tab button size. Start multiplies it by the menu's x scale, so a scale of 0.5 gives
	/// buttons 55 by 64.
	/// </summary>
	[NonSerialized]
	private static int TabButtonWidth = 110;

	[NonSerialized]
	private static int TabButtonHeight = 128;

	[NonSerialized]
	private static int TabCount = 5;

	/// <summary>
	/// Localized text ids used by ShowNewMemberNotify for its title, its count text and its
	/// over-the-limit text.
	/// </summary>
	[NonSerialized]
	private static int NewMemberTitleTextId = 10522;

	[NonSerialized]
	private static int NewMemberCountTextId = 10523;

	[NonSerialized]
	private static int NewMemberLimitTextId = 10524;

	/// <summary>
	/// Left, top, right and bottom ratios for the web view panel, picked by screen shape in
	/// ShowWebView; only the top edge is nonzero.
	/// </summary>
	[NonSerialized]
	private static Vector4 DefaultWebViewRatio = new Vector4(0f, 0.2375f, 0f, 0f);

	[NonSerialized]
	private static Vector4 WideWebViewRatio = new Vector4(0f, 0.2375f, 0f, 0f);

	[NonSerialized]
	private static Vector4 StandardWebViewRatio = new Vector4(0f, 0.1914f, 0f, 0f);

	/// <summary>
	/// Awake runs before Start, so the audio manager that Start plays music on exists by then.
	/// </summary>
	public virtual void Awake()
	{
		if (GlobalVars.IsSignatureLogEnabled)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(InLevelUIData.FpsIndicatorPath));
		}
		_UIAudioManager = new UIAudioManager(MiscData.GetAudioConfig());
		PAUSE_RELOAD_TIME = 300;
		// Clears pending local notifications and drops unused assets each time the menu loads.
		NotificationGeneralLogic.ClearLocalNotifications();
		AssetBundleDataV2.UnloadOnLoad();
		AsyncOperation asyncOperation = Resources.UnloadUnusedAssets();
	}

	public virtual void Start()
	{
		TheBaseAccountManager.GetInstance().Share();
		_UIAudioManager.PlayBackgroundMusic();
		((Camera)GameObject.Find("HUDCamera").GetComponent(typeof(Camera))).orthographicSize = (float)(GlobalVars.GetScreenHeightForAspect() / 2);
		// The menu's own x scale sizes every tab button, so the hit areas follow the scale the
		// menu is drawn at.
		float x = base.transform.localScale.x;
		_tabManager = new TabManagerBase(TabCount);
		// Each tab gets its up and down button objects from its children, its size, its index from
		// 0 to 4 and the manager. ChangeActiveTab takes that same index, so 0 is the map tab.
		SingleTabBase[] tabs = new SingleTabBase[]
		{
			new MapTab(base.transform.Find("MapTab/MapTabUp"), base.transform.Find("MapTab/MapTabDown"), (int)((float)TabButtonWidth * x), (int)((float)TabButtonHeight * x), 0, _tabManager),
			new EquipmentTab(base.transform.Find("EquipmentTab/EquipmentTabUp"), base.transform.Find("EquipmentTab/EquipmentTabDown"), (int)((float)TabButtonWidth * x), (int)((float)TabButtonHeight * x), 1, _tabManager),
			new MachineTab(base.transform.Find("MachineTab/MachineTabUp"), base.transform.Find("MachineTab/MachineTabDown"), (int)((float)TabButtonWidth * x), (int)((float)TabButtonHeight * x), 2, _tabManager),
			new FriendTab(base.transform.Find("FriendTab/FriendTabUp"), base.transform.Find("FriendTab/FriendTabDown"), (int)((float)TabButtonWidth * x), (int)((float)TabButtonHeight * x), 3, _tabManager),
			new OtherTab(base.transform.Find("OtherTab/OtherTabUp"), base.transform.Find("OtherTab/OtherTabDown"), (int)((float)TabButtonWidth * x), (int)((float)TabButtonHeight * x), 4, _tabManager)
		};
		_tabManager.SetTabs(tabs);
		// Later menus set the index to the end of the queue, so no popup runs, and go straight to
		// the map tab.
		if (_showMapDirectly)
		{
			_preRunFunctionProgress = PRE_RUN_FUNCTIONS.Length;
			_tabManager.ChangeActiveTab(0);
		}
		else
		{
			// -1 plus the increment in SetLastFunctionDone gives 0 with the done flag set, so the
			// next Update runs the first step.
			_preRunFunctionProgress = -1;
			SetLastFunctionDone();
			_showMapDirectly = true;
		}
	}

	public virtual void Update()
	{
		// While steps remain, a step starts only after the previous one has reported done. The
		// return holds back level entry and tab input until the queue ends.
		if (_preRunFunctionProgress < PRE_RUN_FUNCTIONS.Length)
		{
			if (_lastFunctionDone)
			{
				_lastFunctionDone = false;
				object obj = PRE_RUN_FUNCTIONS[_preRunFunctionProgress].Call(new object[0]);
			}
			return;
		}
		// A level begin done (the server's answer to the fight, or a PvP fight chosen) enters its
		// level: the loading scene for the screen's shape, then the level scene; in the tutorial
		// the manga plays first.
		if (RequestStatusManager.IsDone(RequestStatusManager.LevelBeginRequest))
		{
			// Set back to idle first, so the level is entered once and not again on every later
			// frame.
			RequestStatusManager.SetIdle(RequestStatusManager.LevelBeginRequest);
			// The game level scene name is stored before the intermediate scene is loaded.
			SceneGeneralLogic.setLevelProcessFileName(SceneGeneralLogicDataV2.GameLevelSceneName);
			Application.LoadLevel(TutorialGeneralLogic.isTutorial() ? SceneGeneralLogicDataV2.MangaCgSceneName
				: GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard ? SceneGeneralLogicDataV2.LoadingMenuSceneNameB
				: GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide ? SceneGeneralLogicDataV2.LoadingMenuSceneNameC : SceneGeneralLogicDataV2.LoadingMenuSceneName);
			return;
		}
		_UIAudioManager.ApplyActivation();
		TutorialManager.UpdateTutorial();
		WeakGuideManager.UpdateGuide();
		// Tabs take input only when all of these hold: no blocking dialog, animation page or
		// loading wheel is found by tag, the network is not busy, and the map is not inside its
		// world-change untouch time. The map mini game must also be off, and no web view named
		// ModifyWebView, RegisterWebView or RemindPwdWebView may be open.
		if (!GameObject.FindWithTag("ConnectionDialog") && !GameObject.FindWithTag("ErrorDialog") && !GameObject.FindWithTag("ExceptionAlertDialog") && !GameObject.FindWithTag("EquipmentPowerUpAniManager") && !GameObject.FindWithTag("EquipmentEvoUpAniManager") && !GameObject.FindWithTag("IAPLoadingWheel") && !GameObject.FindWithTag("StoryDialog") && !GameObject.FindWithTag("EggMachineAniPageManager") && !GameObject.FindWithTag("HardCoinMark") && !GameObject.FindWithTag("EquipmentShowAniPageManager") && !GameObject.FindWithTag("InviteCodeInputDialog") && !GameObject.FindWithTag("RegisterRealNameDialog") && !GameObject.FindWithTag("DailyBonusDialog") && !GameObject.FindWithTag("SharePhotoDialog") && !GameObject.FindWithTag("UserTermsWindow") && !RequestStatusManager.IsNetworkBusy() && !(GameObject.FindWithTag("MapPageManager") != null && ((MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)))._insideworldChangeUnTouchTime > 0) && !MapMiniGameGeneralLogic.IsEnabled2() && !(GameObject.FindWithTag("WebViewNotice") != null && (((UnityEngine.Object)GameObject.FindWithTag("WebViewNotice")).name == "ModifyWebView" || ((UnityEngine.Object)GameObject.FindWithTag("WebViewNotice")).name == "RegisterWebView" || ((UnityEngine.Object)GameObject.FindWithTag("WebViewNotice")).name == "RemindPwdWebView")))
		{
			_tabManager.UpdateTabs();
		}
	}

	public virtual void OnDrawGizmos()
	{
		TutorialManager.DrawClipGizmos();
	}

	public virtual UIAudioManager GetUIAudioManager()
	{
		return _UIAudioManager;
	}

	public virtual void ChangeActiveTab(int index)
	{
		_tabManager.ChangeActiveTab(index);
	}

	public virtual void SetAllInActive()
	{
		_tabManager.SetAllInActive();
		// Moving the index to the end also cancels any startup popups still waiting.
		_preRunFunctionProgress = PRE_RUN_FUNCTIONS.Length;
	}

	public static void SetShowMapDireclty(bool showMapDireclty)
	{
		_showMapDirectly = showMapDireclty;
	}

	/// <summary>
	/// Advances the queue by one step and lets Update start it. The Show methods pass it to the
	/// dialogs they open as the close callback.
	/// </summary>
	public virtual void SetLastFunctionDone()
	{
		_preRunFunctionProgress++;
		_lastFunctionDone = true;
	}

	public virtual void OnDestroy()
	{
		TheBaseAccountManager.GetInstance().OpenForum();
	}

	public virtual void ShowRegisterRealName()
	{
		// The dialog is offered only when all five conditions hold; in every other case the step
		// reports done at once.
		if (AccountGeneralLogic.HasUserName() && !AccountGeneralLogic.IsTokenReady() && SPGeneralLogic.IsRealNameRegistrationEnabled() && GlobalVars.DefaultServerIndex == GlobalVars.ChannelIndex1 && TutorialGeneralLogic.IsTutorialFinished())
		{
			// If a dialog with this tag already exists, no second one is made and the step ends at
			// once.
			if (GameObject.FindWithTag("RegisterRealNameDialog") == null)
			{
				((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/RealName/RegisterRealNameDialog") as GameObject)).name = "RegisterRealNameDialog";
				((MonoRegisterRealNameDialog)GameObject.FindWithTag("RegisterRealNameDialog").GetComponent(typeof(MonoRegisterRealNameDialog))).Init(new ButtonCallback(this.SetLastFunctionDone));
			}
			else
			{
				SetLastFunctionDone();
			}
		}
		else
		{
			SetLastFunctionDone();
		}
	}

	public virtual void ShowDailyBonus()
	{
		// The dialog calls SetLastFunctionDone when it closes; if any condition fails, the step
		// ends at once.
		if (!DailyBonusGeneralLogic.IsDailyBonusReceived() && GameObject.FindWithTag("DailyBonusDialog") == null && TutorialGeneralLogic.IsTutorialFinished())
		{
			((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/DailyBonus/DailyBonusDialog") as GameObject)).name = "DailyBonusDialog";
			((MonoDailyBonusDialog)GameObject.FindWithTag("DailyBonusDialog").GetComponent(typeof(MonoDailyBonusDialog))).Init(new ButtonCallback(this.SetLastFunctionDone));
		}
		else
		{
			SetLastFunctionDone();
		}
	}

	public virtual void ShowOffLineFriendPoints()
	{
		// The dialog is given a name with a suffix, found again by that name, and the same name
		// check stops a second copy from being made.
		if (FriendGeneralLogicV2.GetPageIndex() > 0 && GameObject.Find("GeneralSingleButtonDialog_OP") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "GeneralSingleButtonDialog_OP";
			string text = LocalizationGeneralLogicData.GetText(10177);
			Regex regex = null;
			// Each # in text 10177 becomes the page index, so with an index of 3 every # reads 3.
			regex = new Regex("#");
			if (regex.IsMatch(text))
			{
				text = regex.Replace(text, RuntimeServices.op_Addition(FriendGeneralLogicV2.GetPageIndex(), string.Empty));
			}
			((MonoGeneralSingleButtonDialog)GameObject.Find("GeneralSingleButtonDialog_OP").GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(LocalizationGeneralLogicData.GetText(10179), text, new ButtonCallback(this.SetLastFunctionDone));
		}
		else
		{
			SetLastFunctionDone();
		}
	}

	public virtual void ShowNewMemberNotify()
	{
		int num = FriendGeneralLogicV2.CountUnreadReminders();
		if (num > 0 && GameObject.Find("GeneralSingleButtonDialog_NMem") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "GeneralSingleButtonDialog_NMem";
			string title = LocalizationGeneralLogicData.GetText(NewMemberTitleTextId);
			string content = null;
			// Below DisplayLimit, the #1 in the count text is replaced by the number, so 4 unread
			// reads 4. At or above the limit, a fixed limit text is shown instead.
			if (num < FriendGeneralLogicV2.DisplayLimit)
			{
				content = LocalizationGeneralLogicData.GetText(NewMemberCountTextId);
				Regex regex = null;
				regex = new Regex("#1");
				if (regex.IsMatch(content))
				{
					content = regex.Replace(content, RuntimeServices.op_Addition(num, string.Empty));
				}
			}
			else
			{
				content = LocalizationGeneralLogicData.GetText(NewMemberLimitTextId);
			}
			((MonoGeneralSingleButtonDialog)GameObject.Find("GeneralSingleButtonDialog_NMem").GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(title, content, new ButtonCallback(this.SetLastFunctionDone));
		}
		else
		{
			SetLastFunctionDone();
		}
	}

	public virtual void ShowNewMessageNotify()
	{
		// Each # in text 10178 becomes the unread count; with no unread items, the step ends at
		// once.
		if (FriendGeneralLogicV2.CountUnreadNotifications() > 0 && GameObject.Find("GeneralSingleButtonDialog_NM") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "GeneralSingleButtonDialog_NM";
			string text = LocalizationGeneralLogicData.GetText(10178);
			Regex regex = null;
			regex = new Regex("#");
			if (regex.IsMatch(text))
			{
				text = regex.Replace(text, RuntimeServices.op_Addition(FriendGeneralLogicV2.CountUnreadNotifications(), string.Empty));
			}
			((MonoGeneralSingleButtonDialog)GameObject.Find("GeneralSingleButtonDialog_NM").GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(LocalizationGeneralLogicData.GetText(10180), text, new ButtonCallback(this.SetLastFunctionDone));
		}
		else
		{
			SetLastFunctionDone();
		}
	}

	public virtual void ShowBindNotify()
	{
		// Skipped on third-party channels. The bind dialog gets two callbacks, BindCallBack and
		// SetLastFunctionDone, and either one ends this step.
		if (!TheBaseAccountManager.GetInstance().IsThirdPartyChannel() && AccountGeneralLogic.ShouldShowBindNotify() && GameObject.FindWithTag("GeneralDoubleButtonDialog") == null)
		{
			AccountGeneralLogic.ShowBindDialog(new ButtonCallback(this.BindCallBack), new ButtonCallback(this.SetLastFunctionDone));
		}
		else
		{
			SetLastFunctionDone();
		}
	}

	public virtual void BindCallBack()
	{
		// Opens the account page and then moves the index to the end, so the comment award and web
		// view steps are skipped and tab input resumes.
		AccountGeneralLogic.OpenAccountPage();
		SetLastFunctionDone();
		_preRunFunctionProgress = PRE_RUN_FUNCTIONS.Length;
	}

	public virtual void ShowCommentAwardNotify()
	{
		// Runs as the seventh step and again on resume from OnApplicationPause. It does not check
		// for an existing dialog, and the dialog's callback, CommentAwardCallBack, is what ends
		// the step.
		if (MonoMapPageManager.USER_COMMENT_STATUS == 1)
		{
			GameObject obj = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") as GameObject);
			obj.name = "GeneralSingleButtonDialog";
			string text = LocalizationGeneralLogicData.GetText(10310);
			string text2 = LocalizationGeneralLogicData.GetText(10311);
			string text3 = LocalizationGeneralLogicData.GetText(10197);
			Regex regex = new Regex("#1");
			if (regex.IsMatch(text2))
			{
				// The #1 in text 10311 becomes the reward amount from PriceData.
				text2 = regex.Replace(text2, PriceData.GetCommentGuideHcReward().ToString());
			}
			((MonoGeneralSingleButtonDialog)obj.GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(text, text2, string.Empty, text3, new ButtonCallback(this.CommentAwardCallBack));
		}
		else
		{
			SetLastFunctionDone();
		}
	}

	public virtual void CommentAwardCallBack()
	{
		// Sends the write packet, then advances the queue. When called after the queue has ended,
		// this only moves the index further past the end, which Update treats the same way.
		AppStoreCommentWritePacket appStoreCommentWritePacket = new AppStoreCommentWritePacket(2);
		MonoNetworkManagerV2.GetInstance().SendPack(appStoreCommentWritePacket);
		SetLastFunctionDone();
	}

	public virtual void ShowWebView()
	{
		// A web view named OpenWebView is made only if none exists yet.
		if (GameObject.Find("OpenWebView") == null)
		{
			Vector4 vector = default(Vector4);
			// Standard screens get StandardWebViewRatio, wide screens get WideWebViewRatio, and
			// all others get DefaultWebViewRatio.
			vector = ((GlobalVars.GetAspectCategory() != GlobalVars.ScreenCategoryStandard) ? ((GlobalVars.GetAspectCategory() != GlobalVars.ScreenCategoryWide) ? DefaultWebViewRatio : WideWebViewRatio) : StandardWebViewRatio);
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/WebViewNotice") as GameObject);
			gameObject.name = "OpenWebView";
			int num = PlayerGeneralLogicV2.GetUserId();
			string text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GlobalVars.DefaultTimeoutSeconds, "_"), ServerGeneralLogic.GetServerId());
			string text2 = PlayerGeneralLogicV2.GetNickName();
			int num2 = PlayerGeneralLogicV2.GetSoftCoins();
			int num3 = PlayerGeneralLogicV2.GetHardCoins();
			int num4 = GlobalVars.GetUnixTimeNow();
			int key = (int)CRC32.GetKey();
			// The signature covers region, user id, soft coins, hard coins, timestamp and key,
			// joined in that order. Changing any of these values, or their order, changes the
			// sign.
			string text4 = EncryptedPlayerPrefsV2.ComputeSignature(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(text, num), num2), num3), num4), key));
			SuperDebug.Log(2, RuntimeServices.op_Addition("sign=", text4));
			string text5 = RuntimeServices.op_Addition(RuntimeServices.op_Addition("http://", ServerGeneralLogic.GetWebViewHost()), "/lanrara/hsod2_webview/index.php/broadcastTop/List");
			text5 = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(text5, "?uid="), num), "&build="), GlobalVars.DefaultTimeoutSeconds);
			// The URL carries the same values as the signature except the key; only the nickname
			// is URL-escaped, and the numbers and region are added as they are.
			text5 = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(text5, "&region="), text), "&nickname="), WWW.EscapeURL(text2)), "&scoin="), num2), "&hcoin="), num3), "&timestamp="), num4), "&sign="), text4);
			((MonoWebViewNotice)gameObject.GetComponent(typeof(MonoWebViewNotice))).Url = text5;
			((MonoWebViewNotice)gameObject.GetComponent(typeof(MonoWebViewNotice))).leftRatio = vector.x;
			((MonoWebViewNotice)gameObject.GetComponent(typeof(MonoWebViewNotice))).topRatio = vector.y;
			((MonoWebViewNotice)gameObject.GetComponent(typeof(MonoWebViewNotice))).rightRatio = vector.z;
			((MonoWebViewNotice)gameObject.GetComponent(typeof(MonoWebViewNotice))).bottomRatio = vector.w;
		}
		// Runs whether or not a web view was made, so the queue finishes without waiting for the
		// web view to close.
		SetLastFunctionDone();
	}

	public override void OnApplicationPause(bool pause)
	{
		base.OnApplicationPause(pause);
		// On resume after the queue has ended, the comment award dialog is offered again; while
		// the queue is still running, nothing extra is shown.
		if (!pause && _preRunFunctionProgress >= PRE_RUN_FUNCTIONS.Length)
		{
			ShowCommentAwardNotify();
		}
	}
}
