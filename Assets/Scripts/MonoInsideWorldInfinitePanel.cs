/*
 * Runs the infinite-mode panel. Awake wires three buttons under Relative (equipment, reset, help),
 * removes the reset button unless saved infinite progress exists, and fills the static labels;
 * Start then sets the title from the current world line. Update ignores input while the foreground
 * layer is visible, a listed dialog is open or the map shows its detail panel. Otherwise it polls
 * the buttons and rewrites the two ratio texts once per second. The reset button opens a
 * cost-checked confirmation that sends a reset packet, and OnReset updates the texts and level
 * button and removes the reset button.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MonoInsideWorldInfinitePanel : MonoBehaviour
{
    [NonSerialized]
    public static int INFINITE_TITLE_TEXT_ID = 10910;
    [NonSerialized]
    public static int LINE_1_TEXT_ID = 10911;
    [NonSerialized]
    public static int LINE_2_TEXT_ID = 10912;
    [NonSerialized]
    public static int CENTER_BUTTON_TEXT_ID = 10913;
    [NonSerialized]
    public static int LEFT_BUTTON_TEXT_ID = 10935;
    [NonSerialized]
    public static int RIGHT_BUTTON_TEXT_ID = 10920;

    [NonSerialized]
    private static int INIFINITE_TITLE_BASE_TEXT_ID = 10886;
	[NonSerialized]
	private static int DUNGEON_LEVEL_FULL_TITLE_TEXT_ID = 10892;
	[NonSerialized]
	private static int YES_TEXT_ID = 10054;
	[NonSerialized]
	private static int REST_TEMPLATE_ID = 10919;
	[NonSerialized]
	private static int RESET_INFINITE_CONFIRM_TEXT_ID = 10918;
	[NonSerialized]
	private static int RESET_INFINITE_TO_SAVED_INFINITE_CONFIRM_TEXT_ID = 10920;
	[NonSerialized]
	private static int REST_TEXT_ID = 10040;
	[NonSerialized]
	private static int OK_TEXT_ID = 10012;

	private GeneralFunctionButtonBase _shortButtonLhs;
	private GeneralFunctionButtonBase _shortButtonRhs;
	private GeneralFunctionButtonBase _shortButtonUhs;

	private Transform _generalFGTrans;
	private ExchangeButton _exchangeButton;
	private InsideWorldInfiniteLevelButton _levelButton;
	
	/// <summary>
	/// The one-second interval for the ratio texts; _refreshTimeLeft counts down toward it only on
	/// frames where Update is not blocked.
	/// </summary>
	private float REFRESH_TIME = 1.0f;
	private float _refreshTimeLeft;

	[NonSerialized]
	private static int BUTTON_SIZE_X = 140;
	[NonSerialized]
	private static int BUTTON_SIZE_Y = 65;
	[NonSerialized]
	private static int SHORT_BUTTON_RESCALE_SIZE_X = 70;
	[NonSerialized]
	private static int SHORT_BUTTON_RESCALE_SIZE_Y = 70;
	
	public virtual void Init()
	{
	}
	
	public virtual void Awake()
	{
		Transform shortButtonLTrans = transform.Find("Relative/ShortButtonLeft");
		Transform shortButtonRTrans = transform.Find("Relative/ShortButtonRight");
		Transform shortButtonUTrans = transform.Find("Relative/ShortButtonUpper");

		// The left and right buttons are scaled to 90 percent: (int)(140 * 0.9f) = 126 and
		// (int)(65 * 0.9f) = 58. The upper help button keeps 140 by 65.
		_shortButtonLhs = new GeneralFunctionButtonBase(shortButtonLTrans, new CompilerGenerated.ButtonCallback(EquipmentCallBack), (int)(BUTTON_SIZE_X * 0.9f), (int)(BUTTON_SIZE_Y * 0.9f));
		_shortButtonRhs = new GeneralFunctionButtonBase(shortButtonRTrans, new CompilerGenerated.ButtonCallback(ResetButtonCallBack), (int)(BUTTON_SIZE_X * 0.9f), (int)(BUTTON_SIZE_Y * 0.9f));
		_shortButtonUhs = new GeneralFunctionButtonBase(shortButtonUTrans, new CompilerGenerated.ButtonCallback(HelpButtonCallBack), BUTTON_SIZE_X, BUTTON_SIZE_Y);

		// The value from GetLineBaseCost is used as a level id. Saved progress counts only if that
		// id is positive, the level is found, and its progress value is above zero.
		int clearedInfiniteId = InsideWorldGeneralLogic.GetLineBaseCost();
		bool bHaveSavedInfiniteLevel = false;//There is saved infinite level only when levelId > 0 and this leve's max saved point > 0
		if( clearedInfiniteId > 0 ) {
			LevelMetaDataV2 levelMetaData = MapGeneralLogicV2.FindLevelById( (short) clearedInfiniteId );
			if( levelMetaData != null ) {
				if( levelMetaData.GetProgressValue(MapGeneralLogicDataV2.INFINITE_STEP_INIT_VALUE) > 0 )
					bHaveSavedInfiniteLevel = true;
			}
		}
		// Without saved progress the reset button is disabled and its transform removed, leaving
		// the equipment and help buttons.
		if( !bHaveSavedInfiniteLevel ) {
			_shortButtonRhs.ApplyDisabledState();
			_shortButtonRhs.DestroyTransform();
		}

		_generalFGTrans = GameObject.Find("GeneralFG").transform;
		CommonMenuUIData.SetTextById( transform.Find("Relative/BarredLine1Left"),
		                                      LINE_1_TEXT_ID,
		                                      CommonMenuUIData.ColorGrayMedium, 
		                                      true);
		CommonMenuUIData.SetTextById( transform.Find("Relative/BarredLine2Left"),
		                                      LINE_2_TEXT_ID,
		                                      CommonMenuUIData.ColorGrayMedium, 
		                                      true);
		CommonMenuUIData.SetTextById( transform.Find("Relative/Title2"),
		                                      INFINITE_TITLE_TEXT_ID,
		                                      CommonMenuUIData.ColorGrayMedium, 
		                                      true);
		CommonMenuUIData.SetTextById( shortButtonLTrans.Find("ButtonText"),
		                                      LEFT_BUTTON_TEXT_ID,
		                                      CommonMenuUIData.ColorWhite, 
		                                      true);
		CommonMenuUIData.SetTextById( shortButtonRTrans.Find("ButtonText"),
		                                      RIGHT_BUTTON_TEXT_ID,
		                                      CommonMenuUIData.ColorWhite, 
		                                      true);
		// No level button exists until SetLevelButton is called; OnReset dereferences it, so it
		// must be set before OnReset runs.
		_levelButton = null;
		
		_refreshTimeLeft = REFRESH_TIME;
	}
	
	public virtual void SetLevelButton(InsideWorldInfiniteLevelButton ilevelButton) { _levelButton = ilevelButton; }
	
	public virtual void Refresh()
	{
		MonoInsideWorldInfinitePanel trueThis = this;
		trueThis.SetDungeonLevelText();

		int currentPendingInfiniteId = InsideWorldGeneralLogic.GetWorldLine();
		if( currentPendingInfiniteId > 0  ) {
			if( currentPendingInfiniteId <= 3 ) {
				CommonMenuUIData.SetTextById( transform.Find("Relative/Title"),
				                                      INIFINITE_TITLE_BASE_TEXT_ID + currentPendingInfiniteId - 1,
				                                      CommonMenuUIData.ColorGrayMedium, 
				                                      true);
				((SpriteRenderer) ((Component) transform.Find("Relative/TitlePage")).GetComponent(typeof(SpriteRenderer))).sprite = ((MonoSpriteContainer) ((Component) transform.Find("Relative/TitlePage")).GetComponent(typeof(MonoSpriteContainer))).sprites[ currentPendingInfiniteId - 1];
				return;
			}
		}
		CommonMenuUIData.SetTextById( transform.Find("Relative/Title"),
		                                      DUNGEON_LEVEL_FULL_TITLE_TEXT_ID,
		                                      CommonMenuUIData.ColorGrayMedium, 
		                                      true);
	}

	/// <summary>
	/// Refreshes the ratio texts, puts the level button into its reverse state, then disables and
	/// removes the reset button the same way Awake does when nothing is saved.
	/// </summary>
	public virtual void OnReset() {
		MonoInsideWorldInfinitePanel trueThis = this;
		trueThis.SetDungeonLevelText();
		_levelButton.SetReverseState();
		_shortButtonRhs.ApplyDisabledState();
		_shortButtonRhs.DestroyTransform();
	}

	private void SetDungeonLevelText() {
		// Prefixing string.Empty turns each ratio into its default string form; both values are
		// read fresh from InsideWorldGeneralLogic on every call.
		CommonMenuUIData.SetTextWithFont( transform.Find("Relative/BarredLine1Right"),
		                                      string.Empty + InsideWorldGeneralLogic.GetCurrentRatio(), 
		                                      CommonMenuUIData.ColorAmber, 
		                                      false);
		CommonMenuUIData.SetTextWithFont( transform.Find("Relative/BarredLine2Right"),
		                                      string.Empty + InsideWorldGeneralLogic.GetInfiniteRatio(), 
		                                      CommonMenuUIData.ColorAmber, 
		                                      false);
	}
	
	public virtual void Start()
	{		
		Refresh();
	}

	public virtual void Update()
	{
		// btn is always true, so the last test blocks input whenever the map's detail panel is
		// shown.
		bool btn = true;

        MonoInsideWorldInfinitePanel trueThis = this;
		// Requires an object tagged MapPageManager to be present on every frame this panel
		// updates.
		MonoMapPageManager mapPageScript = GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)) as MonoMapPageManager;

		// A non-zero GeneralFG scale counts as the foreground being shown and blocks all panel
		// input, just as the listed dialogs do.
		if (	_generalFGTrans.localScale != Vector3.zero || 
		    GameObject.FindWithTag("ConnectionDialog") != null || 
		    GameObject.FindWithTag("ErrorDialog") != null ||
		    GameObject.FindWithTag("ExceptionAlertDialog") != null ||
		    GameObject.FindWithTag("ChatWindow") != null ||
		    GameObject.FindWithTag("GeneralSingleButtonDialog") != null ||
			GameObject.FindWithTag("InfiniteLevelFailedDialog") != null || 
			GameObject.FindWithTag("GeneralDoubleButtonDialog") != null ||
			GameObject.FindWithTag("InsideWorldHelperDialog") != null ||
			mapPageScript.IsShowDetailPanel() == btn)
			return;

		if( _shortButtonLhs != null )
			_shortButtonLhs.ProcessInput();

		if( _shortButtonRhs != null )
			_shortButtonRhs.ProcessInput();

		if( _shortButtonUhs != null )
			_shortButtonUhs.ProcessInput();

		// Because the early return comes first, the timer pauses while input is blocked; at 60 fps
		// the texts refresh about every 60 unblocked frames.
		_refreshTimeLeft -= Time.deltaTime;
		if (_refreshTimeLeft <= 0)
		{
			_refreshTimeLeft = REFRESH_TIME;
			trueThis.SetDungeonLevelText();
		}
	}

	public virtual void EquipmentCallBack()
	{
		// The bool cast uses Unity's object test, which is true only for a live object; the map
		// page is destroyed before the edit-team page opens.
		if( (bool) GameObject.FindWithTag("MapPageManager") )
			(GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)) as MonoMapPageManager).Destroy();

		// The edit-team page is created only once, found by its assigned name, and told it was
		// opened from this panel.
		if( GameObject.Find("EquipmentEditTeamPageManager") == null ) {
			(Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentEditTeamPageManager"))  as GameObject).name = "EquipmentEditTeamPageManager";
			(GameObject.Find("EquipmentEditTeamPageManager").GetComponent(typeof(MonoEquipmentEditTeamPageManager)) as MonoEquipmentEditTeamPageManager).Init(MonoEquipmentEditTeamPageManager.FROM_INSIDE_PANEL_TO_EDIT_TEAM);
		}
	}

	public virtual void HelpButtonCallBack()
	{
		// The guard checks the GeneralSingleButtonDialog tag while the instantiated prefab is the
		// big variant. Standard and wide screens shift the dialog to x = -40; other categories
		// keep the prefab's x.
		if( GameObject.FindWithTag("GeneralSingleButtonDialog") == null ) {
			GameObject dialog = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralBigSingleButtonDialog"))  as GameObject;
			((MonoGeneralSingleButtonDialog) dialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(
				LocalizationGeneralLogicData.GetText(INFINITE_TITLE_TEXT_ID),
				InsideWorldGeneralLogic.BuildSummaryText(),
                null,
				LocalizationGeneralLogicData.GetText(OK_TEXT_ID),
                null);
			if( GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard ) {
				Vector3 dialogPos = dialog.transform.localPosition;
				dialogPos.x = -40;
				dialog.transform.localPosition = dialogPos;
			}
			else if( GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide ) {
				Vector3 dialogPos = dialog.transform.localPosition;
				dialogPos.x = -40;
				dialog.transform.localPosition = dialogPos;
			}
		}
	}


	public virtual void RankButtonCallBack()
	{
		if( (bool) GameObject.FindWithTag("MapPageManager") )
			(GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)) as MonoMapPageManager).Destroy();

		if( GameObject.Find("InsideWorldRankMenuBar") == null ) {
			// InitForInfinite runs before instantiation, so its setup is already in place when the
			// new menu's Awake runs inside Instantiate.
			MonoInsideWorldRankBoxPageManager.InitForInfinite();
			UnityEngine.Object dialog = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InsideWorld/InsideWorldRankMenuBar"));
			dialog.name = "InsideWorldRankMenuBar";
		}
	}

	public virtual void ResetButtonCallBack()
	{
		if( GameObject.FindWithTag("GeneralDoubleButtonDialog") == null ) {
			GameObject dialog = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog"))  as GameObject;
			string contentText = LocalizationGeneralLogicData.GetText(REST_TEMPLATE_ID);
			// Every "#1" in the template is replaced with the reset cost for the current world
			// line; a cost of 50 puts 50 where "#1" was, and a template without it is used
			// unchanged.
			System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex("#1");
			int coinConsumivly = InsideWorldGeneralLogic.GetResetInfiniteCost( InsideWorldGeneralLogic.GetWorldLine() );
			if(rgx.IsMatch(contentText))
				contentText = rgx.Replace(contentText, string.Empty + coinConsumivly);
			((MonoGeneralDoubleButtonDialog) dialog.GetComponent(typeof(MonoGeneralDoubleButtonDialog))).Init(
				LocalizationGeneralLogicData.GetText(YES_TEXT_ID),
                string.Empty,
				contentText,
				LocalizationGeneralLogicData.GetText(RESET_INFINITE_CONFIRM_TEXT_ID),
				LocalizationGeneralLogicData.GetText(RESET_INFINITE_TO_SAVED_INFINITE_CONFIRM_TEXT_ID),
				LocalizationGeneralLogicData.GetText(REST_TEXT_ID),
                new CompilerGenerated.ButtonCallback(this.DoResetCallBack));

			// Desp1Text ends at x = 0, y = 77, anchored upper-centre, and Desp2Text at y = 43; x
			// and y are written in two passes but end the same as a single write.
			Vector3 desp1Pos = dialog.transform.Find("Desp1Text").localPosition;
			desp1Pos.x = 0;
			dialog.transform.Find("Desp1Text").localPosition = desp1Pos;
			desp1Pos = dialog.transform.Find("Desp1Text").localPosition;
			desp1Pos.y = 77;
			dialog.transform.Find("Desp1Text").localPosition = desp1Pos;
			((TextMesh) ((Component)dialog.transform.Find("Desp1Text")).GetComponent(typeof(TextMesh))).anchor = TextAnchor.UpperCenter;
			Vector3 desp2Pos = dialog.transform.Find("Desp2Text").localPosition;
			desp2Pos.y = 43;
			dialog.transform.Find("Desp2Text").localPosition = desp2Pos;

			// Too few soft coins disables the left button, for example 30 coins against a cost of
			// 50; the dialog still opens so the cost can be read.
			if( PlayerGeneralLogicV2.GetSoftCoins() < coinConsumivly  ) {
				MonoGeneralDoubleButtonDialog generalDbDialogScript;
				generalDbDialogScript = dialog.GetComponent(typeof(MonoGeneralDoubleButtonDialog))  as MonoGeneralDoubleButtonDialog;
				generalDbDialogScript.DisableLeftButton();
			}
		}
	}

	public virtual void DoResetCallBack() {
		// The packet carries the same GetLineBaseCost value that Awake uses as the saved level id;
		// this method only sends it.
		ResetInfiniteLevelWritePacket resetInfiniteLevelWritePacket = new ResetInfiniteLevelWritePacket(InsideWorldGeneralLogic.GetLineBaseCost());
		MonoNetworkManagerV2.GetInstance().SendPack(resetInfiniteLevelWritePacket);
	}
}
