/*
 * Shows one badge's level, name, description and icon in a popup, and wires its buttons according
 * to the mode value passed to Init, which must be one of the four FROM_ constants or Init throws.
 * Init reveals the shared "GeneralFG" layer and Destroy hides it again. Update polls
 * RequestStatusManager, so an upgrade runs across frames: UpgradeCallBack opens a confirm dialog,
 * ConfirmUpgrade sends the request, Update opens a done dialog once the request reports done, and
 * BadgeUpgradeDone closes this popup and asks for the badge list again. Buttons get input only
 * while no blocking dialog or network request is present.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using CompilerGenerated;

[Serializable()]
public class MonoViewBadgeDetailDialog : MonoBehaviour
{
	/// <summary>
	/// Mode value stored by Init; it decides which of the set, upgrade and view buttons exist, and
	/// Update skips any button left null.
	/// </summary>
	private int _scanior;

	/// <summary>
	/// Mode values Init accepts, each selecting its own button layout; any other value makes Init
	/// throw after the texts, icon and back button are already set up.
	/// </summary>
	public static int FROM_BADGE_BOX		 = 0x0001;
	public static int FROM_MY_COMMUNITY      = 0x0002;
	public static int FROM_CREATE_COMMUNITY  = 0x0003;
	public static int FROM_VIEW_BADGE        = 0x0004;

	// ui 
	private GeneralLongFunctionButton _setButton;
	private BackButton _backButton;
	private GeneralShortFunctionButton _upgradeButton;
	private GeneralLongFunctionButton _viewBadgeButton;

    // badge
    private CommunityItem _community;
    /// <summary>
    /// Edit item whose badge id SetBadgeCallBack compares with and overwrites; only the set
    /// button's callback reads it.
    /// </summary>
    private CommunityEditItem _communityEdit;
	private BadgeItem _badgeItem;

	virtual public void Awake()
	{
	}
	
	/// <summary>
	/// Fills the texts and icon, creates the back button, then branches on the mode; for
	/// FROM_BADGE_BOX and FROM_CREATE_COMMUNITY the community must not be null, because
	/// SetupSetButton reads its level.
	/// </summary>
	virtual public void Init(BadgeItem badgeItem, CommunityItem community,CommunityEditItem communityEdit, int scanior)
	{
		_scanior = scanior;

        _badgeItem = badgeItem;

		_community = community;

        _communityEdit = communityEdit;

		// Normalize General FG Layer
		GameObject generalFG = GameObject.Find("GeneralFG");
		// Makes the shared foreground layer visible; Destroy sets this same object's scale back to
		// zero.
		generalFG.transform.localScale = CommonMenuUIData.ScaleLarge;

		// set title level
		CommonMenuUIData.SetTextWithFont( this.transform.Find("LVText"),  LocalizationGeneralLogicData.GetText(10024) + _badgeItem.GetLevel() + "/" + _badgeItem.GetMaxLevel(), CommonMenuUIData.ColorWhite, true );
		// name
		CommonMenuUIData.SetTextWithFont( this.transform.Find("NameText"), LocalizationGeneralLogicData.GetText( _badgeItem.GetTitleId() ), CommonMenuUIData.ColorWhite, true);

        // Only a badge below its max level gets a next-level preview; at max level the else branch
        // shows the current description alone.
        if (_badgeItem.GetLevel() < _badgeItem.GetMaxLevel())
        {
            // Built only to read the next level's description; e.g. a badge at level 2 of 5
            // previews level 3.
            BadgeItem nextLevelBadgeItem = new BadgeItem(_badgeItem.GetBadgeId(), _badgeItem.GetLevel() + 1 );

		     string str_level_detail   = LocalizationGeneralLogicData.GetText(10558) + _badgeItem.GetDescription()+ "\n\n"
                                       + LocalizationGeneralLogicData.GetText(10645) + nextLevelBadgeItem.GetDescription();

		    CommonMenuUIData.SetTextWithFont( this.transform.Find("DescriptionText"),
		    str_level_detail, 
		    CommonMenuUIData.ColorWhite, 
		    true);
            // Counts lines by splitting on '\n'; e.g. two three-line descriptions give 3 + 1 empty
            // + 3 = 7 lines, which is more than 6 and switches the text to the fixed scale below.
            string[] lines = str_level_detail.Split('\n');//div by enter "\n"
            if (lines.Length > 6) // prevent ovwewrflow the text out of dialog
                this.transform.Find("DescriptionText").localScale = (Vector3.one * 6.5f);
        }
        else
        {
            CommonMenuUIData.SetTextWithFont( this.transform.Find("DescriptionText"),
		                              LocalizationGeneralLogicData.GetText(10558) + _badgeItem.GetDescription(), 
		                              CommonMenuUIData.ColorWhite, 
		                              true);
        }

	    // The back button is a separate object from its own prefab, not a child found under this
	    // dialog, so Destroy releases it through DestroyButton.
	    GameObject backButtonObj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
        _backButton = new BackButton(backButtonObj.transform, new ButtonCallback(this.BackCallBack));
        Vector3 backButtonPos = backButtonObj.transform.position;
        // Only z changes; x and y keep the prefab's position. Dialogs opened later by this class
        // are placed at z = -2.
        backButtonPos.z = -0.01f;
        backButtonObj.transform.position = backButtonPos;

	    SetIcon( _badgeItem.GetDisplayIcon() );

		int tmpScanior = _scanior;
		if (tmpScanior == FROM_BADGE_BOX)
		{
            // Badge box mode keeps both the set and the upgrade button; _viewBadgeButton stays
            // null.
            this.SetupSetButton();
			// upgrade button
            _upgradeButton = new GeneralShortFunctionButton(this.transform.Find("UpgradeButton"), new ButtonCallback(this.UpgradeCallBack));
			CommonMenuUIData.SetTextWithFont( this.transform.Find("UpgradeButton/ButtonText"), LocalizationGeneralLogicData.GetText(10586), CommonMenuUIData.ColorWhite, true);
		}
		else if (tmpScanior == FROM_CREATE_COMMUNITY)
		{
            this.SetupSetButton();
			// upgrade button
			_upgradeButton = null;
			// Hides the upgrade button by zero scale and moves the set button to x = 0, keeping
			// its y and z.
			this.transform.Find("UpgradeButton").localScale = Vector3.zero;
			this.transform.Find("SetBadgeButton").localPosition = new Vector3(0 /* X */, this.transform.Find("SetBadgeButton").localPosition.y, this.transform.Find("SetBadgeButton").localPosition.z);
		}
        else if (tmpScanior == FROM_MY_COMMUNITY)
        {
            // In this mode the set slot is reused as a view button, so no set or upgrade button is
            // created.
            _setButton = null;
            _upgradeButton = null;
            this.transform.Find("UpgradeButton").localScale = Vector3.zero;
            this.transform.Find("SetBadgeButton").localPosition = new Vector3(0 /* X */, this.transform.Find("SetBadgeButton").localPosition.y, this.transform.Find("SetBadgeButton").localPosition.z);		

			// view badge button
			_viewBadgeButton = new GeneralLongFunctionButton(this.transform.Find("SetBadgeButton"), new ButtonCallback(this.ViewBadgeCallBack));
            CommonMenuUIData.SetTextWithFont(this.transform.Find("SetBadgeButton/ButtonText"), LocalizationGeneralLogicData.GetText(10646), CommonMenuUIData.ColorWhite, true);		
        }
        else if (tmpScanior == FROM_VIEW_BADGE)
        {
            _setButton = null;
            _upgradeButton = null;
            // View-only mode hides both slots, leaving the back button as the only input.
            this.transform.Find("SetBadgeButton").localScale = Vector3.zero;
            this.transform.Find("UpgradeButton").localScale = Vector3.zero;
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

    /// <summary>
    /// Fills the set slot with either an active set button or an inactive level notice by comparing
    /// the community's level with the badge's unlock level; equal levels count as unlocked.
    /// </summary>
    virtual public void SetupSetButton()
    {
        int community_level = _community.GetLevel();
        int badge_level_req = _badgeItem.GetUnlockLevel();
        
        if (community_level >= badge_level_req)
        {// setbadge
            _setButton = new GeneralLongFunctionButton(this.transform.Find("SetBadgeButton"), new ButtonCallback(this.SetBadgeCallBack));
			CommonMenuUIData.SetTextById( this.transform.Find("SetBadgeButton/ButtonText"), (10560), CommonMenuUIData.ColorWhite, true);
        }
        else
        { // lv not enough
            // Every "#1" in the notice becomes the unlock level, e.g. an unlock level of 5 puts
            // "5" where "#1" was.
            string lvReq = LocalizationGeneralLogicData.GetText(10559);
	        Regex pattern = new Regex("#1");
            if (pattern.IsMatch(lvReq))
                lvReq = pattern.Replace(lvReq, "" + _badgeItem.GetUnlockLevel());

            // This button gets no callback, so SetBadgeCallBack can't be reached from it; it then
            // gets the highlight shader.
            _setButton = new GeneralLongFunctionButton(this.transform.Find("SetBadgeButton"), null);
			CommonMenuUIData.SetTextWithFont( this.transform.Find("SetBadgeButton/ButtonText"), lvReq, CommonMenuUIData.ColorWhite, true);
            _setButton.ApplyHighlightShader();
        }
    }

    /// <summary>
    /// Reads the icon texture's pixel size and passes it with the icon id to GetIconUVs, whose
    /// result replaces the icon mesh's UVs.
    /// </summary>
    virtual public void SetIcon(int iconID)
    {
        int iconSheetWidth = transform.Find("Icon").renderer.material.mainTexture.width;
        int iconSheetHeight = transform.Find("Icon").renderer.material.mainTexture.height;
        
		((MeshFilter)transform.Find("Icon").GetComponent(typeof(MeshFilter))).mesh.uv
		= CommunityGeneralLogicData.GetIconUVs(iconID, iconSheetWidth, iconSheetHeight);
    }



	/// <summary>
	/// Runs each frame: bails out while a blocking dialog tag, a busy network or a pending upgrade
	/// is found, then handles a finished upgrade, then forwards input. Because an open
	/// single-button dialog also causes the early return, the buttons ignore input while the done
	/// dialog is up.
	/// </summary>
	virtual public void Update()
	{
		// error dialogs 
        if ( GameObject.FindWithTag("ConnectionDialog") != null 
             || GameObject.FindWithTag("ErrorDialog") != null 
             || GameObject.FindWithTag("ExceptionAlertDialog") != null 
             || GameObject.FindWithTag("GeneralSingleButtonDialog") != null
             || GameObject.FindWithTag("GeneralDoubleButtonDialog") != null
             || RequestStatusManager.IsNetworkBusy()
             || RequestStatusManager.IsPending(RequestStatusManager.UpgradeBadgeRequest)        
        )				
            return;

        // The status is reset to idle first so the upgrade-done dialog is raised only once.
        if( RequestStatusManager.IsDone(RequestStatusManager.UpgradeBadgeRequest) )
        {
           	RequestStatusManager.SetIdle(RequestStatusManager.UpgradeBadgeRequest);
            
			// The guard keeps a second upgrade-done dialog from stacking on one already shown.
			if (GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
			{
				// BadgeUpgradeDone is given as this dialog's callback, so that callback closes the
				// badge popup and requests the badge list.
				GameObject dlg = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog"));
                ((MonoGeneralSingleButtonDialog)dlg.GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(
                    LocalizationGeneralLogicData.GetText(10586),
                    LocalizationGeneralLogicData.GetText(10593),
                    new ButtonCallback(this.BadgeUpgradeDone));

                // The name mirrors the tag, but the checks in this class match by tag, not by
                // name.
                dlg.name = "GeneralSingleButtonDialog";
                Vector3 tmpPos = dlg.transform.position;
                tmpPos.z = -2;
                dlg.transform.position = tmpPos;
			}
        }

        // Buttons left null by Init's mode branch are skipped.
        if (_setButton != null)              _setButton.ProcessInput();
        if (_backButton != null)             _backButton.ProcessInput();
        if (_upgradeButton != null)          _upgradeButton.ProcessInput();
        if (_viewBadgeButton != null)        _viewBadgeButton.ProcessInput();
	} // proc end: Update

	/// <summary>
	/// Releases the back button, queues this object for destruction and hides the shared foreground
	/// layer; Unity removes the object only after the current frame, so callers can still read
	/// fields after calling it.
	/// </summary>
	virtual public void Destroy()
	{
        if ( _backButton != null)
        {
            _backButton.DestroyButton();
            _backButton = null;
        }


		UnityEngine.Object.Destroy(this.gameObject);

		// set General Layer Hide
		GameObject generalFG = GameObject.Find("GeneralFG");
		generalFG.transform.localScale = Vector3.zero;
	}

    /// <summary>
    /// If the edit item already holds this badge, only a notice opens and the popup stays;
    /// otherwise the popup closes, the edit item takes the new badge id, and an open badge box
    /// page, if found, refreshes its selection.
    /// </summary>
    virtual public void SetBadgeCallBack()
    {
        int badgeID = _badgeItem.GetBadgeId();
        
        if (_communityEdit.GetBadgeId() == badgeID)
        {
            if (GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
            {
                // The new dialog is found again by tag to call Init with text ids, so the cast
                // only works if the prefab carries the GeneralSingleButtonDialog tag.
                UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "GeneralSingleButtonDialog";
                ((MonoGeneralSingleButtonDialog)((GameObject)GameObject.FindWithTag("GeneralSingleButtonDialog")).GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(
                    10470,
                    10574,
                    null);
            }
        }
        else
        {           
           // Fields stay usable after this call because the object is only queued for destruction.
           Destroy() ;

            _communityEdit.SetBadgeId(badgeID);
            
		    // and update the setting badge Number in front end
		    if (GameObject.FindWithTag("BadgeBoxPageManager"))
                ((MonoBadgeBoxPageManager)GameObject.FindWithTag("BadgeBoxPageManager").GetComponent(typeof(MonoBadgeBoxPageManager))).RefreshSelected();
        }
    }

    virtual public void BackCallBack()
    {
        this.Destroy();
    }

    /// <summary>
    /// Opens at most one confirmation dialog at a time; every "#1" in its text becomes the badge's
    /// exp type value, and ConfirmUpgrade is passed as its callback.
    /// </summary>
    virtual public void UpgradeCallBack()
    {
        if (GameObject.FindWithTag("GeneralDoubleButtonDialog") == null)
        {
            String upgradConfirmString = LocalizationGeneralLogicData.GetText(10599);
            Regex pattern = new Regex("#1");
            if (pattern.IsMatch(upgradConfirmString))
                upgradConfirmString = pattern.Replace(upgradConfirmString, "" + _badgeItem.GetExpType());

            GameObject dlg = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog"));
            ((MonoGeneralDoubleButtonDialog)dlg.GetComponent(typeof(MonoGeneralDoubleButtonDialog))).Init(
                    LocalizationGeneralLogicData.GetText(10586),
                    upgradConfirmString,
                    null,
                    null,
                    LocalizationGeneralLogicData.GetText(CommonMenuUIData.TextId10006),
                    LocalizationGeneralLogicData.GetText(CommonMenuUIData.TextId10012), 
                    new ButtonCallback(this.ConfirmUpgrade));

            dlg.name = "GeneralDoubleButtonDialog";
            Vector3 tmpPos = dlg.transform.position;
            tmpPos.z = -2;
            dlg.transform.position = tmpPos;
        }
    }


    /// <summary>
    /// Reached through the done dialog's callback; closes the popup, then sends a badge list
    /// request.
    /// </summary>
    virtual public void BadgeUpgradeDone()
    {
		this.Destroy();
		
		GetBadgeListWritePacket pak = new GetBadgeListWritePacket() ;
        MonoNetworkManagerV2.GetInstance().SendPack(pak);
    }


    /// <summary>
    /// Sends the badge list request and gives the view button the highlight shader; the popup stays
    /// open.
    /// </summary>
    virtual public void ViewBadgeCallBack()
    {
        GetBadgeListWritePacket pak = new GetBadgeListWritePacket();
        bool bRet = MonoNetworkManagerV2.GetInstance().SendPack(pak);
		_viewBadgeButton.ApplyHighlightShader();
    }

    /// <summary>
    /// Only starts the request; Update then sees it pending, later done, and opens the result
    /// dialog.
    /// </summary>
    internal void ConfirmUpgrade()
    {
        RequestStatusManager.SendUpgradeBadge(_badgeItem.GetBadgeId());
    }

}
