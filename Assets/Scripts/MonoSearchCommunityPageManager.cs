/*
 * Runs the search-by-ID community page: tapping the input area opens a numeric on-screen keyboard,
 * the typed text is filtered down to at most ten digits, and the search button sends it to the
 * server as a public-code search. Awake builds the back button and picks the input rectangle for
 * the screen aspect category. Init must run before the first Update, because it fills the texts
 * and creates the search button that Update polls. Update does nothing while any of the listed
 * tagged dialogs exists.
 */
using System;
using UnityEngine;
using CompilerGenerated;

[Serializable]
public class MonoSearchCommunityPageManager : MonoBehaviour
{
	public static int TITLE_TEXT_ID = 10494;
	public static int DESP_TEXT_ID = 10495;
	public static int COMMUNITY_INEXIST_TEXT_ID = 10496;
	public static int SEARCH_BUTTON_TEXT_ID = 10087;
	
	/// <summary>
	/// Each rectangle holds screen fractions as (left, top, right, bottom), with top and bottom
	/// measured downward from the top edge.
	/// </summary>
	private static Vector4 RATIO_RECT_FOR_IPHONE = new Vector4(0.35f, 0.51f, 0.65f, 0.63f);
	private static Vector4 RATIO_RECT_FOR_IPAD = new Vector4(0.32f, 0.51f, 0.68f, 0.63f);
	private static Vector4 RATIO_RECT_FOR_IPHONE_5 = new Vector4(0.32f, 0.50f, 0.68f, 0.64f);
	
	/// <summary>
	/// Digits-only text shown in the input field and used as the search query.
	/// </summary>
	private string _communityIDText;
	private Vector4 _communityIDTextRatio;
	
	private BackButton _backButton;
	private GeneralLongFunctionButton _searchButton;
	/// <summary>
	/// Non-null only while a keyboard opened by this page is still pending.
	/// </summary>
	private TouchScreenKeyboard _keyboard;
	
	public MonoSearchCommunityPageManager()
	{
		this._communityIDText = string.Empty;
	}
	
	#region STAGE1: AWAKE()
	public virtual void Awake()
	{
		GameObject backButtonClone = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
		this._backButton = new BackButton(
			backButtonClone.transform, 
			new ButtonCallback(this.BackCallBack));
		this._communityIDText = string.Empty;
		
		// The Standard category uses the third rectangle, Wide uses the second, and any other
		// category uses the first.
		if(GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
			this._communityIDTextRatio = RATIO_RECT_FOR_IPHONE_5;
		else if(GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide)
			this._communityIDTextRatio = RATIO_RECT_FOR_IPAD;
		else
			this._communityIDTextRatio = RATIO_RECT_FOR_IPHONE;
	}
	#endregion
	#region STAGE2: INIT()
	public virtual void Init()
	{
		CommonMenuUIData.SetTextById(
			transform.Find("TitleText"),
			MonoSearchCommunityPageManager.TITLE_TEXT_ID,
			CommonMenuUIData.ColorGrayMedium,
			true);
		
		CommonMenuUIData.SetTextById(
			transform.Find("DespText"),
			MonoSearchCommunityPageManager.DESP_TEXT_ID,
			CommonMenuUIData.ColorGrayMedium,
			true);
		
		CommonMenuUIData.SetTextWithFont(
			transform.Find("ErrorText"),
			string.Empty,
			CommonMenuUIData.ColorOrange,
			true);
		
		this._searchButton = new GeneralLongFunctionButton(
			transform.Find("SearchButton"), 
			new ButtonCallback(this.SearchCallBack));
		
		CommonMenuUIData.SetTextById(
			transform.Find("SearchButton/ButtonText"),
			MonoSearchCommunityPageManager.SEARCH_BUTTON_TEXT_ID,
			CommonMenuUIData.ColorWhite,
			true);
	}
	#endregion
	#region STAGE4: START()
	public virtual void Start()
	{
		
	}
	#endregion
	#region STAGE5: UPDATE()
	public virtual void Update()
	{
		if( GameObject.FindWithTag("ConnectionDialog") != null ||
			GameObject.FindWithTag("ErrorDialog") != null ||
			GameObject.FindWithTag("ExceptionAlertDialog") != null ||
			GameObject.FindWithTag("GeneralSingleButtonDialog") != null ||
			GameObject.FindWithTag("GeneralDoubleButtonDialog") != null ||
			GameObject.FindWithTag("ViewCommunityDetailDialog") != null )
			return;
		
		this._backButton.ProcessInput();
		this._searchButton.ProcessInput();
		if( Input.touchCount != 0 )
		{
			Vector2 position = TutorialManager.GetValidTouchPosition();
			// Touch y counts upward from the bottom, so the vertical test flips the rectangle with
			// 1 - y: for (0.35, 0.51, 0.65, 0.63) a tap hits when x is between 0.35 and 0.65 and y
			// is between 0.37 and 0.49 of the screen.
			float tapPositionRationX = position.x /Screen.width;
			float tapPositionRationY = position.y / Screen.height;
			
			if( tapPositionRationX <= this._communityIDTextRatio.z && 
				tapPositionRationX >= this._communityIDTextRatio.x &&
				tapPositionRationY <= 1 - this._communityIDTextRatio.y && 
				tapPositionRationY >= 1 - this._communityIDTextRatio.w)
			{
				// Only one keyboard is opened at a time, seeded with the current text; every tap
				// inside the area also clears the error line.
				if( this._keyboard == null )
					this._keyboard = TouchScreenKeyboard.Open(this._communityIDText, TouchScreenKeyboardType.NumberPad, false, false, false, false);
				
				CommonMenuUIData.SetTextWithFont(
					transform.Find("ErrorText"),
					string.Empty,
					CommonMenuUIData.ColorOrange,
					true);
			}
			else if(this._keyboard != null)
			{
				// A tap outside the area hides the open keyboard, which the block below then
				// treats as finished.
				this._keyboard.active = false;
			}
		}
		if(this._keyboard != null)
		{
			// Once the keyboard is done, cancelled or no longer visible, non-digits are dropped
			// and the result is capped at ten characters, e.g. "12a-34" becomes "1234".
			if(this._keyboard.done || this._keyboard.wasCanceled || TouchScreenKeyboard.visible == false)
			{
				this._communityIDText = string.Empty;
				for(int i = 0; i < this._keyboard.text.Length; i++)
				{
					if(this._keyboard.text[i] >= "0"[0] && this._keyboard.text[i] <= "9"[0])
						this._communityIDText += this._keyboard.text[i];
				}
				//trim the last part.
				if(this._communityIDText.Length > 10)
					this._communityIDText = this._communityIDText.Substring(0, 10);
				
				this._keyboard.text = _communityIDText;
				// Dropping the reference lets the next tap inside the area open a new keyboard.
				this._keyboard = null;
			}
		}
		CommonMenuUIData.SetTextWithFont(
			transform.Find("InputBG/InputIDText"),
			this._communityIDText,
			CommonMenuUIData.ColorGrayMedium,
			false);
	}
	#endregion
	public virtual void  OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		// Draws the input rectangle's diagonal in screen-centred coordinates, from its left-top to
		// its right-bottom corner, to show the hit area.
		Gizmos.DrawLine(
			new Vector3(this._communityIDTextRatio.x * Screen.width - Screen.width / 2,
				Screen.height / 2 - this._communityIDTextRatio.y * Screen.height,
				0),
			new Vector3(this._communityIDTextRatio.z * Screen.width - Screen.width / 2,
				Screen.height / 2 - this._communityIDTextRatio.w * Screen.height,
				0));
	}
	#region STAGE FINAL: DESTROY()
	public virtual void  Destroy()
	{
		this._backButton.DestroyButton();
		UnityEngine.Object.Destroy(this.gameObject);
	}
	#endregion
	
	public virtual void  SearchCallBack()
    {
		int queryNumber;
		// A ten-digit value above int.MaxValue fails to parse and sends nothing; the text is
		// cleared whether or not a packet goes out.
		if(int.TryParse(this._communityIDText, out queryNumber))
		{
			SearchCommunityWritePacket writePacket =
				new SearchCommunityWritePacket(queryNumber, SearchCommunityWritePacket.SEARCH_TYPE_PUBLIC_CODE);
			
			bool sendResult = MonoNetworkManagerV2.GetInstance().SendPack(writePacket);
		}
		
		this._communityIDText = string.Empty;
    }
	
	public virtual void  BackCallBack()
    {
		// Tears this page down first, then brings back the friend top menu only if it is not
		// already present.
		this.Destroy();
		if(GameObject.Find("FriendTopBtnManager") == null)
		{
			UnityEngine.Object.Instantiate(
				AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendTopBtnManager"))
				.name = "FriendTopBtnManager";
		}
    }
}
