/*
 * Builds the invite page and routes input to its buttons. Awake creates the back button and, once
 * the player's level reaches the invite-enable level, one share button for each share platform.
 * Init then either fills in reward texts, the player's code and a centred row of award icons, or
 * shows a message saying invites are not open yet and hides the other parts. Update passes touches
 * to the buttons unless a blocking dialog is showing. Init must run before Destroy, because
 * Destroy walks the `_awardList` that Init creates.
 */
using System.Collections.Generic;


using UnityEngine;

using System;

using System.Text.RegularExpressions;

[System.Serializable]
public class MonoInviteCodePageManager : MonoBehaviour {
	[System.NonSerialized] public static int INVITED_TITLE_TEXT_ID = 10243;
	[System.NonSerialized] public static int INVITED_HINT_TEXT_ID = 10244;
	[System.NonSerialized] public static int INVITED_ONE_PERSON_TEXT_ID = 10245;
	[System.NonSerialized] public static int INVITED_MULTI_PERSON_TEXT_ID = 10247;
	[System.NonSerialized] public static int ONE_PERSON_AWARD_TEXT_ID = 10246;
	[System.NonSerialized] public static int MULTI_PERSON_AWARD_TEXT_ID = 10248;
	[System.NonSerialized] public static int SHARE_YOUR_CODE_TEXT_ID = 10249;
	[System.NonSerialized] public static int HAS_INVITED_TEXT_ID = 10250;
	
	[System.NonSerialized] public static int INVITE_NOT_OPEN_ID = 10644;
	
	[System.NonSerialized] public static int FROM_FRIEND_TOP_PAGE = 1;
	
	private int _scanior;
	
	private BackButton _backButton;
	private ShareTextButton[] _shareButton;
	
	/// <summary>
	/// Built by Init in both branches and cleared by Destroy; it stays null until Init runs.
	/// </summary>
	private List<EquipmentOnlyIconFrame> _awardList;
	
	/// <summary>
	/// Local-space centre of the award icon row.
	/// </summary>
	private Vector3 AWARD_LIST_CENTER = new Vector3(-250, -178, -0.1f);
	
	/// <summary>
	/// Distance between neighbouring icon centres in local units.
	/// </summary>
	private int AWARD_WIDTH = 85;
	
	/// <summary>
	/// The back button is loaded from the asset bundle and instantiated as its own object, and
	/// BackButton wires it to BackCallBack.
	/// </summary>
	public virtual void Awake()
	{
		// backButton은 프리팹화
		GameObject backButton = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
		_backButton = new BackButton(backButton.transform, new CompilerGenerated.ButtonCallback(BackCallBack));
		
		// ShareButton
		
		if (PlayerGeneralLogicV2.GetExpLevel() >= MiscData.GetInviteEnableLevel()) {
			// Below the enable level this block is skipped and `_shareButton` stays null, which
			// Update checks for.
			BasePlatform[] enableShareType = ShareManager.GetInstance().GetPlatforms();
			_shareButton = new ShareTextButton[enableShareType.Length];
			for (int i = 0; i < enableShareType.Length; ++i) {
				// Each platform needs a child named "ShareButton" plus its platform name, or trans
				// is null.
				Transform trans = this.transform.Find("ShareButton" + enableShareType[i].GetPlatformName());
				// Each share button is scaled up by 1.3 from its prefab size.
				trans.localScale = Vector3.one * 1.3f;
				_shareButton[i] = new ShareTextButton(trans, enableShareType[i]);
			}
		}
	}
	
	// scanior: from friend top page, no friend manager
	public virtual void Init(int scanior) {
		_scanior = scanior;
		
		// "#1" is the placeholder replaced in each localized string; strings without it are used
		// unchanged.
		Regex awardRegx = new Regex(@"#1");
		// This repeats the level test from Awake, so the shown texts match whether share buttons
		// were built, as long as the level has not changed in between.
		if (PlayerGeneralLogicV2.GetExpLevel() >= MiscData.GetInviteEnableLevel()) {
			string person1awrd = LocalizationGeneralLogicData.GetText(ONE_PERSON_AWARD_TEXT_ID);
			if (awardRegx.IsMatch(person1awrd))
				person1awrd = awardRegx.Replace(person1awrd, string.Empty + PriceData.GetInviteOnePersonHcReward());
			
			string personManyAward = LocalizationGeneralLogicData.GetText(INVITED_MULTI_PERSON_TEXT_ID);
			if (awardRegx.IsMatch(personManyAward))
				personManyAward = awardRegx.Replace(personManyAward, string.Empty + FriendGeneralLogicDataV2.FriendRows);
			
			string hasInvited = LocalizationGeneralLogicData.GetText(HAS_INVITED_TEXT_ID);
			if (awardRegx.IsMatch(hasInvited))
				hasInvited = awardRegx.Replace(hasInvited, string.Empty + FriendGeneralLogicDataV2.FriendColumns);
			
			CommonMenuUIData.SetTextById(transform.Find("InviteTitle"), INVITED_TITLE_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
			CommonMenuUIData.SetTextById(this.transform.Find("InviteHint"), INVITED_HINT_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
			CommonMenuUIData.SetTextById(this.transform.Find("InviteOnePerson"), INVITED_ONE_PERSON_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
			CommonMenuUIData.SetTextWithFont(this.transform.Find("OnePersonAward"), person1awrd, CommonMenuUIData.ColorGrayMedium, true);
			CommonMenuUIData.SetTextWithFont(this.transform.Find("InviteMultiPerson"), personManyAward, CommonMenuUIData.ColorGrayMedium, true);
			CommonMenuUIData.SetTextById(this.transform.Find("MultiPersonAward"), MULTI_PERSON_AWARD_TEXT_ID, CommonMenuUIData.ColorOrange, true);
			CommonMenuUIData.SetTextById(this.transform.Find("ShareYourCode"), SHARE_YOUR_CODE_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
			// The code the player shares comes from GetEncodedUid.
			CommonMenuUIData.SetTextWithFont(this.transform.Find("CodeText"), FriendGeneralLogicV2.GetEncodedUid(), CommonMenuUIData.ColorGrayMedium, true);
			CommonMenuUIData.SetTextWithFont(this.transform.Find("HasInvited"), hasInvited, CommonMenuUIData.ColorGrayMedium, true);
			// Adding the count to an empty string turns the number into display text.
			CommonMenuUIData.SetTextWithFont(this.transform.Find("InvitedNum"), string.Empty + FriendGeneralLogicV2.GetPendingCount(), CommonMenuUIData.ColorOrange, true);
			
			_awardList = new List<EquipmentOnlyIconFrame>();
			// The list is new here, so `_awardList[i]` always matches `SpecialFriendIds[i]`.
			for (int i = 0; i < FriendGeneralLogicDataV2.SpecialFriendIds.Length; ++i) {
				_awardList.Add(new EquipmentOnlyIconFrame(null, FriendGeneralLogicDataV2.SpecialFriendIds[i]));
				_awardList[i].GetTransform().parent = this.transform;
				_awardList[i].GetTransform().localScale = Vector3.one * 0.7f;
				// Icons are centred on AWARD_LIST_CENTER. Example: with 3 ids the offsets are -85,
				// 0 and +85.
				_awardList[i].GetTransform().localPosition = AWARD_LIST_CENTER +
					new Vector3( (i - (FriendGeneralLogicDataV2.SpecialFriendIds.Length-1f)/2f) * AWARD_WIDTH, 0, 0);
				_awardList[i].RefreshIcon();
			}
			
		} else {
			// Below the enable level, the "#1" in this message is replaced by the required level.
			string resultStr = LocalizationGeneralLogicData.GetText(INVITE_NOT_OPEN_ID);
			if (awardRegx.IsMatch(resultStr))
				resultStr = awardRegx.Replace(resultStr, string.Empty + MiscData.GetInviteEnableLevel());
			
			CommonMenuUIData.SetTextById(transform.Find("InviteTitle"), INVITED_TITLE_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
			CommonMenuUIData.SetTextWithFont(this.transform.Find("InviteHint"), resultStr, CommonMenuUIData.ColorGrayMedium, true);
			// The hint is moved to x = 0 and anchored MiddleCenter, so the message sits centred
			// once the other texts are hidden.
			Vector3 hintPosition = this.transform.Find("InviteHint").localPosition;
			hintPosition.x = 0;
			this.transform.Find("InviteHint").localPosition = hintPosition;
			this.transform.Find("InviteHint").GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
			// Hidden parts are scaled to zero, not destroyed, so they stay in the hierarchy.
			this.transform.Find("InviteOnePerson").localScale = Vector3.zero;
			this.transform.Find("OnePersonAward").localScale = Vector3.zero;
			this.transform.Find("InviteMultiPerson").localScale = Vector3.zero;
			this.transform.Find("MultiPersonAward").localScale = Vector3.zero;
			this.transform.Find("ShareYourCode").localScale = Vector3.zero;
			this.transform.Find("CodeText").localScale = Vector3.zero;
			this.transform.Find("HasInvited").localScale = Vector3.zero;
			this.transform.Find("InvitedNum").localScale = Vector3.zero;
			this.transform.Find("HardCoinIcon").localScale = Vector3.zero;
			// An empty list keeps Destroy's loop working when no icons were made.
			_awardList = new List<EquipmentOnlyIconFrame>();
		}
	}
	
	public virtual void Start() {
		
	}
	
	public virtual void Update() {
		// Input is ignored while a blocking dialog is open, so the back and share buttons do not
		// react behind it.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null 
			|| GameObject.FindWithTag("GeneralSingleButtonDialog") != null)
			return ;
		
		// `_backButton` is always set in Awake, so no null check is needed here.
		_backButton.ProcessInput();	
		
		if (_shareButton != null) {
			// Entries are null-checked one at a time. The array is null when the player is below
			// the enable level.
			for (int i = 0; i < _shareButton.Length; ++i)
				if(_shareButton[i] != null)
					_shareButton[i].ProcessInput();
		}
	}
	
	/// <summary>
	/// Button and icon views are released before the page object is destroyed.
	/// </summary>
	public virtual void Destroy() {
		_backButton.DestroyButton();
		for (int i = 0; i < _awardList.Count; ++i)
			_awardList[i].DestroyView();
		_awardList.Clear();
		
		GameObject.Destroy(gameObject);
	}
	
	public virtual void BackCallBack() {
		// The page is torn down before the friend top manager is checked for and rebuilt.
		Destroy();
		
		// The friend top manager is rebuilt only when missing, which happens when the page was
		// reached right after an invite finished and a level load.
		if (GameObject.Find("FriendTopBtnManager") == null) { // 초대 완료 즉시 넘어온경우, ShowMessageDialog 이후 LoadLevel넘어오면 null임.
			GameObject temp = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendTopBtnManager")) as GameObject;
			// Instantiate adds "(Clone)" to the object name, so renaming it lets the Find above
			// match it next time and stops a second copy from being made.
			temp.name = "FriendTopBtnManager";
		}
		
	}
		
}
