/*
 * Shows a guild's level, name, id, member counts, contribution, declaration, permission type and
 * badge icon, with buttons chosen by the mode value given to Init. Init reveals the shared
 * "GeneralFG" layer and Destroy hides it. Update forwards input only while no blocking dialog is
 * open and the network is idle. In search mode the join button closes the popup and sends a join
 * request, unless IsJoinRefused returns true.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using CompilerGenerated;

[Serializable()]
public class MonoViewCommunityDetailDialog : MonoBehaviour
{
	/// <summary>
	/// Mode value from Init; FROM_SEARCH_JOIN_COMMUNITY and FROM_VIEW_COMMUNITY_RANKING are the
	/// values that create buttons.
	/// </summary>
	private  int _scanior;
	
	public static int FROM_SEARCH_JOIN_COMMUNITY		= 0x0001;
	public static int FROM_VIEW_COMMUNITY_RANKING      = 0x0002;

	// ui 
   	private GeneralShortFunctionButton _joinButton;
	private GeneralShortFunctionButton _backButton;

    private CommunityItem _community;
    

	virtual public void Awake()
	{
	}
	
	/// <summary>
	/// A mode other than the two constants creates no button and throws nothing, so both buttons
	/// stay null and Update forwards no input.
	/// </summary>
	virtual public void Init(CommunityItem community, int scanior)
	{

		// Normalize General FG Layer
		GameObject generalFG = GameObject.Find("GeneralFG");
		generalFG.transform.localScale = CommonMenuUIData.ScaleLarge;
		
		_community = community;

		_scanior = scanior ;

		// Both patterns are reused for every template below, and Replace swaps every match, e.g.
		// "#1/#2" with 12 members of 30 becomes "12/30".
		Regex firstmatch = new Regex("#1");
		Regex secondmatch = new Regex("#2");

		// set title level
		CommonMenuUIData.SetTextWithFont( this.transform.Find("LevelText"),  LocalizationGeneralLogicData.GetText(10024) + _community.GetLevel(), CommonMenuUIData.ColorWhite, true);
		// name
		CommonMenuUIData.SetTextWithFont( this.transform.Find("NameText"), _community.GetName(), CommonMenuUIData.ColorWhite, true);
		// id
		String valueText = LocalizationGeneralLogicData.GetText(10462);
		if (firstmatch.IsMatch(valueText))
			valueText = firstmatch.Replace(valueText, "" + _community.GetId() );
		CommonMenuUIData.SetTextWithFont( this.transform.Find("IDText"), valueText, CommonMenuUIData.ColorWhite, true);
		// member number
		valueText = LocalizationGeneralLogicData.GetText(10458);
		if (firstmatch.IsMatch(valueText))
			valueText = firstmatch.Replace(valueText, "" + _community.GetMemberCount() );
		if (secondmatch.IsMatch(valueText))
			valueText = secondmatch.Replace(valueText, "" + _community.GetMaxMemberCount() );
		CommonMenuUIData.SetTextWithFont( this.transform.Find("MemberText"), valueText, CommonMenuUIData.ColorWhite, true);
		// contribution
		valueText = LocalizationGeneralLogicData.GetText(10497);
		if (firstmatch.IsMatch(valueText))
			valueText = firstmatch.Replace(valueText, "" + _community.GetContributionPoint() );
		CommonMenuUIData.SetTextWithFont( this.transform.Find("ContributionText"), valueText, CommonMenuUIData.ColorWhite, true);
		// decl title
		CommonMenuUIData.SetTextById( this.transform.Find("DeclarationText"), (10498), CommonMenuUIData.ColorWhite, true);
		// decl content
		CommonMenuUIData.SetTextWithFont( this.transform.Find("DeclarationDetailText"), LocalizationGeneralLogicData.ResolveAlbTag("#!ALB(30)" + _community.GetDeclaration()), CommonMenuUIData.ColorWhite, true);
		// permission type title
		valueText = LocalizationGeneralLogicData.GetText(10581);
		// The permission type picks a suffix text; a type equal to none of the three constants
		// leaves only the title text.
		int type = _community.GetPermissionType();
		if (type == CommunityGeneralLogicData.UnusedGuildCounterA)
			valueText += LocalizationGeneralLogicData.GetText(10551);
		else if (type == CommunityGeneralLogicData.FirstOptionValue)
			valueText += LocalizationGeneralLogicData.GetText(10460);
		else if (type == CommunityGeneralLogicData.SecondOptionValue)
			valueText += LocalizationGeneralLogicData.GetText(10461);
		CommonMenuUIData.SetTextWithFont( this.transform.Find("PermissionTypeText"), valueText, CommonMenuUIData.ColorWhite, true);

		int tmpScanior = _scanior;
        if (tmpScanior == FROM_SEARCH_JOIN_COMMUNITY)
        {
			// join button
			_joinButton = new GeneralShortFunctionButton(this.transform.Find("JoinButton"), new ButtonCallback(this.JoinCallBack));
			CommonMenuUIData.SetTextById( this.transform.Find("JoinButton/ButtonText"), (10457), CommonMenuUIData.ColorWhite, true);
			
			// back button
			_backButton = new GeneralShortFunctionButton(this.transform.Find("BackButton"), new ButtonCallback(this.BackCallBack));
			CommonMenuUIData.SetTextById( this.transform.Find("BackButton/ButtonText"), (10012), CommonMenuUIData.ColorWhite, true);
		}
		else if (tmpScanior == FROM_VIEW_COMMUNITY_RANKING)
		{
			// join button
			_joinButton = null;
			// Ranking mode hides the join button and centers the back button at x = 0, keeping its
			// y and z.
			this.transform.Find("JoinButton").localScale = Vector3.zero;

			// back button
			_backButton = new GeneralShortFunctionButton(this.transform.Find("BackButton"), new ButtonCallback(this.BackCallBack));
			this.transform.Find("BackButton").localPosition = new Vector3(0 /* X */, this.transform.Find("BackButton").localPosition.y, this.transform.Find("BackButton").localPosition.z);
			CommonMenuUIData.SetTextById( this.transform.Find("BackButton/ButtonText"), (10012), CommonMenuUIData.ColorWhite, true);
		}
        

        // The icon index is the guild's badge id, as in the guild lists.
        SetIcon( _community.GetBadgeId() );
    }
    
    /// <summary>
    /// Same UV mapping as the badge dialog: the icon texture's size and the id go to GetIconUVs,
    /// and its result replaces the mesh UVs.
    /// </summary>
    virtual public void SetIcon(int iconID)
    {
        int iconSheetWidth = transform.Find("Icon").renderer.material.mainTexture.width;
        int iconSheetHeight = transform.Find("Icon").renderer.material.mainTexture.height;
        
		((MeshFilter)transform.Find("Icon").GetComponent(typeof(MeshFilter))).mesh.uv 
		= CommunityGeneralLogicData.GetIconUVs(iconID, iconSheetWidth, iconSheetHeight ) ;
    }   
    

	/// <summary>
	/// Unlike the badge dialog, no request status is polled here; this only gates and forwards
	/// input.
	/// </summary>
	virtual public void Update()
	{
		// error dialogs 
        if ( GameObject.FindWithTag("ConnectionDialog") != null 
             || GameObject.FindWithTag("ErrorDialog") != null 
             || GameObject.FindWithTag("ExceptionAlertDialog") != null 
             || GameObject.FindWithTag("GeneralSingleButtonDialog") != null
             || GameObject.FindWithTag("GeneralDoubleButtonDialog") != null
             || RequestStatusManager.IsNetworkBusy() )				
            return;

        if (_joinButton != null) _joinButton.ProcessInput();
        if (_backButton != null) _backButton.ProcessInput();
	} // proc end: Update


	/// <summary>
	/// Queues the popup for destruction and hides the shared foreground layer; no button teardown
	/// happens here, as both buttons are found under this dialog's transform.
	/// </summary>
	virtual public void Destroy()
	{
		UnityEngine.Object.Destroy(this.gameObject);

		// set General Layer Hide
		GameObject generalFG = GameObject.Find("GeneralFG");
		generalFG.transform.localScale = Vector3.zero;
	}

    virtual public  void JoinCallBack()
    {
		// When IsJoinRefused returns true, only a notice is shown and no join request is sent.
		if (CommunityGeneralLogic.IsJoinRefused() == true)
		{
			// Prevents a second notice from stacking; the dialog is renamed "FailDialog", but this
			// check matches by tag.
			if (GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
			{
				GameObject connDlg = ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")));
				connDlg.name = "FailDialog";
				MonoGeneralSingleButtonDialog dlg = ((MonoGeneralSingleButtonDialog)(connDlg.GetComponent(typeof(MonoGeneralSingleButtonDialog))));
				dlg.Init(
                    10529,
                    10582,
				 null);
			}
			
			return;
		}
		
        // The status is reset and the popup queued for destruction before the join packet is
        // built; _community stays readable because Unity removes the object only after the frame.
        CommunityGeneralLogic.ForceResetCommunityStatus();
        this.Destroy();

        // The guild id is cast to int for the packet.
        JoinCommunityWritePacket pak = new JoinCommunityWritePacket( (int)_community.GetId() ) ;
        MonoNetworkManagerV2.GetInstance().SendPack(pak);

    }


    /// <summary>
    /// Closes the popup without sending anything.
    /// </summary>
    virtual public  void BackCallBack()
    {
        this.Destroy();
    }

}
