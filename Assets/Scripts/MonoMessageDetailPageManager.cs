/*
 * Shows one message as a page: a read-only system or player message, or a compose view for a reply
 * or a new message. Init stores the message, picks a layout from the mode in _scanior and wires
 * delete, reply or send to the on-screen buttons. Update and OnGUI then pass input to those
 * buttons and draw the body text area, or the editable draft and its remaining-character count.
 * Every callback destroys the page and opens a notification box or friend box, except
 * ReplyCallBack, which re-runs Init on the same page in reply mode. Awake must run before Init,
 * because Init scales the font with _guiFactor.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using Boo.Lang.Runtime;
using CompilerGenerated;
using Object = UnityEngine.Object;

[Serializable]
public class MonoMessageDetailPageManager : MonoBehaviour {
	[NonSerialized]
 public static int DELETE_BUTTON_TEXT_ID = 10101;

	[NonSerialized]
 public static int REPLY_BUTTON_TEXT_ID = 10102;

	[NonSerialized]
 public static int SEND_BUTTON_TEXT_ID = 10103;

	[NonSerialized]
 public static int INPUT_TEXT_ID = 10104;

	[NonSerialized]
 public static int REPLY_TEXT_ID = 10120;

	[NonSerialized]
 public static int SEND_TEXT_ID = 10186;

	[NonSerialized]
 public static int LEFT_TEXT_ID = 10121;

	[NonSerialized]
 public static int MAX_INPUT_CHARCOUNT = 200;

 private Rect _textContentRange;

 /// <summary>
 /// Current mode, one of READ_ONLY_SYS_MSG, READ_ONLY_PLAYER_MSG, SEND_MSG_REPLY or
 /// SEND_MSG_DIRECTLY. Init, OnGUI and the callbacks all branch on it and throw
 /// INVALID_STATE_EXCEPTION for any other value.
 /// </summary>
 private int _scanior;

 /// <summary>
 /// Holds the received body in read-only modes and the typed draft in send modes; OnGUI writes it
 /// back only in send modes.
 /// </summary>
 private string _textContent = string.Empty;

 private string _title;

 public GUIStyle _guiStyle;

 /// <summary>
 /// Ratio of the real screen height to the design height; design-space sizes are multiplied by it.
 /// </summary>
 private float _guiFactor = 1;

 /// <summary>
 /// Horizontal margin in pixels that centres the scaled design width on the real screen.
 /// </summary>
 private float _leftOffSet;

 private int _msgID;

 /// <summary>
 /// Kept from Init so a reply (ReplyCallBack) and the sent SendMailWritePacket are addressed to the
 /// original sender.
 /// </summary>
 private int _senderID;

 private BackButton _backButton;

 private GeneralLongFunctionButton _1Button;

 private GeneralLongFunctionButton _2Button;

 private GeneralLongFunctionButton _3Button;

	/// <summary>
	/// Text area rectangles in design-space pixels, chosen by aspect category in Awake before being
	/// scaled to screen pixels.
	/// </summary>
	[NonSerialized]
 private static Rect TEXT_RANGE_DEFAULT = new Rect(180, 232, 778, 278);

	[NonSerialized]
 private static Rect TEXT_RANGE_WIDE = new Rect(91, 232, 778, 278);

	[NonSerialized]
 private static Rect TEXT_RANGE_STANDARD = new Rect(123, 296, 778, 278);

	[NonSerialized]
 private static Rect TEXT_RANGE_LARGE = new Rect(246, 592, 1556, 556);

	/// <summary>
	/// Mode values for _scanior, passed in by the caller of Init.
	/// </summary>
	[NonSerialized]
 public static int READ_ONLY_SYS_MSG = 1;

	[NonSerialized]
 public static int READ_ONLY_PLAYER_MSG = 2;

	[NonSerialized]
 public static int SEND_MSG_REPLY = 3;

	[NonSerialized]
 public static int SEND_MSG_DIRECTLY = 4;

 public virtual void Awake ()
 	{
		GameObject backButton = Object.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton") ) as GameObject;
		_backButton = new BackButton( backButton.transform , new CompilerGenerated.ButtonCallback(BackCallBack) );
		// Example: with a design height of 640 and Screen.height 1280, the factor is 2.
		_guiFactor = Screen.height*1f/( GlobalVars.GetScreenHeightForAspect()*1f );
		// Example: with a design width of 960, factor 2 and Screen.width 2048, the offset is (2048
		// - 1920) / 2 = 64.
		_leftOffSet = (Screen.width*1f-GlobalVars.GetScreenWidthForAspect()*_guiFactor)/2;
		if ( GlobalVars.GetAspectCategory()==GlobalVars.ScreenCategoryStandard )
			_textContentRange = TEXT_RANGE_STANDARD;
		else
			if ( GlobalVars.GetAspectCategory()==GlobalVars.ScreenCategoryWide )
				_textContentRange = TEXT_RANGE_WIDE;
			else
				_textContentRange = TEXT_RANGE_DEFAULT;
		// Converts the chosen rect to screen pixels. With factor 2 and offset 64,
		// TEXT_RANGE_DEFAULT's x of 180 becomes 180*2 + 64 = 424, and its width of 778 becomes
		// 1556.
		_textContentRange = new Rect( _textContentRange.xMin*_guiFactor + _leftOffSet, _textContentRange.yMin*_guiFactor, _textContentRange.width*_guiFactor, _textContentRange.height*_guiFactor );
 	}

 public virtual void Init ( int scanior, int magID, int sender, string title, string content )
 	{
		MonoMessageDetailPageManager self = this;
		_msgID = magID;
		_senderID = sender;
		_title = title;
		_textContent = content;
		// Clearing all three buttons lets Init be called again on a live page, as ReplyCallBack
		// does, without Update still feeding input to buttons from the previous layout.
		_1Button = null;
		_2Button = null;
		_3Button = null;
		_scanior = scanior;
		_guiStyle = new GUIStyle();
		_guiStyle.wordWrap = true;
		_guiStyle.font = CommonMenuUIData.GetDefaultFont();
		// The 18-point base size scales with the screen, so it becomes 36 at a factor of 2.
		_guiStyle.fontSize = (int)(18*_guiFactor);
		_guiStyle.normal.textColor = CommonMenuUIData.ColorGrayMedium;
		int mode = _scanior;
		if ( mode == READ_ONLY_SYS_MSG )
			self.ShowSystemMessage( title, content );
		else
			if ( mode == READ_ONLY_PLAYER_MSG )
				self.ShowPlayerMessage( title, content );
			else
				if ( mode == SEND_MSG_REPLY || mode == SEND_MSG_DIRECTLY )
					self.ShowSendMessage( title );
				else
					throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
 	}

	private void ShowSystemMessage ( string title, string content )
 	{
		CommonMenuUIData.SetTextWithFont( transform.Find("NameText"), title, CommonMenuUIData.ColorGrayMedium, true );
		// Unused controls are hidden by scaling them to zero rather than deactivating them. Only
		// Button3 gets a handler, set to delete.
		transform.Find( "Button1" ).localScale = Vector3.zero;
		transform.Find( "Button2" ).localScale = Vector3.zero;
		transform.Find( "NumberText" ).localScale = Vector3.zero;
		_3Button = new GeneralLongFunctionButton( transform.Find("Button3"), new CompilerGenerated.ButtonCallback(DeleteCallBack) );
		CommonMenuUIData.SetTextById( transform.Find( "Button3/ButtonText" ), DELETE_BUTTON_TEXT_ID, CommonMenuUIData.ColorVermilion, true );
 	}

	private void ShowPlayerMessage ( string title, string content )
 	{
		CommonMenuUIData.SetTextWithFont( transform.Find("NameText"), title, CommonMenuUIData.ColorGrayMedium, true );
		// A player message whose title equals the system sender label gets the system layout, with
		// delete only.
		if ( title == NotificationItemV2.SystemSenderLabel )
			{
				transform.Find( "Button1" ).localScale = Vector3.zero;
				transform.Find( "Button2" ).localScale = Vector3.zero;
				transform.Find( "NumberText" ).localScale = Vector3.zero;
				_3Button = new GeneralLongFunctionButton( transform.Find("Button3"), new CompilerGenerated.ButtonCallback(DeleteCallBack) );
				CommonMenuUIData.SetTextById( transform.Find( "Button3/ButtonText" ), DELETE_BUTTON_TEXT_ID, CommonMenuUIData.ColorVermilion, true );
			}
		else
			{
				transform.Find( "Button3" ).localScale = Vector3.zero;
				transform.Find( "NumberText" ).localScale = Vector3.zero;
				// Normal player messages use Button1 for delete and Button2 for reply, with
				// Button3 hidden.
				_1Button = new GeneralLongFunctionButton( transform.Find("Button1"), new CompilerGenerated.ButtonCallback(DeleteCallBack) );
				CommonMenuUIData.SetTextById( transform.Find( "Button1/ButtonText" ), DELETE_BUTTON_TEXT_ID, CommonMenuUIData.ColorVermilion, true );
				_2Button = new GeneralLongFunctionButton( transform.Find("Button2"), new CompilerGenerated.ButtonCallback(ReplyCallBack) );
				CommonMenuUIData.SetTextById( transform.Find( "Button2/ButtonText" ), REPLY_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true );
			}
 	}

	private void ShowSendMessage ( string recName )
 	{
		// The header is the localized reply or send prefix followed by the recipient name.
		if ( _scanior == SEND_MSG_REPLY )
			CommonMenuUIData.SetTextWithFont( transform.Find("NameText"), (LocalizationGeneralLogicData.GetText(REPLY_TEXT_ID) as string)+recName, CommonMenuUIData.ColorGrayMedium, true );
		else
			CommonMenuUIData.SetTextWithFont( transform.Find("NameText"), (LocalizationGeneralLogicData.GetText(SEND_TEXT_ID) as string)+recName, CommonMenuUIData.ColorGrayMedium, true );
		transform.Find( "Button1" ).localScale = Vector3.zero;
		transform.Find( "Button2" ).localScale = Vector3.zero;
		// Button3 and NumberText are scaled back to one because an earlier layout on this same
		// page, such as a player message before a reply, may have hidden them.
		transform.Find( "Button3" ).localScale = Vector3.one;
		transform.Find( "NumberText" ).localScale = Vector3.one;
		_3Button = new GeneralLongFunctionButton( transform.Find("Button3"), new CompilerGenerated.ButtonCallback(SendCallBack) );
		CommonMenuUIData.SetTextById( transform.Find( "Button3/ButtonText" ), SEND_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true );
 	}

 public virtual void Update ()
 	{
		// While any connection, error or exception dialog is present, the page ignores all input.
		if ( GameObject.FindWithTag("ConnectionDialog")!=null || GameObject.FindWithTag("ErrorDialog")!=null || GameObject.FindWithTag("ExceptionAlertDialog")!=null )
			return;
		_backButton.ProcessInput();
		// Only the buttons created for the current mode are non-null, so only they receive input.
		if ( !ReferenceEquals( _1Button, null ) )
			_1Button.ProcessInput();
		if ( !ReferenceEquals( _2Button, null ) )
			_2Button.ProcessInput();
		if ( !ReferenceEquals( _3Button, null ) )
			_3Button.ProcessInput();
 	}

 public virtual void OnGUI ()
 	{
		// Drawing is skipped under the same dialogs that block input in Update.
		if ( GameObject.FindWithTag("ConnectionDialog")!=null || GameObject.FindWithTag("ErrorDialog")!=null || GameObject.FindWithTag("ExceptionAlertDialog")!=null )
			return;
		int mode = _scanior;
		if ( mode == READ_ONLY_SYS_MSG || mode == READ_ONLY_PLAYER_MSG )
			{
				// The returned text is discarded, so any edit is overwritten by _textContent on
				// the next frame and the area stays read-only.
				string shownText = GUI.TextArea( _textContentRange, _textContent, MAX_INPUT_CHARCOUNT, _guiStyle );
			}
		else
			if ( mode == SEND_MSG_REPLY || mode == SEND_MSG_DIRECTLY )
				{
					// In send modes the result is kept, so the draft grows as the user types, up
					// to MAX_INPUT_CHARCOUNT characters.
					_textContent = GUI.TextArea( _textContentRange, _textContent, MAX_INPUT_CHARCOUNT, _guiStyle );
					string leftText = LocalizationGeneralLogicData.GetText( LEFT_TEXT_ID ) as string;
					Regex countPattern = new Regex( "#1" );
					// The localized template's "#1" is replaced with the remaining count. With 35
					// characters typed it shows 165; a template without "#1" is shown unchanged.
					if ( countPattern.IsMatch(leftText) )
						leftText = countPattern.Replace( leftText, ""+(MAX_INPUT_CHARCOUNT-_textContent.Length) );
					CommonMenuUIData.SetTextWithFont( transform.Find("NumberText"), leftText, CommonMenuUIData.ColorGrayMedium, true );
				}
			else
				throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
 	}

 public virtual void OnDrawGizmos ()
 	{
		Gizmos.color = Color.green;
		// Draws the text rect's diagonal, moving the origin from the top-left of the GUI to the
		// screen centre and flipping y so it lines up in the scene view.
		Gizmos.DrawLine ( new Vector3(_textContentRange.xMin-Screen.width/2, Screen.height/2-_textContentRange.yMin, 0), new Vector3(_textContentRange.xMax-Screen.width/2, Screen.height/2-_textContentRange.yMax, 0) );
 	}

 /// <summary>
 /// Removes the back button's object and then this page; UnityEngine.Object.Destroy takes effect at
 /// the end of the frame.
 /// </summary>
 public virtual void Destroy ()
 	{
		_backButton.DestroyButton();
		Destroy( gameObject );
 	}

 public virtual void DeleteCallBack ()
 	{
		// The page is destroyed first, but Unity delays the actual destruction, so _scanior and
		// _msgID can still be read afterwards.
		Destroy();
		int mode = _scanior;
		if ( mode == READ_ONLY_SYS_MSG )
			{
				// The two read-only modes remove the notification with different list constants.
				// Either way, the notification box is reopened only if one does not already exist.
				FriendGeneralLogicV2.RemoveNotification( QueryNotificationListReadPacket.mkf, _msgID );
				if ( GameObject.Find("NotificationBoxPageManager")==null )
					{
						Object.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Friend/NotificationBoxPageManager") ).name = "NotificationBoxPageManager";
						((MonoNotificationBoxPageManager) GameObject.Find("NotificationBoxPageManager").GetComponent(typeof(MonoNotificationBoxPageManager))).Init();
					}
			}
		else
			if ( mode == READ_ONLY_PLAYER_MSG )
				{
					FriendGeneralLogicV2.RemoveNotification( QueryNotificationListReadPacket.mkg, _msgID );
					if ( GameObject.Find("NotificationBoxPageManager")==null )
						{
							Object.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Friend/NotificationBoxPageManager") ).name = "NotificationBoxPageManager";
							((MonoNotificationBoxPageManager) GameObject.Find("NotificationBoxPageManager").GetComponent(typeof(MonoNotificationBoxPageManager))).Init();
						}
				}
			else
				throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
 	}

 public virtual void ReplyCallBack ()
 	{
		int mode = _scanior;
		// Only player messages can be replied to. The page turns itself into a reply composer with
		// an empty draft and the same sender and title.
		if ( mode == READ_ONLY_PLAYER_MSG )
			Init( SEND_MSG_REPLY, _msgID, _senderID, _title, string.Empty );
		else
			throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
 	}

 public virtual void SendCallBack ()
 	{
		// An empty draft does nothing, and the page stays open.
		if ( _textContent.Length==0 )
			return;
		Destroy();
		SendMailWritePacket mailPacket = new SendMailWritePacket( _senderID, _textContent );
		int mode = _scanior;
		// A reply returns to the notification box; a direct message returns to the friend box in
		// SEND_MSG_BOX mode.
		if ( mode == SEND_MSG_REPLY )
			{
				bool sent = MonoNetworkManagerV2.GetInstance().SendPack( mailPacket );
				if ( GameObject.Find("NotificationBoxPageManager")==null )
					{
						Object.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Friend/NotificationBoxPageManager") ).name = "NotificationBoxPageManager";
						((MonoNotificationBoxPageManager) GameObject.Find("NotificationBoxPageManager").GetComponent(typeof(MonoNotificationBoxPageManager))).Init();
					}
			}
		else
			if ( mode == SEND_MSG_DIRECTLY )
				{
					bool sentDirectly = MonoNetworkManagerV2.GetInstance().SendPack( mailPacket );
					if ( GameObject.Find("FriendBoxPageManager")==null )
						{
							Object.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendBoxPageManager") ).name = "FriendBoxPageManager";
							((MonoFriendBoxPageManager) GameObject.Find("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager))).Init( MonoFriendBoxPageManager.SEND_MSG_BOX );
						}
				}
			else
				throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
 	}

 public virtual void BackCallBack ()
 	{
		Destroy();
		int mode = _scanior;
		// Read-only and reply pages came from the notification box, so they go back to it. Direct
		// messages go back to the friend box.
		if ( mode == READ_ONLY_SYS_MSG || mode == READ_ONLY_PLAYER_MSG || mode == SEND_MSG_REPLY )
			{
				if ( GameObject.Find("NotificationBoxPageManager")==null )
					{
						Object.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Friend/NotificationBoxPageManager") ).name = "NotificationBoxPageManager";
						((MonoNotificationBoxPageManager) GameObject.Find("NotificationBoxPageManager").GetComponent(typeof(MonoNotificationBoxPageManager))).Init();
					}
			}
		else
			if ( mode == SEND_MSG_DIRECTLY )
				{
					if ( GameObject.Find("FriendBoxPageManager")==null )
						{
							Object.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendBoxPageManager") ).name = "FriendBoxPageManager";
							((MonoFriendBoxPageManager) GameObject.Find("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager))).Init( MonoFriendBoxPageManager.SEND_MSG_BOX );
						}
				}
			else
				throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
 	}
}
