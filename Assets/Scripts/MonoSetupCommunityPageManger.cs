/*
 * Runs a community setup page that either creates a new community or modifies an existing one,
 * picked by the mode number given to Init. Awake sizes the on-screen text areas and their style
 * for the current screen height. Init then builds the page for its mode, wires the back, function
 * and badge buttons, and sets up the permission tabs. Each frame, Update feeds input to those
 * controls and OnGUI reads typed text into _nameText and _declarationText; both do nothing while a
 * dialog object is present. The button callbacks read those fields and _communityEdit to open
 * other pages or send network packets.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MonoSetupCommunityPageManger : MonoBehaviour
{
	/// <summary>
	/// Mode chosen by Init: 1 builds the create page, 2 the modify page. These match
	/// FROM_FRIEND_TOP_PAGE and FROM_MY_COMMUNITY_PAGE, and OnGUI and BackCallBack switch on the
	/// same values.
	/// </summary>
	private int _scanior;
	private CommunityItem _community;
	/// <summary>
	/// Holds the badge, permission type, name and declaration being edited; it is handed on to the
	/// badge box page, and the packets read it.
	/// </summary>
	private CommunityEditItem _communityEdit;
	private BackButton _backButton;
	private GeneralLongFunctionButton _functionButton;
	private BadgeOnlyIconFrame _badgeButton;
	private TabManagerBase _permissionModeTabManager;
	private int _permissionMode;
	private string _nameText;
	/// <summary>
	/// Screen-pixel rectangle for the name text area, picked from ntn, nto or ntp in Awake and
	/// scaled there.
	/// </summary>
	private Rect _nameTextRange;
	private string _declarationText;
	private Rect _declarationTextRange;
	private GUIStyle _guiStyle;
	
	/// <summary>
	/// nsx through ntk are ids given to CommonMenuUIData.SetTextById or
	/// LocalizationGeneralLogicData.GetText. The texts for ntd and nte also act as placeholders
	/// that OnGUI and CreateCallBack clear when they are found unchanged.
	/// </summary>
	[NonSerialized]
	private static int nsx = 10480;
	
	[NonSerialized]
	private static int nsy = 10580;
	
	[NonSerialized]
	private static int nsz = 10481;
	
	[NonSerialized]
	private static int nta = 10482;
	
	[NonSerialized]
	private static int ntb = 10483;
	
	[NonSerialized]
	private static int ntc = 10484;
	
	[NonSerialized]
	private static int ntd = 10485;
	
	[NonSerialized]
	private static int nte = 10486;
	
	[NonSerialized]
	private static int ntf = 10487;
	
	[NonSerialized]
	private static int ntg = 10488;
	
	[NonSerialized]
	private static int nth = 10489;
	
	[NonSerialized]
	private static int nti = 10490;
	
	[NonSerialized]
	private static int ntj = 10491;
	
	[NonSerialized]
	private static int ntk = 10492;
	
	[NonSerialized]
	public static int FROM_FRIEND_TOP_PAGE = 1;
	
	[NonSerialized]
	public static int FROM_MY_COMMUNITY_PAGE = 2;
	
	[NonSerialized]
	private static int ntl = 90;
	
	[NonSerialized]
	private static int ntm = 80;
	
	/// <summary>
	/// Name area rectangles for the default, wide and standard aspect categories, in
	/// reference-height units that Awake scales.
	/// </summary>
	[NonSerialized]
	private static Rect ntn = new Rect(443, 187, 240, 30);
	
	[NonSerialized]
	private static Rect nto = new Rect(355, 187, 240, 30);
	
	[NonSerialized]
	private static Rect ntp = new Rect(387, 251, 240, 30);
	
	/// <summary>
	/// Maximum length passed to GUI.TextArea for the name; ntu is the same limit for the
	/// declaration.
	/// </summary>
	[NonSerialized]
	private static int ntq = 8;
	
	[NonSerialized]
	private static Rect ntr = new Rect(442, 340, 390, 150);
	
	[NonSerialized]
	private static Rect nts = new Rect(354, 339, 390, 150);
	
	[NonSerialized]
	private static Rect ntt = new Rect(386, 404, 390, 150);
	
	[NonSerialized]
	private static int ntu = 45;
	
	/// <summary>
	/// ntv through nub are ids passed to the single- and double-button dialog Init calls in
	/// CreateCallBack and SetupCallBack.
	/// </summary>
	[NonSerialized]
	private static int ntv = 10006;
	
	[NonSerialized]
	private static int ntw = 10529;
	
	[NonSerialized]
	private static int ntx = 10576;
	
	[NonSerialized]
	private static int nty = 10054;
	
	[NonSerialized]
	private static int ntz = 10493;
	
	[NonSerialized]
	private static int nua = 10006;
	
	[NonSerialized]
	private static int nub = 10040;
	
	public virtual void Awake() 
	{
		// Ratio of the real screen height to the reference height. If the screen is twice as tall,
		// ntp (387, 251, 240, 30) becomes (774, 502, 480, 60), and the font size goes from 22 to
		// 44.
		float heightRate = ((float) Screen.height) / ((float) GlobalVars.GetScreenHeightForAspect());
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			_nameTextRange = ntp;
			_declarationTextRange = ntt;
		}
		else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide)
		{
			_nameTextRange = nto;
			_declarationTextRange = nts;
		}
		else
		{
			_nameTextRange = ntn;
			_declarationTextRange = ntr;
		}
		_nameTextRange = new Rect (_nameTextRange.xMin * heightRate, _nameTextRange.yMin * heightRate, _nameTextRange.width * heightRate, _nameTextRange.height * heightRate);
		_declarationTextRange = new Rect (_declarationTextRange.xMin * heightRate, _declarationTextRange.yMin * heightRate, _declarationTextRange.width * heightRate, _declarationTextRange.height * heightRate);
		_guiStyle = new GUIStyle();
		_guiStyle.wordWrap = true;
		_guiStyle.font = CommonMenuUIData.GetDefaultFont();
		_guiStyle.fontSize = (int) (22 * heightRate);
		// Every state of the IMGUI style gets CommonMenuUIData.ColorClear as its text color. The
		// typed text is shown through the NameInputText and DeclarationInputText objects that
		// OnGUI updates.
		_guiStyle.active.textColor = CommonMenuUIData.ColorClear;
		_guiStyle.focused.textColor = CommonMenuUIData.ColorClear;
		_guiStyle.hover.textColor = CommonMenuUIData.ColorClear;
		_guiStyle.normal.textColor = CommonMenuUIData.ColorClear;
		
		_guiStyle.onActive.textColor = CommonMenuUIData.ColorClear;
		_guiStyle.onFocused.textColor = CommonMenuUIData.ColorClear;
		_guiStyle.onHover.textColor = CommonMenuUIData.ColorClear;
		_guiStyle.onNormal.textColor = CommonMenuUIData.ColorClear;
	}
	
	/// <summary>
	/// Must run after Awake, which has already sized the text rectangles. Any mode other than 1 or
	/// 2 throws.
	/// </summary>
	public virtual void Init(int scanior, CommunityItem community, CommunityEditItem communityEdit)
	{
		this._scanior = scanior;
		switch (_scanior)
		{
			case 1:
			{
				// Create mode starts from a blank community. A passed communityEdit is kept, so
				// values stored in it before the badge box page was opened come back.
				this._community = new CommunityItem(string.Empty, 0, string.Empty, 1, 10001, 1, CommunityGeneralLogicData.FirstOptionValue, 0, 0, 0, 0, 0, 0);
				this._communityEdit = communityEdit != null ? communityEdit : new CommunityEditItem(_community);
				
				this.InitNewCommunityPage();
			}
				break;
			case 2:
			{
				this._community = community;
				this._communityEdit = communityEdit ?? new CommunityEditItem(_community);
				
				this.InitModifyCommunityPage();
			}
				break;
			default:
			{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
		}
		
		GameObject bbo = MonoBehaviour.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
		_backButton = new BackButton(bbo.transform, new CompilerGenerated.ButtonCallback(this.BackCallBack));
		Vector3 tempPosition = bbo.transform.position;
		// Moves the back button slightly toward the camera so it draws in front of the page.
		tempPosition.z = -0.01f;
		bbo.transform.position = tempPosition;
	}
	
	private void InitNewCommunityPage()
	{
		MonoSetupCommunityPageManger btn = this;
		CommonMenuUIData.SetTextById(transform.Find("NameText"), nsx, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(transform.Find("BadgeText"), nsy, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(transform.Find("PermissionText"), nsz, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(transform.Find("DeclarationText"), nta, CommonMenuUIData.ColorGrayMedium, true);
		MonoSetupCommunityPageManger fir = this;
		string skin;
		// An empty edit name shows the ntd placeholder; OnGUI clears it once the name field gets
		// focus.
		if (!string.IsNullOrEmpty(_communityEdit.GetName()))
		{
			skin = _communityEdit.GetName();
		}
		else
		{
			skin = LocalizationGeneralLogicData.GetText(ntd);
		}
		fir._nameText = skin;
		_declarationText = string.IsNullOrEmpty(_communityEdit.GetDeclaration()) ? LocalizationGeneralLogicData.GetText(nte) : _communityEdit.GetDeclaration();
		_badgeButton = new BadgeOnlyIconFrame(null, new CompilerGenerated.ButtonCallback(this.ShowBadgeBoxPage), _communityEdit.GetBadgeId());
		_badgeButton.GetTransform().position = transform.position + new Vector3(215, 65, -0.01f);
		_functionButton = new GeneralLongFunctionButton(transform.Find("FunctionButton"), new CompilerGenerated.ButtonCallback(this.CreateCallBack));
		CommonMenuUIData.SetTextById(transform.Find("FunctionButton/ButtonText"), ntb, CommonMenuUIData.ColorWhite, true);
		
		// The coin check comes first, so only one error shows. Too few hard coins gives the nti
		// text; otherwise an experience level below DefaultMaxLevel gives ntj. Either case applies
		// the highlight shader to the function button, and passing both checks clears the error
		// text.
		if (PlayerGeneralLogicV2.GetHardCoins() < PriceData.GetCreateCommunityPrice())
		{
			CommonMenuUIData.SetTextById(transform.Find("ErrorText"), nti, CommonMenuUIData.ColorOrange, true);
			_functionButton.ApplyHighlightShader();
		}
		else if (PlayerGeneralLogicV2.GetExpLevel() < CommunityGeneralLogicData.DefaultMaxLevel)
		{
			CommonMenuUIData.SetTextById(transform.Find("ErrorText"), ntj, CommonMenuUIData.ColorOrange, true);
			_functionButton.ApplyHighlightShader();
		}
		else
		{
			CommonMenuUIData.SetTextWithFont(transform.Find("ErrorText"), string.Empty, CommonMenuUIData.ColorOrange, true);
		}
		btn.InitPermissionTabs();
	}
	
	private void InitModifyCommunityPage()
	{
		MonoSetupCommunityPageManger and = this;
		CommonMenuUIData.SetTextById(transform.Find("NameText"), nsx, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(transform.Find("BadgeText"), nsy, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(transform.Find("PermissionText"), nsz, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(transform.Find("DeclarationText"), nta, CommonMenuUIData.ColorGrayMedium, true);
		// Scaling the name input background to zero hides it, because OnGUI in mode 2 draws no
		// name field and the name cannot change here.
		transform.Find("NameInputBG").localScale = Vector3.zero;
		_nameText = _communityEdit.GetName();
		_declarationText = _communityEdit.GetDeclaration();
		// In modify mode, the badge button sends a badge list request instead of opening the badge
		// box page directly.
		_badgeButton = new BadgeOnlyIconFrame(null, new CompilerGenerated.ButtonCallback(this.BadgeCallBack), _communityEdit.GetBadgeId());
		_badgeButton.GetTransform().position = transform.position + new Vector3(215, 65, -0.01f);
		_functionButton = new GeneralLongFunctionButton(transform.Find("FunctionButton"), new CompilerGenerated.ButtonCallback(this.SetupCallBack));
		CommonMenuUIData.SetTextById(transform.Find("FunctionButton/ButtonText"), ntc, CommonMenuUIData.ColorWhite, true);
		// Only a player whose role in this community equals FirstTypeId gets an empty error text;
		// any other role shows the ntk error.
		if (_community.GetMemberRoleById(PlayerGeneralLogicV2.GetUserId()) != CommunityGeneralLogicData.FirstTypeId)
		{
			CommonMenuUIData.SetTextById(transform.Find("ErrorText"), ntk, CommonMenuUIData.ColorOrange, true);
			_functionButton.ApplyHighlightShader();
		}
		else
		{
			CommonMenuUIData.SetTextWithFont(transform.Find("ErrorText"), string.Empty, CommonMenuUIData.ColorOrange, true);
		}
		and.InitPermissionTabs();
	}
	
	private void InitPermissionTabs()
	{
		// Indices 0 to 2 are filled below, so DefaultTierCount must be at least 3.
		PermissionModeTab[] permissionModeTabs = new PermissionModeTab[CommunityGeneralLogicData.DefaultTierCount];
		// Tabs are built only on the first call. On later calls the local array stays all null,
		// and the loop below skips every entry.
		if (_permissionModeTabManager == null)
		{
			_permissionModeTabManager = new TabManagerBase(CommunityGeneralLogicData.DefaultTierCount);
			permissionModeTabs[0] = new PermissionModeTab(transform.Find("PermissionModeTab/RejectTab/RejectTabUp"), transform.Find("PermissionModeTab/RejectTab/RejectTabDown"), ntl, ntm, 0, CommunityGeneralLogicData.UnusedGuildCounterA, _permissionModeTabManager);
			CommonMenuUIData.SetTextById(transform.Find("PermissionModeTab/RejectTab/RejectTabText"), ntf, CommonMenuUIData.ColorWhite, true);
			permissionModeTabs[1] = new PermissionModeTab(transform.Find("PermissionModeTab/AutoTab/AutoTabUp"), transform.Find("PermissionModeTab/AutoTab/AutoTabDown"), ntl, ntm, 1, CommunityGeneralLogicData.FirstOptionValue, _permissionModeTabManager);
			CommonMenuUIData.SetTextById(transform.Find("PermissionModeTab/AutoTab/AutoTabText"), ntg, CommonMenuUIData.ColorWhite, true);
			permissionModeTabs[2] = new PermissionModeTab(transform.Find("PermissionModeTab/ManualTab/ManualTabUp"), transform.Find("PermissionModeTab/ManualTab/ManualTabDown"), ntl, ntm, 2, CommunityGeneralLogicData.SecondOptionValue, _permissionModeTabManager);
			CommonMenuUIData.SetTextById(transform.Find("PermissionModeTab/ManualTab/ManualTabText"), nth, CommonMenuUIData.ColorWhite, true);
			_permissionModeTabManager.SetTabs(permissionModeTabs);
		}
		// Selects the tab matching the stored permission type, before the tabs are marked as past
		// their first use.
		_permissionModeTabManager.ChangeActiveTab(_communityEdit.GetPermissionType());
		for (int i = 0; i < permissionModeTabs.Length; i++)
		{
			if (permissionModeTabs[i] != null)
			{
				permissionModeTabs[i].MarkNotFirstTime();
			}
		}
	}
	
	public virtual void Update()
	{
		// While any of these five dialogs exists, page input is paused so only the dialog reacts.
		if (GameObject.FindWithTag("ConnectionDialog") != null || 
			GameObject.FindWithTag("ErrorDialog") != null ||
			GameObject.FindWithTag("ExceptionAlertDialog") != null || 
			GameObject.FindWithTag("GeneralSingleButtonDialog") != null || 
			GameObject.FindWithTag("GeneralDoubleButtonDialog") != null)
		{
			return;
		}
		if (_permissionModeTabManager != null)
		{
			_permissionModeTabManager.UpdateTabs();
		}
		if (_backButton != null)
		{
			_backButton.ProcessInput();
		}
		if (_functionButton != null)
		{
			_functionButton.ProcessInput();
		}
		if (_badgeButton != null)
		{
			_badgeButton.ProcessInput();
		}
	}
	
	public virtual void OnGUI()
	{
		if (GameObject.FindWithTag("ConnectionDialog") != null || 
			GameObject.FindWithTag("ErrorDialog") != null ||
			GameObject.FindWithTag("ExceptionAlertDialog") != null || 
			GameObject.FindWithTag("GeneralSingleButtonDialog") != null || 
			GameObject.FindWithTag("GeneralDoubleButtonDialog") != null)
		{
			return;
		}
		switch (_scanior)
		{
			case 1:
			{
				GUI.SetNextControlName("NameInputControl");
				// GUI.TextArea returns the edited string each frame, so assigning it back is what
				// stores typing; ntq caps its length.
				_nameText = GUI.TextArea(_nameTextRange, _nameText, ntq, _guiStyle);
				
				GUI.SetNextControlName("DeclarationInputControl");
				_declarationText = GUI.TextArea(_declarationTextRange, _declarationText, ntu, _guiStyle);
			}
				break;
			case 2:
			{
				GUI.SetNextControlName("DeclarationInputControl");
				_declarationText = GUI.TextArea(_declarationTextRange, _declarationText, ntu, _guiStyle);
			}
				break;
			default:
			{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
		}
		// Clears a placeholder only while its field has focus, so the hint shows until the user
		// clicks in. The name check also runs in mode 2, but there the name can only equal the
		// placeholder if the community's name does.
		if (GUI.GetNameOfFocusedControl() == "NameInputControl" && _nameText == LocalizationGeneralLogicData.GetText(ntd))
		{
			_nameText = string.Empty;
		}
		else if (GUI.GetNameOfFocusedControl() == "DeclarationInputControl")
		{
			if (_declarationText == LocalizationGeneralLogicData.GetText(nte))
			{
				_declarationText = string.Empty;
			}
		}
		CommonMenuUIData.SetTextWithFont(transform.Find("NameInputText"), _nameText, CommonMenuUIData.ColorGrayMedium, true);
		// The declaration is prefixed with an ALB tag and resolved before display; the stored
		// _declarationText keeps no tag.
		CommonMenuUIData.SetTextWithFont(transform.Find("DeclarationInputText"), LocalizationGeneralLogicData.ResolveAlbTag("#!ALB(35)" + _declarationText), CommonMenuUIData.ColorGrayMedium, true);
	}
	
	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		// Draws the rectangles' diagonals in editor gizmos, moving GUI coordinates (origin
		// top-left, y down) to a centered origin with y up. On a 1280x720 screen, xMin 387 maps to
		// -253 and yMin 251 maps to 109.
		Gizmos.DrawLine(new Vector3(_nameTextRange.xMin - Screen.width / 2, Screen.height / 2 - _nameTextRange.yMin, 0), new Vector3(_nameTextRange.xMax - Screen.width / 2, Screen.height / 2 - _nameTextRange.yMax, 0));
		Gizmos.color = Color.red;
		Gizmos.DrawLine(new Vector3(_declarationTextRange.xMin - Screen.width / 2, Screen.height / 2 - _declarationTextRange.yMin, 0), new Vector3(_declarationTextRange.xMax - Screen.width / 2, Screen.height / 2 - _declarationTextRange.yMax, 0));
	}
	
	public virtual void BadgeCallBack()
	{
		var getBadgeListWritePacket = new GetBadgeListWritePacket();
		// Only sends the request; this method does not read the send result.
		bool result = MonoNetworkManagerV2.GetInstance().SendPack(getBadgeListWritePacket);
	}
	
	public virtual void ShowBadgeBoxPage()
	{
		// Destroys the page tagged SetupCommunityPageManger, possibly this one. Unity defers the
		// destruction to the end of the frame, so the lines below still run.
		if (GameObject.FindWithTag("SetupCommunityPageManger"))
		{
			GameObject.FindWithTag("SetupCommunityPageManger").GetComponent<MonoSetupCommunityPageManger>().Destroy();
		}
		
		if (GameObject.FindWithTag("BadgeBoxPageManager") == null)
		{
			// Copies the typed texts into _communityEdit before it is handed to the badge box
			// page, so the edits are not lost.
			_communityEdit.SetDeclaration(_declarationText);
			_communityEdit.SetName(_nameText);
			var obj = MonoBehaviour.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/BadgeBoxPageManager"));
			obj.name = "BadgeBoxPageManager";
			// Relies on the instantiated prefab carrying the BadgeBoxPageManager tag.
			MonoBadgeBoxPageManager mono = GameObject.FindWithTag("BadgeBoxPageManager").GetComponent<MonoBadgeBoxPageManager>();
			mono.Init(_scanior, _community, _communityEdit);
		}
	}
	
	public virtual void CreateCallBack()
	{
		// Trims first, so input that is only spaces counts as empty. An untouched placeholder is
		// also treated as empty.
		_nameText = _nameText.Trim();
		_declarationText = _declarationText.Trim();
		if (_nameText == LocalizationGeneralLogicData.GetText(ntd))
		{
			_nameText = string.Empty;
		}
		if (_declarationText == LocalizationGeneralLogicData.GetText(nte))
		{
			_declarationText = string.Empty;
		}
		if (string.IsNullOrEmpty(_nameText) || string.IsNullOrEmpty(_declarationText))
		{
			
			// Shows at most one warning dialog and never sends the packet while either field is
			// empty.
			if (GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
			{
				var obj = MonoBehaviour.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog"));
				obj.name = "GeneralSingleButtonDialog";
				MonoGeneralSingleButtonDialog mono = GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent<MonoGeneralSingleButtonDialog>();
				mono.Init(ntw, ntx, ntv, null);
			}
			return;
		}
		// The casts keep only the low 16 bits of the badge id and the low 8 bits of the permission
		// type.
		var createCommunityWritePacket = new CreateCommunityWritePacket((short)_communityEdit.GetBadgeId(), (byte)_communityEdit.GetPermissionType(), _nameText, _declarationText);
		bool result = MonoNetworkManagerV2.GetInstance().SendPack(createCommunityWritePacket);
	}
	
	public virtual void SetupCallBack()
	{
		if (GameObject.FindWithTag("GeneralDoubleButtonDialog") == null)
		{
			var obj = MonoBehaviour.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog"));
			obj.name = "AlertQuitDialog";
			MonoGeneralDoubleButtonDialog mono = GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent<MonoGeneralDoubleButtonDialog>();
			// The confirm callback is ConfirmSetupCallBack; the other callback slot is null.
			mono.Init(nty, ntz, 0, 0, nub, nua, null, new CompilerGenerated.ButtonCallback(this.ConfirmSetupCallBack));
		}
	}
	
	public virtual void ConfirmSetupCallBack()
	{
		// Sends no name, since modify mode does not let the name change.
		var setupCommunityWritePacket = new SetupCommunityWritePacket((short)_communityEdit.GetBadgeId(), (byte)_communityEdit.GetPermissionType(), _declarationText);
		bool result = MonoNetworkManagerV2.GetInstance().SendPack(setupCommunityWritePacket);
	}
	
	public virtual void BackCallBack()
	{
		// The page is destroyed first; deferred destruction lets the switch still read _scanior.
		// Mode 1 returns to the friend top page, mode 2 re-creates and initializes the my
		// community page.
		Destroy();
		switch (_scanior)
		{
			case 1:
			{
				if (GameObject.Find("FriendTopBtnManager") == null)
				{
					var obj = MonoBehaviour.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendTopBtnManager"));
					obj.name = "FriendTopBtnManager";
				}
			}
				break;
			case 2:
			{
				if (GameObject.FindWithTag("MyCommunityPageManager") == null)
				{
					var obj = MonoBehaviour.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/MyCommunityPageManager"));
					obj.name = "MyCommunityPageManager";
					GameObject.FindWithTag("MyCommunityPageManager").GetComponent<MonoMyCommunityPageManager>().Init();
				}
			}
				break;
			default:
			{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
		}
	}
	
	public virtual void Destroy()
	{
		// The back button and badge view are torn down and nulled so that Update, which may still
		// run this frame, skips them.
		if (_backButton != null)
		{
			_backButton.DestroyButton();
			_backButton = null;
		}
		if (_badgeButton != null)
		{
			_badgeButton.DestroyView();
			_badgeButton = null;
		}
		UnityEngine.Object.Destroy(gameObject);
	}
	
	public virtual void SetPermissionMode(int permissionMode)
	{
		// Only records the mode in _communityEdit; InitPermissionTabs and the create and setup
		// packets read it from there.
		_communityEdit.SetPermissionType(permissionMode);
	}
}
